namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд копирования и вставки настроек
/// </summary>
public interface ICopyPasteSettingsElement
{
    /// <summary>
    /// Paste of settings depends on an earlier copy.
    /// </summary>
    void OnCopySettingsElementCommandExecuted();
    bool CanCopySettingsElementViewCommandExecute();
    void OnPasteSettingsElementCommandExecuted();
    bool CanPasteSettingsElementCommandExecute();
}

/// <summary>
/// Интерфейс для команд копирования и вставки настроек
/// </summary>
public interface ICopyPasteSettingsElement<T> : ICopyPasteSettingsElement
{
    /// <summary>
    /// Holds the copied source. Null means nothing has been copied, so paste of settings cannot
    /// run.
    /// </summary>
    public T? CopyElement { get; set; }
}
