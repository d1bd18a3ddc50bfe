/*
 * Keeps every master row of TacticContainer expanded: expansion runs when the grid gets a new
 * items source and again on Refresh, while EditControl exposes EditTreeList.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

public sealed partial class GlobalTacticsUserControl : UserControl, IElementNavBarUserControl
{
    public object EditControl => EditTreeList;

    public GlobalTacticsUserControl()
    {
        InitializeComponent();
        TacticContainer.ItemsSourceChanged += ExpandAllRow;
    }

    public void Refresh()
    {
        ExpandTacticContainer();
    }

    private void ExpandAllRow(object sender, ItemsSourceChangedEventArgs e)
    {
        ExpandTacticContainer();
    }

    private void ExpandTacticContainer()
    {
        // Walks visible indexes, e.g. 3 rows give 0 to 2, turning each into the row handle that
        // ExpandMasterRow needs.
        for (var i = 0; i < TacticContainer.VisibleRowCount; i++)
        {
            var rowHandle = TacticContainer.GetRowHandleByVisibleIndex(i);
            TacticContainer.ExpandMasterRow(rowHandle);
        }
    }
}
