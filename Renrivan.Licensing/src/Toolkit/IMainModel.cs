/*
 * Top-level model declaring an Init and Apply pair for each of seven steps: license agreement,
 * proxy, license, login, requirements, selection and deployment. Six step models are exposed
 * read-only; login has methods but no model property. The factory that creates step models is
 * settable.
 */
namespace Renrivan.Licensing.Toolkit
{
    public interface IMainModel
    {
        MainViewModel ViewModel { get; set; }

        IModelFactoy ModelFactory { get; set; }

        ILicenseAgreementModel LicenseAgreementModel { get; }

        IProxyModel ProxyModel { get; }

        ILicenseModel LicenseModel { get; }

        IRequirementsModel RequirementsModel { get; }

        ISelectionModel SelectionModel { get; }

        IDeploymentModel DeploymentModel { get; }

        void InitLicenseAgreement();

        void ApplyLicenseAgreement();

        void InitProxy();

        void ApplyProxy();

        void InitLicense();

        void ApplyLicense();

        void InitLogin();

        void ApplyLogin();

        void InitRequirements();

        void ApplyRequirements();

        void InitSelection();

        void ApplySelection();

        void InitDeployment();

        void ApplyDeployment();
    }
}
