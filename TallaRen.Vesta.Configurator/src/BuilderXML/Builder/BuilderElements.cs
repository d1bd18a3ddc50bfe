/*
 * Expands one device reported by the panel into a main module plus its submodules. A byte in the
 * panel's auxiliary data picks the concrete module type, and every submodule gets a serial derived
 * from the device's serial. The returned flat list starts with the main module, followed by the
 * submodules in creation order.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.BuilderXML.Model;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using System.Collections.Generic;
using System.Linq;
namespace TallaRen.Vesta.Configurator.BuilderXML.Builder
{
    public static class BuilderElements
    {
        /// <summary>
        /// Строим модуль с множественными входами/выходами
        /// </summary>
        /// <param name="deviceType">Тип устройства</param>
        /// <param name="rootDevice">Панель на которой создается устройство</param>
        /// <param name="xmlDevice">SdkDevice - устройство, полученное с ППКОП</param>
        /// <param name="rootConfig">Конфигурация панели, для подключения тега к верной группе</param>
        [NotNull]
        public static List<Device> BuildMultiInputModule(EDeviceType deviceType, Device rootDevice, XmlDevice xmlDevice, PanelConfig rootConfig)
        {
            var devices = new List<Device>();
            var parentModules = DeviceTypeHelper.GetParentModule(deviceType);
            // The aux byte is located from the parsed device Id, so a non-numeric Id makes
            // int.Parse throw before anything is built.
            var dataAux = rootConfig.AuxDate[DeviceHelper.CalcAuxDataIndex(int.Parse(xmlDevice.Id))];
            // An aux value beyond the last index falls back to the first parent type; e.g. with 2
            // candidates, aux 5 selects parentModules[0].
            var realDeviceType = dataAux > parentModules.Count - 1 ? parentModules.First() : parentModules[dataAux];
            var mainModule = DeviceTypeHelper.CreateDevice(realDeviceType);
            mainModule.Parent = rootDevice;
            mainModule.Type = realDeviceType;
            mainModule.State = true;
            mainModule.Active = true;
            mainModule.ParentPanel = rootDevice as Panel;
            devices.Add(mainModule);
            // Each submodule is linked to the main module and added both to its Children and to
            // the returned flat list.
            DeviceHelper.GetMultiModulesList(realDeviceType).ForEach(i =>
            {
                var info = DeviceTypeHelper.DeviceInfos[i];
                var submodule = DeviceTypeHelper.CreateDevice(i);
                submodule.State = true;
                // The serial is rounded down to a multiple of ten, then the type's MinSerialNumber
                // is added; e.g. serial 1234 with minimum 3 gives 1233.
                submodule.SerialNumber = $"{int.Parse(xmlDevice.Serial) / 10 * 10 + info.MinSerialNumber}";
                submodule.Type = i;
                submodule.Parent = mainModule;
                submodule.ParentPanel = rootDevice as Panel;
                submodule.IsUniqTextForLoading = true;
                mainModule.Children.Add(submodule);
                devices.Add(submodule);
            });
            //!!! Фикс старого зуммера, у которого нет реального серийного номера.
            if (mainModule.Type == EDeviceType.Aud)
                mainModule.Children.First(item => item.Type == xmlDevice.DeviceType).SerialNumber = xmlDevice.Serial;
            // This is assigned last, after all children and the Aud serial override are in place.
            mainModule.SerialNumber = DeviceHelper.GetSerialFakeDevice(mainModule);
            return devices;
        }
    }
}
