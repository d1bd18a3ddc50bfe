/*
 * Non-sealed code-behind returning its XAML EditTreeList as EditControl; Refresh is a no-op, so
 * nothing reloads here.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

public partial class ScriptGridUserControl : UserControl, IElementNavBarUserControl
{
    public object EditControl => EditTreeList;

    public ScriptGridUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
    }
}
