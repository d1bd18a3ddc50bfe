/*
 * Builds nodes for a two-level tree of zone exit types, linked by Id and ParentId. The string
 * constructor makes a group node whose Name, Id and Group are the group name and whose ParentId
 * stays null. The enum constructor makes a leaf labelled by the type's display value, whose Id is
 * the enum name and whose ParentId is the group chosen by GetGroup.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Extension;

namespace TallaRen.Vesta.Configurator.Models
{
    public class ZoneExitTypeNode
    {
        public ZoneExitTypeNode(EZoneExitType type)
        {
            Name = type.GetDisplayValue();
            Type = type;
            // For example, EZoneExitType.APT yields Id "APT" with Group and ParentId set to
            // ResManager.TurningOnZones.
            Id = Type.ToString();
            Group = GetGroup(type);
            ParentId = Group;
        }

        public ZoneExitTypeNode(string group)
        {
            // Type keeps its default value on group nodes.
            Name = group;
            Id = group;
            Group = group;
        }

        public string Name { get; set; }
        public EZoneExitType Type { get; set; }
        public string Group { get; set; }
        public string Id { get; set; }
        public string ParentId { get; set; }

        /// <summary>
        /// The start, trimmed start and notification zones go under turning-on zones; every other
        /// type falls into technological zones.
        /// </summary>
        public static string GetGroup(EZoneExitType type)
        {
            return type switch
            {
                EZoneExitType.APT => ResManager.TurningOnZones,
                EZoneExitType.Trimmed => ResManager.TurningOnZones,
                EZoneExitType.Notification => ResManager.TurningOnZones,
                _ => ResManager.TechnologicalZones
            };
        }
    }
}
