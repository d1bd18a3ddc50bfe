/*
 * Builds XmlDocument configurations from panel, keyboard and Modbus entities, given a path. Panel
 * and keyboard builders also return a typed config object. CreateConfigs turns a device list for a
 * COM port into WriteElement items plus a success flag.
 */
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
using System.Collections.Generic;
using System.Xml;

namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface IBuildXMLService
    {
        (XmlDocument, PanelConfig) CreatePanelConfig(Panel panel, string path);

        (XmlDocument, KeyboardConfig) CreateKeyboardConfig(Device keyboard, string path);

        XmlDocument CreateModbusConfig(Device modbus, string path, bool shouldConvertToRS = false);

        (List<WriteElement> elements, bool result) CreateConfigs(List<Device> devices, string comPort, bool isFastWrite, ISplashScreenService splashScreenService);

        string GetWriteFileName(string serial, string path);
    }
}
