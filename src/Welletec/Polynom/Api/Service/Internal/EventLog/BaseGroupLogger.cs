/*
 * Each group operation is declared here as an abstract member taking the change as a delegate plus
 * the group it touches, and value-returning members share the result type of their delegate.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Base of the loggers for groups of element, document and viewpoint catalogs. It holds no
    /// state: each kind of group knows its own catalog, reference and event kinds, so every
    /// member is left to the derived logger.
    /// </summary>
    public abstract class BaseGroupLogger : IBaseGroupLogger
    {
        /// <summary>
        /// The delegate receives the node with both values, in the same shape as the catalog
        /// logger's property editing.
        /// </summary>
        public abstract void LogPropertyEditing<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
            where TCatalogNode : IBaseGroup;

        /// <summary>
        /// Takes the same arguments as LogPropertyEditing, so callers switch between the two
        /// without changing the delegate.
        /// </summary>
        public abstract void LogPropertyEditingWithoutValues<TValue, TCatalogNode>(Action<TCatalogNode, TValue, TValue> propertyEditingAction, TCatalogNode catalogNode, string displayPropertyName, TValue oldValue, TValue newValue)
            where TCatalogNode : IBaseGroup;

        public abstract void LogDeleting(Action deletingAction, IBaseGroup baseGroup);

        /// <summary>
        /// Parent names arrive as plain strings, so the caller resolves them; the delegate gets
        /// only the node.
        /// </summary>
        public abstract void LogMoving<TCatalogNode>(Action<TCatalogNode> action, TCatalogNode catalogNode, string oldParentName, string newParentName)
            where TCatalogNode : IBaseGroup;

        /// <summary>
        /// Creation takes a reference, not a group, since the group exists only once the function
        /// returns.
        /// </summary>
        public abstract TCatalogNode LogCreating<TCatalogNode>(Func<TCatalogNode> creatingFunc, IReference reference)
            where TCatalogNode : IBaseGroup;

        public abstract IBaseGroup LogCopying(Func<IBaseGroup, IBaseGroup> copyingFunc, IBaseGroup baseGroup);

        /// <summary>
        /// Adding returns the new item; removal below returns nothing.
        /// </summary>
        public abstract IMultiCatalogedItem LogMultiClassificationElementAdding(Func<IMultiCatalogedItem> func, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner);

        public abstract void LogMultiClassificationElementRemoving(Action action, IMultiGroup multiGroup, IGroupPropertyOwner groupPropertyOwner);

        public abstract void LogRecursivePropertiesEvaluating(Action action, IBaseGroup baseGroup);
    }
}
