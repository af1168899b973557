/*
 * Requirements step model: its view model and a settable license, plus Init and Apply.
 */
namespace Renrivan.Licensing.Toolkit
{
    public interface IRequirementsModel
    {
        RequirementsViewModel ViewModel { get; set; }

        Renrivan.Licensing.SharePoint.LicenseData License { get; set; }

        void Init();

        void Apply();
    }

}
