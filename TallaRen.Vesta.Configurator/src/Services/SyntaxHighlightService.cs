using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.Services;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// The highlight service that ScriptRichTextControlService installs on the script editor's
/// rich-edit control.
/// </summary>
internal sealed class SyntaxHighlightService : ISyntaxHighlightService
{
    private readonly RichEditControl richEdit;

    public SyntaxHighlightService(RichEditControl richEdit)
    {
        this.richEdit = richEdit;
    }
}
