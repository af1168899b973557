using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Renrivan.Licensing.Toolkit;
using Renrivan.Licensing.Toolkit.Specific;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Drives the wizard through MainView as a user would; it needs a display (Xvfb).
    /// </summary>
    public class MainViewTests
    {
        [Fact]
        public void WizardRunsFromTheIntroductionToTheKeyRefusal()
        {
            Exception failure = null;
            Thread thread = new Thread(() => failure = Record.Exception(RunWizard));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            Assert.Null(failure);
        }

        static void RunWizard()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            using (MainView view = new MainView())
            {
                view.ViewModel.MainModel.ModelFactory = new ModelFactory();
                view.Show();
                Application.DoEvents();

                Button next = view.Controls[0].Controls.OfType<Button>().Single(b => b.Text == "Next >");
                CheckBox noDeploy = Find<CheckBox>(view, "_noDeploy");

                noDeploy.Checked = true;
                Assert.Equal("RENRIVAN Deployment Toolkit [no-deploy]", view.Text);
                Assert.True(MainViewModel.NoDeployment);
                noDeploy.Checked = false;
                Assert.Equal("RENRIVAN Deployment Toolkit", view.Text);
                Assert.False(MainViewModel.NoDeployment);

                next.PerformClick();
                Application.DoEvents();
                RichTextBox terms = Find<RichTextBox>(Find<LicenseAgreementView>(view, "_licenseAgreementView"), "_licenseText");
                Assert.Contains("1.1. \tDie Bestimmungen", terms.Text);
                Assert.True(terms.Parent.ClientRectangle.Contains(terms.Bounds));
                Assert.False(next.Enabled);
                Find<CheckBox>(Find<LicenseAgreementView>(view, "_licenseAgreementView"), "_agreedLicense").Checked = true;
                Assert.True(next.Enabled);

                next.PerformClick();
                Application.DoEvents();
                ProxyView proxy = Find<ProxyView>(view, "_proxyView");
                TextBox address = Find<TextBox>(proxy, "_address");
                CheckBox customProxy = Find<CheckBox>(proxy, "_customProxy");
                Assert.False(address.Enabled);
                customProxy.Checked = true;
                Assert.True(address.Enabled);
                customProxy.Checked = false;
                Assert.False(address.Enabled);

                next.PerformClick();
                Application.DoEvents();
                LicenseView license = Find<LicenseView>(view, "_licenseView");
                TextBox key = Find<TextBox>(license, "_license");
                Label info = Find<Label>(license, "_licenseInfo");
                key.Text = "ABCDE-FGHIJ";
                Assert.Equal("", info.Text);
                key.Text = "ABCDE-FGHIJ-KMNPQ-RSTUV-WXYZ2-34567";
                Assert.Equal("Validating key...", info.Text);
                Assert.False(key.Enabled);

                Helpers.WaitUntil(() => key.Enabled, true);
                Assert.Equal("Key is not valid.", info.Text);
                Assert.False(next.Enabled);
            }
        }

        static T Find<T>(Control view, string name) where T : Control
        {
            return (T)view.Controls.Find(name, true).Single();
        }
    }
}
