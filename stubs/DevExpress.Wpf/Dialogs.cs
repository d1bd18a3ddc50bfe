// Stand-in for DevExpress.Xpf.Core.ThemedWindowDialogButton and DevExpress.Xpf.Printing.DocumentPreviewControl
// (DevExpress WPF, not served here). A dialog button runs its command, then closes its dialog window with
// its result; the preview control shows its print link's document, once built, in a DocumentViewer.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Core.Native;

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
            nameof(DocumentSource), typeof(object), typeof(DocumentPreviewControl),
            new PropertyMetadata(null, (d, e) => ((DocumentPreviewControl)d).OnDocumentSourceChanged(e.OldValue as SimpleLink, e.NewValue as SimpleLink)));

        private static readonly ControlTemplate ViewerTemplate = Templates.Of<DocumentViewer>(typeof(DocumentPreviewControl));

        public DocumentPreviewControl() => Template = ViewerTemplate;

        public object DocumentSource
        {
            get => GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ShowDocument(this, EventArgs.Empty);
        }

        private void OnDocumentSourceChanged(SimpleLink oldLink, SimpleLink newLink)
        {
            if (oldLink != null)
                oldLink.DocumentCreated -= ShowDocument;
            if (newLink != null)
                newLink.DocumentCreated += ShowDocument;
            ShowDocument(this, EventArgs.Empty);
        }

        private void ShowDocument(object sender, EventArgs e)
        {
            if (GetTemplateChild("PART") is DocumentViewer viewer)
                viewer.Document = (DocumentSource as SimpleLink)?.Document;
        }
    }
}
