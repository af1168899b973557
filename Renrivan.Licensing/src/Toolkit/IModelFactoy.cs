/*
 * Creates one model per step and holds a settable link back to the main model, with LoginRequired
 * exposed alongside CreateLogin.
 */
namespace Renrivan.Licensing.Toolkit
{
    public interface IModelFactoy
    {
        bool LoginRequired { get; }

        IMainModel Main { get; set; }

        ILicenseAgreementModel CreateLicenseAgreement();

        IProxyModel CreateProxy();
        
        ILicenseModel CreateLicense();

        ILoginModel CreateLogin();

        IRequirementsModel CreateRequirements();

        ISelectionModel CreateSelection();

        IDeploymentModel CreateDeployment();
    }
}
