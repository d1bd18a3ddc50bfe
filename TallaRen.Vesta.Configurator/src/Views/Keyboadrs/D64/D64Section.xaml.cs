/*
 * Exposes sixteen LED entity slots, one click command and one menu-item list as WPF dependency
 * properties, so that markup can bind data into this control and the control's own XAML can bind
 * to those values. Each property is registered once, statically, for the type. The instance
 * wrappers only forward to GetValue and SetValue, so all state lives in each instance's dependency
 * property store and the class has no other field. The constructor must call InitializeComponent
 * to build the markup-defined content, and nothing in this code reacts when a value changes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MenuItem = TallaRen.Vesta.Configurator.Models.MenuItem;
using LedDb = TallaRen.Vesta.Vesta.DB.Entities.Led;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.D64
{
    /// <summary>
    /// Interaction logic for D64Section.xaml
    /// </summary>
    public partial class D64Section : UserControl
    {
        /// <summary>
        /// Registered without PropertyMetadata, so each LED slot defaults to null, has no change
        /// callback or coercion, and accepts only a LedDb or null. The strings "Led1" to "Led16"
        /// are the names that bindings and markup use, so they must stay equal to the wrapper
        /// property names below.
        /// </summary>
        public static readonly DependencyProperty Led1Property = DependencyProperty.Register("Led1", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led2Property = DependencyProperty.Register("Led2", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led3Property = DependencyProperty.Register("Led3", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led4Property = DependencyProperty.Register("Led4", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led5Property = DependencyProperty.Register("Led5", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led6Property = DependencyProperty.Register("Led6", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led7Property = DependencyProperty.Register("Led7", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led8Property = DependencyProperty.Register("Led8", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led9Property = DependencyProperty.Register("Led9", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led10Property = DependencyProperty.Register("Led10", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led11Property = DependencyProperty.Register("Led11", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led12Property = DependencyProperty.Register("Led12", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led13Property = DependencyProperty.Register("Led13", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led14Property = DependencyProperty.Register("Led14", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led15Property = DependencyProperty.Register("Led15", typeof(LedDb), typeof(D64Section));
        public static readonly DependencyProperty Led16Property = DependencyProperty.Register("Led16", typeof(LedDb), typeof(D64Section));

        /// <summary>
        /// The registered name is "ClickLedCommand", not the "ClickLed" in the field name, so
        /// markup and bindings must use ClickLedCommand. The wrapper property below keeps that same
        /// name so the CLR property and the registered one line up.
        /// </summary>
        public static readonly DependencyProperty ClickLedProperty = DependencyProperty.Register("ClickLedCommand", typeof(System.Windows.Input.ICommand), typeof(D64Section));
        /// <summary>
        /// The registered type is List&lt;MenuItem&gt;, so SetValue throws for any other list type
        /// and accepts only that type or null. Adding items to the existing list raises no change
        /// notification, because List&lt;T&gt; does not report changes and the stored reference
        /// stays the same. Assigning a new list does raise one.
        /// </summary>
        public static readonly DependencyProperty MenuLedItemsProperty = DependencyProperty.Register("MenuLedItems", typeof(List<MenuItem>), typeof(D64Section));

        public D64Section()
        {
            // Builds the child elements declared in the matching XAML; none of them exist before
            // this call.
            InitializeComponent();
        }

        /// <summary>
        /// Like every wrapper here, this only forwards to GetValue and SetValue. WPF bindings and
        /// markup set the value through the property system directly, so code added to this setter
        /// would not run for them.
        /// </summary>
        public LedDb Led1
        {
            // GetValue returns object, and the cast yields null while the slot is unset, because
            // the registration gives no default.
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

        public LedDb Led9
        {
            get { return (LedDb)GetValue(Led9Property); }
            set { SetValue(Led9Property, value); }
        }
        public LedDb Led10
        {
            get { return (LedDb)GetValue(Led10Property); }
            set { SetValue(Led10Property, value); }
        }
        public LedDb Led11
        {
            get { return (LedDb)GetValue(Led11Property); }
            set { SetValue(Led11Property, value); }
        }
        public LedDb Led12
        {
            get { return (LedDb)GetValue(Led12Property); }
            set { SetValue(Led12Property, value); }
        }
        public LedDb Led13
        {
            get { return (LedDb)GetValue(Led13Property); }
            set { SetValue(Led13Property, value); }
        }
        public LedDb Led14
        {
            get { return (LedDb)GetValue(Led14Property); }
            set { SetValue(Led14Property, value); }
        }
        public LedDb Led15
        {
            get { return (LedDb)GetValue(Led15Property); }
            set { SetValue(Led15Property, value); }
        }
        public LedDb Led16
        {
            get { return (LedDb)GetValue(Led16Property); }
            set { SetValue(Led16Property, value); }
        }

        /// <summary>
        /// Returns the same list instance that was assigned, not a copy, so changes made through
        /// this reference change the stored value without any notification.
        /// </summary>
        public List<MenuItem> MenuLedItems
        {
            get { return (List<MenuItem>)GetValue(MenuLedItemsProperty); }
            set { SetValue(MenuLedItemsProperty, value); }
        }

        /// <summary>
        /// Returns null until a caller sets or binds a command, because the registration gives no
        /// default value.
        /// </summary>
        public System.Windows.Input.ICommand ClickLedCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ClickLedProperty); }
            set { SetValue(ClickLedProperty, value); }
        }
    }
}
