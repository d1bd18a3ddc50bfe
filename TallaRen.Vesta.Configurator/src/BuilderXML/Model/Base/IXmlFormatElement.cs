/*
 * Contract for listing the set properties that a given format number cannot hold.
 */
namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Base
{
    public interface IXmlFormatElement
    {
        public HashSet<string> GetUncorrectFormat(uint format);
    }     
}
