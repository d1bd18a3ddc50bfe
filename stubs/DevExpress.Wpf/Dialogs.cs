// Stand-in for DevExpress.Xpf.Core.ThemedWindowDialogButton and DevExpress.Xpf.Printing.DocumentPreviewControl
// (DevExpress WPF, not served here). A dialog button runs its command, then closes its dialog window with
// its result; the preview control only holds the document it would show.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/printing", "DevExpress.Xpf.Printing")]

namespace DevExpress.Xpf.Core
{
    public class ThemedWindowDialogButton : Button
    {
        public MessageBoxResult DialogResult { get; set; }

        protected override void OnClick()
        {
            base.OnClick();
            var window = Window.GetWindow(this);
            // A cancel button already closes its dialog with false.
            if (window == null || DialogResult == MessageBoxResult.None || IsCancel)
                return;
            window.DialogResult = DialogResult is MessageBoxResult.OK or MessageBoxResult.Yes;
        }
    }
}

namespace DevExpress.Xpf.Printing
{
    public class DocumentPreviewControl : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register(
            nameof(DocumentSource), typeof(object), typeof(DocumentPreviewControl));

        public object DocumentSource
        {
            get => GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }
    }
}
