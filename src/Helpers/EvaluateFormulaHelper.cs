/*
 * Collects the property owners that formulas of a formula appointer apply to, walking its
 * sub-appointers first and then its own owners. Owners are taken chunk by chunk: for each chunk
 * the role data of its owners is fetched per classifier type, and only then are their realized
 * contracts and concepts tested against the formula target contracts. Results go into a
 * caller-supplied set shared by every level of the recursion, so duplicates across levels are
 * absorbed. An abort leaves the set partly filled.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Helpers
{
    using Welletec.Polynom.Engine.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
    using System.Collections.Generic;
    using System.Linq;
    using DbCommon = Welletec.Polynom.Engine.Common;
    using DbModel = Welletec.Polynom.Engine.Runtimemodel.Interfaces;
    using IFormulaAppointer = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaAppointer;
    using IPropertyOwner = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner;

    public static class EvaluateFormulaHelper
    {
        /// <summary>
        /// Depth-first: every sub-appointer is handled before this appointer's own owners, so an
        /// abort at any level returns with only what earlier levels added; includeDirectOwners
        /// applies unchanged at every level.
        /// </summary>
        public static void RecursiveGetOwners(IFullMdmRegistry registry,
                                              IAsyncOperation asyncOperation,
                                              IFormulaAppointer formulaAppointer,
                                              ISet<IPropertyOwner> owners,
                                              bool includeDirectOwners)
        {
            foreach (IFormulaAppointer subFormulaAppointer in formulaAppointer.SubFormulaAppointers)
            {
                if (asyncOperation.Aborted)
                    return;
                
                RecursiveGetOwners(registry, asyncOperation, subFormulaAppointer, owners, includeDirectOwners);
            }

            var appointedFormulas = formulaAppointer.AllAppointedFormulas;

            // Set of contracts the appointed formulas target; an owner matches when any realized
            // contract or auto-appointed concept is in it.
            var formulaConcepts = new HashSet<Common.Extensions.Model.IModelObject>
                                      (appointedFormulas.Select(t => t.FormulaTargetQualifier.Contract).Distinct());

            var appointedOwners = formulaAppointer.GetFormulaAppointedOwners();
            // Abort is checked once per chunk, so a chunk already started is finished before the
            // next check.
            foreach (var owenersChunk in appointedOwners.SplitSequence(100))
            {
                if (asyncOperation.Aborted)
                    return;

                // The cast throws InvalidCastException for an owner that is not IIdentificable;
                // grouping by TypeId lets one classifier lookup and two role fetches serve every
                // owner of that type in the chunk.
                foreach (var item in owenersChunk.GroupBy(t => ((
                    DbCommon.Interfaces.IIdentificable)t).TypeId))
                {
                    // A TypeId with no classifier is skipped: its owners get no fetch here but are
                    // still tested by the filter below.
                    if (registry.CoreObjectManager.ModelManager.TryGetClassifier(item.Key, out DbModel.IRunTimeClassifier classifier))
                    {
                        DbModel.IRunTimeRole role = (DbModel.IRunTimeRole)classifier["ContractRealizationData"];
                        // The two fetches run before the filter reads RealizedContracts and
                        // OwnerFormulaData for the same owners.
                        registry.PropertiesModelRegistry.FetchRoleObjects(item, role, DbCommon.Identificable.CoreObjectLoadType.FetchedWithDependenciesGovernProperty); 
                        role = (DbModel.IRunTimeRole)classifier["OwnerFormulaData"];
                        registry.PropertiesModelRegistry.FetchRoleObjects(item, role, DbCommon.Identificable.CoreObjectLoadType.FetchedWithDependenciesGovernProperty);

                        asyncOperation.OnSwitch();
                    }
                }

                var ownersList = owenersChunk.Where(ownerObject =>
                        ownerObject.RealizedContracts.Any(t => formulaConcepts.Contains(t)) ||
                        ownerObject.AutoAppointedConcepts.Any(t => formulaConcepts.Contains(t)))
                        .ToList();

                // An owner with formula data of its own may also have matched above and be listed
                // twice; the set keeps one copy.
                if (includeDirectOwners)
                {
                    ownersList.AddRange(owenersChunk.Where(t => t.OwnerFormulaData.Any()));
                }

                foreach (IPropertyOwner owner in ownersList)
                {
                    owners.Add(owner);
                }
            }
        }
    }
}
