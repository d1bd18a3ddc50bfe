/*
 * Turns one XML multi-input device into a parent module plus its sub-module devices: the panel's
 * aux data picks the module type, the module is attached to the root panel, and each child gets a
 * serial derived from the XML serial. The returned list holds the module first, then its children,
 * already linked through Parent and Children.
 */
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

namespace TallaRen.Vesta.Configurator.BuilderXML;

/// <summary>
/// BuilderElements for genereted element
/// </summary>
public static class BuilderElements
{
    /// <summary>
    /// BuildMultiInputModule
    /// </summary>
    /// <param name="deviceType">deviceType</param>
    /// <param name="rootDevice">rootDevice</param>
    /// <param name="xmlDevice">xmlDevice</param>
    [NotNull]
    public static List<Device> BuildMultiInputModule(EDeviceType deviceType, Device rootDevice, XmlDevice xmlDevice, PanelConfig rootConfig)
    {
        List<Device> devices = new List<Device>();
        var typesMainDevice = DeviceTypeHelper.GetParentModule(deviceType);
        // int.Parse throws unless Id and Serial are decimal integers; the aux value at the
        // Id-derived index selects the parent type.
        var numberModuleType = rootConfig.AuxDate[DeviceHelper.CalcAuxDataIndex(int.Parse(xmlDevice.Id))];
        // Out-of-range selectors fall back to the first candidate, e.g. value 5 with three
        // candidates picks index 0.
        var mainModuleType = numberModuleType > typesMainDevice.Count - 1 ? typesMainDevice.First() : typesMainDevice[numberModuleType] ;
        
        var mainModule = DeviceTypeHelper.CreateDevice(mainModuleType);
        mainModule.Parent = rootDevice;
        mainModule.Type = mainModuleType;
        mainModule.State = true;
        mainModule.Active = true;
        mainModule.ParentPanel = rootDevice as Panel;
        devices.Add(mainModule);

        DeviceHelper.GetMultiModulesList(mainModuleType, false).ForEach(i =>
        {
            var info = DeviceInfoHelper.DeviceInfos[i];
            var item = DeviceTypeHelper.CreateDevice(i);
            item.State = true;
            // Integer division drops the last digit: serial 1234 with MinSerialNumber 2 gives 1230
            // + 2 = 1232.
            item.SerialNumber = $"{int.Parse(xmlDevice.Serial) / 10 * 10 + info.MinSerialNumber}";
            item.Type = i;
            item.Parent = mainModule;
            item.ParentPanel = rootDevice as Panel;
            item.IsUniqTextForLoading = true;
            mainModule.Children.Add(item);
            devices.Add(item);
        });
        // For Hal modules the child matching the XML type keeps the exact XML serial; First throws
        // if no child matches.
        if(mainModule.Type == EDeviceType.Hal)
           mainModule.Children.First(item => item.Type == xmlDevice.DeviceType).SerialNumber = xmlDevice.Serial;

        mainModule.SerialNumber = DeviceHelper.GetSerialFakeDevice(mainModule);
        return devices;
    }

}
