// Stand-in for DevExpress.Xpf.Editors (editors and their EditValueChanged event; DevExpress WPF, not served here).
// Plain WPF controls: the edit value is stored and reported, nothing is rendered.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
            : base(BaseEdit.EditValueChangedEvent)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget) =>
            ((EditValueChangedEventHandler)genericHandler)(genericTarget, this);
    }

    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(EditValueChanged), RoutingStrategy.Direct, typeof(EditValueChangedEventHandler), typeof(BaseEdit));

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add => AddHandler(EditValueChangedEvent, value);
            remove => RemoveHandler(EditValueChangedEvent, value);
        }

        protected virtual void OnEditValueChanged(object oldValue, object newValue) =>
            RaiseEvent(new EditValueChangedEventArgs(oldValue, newValue));
    }

    public class TextEdit : BaseEdit
    {
        public int MaxLength { get; set; }

        public string Text
        {
            get => EditValue?.ToString();
            set => EditValue = value;
        }
    }

    public class CheckEdit : BaseEdit
    {
        public object Content { get; set; }

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            nameof(IsChecked), typeof(bool?), typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((CheckEdit)d).EditValue = e.NewValue));

        public bool? IsChecked
        {
            get => (bool?)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            IsChecked = newValue as bool?;
            base.OnEditValueChanged(oldValue, newValue);
        }
    }

    public class DateEdit : TextEdit
    {
    }

    public class SpinEdit : TextEdit
    {
        public bool IsFloatValue { get; set; } = true;

        public decimal? MinValue { get; set; }
    }

    public class PasswordBoxEdit : TextEdit
    {
        public string Password
        {
            get => Text;
            set => Text = value;
        }
    }
}
