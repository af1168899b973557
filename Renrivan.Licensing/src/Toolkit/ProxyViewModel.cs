/*
 * Every property is backed by an observable value from one factory, so each change raises
 * PropertyChanged and its Changed event on the constructing thread's context, and setting an equal
 * value raises nothing. Only CustomProxy has logic: its setter copies its stored value to the
 * three Allowed flags.
 */
namespace Renrivan.Licensing.Toolkit
{
    using System.ComponentModel;

    /// <summary>
    /// State of the proxy page. The address and credential fields are editable only while a
    /// custom proxy is chosen.
    /// </summary>
    public class ProxyViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        ObservablePropery<bool> _customProxy;
        ObservablePropery<string> _address;
        ObservablePropery<bool> _addressAllowed;
        ObservablePropery<string> _userName;
        ObservablePropery<bool> _userNameAllowed;
        ObservablePropery<string> _password;
        ObservablePropery<bool> _passwordAllowed;

        public bool CustomProxy
        {
            get
            {
                return _customProxy.Value;
            }

            set
            {
                _customProxy.Value = value;

                // Reads the stored value after the set; for example, setting true raises
                // CustomProxy's change, then the AddressAllowed, UserNameAllowed and
                // PasswordAllowed changes, while clearing it keeps the entered address and
                // credentials.
                AddressAllowed = _customProxy.Value;
                UserNameAllowed = _customProxy.Value;
                PasswordAllowed = _customProxy.Value;
            }
        }

        public string Address
        {
            get { return _address.Value; }
            set { _address.Value = value; }
        }

        public bool AddressAllowed
        {
            get { return _addressAllowed.Value; }
            set { _addressAllowed.Value = value; }
        }

        public string UserName
        {
            get { return _userName.Value; }
            set { _userName.Value = value; }
        }

        public bool UserNameAllowed
        {
            get { return _userNameAllowed.Value; }
            set { _userNameAllowed.Value = value; }
        }

        public string Password
        {
            get { return _password.Value; }
            set { _password.Value = value; }
        }

        public bool PasswordAllowed
        {
            get { return _passwordAllowed.Value; }
            set { _passwordAllowed.Value = value; }
        }

        public ProxyViewModel()
        {
            // The lambda lets the factory read the event's current handlers at each change rather
            // than the null the event holds now.
            ObservableProperyFactory factory = new ObservableProperyFactory(() => this.PropertyChanged);

            // The constructor does not run the CustomProxy setter: every value starts at its
            // default, all flags false and all texts null, which matches a cleared CustomProxy.
            _customProxy = factory.Create<bool>(() => this.CustomProxy);
            _address = factory.Create<string>(() => this.Address);
            _addressAllowed = factory.Create<bool>(() => this.AddressAllowed);
            _userName = factory.Create<string>(() => this.UserName);
            _userNameAllowed = factory.Create<bool>(() => this.UserNameAllowed);
            _password = factory.Create<string>(() => this.Password);
            _passwordAllowed = factory.Create<bool>(() => this.PasswordAllowed);
        }
    }
}
