/*
 * Login step model: its view model and a settable license, plus Init and Apply.
 */
namespace Renrivan.Licensing.Toolkit
{
    public interface ILoginModel
    {
        LoginViewModel ViewModel { get; set; }

        Renrivan.Licensing.SharePoint.LicenseData License { get; set; }

        void Init();

        void Apply();
    }
}
