/*
 * Adapts a wrapper-level approvement stage to the FullMdm API, and every member reads from or
 * writes to the WrapperApprovementStage handed to the constructor. The constructor also subscribes
 * MainPropertySubscriber to that wrapper. When the FullMdm ObjectType enum has an ApprovementStage
 * member, it builds the Identifier from that member and the wrapper's ObjectId. The security
 * element container is turned into an API object through the injected factory on each read and is
 * not cached. Several Wrapper* properties expose the one wrapped instance through different model
 * interfaces, so they all share its state.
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
using Welletec.Polynom.Engine.Api.ModelObjects.Resolvers;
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

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Marked for generation through GenerationOptions. Beyond the wrapper and the factory the
    /// class holds no state of its own, and it adds the approvement stage and container owner
    /// contracts on top of ApiObject.
    /// </summary>
    [FullMdm.Extensions.Manual.GenerationOptions(FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    internal class
    ApprovementStage :
        FullMdm.Extensions.Manual.ApiObject,
        FullMdm.Interfaces.IApprovementStage, 
        FullMdm.Interfaces.IAccountableSecurityElementsContainerOwner
    {
        /// <summary>
        /// Factory that turns wrapper-level objects returned by the wrapped stage into FullMdm API
        /// objects; in this class only Container uses it.
        /// </summary>
        private readonly FullMdm.Interfaces.IFullMdmFactory _factory;

        /// <summary>
        /// The registry, subscriptions manager and id mapper go straight to the ApiObject base. The
        /// wrapper is stored first because the subscription and the identifier steps both read it
        /// through WrapperApprovementStage, which is still null before the assignment.
        /// </summary>
        public
        ApprovementStage(
            Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IApprovementStage wrapperApprovementStage,
            FullMdm.Interfaces.IFullMdmFactory factory,
            FullMdm.Extensions.Manual.IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper
            ) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperApprovementStage = wrapperApprovementStage;
            _factory = factory;
            // Hooks the main property subscriber to the wrapped stage; it has to follow the
            // assignment above, since it reads the property.
            MainPropertySubscriber.SubscribeTo(WrapperApprovementStage);
            // Enum.TryParse matches the ObjectType member names, case-sensitively by default. If
            // no member is named ApprovementStage, the call returns false and this constructor
            // leaves Identifier as the base class left it. On success, the identifier pairs that
            // type with the wrapper's ObjectId.
            if (Enum.TryParse("ApprovementStage", out ObjectType objectType))
                Identifier = new FullMdm.Extensions.ApiObjectIdentifier(objectType, WrapperApprovementStage.ObjectId);
        }

        /// <summary>
        /// Reads and writes the name directly on the wrapped stage, with no change check and no
        /// logging, so assigning the current name still calls the wrapper's setter.
        /// </summary>
        public
        string
        Name
        {
            get
            {
                return
                WrapperApprovementStage.Name;
            }
            set
            {
                WrapperApprovementStage.Name = value;
            }
        }

        public
        FullMdm.Interfaces.IAccountableSecurityElementsContainer
        Container
        {
            get
            {
                // Asks the factory for a new API object on every read. The as cast gives null
                // rather than throwing when the factory's result does not implement
                // IAccountableSecurityElementsContainer.
                return _factory.Create(WrapperAccountableSecurityElementsContainerOwner.Container) as FullMdm.Interfaces.IAccountableSecurityElementsContainer;
            }
        }

        /// <summary>
        /// Tagged as a derived attribute; the value is read from the wrapped stage on each access
        /// and has no setter here.
        /// </summary>
        [FullMdm.Extensions.Manual.MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.DerivedAttribute)]
        public
        bool
        IsReadOnly
        {
            get
            {
                return
                WrapperApprovementStage.IsReadOnly;
            }
        }

        /// <summary>
        /// Wrapped stage, assigned once in the constructor; every other member of this class goes
        /// through it.
        /// </summary>
        public
        Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IApprovementStage
        WrapperApprovementStage
        {
            get;
        }

        /// <summary>
        /// Same instance as WrapperApprovementStage, seen through the container owner interface;
        /// Container reads the wrapper's container from this view.
        /// </summary>
        public
        Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainerOwner
        WrapperAccountableSecurityElementsContainerOwner
        {
            get
            {
                return WrapperApprovementStage;
            }
        }

        public
        Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName
        WrapperAbleToHaveChangeableName
        {
            get
            {
                // Explicit cast of the wrapped stage. It throws InvalidCastException if the
                // runtime object does not implement IAbleToHaveChangeableName, while the implicit
                // conversions in the neighbouring properties are checked at compile time.
                return (Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName)WrapperApprovementStage;
            }
        }

        public
        Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName
        WrapperAbleToHaveName
        {
            get
            {
                // Same explicit cast pattern as above, for the read-only name view.
                return (Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName)WrapperApprovementStage;
            }
        }

        /// <summary>
        /// Exposes the stage through IDeleteable; Delete below calls the wrapper directly and does
        /// not use this view.
        /// </summary>
        public
        Wrapper.Common.Extensions.Model.IDeleteable
        WrapperDeleteableApiObject
        {
            get
            {
                return WrapperApprovementStage;
            }
        }

        /// <summary>
        /// Replaces the base write access flag with the wrapped stage's WriteAccess, read fresh on
        /// each call.
        /// </summary>
        public
        override
        bool
        WrapperWriteAccess
        {
            get
            {
                return
                WrapperApprovementStage.WriteAccess;
            }
        }

        /// <summary>
        /// Deletes by delegating to the wrapped stage; this object keeps its reference to the
        /// wrapper afterwards.
        /// </summary>
        public
        void
        Delete()
        {
            WrapperApprovementStage.Delete();
        }

        public
        override
        void
        WrapperSignAllDerived()
        {
            // The base implementation runs first and the wrapped stage signs its own derived
            // members second. The null-conditional skips the second step when no wrapper is held.
            base.WrapperSignAllDerived();
            WrapperApprovementStage?.SignAllDerived();
        }
    }
}
