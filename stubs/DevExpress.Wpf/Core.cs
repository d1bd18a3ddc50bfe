// Stand-in for DevExpress.Xpf.Core (themed windows, splash screen, message box, themes, buttons, images;
// DevExpress WPF, not served here). Plain WPF subclasses; theming and splash screens are not rendered.
// Templates holds the default templates the other stand-in controls show their data and take input with.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public class ThemedWindow : Window
    {
        /// <summary>
        /// Shows the window modally as a dialog with the given buttons: a true DialogResult gives
        /// OK (Yes for Yes/No dialogs), anything else Cancel (No, or None for an OK-only dialog).
        /// </summary>
        public MessageBoxResult ShowDialog(MessageBoxButton dialogButtons, MessageBoxResult? defaultResult = null)
        {
            var yesNo = dialogButtons is MessageBoxButton.YesNo or MessageBoxButton.YesNoCancel;
            if (ShowDialog() == true)
                return yesNo ? MessageBoxResult.Yes : MessageBoxResult.OK;
            return defaultResult ?? (yesNo ? MessageBoxResult.No : dialogButtons == MessageBoxButton.OK ? MessageBoxResult.None : MessageBoxResult.Cancel);
        }
    }

    public class SplashScreenWindow : ThemedWindow
    {
        public Color AcrylicColor { get; set; }
    }

    /// <summary>Shows nothing: the programs' start runs on without a splash screen.</summary>
    public class SplashScreenManager
    {
        private SplashScreenManager(Func<Window> createSplashScreen, object viewModel)
        {
            CreateSplashScreen = createSplashScreen;
            ViewModel = viewModel;
        }

        public Func<Window> CreateSplashScreen { get; }

        public object ViewModel { get; }

        public static SplashScreenManager Create(Func<Window> createSplashScreen, object viewModel) =>
            new(createSplashScreen, viewModel);

        public void ShowOnStartup(bool autoClose = true)
        {
        }
    }

    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => MessageBox.Show(messageBoxText);

        public static MessageBoxResult Show(string messageBoxText, string caption) => MessageBox.Show(messageBoxText, caption);
    }

    public static class ApplicationThemeHelper
    {
        public static string ApplicationThemeName { get; set; }

        public static void SaveApplicationThemeName()
        {
        }
    }

    public class Theme
    {
        public Theme(string name, string category)
        {
            Name = name;
            Category = category;
        }

        public static IList<Theme> Themes { get; } = new List<Theme>
        {
            new("Office2019Colorful", "Office 2019"),
            new("Office2019DarkGray", "Office 2019"),
            new("Win11Light", "Windows 11"),
            new("Win11Dark", "Windows 11"),
        };

        public string Name { get; }

        public string Category { get; }
    }

    public class ThemeViewModel
    {
        public ThemeViewModel(Theme theme) => Theme = theme;

        public Theme Theme { get; }
    }

    public class SimpleButton : Button
    {
    }

    public class DXImage : Image
    {
    }
}

namespace DevExpress.Xpf.Core.Serialization
{
    public delegate void AllowPropertyEventHandler(object sender, AllowPropertyEventArgs e);

    public class AllowPropertyEventArgs : RoutedEventArgs
    {
        public AllowPropertyEventArgs(RoutedEvent routedEvent, object source, DependencyProperty dependencyProperty, bool allow)
            : base(routedEvent, source)
        {
            DependencyProperty = dependencyProperty;
            Allow = allow;
        }

        public bool Allow { get; set; }

        public DependencyProperty DependencyProperty { get; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget) =>
            ((AllowPropertyEventHandler)genericHandler)(genericTarget, this);
    }

    public static class DXSerializer
    {
        public static readonly RoutedEvent AllowPropertyEvent = EventManager.RegisterRoutedEvent(
            "AllowProperty", RoutingStrategy.Direct, typeof(AllowPropertyEventHandler), typeof(DXSerializer));
    }
}

// Imported by files, nothing used from them.
namespace DevExpress.Xpf.Bars { internal static class NamespacePlaceholder { } }
namespace DevExpress.Xpf.LayoutControl { internal static class NamespacePlaceholder { } }
namespace DevExpress.Xpf.Ribbon.Customization { internal static class NamespacePlaceholder { } }

namespace DevExpress.Xpf.Core.Native
{
    using System.Collections.Specialized;
    using System.Windows.Data;

    /// <summary>Default templates of the stand-in controls: one WPF control, the part named PART, doing the work.</summary>
    internal static class Templates
    {
        public static ControlTemplate Of<TPart>(Type owner, Action<FrameworkElementFactory> setup = null)
        {
            var part = new FrameworkElementFactory(typeof(TPart), "PART");
            setup?.Invoke(part);
            return new ControlTemplate(owner) { VisualTree = part };
        }

        /// <summary>A binding to the templated control's property, written back as the user types.</summary>
        public static Binding Templated(string path, BindingMode mode = BindingMode.OneWay, IValueConverter converter = null) =>
            new(path) { RelativeSource = RelativeSource.TemplatedParent, Mode = mode, Converter = converter, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
    }

    /// <summary>Makes the items of a control's collection its logical children (Parent, inherited DataContext).</summary>
    internal static class LogicalItems
    {
        public static void Track(NotifyCollectionChangedEventArgs e, Action<object> add, Action<object> remove)
        {
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                    remove(item);
            if (e.NewItems != null)
                foreach (var item in e.NewItems)
                    add(item);
        }
    }
}
