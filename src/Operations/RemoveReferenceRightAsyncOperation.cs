/*
 * Removes one access subject's right from a reference's security and records it through the
 * reference security logger. GetItemsToProcess first lists the reference's direct child catalog
 * securities. It then adds the first concept, link definition, property definition and measure
 * entity found in the registries. Deepening passes then add the catalogs' descendant securities.
 * The reference security and subject are set at construction and used by both methods.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using IRole = Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole;

namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    public class RemoveReferenceRightAsyncOperation : AsyncOperationWithProcessingItems<Interfaces.IReferenceRight>
    {
        private const int DepthLimit = 5;
        private const int MaxDepth = 100;
        private readonly Interfaces.IReferenceSecurity _referenceSecurity;
        private readonly ISecurityAccessSubject _securityAccessSubject;

        public RemoveReferenceRightAsyncOperation(Interfaces.IReferenceSecurity referenceSecurity, ISecurityAccessSubject securityAccessSubject, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper, IFullMdmRegistry registry)
            : base(Enums.ObjectType.RemoveReferenceRightAsyncOperation, subscriptionsManager, objectIdMapper, registry)
        {
            _referenceSecurity = referenceSecurity;
            _securityAccessSubject = securityAccessSubject;
        }

        protected override IList<IPublisher> GetItemsToProcess()
        {
            var itemsToProcess = new List<IPublisher>();

            int targetDepth = 0;

            foreach (var catalog in _referenceSecurity.WrapperReferenceSecurity.ChildrenCatalogSecurities)
            {
                itemsToProcess.Add(catalog);
            }

            var propertiesModelRegistry = Registry.PropertiesModelRegistry;

            // Only the first item of each registry is listed, and it is skipped when that registry
            // is empty, so this part adds between zero and four items.
            var concept = propertiesModelRegistry.ConceptsPackageRegistry.AllConcepts.FirstOrDefault();

            if (concept != null)
            {
                itemsToProcess.Add(concept);
            }

            var link = propertiesModelRegistry.LinksPackageRegistry.AllLinkDefinitions.FirstOrDefault();
            if (link != null)
            {
                itemsToProcess.Add(link);
            }

            var propertyDefinition = propertiesModelRegistry.PropertyDefinitionsPackageRegistry.AllPropertyDefinitions.FirstOrDefault();
            if (propertyDefinition != null)
            {
                itemsToProcess.Add(propertyDefinition);
            }

            var measureEntity = propertiesModelRegistry.MeasurementsModelRegistry.AllMeasureEntities.FirstOrDefault();
            if (measureEntity != null)
            {
                itemsToProcess.Add(measureEntity);
            }

            // Pass k appends the child catalogs and then the securities k+1 levels below each of
            // them. Passes run for k from 0 to 4 and stop early once the list holds more than 100
            // items, a count checked only before each pass.
            while (itemsToProcess.Count <= MaxDepth && targetDepth < DepthLimit)
            {
                foreach (var catalog in _referenceSecurity.WrapperReferenceSecurity.ChildrenCatalogSecurities)
                {
                    itemsToProcess.Add(catalog);
                    RecursiveAddItemsToProcess(catalog, 0, targetDepth, itemsToProcess);
                }

                targetDepth++;
            }

            return itemsToProcess;
        }

        /// <summary>
        /// Walks a structure security's ChildrenSecurities, appending those at the target depth and
        /// recursing into the rest with the depth raised by one. For example, with targetDepth 1 a
        /// catalog's children are passed over and their children are appended.
        /// </summary>
        private void RecursiveAddItemsToProcess(Properties.Extensions.Model.Catalogization.Security.IStructureSecurity security, int currentDepth, int targetDepth, IList<IPublisher> itemsToProcess)
        {
            foreach (var childSecurity in security.ChildrenSecurities)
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
            // The right removal runs as a delegate handed to the logger, together with the
            // reference and the subject cast to IRole; that cast throws before any logging if the
            // subject is not a role.
            Registry.EventLoggersSource.ReferenceSecurityLogger.LogReferenceAdminRemoving(() => { _referenceSecurity.WrapperReferenceSecurity.RemoveRight(_securityAccessSubject.WrapperSecurityAccessSubject); }, _referenceSecurity.Reference.WrapperReference, (IRole)_securityAccessSubject.WrapperSecurityAccessSubject);
        }
    }
}
