/*
 * Four general group kinds, numbered 0 to 3, with no display attributes.
 */
namespace TallaRen.Vesta.Common.Enums;

public enum EGeneralGroupType
{
    Start = 0,
    StartOrFire = 1,
    Fire = 2,
    Failure = 3
}
