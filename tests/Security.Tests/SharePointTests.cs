using System;
using System.IO;
using System.Linq;
using System.Threading;
using Ionic.Zip;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;
using Renrivan.Licensing.Toolkit;
using Renrivan.Licensing.Toolkit.Properties;
using Renrivan.SharePoint.Licensing;
using Xunit;
using ActivationContext = Renrivan.Licensing.SharePoint.ActivationContext;
using Specific = Renrivan.Licensing.Toolkit.Specific;

namespace Security.Tests
{
    public class SharePointTests : IDisposable
    {
        static readonly SPFarm Farm = SPFarm.Local;
        static readonly SPServer Server = Farm.Servers.Single();
        static readonly SPWebApplication WebApplication = SPWebService.ContentService.WebApplications.Single();
        static readonly SPSite Site = WebApplication.Sites[""];

        readonly SynchronizationContext _context = SynchronizationContext.Current;
        readonly string _identifier = "Renrivan" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            SiteCollectionActivationProvider.SandBox = false;
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        [Theory]
        [InlineData(ActivationScope.EntireFarm, false)]
        [InlineData(ActivationScope.SingleServer, false)]
        [InlineData(ActivationScope.WebApplication, false)]
        [InlineData(ActivationScope.SiteCollection, false)]
        [InlineData(ActivationScope.SiteCollection, true)]
        public void ProviderKeepsTheActivationInItsScopesPropertyBag(ActivationScope scope, bool sandBox)
        {
            SiteCollectionActivationProvider.SandBox = sandBox;
            IActivationProvider provider = Provider(scope);
            ActivationKey key = ActivationKey.Parse("01:AB");

            Assert.Null(provider.LoadKey(_identifier));
            provider.SaveActivation(_identifier, new DateTime(2031, 2, 3), key);

            Func<string, object> bag = Bag(scope);
            Assert.Equal("01:AB", bag("hps_lic_" + _identifier));
            Assert.Equal("20310203", bag("hps_lic_" + _identifier + "_ValidUntil"));
            Assert.Equal(key, provider.LoadKey(_identifier));

            ActivationData data = provider.LoadData(_identifier);
            Assert.Equal(scope, data.Scope);
            Assert.Equal(new DateTime(2031, 2, 3), data.ValidUntil);
            Assert.Equal(sandBox ? "BOX" : "010100000000000514000000", data.SecurityIdentifier);
            Assert.Equal(sandBox ? Guid.Empty : Farm.Id, data.FarmId);
            Assert.Equal(scope == ActivationScope.SingleServer ? Server.Id : Guid.Empty, data.ServerId);
            Assert.Equal(scope == ActivationScope.SiteCollection ? Site.ID : Guid.Empty, data.SiteCollectionId);

            provider.SaveActivation(_identifier, null, null);
            Assert.Null(provider.LoadKey(_identifier));
            Assert.Null(provider.LoadData(_identifier).ValidUntil);
        }

        [Fact]
        public void ContextFindsTheFirstProviderHoldingAKeyAndVerifiesIt()
        {
            IActivationProvider farm = Provider(ActivationScope.EntireFarm);
            IActivationProvider site = Provider(ActivationScope.SiteCollection);
            IActivationProvider[] providers = new[] { farm, site };

            using (ActivationMasterKey masterKey = new ActivationMasterKey())
            using (ActivationMasterKey otherKey = new ActivationMasterKey())
            {
                Assert.Equal(ActivationState.MissingKey, ActivationContext.DetectCurrentContext(providers, farm, _identifier).Verify(masterKey.PublicKey));

                Sign(site, masterKey, null);
                ActivationContext context = ActivationContext.DetectCurrentContext(providers, farm, _identifier);
                ActivationData found = new ActivationData();
                context.Load(found);
                Assert.Equal(ActivationScope.SiteCollection, found.Scope);
                Assert.Equal(ActivationState.Valid, context.Verify(masterKey.PublicKey));
                Assert.Equal(ActivationState.InvalidKey, context.Verify(otherKey.PublicKey));

                Sign(site, masterKey, DateTime.UtcNow.Date.AddDays(-1));
                Assert.Equal(ActivationState.TrialExpired, ActivationContext.DetectCurrentContext(providers, farm, _identifier).Verify(masterKey.PublicKey));
            }
        }

        [Theory]
        [InlineData(ActivationScope.EntireFarm)]
        [InlineData(ActivationScope.SingleServer)]
        [InlineData(ActivationScope.WebApplication)]
        [InlineData(ActivationScope.SiteCollection)]
        public void SelectionListsTheTargetsOfTheScopeAndMarksActivatedOnes(ActivationScope scope)
        {
            LicenseData license = Helpers.License(scope, PackagePlatform.SPF);
            Guid id = scope == ActivationScope.EntireFarm ? Farm.Id : scope == ActivationScope.SingleServer ? Server.Id : scope == ActivationScope.WebApplication ? WebApplication.Id : Site.ID;
            license.Activations.Add(new ActivationData() { FarmId = Farm.Id, ServerId = Server.Id, WebApplicationId = WebApplication.Id, SiteCollectionId = Site.ID, Freed = true });
            license.Activations.Add(new ActivationData() { FarmId = Guid.NewGuid(), ServerId = Guid.NewGuid(), WebApplicationId = Guid.NewGuid(), SiteCollectionId = Guid.NewGuid() });

            Specific.SelectionModel model = new Specific.SelectionModel() { ViewModel = new SelectionViewModel(), License = license };
            model.Init();

            SelectionViewItem item = model.ViewModel.Items.Single();
            Assert.Equal(id, item.Id);
            Assert.True(item.Activated && item.Activate && item.Freed);
            Assert.Equal(1, model.ViewModel.ForeignActivations);
            Assert.Equal("2 of 2 activations used.", model.ViewModel.SelectionInfo);
            Assert.True(model.ViewModel.SelectionAllowed);
        }

        [Fact]
        public void RequirementsOnThisMachine()
        {
            Specific.RequirementsModel model = new Specific.RequirementsModel() { ViewModel = new RequirementsViewModel() };
            model.Init();
            Helpers.WaitUntil(() => model.ViewModel.RequirementsChecked);

            Assert.Equal("SharePoint Foundation 2010 API is not available.", model.ViewModel.Requirement1Info);
            Assert.Same(Resources.FailIcon, model.ViewModel.Requirement1Icon);
            Assert.Same(Resources.WarnIcon, model.ViewModel.Requirement2Icon);
            Assert.Equal("Administrative access is possible.", model.ViewModel.Requirement3Info);
            Assert.Equal("Connecting to activation server is possible.", model.ViewModel.Requirement4Info);
            Assert.Same(Resources.OkIcon, model.ViewModel.Requirement4Icon);
            Assert.False(model.ViewModel.RequirementsFullfilled);
        }

        [Fact]
        public void DeploymentStopsWhenTheServiceDeniesTheActivation()
        {
            Specific.DeploymentModel model = new Specific.DeploymentModel() { ViewModel = new DeploymentViewModel(), License = Helpers.License(ActivationScope.EntireFarm, PackagePlatform.SPF), Target = new TargetData() };
            model.License.Files.Add(new FileData() { Name = "Test.zip" });
            model.Target.ActivateIds.Add(Farm.Id);

            PostedWork ui = PostedWork.Install();
            model.Init();

            BackgroundException failure = Assert.IsType<BackgroundException>(ui.RunPosted());
            Assert.Equal("Activation denied.", failure.Error.Message);
            Assert.Equal("Activating " + Farm.Id + "...", model.ViewModel.DeploymentInfo);
            Assert.Equal(0, model.ViewModel.ProgressValue);
            Assert.Equal(1 + 1 + 4, model.ViewModel.ProgressMax);
            Assert.False(model.ViewModel.DeploymentValid);
            Assert.Null(Provider(ActivationScope.EntireFarm).LoadKey("RenrivanTest"));
        }

        [Fact]
        public void DeployingAddsTheSolutionWithLanguagePacksAndRetractingRemovesThem()
        {
            string name = "Renrivan" + Guid.NewGuid().ToString("N");
            string zip = Path.Combine(MainViewModel.LocalDirectory, name + ".zip");
            using (ZipFile archive = new ZipFile())
            {
                foreach (string folder in new[] { "Package", "Package/en", "Package/de" })
                {
                    archive.AddEntry(folder + "/" + name + ".wsp", new byte[] { 0x4D, 0x53, 0x43, 0x46 });
                }

                archive.Save(zip);
            }

            try
            {
                Steps steps = new Steps();
                steps.Deploy(name + ".zip");

                SPSolution solution = Farm.Solutions.Single(s => s.Name == name + ".wsp");
                Assert.True(solution.Deployed);
                Assert.Equal(new uint[] { 1033, 1031 }, solution.LanguagePacks.Select(p => p.LocaleId));
                Assert.All(solution.LanguagePacks, p => Assert.True(p.Deployed));

                steps.Retract(name + ".zip");
                Assert.DoesNotContain(Farm.Solutions, s => s.Name == name + ".wsp");
                Assert.False(solution.Deployed);
                Assert.Empty(solution.LanguagePacks);

                steps.Deploy(name + ".zip");
                Assert.True(Farm.Solutions.Single(s => s.Name == name + ".wsp").Deployed);
            }
            finally
            {
                File.Delete(zip);
                Directory.Delete(Path.Combine(MainViewModel.LocalDirectory, name), true);
            }
        }

        /// <summary>
        /// The deployment's retract and deploy steps, begun behind the licensing service.
        /// </summary>
        sealed class Steps : Specific.DeploymentModel
        {
            public void Deploy(string name)
            {
                BeginDeploy(name);
                EndDeploy(name);
            }

            public void Retract(string name)
            {
                BeginRetract(name);
                EndRetract(name);
            }
        }

        void Sign(IActivationProvider provider, ActivationMasterKey masterKey, DateTime? validUntil)
        {
            ActivationData data = provider.LoadData(_identifier);
            data.ValidUntil = validUntil;

            using (ActivationManager manager = new ActivationManager(masterKey.PrivateKey))
            {
                provider.SaveActivation(_identifier, validUntil, manager.GenerateActivationKey(data));
            }
        }

        IActivationProvider Provider(ActivationScope scope)
        {
            switch (scope)
            {
                case ActivationScope.EntireFarm:
                    return new EntireFarmActivationProvider(Farm);
                case ActivationScope.SingleServer:
                    return new SingleServerActivationProvider(Farm, Server);
                case ActivationScope.WebApplication:
                    return new WebApplicationActivationProvider(WebApplication);
                default:
                    return new SiteCollectionActivationProvider(new SPSite(Site.ID));
            }
        }

        static Func<string, object> Bag(ActivationScope scope)
        {
            switch (scope)
            {
                case ActivationScope.EntireFarm:
                    return key => Farm.Properties[key];
                case ActivationScope.SingleServer:
                    return key => Server.Properties[key];
                case ActivationScope.WebApplication:
                    return key => WebApplication.Properties[key];
                default:
                    return key => Site.RootWeb.Properties[key];
            }
        }
    }
}
