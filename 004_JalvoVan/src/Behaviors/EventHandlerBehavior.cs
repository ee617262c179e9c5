using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;

namespace JalvoVan.Behaviors
{
    /// <summary>
    /// Runs its actions when the named event of the attached view is raised. The actions share
    /// the view's BindingContext, so their bindings resolve against the view model.
    /// </summary>
    [ContentProperty("Actions")]
    public class EventHandlerBehavior : BindableBehavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create("EventName", typeof(string), typeof(EventHandlerBehavior), null);

        private Delegate _Handler;
        private EventInfo _EventInfo;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public IList<InvokeCommandAction> Actions { get; } = new List<InvokeCommandAction>();

        protected override void OnAttachedTo(View visualElement)
        {
            base.OnAttachedTo(visualElement);
            if (string.IsNullOrWhiteSpace(EventName))
                return;

            _EventInfo = visualElement.GetType().GetRuntimeEvent(EventName);
            if (_EventInfo == null)
                throw new ArgumentException($"EventHandlerBehavior: Can't register the '{EventName}' event.");
            var methodInfo = typeof(EventHandlerBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            _Handler = methodInfo.CreateDelegate(_EventInfo.EventHandlerType, this);
            _EventInfo.AddEventHandler(visualElement, _Handler);
        }

        protected override void OnDetachingFrom(View visualElement)
        {
            if (_Handler != null)
                _EventInfo.RemoveEventHandler(visualElement, _Handler);
            _Handler = null;
            _EventInfo = null;
            base.OnDetachingFrom(visualElement);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var action in Actions)
                action.BindingContext = BindingContext;
        }

        void OnEvent(object sender, object eventArgs)
        {
            foreach (var action in Actions)
                action.Execute(sender, eventArgs);
        }
    }
}
