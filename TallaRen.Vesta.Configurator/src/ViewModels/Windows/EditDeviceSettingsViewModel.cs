/*
 * Backs a form that edits one device's settings. Selecting a device copies its fields into
 * editable properties and refills the address, floor and description lists. Apply writes the
 * edited values back onto the device. Changing most editable fields rebuilds TextForLoading, a
 * label of at most 21 characters assembled from a layout list in the device's Setting, chosen by
 * device kind, group and mode. The label is kept as typed while IsUniqTextForLoading is true.
 * SetValue returns false when a value is unchanged, so no rebuild runs in that case.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Configurator.Models.Enum;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class EditDeviceSettingsViewModel : ViewModelBase
{
    /// <summary>
    /// Source of FullDescriptions; the three observable lists are owned here and refilled on each
    /// device change.
    /// </summary>
    private readonly IRepositoryManager _manager;
    private EEditFormShow _editFormShow;
    private Device _selectedDevice;
    private EDeviceType _type;
    private bool _state;
    private string _floor;
    private string _notation;
    private Description _description;
    private string _serialNumber;
    private string _numberRoom;
    private bool _isUniqTextForLoading;
    private string _addressString;
    private string _nameRoom;
    private string _textForLoading;

    public EditDeviceSettingsViewModel(IRepositoryManager manager)
    {
        _manager = manager;
        FreeAddress = new ObservableCollection<string>();
        Floors = new ObservableCollection<string>();
        Descriptions = new ObservableCollection<Description>();
    }

    #region Property

    public ObservableCollection<string> FreeAddress { get; set; }
    public ObservableCollection<string> Floors { get; set; }
    public ObservableCollection<Description> Descriptions { get; set; }
    /// <summary>
    /// Reads through to the manager on every access.
    /// </summary>
    public ObservableCollection<Description> FullDescriptions => _manager.AllDescriptions;

    public EEditFormShow EditFormShow
    {
        get => _editFormShow;
        set => SetValue(ref _editFormShow, value);
    }

    public Device SelectedDevice
    {
        get => _selectedDevice;
        set
        {
            // SetValue has already stored the new device before OnSelectedDeviceChanged runs, so
            // SelectedDevice inside it is the new value.
            if(!SetValue(ref _selectedDevice, value)) return;
            OnSelectedDeviceChanged(value);
        }
    }

    public EDeviceType Type
    {
        get => _type;
        set
        {
            if(!SetValue(ref _type, value)) return;

            // Each label-affecting setter rebuilds only on a real change; State and SerialNumber
            // never rebuild, though a null SerialNumber makes the built label empty.
            TextForLoading = BuildTextForLoading();
        }
    }

    public bool State
    {
        get => _state;
        set => SetValue(ref _state, value);
    }

    public string Floor
    {
        get => _floor;
        set
        {
            if(!SetValue(ref _floor, value)) return;

            TextForLoading = BuildTextForLoading();
        }
    }

    public Description Description
    {
        get => _description;
        set
        {
            if(!SetValue(ref _description, value)) return;

            TextForLoading = BuildTextForLoading();
        }
    }

    public string Notation
    {
        get => _notation;
        set
        {
            if(!SetValue(ref _notation, value)) return;

            TextForLoading = BuildTextForLoading();
        }
    }

    public string SerialNumber
    {
        get => _serialNumber;
        set => SetValue(ref _serialNumber, value);
    }

    public string NumberRoom
    {
        get => _numberRoom;
        set
        {
            if(!SetValue(ref _numberRoom, value)) return;

            TextForLoading = BuildTextForLoading();
        }
    }

    public bool IsUniqTextForLoading
    {
        get => _isUniqTextForLoading;
        set
        {
            if(!SetValue(ref _isUniqTextForLoading, value)) return;

            TextForLoading = BuildTextForLoading();
        }
    }

    public string AddressString
    {
        get => _addressString;
        set
        {
            if(!SetValue(ref _addressString, value)) return;

            TextForLoading = BuildTextForLoading();
        }
    }

    public string NameRoom
    {
        get => _nameRoom;
        set
        {
            if(!SetValue(ref _nameRoom, value)) return;
            TextForLoading = BuildTextForLoading();
        }
    }

    public string TextForLoading
    {
        get => _textForLoading;
        set => SetValue(ref _textForLoading, value);
    }

    #endregion

    /// <summary>
    /// Clears and refills the lists and copies the device's fields into the editable properties; a
    /// null device leaves the lists empty and keeps the previous field values.
    /// </summary>
    private void OnSelectedDeviceChanged(Device value)
    {
        FreeAddress.Clear();
        Floors.Clear();
        Descriptions.Clear();
        if(value is null) return;

        Type = value.Type;
        Type = value.Type;
        Floor = value.Floor;
        Description = value.Description;
        Notation = value.Notation;
        SerialNumber = value.SerialNumber;
        NumberRoom = value.NumberRoom;
        AddressString = value.AddressString;
        IsUniqTextForLoading = value.IsUniqTextForLoading;
        NameRoom = value.NameRoom;
        // Set after the other fields because each setter above may rebuild TextForLoading; this
        // puts back the label stored on the device.
        TextForLoading = value.TextForLoading;
        State = value.State;

        // The lists were cleared above, so they hold only the current device's entries.
        FreeAddress.AddRange(SelectedDevice.GetFreeAddress());
        Floors.AddRange(DeviceHelper.GetFloors(SelectedDevice.Setting));
        // Only descriptions that have a parent are offered; top-level entries of FullDescriptions
        // are left out.
        Descriptions.AddRange(FullDescriptions.Where(item => item.Parent != null));
    }

    #region Command

    /// <summary>
    /// A new command is created on each read, with no CanExecute condition.
    /// </summary>
    public ICommand ApplyCommand => new DelegateCommand(Apply);

    /// <summary>
    /// Copies every edited field, including TextForLoading as currently shown, onto SelectedDevice;
    /// the device itself is unchanged until this runs.
    /// </summary>
    private void Apply()
    {
        SelectedDevice.Type = Type;
        SelectedDevice.Floor = Floor;
        SelectedDevice.Description = Description;
        SelectedDevice.Notation = Notation;
        SelectedDevice.SerialNumber = SerialNumber;
        SelectedDevice.NumberRoom = NumberRoom;
        SelectedDevice.AddressString = AddressString;
        SelectedDevice.IsUniqTextForLoading = IsUniqTextForLoading;
        SelectedDevice.NameRoom = NameRoom;
        SelectedDevice.TextForLoading = TextForLoading;
        SelectedDevice.State = State;
    }

    /// <summary>
    /// Picks one layout list of ETextForLoading parts from the device's Setting, maps each part to
    /// text and joins them; it reads SelectedDevice.Setting, so it expects a selected device unless
    /// IsUniqTextForLoading is true.
    /// </summary>
    private string BuildTextForLoading()
    {
        if(IsUniqTextForLoading) return TextForLoading;

        // With no settings, no serial number, or a type for which IsFakeDevice is true, the label
        // is empty.
        if(SelectedDevice.Setting is null || SerialNumber is null || Type.IsFakeDevice())
            return string.Empty;

        List<string> textString = new();

        // Exit devices in the Fasill, Verus or FactorialManual groups use the siren layout; other
        // exit devices use the exit layout.
        if(SelectedDevice is ExitDevice)
        {
            var group = Device.GetGroup(Type);
            if(group is EDeviceGroup.Fasill or EDeviceGroup.Verus or EDeviceGroup.FactorialManual)
            {
                SelectedDevice.Setting.TextSettingSiren
                    .ForEach(item => { textString.Add(BuildTextFoEnum(item)); });
            }
            else
            {
                SelectedDevice.Setting.TextSettingExit
                    .ForEach(item => { textString.Add(BuildTextFoEnum(item)); });
            }
        }
        else if(SelectedDevice.DeviceType.IsRootDevice)
        {
            // Root devices use the IC layout in IC mode and the panel layout in any other mode.
            if(SelectedDevice.DeviceType.Mode == EDeviceMode.IC)
            {
                SelectedDevice.Setting.TextSettingIC
                    .ForEach(item => { textString.Add(BuildTextFoEnum(item)); });
            }
            else
            {
                SelectedDevice.Setting.TextSettingPanel
                    .ForEach(item => { textString.Add(BuildTextFoEnum(item)); });
            }
        }
        else
        {
            var groupDevice = Device.GetGroup(Type);
            // Remaining devices in the FewLB or Launch groups use the start module layout whatever
            // their mode.
            if(groupDevice is EDeviceGroup.FewLB or EDeviceGroup.Launch)
            {
                SelectedDevice.Setting.TextSettingStartModule
                    .ForEach(item => { textString.Add(BuildTextFoEnum(item)); });
            }
            else
            {
                switch(SelectedDevice.DeviceType.Mode)
                {
                    // These modes use the power supply layout only under a parent matching
                    // IsDragDeviceAndChildren; without such a parent, Entry falls to the entry
                    // layout and the other two fall to the detector layout.
                    case EDeviceMode.PowerSupply when SelectedDevice.Parent?.Type.IsDragDeviceAndChildren() == true:
                    case EDeviceMode.HasPowerSupply when SelectedDevice.Parent?.Type.IsDragDeviceAndChildren() == true:
                    case EDeviceMode.Entry when SelectedDevice.Parent?.Type.IsDragDeviceAndChildren() == true:
                        SelectedDevice.Setting.TextSettingPowerSupply
                            .ForEach(item => { textString.Add(BuildTextFoEnum(item)); });
                        break;
                    // Reached only for Entry devices whose parent is missing or does not match
                    // IsDragDeviceAndChildren.
                    case EDeviceMode.Entry:
                        SelectedDevice.Setting.TextSettingEntry
                            .ForEach(item => { textString.Add(BuildTextFoEnum(item)); });
                        break;
                    default:
                    {
                        SelectedDevice.Setting.TextSettingDetector
                            .ForEach(item => { textString.Add(BuildTextFoEnum(item)); });
                        break;
                    }
                }
            }
        }

        // Null and empty parts are skipped so no double spaces appear; parts "5", "" and "эт. 2"
        // give "5 эт. 2".
        var result = string.Join(' ', textString.Where(item => !string.IsNullOrEmpty(item)));
        // Labels of 22 characters or more are cut to their first 21, so a 30-character join yields
        // 21 characters and a 21-character one is kept whole.
        return result.Length >= 22 ? result.Substring(0, 21) : result;
    }

    /// <summary>
    /// Maps one label part to its text; Floor and NumberRoom get a prefix only when not empty, and
    /// the description part is null when there is no Description.
    /// </summary>
    private string BuildTextFoEnum(ETextForLoading eText)
    {
        // The Type part uses the parent aspiration's name when GetParentAspiration returns one,
        // else the device's own Name; any ETextForLoading value not listed throws
        // ArgumentOutOfRangeException.
        return eText switch
        {
            ETextForLoading.Address => AddressString,
            ETextForLoading.Type => SelectedDevice.GetParentAspiration() is null
                ? SelectedDevice.Name
                : SelectedDevice.GetParentAspiration().Name,
            ETextForLoading.Floor => string.IsNullOrEmpty(Floor) ? string.Empty : $"эт. {Floor}",
            ETextForLoading.NumberRoom => string.IsNullOrEmpty(NumberRoom) ? string.Empty : $"п. {NumberRoom}",
            ETextForLoading.NameRoom => NameRoom,
            ETextForLoading.Description => Description?.Abbreviation,
            ETextForLoading.Notation => Notation,
            ETextForLoading.None => string.Empty,
            _ => throw new ArgumentOutOfRangeException(nameof(eText), eText, null)
        };
    }

    #endregion
}
