/*
 * Abstract FullMdm API base for catalogs; it delegates its members to a wrapped IBaseCatalog set
 * in the constructor. The constructor stores the wrapper and the factory and subscribes
 * MainPropertySubscriber to the wrapper. When ObjectType has a BaseCatalog member, it also builds
 * the Identifier from that member and the wrapper's ObjectId. Reads go straight to the wrapper. A
 * changed name goes through the protected Logger when a derived class has set one, and is
 * otherwise written to the wrapper directly. GetDefaultLocation formats the wrapper's default
 * location with a resolver over the registry's properties model registry.
 */
using System.ComponentModel;
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service.Extensions.Internal.Enumeration;
using Welletec.Polynom.Api.Service.Extensions.Internal.NodeLocation;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Api.Service.Internal.ObjectTree;
using Welletec.Polynom.Common;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Api.ModelObjects.Concrete;
using Welletec.Polynom.Engine.Api.ModelObjects.Concrete.Initializers.ObjectElements.Presentation;
using Welletec.Polynom.Engine.Api.ModelObjects.Concrete.Initializers.ObjectElements.Providers;
using Welletec.Polynom.Engine.Api.ModelObjects.Concrete.Initializers.ObjectElements.References;
using Welletec.Polynom.Engine.Api.ModelObjects.Concrete.Initializers.SystemTypes.AccountableSecurityElementConcrete;
using Welletec.Polynom.Engine.Api.ModelObjects.Concrete.Initializers.SystemTypes.CompositeConcrete;
using Welletec.Polynom.Engine.Api.ModelObjects.Concrete.Initializers.SystemTypes.StorageConcrete;
using Welletec.Polynom.Engine.Api.ModelObjects.Resolvers.ApiPathServiceOptions;
using Welletec.Polynom.Engine.Api.ResourceStorage.Service.Options;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.ObjectModifications.Query.Contract;
using Welletec.Polynom.Engine.Orm;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.BaseClasses.Evaluation;
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Approvement;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Dictionaries.Properties;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.DomainElements.TextProcessing.Text;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.BPPropertyValueSets;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.BusinessProcessProperties;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.DateTimes;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.Files;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.Numeric;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Specification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.DomainElements.TextProcessing.Text;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Geometry;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Glossary;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Glossary.Type;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Reports;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.References;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Routes;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Routes.Connection;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Recycle;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Configurations.FullConfigurations;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Configurations.FullConfigurations.Catalog;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.IeImport;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Security;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Timing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ViewModel.EditNode;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ViewModel.ViewObject.Document;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ViewModel.ViewObject.Security.Access;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ViewModel.ViewObject.Security.Account;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ViewModel.ViewObject.Security.Role;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Security;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Security.Access;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Security.Account;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Security.Role;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation.AccountableSecurityElementStates;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation.BusinessProcessProperties;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation.ConditionedRightsAddresses;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation.ConditionedRightsBlocks;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation.Current;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation.Exceptions.Evaluation;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation.Exceptions.Storage;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Evaluation.Filtered;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.EvaluationExecutor;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.FunctionalAreaStates;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.FunctionalAreaStates.AccountableSecurityElementHookSets;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.FunctionalAreaStates.ArtifactStates;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.FunctionalAreaStates.ExecutionSymbolStates;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.FunctionalAreaStates.HookSets;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.FunctionalAreaStates.HookStates;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.FunctionalAreaStates.Local;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Instances;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Instances.ArtifactInstances;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Instances.ConditionedRightsBlockHistoryElements;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Instances.ConditionedRightsBlockInstances;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Instances.Exceptions.Owner;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Instances.ExecutionSymbolInstances;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Instances.HookInstances;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ConditionedRights.Instances.ItemInstances;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.Other;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.Other.Files;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.Tickets;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.Tickets.MessageType;
using System;
using ObjectType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType;
using StringResources = Welletec.Polynom.Wrapper.FullMdm.Resources.StringResources;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Abstract, so only derived catalog classes are instantiated; they are the ones that can
    /// assign Logger so that name edits are routed through logging.
    /// </summary>
    [FullMdm.Extensions.Manual.GenerationOptions(FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    internal abstract class
    BaseCatalog : FullMdm.Extensions.Manual.ApiObject, FullMdm.Interfaces.IBaseCatalog
    {
        private readonly FullMdm.Interfaces.IFullMdmFactory _factory;
        /// <summary>
        /// Optional edit logger, and nothing in this class assigns it. It stays null unless a
        /// derived class sets it, and while null the Name setter writes to the wrapper without
        /// logging.
        /// </summary>
        protected IBaseCatalogLogger Logger;

        /// <summary>
        /// The wrapper must be assigned before the subscription and identifier lines, because both
        /// read it through WrapperBaseCatalog.
        /// </summary>
        public
        BaseCatalog(
            Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog wrapperBaseCatalog,
            FullMdm.Interfaces.IFullMdmFactory factory,
            FullMdm.Extensions.Manual.IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper
            ) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperBaseCatalog = wrapperBaseCatalog;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperBaseCatalog);
            // TryParse matches the ObjectType member names. If there is no BaseCatalog member it
            // returns false and Identifier is not set here; otherwise the identifier pairs that
            // type with the wrapper's ObjectId.
            if (Enum.TryParse("BaseCatalog", out ObjectType objectType))
                Identifier = new FullMdm.Extensions.ApiObjectIdentifier(objectType, WrapperBaseCatalog.ObjectId);
        }

        /// <summary>
        /// Catalog id taken from the wrapper on each read; there is no setter, so it cannot be
        /// changed through this API.
        /// </summary>
        public
        System.Guid
        Id
        {
            get
            {
                    return
                    WrapperBaseCatalog.Id;
            }
        }

        /// <summary>
        /// Explicit cast of the wrapper to ILocateableApiObject, which throws InvalidCastException
        /// if the runtime wrapper does not implement it; GetDefaultLocation repeats the same cast.
        /// </summary>
        public
        Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject
        WrapperLocateableApiObject
        {
            get
            {
                    return (Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject)WrapperBaseCatalog;
            }
        }

        /// <summary>
        /// Returns the same wrapped instance as an id holder, and the next property returns it as a
        /// name holder. These implicit conversions are checked at compile time.
        /// </summary>
        public
        Wrapper.Common.Extensions.Model.IAbleToHaveId
        WrapperAbleToHaveId
        {
            get
            {
                    return WrapperBaseCatalog;
            }
        }

        public
        Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName
        WrapperAbleToHaveName
        {
            get
            {
                    return WrapperBaseCatalog;
            }
        }

        /// <summary>
        /// Converts the wrapper's storage type into the FullMdm ObjectStorageType enum through
        /// EnumConverter each time it is read.
        /// </summary>
        public
        override
        Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType
        WrapperStorageType
        {
            get
            {
                return
                FullMdm.Extensions.Manual.EnumConverter.ToObjectStorageType(WrapperBaseCatalog.StorageType);
            }
        }

        public
        override
        bool
        WrapperWriteAccess
        {
            get
            {
                return
                WrapperBaseCatalog.WriteAccess;
            }
        }

        /// <summary>
        /// A null wrapper gives false, because null == true is false; otherwise the wrapper's
        /// IsAlive value is returned.
        /// </summary>
        public
        override
        bool
        WrapperIsAlive()
        {
            return
            WrapperBaseCatalog?.IsAlive == true;
        }

        public
        override
        void
        WrapperSignAllDerived()
        {
            // The base class signs its derived members before the wrapper signs its own; the
            // null-conditional skips the wrapper step when it is null.
            base.WrapperSignAllDerived();
            WrapperBaseCatalog?.SignAllDerived();
        }

        public
        Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog
        WrapperBaseCatalog
        {
            get;
        }

        /// <summary>
        /// The getter reads the wrapper directly; the setter acts only when the new text differs
        /// from the current name.
        /// </summary>
        public
        string
        Name
        {
            get
            {
                return
                WrapperBaseCatalog.Name;
            }
            set
            {
                // The current name is read through the getter, both to compare it and to hand it
                // to the logger as the old value. String != compares contents, so assigning "A"
                // over "A" does nothing, while "A" to "B" goes on to the write.
                var oldValue = Name;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // With a logger, this setter does not write the name itself. It passes the
                    // logger a delegate that casts the catalog to IAbleToHaveChangeableName and
                    // assigns the new name, together with the wrapper, the localized Name label
                    // and both values. Without a logger, the name is assigned through the same
                    // cast directly, which throws if the wrapper does not implement that
                    // interface.
                    if (Logger != null)
                    {
                        Logger.LogPropertyEditing(
                            (catalog, _, newValue) => ((Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName)catalog).Name = newValue,
                            WrapperBaseCatalog,
                            StringResources.Name,
                            oldValue,
                            newValue);
                    }
                    else
                    {
                        ((Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName)WrapperBaseCatalog).Name = value;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new CoreObjectInfoResolver from the registry's properties model registry on
        /// every call and hands it to the default location's ToString, whose text is returned. The
        /// cast to ILocateableApiObject throws if the wrapper does not implement it.
        /// </summary>
        public
        string
        GetDefaultLocation()
        {
            return
            ((Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject)WrapperBaseCatalog).LocationableObjectInfo.DefaultLocation.ToString(new Wrapper.Common.Extensions.Model.VirtualTreeView.CoreObjectInfoResolver(Registry.PropertiesModelRegistry));
        }
    }
}
