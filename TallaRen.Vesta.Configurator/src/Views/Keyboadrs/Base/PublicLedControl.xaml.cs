/*
 * Binds a PublicLed entity and a command, and executes the command with that PublicLed when the
 * control's path is left-clicked. Both values are dependency properties with null defaults, filled
 * from XAML bindings.
 */
using System.Windows;
using System.Windows.Input;
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.Base;

public sealed partial class PublicLedControl
{
    public PublicLedControl()
    {
        InitializeComponent();
    }

    public PublicLed PublicLed
    {
        get => (PublicLed)GetValue(PublicLedProperty);
        set => SetValue(PublicLedProperty, value);
    }

    public ICommand ClickPublicLed
    {
        get => (ICommand)GetValue(ClickPublicLedProperty);
        set => SetValue(ClickPublicLedProperty, value);
    }

    /// <summary>
    /// Only a left-button press triggers the command, so other buttons, such as a right click for a
    /// context menu, pass through without executing it. ClickPublicLed must be bound before a left
    /// click happens.
    /// </summary>
    private void Path_MouseDown(object sender, MouseButtonEventArgs e)
    {
        if(e.ChangedButton == MouseButton.Left)
            ClickPublicLed.Execute(PublicLed);
    }
    
    
    /// <summary>
    /// Registered without metadata, so the default value is null and no callback runs when the
    /// value changes.
    /// </summary>
    public static readonly DependencyProperty PublicLedProperty =
        DependencyProperty.Register("PublicLed", typeof(PublicLed), typeof(PublicLedControl));
    
    public static readonly DependencyProperty ClickPublicLedProperty =
        DependencyProperty.Register("ClickPublicLed", typeof(ICommand), typeof(PublicLedControl));
}
