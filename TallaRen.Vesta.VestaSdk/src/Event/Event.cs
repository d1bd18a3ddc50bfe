/*
 * Empty base type, so that every event kind fits in one list.
 */
namespace TallaRen.Vesta.VestaSdk.Event
{
    public class Event
    {
    }
}
