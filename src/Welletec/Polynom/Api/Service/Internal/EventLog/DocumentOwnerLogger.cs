/*
 * Routes document linking and unlinking to the logger that matches the owner's runtime type.
 * Element owners are tested first and group owners second, so an owner implementing both is logged
 * as an element. Any other owner runs the action directly, with no record and no exception
 * handling.
 */
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;

namespace Welletec.Polynom.Api.Service.Internal.EventLog;

public class DocumentOwnerLogger
{
    private readonly EventLoggersSource _eventLoggersSource;

    public DocumentOwnerLogger(EventLoggersSource eventLoggersSource)
    {
        _eventLoggersSource = eventLoggersSource;
    }

    public void LogDocumentLinking(Action action, IDocumentOwner documentOwner, IDocument document)
    {
        if (documentOwner is IElement element)
        {
            _eventLoggersSource.ElementLogger.LogDocumentLinking(action, element, document);
            return;
        }

        if (documentOwner is IGroup group)
        {
            _eventLoggersSource.GroupLogger.LogDocumentLinking(action, group, document);
            return;
        }

        // The owner is neither an element nor a group, so the action runs without logging and any
        // exception propagates unchanged.
        action();
    }

    public void LogDocumentUnlinking(Action action, IDocumentOwner documentOwner, IDocument document)
    {
        if (documentOwner is IElement element)
        {
            _eventLoggersSource.ElementLogger.LogDocumentUnlinking(action, element, document);
            return;
        }

        if (documentOwner is IGroup group)
        {
            _eventLoggersSource.GroupLogger.LogDocumentUnlinking(action, group, document);
            return;
        }

        // Same fallback as linking: the action runs unlogged and exceptions propagate unchanged.
        action();
    }
}
