namespace TallaRen.Vesta.Vesta.DB.EntitiesHelper;

/// <summary>Which devices fire zones and general protection zones take.</summary>
public static class ZoneHelper
{
    /// <summary>
    /// True when the device may go into the fire zone: its kind is allowed in zones of the zone's
    /// algorithm, and an input finds the zone below its detector limit. A device that goes into
    /// zones with its children may when one of them may.
    /// </summary>
    public static bool IsDeviceDropFireZone(Device device, Ray ray)
    {
        if (device.Type.IsDragDeviceAndChildren()) return device.Children.Any(item => IsDeviceDropFireZone(item, ray));
        var info = device.DeviceType;
        if (info == null) return false;
        var allowed = ray.Algorithm switch
        {
            EAlgorithm.B => info.DragDeviceInRayB,
            EAlgorithm.C => info.DragDeviceInRayC,
            _ => info.DragDeviceInRayA
        };
        return allowed && (device is not EntryDevice || ray.GetDevicesInZone() < ray.ReadLogicalMax());
    }

    /// <summary>
    /// True when the device may go into the general zone: its kind may, and an input only into the
    /// failure group, the one with an inputs branch (as the seed and the XML import make them),
    /// when it reports a failure.
    /// </summary>
    public static bool IsDeviceDropGeneralGroup(Device device, Group group)
    {
        if (device.Type.IsDragDeviceAndChildren()) return device.Children.Any(item => IsDeviceDropGeneralGroup(item, group));
        if (device.DeviceType?.DropDeviceInGeneralGroup != true) return false;
        if (device is not EntryDevice entry) return true;
        return group.GeneralGroupType == EGeneralGroupType.Failure && entry.TypeEntry == ETypeEntry.Defect;
    }

    /// <summary>
    /// Sets how an input that the zone checks reports an alarm: in a zone of algorithm B it takes
    /// the second alarm (two detectors are needed), elsewhere it gives that up.
    /// </summary>
    public static void UpdateAlarmStateDevice(Device device, Ray ray)
    {
        if (device is not EntryDevice entry || device.DeviceType is not { EditDeviceAlarm: true } info) return;
        var isChecked = ray.Algorithm switch
        {
            EAlgorithm.B => info.IsNeedCheckDeviceInRayB,
            EAlgorithm.C => info.IsNeedCheckDeviceInRayC,
            _ => info.IsNeedCheckDeviceInRayA
        };
        if (!isChecked) return;
        if (ray.Algorithm == EAlgorithm.B)
        {
            entry.EAlarm = EAlarm.Fire2;
        }
        else if (entry.EAlarm == EAlarm.Fire2)
        {
            entry.EAlarm = EAlarm.None;
        }
    }
}
