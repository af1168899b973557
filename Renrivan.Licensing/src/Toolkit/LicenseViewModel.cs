/*
 * Holds the key-entry step's bindable state: the key text, whether key input is allowed, whether
 * the key passed validation, and the status icon and message that LicenseModel sets. Each property
 * stores its value in an ObservablePropery from a factory that is given a lambda reading the
 * current PropertyChanged delegate.
 */
using System.Drawing;
using System.ComponentModel;



namespace Renrivan.Licensing.Toolkit
{
	public class LicenseViewModel : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;

        #region properties

        private ObservablePropery<string> _key;
		public string Key 
		{ 
			get { return _key.Value; }
			set { _key.Value = value; }
		}

		private ObservablePropery<bool> _keyAllowed;
		public bool KeyAllowed
		{
			get { return _keyAllowed.Value; }
			set { _keyAllowed.Value = value; }
		}

		private ObservablePropery<bool> _keyValid;
		public bool KeyValid
		{
			get { return _keyValid.Value; }
			set { _keyValid.Value = value; }
		}
	
		private ObservablePropery<Image> _icon;
		public Image Icon
		{
			get { return _icon.Value; }
			set { _icon.Value = value; }
		}

		private ObservablePropery<string> _info;
		public string Info 
		{ 
			get { return _info.Value; }
			set { _info.Value = value; }
		}
		#endregion

		public LicenseViewModel()
		{
			ObservableProperyFactory factory = new ObservableProperyFactory(() => PropertyChanged);

			_key = factory.Create<string>(() => Key);
			_keyAllowed = factory.Create<bool>(() => KeyAllowed);
			_keyValid = factory.Create<bool>(() => KeyValid);
			_icon = factory.Create<Image>(() => Icon);
			_info = factory.Create<string>(() => Info);	

			// Key input starts enabled; LicenseModel clears this while a key is being validated.
			KeyAllowed = true;
		}
	}
}
