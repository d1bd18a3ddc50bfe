namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

/// <summary>
/// Доступ кнопок для управления и сброса 16 зон в 64 областях для бюджетной панели (пример)
/// </summary>
public sealed class XmlButton
{
    /// <summary>
    /// 0:Сброс 1:Запрос пароля 2:Дубликат 3:Концевик 4: Сброс пожара
    /// 5 : нет 6 : Таблица 7 : нет 8 : нет 9 : Сирена 10 : нет 11 : нет 12..15 : Зоны 1..4
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// Список областей при пустом списке кнопка включена во всех областях
    /// </summary>
    public List<string> Enable { get; set; }

    /// <summary>
    /// Action is stored as text, and this model never interprets it.
    /// </summary>
    public string Action { get; set; }

    /// <summary>
    /// Используется только при 10 значном коде
    /// </summary>
    public string[] Elements { get; set; }
}
