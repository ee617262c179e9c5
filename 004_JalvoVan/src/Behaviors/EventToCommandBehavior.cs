/*
 * Connects a named event on the attached View to an ICommand. On attach, the event is found by
 * name through reflection and a delegate built from OnEvent is subscribed to it; on detach, that
 * delegate is removed. Changing EventName while attached moves the subscription from the old event
 * to the new one. When the event fires, the command runs only if CanExecute allows it, with
 * CommandParameter, the converted event args or the raw args as its parameter, in that order of
 * preference.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace JalvoVan.Behaviors
{
    public class EventToCommandBehavior : BindableBehavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create("EventName", typeof(string), typeof(EventToCommandBehavior), propertyChanged: OnEventNameChanged);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(EventToCommandBehavior), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(EventToCommandBehavior), null);
        public static readonly BindableProperty InputConverterProperty = BindableProperty.Create("Converter", typeof(IValueConverter), typeof(EventToCommandBehavior), null);

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IValueConverter Converter
        {
            get { return (IValueConverter)GetValue(InputConverterProperty); }
            set { SetValue(InputConverterProperty, value); }
        }

        protected override void OnAttachedTo(View visualElement)
        {
            base.OnAttachedTo(visualElement);
            // OnEventNameChanged skips registration while no view is attached, so an EventName set
            // beforehand is subscribed here.
            RegisterEvent(EventName);
        }

        protected override void OnDetachingFrom(View visualElement)
        {
            DeregisterEvent(EventName);
            base.OnDetachingFrom(visualElement);
        }

        void RegisterEvent(string name)
        {
            // A null or blank name means no subscription and no exception.
            if (string.IsNullOrWhiteSpace(name))
                return;

            // GetRuntimeEvent searches the view's runtime type, so events declared on base classes
            // are found too.
            var eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name);
            if (eventInfo is null)
                throw new ArgumentException($"EventToCommand: Can't register the '{EventName}' event.");
            MethodInfo methodInfo = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            // OnEvent takes (object, object), so through delegate variance it can bind to handler
            // types whose parameters are reference types, such as
            // EventHandler<SelectedItemChangedEventArgs>.
            Delegate resultDelegate = methodInfo.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(AssociatedObject, resultDelegate);
        }

        void DeregisterEvent(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return;
        
            var eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name);
            if (eventInfo is null)
                throw new ArgumentException($"EventToCommand: Can't de-register the '{EventName}' event.");
            MethodInfo methodInfo = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            // A new delegate with the same target and method compares equal to the one added, so
            // RemoveEventHandler can match it without the original being stored.
            Delegate resultDelegate = methodInfo.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.RemoveEventHandler(AssociatedObject, resultDelegate);
        }

        void OnEvent(object sender, object eventArgs)
        {
            if (Command == null) return;
            // With no CommandParameter and no Converter, an ItemSelected event passes its
            // SelectedItemChangedEventArgs; a Converter that returns null also falls back to the
            // raw args.
            var resolvedParameter = CommandParameter ??
                                    (Converter?.Convert(eventArgs, typeof(object), null, CultureInfo.CurrentUICulture)) ??
                                    eventArgs;

            if (Command.CanExecute(resolvedParameter))
            {
                Command.Execute(resolvedParameter);
            }
        }

        static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventToCommandBehavior)bindable;
            // Before attach the new value is only stored, and OnAttachedTo registers it later.
            if (behavior.AssociatedObject == null) return;

            string oldEventName = (string)oldValue;
            string newEventName = (string)newValue;

            // The old event is unsubscribed first so the handler is never left on both events.
            behavior.DeregisterEvent(oldEventName);
            behavior.RegisterEvent(newEventName);
        }
    }
}
