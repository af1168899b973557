/*
 * Holds the login form's bindable state: the address, user name and password, each with a matching
 * Allowed flag, plus four authentication-mode flags. Setting a mode flag to true also adjusts the
 * other fields. Default and federated modes clear and lock the user name and password.
 * Custom-credential and forms modes unlock them and keep their values. All four modes allow the
 * address. Setting a flag to false changes nothing else, and turning one mode on leaves the other
 * mode flags as they are.
 */
using System.ComponentModel;



namespace Renrivan.Licensing.Toolkit
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region properties

        private ObservablePropery<string> _address;
        public string Address
        {
            get { return _address.Value; }
            set { _address.Value = value; }
        }

        private ObservablePropery<bool> _addressAllowed;
        public bool AddressAllowed
        {
            get { return _addressAllowed.Value; }
            set { _addressAllowed.Value = value; }
        }

        private ObservablePropery<string> _userName;
        public string UserName
        {
            get { return _userName.Value; }
            set { _userName.Value = value; }
        }

        private ObservablePropery<bool> _userNameAllowed;
        public bool UserNameAllowed
        {
            get { return _userNameAllowed.Value; }
            set { _userNameAllowed.Value = value; }
        }

        private ObservablePropery<string> _password;
        public string Password
        {
            get { return _password.Value; }
            set { _password.Value = value; }
        }

        private ObservablePropery<bool> _passwordAllowed;
        public bool PasswordAllowed
        {
            get { return _passwordAllowed.Value; }
            set { _passwordAllowed.Value = value; }
        }

        private ObservablePropery<bool> _useDefaultCredentials;
        public bool UseDefaultCredentials
        {
            get { return _useDefaultCredentials.Value; }
            set
            {
                _useDefaultCredentials.Value = value;

                if (_useDefaultCredentials.Value)
                {
                    // Nothing in this class sets AddressAllowed to false, so once any mode has
                    // been turned on the address stays allowed.
                    AddressAllowed = true;

                    // The values are cleared as well as locked, so a user name or password typed
                    // under another mode does not remain in the model.
                    UserName = null;
                    UserNameAllowed = false;

                    Password = null;
                    PasswordAllowed = false;
                }
            }
        }

        private ObservablePropery<bool> _useCustomCredentials;
        public bool UseCustomCredentials
        {
            get { return _useCustomCredentials.Value; }
            set
            {
                _useCustomCredentials.Value = value;

                if (_useCustomCredentials.Value)
                {
                    AddressAllowed = true;

                    // Unlocks the credential fields but keeps their contents, so values entered
                    // earlier remain, or null after a default or federated mode.
                    UserNameAllowed = true;
                    PasswordAllowed = true;
                }
            }
        }

        private ObservablePropery<bool> _useFormsAuthentication;
        public bool UseFormsAuthentication
        {
            get { return _useFormsAuthentication.Value; }
            set
            {
                _useFormsAuthentication.Value = value;

                if (_useFormsAuthentication.Value)
                {
                    AddressAllowed = true;

                    // Same field changes as custom credentials; the two modes differ only in which
                    // flag is set.
                    UserNameAllowed = true;
                    PasswordAllowed = true;
                }
            }
        }

        private ObservablePropery<bool> _useFederatedAuthentication;
        public bool UseFederatedAuthentication
        {
            get { return _useFederatedAuthentication.Value; }
            set
            {
                _useFederatedAuthentication.Value = value;

                if (_useFederatedAuthentication.Value)
                {
                    AddressAllowed = true;

                    // Clears and locks the credentials exactly like the default-credentials mode.
                    UserName = null;
                    UserNameAllowed = false;

                    Password = null;
                    PasswordAllowed = false;
                }
            }
        }
        #endregion

        public LoginViewModel()
        {
            // The factory is given a lambda rather than the delegate itself, so it can read
            // PropertyChanged as it stands when called, including handlers added after
            // construction; no initial values are set here.
            ObservableProperyFactory factory = new ObservableProperyFactory(() => PropertyChanged);

            _address = factory.Create<string>(() => Address);
            _addressAllowed = factory.Create<bool>(() => AddressAllowed);

            _userName = factory.Create<string>(() => UserName);
            _userNameAllowed = factory.Create<bool>(() => UserNameAllowed);

            _password = factory.Create<string>(() => Password);
            _passwordAllowed = factory.Create<bool>(() => PasswordAllowed);

            _useDefaultCredentials = factory.Create<bool>(() => UseDefaultCredentials);
            _useCustomCredentials = factory.Create<bool>(() => UseCustomCredentials);
            _useFormsAuthentication = factory.Create<bool>(() => UseFormsAuthentication);
            _useFederatedAuthentication = factory.Create<bool>(() => UseFederatedAuthentication);
        }
    }
}
