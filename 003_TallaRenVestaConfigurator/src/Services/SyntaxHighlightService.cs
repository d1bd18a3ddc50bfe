using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.Services;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Syntax highlighting of the script editor; the rich-edit control it belongs to asks it to
/// colour the script's keywords.
/// </summary>
internal sealed class SyntaxHighlightService : ISyntaxHighlightService
{
    private readonly RichEditControl richEdit;

    public SyntaxHighlightService(RichEditControl richEdit)
    {
        this.richEdit = richEdit;
    }
}
