// CreateElements imports the Configurator's Helpers namespace, whose files are all WPF.
namespace TallaRen.Vesta.Configurator.Helpers { }
