/*
 * Presents one Led entity and executes the bound ClickLed command with it on a mouse press on the
 * text block. The control also stores an optional list of menu items that the code-behind only
 * holds and never reads.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.D64;

public sealed partial class LedD64
{
    public LedD64()
    {
        InitializeComponent();
    }
    
    public Led Led
    {
        get => (Led)GetValue(LedProperty);
        set => SetValue(LedProperty, value);
    }
    
    /// <summary>
    /// Nullable because nothing sets it by default. The dependency property starts as null until a
    /// binding supplies a list.
    /// </summary>
    public List<Models.MenuItem>? MenuLedItems
    {
        get => (List<Models.MenuItem>?)GetValue(MenuLedItemsProperty);
        set => SetValue(MenuLedItemsProperty, value);
    }
    
    public ICommand ClickLed
    {
        get => (ICommand)GetValue(ClickLedProperty);
        set => SetValue(ClickLedProperty, value);
    }

    /// <summary>
    /// Reacts to any mouse button without a filter, unlike PublicLedControl, which filters for the
    /// left button. ClickLed must be bound first.
    /// </summary>
    private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
    {
        ClickLed.Execute(Led);
    }

    public static readonly DependencyProperty LedProperty =
        DependencyProperty.Register("Led", typeof(Led), typeof(LedD64));
    
    public static readonly DependencyProperty ClickLedProperty =
        DependencyProperty.Register("ClickLed", typeof(ICommand), typeof(LedD64));
    /// <summary>
    /// Registered as List&lt;MenuItem&gt; because nullable reference annotations have no runtime
    /// type, so a null value is still accepted here.
    /// </summary>
    public static readonly DependencyProperty MenuLedItemsProperty =
        DependencyProperty.Register("MenuLedItems", typeof(List<Models.MenuItem>), typeof(LedD64));

}
