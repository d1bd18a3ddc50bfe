/*
 * Has no editable element to expose, so EditControl is always null and marked CanBeNull; callers
 * must handle null, and Refresh does nothing.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using TallaRen.Vesta.Configurator.Annotations;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

internal partial class FormationFloorUserControl : UserControl, IElementNavBarUserControl
{
    [CanBeNull] public object EditControl => null;

    public FormationFloorUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
    }
}
