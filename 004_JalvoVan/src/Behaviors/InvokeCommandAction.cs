using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;

namespace JalvoVan.Behaviors
{
    /// <summary>
    /// Action of an EventHandlerBehavior: runs Command with CommandParameter, else with the event
    /// args passed through InputConverter, else with the raw event args.
    /// </summary>
    public class InvokeCommandAction : BindableObject
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(InvokeCommandAction), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(InvokeCommandAction), null);
        public static readonly BindableProperty InputConverterProperty = BindableProperty.Create("InputConverter", typeof(IValueConverter), typeof(InvokeCommandAction), null);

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

        public IValueConverter InputConverter
        {
            get { return (IValueConverter)GetValue(InputConverterProperty); }
            set { SetValue(InputConverterProperty, value); }
        }

        public void Execute(object sender, object eventArgs)
        {
            if (Command == null)
                return;

            var parameter = CommandParameter
                            ?? InputConverter?.Convert(eventArgs, typeof(object), null, CultureInfo.CurrentUICulture)
                            ?? eventArgs;
            if (Command.CanExecute(parameter))
                Command.Execute(parameter);
        }
    }
}
