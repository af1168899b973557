namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The backing value of one view model property. Setting a different value notifies the
    /// property's change through the factory that created it.
    /// </summary>
    public class ObservablePropery<T>
    {
        readonly Action _notify;
        T _value;

        internal ObservablePropery(Action notify)
        {
            _notify = notify;
        }

        public T Value
        {
            get
            {
                return _value;
            }

            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }

                _value = value;
                _notify();
            }
        }
    }
}
