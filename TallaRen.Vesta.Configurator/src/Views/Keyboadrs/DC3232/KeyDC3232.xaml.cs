/*
 * Represents a single cell that holds one key entity, one LED entity, two click commands and two
 * menu lists as dependency properties. A mouse-down on either part becomes a command call that
 * carries that part's entity. Callers must bind Key, Led and both commands first. The handlers
 * read these values at click time, so a rebinding takes effect on the next click.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using MenuItem = TallaRen.Vesta.Configurator.Models.MenuItem;
using LedDb = TallaRen.Vesta.Vesta.DB.Entities.Led;
using KeyDb = TallaRen.Vesta.Vesta.DB.Entities.Key;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DC3232
{
    public sealed partial class KeyDC3232 : UserControl
    {
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key", typeof(KeyDb), typeof(KeyDC3232));

        public static readonly DependencyProperty LedProperty = DependencyProperty.Register("Led", typeof(LedDb), typeof(KeyDC3232));
        /// <summary>
        /// Unlike in the section controls, the registered names "ClickKey" and "ClickLed" match
        /// both the field prefixes and the wrapper names.
        /// </summary>
        public static readonly DependencyProperty ClickKeyProperty = DependencyProperty.Register("ClickKey", typeof(ICommand), typeof(KeyDC3232));
        public static readonly DependencyProperty ClickLedProperty = DependencyProperty.Register("ClickLed", typeof(ICommand), typeof(KeyDC3232));

        public static readonly DependencyProperty MenuLedItemsProperty = DependencyProperty.Register("MenuLedItems", typeof(List<MenuItem>), typeof(KeyDC3232));

        public static readonly DependencyProperty MenuKeyItemsProperty = DependencyProperty.Register("MenuKeyItems", typeof(List<MenuItem>), typeof(KeyDC3232));

        public KeyDC3232()
        {
            InitializeComponent();
        }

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

        public KeyDb Key
        {
            get { return (KeyDb)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        public LedDb Led
        {
            get { return (LedDb)GetValue(LedProperty); }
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
        /// The handler does not check e.ChangedButton, so any button that raises this event runs
        /// the command.
        /// </summary>
        private void Key_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // It calls Execute directly without checking CanExecute, so ClickKey must already be
            // set. It passes the Key current at click time, which is null if unbound.
            ClickKey.Execute(Key);
        }

        private void Led_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // It relies on ClickLed being set and passes the current Led entity, or null, as the
            // command parameter.
            ClickLed.Execute(Led);
        }
    }
}
