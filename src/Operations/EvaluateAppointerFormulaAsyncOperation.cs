/*
 * Evaluates formulas on every property owner reached from a formula appointer. The owners are
 * first collected recursively into a set, so each is evaluated once, and Max is set to their
 * count. They are then queued in order of their owning group's identifier; elements, documents and
 * viewpoints take their OwnerGroup's identifier, and any other owner uses its own. Each owner is
 * evaluated with no specific formula. When the appointer is a BaseGroup with a logger and its
 * wrapper is an IBaseGroup, the whole loop runs inside that logger's recursive evaluation call;
 * otherwise the same loop runs directly. An abort throws OperationAbortedException, which the
 * catch at the end swallows, so the operation simply stops.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    using System.Collections.Generic;
    using System.Linq;
    using Welletec.Polynom.Wrapper.FullMdm.Classes;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Helpers;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.FullMdm.Operations.Exceptions;
    using Welletec.Polynom.Engine.Extensions;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Api.Service.Internal.EventLog;
    using IBaseGroup = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup;
    using IPropertyOwner = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner;
    using IElement = Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IElement;
    using IDocument = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocument;
    using IViewpoint = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpoint;

    public class EvaluateAppointerFormulaAsyncOperation : AsyncOperation<IFormulaAppointer>
    {
        private readonly IFormulaAppointer _formulaAppointer;

        public EvaluateAppointerFormulaAsyncOperation(IFormulaAppointer formulaAppointer, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(ObjectType.EvaluateAppointerFormulaAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            this._formulaAppointer = formulaAppointer;
        }

        public override void Execute()
        {
            this.Current = 0;

            // A set is used so that an owner reached through several paths is counted and
            // evaluated only once.
            var owners = new HashSet<IPropertyOwner>();
            // The logger is null unless the appointer is a BaseGroup with a logger; a null logger
            // selects the unlogged branch.
            IBaseGroupLogger logger = this.GetLogger();

            EvaluateFormulaHelper.RecursiveGetOwners(this.Registry, this, this._formulaAppointer.WrapperFormulaAppointer, owners, true);

            // Max is set only after collection, so it is the number of distinct owners.
            this.Max = owners.Count;

            try
            {
                // Both checks are needed: the logger call takes the wrapper cast to IBaseGroup,
                // and having a logger alone does not guarantee that cast succeeds.
                if (logger != null && this._formulaAppointer.WrapperFormulaAppointer is IBaseGroup)
                {
                    logger.LogRecursivePropertiesEvaluating(
                        () =>
                        {
                            // Ordering by group identifier keeps owners of one group next to each
                            // other. For example, two elements and a document from the same group
                            // sort together under that group's identifier, while an owner of any
                            // other kind sorts by its own identifier.
                            var queue = new Queue<IPropertyOwner>(owners.OrderBy(t =>
                            {
                                var element = t as IElement;
                                if (element != null)
                                {
                                    return element.OwnerGroup.Identifier;
                                }

                                var document = t as IDocument;
                                if (document != null)
                                {
                                    return document.OwnerGroup.Identifier;
                                }

                                var viewpoint = t as IViewpoint;
                                if (viewpoint != null)
                                {
                                    return viewpoint.OwnerGroup.Identifier;
                                }

                                return t.Identifier;
                            }));
                            while (queue.Any())
                            {
                                if (this.Aborted)
                                {
                                    // Throwing rather than returning lets the stop pass out of the
                                    // callback and reach the catch below, through the logger call.
                                    throw new OperationAbortedException();
                                }

                                IPropertyOwner propertyOwner = queue.Dequeue();

                                // No specific formula is passed here, while the single-formula
                                // operation passes its own formula.
                                this.Registry.PropertyOwnerBehavior.EvaluateFormulas(propertyOwner, null, true);

                                this.Current++;
                            }
                        },
                        (IBaseGroup)this._formulaAppointer.WrapperFormulaAppointer);
                }
                else
                {
                    // This ordering and loop match the logged branch exactly; a change to one
                    // should be made to the other as well.
                    var queue1 = new Queue<IPropertyOwner>(owners.OrderBy(t =>
                    {
                        var element = t as IElement;
                        if (element != null)
                        {
                            return element.OwnerGroup.Identifier;
                        }

                        var document = t as IDocument;
                        if (document != null)
                        {
                            return document.OwnerGroup.Identifier;
                        }

                        var viewpoint = t as IViewpoint;
                        if (viewpoint != null)
                        {
                            return viewpoint.OwnerGroup.Identifier;
                        }

                        return t.Identifier;
                    }));
                    while (queue1.Any())
                    {
                        if (this.Aborted)
                        {
                            // The abort is handled here the same way as in the logged branch: the
                            // exception is caught below and nothing is rethrown.
                            throw new OperationAbortedException();
                        }

                        IPropertyOwner formulaAppointerOwner = queue1.Dequeue();

                        this.Registry.PropertyOwnerBehavior.EvaluateFormulas(formulaAppointerOwner, null, true);

                        this.Current++;
                    }
                }
            }
            catch (OperationAbortedException)
            {
            }
        }

        /// <summary>
        /// The null-conditional returns null both when the appointer is not a BaseGroup and when
        /// its Logger is null.
        /// </summary>
        private IBaseGroupLogger GetLogger()
        {
            return (this._formulaAppointer as BaseGroup)?.Logger;
        }
    }
}
