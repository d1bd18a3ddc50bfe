/*
 * Keyboard grid control with no editable element: EditControl always yields null, flagged
 * CanBeNull for callers, and Refresh performs no work.
 */
using TallaRen.Vesta.Common.Interfaces.View;
using TallaRen.Vesta.Configurator.Annotations;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.UserControls;

public sealed partial class KeyboardGridUserControl : UserControl, IElementNavBarUserControl
{
    [CanBeNull] public object EditControl => null;

    public KeyboardGridUserControl()
    {
        InitializeComponent();
    }

    public void Refresh()
    {
    }
}
