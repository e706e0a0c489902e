/*
 * An exception type with no parameters whose message is a fixed text read from the ErrorResources
 * resource class.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Resources;

namespace Welletec.Polynom.Api.Service.Internal.EventLog.Exceptions;

public class CannotChangeIsLoggingEnabledException
    : Exception
{
    public CannotChangeIsLoggingEnabledException()
        : base(ErrorResources.LoggingToggleErrorDueToOpenTransactions)
    {
        
    }
}
