/*
 * Edit dialog state for a logical element's name and address. Selecting an element loads both into
 * bindable properties and refills FreeAddress. ApplyCommand copies the edited values back onto the
 * element.
 */
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

using DevExpress.Mvvm;

using System.Collections.ObjectModel;
using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class EditRaySettingsViewModel : ViewModelBase
{
    private string addressString;
    private string name;
    private LogicalElement? selectedLogicalElement;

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
            // Only a real change of selection reloads the fields, so edits survive reselecting the
            // same element.
            if (!SetValue(ref selectedLogicalElement, value))
            {
                return;
            }

            OnSelectedLogicalElementChanged(value);
        }
    }

    public ICommand ApplyCommand =>
        new DelegateCommand(Apply);

    public ObservableCollection<string> FreeAddress { get; set; } = [];

    /// <summary>
    /// On null only the list is cleared; Name and AddressString keep their previous values.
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
        // The list is cleared first, so it only holds free addresses of the current element.
        FreeAddress.AddRange(SelectedLogicalElement?.BuildFreeAddressList() ?? []);
    }

    /// <summary>
    /// Requires an element to be selected; the edited values replace the element's own only here.
    /// </summary>
    private void Apply()
    {
        SelectedLogicalElement!.Name = Name;
        SelectedLogicalElement.AddressString = AddressString;
    }
}
