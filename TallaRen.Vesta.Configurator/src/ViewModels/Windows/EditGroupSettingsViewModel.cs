/*
 * Edit dialog state for a grouped logical element. Selecting an element copies its name, address
 * string and group type into bindable properties and fills FreeAddress with the free addresses it
 * builds. ApplyCommand writes the edited values back. The element itself is changed only when
 * Apply runs.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

using DevExpress.Mvvm;

using System.Collections.ObjectModel;
using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class EditGroupSettingsViewModel : ViewModelBase
{
    private string addressString;
    private string name;
    private LogicalElement? selectedLogicalElement;
    private EZoneExitType type;

    public EZoneExitType Type
    {
        get =>
            type;
        set =>
            SetValue(ref type, value);
    }

    public string Name
    {
        get =>
            name;
        set =>
            SetValue(ref name, value);
    }

    public string AddressString
    {
        get =>
            addressString;
        set =>
            SetValue(ref addressString, value);
    }

    public LogicalElement? SelectedLogicalElement
    {
        get => selectedLogicalElement;
        set
        {
            // SetValue returns false for an unchanged value, so reselecting the same element does
            // not reload the fields and overwrite edits.
            if (!SetValue(ref selectedLogicalElement, value))
            {
                return;
            }

            OnSelectedLogicalElementChanged(value);
        }
    }

    /// <summary>
    /// A new DelegateCommand is created on every read of this property.
    /// </summary>
    public ICommand ApplyCommand =>
        new DelegateCommand(Apply);

    public ObservableCollection<string> FreeAddress { get; set; } = [];

    /// <summary>
    /// When the selection becomes null the list is emptied, but Name, AddressString and Type keep
    /// their last values.
    /// </summary>
    private void OnSelectedLogicalElementChanged(LogicalElement value)
    {
        FreeAddress.Clear();
        if (value is null)
        {
            return;
        }

        Name = value.Name;
        AddressString = value.AddressString;
        // Expects the selected element to have a Group.
        Type = value.Group.Type;
        // Entries are cleared first, so each selection lists only its own free addresses.
        FreeAddress.AddRange(SelectedLogicalElement?.BuildFreeAddressList() ?? []);
    }

    /// <summary>
    /// Needs a selected element with a Group. The address is written before the name and type.
    /// </summary>
    private void Apply()
    {
        SelectedLogicalElement!.AddressString = AddressString;
        SelectedLogicalElement.Name = Name;
        SelectedLogicalElement.Group.Type = Type;
    }
}
