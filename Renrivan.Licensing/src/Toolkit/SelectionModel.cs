namespace Renrivan.Licensing.Toolkit
{
    using Renrivan.Licensing.SharePoint;

    /// <summary>
    /// Model behind the target selection page. LoadItems fills the view model with the targets of
    /// the licence's scope; Apply turns the checked items into the deployment's target.
    /// </summary>
    public abstract class SelectionModel : ISelectionModel
    {
        public SelectionViewModel ViewModel { get; set; }

        public LicenseData License { get; set; }

        public TargetData Target { get; private set; }

        protected abstract void LoadItems();

        public void Init()
        {
            ViewModel.SelectionAllowed = false;
            ViewModel.SelectionValid = false;
            ViewModel.Items.Clear();
            ViewModel.Count = License.Count;
            ViewModel.ForeignActivations = 0;

            LoadItems();
        }

        public void Apply()
        {
            TargetData target = new TargetData();

            foreach (SelectionViewItem item in ViewModel.Items)
            {
                if (item.Activate && !item.Activated)
                {
                    target.ActivateIds.Add(item.Id);
                }
                else if (!item.Activate && item.Activated)
                {
                    target.DeactivateIds.Add(item.Id);
                }
            }

            Target = target;
        }
    }
}
