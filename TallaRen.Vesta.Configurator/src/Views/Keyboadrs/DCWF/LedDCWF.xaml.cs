/*
 * A user control for a single LED that holds a Led entity, its menu item list and a click command
 * as dependency properties, and turns a mouse press into a call of that command with the current
 * Led as parameter.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB.Entities;
using MenuItem = TallaRen.Vesta.Configurator.Models.MenuItem;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DCWF;

public sealed partial class LedDCWF : UserControl
{
   
    public LedDCWF()
    {
        InitializeComponent();
    }
    
    public static readonly DependencyProperty MenuLedItemsProperty =
        DependencyProperty.Register("MenuLedItems", typeof(List<MenuItem>), typeof(LedDCWF));

    public static readonly DependencyProperty LedProperty =
        DependencyProperty.Register("Led", typeof(Led), typeof(LedDCWF));
    
    public static readonly DependencyProperty ClickLedProperty =
        DependencyProperty.Register("ClickLed", typeof(ICommand), typeof(LedDCWF));



    public List<MenuItem> MenuLedItems
    {
        get { return (List<MenuItem>)GetValue(MenuLedItemsProperty); }
        set { SetValue(MenuLedItemsProperty, value); }
    }

    public Led Led
    {
        get { return (Led)GetValue(LedProperty); }
        set { SetValue(LedProperty, value); }
    }
    

    public ICommand ClickLed
    {
        get { return (ICommand)GetValue(ClickLedProperty); }
        set { SetValue(ClickLedProperty, value); }
    }


   
    /// <summary>
    /// ClickLed has to be bound before the first press, since Execute is called on it directly; a
    /// null Led is passed through as is.
    /// </summary>
    private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
    {
        ClickLed.Execute(Led);
    }
    

}
