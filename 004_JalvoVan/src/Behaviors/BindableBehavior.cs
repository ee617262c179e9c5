using System;
using Xamarin.Forms;

namespace JalvoVan.Behaviors
{
    /// <summary>
    /// Behavior that keeps the view it is attached to (AssociatedObject) and shares its
    /// BindingContext, so the behavior's own bindings resolve against the view's view model.
    /// </summary>
    public class BindableBehavior<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T visualElement)
        {
            base.OnAttachedTo(visualElement);

            AssociatedObject = visualElement;

            if (visualElement.BindingContext != null)
                BindingContext = visualElement.BindingContext;

            visualElement.BindingContextChanged += OnBindingContextChanged;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnDetachingFrom(T view)
        {
            view.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(view);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (AssociatedObject != null)
                BindingContext = AssociatedObject.BindingContext;
        }
    }
}
