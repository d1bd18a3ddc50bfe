/*
 * Exposes eight LED slots and eight key slots, plus one click command and one menu-item list for
 * each kind, as WPF dependency properties. Markup can then bind entities and handlers into this
 * control, and the control's own XAML can bind to them. Every property is registered once,
 * statically, per type, and each wrapper only forwards to GetValue or SetValue, so the dependency
 * property store of each instance holds all the state. InitializeComponent in the constructor must
 * run before any of the markup-defined children exist. Nothing in this code watches for value
 * changes or validates which LED goes with which key.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MenuItem = TallaRen.Vesta.Configurator.Models.MenuItem;
using LedDb = TallaRen.Vesta.Vesta.DB.Entities.Led;
using KeyDb = TallaRen.Vesta.Vesta.DB.Entities.Key;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DC3232
{
    /// <summary>
    /// Interaction logic for DC3232Section.xaml
    /// </summary>
    public partial class DC3232Section : UserControl
    {
        /// <summary>
        /// Registered without PropertyMetadata, so each LED slot starts as null, has no change
        /// callback, and SetValue accepts only a LedDb or null. The names "Led1" to "Led8" are what
        /// markup binds to, so they must match the wrapper names.
        /// </summary>
        public static readonly DependencyProperty Led1Property = DependencyProperty.Register("Led1", typeof(LedDb), typeof(DC3232Section));
        public static readonly DependencyProperty Led2Property = DependencyProperty.Register("Led2", typeof(LedDb), typeof(DC3232Section));
        public static readonly DependencyProperty Led3Property = DependencyProperty.Register("Led3", typeof(LedDb), typeof(DC3232Section));
        public static readonly DependencyProperty Led4Property = DependencyProperty.Register("Led4", typeof(LedDb), typeof(DC3232Section));
        public static readonly DependencyProperty Led5Property = DependencyProperty.Register("Led5", typeof(LedDb), typeof(DC3232Section));
        public static readonly DependencyProperty Led6Property = DependencyProperty.Register("Led6", typeof(LedDb), typeof(DC3232Section));
        public static readonly DependencyProperty Led7Property = DependencyProperty.Register("Led7", typeof(LedDb), typeof(DC3232Section));
        public static readonly DependencyProperty Led8Property = DependencyProperty.Register("Led8", typeof(LedDb), typeof(DC3232Section));

        /// <summary>
        /// The key slots follow the same pattern but are typed as KeyDb, so SetValue rejects an LED
        /// entity placed in a key slot. Each key slot also defaults to null.
        /// </summary>
        public static readonly DependencyProperty Key1Property = DependencyProperty.Register("Key1", typeof(KeyDb), typeof(DC3232Section));
        public static readonly DependencyProperty Key2Property = DependencyProperty.Register("Key2", typeof(KeyDb), typeof(DC3232Section));
        public static readonly DependencyProperty Key3Property = DependencyProperty.Register("Key3", typeof(KeyDb), typeof(DC3232Section));
        public static readonly DependencyProperty Key4Property = DependencyProperty.Register("Key4", typeof(KeyDb), typeof(DC3232Section));
        public static readonly DependencyProperty Key5Property = DependencyProperty.Register("Key5", typeof(KeyDb), typeof(DC3232Section));
        public static readonly DependencyProperty Key6Property = DependencyProperty.Register("Key6", typeof(KeyDb), typeof(DC3232Section));
        public static readonly DependencyProperty Key7Property = DependencyProperty.Register("Key7", typeof(KeyDb), typeof(DC3232Section));
        public static readonly DependencyProperty Key8Property = DependencyProperty.Register("Key8", typeof(KeyDb), typeof(DC3232Section));

        /// <summary>
        /// The registered names "ClickLedCommand" and "ClickKeyCommand" differ from the field
        /// names, so bindings and markup must use these strings. The wrapper properties below keep
        /// those exact names.
        /// </summary>
        public static readonly DependencyProperty ClickLedProperty = DependencyProperty.Register("ClickLedCommand", typeof(System.Windows.Input.ICommand), typeof(DC3232Section));
        public static readonly DependencyProperty ClickKeyProperty = DependencyProperty.Register("ClickKeyCommand", typeof(System.Windows.Input.ICommand), typeof(DC3232Section));
        /// <summary>
        /// Both menu lists are typed as List&lt;MenuItem&gt;, so changing the contents of a list in
        /// place raises no notification. Only assigning a new list reference does.
        /// </summary>
        public static readonly DependencyProperty MenuLedItemsProperty = DependencyProperty.Register("MenuLedItems", typeof(List<MenuItem>), typeof(DC3232Section));
        public static readonly DependencyProperty MenuKeyItemsProperty = DependencyProperty.Register("MenuKeyItems", typeof(List<MenuItem>), typeof(DC3232Section));

        public DC3232Section()
        {
            // Creates the children declared in the matching XAML; none of them exist before this
            // call.
            InitializeComponent();
        }

        /// <summary>
        /// Each wrapper only forwards to the property system. Bindings and markup call SetValue
        /// directly, so logic added to a setter here would not run when a value arrives from a
        /// binding.
        /// </summary>
        public LedDb Led1
        {
            get { return (LedDb)GetValue(Led1Property); }
            set { SetValue(Led1Property, value); }
        }
        public LedDb Led2
        {
            get { return (LedDb)GetValue(Led2Property); }
            set { SetValue(Led2Property, value); }
        }
        public LedDb Led3
        {
            get { return (LedDb)GetValue(Led3Property); }
            set { SetValue(Led3Property, value); }
        }
        public LedDb Led4
        {
            get { return (LedDb)GetValue(Led4Property); }
            set { SetValue(Led4Property, value); }
        }
        public LedDb Led5
        {
            get { return (LedDb)GetValue(Led5Property); }
            set { SetValue(Led5Property, value); }
        }
        public LedDb Led6
        {
            get { return (LedDb)GetValue(Led6Property); }
            set { SetValue(Led6Property, value); }
        }
        public LedDb Led7
        {
            get { return (LedDb)GetValue(Led7Property); }
            set { SetValue(Led7Property, value); }
        }
        public LedDb Led8
        {
            get { return (LedDb)GetValue(Led8Property); }
            set { SetValue(Led8Property, value); }
        }


        public KeyDb Key1
        {
            // The cast from object yields null while the key slot has never been set.
            get { return (KeyDb)GetValue(Key1Property); }
            set { SetValue(Key1Property, value); }
        }
        public KeyDb Key2
        {
            get { return (KeyDb)GetValue(Key2Property); }
            set { SetValue(Key2Property, value); }
        }
        public KeyDb Key3
        {
            get { return (KeyDb)GetValue(Key3Property); }
            set { SetValue(Key3Property, value); }
        }
        public KeyDb Key4
        {
            get { return (KeyDb)GetValue(Key4Property); }
            set { SetValue(Key4Property, value); }
        }
        public KeyDb Key5
        {
            get { return (KeyDb)GetValue(Key5Property); }
            set { SetValue(Key5Property, value); }
        }
        public KeyDb Key6
        {
            get { return (KeyDb)GetValue(Key6Property); }
            set { SetValue(Key6Property, value); }
        }
        public KeyDb Key7
        {
            get { return (KeyDb)GetValue(Key7Property); }
            set { SetValue(Key7Property, value); }
        }
        public KeyDb Key8
        {
            get { return (KeyDb)GetValue(Key8Property); }
            set { SetValue(Key8Property, value); }
        }

        public List<MenuItem> MenuLedItems
        {
            get { return (List<MenuItem>)GetValue(MenuLedItemsProperty); }
            set { SetValue(MenuLedItemsProperty, value); }
        }

        /// <summary>
        /// Returns the stored list instance itself, not a copy.
        /// </summary>
        public List<MenuItem> MenuKeyItems
        {
            get { return (List<MenuItem>)GetValue(MenuKeyItemsProperty); }
            set { SetValue(MenuKeyItemsProperty, value); }
        }

        public System.Windows.Input.ICommand ClickLedCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ClickLedProperty); }
            set { SetValue(ClickLedProperty, value); }
        }

        /// <summary>
        /// Stays null until a caller sets or binds it, because the registration supplies no
        /// default.
        /// </summary>
        public System.Windows.Input.ICommand ClickKeyCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ClickKeyProperty); }
            set { SetValue(ClickKeyProperty, value); }
        }
    }
}
