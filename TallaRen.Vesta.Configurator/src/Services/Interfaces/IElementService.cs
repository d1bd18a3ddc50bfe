/*
 * Contract for adding and editing configuration elements such as devices, descriptions, rays,
 * partitions, groups, tactics and access keys. Most operations return a bool, and settable
 * properties hold the element lists and the current items.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface IElementService
    {
        List<Device> Devices { get; set; }
        Description Description { get; set; }
        Device Device { get; set; }
        Tactic Tactic { get; set; }
        List<Ray> Rays { get; set; }
        List<LogicalElement> LogicalElements { get; set; }
        List<Group> Groups { get; set; }
        AccessKey AccessKey { get; set; }

        bool AddDevice(Device selectedDevice);

        /// <summary>
        /// The message defaults to null when it is omitted.
        /// </summary>
        bool AskConfirmForRemoveElement(string message = null);

        bool AddDescription(Description description);

        bool AddGroupDescription();

        bool EditExitSettings(Device selectedDevice);

        bool AddRayElement(LogicalElement parent);

        bool AddPartition(LogicalElement parent);

        bool AddGroupElement(LogicalElement parent);

        /// <summary>
        /// isGlobal defaults to false when the caller omits it.
        /// </summary>
        bool AddTacticElement(Panel device, bool isGlobal = false);

        /// <summary>
        /// Takes four logical element collections for rays, groups, entries and exits, alongside a
        /// search service.
        /// </summary>
        bool AddAccessKeyElement(ObservableCollection<LogicalElement> rays, ObservableCollection<LogicalElement> groups,
            ObservableCollection<LogicalElement> entries, ObservableCollection<LogicalElement> exits, ISearchService searchService);

        (bool result, double valueFont, EOrientation valueOrientation) EditKeyboardFont(Keyboard keyboard);

        /// <summary>
        /// Unlike the other editors, this one returns nothing.
        /// </summary>
        void EditKeyboardElement(Keyboard keyboard);
    }
}
