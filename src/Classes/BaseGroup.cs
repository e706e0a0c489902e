/*
 * Abstract FullMdm API base for catalog groups; it wraps an IBaseGroup set in the constructor and
 * delegates reads and writes to it. Construction stores the wrapper and the factory and subscribes
 * MainPropertySubscriber to the wrapper. When ObjectType has a BaseGroup member, it also sets the
 * Identifier from that member and the wrapper's ObjectId. Unchanged Name and Description values
 * are skipped; changed ones go either through the public Logger or straight to the wrapper.
 * GetPath collects the group, its parent nodes, its catalog and the catalog's reference, then
 * returns that chain reversed. CreateTableAsync and GetDefaultLocation hand their work to the
 * registry.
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
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.DomainElements.TextProcessing.Rtf;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.DomainElements.TextProcessing.Text;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.BPPropertyValueSets;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.BusinessProcessProperties;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.DateTimes;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.Files;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Evaluation.Numeric;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Contexts.Specification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.DomainElements.TextProcessing.Rtf;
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
using System.Collections.Generic;
using System.Linq;
using ObjectType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType;
using StringResources = Welletec.Polynom.Wrapper.FullMdm.Resources.StringResources;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Abstract. WrapperItems returns null here and is virtual, so derived group classes can supply
    /// their own items delegate.
    /// </summary>
    [FullMdm.Extensions.Manual.GenerationOptions(FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    internal abstract class
    BaseGroup : FullMdm.Extensions.Manual.ApiObject, FullMdm.Interfaces.IBaseGroup
    {
        /// <summary>
        /// Factory used by BaseParentGroup to turn the wrapper's parent group into an API object;
        /// GetPath uses Registry.Factory instead.
        /// </summary>
        private readonly FullMdm.Interfaces.IFullMdmFactory _factory;
        /// <summary>
        /// Public field, so code outside the class can attach a logger. While it is null, Name and
        /// Description changes are written to the wrapper without logging.
        /// </summary>
        public IBaseGroupLogger Logger;

        /// <summary>
        /// Assigns the wrapper before the subscription and identifier steps, since both read
        /// WrapperBaseGroup.
        /// </summary>
        public
        BaseGroup(
            Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup wrapperBaseGroup,
            FullMdm.Interfaces.IFullMdmFactory factory,
            FullMdm.Extensions.Manual.IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper
            ) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperBaseGroup = wrapperBaseGroup;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperBaseGroup);
            // If ObjectType has no member named BaseGroup, TryParse returns false and this
            // constructor does not set Identifier. On success, the identifier combines that type
            // with the wrapper's ObjectId.
            if (Enum.TryParse("BaseGroup", out ObjectType objectType))
                Identifier = new FullMdm.Extensions.ApiObjectIdentifier(objectType, WrapperBaseGroup.ObjectId);
        }

        public
        System.Guid
        Id
        {
            get
            {
                    return
                    WrapperBaseGroup.Id;
            }
        }

        /// <summary>
        /// Tagged as a role. Each read asks the factory for an API object for the wrapper's parent
        /// group, and the as cast gives null when the result does not implement IBaseGroup.
        /// </summary>
        [FullMdm.Extensions.Manual.MetaMemberType(FullMdm.Extensions.Manual.MemberTypes.Role)]
        public
        FullMdm.Interfaces.IBaseGroup
        BaseParentGroup
        {
            get
            {
                return _factory.Create(WrapperBaseGroup.BaseParentGroup) as FullMdm.Interfaces.IBaseGroup;
            }
        }

        /// <summary>
        /// Wrapped group, set once in the constructor; the Wrapper* views below all return this
        /// same instance.
        /// </summary>
        public
        Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup
        WrapperBaseGroup
        {
            get;
        }

        /// <summary>
        /// Explicit cast that throws InvalidCastException if the runtime wrapper is not an
        /// ILocateableApiObject; GetDefaultLocation casts the same way.
        /// </summary>
        public
        Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject
        WrapperLocateableApiObject
        {
            get
            {
                    return (Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject)WrapperBaseGroup;
            }
        }

        /// <summary>
        /// This and the following views return the same wrapper under the id, changeable name, name
        /// and description interfaces, so they share its state; these conversions are checked at
        /// compile time.
        /// </summary>
        public
        Wrapper.Common.Extensions.Model.IAbleToHaveId
        WrapperAbleToHaveId
        {
            get
            {
                    return WrapperBaseGroup;
            }
        }

        public
        Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName
        WrapperAbleToHaveChangeableName
        {
            get
            {
                    return WrapperBaseGroup;
            }
        }

        public
        Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName
        WrapperAbleToHaveName
        {
            get
            {
                    return WrapperBaseGroup;
            }
        }

        public
        Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription
        WrapperAbleToHaveDescription
        {
            get
            {
                    return WrapperBaseGroup;
            }
        }

        /// <summary>
        /// Converts the wrapper's storage type to the FullMdm ObjectStorageType through
        /// EnumConverter on each read.
        /// </summary>
        public
        override
        Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType
        WrapperStorageType
        {
            get
            {
                return
                FullMdm.Extensions.Manual.EnumConverter.ToObjectStorageType(WrapperBaseGroup.StorageType);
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
                WrapperBaseGroup.WriteAccess;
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
            WrapperBaseGroup?.IsAlive == true;
        }

        public
        override
        void
        WrapperSignAllDerived()
        {
            // Base derived members are signed first and the wrapper's second; the null-conditional
            // skips the wrapper when it is null.
            base.WrapperSignAllDerived();
            WrapperBaseGroup?.SignAllDerived();
        }

        /// <summary>
        /// The getter reads the wrapper directly; the setter checks for a change and then either
        /// logs or writes.
        /// </summary>
        public
        string
        Name
        {
            get
            {
                return
                WrapperBaseGroup.Name;
            }
            set
            {
                // The old value comes from the getter. Strings are compared by content, so
                // assigning the current text ends the setter with no write and no log entry.
                var oldValue = Name;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // With a logger, the edit is handed over as a delegate that sets Name on the
                    // group it receives, along with the wrapper, the localized Name label, and the
                    // old and new values. The setter does not write the name itself in this
                    // branch.
                    if (Logger != null)
                    {
                        Logger.LogPropertyEditing(
                            (baseGroup, _, newValue) => baseGroup.Name = newValue,
                            WrapperBaseGroup,
                            StringResources.Name,
                            oldValue,
                            newValue);
                    }
                    else
                    {
                        // No logger, so the new name goes straight to the wrapper.
                        WrapperBaseGroup.Name = newValue;
                    }
                }
            }
        }

        /// <summary>
        /// Marked as RTF content for generation; inside this class the text is still stored and
        /// compared as a plain string.
        /// </summary>
        [FullMdm.Extensions.Manual.GenerationOptions(FullMdm.Extensions.Manual.GenerationOptions.IsRtf)]
        public
        string
        Description
        {
            get
            {
                return WrapperBaseGroup.Description;
            }
            set
            {
                // Same change check as Name: identical text leaves the wrapper untouched and logs
                // nothing.
                var oldValue = Description;
                var newValue = value;
                if (oldValue != newValue)
                {
                    if (Logger != null)
                    {
                        // Unlike Name, this uses LogPropertyEditingWithoutValues, yet it is still
                        // passed the old and new text. The delegate assigns Description on the
                        // group it is given.
                        Logger.LogPropertyEditingWithoutValues(
                            (catalogNode, _, newValue) => catalogNode.Description = newValue,
                            WrapperBaseGroup,
                            StringResources.Description,
                            oldValue,
                            newValue);
                    }
                    else
                    {
                        // No logger, so the description is written straight to the wrapper.
                        WrapperBaseGroup.Description = newValue;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the chain from the inside out and reverses it at the end, so callers receive it
        /// from the outermost element down to this group. Each entry is created through
        /// Registry.Factory, and the explicit IApiObject casts throw if the factory returns
        /// something else.
        /// </summary>
        public
        System.Collections.Generic.IReadOnlyList<FullMdm.Interfaces.IApiObject>
        GetPath()
        {
            // The group itself goes in first, so after the reversal it is the last element of the
            // result.
            var result = new List<FullMdm.Interfaces.IApiObject> {(FullMdm.Interfaces.IApiObject) Registry.Factory.Create(WrapperBaseGroup)};
            // Parent nodes follow in the order AllParentNodes yields them; the final reversal
            // flips that order in the result.
            result.AddRange(WrapperBaseGroup.AllParentNodes.Select(g => (FullMdm.Interfaces.IApiObject) Registry.Factory.Create(g)));
            // The catalog is read once and then used both as a path entry and for the type switch
            // below.
            var baseCatalog = WrapperBaseGroup.BaseCatalog;
            result.Add((FullMdm.Interfaces.IApiObject) Registry.Factory.Create(baseCatalog));
            // Only the first matching case runs, so at most one reference is added. A catalog of
            // any other kind adds nothing, and the catalog becomes the first element after
            // reversal. Example: group G with parents P1, P2 in a standard reference catalog C
            // with reference R builds [G, P1, P2, C, R] and returns [R, C, P2, P1, G].
            switch (baseCatalog)
            {
                case Properties.Extensions.Model.StandardReferences.ICatalog catalog:
                    result.Add(Registry.Factory.CreateReference(catalog.Reference));
                    break;
                case Properties.Extensions.Model.Documents.IDocumentCatalog catalog:
                    result.Add(Registry.Factory.CreateReference(catalog.Reference));
                    break;
                case Properties.Extensions.Model.Viewpoints.IViewpointCatalog catalog:
                    result.Add(Registry.Factory.CreateReference(catalog.Reference));
                    break;
            }

            // Reverse works in place on the list, which is then returned as the read-only path.
            result.Reverse();
            return result;
        }

        /// <summary>
        /// Returns null in this class; it is virtual, so a derived group can override it with a
        /// delegate that yields its items.
        /// </summary>
        public
        virtual
        System.Func<Wrapper.Common.Extensions.Model.IModelCollection<Wrapper.Common.Extensions.Model.IModelObject>>
        WrapperItems
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Passes this group to the registry's async operation registry and returns the operation
        /// it creates; nothing is computed here.
        /// </summary>
        public
        FullMdm.Interfaces.IAsyncOperation<FullMdm.Interfaces.ITable>
        CreateTableAsync()
        {
            return
            Registry.AsyncOperationRegistry.CreateTableAsyncOperation(this);
        }

        /// <summary>
        /// Creates a new CoreObjectInfoResolver over the registry's properties model registry on
        /// every call and uses it to format the wrapper's default location. The cast throws if the
        /// wrapper is not an ILocateableApiObject.
        /// </summary>
        public
        string
        GetDefaultLocation()
        {
            return
            ((Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject)WrapperBaseGroup).LocationableObjectInfo.DefaultLocation.ToString(new Wrapper.Common.Extensions.Model.VirtualTreeView.CoreObjectInfoResolver(Registry.PropertiesModelRegistry));
        }
    }
}
