/*
 * A user control that carries a database Key entity and runs the bound ClickKey command with that
 * Key when the mouse is pressed on it. Both values are dependency properties, so they can be set
 * by binding from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Key = TallaRen.Vesta.Vesta.DB.Entities.Key;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.Base;

public sealed partial class ButtonReset : UserControl
{
    public ButtonReset()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Typed by the alias to the entity Key, because the System.Windows.Input namespace also
    /// defines a Key type.
    /// </summary>
    public Key Key
    {
        get => (Key)GetValue(KeyProperty);
        set => SetValue(KeyProperty, value);
    }
    
    public ICommand ClickKey
    {
        get => (ICommand)GetValue(ClickKeyProperty);
        set => SetValue(ClickKeyProperty, value);
    }

    /// <summary>
    /// Fires for any mouse button. ClickKey has no default value, so it must be bound before a
    /// click, or Execute is called on null.
    /// </summary>
    private void Key_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        ClickKey.Execute(Key);
    }

    /// <summary>
    /// Registered without metadata, so the default is null and no change callback runs.
    /// </summary>
    public static readonly DependencyProperty KeyProperty =
        DependencyProperty.Register("Key", typeof(Key), typeof(ButtonReset));
    
    public static readonly DependencyProperty ClickKeyProperty =
        DependencyProperty.Register("ClickKey", typeof(ICommand), typeof(ButtonReset));
}
