// The null-annotation attributes are defined by the Configurator and by the data layer alike;
// within the Configurator the bare names mean its own.
global using NotNullAttribute = TallaRen.Vesta.Configurator.Annotations.NotNullAttribute;
global using CanBeNullAttribute = TallaRen.Vesta.Configurator.Annotations.CanBeNullAttribute;
