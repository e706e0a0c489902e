/*
 * Removes one access subject's right from a catalog's structure security and records the removal
 * through the access control logger. GetItemsToProcess lists the catalog's descendant securities
 * by iterative deepening, one depth per pass, starting below the catalog, which is itself not
 * listed. The security and subject given to the constructor are used by both methods and are not
 * reassigned after construction.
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
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ConceptGroups;
using IRole = Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole;
using IBaseCatalog = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    public class RemoveCatalogRightAsyncOperation : AsyncOperationWithProcessingItems<Interfaces.IStructureRight>
    {
        private readonly Interfaces.IStructureSecurity _structureSecurity;
        private readonly ISecurityAccessSubject _securityAccessSubject;
        /// <summary>
        /// Target depths run from 0 through 4, that is, from direct children down to items five
        /// levels below the catalog.
        /// </summary>
        private const int DepthLimit = 5;
        /// <summary>
        /// Upper bound on the list's count, checked only between passes.
        /// </summary>
        private const int MaxDepth = 100;

        public RemoveCatalogRightAsyncOperation(Interfaces.IStructureSecurity structureSecurity, ISecurityAccessSubject securityAccessSubject, ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(Enums.ObjectType.RemoveCatalogRightAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            _structureSecurity = structureSecurity;
            _securityAccessSubject = securityAccessSubject;
        }

        protected override IList<IPublisher> GetItemsToProcess()
        {
            var itemsToProcess = new List<IPublisher>();

            int targetDepth = 0;
            // Pass k appends only the items k+1 levels below the catalog. For example, a catalog
            // with 2 children that each have 3 children gets 2 items in pass 0 and 6 in pass 1, 8
            // in all.
            while (itemsToProcess.Count <= MaxDepth && targetDepth < DepthLimit)
            {
                RecursiveAddItemsToProcess(_structureSecurity.WrapperStructureSecurity, 0, targetDepth, itemsToProcess);
                targetDepth++;
            }

            return itemsToProcess;
        }

        /// <summary>
        /// Appends the securities of the structure item's securable children when currentDepth
        /// equals targetDepth, and otherwise recurses into each with the depth raised by one.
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
            // The removal is handed over as a delegate, so the logger decides when it runs. The
            // structure item and subject are cast to IBaseCatalog and IRole while the arguments
            // are evaluated, so a failed cast throws before the logger is called and no right is
            // removed.
            Registry.EventLoggersSource.AccessControlLogger.LogBaseCatalogRightRemoving(() => { _structureSecurity.WrapperStructureSecurity.RemoveRight(_securityAccessSubject.WrapperSecurityAccessSubject); }, (IBaseCatalog)_structureSecurity.WrapperStructureSecurity.StructureItem, (IRole)_securityAccessSubject.WrapperSecurityAccessSubject);
        }
    }
}
