// Stand-in for the commercial wizard control library (not the real product): the pages of a
// Wizard. Only the members that the Deployment Toolkit uses are here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.WizardFramework
{
    public delegate void WizardPageEventHandler(object sender, CancelEventArgs e);

    public class WizardPage : Panel
    {
        bool _allowMoveNext = true;
        bool _allowMovePrevious = true;
        string _description;

        public event EventHandler BeforeDisplay;

        /// <summary>
        /// Raised before the wizard moves on to the next page; a cancelled move stays.
        /// </summary>
        public event WizardPageEventHandler BeforeMoveNext;

        public WizardPage()
        {
            Visible = false;
        }

        /// <summary>
        /// The text under the page's title in the banner.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; ChangeWizard(); }
        }

        public WizardPage NextPage { get; set; }

        public WizardPage PreviousPage { get; set; }

        public bool AllowMoveNext
        {
            get { return _allowMoveNext; }
            set { _allowMoveNext = value; ChangeWizard(); }
        }

        public bool AllowMovePrevious
        {
            get { return _allowMovePrevious; }
            set { _allowMovePrevious = value; ChangeWizard(); }
        }

        /// <summary>
        /// The text an introduction or finish page shows at its top.
        /// </summary>
        internal virtual string BodyText
        {
            get { return null; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (BodyText != null)
            {
                TextRenderer.DrawText(e.Graphics, BodyText, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
            }
        }

        internal void RaiseBeforeDisplay()
        {
            EventHandler handler = BeforeDisplay;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal bool RaiseBeforeMoveNext()
        {
            CancelEventArgs e = new CancelEventArgs();
            WizardPageEventHandler handler = BeforeMoveNext;

            if (handler != null)
            {
                handler(this, e);
            }

            return !e.Cancel;
        }

        void ChangeWizard()
        {
            Wizard wizard = Parent as Wizard;

            if (wizard != null)
            {
                wizard.UpdateState();
            }
        }
    }

    /// <summary>
    /// The first page, shown beside the margin image with its introduction text.
    /// </summary>
    public class IntroductionPage : WizardPage
    {
        public IntroductionPage()
        {
            BackColor = Color.White;
        }

        public string IntroductionText { get; set; }

        internal override string BodyText
        {
            get { return IntroductionText; }
        }
    }

    /// <summary>
    /// The last page, shown beside the margin image with its finish text.
    /// </summary>
    public class FinishPage : WizardPage
    {
        public FinishPage()
        {
            BackColor = Color.White;
        }

        public string FinishText { get; set; }

        internal override string BodyText
        {
            get { return FinishText; }
        }
    }
}
