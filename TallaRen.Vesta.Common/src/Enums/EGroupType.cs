/*
 * Names the kinds of group, each labelled through a ResManager resource key.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums
{
    public enum EGroupType
    {
        /// <summary>
        /// Zero is the enum default, so an unset value reads as None.
        /// </summary>
        [Display(Name = "NotSet", ResourceType = typeof(ResManager))]
        None = 0,

        [Display(Name = "IsSoundZone", ResourceType = typeof(ResManager))]
        Sound = 1
    }
}
