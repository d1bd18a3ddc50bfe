/*
 * Keeps both master-detail grids, LocalTacticGrid and TacticContainer, fully expanded: a new items
 * source on either grid, or a Refresh call, re-expands both, and EditControl exposes EditTableView
 * rather than a tree list.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

internal sealed partial class TacticsUserControl : UserControl, IElementNavBarUserControl
{
    public object EditControl => EditTableView;

    public TacticsUserControl()
    {
        InitializeComponent();
        // Both grids share one handler, so a source change on either one re-expands both grids.
        LocalTacticGrid.ItemsSourceChanged += ExpandAllRow;
        TacticContainer.ItemsSourceChanged += ExpandAllRow;
    }

    public void Refresh()
    {
        ExpandLocalTactic();
        ExpandTacticContainer();
    }

    private void ExpandAllRow(object sender, ItemsSourceChangedEventArgs e)
    {
        ExpandLocalTactic();
        ExpandTacticContainer();
    }

    private void ExpandLocalTactic()
    {
        // Expands by visible position: index i becomes a row handle first, because ExpandMasterRow
        // takes handles rather than positions, e.g. 2 rows give indexes 0 and 1.
        for (var i = 0; i < LocalTacticGrid.VisibleRowCount; i++)
        {
            var rowHandle = LocalTacticGrid.GetRowHandleByVisibleIndex(i);
            LocalTacticGrid.ExpandMasterRow(rowHandle);
        }
    }

    private void ExpandTacticContainer()
    {
        for (var i = 0; i < TacticContainer.VisibleRowCount; i++)
        {
            var rowHandle = TacticContainer.GetRowHandleByVisibleIndex(i);
            TacticContainer.ExpandMasterRow(rowHandle);
        }
    }
}
