/*
 * Init clears both flags and hands CheckRequirements to BackgroundWork; subclasses supply the four
 * checks, which can show their rows through SetCheckState1 to SetCheckState4. The view model's
 * setters take each change to the page's context, so the checks may write from the worker.
 * RequirementsChecked turns true when the run ends, whether it passed, failed or threw.
 */
namespace Renrivan.Licensing.Toolkit
{
    using System.Drawing;
    using Renrivan.Licensing.SharePoint;

    /// <summary>
    /// Model behind the requirements page. Init runs the four checks of the platform on a
    /// background thread; the requirements are fulfilled only when all four pass.
    /// </summary>
    public abstract class RequirementsModel : IRequirementsModel
    {
        /// <summary>
        /// The text and icon that one check shows.
        /// </summary>
        public sealed class CheckState
        {
            /// <summary>
            /// Private, so the four factory methods are the only way to make a state, each pairing
            /// the text with one shared icon.
            /// </summary>
            CheckState(string info, Image icon)
            {
                Info = info;
                Icon = icon;
            }

            public string Info { get; private set; }

            public Image Icon { get; private set; }

            public static CheckState Check(string info)
            {
                return new CheckState(info, Properties.Resources.CheckIcon);
            }

            public static CheckState Ok(string info)
            {
                return new CheckState(info, Properties.Resources.OkIcon);
            }

            public static CheckState Warn(string info)
            {
                return new CheckState(info, Properties.Resources.WarnIcon);
            }

            public static CheckState Fail(string info)
            {
                return new CheckState(info, Properties.Resources.FailIcon);
            }
        }

        public RequirementsViewModel ViewModel { get; set; }

        public LicenseData License { get; set; }

        protected abstract bool CheckRequirement1();
        protected abstract bool CheckRequirement2();
        protected abstract bool CheckRequirement3();
        protected abstract bool CheckRequirement4();

        public void Init()
        {
            // Reset before the work starts, so a repeated Init shows the page as unchecked until
            // the new run ends.
            ViewModel.RequirementsChecked = false;
            ViewModel.RequirementsFullfilled = false;

            BackgroundWork backgroundWork = new BackgroundWork();

            backgroundWork.DoWork(CheckRequirements);
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Text first, then icon; each raises its own change.
        /// </summary>
        protected void SetCheckState1(CheckState state)
        {
            ViewModel.Requirement1Info = state.Info;
            ViewModel.Requirement1Icon = state.Icon;
        }

        protected void SetCheckState2(CheckState state)
        {
            ViewModel.Requirement2Info = state.Info;
            ViewModel.Requirement2Icon = state.Icon;
        }

        protected void SetCheckState3(CheckState state)
        {
            ViewModel.Requirement3Info = state.Info;
            ViewModel.Requirement3Icon = state.Icon;
        }

        protected void SetCheckState4(CheckState state)
        {
            ViewModel.Requirement4Info = state.Info;
            ViewModel.Requirement4Icon = state.Icon;
        }

        void CheckRequirements()
        {
            try
            {
                // Each check runs, so every row shows its result.
                bool fulfilled = CheckRequirement1() & CheckRequirement2() & CheckRequirement3() & CheckRequirement4();

                // For example, results true, false, true, true give false. If a check throws, this
                // line is skipped and the flag keeps the false set by Init.
                ViewModel.RequirementsFullfilled = fulfilled;
            }
            finally
            {
                // In finally, so the page leaves its checking state even when a check throws.
                ViewModel.RequirementsChecked = true;
            }
        }
    }
}
