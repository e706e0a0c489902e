/*
 * Asynchronous operation that grants a role a right on a reference. Progress items are the
 * reference's child catalog securities plus their descendants, collected level by level through
 * ChildrenSecurities. The work adds the right inside a reference-security log call and wraps the
 * returned reference right as the result.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BpmModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model;

    public class AddReferenceRightAsyncOperation : AsyncOperationWithProcessingItems<IReferenceRight>
    {
        /// <summary>
        /// Levels collected below each child catalog security: depths 0 to 3.
        /// </summary>
        private const int DepthLimit = 4;

        /// <summary>
        /// Count past which no further level is started; it is tested against the list including
        /// repeated entries.
        /// </summary>
        private const int MaxDepth = 100;

        private readonly IReferenceSecurity _referenceSecurity;

        private readonly ISecurityAccessSubject _securityAccessSubject;

        public AddReferenceRightAsyncOperation(IReferenceSecurity referenceSecurity,
                                               ISecurityAccessSubject securityAccessSubject,
                                               ISubscriptionsManager subscriptionsManager,
                                               IObjectIdMapper objectIdMapper,
                                               IFullMdmRegistry registry)
            : base(
                   ObjectType.AddReferenceRightAsyncOperation,
                   subscriptionsManager,
                   objectIdMapper,
                   registry)
        {
            _referenceSecurity = referenceSecurity;
            _securityAccessSubject = securityAccessSubject;
        }
        /// <summary>
        /// The child catalog securities are added once up front and again in every pass, so the
        /// count grows faster than the distinct item count; the base's Distinct leaves one copy of
        /// each. Example: two children with ten children each gives 2 items, then 24 after depth 0.
        /// </summary>
        protected override IList<IPublisher> GetItemsToProcess()
        {
            List<IPublisher> itemsToProcess = new List<IPublisher>();
            int depth = 0;
            foreach (BpmModel.Catalogization.Security.IStructureSecurity security in _referenceSecurity.WrapperReferenceSecurity.ChildrenCatalogSecurities)
            {
                itemsToProcess.Add(security);
            }

            // A level already begun is added whole, so the list can exceed MaxDepth.
            for (; itemsToProcess.Count <= MaxDepth && depth < DepthLimit; depth++)
            {
                foreach (BpmModel.Catalogization.Security.IStructureSecurity security in _referenceSecurity.WrapperReferenceSecurity.ChildrenCatalogSecurities)
                {
                    itemsToProcess.Add(security);
                    RecursiveAddItemsToProcess(security, 0, depth, itemsToProcess);
                }
            }

            return itemsToProcess;
        }

        /// <summary>
        /// Adds only the securities exactly targetDepth levels below the given one through
        /// ChildrenSecurities; currentDepth 0 is its direct children.
        /// </summary>
        private void RecursiveAddItemsToProcess(
            BpmModel.Catalogization.Security.IStructureSecurity security,
            int currentDepth,
            int targetDepth,
            IList<IPublisher> itemsToProcess)
        {
            foreach (BpmModel.Catalogization.Security.IStructureSecurity item in security.ChildrenSecurities)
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
            var logger = Registry.EventLoggersSource.ReferenceSecurityLogger;

            var wrapperRole = (Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole)_securityAccessSubject.WrapperSecurityAccessSubject;

            BpmModel.Catalogization.Security.IReferenceRight coreReferenceRight = null;

            // AddRight runs inside the delegate given to the logger, so coreReferenceRight stays
            // null unless the logger runs it. The cast of the subject throws InvalidCastException
            // unless it is an IRole.
            logger.LogReferenceAdminAdding(() =>
            {
                coreReferenceRight = _referenceSecurity.WrapperReferenceSecurity.AddRight(wrapperRole);
            }, _referenceSecurity.Reference.WrapperReference, wrapperRole);

            // Unlike the catalog case, AddRight here already returns the right, so no lookup is
            // needed.
            Result = Registry.Factory.CreateReferenceRight(coreReferenceRight);
        }
    }
}
