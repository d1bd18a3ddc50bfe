/*
 * A user control for one key paired with one LED: it holds a Key entity, a Led entity, a command
 * for each and two menu item lists as dependency properties. Mouse presses on its parts are turned
 * into command calls, each passing the current entity as the command parameter, so the parent
 * decides what a click does.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB.Entities;
using Key = TallaRen.Vesta.Vesta.DB.Entities.Key;
using MenuItem = TallaRen.Vesta.Configurator.Models.MenuItem;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DCWF;

public sealed partial class KeyDCWF : UserControl
{
   
    public KeyDCWF()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Both menu lists are only stored here for bindings; the code-behind never reads them.
    /// </summary>
    public static readonly DependencyProperty MenuLedItemsProperty =
        DependencyProperty.Register("MenuLedItems", typeof(List<MenuItem>), typeof(KeyDCWF));

    public static readonly DependencyProperty MenuKeyItemsProperty =
        DependencyProperty.Register("MenuKeyItems", typeof(List<MenuItem>), typeof(KeyDCWF));

    public static readonly DependencyProperty KeyProperty =
        DependencyProperty.Register("Key", typeof(Key), typeof(KeyDCWF));
    public static readonly DependencyProperty LedProperty =
        DependencyProperty.Register("Led", typeof(Led), typeof(KeyDCWF));
    


    public static readonly DependencyProperty ClickKeyProperty =
        DependencyProperty.Register("ClickKey", typeof(ICommand), typeof(KeyDCWF));

    public static readonly DependencyProperty ClickLedProperty =
        DependencyProperty.Register("ClickLed", typeof(ICommand), typeof(KeyDCWF));


    public List<MenuItem> MenuLedItems
    {
        get { return (List<MenuItem>)GetValue(MenuLedItemsProperty); }
        set { SetValue(MenuLedItemsProperty, value); }
    }

    public List<MenuItem> MenuKeyItems
    {
        get { return (List<MenuItem>)GetValue(MenuKeyItemsProperty); }
        set { SetValue(MenuKeyItemsProperty, value); }
    }

    /// <summary>
    /// Key is the aliased database entity, not the WPF input Key enum.
    /// </summary>
    public Key Key
    {
        get { return (Key)GetValue(KeyProperty); }
        set { SetValue(KeyProperty, value); }
    }
    
    public Led Led
    {
        get { return (Led)GetValue(LedProperty); }
        set { SetValue(LedProperty, value); }
    }

    public ICommand ClickKey
    {
        get { return (ICommand)GetValue(ClickKeyProperty); }
        set { SetValue(ClickKeyProperty, value); }
    }

    public ICommand ClickLed
    {
        get { return (ICommand)GetValue(ClickLedProperty); }
        set { SetValue(ClickLedProperty, value); }
    }


   
    /// <summary>
    /// Handles a mouse press by running ClickLed with the Led currently held; ClickLed must be
    /// bound before a press arrives, because Execute is called on it directly.
    /// </summary>
    private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
    {
        ClickLed.Execute(Led);
    }

    /// <summary>
    /// Same pattern for the key: runs ClickKey with the current Key, which may still be null if
    /// unbound.
    /// </summary>
    private void KeyMouseDown(object sender, MouseButtonEventArgs e)
    {
        ClickKey.Execute(Key);
    }

}
