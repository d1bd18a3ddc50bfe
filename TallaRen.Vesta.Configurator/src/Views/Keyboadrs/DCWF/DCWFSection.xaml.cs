/*
 * A user control that makes a Section entity and a click command bindable as dependency
 * properties; it handles no clicks in code, so the command's behaviour comes entirely from
 * whatever is bound in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DCWF;

public sealed partial class DCWFSection : UserControl
{
    public DCWFSection()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// No metadata is given, so Section is null until a binding or setter supplies one.
    /// </summary>
    public static readonly DependencyProperty SectionProperty =
        DependencyProperty.Register("Section", typeof(Section), typeof(DCWFSection));

    public static readonly DependencyProperty ClickSectionProperty =
        DependencyProperty.Register("ClickSection", typeof(ICommand), typeof(DCWFSection));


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
