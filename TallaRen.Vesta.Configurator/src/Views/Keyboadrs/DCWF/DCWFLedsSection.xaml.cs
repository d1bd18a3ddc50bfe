/*
 * A user control that groups eleven Led entities, two Key entities, two click commands and two
 * menu item lists as dependency properties so a parent can bind them in one place. The code-behind
 * holds no logic of its own: every property is a thin wrapper over GetValue and SetValue, and
 * passing values to the inner parts is left to bindings in markup.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB.Entities;
using Key = TallaRen.Vesta.Vesta.DB.Entities.Key;
using MenuItem = TallaRen.Vesta.Configurator.Models.MenuItem;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DCWF
{
    public partial class DCWFLedsSection : UserControl
    {

        /// <summary>
        /// Led1 through Led11 are registered without metadata, so each defaults to null and any of
        /// the eleven slots may be left unbound.
        /// </summary>
        public static readonly DependencyProperty Led1Property =
            DependencyProperty.Register("Led1", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led2Property =
            DependencyProperty.Register("Led2", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led3Property =
               DependencyProperty.Register("Led3", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led4Property =
            DependencyProperty.Register("Led4", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led5Property =
            DependencyProperty.Register("Led5", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led6Property =
              DependencyProperty.Register("Led6", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led7Property =
              DependencyProperty.Register("Led7", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led8Property =
            DependencyProperty.Register("Led8", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led9Property =
            DependencyProperty.Register("Led9", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led10Property =
              DependencyProperty.Register("Led10", typeof(Led), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Led11Property =
              DependencyProperty.Register("Led11", typeof(Led), typeof(DCWFLedsSection));




        /// <summary>
        /// InitializeComponent builds the element tree declared in this control's markup.
        /// </summary>
        public DCWFLedsSection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Key1 and Key2 follow the same pattern as the Led slots: no metadata, default null.
        /// </summary>
        public static readonly DependencyProperty Key1Property =
               DependencyProperty.Register("Key1", typeof(Key), typeof(DCWFLedsSection));

        public static readonly DependencyProperty Key2Property =
               DependencyProperty.Register("Key2", typeof(Key), typeof(DCWFLedsSection));

      
        /// <summary>
        /// The registered name is ClickLedCommand, not the field's ClickLed prefix; bindings and
        /// styles look properties up by that string, so it must stay equal to the CLR property name
        /// below.
        /// </summary>
        public static readonly DependencyProperty ClickLedProperty =
               DependencyProperty.Register("ClickLedCommand", typeof(ICommand), typeof(DCWFLedsSection));

        /// <summary>
        /// Same naming rule: the string ClickKeyCommand must match the ClickKeyCommand wrapper for
        /// bindings to reach it.
        /// </summary>
        public static readonly DependencyProperty ClickKeyProperty =
         DependencyProperty.Register("ClickKeyCommand", typeof(ICommand), typeof(DCWFLedsSection));


      


        /// <summary>
        /// Typed as List&lt;MenuItem&gt;, which raises no change notifications, so adding items to
        /// the existing list is not seen by bindings; assigning a new list is.
        /// </summary>
        public static readonly DependencyProperty MenuLedItemsProperty =
       DependencyProperty.Register("MenuLedItems", typeof(List<MenuItem>), typeof(DCWFLedsSection));


        /// <summary>
        /// Holds the menu items for the keys, with the same replace-not-mutate rule as
        /// MenuLedItems.
        /// </summary>
        public static readonly DependencyProperty MenuKeyItemsProperty =
     DependencyProperty.Register("MenuKeyItems", typeof(List<MenuItem>), typeof(DCWFLedsSection));


        /// <summary>
        /// WPF bindings call GetValue and SetValue directly and skip these wrappers, so any extra
        /// logic added to a setter would not run when a value arrives through a binding.
        /// </summary>
        public Led Led1
        {
            get { return (Led)GetValue(Led1Property); }
            set { SetValue(Led1Property, value); }
        }


        public Led Led2
        {
            get { return (Led)GetValue(Led2Property); }
            set { SetValue(Led2Property, value); }
        }


        public Led Led3
        {
            get { return (Led)GetValue(Led3Property); }
            set { SetValue(Led3Property, value); }
        }


        public Led Led4
        {
            get { return (Led)GetValue(Led4Property); }
            set { SetValue(Led4Property, value); }
        }


        public Led Led5
        {
            get { return (Led)GetValue(Led5Property); }
            set { SetValue(Led5Property, value); }
        }


        public Led Led6
        {
            get { return (Led)GetValue(Led6Property); }
            set { SetValue(Led6Property, value); }
        }


        public Led Led7
        {
            get { return (Led)GetValue(Led7Property); }
            set { SetValue(Led7Property, value); }
        }


        public Led Led8
        {
            get { return (Led)GetValue(Led8Property); }
            set { SetValue(Led8Property, value); }
        }


        public Led Led9
        {
            get { return (Led)GetValue(Led9Property); }
            set { SetValue(Led9Property, value); }
        }

       
        public Led Led10
        {
            get { return (Led)GetValue(Led10Property); }
            set { SetValue(Led10Property, value); }
        }

        
        public Led Led11
        {
            get { return (Led)GetValue(Led11Property); }
            set { SetValue(Led11Property, value); }
        }




        /// <summary>
        /// Key here is the database entity aliased at the top, not the WPF input Key enum.
        /// </summary>
        public Key Key1
        {
            get { return (Key)GetValue(Key1Property); }
            set { SetValue(Key1Property, value); }
        }
     


        public Key Key2
        {
            get { return (Key)GetValue(Key2Property); }
            set { SetValue(Key2Property, value); }
        }


        /// <summary>
        /// Wraps MenuLedItemsProperty; null until a parent assigns a list.
        /// </summary>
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
        /// Reads the property registered under ClickLedProperty; the wrapper name and the
        /// registered string are what tie them together.
        /// </summary>
        public ICommand ClickLedCommand
        {
            get { return (ICommand)GetValue(ClickLedProperty); }
            set { SetValue(ClickLedProperty, value); }
        }

        public ICommand ClickKeyCommand
        {
            get { return (ICommand)GetValue(ClickKeyProperty); }
            set { SetValue(ClickKeyProperty, value); }
        }
    }


}
