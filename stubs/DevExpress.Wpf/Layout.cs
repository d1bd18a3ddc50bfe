// Stand-in for DevExpress.Xpf.Docking, .Ribbon, .NavBar, .RichEdit, .Printing, .Data and
// DevExpress.XtraRichEdit.Services (DevExpress WPF, not served here): plain WPF controls and holders with
// the members the code uses; docking, ribbon, rich text and printing are not rendered.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;

namespace DevExpress.Xpf.Docking
{
    using DevExpress.Xpf.Core.Native;

    public abstract class BaseLayoutItem : ContentControl
    {
        public object Caption { get; set; }
    }

    /// <summary>A group of layout items; the items are its logical children, so an item's Parent is its group.</summary>
    [ContentProperty(nameof(Items))]
    public class LayoutGroup : BaseLayoutItem
    {
        public LayoutGroup() => Items.CollectionChanged += (_, e) => LogicalItems.Track(e, AddLogicalChild, RemoveLogicalChild);

        public ObservableCollection<BaseLayoutItem> Items { get; } = new();
    }

    public class LayoutPanel : BaseLayoutItem
    {
    }

    public class AutoHideGroup : LayoutGroup
    {
    }

    public class TabbedGroup : LayoutGroup
    {
    }

    public interface IDockController
    {
        void Dock(BaseLayoutItem item);

        void Hide(BaseLayoutItem item);
    }

    [ContentProperty(nameof(Items))]
    public class DockLayoutManager : Control
    {
        public DockLayoutManager()
        {
            DockController = new DockController();
            Items.CollectionChanged += (_, e) => LogicalItems.Track(e, AddLogicalChild, RemoveLogicalChild);
        }

        public IDockController DockController { get; }

        public ObservableCollection<BaseLayoutItem> Items { get; } = new();
    }

    internal sealed class DockController : IDockController
    {
        public void Dock(BaseLayoutItem item) => item.Visibility = Visibility.Visible;

        public void Hide(BaseLayoutItem item) => item.Visibility = Visibility.Collapsed;
    }
}

namespace DevExpress.Xpf.Ribbon
{
    public class RibbonControl : Control
    {
        public bool IsSimplified { get; set; }
    }
}

namespace DevExpress.Xpf.NavBar
{
    using DevExpress.Xpf.Core.Native;

    [ContentProperty(nameof(Groups))]
    public class NavBarControl : Control
    {
        public NavBarControl() => Groups.CollectionChanged += (_, e) => LogicalItems.Track(e, AddLogicalChild, RemoveLogicalChild);

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(NavBarControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public ObservableCollection<NavBarGroup> Groups { get; } = new();

        /// <summary>The item last chosen; a click on an item would set it.</summary>
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }
    }

    [ContentProperty(nameof(Items))]
    public class NavBarGroup : FrameworkContentElement
    {
        public NavBarGroup() => Items.CollectionChanged += (_, e) => LogicalItems.Track(e, AddLogicalChild, RemoveLogicalChild);

        public object Header { get; set; }

        public ObservableCollection<object> Items { get; } = new();
    }

    public class NavBarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command), typeof(ICommand), typeof(NavBarItem));

        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            nameof(IsVisible), typeof(bool), typeof(NavBarItem), new PropertyMetadata(true));

        public object Content { get; set; }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }
    }
}

namespace DevExpress.Xpf.RichEdit
{
    public class RichEditControl : Control
    {
        private readonly Dictionary<Type, object> services = new();
        private string text = string.Empty;

        public string Text
        {
            get => text;
            set
            {
                if (text == value)
                    return;
                text = value;
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler TextChanged;

        public void ReplaceService<T>(T service) => services[typeof(T)] = service;
    }
}

namespace DevExpress.XtraRichEdit.Services
{
    public interface ISyntaxHighlightService
    {
    }
}

namespace DevExpress.Xpf.Data
{
    public class SummaryDefinition
    {
        public object Tag { get; set; }
    }
}

namespace DevExpress.Xpf.Printing
{
    public class CreateAreaEventArgs : EventArgs
    {
        public CreateAreaEventArgs(int detailIndex) => DetailIndex = detailIndex;

        public int DetailIndex { get; }

        public object Data { get; set; }
    }

    /// <summary>Holds the report settings; CreateDocument asks for each detail's data. Nothing is printed.</summary>
    public class SimpleLink
    {
        public DXPaperKind PaperKind { get; set; }

        public DXMargins Margins { get; set; }

        public bool Landscape { get; set; }

        public DataTemplate ReportHeaderTemplate { get; set; }

        public DataTemplate DetailTemplate { get; set; }

        public int DetailCount { get; set; }

        public string DocumentName { get; set; }

        public event EventHandler<CreateAreaEventArgs> CreateDetail;

        public void CreateDocument() => CreateDocument(false);

        public void CreateDocument(bool buildPagesInBackground)
        {
            for (var i = 0; i < DetailCount; i++)
                CreateDetail?.Invoke(this, new CreateAreaEventArgs(i));
        }
    }
}
