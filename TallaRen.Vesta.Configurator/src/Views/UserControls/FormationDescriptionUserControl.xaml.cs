/*
 * Returns its XAML EditTreeList as EditControl and, on Refresh, asks that tree list to re-read its
 * bound data through RefreshData.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

internal partial class FormationDescriptionUserControl : UserControl, IElementNavBarUserControl
{
    public object EditControl => EditTreeList;

    public FormationDescriptionUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
        EditTreeList.RefreshData();
    }
}
