/*
 * Shows a database Key entity and, on a mouse press, executes the bound ClickKey command with that
 * Key as the parameter. It has the same shape as ButtonReset, but its dependency properties are
 * registered against this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Key = TallaRen.Vesta.Vesta.DB.Entities.Key;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.Base;

public sealed partial class ButtonTest : UserControl
{
    public ButtonTest()
    {
        InitializeComponent();
    }
    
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
    /// No button filter is applied, so a right or middle press also runs the command. ClickKey must
    /// already be bound, since it defaults to null.
    /// </summary>
    private void Key_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        ClickKey.Execute(Key);
    }

    /// <summary>
    /// Owner type ButtonTest keeps these registrations separate from ButtonReset's identically
    /// named properties.
    /// </summary>
    public static readonly DependencyProperty KeyProperty =
        DependencyProperty.Register("Key", typeof(Key), typeof(ButtonTest));
    
    public static readonly DependencyProperty ClickKeyProperty =
        DependencyProperty.Register("ClickKey", typeof(ICommand), typeof(ButtonTest));


}
