/*
 * Contract for dropping entities onto a LogicalElement, for checking whether an entity may be
 * dropped there, and for building DragInfos tooltip data.
 */
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using System.Collections.Generic;

namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface IZoneDragAndDropService
    {
        public void OnDropElements(List<Entity> dragElements, LogicalElement element);

        public bool IsElementDrop(Entity entity, LogicalElement logicalElement);

        /// <summary>
        /// The values parameter carries the project's NotNull annotation.
        /// </summary>
        DragInfos SetTooltipInfo([NotNull] object[] values, object obj);
    }
}
