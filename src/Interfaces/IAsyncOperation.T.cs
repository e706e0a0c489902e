/*
 * Typed operation whose Result is a class implementing IApiObject.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    public interface IAsyncOperation<out T> : IAsyncOperation where T : class, IApiObject
    {
        T Result { get; }
    }
}
