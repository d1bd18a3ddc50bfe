/*
 * Implementers return a set of strings from GetUncorrectFormat for the given uint format.
 */
using System.Collections.Generic;

namespace TallaRen.Vesta.Common.BuilderXML.Model.Base
{
    public interface IXmlFormatElement
    {
        HashSet<string> GetUncorrectFormat(uint format);
    }
}
