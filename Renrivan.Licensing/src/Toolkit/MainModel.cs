/*
 * Drives the wizard one step at a time: each Init call hands a step model its page view model from
 * ViewModel and calls its Init, and each Apply call runs that model's Apply. ViewModel must be set
 * before any Init, and ModelFactory before ApplyLicense. Until ApplyLicense has run, the
 * requirements, selection and deployment models are null, so their Init and Apply calls throw. The
 * licence from the licence step goes to every model made after it, and ApplySelection passes the
 * chosen target on to the deployment model.
 */
namespace Renrivan.Licensing.Toolkit
{
    /// <summary>
    /// Runs the wizard's steps and hands each step's result on. The agreement, proxy and licence
    /// steps come before a licence exists and are the same for every platform; the model factory
    /// makes the later steps once the licence is applied.
    /// </summary>
    public class MainModel : IMainModel
    {
        /// <summary>
        /// Stays null when the factory reports that no login is needed; InitLogin and ApplyLogin
        /// then do nothing, so the caller may call them on every platform.
        /// </summary>
        ILoginModel _loginModel;

        public MainViewModel ViewModel { get; set; }

        public IModelFactoy ModelFactory { get; set; }

        public ILicenseAgreementModel LicenseAgreementModel { get; private set; }

        public IProxyModel ProxyModel { get; private set; }

        public ILicenseModel LicenseModel { get; private set; }

        public IRequirementsModel RequirementsModel { get; private set; }

        public ISelectionModel SelectionModel { get; private set; }

        public IDeploymentModel DeploymentModel { get; private set; }

        public MainModel()
        {
            LicenseAgreementModel = new LicenseAgreementModel();
            ProxyModel = new ProxyModel();
            LicenseModel = new LicenseModel();
        }

        public void InitLicenseAgreement()
        {
            LicenseAgreementModel.ViewModel = ViewModel.LicenseAgreementView;
            LicenseAgreementModel.Init();
        }

        public void ApplyLicenseAgreement()
        {
            LicenseAgreementModel.Apply();
        }

        public void InitProxy()
        {
            ProxyModel.ViewModel = ViewModel.ProxyView;
            ProxyModel.Init();
        }

        public void ApplyProxy()
        {
            ProxyModel.Apply();
        }

        public void InitLicense()
        {
            LicenseModel.ViewModel = ViewModel.LicenseView;
            LicenseModel.Init();
        }

        /// <summary>
        /// A ModelException of the factory, such as a licence for another platform, reaches the
        /// licence page, which stays.
        /// </summary>
        public void ApplyLicense()
        {
            // Runs first: if it throws, none of the later models are created or replaced, and the
            // licence it sets is the one handed out below.
            LicenseModel.Apply();

            ModelFactory.Main = this;

            // A second ApplyLicense replaces all these models with new ones, which have no view
            // model until their Init runs again.
            RequirementsModel = ModelFactory.CreateRequirements();
            SelectionModel = ModelFactory.CreateSelection();
            DeploymentModel = ModelFactory.CreateDeployment();
            _loginModel = ModelFactory.LoginRequired ? ModelFactory.CreateLogin() : null;

            RequirementsModel.License = LicenseModel.License;
            SelectionModel.License = LicenseModel.License;
            DeploymentModel.License = LicenseModel.License;

            if (_loginModel != null)
            {
                _loginModel.License = LicenseModel.License;
            }
        }

        public void InitLogin()
        {
            if (_loginModel != null)
            {
                _loginModel.ViewModel = ViewModel.LoginView;
                _loginModel.Init();
            }
        }

        public void ApplyLogin()
        {
            if (_loginModel != null)
            {
                _loginModel.Apply();
            }
        }

        public void InitRequirements()
        {
            RequirementsModel.ViewModel = ViewModel.RequirementsView;
            RequirementsModel.Init();
        }

        public void ApplyRequirements()
        {
            RequirementsModel.Apply();
        }

        public void InitSelection()
        {
            SelectionModel.ViewModel = ViewModel.SelectionView;
            SelectionModel.Init();
        }

        public void ApplySelection()
        {
            SelectionModel.Apply();
            // Copied once here, so a change of selection reaches the deployment only after
            // ApplySelection runs again.
            DeploymentModel.Target = SelectionModel.Target;
        }

        public void InitDeployment()
        {
            DeploymentModel.ViewModel = ViewModel.DeploymentView;
            DeploymentModel.Init();
        }

        public void ApplyDeployment()
        {
            DeploymentModel.Apply();
        }
    }
}
