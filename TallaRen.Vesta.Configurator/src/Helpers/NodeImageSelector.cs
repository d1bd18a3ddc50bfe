/*
 * Picks a tree-list node's icon by casting its row to ISvgImageSourse and looking up SvgSourse as
 * an application resource key.
 */
using TallaRen.Vesta.Configurator.Annotations;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Configurator.Helpers;

internal sealed class NodeImageSelector : TreeListNodeImageSelector
{
	[CanBeNull]
	public override ImageSource Select([NotNull] TreeListRowData rowData)
	{
		var svgSourse = ((ISvgImageSourse)rowData.Row).SvgSourse;

		// An empty or null key gives no icon, and FindResource is not called.
		return string.IsNullOrEmpty(svgSourse)
			? null
			: (ImageSource)Application.Current.FindResource(svgSourse);
	}
}
