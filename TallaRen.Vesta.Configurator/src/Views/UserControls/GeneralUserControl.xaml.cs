/*
 * Public general-settings control with no editable element: EditControl always returns null,
 * flagged CanBeNull, and Refresh performs no work at all.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using TallaRen.Vesta.Configurator.Annotations;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

public sealed partial class GeneralUserControl : UserControl, IElementNavBarUserControl
{
    [CanBeNull] public object EditControl => null;

    public GeneralUserControl()
    {
        InitializeComponent();
    }
    
    public void Refresh()
    {
    }
}
