// Stand-in for DevExpress.Xpf.Editors (editors and their EditValueChanged event; DevExpress WPF, not served here).
// Plain WPF controls that store and report their edit value, and show it in the WPF control doing the same work:
// a TextBox (text and numbers), a PasswordBox, a CheckBox and a DatePicker, each bound to EditValue.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using DevExpress.Xpf.Core.Native;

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
        private static readonly ControlTemplate TextTemplate = Templates.Of<TextBox>(typeof(TextEdit), part =>
        {
            part.SetBinding(TextBox.TextProperty, Templates.Templated(nameof(EditValue), BindingMode.TwoWay));
            part.SetBinding(TextBox.MaxLengthProperty, Templates.Templated(nameof(MaxLength)));
            part.SetValue(HorizontalContentAlignmentProperty, new TemplateBindingExtension(HorizontalContentAlignmentProperty));
        });

        public TextEdit() => Template = TextTemplate;

        /// <summary>
        /// This is a plain property, read only through the template binding. In DevExpress,
        /// MaxLength is a dependency property and can be the target of a binding; here a XAML
        /// binding on it fails.
        /// </summary>
        public int MaxLength { get; set; }

        public string Text
        {
            get => EditValue?.ToString();
            set => EditValue = value;
        }
    }

    public class CheckEdit : BaseEdit
    {
        private static readonly ControlTemplate CheckTemplate = Templates.Of<CheckBox>(typeof(CheckEdit), part =>
        {
            part.SetBinding(ToggleButton.IsCheckedProperty, Templates.Templated(nameof(IsChecked), BindingMode.TwoWay));
            part.SetBinding(ContentControl.ContentProperty, Templates.Templated(nameof(Content)));
        });

        public CheckEdit() => Template = CheckTemplate;

        public object Content { get; set; }

        // A tick passes to the bound source before the edit value changes, so EditValueChanged finds the source holding it
        // (a two-way binding would pass it on only after this callback).
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            nameof(IsChecked), typeof(bool?), typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
            {
                BindingOperations.GetBindingExpression(d, IsCheckedProperty)?.UpdateSource();
                ((CheckEdit)d).EditValue = e.NewValue;
            }));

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
        private static readonly ControlTemplate DateTemplate = Templates.Of<DatePicker>(typeof(DateEdit), part =>
            part.SetBinding(DatePicker.SelectedDateProperty, Templates.Templated(nameof(EditValue), BindingMode.TwoWay)));

        public DateEdit() => Template = DateTemplate;
    }

    /// <summary>A TextBox whose typed number becomes the edit value (whole unless IsFloatValue, not below MinValue).</summary>
    public class SpinEdit : TextEdit
    {
        public SpinEdit() => Template = Templates.Of<TextBox>(typeof(SpinEdit), part =>
            part.SetBinding(TextBox.TextProperty, Templates.Templated(nameof(EditValue), BindingMode.TwoWay, new NumberConverter(this))));

        public bool IsFloatValue { get; set; } = true;

        public decimal? MinValue { get; set; }

        private sealed class NumberConverter : IValueConverter
        {
            private readonly SpinEdit owner;

            public NumberConverter(SpinEdit owner) => this.owner = owner;

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToString(value, culture);

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!decimal.TryParse(value as string, NumberStyles.Number, culture, out var number))
                    return Binding.DoNothing;
                number = owner.IsFloatValue ? number : decimal.Truncate(number);
                number = owner.MinValue is { } min && number < min ? min : number;
                // Kept in the type of the value it edits (an int stays an int), a decimal when there is none.
                return owner.EditValue is IConvertible current and not string ? System.Convert.ChangeType(number, current.GetType(), culture) : number;
            }
        }
    }

    /// <summary>A PasswordBox whose password is the edit value.</summary>
    public class PasswordBoxEdit : TextEdit
    {
        private static readonly ControlTemplate PasswordTemplate = Templates.Of<PasswordBox>(typeof(PasswordBoxEdit));

        public PasswordBoxEdit() => Template = PasswordTemplate;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART") is PasswordBox box)
            {
                box.Password = Password ?? string.Empty;
                box.PasswordChanged += (_, _) => Password = box.Password;
            }
        }

        public string Password
        {
            get => Text;
            set => Text = value;
        }
    }
}
