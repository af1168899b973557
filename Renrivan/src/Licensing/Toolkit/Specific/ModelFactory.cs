/*
 * Hands out the toolkit's requirements, selection and deployment models. Before giving out the
 * requirements model, it checks that the loaded license's first package targets SPF or SPS, so
 * Main must be assigned before CreateRequirements is called.
 */
using Renrivan.Licensing.Toolkit;
using Renrivan.Licensing.SharePoint;

namespace Renrivan.Licensing.Toolkit.Specific
{
	public class ModelFactory : IModelFactoy
	{
		/// <summary>
		/// Created once per factory, so every call to a Create method for these three models
		/// returns the same instance.
		/// </summary>
		IRequirementsModel _requirements = new RequirementsModel();
		ISelectionModel _selection = new SelectionModel();
		IDeploymentModel _deployment = new DeploymentModel();

		public bool LoginRequired
		{
			get { return false; }
		}

		public IMainModel Main
		{
			get;
			set;
		}

		public ILicenseAgreementModel CreateLicenseAgreement()
		{
			throw new System.NotImplementedException();
		}

		public IProxyModel CreateProxy()
		{
			throw new System.NotImplementedException();
		}

		public ILicenseModel CreateLicense()
		{
			throw new System.NotImplementedException();
		}

		public ILoginModel CreateLogin()
		{
			throw new System.NotImplementedException();
		}

		public IRequirementsModel CreateRequirements()
		{
			CheckPlatform();

			return _requirements;
		}

		public ISelectionModel CreateSelection()
		{
			return _selection;
		}

		public IDeploymentModel CreateDeployment()
		{
			return _deployment;
		}

		private void CheckPlatform()
		{
			// Needs Main, its license model, a license and at least one package; only the first
			// package's platform is checked.
			PackagePlatform platform = Main.LicenseModel.License.Packages[0].Platform;

			if (platform != PackagePlatform.SPF && platform != PackagePlatform.SPS)
			{
				throw new ModelException("Wrong platform loaded. Toolkit restart required.");
			}
		}
	}
}
