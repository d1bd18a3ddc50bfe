// Stand-in for DevExpress.Xpf.Docking, .Ribbon, .NavBar, .RichEdit, .Printing, .Data and
// DevExpress.XtraRichEdit.Services (DevExpress WPF, not served here): plain WPF controls and holders with
// the members the code uses. A dock layout and its groups lay their items out one under another, a layout panel
// shows its caption over its content, the nav bar lists its groups' items (a click selects one and runs its
// command), the rich edit is a plain TextBox over Text, and a print link builds a fixed document of its
// header and details, a detail going on over as many pages as it needs. The ribbon and docking (floating,
// auto-hide) are not rendered.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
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
        internal static readonly ControlTemplate ItemsTemplate = Templates.Of<ItemsControl>(typeof(Control), part =>
            part.SetBinding(ItemsControl.ItemsSourceProperty, Templates.Templated(nameof(Items))));

        public LayoutGroup()
        {
            Template = ItemsTemplate;
            Items.CollectionChanged += (_, e) => LogicalItems.Track(e, AddLogicalChild, RemoveLogicalChild);
        }

        public ObservableCollection<BaseLayoutItem> Items { get; } = new();
    }

    /// <summary>Shows its caption over its content.</summary>
    public class LayoutPanel : BaseLayoutItem
    {
        private static readonly ControlTemplate CaptionTemplate = CreateTemplate();

        public LayoutPanel() => Template = CaptionTemplate;

        private static ControlTemplate CreateTemplate()
        {
            var caption = new FrameworkElementFactory(typeof(TextBlock));
            caption.SetBinding(TextBlock.TextProperty, Templates.Templated(nameof(Caption)));
            caption.SetValue(DockPanel.DockProperty, Dock.Top);
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(caption);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            return new ControlTemplate(typeof(LayoutPanel)) { VisualTree = panel };
        }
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
            Template = LayoutGroup.ItemsTemplate;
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

    /// <summary>Lists each group's header and shown items; a click on an item selects it and runs its command.</summary>
    [ContentProperty(nameof(Groups))]
    public class NavBarControl : Control
    {
        private static readonly ControlTemplate GroupsTemplate = Templates.Of<StackPanel>(typeof(NavBarControl));

        public NavBarControl()
        {
            Template = GroupsTemplate;
            Groups.CollectionChanged += (_, e) => LogicalItems.Track(e, AddLogicalChild, RemoveLogicalChild);
        }

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(NavBarControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public ObservableCollection<NavBarGroup> Groups { get; } = new();

        /// <summary>The item last chosen; a click on an item sets it.</summary>
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART") is not StackPanel part)
                return;
            var itemStyle = new Style(typeof(ListBoxItem));
            itemStyle.Setters.Add(new Setter(VisibilityProperty, new Binding(nameof(NavBarItem.IsVisible)) { Converter = new BooleanToVisibilityConverter() }));
            itemStyle.Setters.Add(new EventSetter(MouseLeftButtonUpEvent, new MouseButtonEventHandler((sender, _) =>
            {
                var item = (NavBarItem)((ListBoxItem)sender).DataContext;
                SetCurrentValue(SelectedItemProperty, item);
                if (item.Command?.CanExecute(null) == true)
                    item.Command.Execute(null);
            })));
            part.Children.Clear();
            foreach (var group in Groups)
            {
                part.Children.Add(new TextBlock { Text = group.Header?.ToString(), FontWeight = FontWeights.Bold });
                var list = new ListBox { ItemsSource = group.Items, DisplayMemberPath = nameof(NavBarItem.Content), ItemContainerStyle = itemStyle };
                list.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(SelectedItem)) { Source = this, Mode = BindingMode.OneWay });
                part.Children.Add(list);
            }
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
    using DevExpress.Xpf.Core.Native;

    /// <summary>A plain TextBox over Text; each change of Text, typed or set, raises TextChanged.</summary>
    public class RichEditControl : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(RichEditControl),
            new PropertyMetadata(string.Empty, (d, _) => ((RichEditControl)d).TextChanged?.Invoke(d, EventArgs.Empty)));

        private static readonly ControlTemplate TextTemplate = Templates.Of<TextBox>(typeof(RichEditControl), part =>
        {
            part.SetBinding(TextBox.TextProperty, Templates.Templated(nameof(Text), BindingMode.TwoWay));
            part.SetValue(TextBoxBase.AcceptsReturnProperty, true);
            part.SetValue(TextBoxBase.AcceptsTabProperty, true);
            part.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
        });

        private readonly Dictionary<Type, object> services = new();

        public RichEditControl() => Template = TextTemplate;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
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

    /// <summary>
    /// Holds the report settings; CreateDocument asks for each detail's data and builds a fixed document on the paper and
    /// margins set, for a preview to show: each detail (the first one under the report header) starts a page and goes on
    /// over as many pages as it needs.
    /// </summary>
    public class SimpleLink
    {
        private static readonly Size A4 = new(793.7, 1122.5);

        public DXPaperKind PaperKind { get; set; }

        public DXMargins Margins { get; set; }

        public bool Landscape { get; set; }

        public DataTemplate ReportHeaderTemplate { get; set; }

        public DataTemplate DetailTemplate { get; set; }

        public int DetailCount { get; set; }

        public string DocumentName { get; set; }

        public event EventHandler<CreateAreaEventArgs> CreateDetail;

        public void CreateDocument() => CreateDocument(false);

        internal FixedDocument Document { get; private set; }

        internal event EventHandler DocumentCreated;

        public void CreateDocument(bool buildPagesInBackground)
        {
            var document = new FixedDocument();
            var size = Landscape ? new Size(A4.Height, A4.Width) : A4;
            // DXMargins are in hundredths of an inch, WPF units are 1/96 inch.
            var margin = Margins == null ? new Thickness() : new Thickness(Margins.Left * 0.96, Margins.Top * 0.96, Margins.Right * 0.96, Margins.Bottom * 0.96);
            var area = new Size(size.Width - margin.Left - margin.Right, size.Height - margin.Top - margin.Bottom);
            for (var i = 0; i < Math.Max(DetailCount, 1); i++)
            {
                var detail = new CreateAreaEventArgs(i);
                if (i < DetailCount)
                    CreateDetail?.Invoke(this, detail);
                var body = CreateBody(i, detail.Data, area.Width);
                body.Measure(new Size(area.Width, double.PositiveInfinity));
                var pages = Math.Max(1, (int)Math.Ceiling(body.DesiredSize.Height / area.Height));
                for (var pageIndex = 0; pageIndex < pages; pageIndex++)
                {
                    // A page shows its slice of the detail: the body moved up by the pages before, cut to the printable area.
                    var slice = new Canvas { Width = area.Width, Height = area.Height, ClipToBounds = true };
                    var shown = pageIndex == 0 ? body : CreateBody(i, detail.Data, area.Width);
                    Canvas.SetTop(shown, -pageIndex * area.Height);
                    slice.Children.Add(shown);
                    FixedPage.SetLeft(slice, margin.Left);
                    FixedPage.SetTop(slice, margin.Top);
                    var page = new FixedPage { Width = size.Width, Height = size.Height };
                    page.Children.Add(slice);
                    document.Pages.Add(new PageContent { Child = page });
                }
            }
            Document = document;
            DocumentCreated?.Invoke(this, EventArgs.Empty);
        }

        private StackPanel CreateBody(int detailIndex, object data, double width)
        {
            var body = new StackPanel { Width = width };
            if (detailIndex == 0)
                body.Children.Add(new ContentPresenter { ContentTemplate = ReportHeaderTemplate });
            if (detailIndex < DetailCount)
                body.Children.Add(new ContentPresenter { ContentTemplate = DetailTemplate, Content = data });
            return body;
        }
    }
}
