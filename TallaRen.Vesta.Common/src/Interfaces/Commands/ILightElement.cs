namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд подсветки элемента
/// </summary>
public interface ILightElement
{
    /// <summary>
    /// Lights the related elements when the Can method allows it.
    /// </summary>
    bool CanLightElementViewCommandExecute();
    void OnLightElementCommandExecuted();
}
