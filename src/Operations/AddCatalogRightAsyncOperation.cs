/*
 * Asynchronous operation that grants a security access subject a right on a catalog structure
 * item. Before the work runs, the base class collects the item's descendant securities, level by
 * level, as the items whose processed events drive progress. The work itself adds the right inside
 * an access-control log call and wraps the resulting structure right as the operation result.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using BpmModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IBaseCatalog = Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog;

    public class AddCatalogRightAsyncOperation : AsyncOperationWithProcessingItems<IStructureRight>
    {
        /// <summary>
        /// Number of levels below the structure item that can be collected: depths 0 to 4.
        /// </summary>
        private const int DepthLimit = 5;

        /// <summary>
        /// Item count past which no further level is started; a level already begun is always added
        /// whole, so the list can end above this.
        /// </summary>
        private const int MaxDepth = 100;

        private readonly IStructureSecurity _structureSecurity;

        private readonly ISecurityAccessSubject _securityAccessSubject;

        public AddCatalogRightAsyncOperation(IStructureSecurity structureSecurity,
                                             ISecurityAccessSubject securityAccessSubject,
                                             ISubscriptionsManager subscriptionsManager,
                                             IObjectIdMapper objectIdMapper,
                                             IFullMdmRegistry registry)
            : base(
                   ObjectType.AddCatalogRightAsyncOperation,
                   subscriptionsManager,
                   objectIdMapper,
                   registry)
        {
            _structureSecurity = structureSecurity;
            _securityAccessSubject = securityAccessSubject;
        }

        /// <summary>
        /// Each pass walks again from the root and adds just the nodes at that pass's depth.
        /// Example: three children with forty children each gives 3 items after depth 0, then 123
        /// after depth 1; 123 exceeds 100, so depth 2 is not started. The item itself is never
        /// added.
        /// </summary>
        protected override IList<IPublisher> GetItemsToProcess()
        {
            List<IPublisher> itemsToProcess = new List<IPublisher>();
            for (int depth = 0; itemsToProcess.Count <= MaxDepth && depth < DepthLimit; depth++)
            {
                RecursiveAddItemsToProcess(_structureSecurity.WrapperStructureSecurity, 0, depth, itemsToProcess);
            }

            return itemsToProcess;
        }

        /// <summary>
        /// Adds only the securities exactly targetDepth levels below the given one (currentDepth 0
        /// is its direct children); branches that end sooner add nothing.
        /// </summary>
        private void RecursiveAddItemsToProcess(
            BpmModel.Catalogization.Security.IStructureSecurity security,
            int currentDepth,
            int targetDepth,
            IList<IPublisher> itemsToProcess)
        {
            foreach (BpmModel.Catalogization.Security.IStructureSecurity item in
                                                   security.StructureItem.ChildrenSecuritableStructureItems.Select(item => item.Security))
            {
                if (targetDepth == currentDepth)
                {
                    itemsToProcess.Add(item);
                }
                else
                {
                    RecursiveAddItemsToProcess(item, currentDepth + 1, targetDepth, itemsToProcess);
                }
            }
        }

        protected override void ExecuteOverride()
        {
            var logger = Registry.EventLoggersSource.AccessControlLogger;

            BpmModel.Catalogization.Security.IStructureRightStorable coreStructureRightStorable = null;
            // The right is added inside the delegate handed to the logger, so
            // coreStructureRightStorable is set only if the logger runs it. The casts throw
            // InvalidCastException unless the structure item is an IBaseCatalog and the subject an
            // IRole.
            logger.LogBaseCatalogRightAdding(() =>
            {
                coreStructureRightStorable = _structureSecurity.WrapperStructureSecurity.AddRight(_securityAccessSubject.WrapperSecurityAccessSubject);
            }, (IBaseCatalog)_structureSecurity.WrapperStructureSecurity.StructureItem, (Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole)_securityAccessSubject.WrapperSecurityAccessSubject);

            // AddRight returns the storable form; the matching right is found through RealRight,
            // and First throws InvalidOperationException if no right matches.
            BpmModel.Catalogization.Security.IStructureRight coreStructureRight =
                _structureSecurity.WrapperStructureSecurity.Rights
                .First(right => Equals(right.RealRight, coreStructureRightStorable));

            Result = Registry.Factory.CreateStructureRight(coreStructureRight);
        }
    }
}
