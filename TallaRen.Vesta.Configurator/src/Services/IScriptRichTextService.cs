/*
 * Contract with a single Load method that takes a Script entity.
 */
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.Services
{
    public interface IScriptRichTextService
    {
        void Load(Script script);
    }
}
