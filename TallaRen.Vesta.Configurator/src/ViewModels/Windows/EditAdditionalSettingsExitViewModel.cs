/*
 * Prepares an editable copy of a device for a settings window, with its three failure flags taken
 * from the original.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using System.Windows;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class EditAdditionalSettingsExitViewModel : ViewModelBase
{
    private AMKDevice device;
    public EditAdditionalSettingsExitViewModel(AMKDevice device)
    {
        // Edits go to the copy; if the copy is not an AMKDevice, Device stays null and the flags
        // are left untouched.
        Device = (device.CreateDeepCopy() as AMKDevice);
        if (Device == null) return;
        Device!.NoFailureIfOff = device.NoFailureIfOff ?? false;
        Device!.NoFailureIfOn = device.NoFailureIfOn ?? false;
        Device!.NoFailureIfZoneAlarm = device.NoFailureIfZoneAlarm ?? false;
    }

    public AMKDevice Device
    {
        get => device;
        set => SetValue(ref device, value);
    }
}
