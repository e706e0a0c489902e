/*
 * Recalculates every access right, for administrators only, and gives the base class a list of
 * security publishers to process. GetItemsToProcess builds that list by iterative deepening. Each
 * pass walks the standard references' security tree from the top and appends only the nodes at one
 * target depth, so shallower levels come first and each level is added in its own pass.
 * ExecuteOverride checks the current user, then recalculates definitions security, then each
 * reference's whole hierarchy.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Definitions.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Frameworks;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Models;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Properties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model;
using System;
using System.Linq;
using System.Collections.Generic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ConceptGroups;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.FullMdm.Operations.Exceptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    public class RecalculateAllRightsAsyncOperation : AsyncOperationWithProcessingItems<Interfaces.IStructureRight>
    {
        /// <summary>
        /// Passes use target depths 0 through 4, so nodes more than four levels below a reference
        /// are never listed.
        /// </summary>
        private const int DepthLimit = 5;
        /// <summary>
        /// Caps the size of the list, not a depth: the loop starts no new pass once the list holds
        /// more than 100 items.
        /// </summary>
        private const int MaxDepth = 100;

        public RecalculateAllRightsAsyncOperation(ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper,
            IFullMdmRegistry registry)
            : base(Enums.ObjectType.RecalculateAllRightsAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
        }

        protected override IList<IPublisher> GetItemsToProcess()
        {
            var itemsToProcess = new List<IPublisher>();
            int targetDepth = 0;

            // The count is checked only before a pass, so one pass can push the list well past
            // 100. For example, 3 references with 2 child catalogs each give 3 items after pass 0
            // and 9 after pass 1.
            while (itemsToProcess.Count <= MaxDepth && targetDepth < DepthLimit)
            {
                RecursiveAddItemsToProcess(currentDepth: 0, targetDepth, itemsToProcess);
                targetDepth++;
            }

            return itemsToProcess;
        }

        /// <summary>
        /// Entry of the walk: the standard references' securities sit at depth 0, and a reference
        /// above the target depth is handed, with depth 1, to the overload that matches its
        /// security type.
        /// </summary>
        private void RecursiveAddItemsToProcess(int currentDepth, int targetDepth, IList<IPublisher> itemsToProcess)
        {
            foreach (var referenceSecurity in Registry.PropertiesModelRegistry.StandardReferencesPackageRegistry.AllStandardReferencesCollection.Select(reference => reference.Security))
            {
                if (targetDepth == currentDepth)
                {
                    itemsToProcess.Add(referenceSecurity);
                    continue;
                }

                RecursiveAddItemsToProcess(referenceSecurity, 
                    currentDepth + 1, 
                    targetDepth, 
                    itemsToProcess);
            }
        }

        /// <summary>
        /// Visits a reference security's child catalog securities, which lie one level below the
        /// reference; at the target depth they are appended, otherwise the walk descends into each
        /// of them.
        /// </summary>
        private void RecursiveAddItemsToProcess(Properties.Extensions.Model.Catalogization.Security.IReferenceSecurity security, int currentDepth, int targetDepth, IList<IPublisher> itemsToProcess)
        {
            foreach (var childSecurity in security.ChildrenCatalogSecurities)
            {
                if (targetDepth == currentDepth)
                {
                    itemsToProcess.Add(childSecurity);
                    continue;
                }

                RecursiveAddItemsToProcess(childSecurity, 
                    currentDepth + 1, 
                    targetDepth, 
                    itemsToProcess);
            }
        }

        /// <summary>
        /// Same step for structure securities, whose children are the securities of the structure
        /// item's securable child items; a leaf adds nothing.
        /// </summary>
        private void RecursiveAddItemsToProcess(Properties.Extensions.Model.Catalogization.Security.IStructureSecurity security, int currentDepth, int targetDepth, IList<IPublisher> itemsToProcess)
        {
            foreach (var childSecurity in security.StructureItem.ChildrenSecuritableStructureItems.Select(item => item.Security))
            {
                if (targetDepth == currentDepth)
                {
                    itemsToProcess.Add(childSecurity);
                    continue;
                }

                RecursiveAddItemsToProcess(childSecurity, 
                    currentDepth + 1, 
                    targetDepth, 
                    itemsToProcess);
            }
        }

        protected override void ExecuteOverride()
        {
            // Rights are recalculated only for an administrator; anyone else gets an exception
            // before anything is changed.
            if (!Registry.PropertiesModelRegistry.SecurityModelRegistry.SecurityManager.CurrentUser.IsAdministrator)
            {
                throw new Exception(ErrorResources.NsiAdminRightsRequired);
            }
            
            Registry.PropertiesModelRegistry.DefinitionsSecurity.RecalculateAllRights();

            // Each standard reference's security then recalculates its whole hierarchy, starting
            // from the same reference securities that GetItemsToProcess walks from.
            foreach (var referenceSecurity in Registry.PropertiesModelRegistry.StandardReferencesPackageRegistry.AllStandardReferencesCollection.Select(reference => reference.Security))
            {
                referenceSecurity.RecalculateAllRightsWholeHierarchy();
            }
        }
    }
}
