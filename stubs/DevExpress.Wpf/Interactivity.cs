// Stand-in for DevExpress.Mvvm.UI.Interactivity (Behavior, Behavior<T>, Interaction.Behaviors) and
// DevExpress.Mvvm.UI.ServiceBase (DevExpress MVVM for WPF, not served here).
// A behavior added to Interaction.Behaviors is attached to the element; a service attaches itself
// to the view model in its element's DataContext, where ViewModelBase.GetService<T>() finds it.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using DevExpress.Mvvm;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : Animatable
    {
        private DependencyObject associatedObject;

        protected DependencyObject AssociatedObject => associatedObject;

        public bool IsAttached => associatedObject != null;

        public void Attach(DependencyObject obj)
        {
            if (associatedObject == obj)
                return;
            if (associatedObject != null)
                Detach();
            associatedObject = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (associatedObject == null)
                return;
            OnDetaching();
            associatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private DependencyObject owner;

        public BehaviorCollection() => ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;

        internal void AttachTo(DependencyObject obj)
        {
            owner = obj;
            foreach (var behavior in this)
                behavior.Attach(obj);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (owner == null)
                return;
            if (e.OldItems != null)
                foreach (Behavior behavior in e.OldItems)
                    behavior.Detach();
            if (e.NewItems != null)
                foreach (Behavior behavior in e.NewItems)
                    behavior.Attach(owner);
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.AttachTo(obj);
            }
            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    using DevExpress.Mvvm.UI.Interactivity;

    [RuntimeNameProperty(nameof(Name))]
    public abstract class ServiceBase : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register(
            nameof(Name), typeof(string), typeof(ServiceBase),
            new PropertyMetadata(null, (d, _) => ((ServiceBase)d).Register(((ServiceBase)d).viewModel)));

        private ISupportServices viewModel;

        /// <summary>Key of the service in its view model (set by x:Name).</summary>
        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            Register(null);
            base.OnDetaching();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => Register(e.NewValue);

        private void Register(object dataContext)
        {
            viewModel?.ServiceContainer.Unregister(this);
            viewModel = dataContext as ISupportServices;
            viewModel?.ServiceContainer.Register(this, Name);
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Input;
    using DevExpress.Mvvm.UI.Interactivity;
    using DevExpress.Xpf.Grid;

    /// <summary>Runs Command when the associated element raises the event named EventName.</summary>
    public class EventToCommand : Behavior<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command), typeof(ICommand), typeof(EventToCommand));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            nameof(CommandParameter), typeof(object), typeof(EventToCommand));

        private static readonly MethodInfo OnEventMethod =
            typeof(EventToCommand).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);

        private EventInfo subscribedEvent;
        private Delegate handler;

        public string EventName { get; set; }

        public bool PassEventArgsToCommand { get; set; }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            subscribedEvent = AssociatedObject.GetType().GetEvent(EventName ?? string.Empty)
                ?? throw new ArgumentException($"{AssociatedObject.GetType().Name} has no event {EventName}.");
            handler = Delegate.CreateDelegate(subscribedEvent.EventHandlerType, this, OnEventMethod);
            subscribedEvent.AddEventHandler(AssociatedObject, handler);
        }

        protected override void OnDetaching()
        {
            subscribedEvent?.RemoveEventHandler(AssociatedObject, handler);
            subscribedEvent = null;
            base.OnDetaching();
        }

        private void OnEvent(object sender, EventArgs e)
        {
            var parameter = PassEventArgsToCommand ? e : CommandParameter;
            if (Command?.CanExecute(parameter) == true)
                Command.Execute(parameter);
        }
    }

    public class CurrentWindowService : ServiceBase, ICurrentWindowService
    {
        public void Close() => Window.GetWindow(AssociatedObject)?.Close();
    }

    public class FolderBrowserDialogService : ServiceBase, IFolderBrowserDialogService
    {
        public string ResultPath { get; private set; }

        public bool ShowDialog()
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog();
            if (dialog.ShowDialog(Window.GetWindow(AssociatedObject)) != true)
                return false;
            ResultPath = dialog.FolderName;
            return true;
        }
    }

    /// <summary>
    /// Saves and restores the layout of the grids and tree lists inside the associated element: each one's columns, by
    /// FieldName, with their place and width, as "field:place:width;..." a grid, the grids apart by "|". The element's own
    /// size is left to its container.
    /// </summary>
    public class LayoutSerializationService : ServiceBase, ILayoutSerializationService
    {
        /// <summary>
        /// Unlike the DevExpress service, which saves a layout as DXSerializer XML, this stub
        /// writes only each column's field name, place and width in its own text form. A string
        /// saved by one is not read by the other, because Deserialize passes over any part that
        /// does not split into three such fields.
        /// </summary>
        public string Serialize() => string.Join("|", Grids(AssociatedObject).Select(grid =>
        {
            grid.KeepColumnLayout();
            return string.Join(";", grid.Columns.Select(column =>
                string.Create(CultureInfo.InvariantCulture, $"{column.FieldName}:{column.LayoutIndex}:{column.LayoutWidth}")));
        }));

        /// <summary>Parts that do not read as a column's layout are passed over.</summary>
        public void Deserialize(string state)
        {
            var layouts = (state ?? string.Empty).Split('|');
            foreach (var (grid, layout) in Grids(AssociatedObject).Zip(layouts))
            {
                foreach (var part in layout.Split(';').Select(part => part.Split(':')))
                {
                    if (part.Length == 3 && grid.Columns.FirstOrDefault(c => c.FieldName == part[0]) is { } column
                        && int.TryParse(part[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var index)
                        && double.TryParse(part[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var width))
                        (column.LayoutIndex, column.LayoutWidth) = (index, width);
                }
                grid.ShowColumnLayout();
            }
        }

        /// <summary>
        /// The grids and tree lists in the logical tree under the element, in tree order; an element with a layout service of its
        /// own (a section inside the main window) keeps its grids' layout itself.
        /// </summary>
        private static IEnumerable<DataControlBase> Grids(DependencyObject element)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
            {
                if (child is DataControlBase grid)
                    yield return grid;
                else if ((child.GetValue(Interaction.BehaviorsProperty) as BehaviorCollection)?.OfType<LayoutSerializationService>().Any() != true)
                    foreach (var inner in Grids(child))
                        yield return inner;
            }
        }
    }
}
