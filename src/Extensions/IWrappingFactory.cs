namespace Welletec.Polynom.Wrapper.FullMdm.Extensions;

/// <summary>
/// Turns a source object into its wrapper synchronously. The return type is object, so callers must
/// cast the result.
/// </summary>
public interface IWrappingFactory
{
    /// <summary>
    /// Создает обертку синхронным способом
    /// </summary>
    /// <param name="source">Оригинал</param>
    /// <returns>Обертка</returns>
    public object Create(object source);
}
