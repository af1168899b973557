namespace Renrivan.Licensing.Toolkit
{
    using System.IO;

    /// <summary>
    /// State of the whole wizard: the view model of each page and the modes chosen on the
    /// introduction page. Each page's Init and Apply go to the main model.
    /// </summary>
    public class MainViewModel
    {
        /// <summary>
        /// Licensing only: the packages are downloaded but not deployed.
        /// </summary>
        public static bool NoDeployment { get; set; }

        /// <summary>
        /// With NoDeployment, the packages are still retracted.
        /// </summary>
        public static bool DoUninstall { get; set; }

        public static bool CompatibilityMode { get; set; }

        /// <summary>
        /// The folder that packages and manuals are downloaded into. It is created on first use.
        /// </summary>
        public static readonly string LocalDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RENRIVAN Deployment Toolkit")).FullName;

        public LicenseAgreementViewModel LicenseAgreementView { get; set; }

        public ProxyViewModel ProxyView { get; set; }

        public LicenseViewModel LicenseView { get; set; }

        public LoginViewModel LoginView { get; set; }

        public RequirementsViewModel RequirementsView { get; set; }

        public SelectionViewModel SelectionView { get; set; }

        public DeploymentViewModel DeploymentView { get; set; }

        public IMainModel MainModel { get; private set; }

        public MainViewModel()
        {
            MainModel = new MainModel() { ViewModel = this };
        }

        public void InitLicenseAgreement() { MainModel.InitLicenseAgreement(); }

        public void ApplyLicenseAgreement() { MainModel.ApplyLicenseAgreement(); }

        public void InitProxy() { MainModel.InitProxy(); }

        public void ApplyProxy() { MainModel.ApplyProxy(); }

        public void InitLicense() { MainModel.InitLicense(); }

        public void ApplyLicense() { MainModel.ApplyLicense(); }

        public void InitLogin() { MainModel.InitLogin(); }

        public void ApplyLogin() { MainModel.ApplyLogin(); }

        public void InitRequirements() { MainModel.InitRequirements(); }

        public void ApplyRequirements() { MainModel.ApplyRequirements(); }

        public void InitSelection() { MainModel.InitSelection(); }

        public void ApplySelection() { MainModel.ApplySelection(); }

        public void InitDeployment() { MainModel.InitDeployment(); }

        public void ApplyDeployment() { MainModel.ApplyDeployment(); }
    }
}
