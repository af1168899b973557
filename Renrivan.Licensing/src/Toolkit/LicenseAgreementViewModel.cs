/*
 * Holds the agreement step's bindable state: the license text, the user's AgreedLicense choice,
 * the Agreed result that LicenseAgreementModel copies from it, and AgreedPrevious. Each property
 * keeps its value in an ObservablePropery made by one factory. The factory is handed a lambda that
 * reads the current PropertyChanged delegate, so handlers attached after construction are seen.
 */
using System.ComponentModel;

namespace Renrivan.Licensing.Toolkit
{
	public class LicenseAgreementViewModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

        #region properties
        private ObservablePropery<string> _licenseText;
        public string LicenseText 
        {
            get { return _licenseText.Value; }
            set { _licenseText.Value = value; }
        }

        private ObservablePropery<bool> _agreedLicense;
        public bool AgreedLicense
        {
            get { return _agreedLicense.Value; }
            set { _agreedLicense.Value = value; }
        }

		private ObservablePropery<bool> _agreed;
		public bool Agreed
		{
			get { return _agreed.Value; }
			set { _agreed.Value = value; }
		}

        private ObservablePropery<bool> _agreedPrevious;
        public bool AgreedPrevious
        {
            get { return _agreedPrevious.Value; }
            set { _agreedPrevious.Value = value; }
        }
		#endregion

		public LicenseAgreementViewModel()
		{					
			ObservableProperyFactory factory = new ObservableProperyFactory(() => PropertyChanged);

            _licenseText = factory.Create<string>(() => LicenseText);
            _agreedLicense = factory.Create<bool>(() => AgreedLicense);
			_agreed = factory.Create<bool>(() => Agreed);
            _agreedPrevious = factory.Create<bool>(() => AgreedPrevious);


            // Starts true; the other three values keep whatever initial value their
            // ObservablePropery holds.
            AgreedPrevious = true;
		}
	}
}
