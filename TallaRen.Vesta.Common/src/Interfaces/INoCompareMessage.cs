namespace TallaRen.Vesta.Common.Interfaces;

/// <summary>
/// Интерфейс для элемента имеющего специальные поля, которые можно проверить методом элемента
/// </summary>
public interface INoCompareMessage<in T>
{ 
   /// <summary>
   /// Returns a message about special fields compared against the given element.
   /// </summary>
   string GetNoCompareMessage(T element);
}
