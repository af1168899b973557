using System;
using System.Linq;
using System.Net;
using System.Threading;
using Renrivan.Licensing.SharePoint;
using Renrivan.Licensing.Toolkit;
using Renrivan.Licensing.Toolkit.Properties;
using Xunit;

namespace Security.Tests
{
    public class ToolkitModelTests : IDisposable
    {
        const string FullKey = "ABCDE-FGHIJ-KMNPQ-RSTUV-WXYZ2-34567";

        readonly IWebProxy _proxy = WebRequest.DefaultWebProxy;
        readonly SynchronizationContext _context = SynchronizationContext.Current;

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = _proxy;
            ServicePointManager.ServerCertificateValidationCallback = null;
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        [Fact]
        public void AgreementShowsWrappedTermsAndAgreedFollowsAgreedLicense()
        {
            LicenseAgreementModel model = new LicenseAgreementModel() { ViewModel = new LicenseAgreementViewModel() };
            model.Init();

            string text = model.ViewModel.LicenseText;
            Assert.Contains("1. GELTUNGSBEREICH UND VERTRAGSGEGENSTAND", text);
            Assert.DoesNotContain("block>", text);
            Assert.All(text.Split('\n'), line => Assert.True(line.Substring(line.LastIndexOf('\t') + 1).Length <= 70, line));
            Assert.Contains("1.1. \tDie Bestimmungen", text);
            Assert.False(model.ViewModel.Agreed);

            model.ViewModel.AgreedLicense = true;
            Assert.True(model.ViewModel.Agreed);
            model.ViewModel.AgreedLicense = false;
            Assert.False(model.ViewModel.Agreed);
        }

        [Fact]
        public void ProxyFieldsFollowCustomProxyAndApplySetsTheProxy()
        {
            ProxyModel model = new ProxyModel() { ViewModel = new ProxyViewModel() };
            model.Init();
            Assert.False(model.ViewModel.AddressAllowed || model.ViewModel.UserNameAllowed || model.ViewModel.PasswordAllowed);

            model.ViewModel.CustomProxy = true;
            Assert.True(model.ViewModel.AddressAllowed && model.ViewModel.UserNameAllowed && model.ViewModel.PasswordAllowed);

            model.ViewModel.Address = "proxy.example:3128";
            model.ViewModel.UserName = "user";
            model.ViewModel.Password = "secret";
            model.Apply();

            WebProxy proxy = Assert.IsType<WebProxy>(WebRequest.DefaultWebProxy);
            Assert.Equal(new Uri("http://proxy.example:3128/"), proxy.Address);
            Assert.Equal("secret", proxy.Credentials.GetCredential(proxy.Address, "Basic").Password);

            model.ViewModel.CustomProxy = false;
            Assert.False(model.ViewModel.AddressAllowed);
            model.Apply();
            Assert.NotSame(proxy, WebRequest.DefaultWebProxy);
        }

        [Theory]
        [InlineData("")]
        [InlineData("http://proxy:port")]
        public void CustomProxyWithoutAValidAddressIsRefused(string address)
        {
            ProxyModel model = new ProxyModel() { ViewModel = new ProxyViewModel() { CustomProxy = true, Address = address } };

            Assert.Throws<ModelException>(() => model.Apply());
        }

        [Fact]
        public void SelectionRulesKeepActivationsWithinTheLicence()
        {
            SelectionViewModel view = new SelectionViewModel() { Count = 3 };
            SelectionViewItem held = new SelectionViewItem() { Id = Guid.NewGuid(), Activate = true, Activated = true };
            SelectionViewItem freed = new SelectionViewItem() { Id = Guid.NewGuid(), Activate = true, Activated = true, Freed = true };
            SelectionViewItem first = new SelectionViewItem() { Id = Guid.NewGuid() };
            SelectionViewItem second = new SelectionViewItem() { Id = Guid.NewGuid() };
            foreach (SelectionViewItem item in new[] { held, freed, first, second })
            {
                view.Items.Add(item);
            }

            bool loaded = false;
            view.ItemsLoaded += (sender, e) => loaded = true;
            view.NotifyLoaded();
            Assert.True(loaded && view.SelectionAllowed && view.SelectionValid);
            Assert.Equal("2 of 3 activations used.", view.SelectionInfo);

            Assert.True(view.ItemCheck(held, true, false));
            Assert.False(view.ItemCheck(freed, true, false));
            Assert.True(view.ItemCheck(first, false, true));
            Assert.True(view.ItemCheck(second, false, true));
            Assert.False(view.ItemCheck(freed, false, true));
            Assert.Equal("3 of 3 activations used.", view.SelectionInfo);

            Renrivan.Licensing.Toolkit.Specific.SelectionModel model = new Renrivan.Licensing.Toolkit.Specific.SelectionModel() { ViewModel = view };
            model.Apply();
            Assert.Equal(new[] { first.Id, second.Id }, model.Target.ActivateIds);
            Assert.Equal(new[] { freed.Id }, model.Target.DeactivateIds);
        }

        [Fact]
        public void LicenceKeyIsCheckedOnlyWhenCompleteAndTheServiceRefusesIt()
        {
            LicenseModel model = new LicenseModel() { ViewModel = new LicenseViewModel() };
            model.Init();

            model.ViewModel.Key = "ABCDE-FGHIJ";
            Assert.Null(model.ViewModel.Info);
            Assert.True(model.ViewModel.KeyAllowed);

            model.ViewModel.Key = FullKey;
            Assert.Equal("Validating key...", model.ViewModel.Info);
            Assert.False(model.ViewModel.KeyAllowed);

            Helpers.WaitUntil(() => model.ViewModel.KeyAllowed);
            Assert.Equal("Key is not valid.", model.ViewModel.Info);
            Assert.Same(Resources.FailIcon, model.ViewModel.Icon);
            Assert.False(model.ViewModel.KeyValid);
            Assert.Null(model.License);
        }

        [Fact]
        public void ServiceThatCannotBeReachedShowsTheError()
        {
            // The service's certificate is refused, so no connection to it can be made.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => false;

            LicenseModel model = new LicenseModel() { ViewModel = new LicenseViewModel() };
            model.Init();
            PostedWork ui = PostedWork.Install();
            model.ViewModel.Key = FullKey;

            BackgroundException failure = Assert.IsType<BackgroundException>(ui.RunPosted());
            ModelException error = Assert.IsType<ModelException>(failure.Error);
            Assert.Equal("Unable to load license.", error.Message);
            Assert.NotNull(error.InnerException);
            Assert.Equal("Unable to validate key.", model.ViewModel.Info);
            Assert.Same(Resources.WarnIcon, model.ViewModel.Icon);
            Assert.True(model.ViewModel.KeyAllowed);
        }

        [Fact]
        public void AppliedLicenceConfiguresTheFactoryAndAnotherPlatformIsRefused()
        {
            MainViewModel view = new MainViewModel() { RequirementsView = new RequirementsViewModel() };
            IMainModel main = view.MainModel;
            Renrivan.Licensing.Toolkit.Specific.ModelFactory factory = new Renrivan.Licensing.Toolkit.Specific.ModelFactory();
            main.ModelFactory = factory;

            // Begins behind the licensing service, as if it had accepted the key.
            LicenseData license = Helpers.License(ActivationScope.EntireFarm, PackagePlatform.SPF);
            typeof(LicenseModel).GetProperty("License").SetValue(main.LicenseModel, license);

            view.ApplyLicense();
            Assert.Same(main, factory.Main);
            Assert.False(factory.LoginRequired);
            view.InitLogin();
            Assert.Same(license, main.RequirementsModel.License);
            Assert.Same(license, main.SelectionModel.License);
            Assert.Same(license, main.DeploymentModel.License);

            license.Packages[0].Platform = PackagePlatform.Sandbox;
            Assert.Equal("Wrong platform loaded. Toolkit restart required.", Assert.Throws<ModelException>(() => view.ApplyLicense()).Message);
        }
    }
}
