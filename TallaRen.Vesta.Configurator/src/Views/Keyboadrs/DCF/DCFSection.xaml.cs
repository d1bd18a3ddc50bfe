/*
 * A user control that exposes a Section entity and a click command as bindable dependency
 * properties; the code-behind only declares them, so whatever reacts to a click is bound in from
 * outside.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DCF;

public sealed partial class DCFSection : UserControl
{
    public DCFSection()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Registered without metadata, so the value defaults to null until it is bound.
    /// </summary>
    public static readonly DependencyProperty SectionProperty =
        DependencyProperty.Register("Section", typeof(Section), typeof(DCFSection));

    public static readonly DependencyProperty ClickSectionProperty =
        DependencyProperty.Register("ClickSection", typeof(ICommand), typeof(DCFSection));


    public Section Section
    {
        get { return (Section)GetValue(SectionProperty); }
        set { SetValue(SectionProperty, value); }
    }
    
    public ICommand ClickSection
    {
        get { return (ICommand)GetValue(ClickSectionProperty); }
        set { SetValue(ClickSectionProperty, value); }
    }
    
    
}
