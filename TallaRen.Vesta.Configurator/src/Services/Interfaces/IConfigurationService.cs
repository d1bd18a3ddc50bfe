/*
 * Contract pairing export and import operations, each overloaded on a view model type, plus a
 * version query.
 */
using TallaRen.Vesta.Configurator.ViewModels.Windows;

namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface IConfigurationService
    {
        /// <summary>
        /// Overload resolution picks this one for a write-configuration view model.
        /// </summary>
        bool ExportConfiguration(WriteConfigurationDeviceViewModel writeConfiguration);

        bool ImportConfiguration(ReadConfigurationDeviceViewModel readConfiguration);

        bool ExportConfiguration(ExportConfigurationViewModel exportConfiguration);

        bool ImportConfiguration(ImportConfigurationViewModel importConfiguration);

        void GetVersion(GetVersionViewModel version);
    }
}
