/*
 * Contract for accepting async operations one at a time through AddOperation.
 */
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm;

public interface IOperationManager
{
    void AddOperation(IAsyncOperation asyncOperation);
}
