using TallaRen.Vesta.Configurator.Services.Behaviors;
using TallaRen.Vesta.Vesta.DB.Entities;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.RichEdit;
using System;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Rich text control script service.
/// </summary>
public sealed class ScriptRichTextControlService : ServiceBase, IScriptRichTextService
{
	#region Fields

	/// <summary>
	/// Selected script.
	/// </summary>
	private Script? selectedScript;

	/// <summary>
	/// Rich text control associated with the service.
	/// </summary>
	private RichEditControl richEdit => (RichEditControl)AssociatedObject;

	#endregion

	#region Methods

	/// <summary>
	/// Vesta Configurator behaviors initialization.
	/// </summary>
	protected override void OnAttached()
	{
		// The syntax highlight service can only be replaced once the control is attached and
		// AssociatedObject is set.
		base.OnAttached();

		// Highlight specific keywords.
		richEdit.ReplaceService<DevExpress.XtraRichEdit.Services.ISyntaxHighlightService>(new SyntaxHighlightService(richEdit));
	}

	/// <summary>
	/// Reading a script.
	/// </summary>
	/// <param name="script">Input script.</param>
	public void Load(Script script)
	{
		selectedScript = script;

		// Detach the handler while loading so the assignment below does not write the freshly
		// loaded text back into the script.
		richEdit.TextChanged -= RichEdit_OnTextChanged;
		richEdit.Text = script?.Code ?? string.Empty;
		richEdit.TextChanged += RichEdit_OnTextChanged;
	}

	/// <summary>
	/// Script code change event handler.
	/// </summary>
	/// <param name="sender">Complex control RichEditControl.</param>
	/// <param name="e">Event.</param>
	private void RichEdit_OnTextChanged(object sender, EventArgs e)
	{
		// Edits typed before any script was loaded have nowhere to go and are dropped.
		if (selectedScript is not null)
			selectedScript.Code = richEdit.Text;
	}

	#endregion
}
