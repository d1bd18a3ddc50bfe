using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.Services.Converters
{
    /// <summary>
    /// Формирует текстовый блок панели настроек.
    /// </summary>
    internal sealed class SettingsNameConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Возвращает имя элемента, на котором установлены настройки.
        /// </summary>
        /// <param name="value">LogicalElement панели настроек.</param>
        /// <param name="targetType">Тип свойства цели привязки.</param>
        /// <param name="parameter">Необязательный параметр, который необходимо использовать в конвертере.</param>
        /// <param name="culture">Культура, которая должна быть использована в конвертере.</param>
        /// <returns>Имя элемента, на котором установлены настройки.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a LogicalElement gets the plain "Settings" title.
            if (value is not LogicalElement logical)
            {
                return ResManager.Settings;
            }

            // Case order matters: the two null-group cases split on Ray, so a group-less element
            // always lands in one of them before the group check.
            switch (logical.Group)
            {
                // With no group and no loop, the title depends on whether the element's device is
                // an input or an output.
                case null when logical.Ray is null:

                    return logical.Device switch
                    {
                        Vesta.DB.Entities.Devices.EntryDevice => string.Format(ResManager.SettingsEntry, logical.Name),
                        Vesta.DB.Entities.Devices.ExitDevice => string.Format(ResManager.SettingsExit, logical.Name),
                        _ => ResManager.Settings,
                    };

                case null when logical.Ray is not null:
                    var ray = logical.Ray;

                    // Partitions and global partitions are titled as a partition; a zone is
                    // titled as a loop.
                    return string.Format(ray.ERayType is ERayType.GlobalPartition or ERayType.Partition
                        ? ResManager.SettingsPartition
                        : ResManager.SettingsRay, logical.Name);

                // Only non-general groups get a named title. Zone-off groups use the zone-off
                // wording.
                case {IsGeneralGroup: false}:
                    return string.Format(logical.Group.Type == EZoneExitType.ON_OFF ? ResManager.SettingsZoneOff : ResManager.SettingsGroup, logical.Name);

                // General groups reach this branch and get the plain title.
                default:
                    return ResManager.Settings;
            }
        }

        /// <inheritdoc />>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;

        /// <inheritdoc />>
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
