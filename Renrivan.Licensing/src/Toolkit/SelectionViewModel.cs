namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// State of the target selection page. Items are the targets of the licence's scope; ItemCheck
    /// decides whether a target may be checked or unchecked.
    /// </summary>
    public class SelectionViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised once the items are loaded, so the view can list them.
        /// </summary>
        public event EventHandler ItemsLoaded;

        ObservablePropery<string> _selectionInfo;
        ObservablePropery<bool> _selectionAllowed;
        ObservablePropery<bool> _selectionValid;

        public Collection<SelectionViewItem> Items { get; private set; }

        /// <summary>
        /// Number of activations the licence allows.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Activations of the licence held by targets that are not listed here.
        /// </summary>
        public int ForeignActivations { get; set; }

        public string SelectionInfo
        {
            get { return _selectionInfo.Value; }
            set { _selectionInfo.Value = value; }
        }

        public bool SelectionAllowed
        {
            get { return _selectionAllowed.Value; }
            set { _selectionAllowed.Value = value; }
        }

        public bool SelectionValid
        {
            get { return _selectionValid.Value; }
            set { _selectionValid.Value = value; }
        }

        public SelectionViewModel()
        {
            ObservableProperyFactory factory = new ObservableProperyFactory(() => this.PropertyChanged);

            _selectionInfo = factory.Create<string>(() => this.SelectionInfo);
            _selectionAllowed = factory.Create<bool>(() => this.SelectionAllowed);
            _selectionValid = factory.Create<bool>(() => this.SelectionValid);

            Items = new Collection<SelectionViewItem>();
        }

        public void NotifyLoaded()
        {
            UpdateSelection();
            SelectionAllowed = true;

            EventHandler itemsLoaded = ItemsLoaded;

            if (itemsLoaded != null)
            {
                itemsLoaded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the item's state after the change. An activation that is not freed cannot be
        /// given up, and no target can be checked once the licence's activations are used up.
        /// </summary>
        public bool ItemCheck(SelectionViewItem item, bool currentValue, bool newValue)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (!newValue && item.Activated && !item.Freed)
            {
                return currentValue;
            }

            if (newValue && !currentValue && UsedActivations >= Count)
            {
                return currentValue;
            }

            item.Activate = newValue;
            UpdateSelection();

            return newValue;
        }

        int UsedActivations
        {
            get { return Items.Count(i => i.Activate) + ForeignActivations; }
        }

        void UpdateSelection()
        {
            int used = UsedActivations;

            SelectionInfo = string.Format(CultureInfo.CurrentCulture, "{0} of {1} activations used.", used, Count);
            SelectionValid = used <= Count;
        }
    }
}
