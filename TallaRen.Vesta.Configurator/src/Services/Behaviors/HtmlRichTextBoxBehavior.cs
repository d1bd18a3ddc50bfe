/*
 * Attached property that shows an HTML string in a RichTextBox. Each new value is converted from
 * HTML to XAML, parsed into a FlowDocument, and that document replaces the box's content. Before
 * the swap, every Hyperlink found by walking the document's logical tree gets a RequestNavigate
 * handler that opens the link through the shell. Each change builds a fresh document, so handlers
 * are attached only to the new hyperlinks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Navigation;
using TallaRen.Vesta.Configurator.Annotations;
using HtmlToXaml;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using UIPropertyMetadata = System.Windows.UIPropertyMetadata;

namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    /// <summary>
    /// Поведение для HTML-текста
    /// </summary>
    public sealed class HtmlRichTextBoxBehavior : DependencyObject
    {
        /// <summary>
        /// HTML-текст
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached(
            "Text",
            typeof(string),
            typeof(HtmlRichTextBoxBehavior),
            new UIPropertyMetadata(null, OnValueChanged));

        /// <summary>
        /// Получить текст
        /// </summary>
        /// <param name="o">текст</param>
        /// <returns>Текст.</returns>
        [CanBeNull]
        public static string GetText([NotNull] RichTextBox o) => (string)o.GetValue(TextProperty);

        /// <summary>
        /// Установить текст.
        /// </summary>
        /// <param name="o">текст.</param>
        /// <param name="value">Текст.</param>
        public static void SetText([NotNull] RichTextBox o, string value) => o.SetValue(TextProperty, value);

        private static void OnValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Из-за особенностей инициализации UI получать ссылку именно на RichTextBox необходимо именно так, т.к.
            // привязка может установиться до инициализации компонента.
            RichTextBox richTextBox = (RichTextBox)dependencyObject;

            // A null value is converted as an empty string; if the parsed root is not a
            // FlowDocument, the as-cast yields null, the hyperlink pass skips it, and null is
            // assigned as the document.
            FlowDocument doc = XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(
                ((e.NewValue ?? string.Empty)).ToString(), true)) as FlowDocument;

            // Hyperlinks are wired before the document is assigned to the box.
            HyperlinksSubscriptions(doc);

            richTextBox.Document = doc;
        }

        private static void HyperlinksSubscriptions([CanBeNull]DependencyObject flowDocument)
        {
            if (flowDocument is null)
            {
                return;
            }

            // The walk is copied to a list first, so the lazy traversal finishes before any
            // handler is attached.
            GetVisualChildren(flowDocument).OfType<Hyperlink>().ToList().ForEach(i => i.RequestNavigate += HyperlinkNavigate);
        }

        private static IEnumerable<DependencyObject> GetVisualChildren([NotNull] DependencyObject root)
        {
            // Depth-first over the logical tree, each parent before its descendants; children that
            // are not DependencyObjects, such as raw strings, are filtered out.
            var children = LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>();

            foreach (var child in children)
            {
                yield return child;
                foreach (DependencyObject grandchild in GetVisualChildren(child))
                {
                    yield return grandchild;
                }
            }
        }

        private static void HyperlinkNavigate(object sender, [NotNull] RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            // Marking the event handled stops it from reaching further handlers after the shell
            // has opened the address.
            e.Handled = true;
        }
    }
}
