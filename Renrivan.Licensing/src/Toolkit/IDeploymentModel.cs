/*
 * Deployment step model: its view model, the license and a target, plus Init and Apply.
 */
namespace Renrivan.Licensing.Toolkit
{
    public interface IDeploymentModel
    {
        DeploymentViewModel ViewModel { get; set; }

        Renrivan.Licensing.SharePoint.LicenseData License { get; set; }
        
        TargetData Target { get; set; }

        void Init();

        void Apply();
    }
}
