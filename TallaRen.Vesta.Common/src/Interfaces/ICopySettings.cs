namespace TallaRen.Vesta.Common.Interfaces;

/// <summary>
/// Интерфейс для копирования настроек элемента
/// </summary>
public interface ICopySettings<in T>
{ 
    /// <summary>
    /// Copies settings from the given element into this one. The parameter is contravariant through
    /// in T.
    /// </summary>
    void CopySetting(T element);
}
