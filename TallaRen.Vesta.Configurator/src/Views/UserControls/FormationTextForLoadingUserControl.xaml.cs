/*
 * Exposes no editable element: EditControl always returns null, as the CanBeNull mark warns
 * interface callers, and Refresh leaves the control unchanged.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using TallaRen.Vesta.Configurator.Annotations;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

internal partial class FormationTextForLoadingUserControl : UserControl, IElementNavBarUserControl
{
    [CanBeNull] public object EditControl => null;

    public FormationTextForLoadingUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
    }
}
