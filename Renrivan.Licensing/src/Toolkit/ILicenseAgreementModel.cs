/*
 * License agreement step model: a view model with Init and Apply.
 */
namespace Renrivan.Licensing.Toolkit
{
    public interface ILicenseAgreementModel
    {
        LicenseAgreementViewModel ViewModel { get; set; }

        void Init();

        void Apply();
    }

}
