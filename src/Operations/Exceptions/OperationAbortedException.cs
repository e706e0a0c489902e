/*
 * Parameterless exception that SetIsUniquePropertyAsyncOperation catches and ignores in Execute.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations.Exceptions;

public class OperationAbortedException : Exception
{
    public OperationAbortedException()
    {
    }
}
