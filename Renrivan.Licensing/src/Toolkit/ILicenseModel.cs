/*
 * License step model: its view model, a read-only license, plus Init and Apply.
 */
using Renrivan.Licensing.SharePoint;

namespace Renrivan.Licensing.Toolkit
{
    public interface ILicenseModel
    {
        LicenseViewModel ViewModel { get; set; }

        LicenseData License { get; }

        void Init();

        void Apply();
    }
}
