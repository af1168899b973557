/*
 * Create registers each view model property by name and returns a backing value whose setter calls
 * Notify for that name. The first Create takes the view model from the expression and attaches a
 * type description provider to that one instance, so TypeDescriptor lists a Changed event for each
 * registered name, with the handlers kept in the factory's table. Notify moves to the captured
 * context, and Raise fires PropertyChanged and then the matching Changed handlers.
 */
namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Threading;

    /// <summary>
    /// Creates the observable properties of one view model. A change raises PropertyChanged with
    /// the view model as sender, and the "&lt;Property&gt;Changed" event that WinForms bindings
    /// look up through TypeDescriptor, on the synchronization context that was current when the
    /// factory was made, so controls bound to the view model are only touched on their thread.
    /// </summary>
    public class ObservableProperyFactory
    {
        /// <summary>
        /// A getter rather than the handler itself, because an event field's delegate is replaced
        /// as handlers subscribe; calling it at raise time sees the current subscribers.
        /// </summary>
        readonly Func<PropertyChangedEventHandler> _propertyChanged;
        /// <summary>
        /// Taken when the factory is constructed, so the constructing thread decides where events
        /// run; null on a thread without a context, and events then run on whatever thread sets the
        /// value.
        /// </summary>
        readonly SynchronizationContext _context = SynchronizationContext.Current;
        /// <summary>
        /// Maps a property name to the handlers added through its Changed event; null means none
        /// yet.
        /// </summary>
        readonly Dictionary<string, EventHandler> _changed = new Dictionary<string, EventHandler>();
        object _source;

        public ObservableProperyFactory(Func<PropertyChangedEventHandler> propertyChanged)
        {
            if (propertyChanged == null)
            {
                throw new ArgumentNullException("propertyChanged");
            }

            _propertyChanged = propertyChanged;
        }

        /// <summary>
        /// The expression names the view model property, as in () => this.Key.
        /// </summary>
        public ObservablePropery<T> Create<T>(Expression<Func<T>> property)
        {
            MemberExpression member = property.Body as MemberExpression;

            // Accepts only a member read on a constant, which is what () => this.Key gives; a
            // static property (no target), a captured local (read through a closure field) or a
            // method call is rejected.
            if (member == null || !(member.Expression is ConstantExpression))
            {
                throw new ArgumentException("Invalid property.", "property");
            }

            if (_source == null)
            {
                // Only the first call sets the source, so every property of one factory is raised
                // with the same sender.
                _source = ((ConstantExpression)member.Expression).Value;
                TypeDescriptor.AddProvider(new ChangedEventProvider(this), _source);
            }

            string name = member.Member.Name;
            // An indexer set, not Add: creating the same name twice resets its handlers instead of
            // throwing, and Raise finds every created name.
            _changed[name] = null;

            return new ObservablePropery<T>(() => Notify(name));
        }

        void Notify(string name)
        {
            if (_context == null || _context == SynchronizationContext.Current)
            {
                Raise(name);
            }
            else
            {
                // Send blocks the setting thread until the context has raised the events, so a
                // worker that sets a value goes on only after the handlers have run.
                _context.Send(state => Raise(name), null);
            }
        }

        void Raise(string name)
        {
            PropertyChangedEventHandler propertyChanged = _propertyChanged();

            if (propertyChanged != null)
            {
                propertyChanged(_source, new PropertyChangedEventArgs(name));
            }

            EventHandler changed = _changed[name];

            if (changed != null)
            {
                changed(_source, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds an event "&lt;Property&gt;Changed" for each observable property to the events
        /// that TypeDescriptor reports for the view model.
        /// </summary>
        sealed class ChangedEventProvider : TypeDescriptionProvider
        {
            readonly ObservableProperyFactory _factory;

            /// <summary>
            /// Wraps the provider the instance had before, so all other metadata passes through;
            /// _source is already set when this runs.
            /// </summary>
            public ChangedEventProvider(ObservableProperyFactory factory)
                : base(TypeDescriptor.GetProvider(factory._source))
            {
                _factory = factory;
            }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return new ChangedEventDescriptor(base.GetTypeDescriptor(objectType, instance), _factory);
            }
        }

        sealed class ChangedEventDescriptor : CustomTypeDescriptor
        {
            readonly ObservableProperyFactory _factory;

            public ChangedEventDescriptor(ICustomTypeDescriptor parent, ObservableProperyFactory factory)
                : base(parent)
            {
                _factory = factory;
            }

            public override EventDescriptorCollection GetEvents()
            {
                return AddChangedEvents(base.GetEvents());
            }

            public override EventDescriptorCollection GetEvents(Attribute[] attributes)
            {
                return AddChangedEvents(base.GetEvents(attributes));
            }

            EventDescriptorCollection AddChangedEvents(EventDescriptorCollection events)
            {
                List<EventDescriptor> result = new List<EventDescriptor>();

                foreach (EventDescriptor item in events)
                {
                    result.Add(item);
                }

                foreach (string name in _factory._changed.Keys)
                {
                    // For example, the property Address gives an event AddressChanged of type
                    // EventHandler.
                    result.Add(new ChangedEvent(_factory, name));
                }

                return new EventDescriptorCollection(result.ToArray());
            }
        }

        sealed class ChangedEvent : EventDescriptor
        {
            readonly ObservableProperyFactory _factory;
            readonly string _property;

            public ChangedEvent(ObservableProperyFactory factory, string property)
                : base(property + "Changed", null)
            {
                _factory = factory;
                _property = property;
            }

            public override Type ComponentType
            {
                get { return _factory._source.GetType(); }
            }

            public override Type EventType
            {
                get { return typeof(EventHandler); }
            }

            public override bool IsMulticast
            {
                get { return true; }
            }

            public override void AddEventHandler(object component, Delegate value)
            {
                // Combine with a null entry yields the new handler alone, and removing the last
                // handler yields null again. The component argument is not used, since one factory
                // serves one view model.
                _factory._changed[_property] = (EventHandler)Delegate.Combine(_factory._changed[_property], value);
            }

            public override void RemoveEventHandler(object component, Delegate value)
            {
                _factory._changed[_property] = (EventHandler)Delegate.Remove(_factory._changed[_property], value);
            }
        }
    }
}
