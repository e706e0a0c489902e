/*
 * Wraps the model's transaction manager behind a lock and identifier checks for API callers. Open
 * must run first: it takes the transaction logger and subscribes to the model manager's
 * before-last-commit event, and StartTransaction, CommitTransaction and RollbackTransaction use
 * that logger. Commit, pre-commit and rollback each first verify that the caller's identifier maps
 * to the currently active transaction. The commit handler stamps automatic change and creation
 * properties on elements, documents, groups and viewpoints, assigns pending serial numbers and
 * cleans unused property values. Dispose clears the model manager and removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Engine.Core.Entity.ObjectSpace;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using ModelTransactionManager =  Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions.TransactionManager;
using Transaction = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions.Transaction;
using BeforeLastCommitEventArgs =  Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions.BeforeLastCommitEventArgs;
using ITransaction = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITransaction;
using IPropertyOwner = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner;
using IModelObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject;
using ObjectState = Welletec.Polynom.Engine.Common.Interfaces.ObjectState;
using Documents = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using StandardReferences = Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Viewpoints = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using BaseProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties;
using IConcept = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept;
using IPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition;
using IContractPropertySource = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractPropertySource;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    public class TransactionManager : IDisposable
    {
        private readonly FullMdmRegistry _fullMdmRegistry;
        /// <summary>
        /// Guards the transaction operations. C# locks are reentrant, so CommitTransaction and the
        /// others can call CheckActiveTransaction while already holding this lock.
        /// </summary>
        private readonly object _syncObj = new();
        private bool _disposed;
        /// <summary>
        /// Null until Open runs.
        /// </summary>
        private TransactionLogger _transactionLogger;

        public TransactionManager(FullMdmRegistry fullMdmRegistry)
        {
            _fullMdmRegistry = fullMdmRegistry;
        }

        /// <summary>
        /// Not cached: each read goes back through the registry's object space and yields null when
        /// that object space is null.
        /// </summary>
        public ModelTransactionManager Manager
        {
            get
            {
                return _fullMdmRegistry.ObjectSpace?.EnsureWrappersData(_fullMdmRegistry.PropertiesModelRegistry).TransactionManager;
            }
        }

        public void Open()
        {
            lock (_syncObj)
            {
                _transactionLogger = _fullMdmRegistry.EventLoggersSource.TransactionLogger;
                // Each call to Open adds another subscription, so the handler runs once per Open
                // call on every last commit.
                Manager.BeforeLastCommit += OnBeforeCommitLastTransaction;
            }
        }

        public Transaction StartTransaction()
        {
            lock (_syncObj)
            {
                // The transaction is started before logging, so a start that throws writes no
                // beginning entry.
                Transaction transaction = Manager.StartTransaction();
                _transactionLogger.LogTransactionBeginning();
                return transaction;
            }
        }

        /// <summary>
        /// Throws WrappersException when no transaction is active, or when the active transaction's
        /// mapped API identifier differs from transactionId. The second message includes both
        /// identifiers.
        /// </summary>
        private void CheckActiveTransaction(ApiObjectIdentifier transactionId)
        {
            lock (_syncObj)
            {
                Transaction activeTransaction = Manager.GetActiveTransaction();
                if (activeTransaction == null)
                {
                    throw new WrappersException(ErrorResources.NoActiveTransaction);
                }

                if (_fullMdmRegistry.ObjectIdMapper.GetFullMdmApiObjectIdentifier(activeTransaction).Equals(transactionId) == false)
                {
                    throw new WrappersException(string.Format(ErrorResources.NoActiveTransactionWithParam, _fullMdmRegistry.ObjectIdMapper.GetFullMdmApiObjectIdentifier(activeTransaction), transactionId));
                }
            }
        }

        public ITransaction ActiveTransaction
        {
            get
            {
                lock (_syncObj)
                {
                    // Null when no transaction is active (the factory wraps only a real transaction).
                    return Manager.GetActiveTransaction() is { } activeTransaction ? _fullMdmRegistry.Factory.CreateTransaction(activeTransaction) : null;
                }
            }
        }

        public void CommitTransaction(ApiObjectIdentifier transactionId)
        {
            lock (_syncObj)
            {
                CheckActiveTransaction(transactionId);
                // The commit is passed to the logger as a delegate and runs from within the
                // logging call.
                _transactionLogger.LogTransactionCommiting(() => Manager.CommitTransaction());
            }
        }

        public void PreCommitTransaction(ApiObjectIdentifier transactionId)
        {
            lock (_syncObj)
            {
                CheckActiveTransaction(transactionId);
                // Same identifier check as commit, but no log entry is written.
                Manager.PreCommitTransaction();
            }
        }

        private static string GetUserInfo(Security.Extensions.Model.IUser currentUser)
        {
            // A null user gives a null display name, which is still wrapped and assigned as the
            // editor or creator value.
            return currentUser?.DisplayName;
        }

        /// <summary>
        /// Runs when the model manager raises BeforeLastCommit, for each object reported as
        /// automatically modified. It does not take _syncObj itself.
        /// </summary>
        private void OnBeforeCommitLastTransaction(object sender, BeforeLastCommitEventArgs eventArgs)
        {
            IPropertiesModelRegistry registry = _fullMdmRegistry.PropertiesModelRegistry;
            // Both values are built once per commit, so every object stamped here gets the same
            // local timestamp and the same user text.
            var now = new DateTimePropertyValueProxy(DateTime.Now, true, registry.CommonModelRegistry);
            var currentUserInfo = new StringPropertyValueProxy(GetUserInfo(registry.SecurityModelRegistry.SecurityManager.CurrentUser), registry.CommonModelRegistry);
            foreach (IPropertyOwner autoModifiedObject in eventArgs.AutoModifiedObjectSet.OfType<IPropertyOwner>())
            {
                // Objects that are no longer alive are skipped.
                if (!autoModifiedObject.IsAlive)
                {
                    continue;
                }

                IConceptsPackageRegistry conceptsPackageRegistry = registry.ConceptsPackageRegistry;
                IConcept concept;
                // The runtime type picks the concept whose property sources are resolved below.
                // Any other owner kind gets no stamping.
                switch (autoModifiedObject)
                {
                    case StandardReferences.IElement:
                        concept = conceptsPackageRegistry.ElementConcept;
                        break;
                    case Documents.IDocument:
                        concept = conceptsPackageRegistry.DocumentConcept;
                        break;
                    case StandardReferences.IGroup:
                        concept = conceptsPackageRegistry.GroupConcept;
                        break;
                    case Viewpoints.IViewpoint:
                        concept = conceptsPackageRegistry.ViewpointConcept;
                        break;
                    default:
                        continue;
                }

                var props = new List<IPropertyDefinition>();
                // In importer mode only the last-change date is stamped. Outside it, a newly
                // created element gets four properties: last-change date, editor, creator and
                // creation date. A new group gets three, since groups never receive an editor.
                bool isImporter = Manager.IsImporter;
                IPropertyDefinitionsPackageRegistry propertyDefinitionsRegistry = registry.PropertyDefinitionsPackageRegistry;
                props.Add(propertyDefinitionsRegistry.DateOfLastChangePropDef);
                if (concept != conceptsPackageRegistry.GroupConcept && !isImporter)
                {
                    props.Add(propertyDefinitionsRegistry.Editor);
                }

                if (autoModifiedObject.ObjectState == ObjectState.Created && !isImporter)
                {
                    props.AddRange(new IPropertyDefinition[] {propertyDefinitionsRegistry.Creator, propertyDefinitionsRegistry.DateOfCreationPropDef});
                }

                // Properties set manually in this transaction are recorded per object. A missing
                // entry means none were set, so an empty set is used and every listed property is
                // stamped.
                if (!eventArgs.ManualModifiedObjectSet.TryGetValue(autoModifiedObject, out HashSet<IModelObject> manualPropDefs))
                {
                    manualPropDefs = new HashSet<IModelObject>();
                }

                // Each definition not set manually is resolved to the first contract property
                // source the ownership registry detects for the concept. Definitions without one
                // are dropped, and the rest get a conceptual property marked auto and intrinsic.
                foreach (var autoProp in props.Where(propDef => manualPropDefs.Contains(propDef) == false)
                    .Select(propDef => registry.OwnershipPackageRegistry.DetectPropertyQualifiers(concept, propDef).OfType<IContractPropertySource>().FirstOrDefault())
                    .Where(contractPropertySource => contractPropertySource != null)
                    .Select(contractPropertySource => registry.OwnershipPackageRegistry.ModelObjectsFactory.CreateConceptualProperty(autoModifiedObject, contractPropertySource,
                        OwnerPropertyOptions.IsAuto | OwnerPropertyOptions.IsIntrinsic)))
                {
                    // Date-time definitions receive the shared timestamp, and every other
                    // definition receives the user's display name.
                    autoProp.Assign(autoProp.Definition is BaseProperties.DateTimeProperties.IDateTimePropertyDefinition ? now : currentUserInfo);
                }
            }

            // AutoSerialNumberOwners and AutoSerialNumberFlags are read as parallel lists by the
            // same index, so the flags list must be at least as long as the owners list.
            for (int i = 0; i < eventArgs.AutoSerialNumberOwners.Count; i++)
            {
                var serialNumberOwner = eventArgs.AutoSerialNumberOwners[i];
                var flags = eventArgs.AutoSerialNumberFlags[i];
                // Owners that are not alive, or whose serial numbers were set manually, keep their
                // current values.
                if (serialNumberOwner.IsAlive && eventArgs.ManualSerialNumberOwners.Contains(serialNumberOwner) == false)
                {
                    serialNumberOwner.SetSerialNumbers(flags);
                }
            }

            // Runs once per commit, after all automatic properties and serial numbers have been
            // assigned.
            registry.CleanUnusedPropValues();
        }

        public void RollbackTransaction(ApiObjectIdentifier transactionId)
        {
            lock (_syncObj)
            {
                CheckActiveTransaction(transactionId);
                // The rollback runs before it is logged, so a rollback that throws writes no
                // entry.
                Manager.RollbackTransaction();
                _transactionLogger.LogTransactionRollingBack();
            }
        }

        public void Dispose()
        {
            // The flag is set before taking the lock, so later calls return at once.
            if (_disposed)
                return;
            _disposed = true;
            lock (_syncObj)
            {
                // Read once into a local, because each Manager access goes back through the object
                // space and can be null.
                ModelTransactionManager manager = Manager;
                if (manager != null)
                {
                    manager.Clear();
                    // Removing the handler stops this instance from stamping properties on later
                    // commits.
                    manager.BeforeLastCommit -= OnBeforeCommitLastTransaction;
                }
            }

            GC.SuppressFinalize(this);
        }
    }
}
