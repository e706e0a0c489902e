/*
 * Evaluates one formula on every owner it applies to, all inside a callback passed to the formula
 * logger together with the wrapped formula. Owners come from two sources: the owners gathered
 * recursively from each of the formula's appointers, and the owner of each of its owner formulas.
 * Both go into one set, so an owner is evaluated only once. Owners are evaluated in order of
 * owning group identifier, as for appointer evaluation, but each with this formula passed. An
 * abort returns from the callback at any stage, and Max is set only once collection has finished.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    using System.Collections.Generic;
    using System.Linq;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Helpers;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Engine.Extensions;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
    using Welletec.Polynom.Common.Subscriptions;
    using IFormula = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormula;
    using IPropertyOwner = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner;
    using IFormulaAppointer = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormulaAppointer;
    using IElement = Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IElement;
    using IDocument = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocument;
    using IViewpoint = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpoint;

    public class EvaluateFormulaAsyncOperation : AsyncOperation<IFormula>
    {
        private readonly IFormula _formula;

        public EvaluateFormulaAsyncOperation(IFormula formula, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(ObjectType.EvaluateFormulaAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            this._formula = formula;
        }

        public override void Execute()
        {
            this.Current = 0;

            this.Registry.EventLoggersSource.FormulaLogger.LogFormulaEvaluationForAllAsync(
                () =>
                {
                    // The set removes owners reached both through an appointer and through an
                    // owner formula.
                    var owners = new HashSet<IPropertyOwner>();

                    foreach (IFormulaAppointer appointer in this._formula.AllAppointers)
                    {
                        // An abort during collection returns before Max is ever set.
                        if (this.Aborted)
                        {
                            return;
                        }

                        // Each appointer adds to the same set; unlike the appointer operation,
                        // this call passes false as the last argument.
                        EvaluateFormulaHelper.RecursiveGetOwners(this.Registry, this, appointer.WrapperFormulaAppointer, owners, false);
                    }

                    foreach (IOwnerFormula ownerFormula in this._formula.WrapperFormula.InOwnerFormulas)
                    {
                        if (this.Aborted)
                        {
                            return;
                        }

                        // Owners that hold the formula directly are added even if no appointer
                        // reached them.
                        owners.Add(ownerFormula.FormulaOwner);
                    }

                    // Max is the number of distinct owners across both sources.
                    this.Max = owners.Count;

                    // Elements, documents and viewpoints sort under their owning group's
                    // identifier and other owners under their own, so each group's owners are
                    // evaluated next to each other.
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
                            // Returning leaves the owners still queued unevaluated, with Current
                            // showing how many were done.
                            return;
                        }

                        IPropertyOwner propertyOwner = queue.Dequeue();

                        // Passing this formula, rather than null, gives the evaluation a specific
                        // formula to work with.
                        this.Registry.PropertyOwnerBehavior.EvaluateFormulas(
                            propertyOwner, this._formula.WrapperFormula, true);

                        this.Current++;
                    }
                },
                this._formula.WrapperFormula);
        }
    }
}
