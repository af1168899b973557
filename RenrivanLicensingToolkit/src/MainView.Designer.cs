namespace Renrivan.Licensing.Toolkit
{
    partial class MainView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this._wizard = new Divelements.WizardFramework.Wizard();
            this._introductionPage = new Divelements.WizardFramework.IntroductionPage();
            this._noDeploy = new System.Windows.Forms.CheckBox();
            this._compatibilityMode = new System.Windows.Forms.CheckBox();
            this._licenseAgreementPage = new Divelements.WizardFramework.WizardPage();
            this._licenseAgreementView = new Renrivan.Licensing.Toolkit.LicenseAgreementView();
            this._proxyPage = new Divelements.WizardFramework.WizardPage();
            this._proxyView = new Renrivan.Licensing.Toolkit.ProxyView();
            this._licensePage = new Divelements.WizardFramework.WizardPage();
            this._licenseView = new Renrivan.Licensing.Toolkit.LicenseView();
            this._loginPage = new Divelements.WizardFramework.WizardPage();
            this._loginView = new Renrivan.Licensing.Toolkit.LoginView();
            this._requirementsPage = new Divelements.WizardFramework.WizardPage();
            this._requirementsView = new Renrivan.Licensing.Toolkit.RequirementsView();
            this._selectionPage = new Divelements.WizardFramework.WizardPage();
            this._selectionView = new Renrivan.Licensing.Toolkit.SelectionView();
            this._deploymentPage = new Divelements.WizardFramework.WizardPage();
            this._deploymentView = new Renrivan.Licensing.Toolkit.DeploymentView();
            this._finishPage = new Divelements.WizardFramework.FinishPage();
            this._downloadLink = new System.Windows.Forms.LinkLabel();
            this._version = new System.Windows.Forms.Label();
            this._wizard.SuspendLayout();
            this._introductionPage.SuspendLayout();
            this._licenseAgreementPage.SuspendLayout();
            this._proxyPage.SuspendLayout();
            this._licensePage.SuspendLayout();
            this._loginPage.SuspendLayout();
            this._requirementsPage.SuspendLayout();
            this._selectionPage.SuspendLayout();
            this._deploymentPage.SuspendLayout();
            this._finishPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // _wizard
            // 
            this._wizard.BannerImage = ((System.Drawing.Image)(resources.GetObject("_wizard.BannerImage")));
            this._wizard.Controls.Add(this._introductionPage);
            this._wizard.Controls.Add(this._licenseAgreementPage);
            this._wizard.Controls.Add(this._proxyPage);
            this._wizard.Controls.Add(this._version);
            this._wizard.Controls.Add(this._licensePage);
            this._wizard.Controls.Add(this._finishPage);
            this._wizard.Controls.Add(this._requirementsPage);
            this._wizard.Controls.Add(this._selectionPage);
            this._wizard.Controls.Add(this._deploymentPage);
            this._wizard.Controls.Add(this._loginPage);
            this._wizard.Location = new System.Drawing.Point(0, 0);
            this._wizard.MarginImage = ((System.Drawing.Image)(resources.GetObject("_wizard.MarginImage")));
            this._wizard.Name = "_wizard";
            this._wizard.OwnerForm = this;
            this._wizard.Size = new System.Drawing.Size(506, 359);
            this._wizard.TabIndex = 0;
            this._wizard.UserExperienceType = Divelements.WizardFramework.WizardUserExperienceType.Wizard97;
            this._wizard.Cancel += new System.EventHandler(this.Wizard_Cancel);
            this._wizard.Finish += new System.EventHandler(this.Wizard_Finish);
            // 
            // _introductionPage
            // 
            this._introductionPage.Controls.Add(this._noDeploy);
            this._introductionPage.Controls.Add(this._compatibilityMode);
            this._introductionPage.IntroductionText = resources.GetString("_introductionPage.IntroductionText");
            this._introductionPage.Location = new System.Drawing.Point(175, 71);
            this._introductionPage.Name = "_introductionPage";
            this._introductionPage.NextPage = this._licenseAgreementPage;
            this._introductionPage.Size = new System.Drawing.Size(309, 230);
            this._introductionPage.TabIndex = 1005;
            this._introductionPage.Text = "Welcome to the\nRENRIVAN Deployment Toolkit";
            // 
            // _noDeploy
            // 
            this._noDeploy.AutoSize = true;
            this._noDeploy.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._noDeploy.Location = new System.Drawing.Point(190, 204);
            this._noDeploy.Name = "_noDeploy";
            this._noDeploy.Size = new System.Drawing.Size(102, 19);
            this._noDeploy.TabIndex = 0;
            this._noDeploy.Text = "Licensing only";
            this._noDeploy.UseVisualStyleBackColor = true;
            this._noDeploy.CheckedChanged += new System.EventHandler(this.NoDeploy_CheckedChanged);
            // 
            // _compatibilityMode
            // 
            this._compatibilityMode.AutoSize = true;
            this._compatibilityMode.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._compatibilityMode.Location = new System.Drawing.Point(160, 180);
            this._compatibilityMode.Name = "_compatibilityMode";
            this._compatibilityMode.Size = new System.Drawing.Size(132, 19);
            this._compatibilityMode.TabIndex = 0;
            this._compatibilityMode.Text = "Compatibility mode";
            this._compatibilityMode.UseVisualStyleBackColor = true;
            this._compatibilityMode.Visible = false;
            this._compatibilityMode.CheckedChanged += new System.EventHandler(this.CompatibilityMode_CheckedChanged);
            // 
            // _licenseAgreementPage
            // 
            this._licenseAgreementPage.Controls.Add(this._licenseAgreementView);
            this._licenseAgreementPage.Description = "Please read and accept the following terms!";
            this._licenseAgreementPage.Location = new System.Drawing.Point(11, 71);
            this._licenseAgreementPage.Name = "_licenseAgreementPage";
            this._licenseAgreementPage.NextPage = this._proxyPage;
            this._licenseAgreementPage.PreviousPage = this._introductionPage;
            this._licenseAgreementPage.Size = new System.Drawing.Size(484, 230);
            this._licenseAgreementPage.TabIndex = 1004;
            this._licenseAgreementPage.Text = "License agreement";
            this._licenseAgreementPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.LicenseAgreementPage_BeforeMoveNext);
            this._licenseAgreementPage.BeforeDisplay += new System.EventHandler(this.LicenseAgreementPage_BeforeDisplay);
            // 
            // _licenseAgreementView
            // 
            this._licenseAgreementView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._licenseAgreementView.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._licenseAgreementView.Location = new System.Drawing.Point(0, 0);
            this._licenseAgreementView.Name = "_licenseAgreementView";
            this._licenseAgreementView.Size = new System.Drawing.Size(484, 230);
            this._licenseAgreementView.TabIndex = 0;
            // 
            // _proxyPage
            // 
            this._proxyPage.Controls.Add(this._proxyView);
            this._proxyPage.Description = "Use this page for advanced proxy configuration, if necessary.";
            this._proxyPage.Location = new System.Drawing.Point(11, 71);
            this._proxyPage.Name = "_proxyPage";
            this._proxyPage.NextPage = this._licensePage;
            this._proxyPage.PreviousPage = this._licenseAgreementPage;
            this._proxyPage.Size = new System.Drawing.Size(484, 230);
            this._proxyPage.TabIndex = 1006;
            this._proxyPage.Text = "Proxy configuration";
            this._proxyPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.ProxyPage_BeforeMoveNext);
            this._proxyPage.BeforeDisplay += new System.EventHandler(this.ProxyPage_BeforeDisplay);
            // 
            // _proxyView
            // 
            this._proxyView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._proxyView.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._proxyView.Location = new System.Drawing.Point(0, 0);
            this._proxyView.Name = "_proxyView";
            this._proxyView.Size = new System.Drawing.Size(484, 230);
            this._proxyView.TabIndex = 0;
            // 
            // _licensePage
            // 
            this._licensePage.Controls.Add(this._licenseView);
            this._licensePage.Description = "The license key can be used for inital setup as well as for updates.";
            this._licensePage.Location = new System.Drawing.Point(11, 71);
            this._licensePage.Name = "_licensePage";
            this._licensePage.NextPage = this._loginPage;
            this._licensePage.PreviousPage = this._proxyPage;
            this._licensePage.Size = new System.Drawing.Size(484, 230);
            this._licensePage.TabIndex = 1008;
            this._licensePage.Text = "Enter key";
            this._licensePage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.LicensePage_BeforeMoveNext);
            this._licensePage.BeforeDisplay += new System.EventHandler(this.LicensePage_BeforeDisplay);
            // 
            // _licenseView
            // 
            this._licenseView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._licenseView.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._licenseView.Location = new System.Drawing.Point(0, 0);
            this._licenseView.Name = "_licenseView";
            this._licenseView.Size = new System.Drawing.Size(484, 230);
            this._licenseView.TabIndex = 0;
            // 
            // _loginPage
            // 
            this._loginPage.Controls.Add(this._loginView);
            this._loginPage.Description = "Login information for target selection must be provided.";
            this._loginPage.Location = new System.Drawing.Point(11, 71);
            this._loginPage.Name = "_loginPage";
            this._loginPage.NextPage = this._requirementsPage;
            this._loginPage.PreviousPage = this._licensePage;
            this._loginPage.Size = new System.Drawing.Size(484, 230);
            this._loginPage.TabIndex = 1013;
            this._loginPage.Text = "Target login";
            this._loginPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.LoginPage_BeforeMoveNext);
            this._loginPage.BeforeDisplay += new System.EventHandler(this.LoginPage_BeforeDisplay);
            // 
            // _loginView
            // 
            this._loginView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._loginView.Location = new System.Drawing.Point(0, 0);
            this._loginView.Name = "_loginView";
            this._loginView.Size = new System.Drawing.Size(484, 230);
            this._loginView.TabIndex = 0;
            // 
            // _requirementsPage
            // 
            this._requirementsPage.Controls.Add(this._requirementsView);
            this._requirementsPage.Description = "Basic requirements for a successfull setup will be examined.";
            this._requirementsPage.Location = new System.Drawing.Point(11, 71);
            this._requirementsPage.Name = "_requirementsPage";
            this._requirementsPage.NextPage = this._selectionPage;
            this._requirementsPage.PreviousPage = this._loginPage;
            this._requirementsPage.Size = new System.Drawing.Size(484, 230);
            this._requirementsPage.TabIndex = 1009;
            this._requirementsPage.Text = "Requirements check";
            this._requirementsPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.RequirementsPage_BeforeMoveNext);
            this._requirementsPage.BeforeDisplay += new System.EventHandler(this.RequirementsPage_BeforeDisplay);
            // 
            // _requirementsView
            // 
            this._requirementsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._requirementsView.Location = new System.Drawing.Point(0, 0);
            this._requirementsView.Name = "_requirementsView";
            this._requirementsView.Size = new System.Drawing.Size(484, 230);
            this._requirementsView.TabIndex = 0;
            // 
            // _selectionPage
            // 
            this._selectionPage.Controls.Add(this._selectionView);
            this._selectionPage.Description = "Select the targets to activate (or deactivate, if possible).";
            this._selectionPage.Location = new System.Drawing.Point(11, 71);
            this._selectionPage.Name = "_selectionPage";
            this._selectionPage.NextPage = this._deploymentPage;
            this._selectionPage.PreviousPage = this._requirementsPage;
            this._selectionPage.Size = new System.Drawing.Size(484, 230);
            this._selectionPage.TabIndex = 1010;
            this._selectionPage.Text = "Target selection";
            this._selectionPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.SelectionPage_BeforeMoveNext);
            this._selectionPage.BeforeDisplay += new System.EventHandler(this.SelectionPage_BeforeDisplay);
            // 
            // _selectionView
            // 
            this._selectionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._selectionView.Location = new System.Drawing.Point(0, 0);
            this._selectionView.Name = "_selectionView";
            this._selectionView.Size = new System.Drawing.Size(484, 230);
            this._selectionView.TabIndex = 0;
            // 
            // _deploymentPage
            // 
            this._deploymentPage.AllowMovePrevious = false;
            this._deploymentPage.Controls.Add(this._deploymentView);
            this._deploymentPage.Description = "Sit back and relax, you have deserved it!";
            this._deploymentPage.Location = new System.Drawing.Point(11, 71);
            this._deploymentPage.Name = "_deploymentPage";
            this._deploymentPage.NextPage = this._finishPage;
            this._deploymentPage.PreviousPage = this._selectionPage;
            this._deploymentPage.Size = new System.Drawing.Size(484, 230);
            this._deploymentPage.TabIndex = 1011;
            this._deploymentPage.Text = "Package deployment";
            this._deploymentPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.DeploymentPage_BeforeMoveNext);
            this._deploymentPage.BeforeDisplay += new System.EventHandler(this.DeploymentPage_BeforeDisplay);
            // 
            // _deploymentView
            // 
            this._deploymentView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._deploymentView.Location = new System.Drawing.Point(0, 0);
            this._deploymentView.Name = "_deploymentView";
            this._deploymentView.Size = new System.Drawing.Size(484, 230);
            this._deploymentView.TabIndex = 0;
            // 
            // _finishPage
            // 
            this._finishPage.Controls.Add(this._downloadLink);
            this._finishPage.FinishText = "You have successfully completed the RENRIVAN Deployment Toolkit.";
            this._finishPage.Location = new System.Drawing.Point(175, 71);
            this._finishPage.Name = "_finishPage";
            this._finishPage.PreviousPage = this._deploymentPage;
            this._finishPage.Size = new System.Drawing.Size(309, 230);
            this._finishPage.TabIndex = 1007;
            this._finishPage.Text = "Completing the RENRIVAN Deployment Toolkit";
            // 
            // _downloadLink
            // 
            this._downloadLink.AutoSize = true;
            this._downloadLink.Location = new System.Drawing.Point(0, 50);
            this._downloadLink.Name = "_downloadLink";
            this._downloadLink.Size = new System.Drawing.Size(134, 15);
            this._downloadLink.TabIndex = 0;
            this._downloadLink.TabStop = true;
            this._downloadLink.Text = "View downloaded files...";
            this._downloadLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DownloadLink_LinkClicked);
            // 
            // _version
            // 
            this._version.AutoSize = true;
            this._version.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._version.Location = new System.Drawing.Point(0, 344);
            this._version.Name = "_version";
            this._version.Size = new System.Drawing.Size(13, 15);
            this._version.TabIndex = 1012;
            this._version.Text = "v";
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(506, 359);
            this.Controls.Add(this._wizard);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RENRIVAN Deployment Toolkit";
            this._wizard.ResumeLayout(false);
            this._wizard.PerformLayout();
            this._introductionPage.ResumeLayout(false);
            this._introductionPage.PerformLayout();
            this._licenseAgreementPage.ResumeLayout(false);
            this._proxyPage.ResumeLayout(false);
            this._licensePage.ResumeLayout(false);
            this._loginPage.ResumeLayout(false);
            this._requirementsPage.ResumeLayout(false);
            this._selectionPage.ResumeLayout(false);
            this._deploymentPage.ResumeLayout(false);
            this._finishPage.ResumeLayout(false);
            this._finishPage.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Divelements.WizardFramework.Wizard _wizard;
        private Divelements.WizardFramework.IntroductionPage _introductionPage;
        private Divelements.WizardFramework.WizardPage _licenseAgreementPage;
        private Divelements.WizardFramework.WizardPage _proxyPage;
        private Divelements.WizardFramework.FinishPage _finishPage;
        private Divelements.WizardFramework.WizardPage _licensePage;
        private Divelements.WizardFramework.WizardPage _requirementsPage;
        private Divelements.WizardFramework.WizardPage _selectionPage;
        private Divelements.WizardFramework.WizardPage _deploymentPage;
        private System.Windows.Forms.Label _version;
        private System.Windows.Forms.CheckBox _noDeploy;
        private System.Windows.Forms.CheckBox _compatibilityMode;
        private Divelements.WizardFramework.WizardPage _loginPage;
        private LicenseAgreementView _licenseAgreementView;
        private ProxyView _proxyView;
        private LicenseView _licenseView;
        private RequirementsView _requirementsView;
        private LoginView _loginView;
        private SelectionView _selectionView;
        private DeploymentView _deploymentView;
        private System.Windows.Forms.LinkLabel _downloadLink;
    }
}
