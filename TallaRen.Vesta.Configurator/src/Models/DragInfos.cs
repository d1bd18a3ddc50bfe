/*
 * Holds the name, message and colour shown during a drag, raising change notifications through
 * SetValue so bound views refresh on reassignment.
 */
using System.Drawing;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Models;

public sealed class DragInfos : ViewModelBase
{
	private Color color;

	private string dragName;

	private string message;

	public string DragName
	{
		get => dragName;
		set => SetValue(ref dragName, value, nameof(DragName));
	}

	public string Message
	{
		get => message;
		set => SetValue(ref message, value, nameof(Message));
	}

	public Color Color
	{
		get => color;
		set => SetValue(ref color, value, nameof(Color));
	}

	public DragInfos()
	{
	}
}
