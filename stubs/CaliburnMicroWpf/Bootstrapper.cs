// Stand-in for the WPF half of Caliburn.Micro (only Caliburn.Micro.Core is served): the bootstrapper
// that opens the root view model in a window, the view located for a view model by its name, the name
// conventions that bind each named element of a view to the view-model member of the same name, and
// Message.Attach for a button that calls a method with fixed arguments.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public class BootstrapperBase
    {
        private readonly bool _useApplication;

        protected BootstrapperBase(bool useApplication = true)
        {
            _useApplication = useApplication;
        }

        /// <summary>
        /// With the application, OnStartup runs when the application starts.
        /// </summary>
        protected void Initialize()
        {
            if (_useApplication)
                Application.Current.Startup += OnStartup;
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        /// <summary>
        /// Shows a new TViewModel in a window titled by its DisplayName: the view model is activated,
        /// then its view is bound and attached (OnViewLoaded). Closing the window deactivates it.
        /// </summary>
        protected async void DisplayRootViewFor<TViewModel>()
        {
            object viewModel = Activator.CreateInstance<TViewModel>();
            FrameworkElement view = ViewLocator.LocateForModel(viewModel);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            window.DataContext = viewModel;
            window.SetBinding(Window.TitleProperty, "DisplayName");
            window.Closed += async (s, e) => await ScreenExtensions.TryDeactivateAsync(viewModel, true);
            await ScreenExtensions.TryActivateAsync(viewModel);
            ViewModelBinder.Bind(viewModel, view);
            window.Show();
        }
    }

    public static class ViewLocator
    {
        /// <summary>
        /// The view of A.ViewModels.XViewModel is A.Views.XView, from the view model's assembly.
        /// </summary>
        public static FrameworkElement LocateForModel(object viewModel)
        {
            string name = viewModel.GetType().FullName.Replace(".ViewModels.", ".Views.");
            name = name.Substring(0, name.Length - "Model".Length);
            Type viewType = viewModel.GetType().Assembly.GetType(name);
            return viewType == null
                ? new TextBlock { Text = "Cannot find view for " + viewModel.GetType() + "." }
                : (FrameworkElement)Activator.CreateInstance(viewType);
        }
    }

    public static class ViewModelBinder
    {
        /// <summary>
        /// Makes the view model the view's data context, binds every named element by the
        /// conventions and attaches the view to the view model.
        /// </summary>
        public static void Bind(object viewModel, FrameworkElement view)
        {
            view.DataContext = viewModel;
            foreach (FrameworkElement element in NamedElements(view))
                ConventionManager.Apply(viewModel, element);
            (viewModel as IViewAware)?.AttachView(view);
        }

        private static System.Collections.Generic.IEnumerable<FrameworkElement> NamedElements(DependencyObject parent)
        {
            foreach (FrameworkElement child in LogicalTreeHelper.GetChildren(parent).OfType<FrameworkElement>())
            {
                if (!string.IsNullOrEmpty(child.Name))
                    yield return child;
                foreach (FrameworkElement named in NamedElements(child))
                    yield return named;
            }
        }
    }

    public static class ConventionManager
    {
        /// <summary>
        /// A button calls the method of its name. A property of the element's name is bound: a
        /// selector's items (its selected item to Selected + the singular name), a toggle's IsChecked,
        /// a text box's text (both ways), a text block's text, a content control's content (a view
        /// model shown through its view). A binding set in the view is kept.
        /// </summary>
        public static void Apply(object viewModel, FrameworkElement element)
        {
            Type type = viewModel.GetType();
            MethodInfo method = type.GetMethod(element.Name, Type.EmptyTypes);
            if (element is ButtonBase button && method != null)
                button.Click += (s, e) => method.Invoke(viewModel, null);

            if (type.GetProperty(element.Name) == null)
                return;
            if (element is Selector selector)
            {
                Bind(selector, ItemsControl.ItemsSourceProperty, element.Name, BindingMode.OneWay);
                string selected = "Selected" + (element.Name.EndsWith("s") ? element.Name.Substring(0, element.Name.Length - 1) : element.Name);
                if (type.GetProperty(selected) != null && !BindingOperations.IsDataBound(selector, Selector.SelectedValueProperty))
                    Bind(selector, Selector.SelectedItemProperty, selected, BindingMode.TwoWay);
            }
            else if (element is ToggleButton)
                Bind(element, ToggleButton.IsCheckedProperty, element.Name, BindingMode.TwoWay);
            else if (element is TextBox)
                Bind(element, TextBox.TextProperty, element.Name, BindingMode.TwoWay);
            else if (element is TextBlock)
                Bind(element, TextBlock.TextProperty, element.Name, BindingMode.OneWay);
            else if (element is ContentControl)
                Bind(element, ContentControl.ContentProperty, element.Name, BindingMode.OneWay, new ViewForModelConverter());
        }

        private static void Bind(FrameworkElement element, DependencyProperty property, string path, BindingMode mode, IValueConverter converter = null)
        {
            if (BindingOperations.IsDataBound(element, property))
                return;
            element.SetBinding(property, new Binding(path)
            {
                Mode = mode,
                Converter = converter,
                UpdateSourceTrigger = mode == BindingMode.TwoWay ? UpdateSourceTrigger.PropertyChanged : UpdateSourceTrigger.Default
            });
        }
    }

    /// <summary>
    /// Shows a view model through its view, located and bound the first time; other values as they are.
    /// </summary>
    public class ViewForModelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is IViewAware viewAware))
                return value;
            if (viewAware.GetView() is FrameworkElement view)
                return view;
            view = ViewLocator.LocateForModel(value);
            ViewModelBinder.Bind(value, view);
            return view;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Message.Attach="Method('argument', ...)": a click calls that method of the data context.
    /// </summary>
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static string GetAttach(DependencyObject d)
        {
            return (string)d.GetValue(AttachProperty);
        }

        public static void SetAttach(DependencyObject d, string value)
        {
            d.SetValue(AttachProperty, value);
        }

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Match message = Regex.Match((string)e.NewValue, @"^\s*(\w+)\s*\((.*)\)\s*$");
            if (!(d is ButtonBase button) || !message.Success)
                return;
            string[] arguments = message.Groups[2].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Trim().Trim('\'')).ToArray();
            button.Click += (s, args) =>
            {
                object target = button.DataContext;
                MethodInfo method = target?.GetType().GetMethods()
                    .FirstOrDefault(m => m.Name == message.Groups[1].Value && m.GetParameters().Length == arguments.Length);
                method?.Invoke(target, method.GetParameters()
                    .Select((p, i) => System.Convert.ChangeType(arguments[i], p.ParameterType)).ToArray());
            };
        }
    }
}
