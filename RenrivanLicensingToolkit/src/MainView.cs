/*
 * Hosts a wizard in which each page embeds a view, and hands each view's own view model to one
 * shared MainViewModel. Navigation flags on the pages are bound to properties of those view
 * models. Each page's BeforeDisplay calls the matching Init method, and its BeforeMoveNext calls
 * the matching Apply method. A ModelException from an Apply shows the error and keeps the wizard
 * on the current page. The license step decides whether the login page stays in the sequence, and
 * the introduction checkboxes set static flags on MainViewModel and change the window title.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using Divelements.WizardFramework;

namespace Renrivan.Licensing.Toolkit
{
    public partial class MainView : Form
    {
        /// <summary>
        /// Set once in the constructor; the bindings below use this object as their data source.
        /// </summary>
        public MainViewModel ViewModel { get; private set; }

        public MainView()
        {
            InitializeComponent();

            // The child view models must be attached before any binding is created, because
            // binding paths such as "LicenseView.KeyValid" are resolved through these properties.
            ViewModel = new MainViewModel();
            ViewModel.LicenseAgreementView = _licenseAgreementView.ViewModel;
            ViewModel.ProxyView = _proxyView.ViewModel;
            ViewModel.LicenseView = _licenseView.ViewModel;
            ViewModel.LoginView = _loginView.ViewModel;
            ViewModel.RequirementsView = _requirementsView.ViewModel;
            ViewModel.SelectionView = _selectionView.ViewModel;
            ViewModel.DeploymentView = _deploymentView.ViewModel;

            // init wizard pages data bindings

            _licenseAgreementPage.DataBindings.Add(CreateBinding("AllowMovePrevious", "LicenseAgreementView.AgreedPrevious"));
            _licenseAgreementPage.DataBindings.Add(CreateBinding("AllowMoveNext", "LicenseAgreementView.Agreed"));

            // The proxy and login pages get no bindings here, so their move buttons keep the
            // designer defaults.
            _licensePage.DataBindings.Add(CreateBinding("AllowMovePrevious", "LicenseView.KeyAllowed"));
            _licensePage.DataBindings.Add(CreateBinding("AllowMoveNext", "LicenseView.KeyValid"));

            _requirementsPage.DataBindings.Add(CreateBinding("AllowMovePrevious", "RequirementsView.RequirementsChecked"));
            _requirementsPage.DataBindings.Add(CreateBinding("AllowMoveNext", "RequirementsView.RequirementsFullfilled"));

            _selectionPage.DataBindings.Add(CreateBinding("AllowMovePrevious", "SelectionView.SelectionAllowed"));
            _selectionPage.DataBindings.Add(CreateBinding("AllowMoveNext", "SelectionView.SelectionValid"));

            // Only Next is bound here; AllowMovePrevious stays false from the designer, so the
            // user cannot return to selection from this page.
            _deploymentPage.DataBindings.Add(CreateBinding("AllowMoveNext", "DeploymentView.DeploymentValid"));

            // get application version
            _version.Text += ((AssemblyFileVersionAttribute)typeof(MainView).Assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;
        }

        #region event handlers

        // LicenseAgreementPage

        private void LicenseAgreementPage_BeforeDisplay(object sender, EventArgs e)
        {
            ViewModel.InitLicenseAgreement();
        }

        /// <summary>
        /// Runs only when the user presses Next, after the page's bound AllowMoveNext has permitted
        /// it.
        /// </summary>
        private void LicenseAgreementPage_BeforeMoveNext(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ViewModel.ApplyLicenseAgreement();
            }
            catch (ModelException ex)
            {
                Program.DisplayError(ex);
                // Cancelling the event leaves the wizard on this page so the user can correct
                // input and retry.
                e.Cancel = true;
            }
        }

        // ProxyPage

        private void ProxyPage_BeforeDisplay(object sender, EventArgs e)
        {
            ViewModel.InitProxy();
        }

        /// <summary>
        /// Same pattern as the agreement page: apply the proxy settings, then stay on the page if a
        /// ModelException is raised.
        /// </summary>
        private void ProxyPage_BeforeMoveNext(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ViewModel.ApplyProxy();
            }
            catch (ModelException ex)
            {
                Program.DisplayError(ex);
                e.Cancel = true;
            }
        }

        // LicensePage

        private void LicensePage_BeforeDisplay(object sender, EventArgs e)
        {
            ViewModel.InitLicense();
        }

        private void LicensePage_BeforeMoveNext(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // ApplyLicense must finish first, since LoginRequired is read from the model
                // factory that this step prepares.
                ViewModel.ApplyLicense();

                // The page order after the license page is rebuilt on every Next, so changing the
                // key and moving on again can add or drop the login page.
                if (ViewModel.MainModel.ModelFactory.LoginRequired)
                {
                    // add login page
                    Wizard.SetPageOrder(new WizardPage[] { _licensePage, _loginPage, _requirementsPage });
                }
                else
                {
                    // Without login, Next from the license page goes straight to the requirements
                    // check.
                    Wizard.SetPageOrder(new WizardPage[] { _licensePage, _requirementsPage });
                }
            }
            catch (ModelException ex)
            {
                Program.DisplayError(ex);
                e.Cancel = true;
            }
        }

        // LoginPage

        private void LoginPage_BeforeDisplay(object sender, EventArgs e)
        {
            ViewModel.InitLogin();
        }

        /// <summary>
        /// Only reached when LoginRequired put this page into the order.
        /// </summary>
        private void LoginPage_BeforeMoveNext(object sender, CancelEventArgs e)
        {
            try
            {
                ViewModel.ApplyLogin();
            }
            catch (ModelException ex)
            {
                Program.DisplayError(ex);
                e.Cancel = true;
            }
        }

        // RequirementsPage

        private void RequirementsPage_BeforeDisplay(object sender, EventArgs e)
        {
            ViewModel.InitRequirements();
        }

        /// <summary>
        /// A failed ApplyRequirements keeps the user on the check page; the bound
        /// RequirementsFullfilled also gates Next.
        /// </summary>
        private void RequirementsPage_BeforeMoveNext(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ViewModel.ApplyRequirements();
            }
            catch (ModelException ex)
            {
                Program.DisplayError(ex);
                e.Cancel = true;
            }
        }

        // SelectionPage

        private void SelectionPage_BeforeDisplay(object sender, EventArgs e)
        {
            ViewModel.InitSelection();
        }

        /// <summary>
        /// Applies the chosen targets before the deployment page, whose Init starts from this
        /// selection.
        /// </summary>
        private void SelectionPage_BeforeMoveNext(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ViewModel.ApplySelection();
            }
            catch (ModelException ex)
            {
                Program.DisplayError(ex);
                e.Cancel = true;
            }
        }

        // DeploymentPage

        private void DeploymentPage_BeforeDisplay(object sender, EventArgs e)
        {
            ViewModel.InitDeployment();
        }

        /// <summary>
        /// Reached after deployment, when moving on to the finish page.
        /// </summary>
        private void DeploymentPage_BeforeMoveNext(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ViewModel.ApplyDeployment();
            }
            catch (ModelException ex)
            {
                Program.DisplayError(ex);
                e.Cancel = true;
            }
        }

        #endregion

        #region private helpers

        private System.Windows.Forms.Binding CreateBinding(string propertyName, string dataMember)
        {
            // Two-way binding: the control updates whenever the view model raises a property
            // change, and control changes are pushed back immediately rather than on validation.
            return new Binding(propertyName, ViewModel, dataMember)
            {
                ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
                DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged
            };
        }

        #endregion

        #region event handler

        private void NoDeploy_CheckedChanged(object sender, EventArgs e)
        {
            // These flags are static on MainViewModel, so they are shared process-wide rather than
            // held per form instance.
            MainViewModel.NoDeployment = _noDeploy.Checked;
            if (MainViewModel.NoDeployment)
            {
                // change window title
                this.Text = "RENRIVAN Deployment Toolkit [no-deploy]";

                // OK, only license...
                Keys modifierKeys = Keys.Control | Keys.Shift;
                // Both Ctrl and Shift must be held while ticking the box; for example, Ctrl alone
                // masks to Control, which differs from Control|Shift, so DoUninstall becomes
                // false.
                MainViewModel.DoUninstall = ((Control.ModifierKeys & modifierKeys) == modifierKeys);
                if (MainViewModel.DoUninstall)
                {
                    // change window title
                    this.Text = "RENRIVAN Deployment Toolkit [no-deploy | do-retract]";
                }

                // disable compatibility
                _compatibilityMode.Enabled = false;
            }
            else
            {
                // change window title
                this.Text = "RENRIVAN Deployment Toolkit";

                // no deploy is off...
                MainViewModel.DoUninstall = false;

                // enable compatibility
                _compatibilityMode.Enabled = true;
            }

            // Redraws the form so the new title and enabled states show at once.
            this.Refresh();
        }

        private void CompatibilityMode_CheckedChanged(object sender, EventArgs e)
        {
            // The two introduction options are mutually exclusive: ticking either one disables the
            // other. The compatibility checkbox starts hidden in the designer.
            MainViewModel.CompatibilityMode = _compatibilityMode.Checked;
            if (MainViewModel.CompatibilityMode)
            {
                // change window title
                this.Text = "RENRIVAN Deployment Toolkit [compatibility mode]";

                // disable no deploy option
                _noDeploy.Enabled = false;
            }
            else
            {
                // change window title
                this.Text = "RENRIVAN Deployment Toolkit";

                // compatibility mode is off...
                MainViewModel.CompatibilityMode = false;

                // enable no deploy option
                _noDeploy.Enabled = true;
            }

            this.Refresh();
        }

        private void DownloadLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The directory is wrapped in quotes so a path containing spaces is passed as one
            // target; with shell execute it opens in the system's default handler for folders.
            ProcessStartInfo si = new ProcessStartInfo(string.Format("\"{0}\"", MainViewModel.LocalDirectory));
            si.UseShellExecute = true;
            System.Diagnostics.Process.Start(si);
        }

        /// <summary>
        /// Cancel and Finish both simply close the form; no extra state is saved here.
        /// </summary>
        private void Wizard_Cancel(object sender, EventArgs e)
        {
            Close();
        }

        private void Wizard_Finish(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
