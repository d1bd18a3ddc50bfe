using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

/// <summary>
/// Describes a key. Access holds the packed bit settings listed below, kept as a string.
/// </summary>
public sealed class XmlKey
{
    public int Id { get; set; }
    
    public EKeyType Type { get; set; }

    /// <summary>
    /// Пример : 182
    /// 0.0               true   1 Если 1, то сброс (кроме кнопки концевик или Локальная зона её можно сбросить Концевиком или Реакция по таблице контроллера)
    /// 0.1               true   1 Если 1,то Выход запрос пароля
    /// 0.2               true   1 Если 1, то дубликат
    /// 0.3               true   1 Концевик
    /// 0.4               false  1 Если 1, то сброс при тревоге
    /// 0.5               false  0 
    /// 0.6               true   0 Если 0, то входная цепь открывается только на время нажатия, если 1, то после включения должна быть снята командой запрос пароля или туманом 
    /// 0.7               true   0 0:Концевик,1:Режим Стоп Пуск Пожаротушения
    /// </summary>
    public string Access { get; set; }

    /// <summary>
    /// Action and Elements are plain data here, and no checks run on them in this model.
    /// </summary>
    public string Action { get; set; }

    public string[] Elements { get; set; }
}
