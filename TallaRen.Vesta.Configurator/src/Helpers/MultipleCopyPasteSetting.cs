#pragma warning disable IDE0057
#pragma warning disable IDE0046

using TallaRen.Vesta.Configurator.Annotations;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System.Linq;
using TallaRen.Vesta.Configurator.Models;
using System.Windows;

namespace TallaRen.Vesta.Configurator.Helpers;

internal static class MultipleCopyPasteSetting
{
	/// <summary>
	/// Stores every selected cell with its row handle, field and current value, so that a paste can
	/// apply the values field by field.
	/// </summary>
	public static void OnCopyingToClipboard([NotNull] TreeListCopyingToClipboardEventArgs e)
	{
		var view = (TreeListView)e.Source;
		var treeList = (TreeListControl)e.OriginalSource;
		Cell[] data = view.GetSelectedCells().Select(cell =>
		{
			return new Cell
			{
				RowHandle = cell.RowHandle,
				FieldName = cell.Column.FieldName,
				Value = treeList.GetCellValue(cell.RowHandle, cell.Column.FieldName)
			};
		}).ToArray();

		Clipboard.SetData(DataFormats.Serializable, data);
		// Handled stops the grid's default text copy.
		e.Handled = true;
	}

	/// <summary>
	/// Pastes each copied field value into every selected node. The fields Name, TextForLoading,
	/// SerialNumber and AddressString are skipped, since they identify a single device, and so are
	/// Ray.Address and Group.Address, the numbers of a fire zone and a protection zone.
	/// </summary>
	public static void OnPastingFromClipboard([NotNull] PastingFromClipboardEventArgs e)
	{
		var treeList = (TreeListControl)e.Source;
		var data = Clipboard.GetData(DataFormats.Serializable) as Cell[];
		// Clipboard data not in this Cell[] format is ignored.
		if (data == null)
		{
			return;
		}

		var selectedCells = treeList.GetSelectedNodes();
		data.ToList()
			.Where(item => item.FieldName is not "Name" and not "TextForLoading" and not "SerialNumber" and not "AddressString" and not "Ray.Address" and not "Group.Address")
			.ForEach(cell =>
			{
				selectedCells.ForEach(item => treeList.View.SetNodeValue(item, cell.FieldName, cell.Value));
			});
	}
}
