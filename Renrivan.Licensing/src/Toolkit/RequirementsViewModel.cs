/*
 * Ten values from one factory: a text and an icon for each check row, plus two flags for the run
 * as a whole. RequirementsModel writes them, possibly from a worker thread, and the factory raises
 * each change on the context of the thread that built this view model. A write equal to the
 * current value raises nothing: texts compare by content and images by reference.
 */
namespace Renrivan.Licensing.Toolkit
{
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// State of the requirements page: an icon and a text for each of the four checks.
    /// </summary>
    public class RequirementsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Read by the factory through a lambda at each change, so handlers added after
        /// construction are reached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        ObservablePropery<Image> _requirement1Icon;
        ObservablePropery<Image> _requirement2Icon;
        ObservablePropery<Image> _requirement3Icon;
        ObservablePropery<Image> _requirement4Icon;
        ObservablePropery<string> _requirement1Info;
        ObservablePropery<string> _requirement2Info;
        ObservablePropery<string> _requirement3Info;
        ObservablePropery<string> _requirement4Info;
        ObservablePropery<bool> _requirementsChecked;
        ObservablePropery<bool> _requirementsFullfilled;

        /// <summary>
        /// Null until a check sets it. Since the icons are shared static images, setting the same
        /// state's icon again raises no change.
        /// </summary>
        public Image Requirement1Icon
        {
            get { return _requirement1Icon.Value; }
            set { _requirement1Icon.Value = value; }
        }

        public Image Requirement2Icon
        {
            get { return _requirement2Icon.Value; }
            set { _requirement2Icon.Value = value; }
        }

        public Image Requirement3Icon
        {
            get { return _requirement3Icon.Value; }
            set { _requirement3Icon.Value = value; }
        }

        public Image Requirement4Icon
        {
            get { return _requirement4Icon.Value; }
            set { _requirement4Icon.Value = value; }
        }

        public string Requirement1Info
        {
            get { return _requirement1Info.Value; }
            set { _requirement1Info.Value = value; }
        }

        public string Requirement2Info
        {
            get { return _requirement2Info.Value; }
            set { _requirement2Info.Value = value; }
        }

        public string Requirement3Info
        {
            get { return _requirement3Info.Value; }
            set { _requirement3Info.Value = value; }
        }

        public string Requirement4Info
        {
            get { return _requirement4Info.Value; }
            set { _requirement4Info.Value = value; }
        }

        /// <summary>
        /// False while a run is going and true once it ends, whatever its result.
        /// </summary>
        public bool RequirementsChecked
        {
            get { return _requirementsChecked.Value; }
            set { _requirementsChecked.Value = value; }
        }

        /// <summary>
        /// Means something only once RequirementsChecked is true; during a run it stays false.
        /// </summary>
        public bool RequirementsFullfilled
        {
            get { return _requirementsFullfilled.Value; }
            set { _requirementsFullfilled.Value = value; }
        }

        public RequirementsViewModel()
        {
            // Built here, so the context current on the constructing thread is the one all changes
            // are raised on.
            ObservableProperyFactory factory = new ObservableProperyFactory(() => this.PropertyChanged);

            _requirement1Icon = factory.Create<Image>(() => this.Requirement1Icon);
            _requirement2Icon = factory.Create<Image>(() => this.Requirement2Icon);
            _requirement3Icon = factory.Create<Image>(() => this.Requirement3Icon);
            _requirement4Icon = factory.Create<Image>(() => this.Requirement4Icon);
            _requirement1Info = factory.Create<string>(() => this.Requirement1Info);
            _requirement2Info = factory.Create<string>(() => this.Requirement2Info);
            _requirement3Info = factory.Create<string>(() => this.Requirement3Info);
            _requirement4Info = factory.Create<string>(() => this.Requirement4Info);
            // Both flags start false, so the page shows neither checked nor fulfilled before Init.
            _requirementsChecked = factory.Create<bool>(() => this.RequirementsChecked);
            _requirementsFullfilled = factory.Create<bool>(() => this.RequirementsFullfilled);
        }
    }
}
