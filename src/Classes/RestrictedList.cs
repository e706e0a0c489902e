/*
 * Presents a restricted list from the properties wrapper layer as an API object. Reads go straight
 * to the wrapped IWrapperRestrictedList, and the same wrapper is also handed out under the naming,
 * description, code and delete interfaces. Each property setter skips unchanged values and
 * otherwise hands the write to the restricted-list event logger as a lambda, together with a label
 * and the old and new values; deletion goes through the same logger. The role-item and owner
 * collections are built through the factory on first read and cached, while Statistic is
 * recomputed on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Security;
using Welletec.Polynom.Wrapper.Common.Extensions.Statistic;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.Statistic;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Accounts;
using IStatisticItem = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStatisticItem;
using IRestrictedList = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRestrictedList;
using IGroupPropertyOwner = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IGroupPropertyOwner;
using IAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using IAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;
using ICodeableApiObject = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject;
using IWrapperRestrictedList = Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedList;
using IWrapperGroupPropertyOwner = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IGroupPropertyOwner;
using IWrapperRestrictedListRoleItem = Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListRoleItem;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal sealed class RestrictedList : ApiObject, IRestrictedList
    {
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Null until the first read of the matching collection property, which creates and caches
        /// it.
        /// </summary>
        private ICollectionWrappingMember<IRestrictedListRole> _restrictedListRoleItemsMember;
        private ICollectionWrappingMember<IGroupPropertyOwner> _ownersMember;
    
        public RestrictedList(IWrapperRestrictedList wrapperRestrictedList, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperRestrictedList = wrapperRestrictedList;
            _factory = factory;
         
            MainPropertySubscriber.SubscribeTo(WrapperRestrictedList, new SubscriptionInfo());
    
            // If ObjectType has no member with this name, Identifier is left unassigned here.
            if (Enum.TryParse("RestrictedList", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperRestrictedList.ObjectId);
            }
        }
    
        public IModelCollection<IRestrictedListRole> RestrictedListRoleItems => (_restrictedListRoleItemsMember ??= _factory.CreateCollectionMember<IWrapperRestrictedListRoleItem, IRestrictedListRole>(WrapperRestrictedList.RestrictedListRoleItems, this, nameof(RestrictedListRoleItems))).Collection;
    
        public IModelCollection<IGroupPropertyOwner> Owners => (_ownersMember ??= _factory.CreateCollectionMember<IWrapperGroupPropertyOwner, IGroupPropertyOwner>(WrapperRestrictedList.Owners, this, nameof(Owners))).Collection;
    
        public IWrapperRestrictedList WrapperRestrictedList { get; }
    
        /// <summary>
        /// These adapter properties return the one wrapper instance under each interface it
        /// implements, so no separate objects are created.
        /// </summary>
        public IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperRestrictedList;
    
        public IAbleToHaveName WrapperAbleToHaveName => WrapperRestrictedList;
    
        public IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperRestrictedList;
    
        public ICodeableApiObject WrapperCodeableApiObject => WrapperRestrictedList;
        
        public IDeleteable WrapperDeleteableApiObject => WrapperRestrictedList;
    
        public override ObjectStorageType WrapperStorageType => WrapperRestrictedList.StorageType.ToObjectStorageType();
    
        public override bool WrapperWriteAccess => WrapperRestrictedList.WriteAccess;
        
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public void AddOwner(IGroupPropertyOwner owner)
        {
            // The API owner is unwrapped to its wrapper object before the call; a null owner is
            // forwarded to the wrapper as null.
            WrapperRestrictedList.AddOwner(owner?.WrapperGroupPropertyOwner);
        }
        
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public void RemoveOwner(IGroupPropertyOwner owner)
        {
            WrapperRestrictedList.RemoveOwner(owner?.WrapperGroupPropertyOwner);
        }
    
        public override bool WrapperIsAlive() => WrapperRestrictedList?.IsAlive ?? false;
    
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperRestrictedList?.SignAllDerived();
        }
        
        /// <summary>
        /// Looked up from the registry on each access rather than cached.
        /// </summary>
        private RestrictedListLogger RestrictedListLogger => Registry.EventLoggersSource.RestrictedListLogger;
    
        public string Name
        {
            get
            {
                return WrapperRestrictedList.Name;
            }
            set
            {
                var oldValue = Name;
                var newValue = value;
                // Setting the current value again returns here, so no log entry is made and the
                // wrapper is not written. The string comparison is ordinal and case-sensitive:
                // changing "Abc" to "abc" counts as an edit.
                if (oldValue == newValue) return;
                
                // The lambda writes its own third argument, the value the logger supplies, onto
                // the restricted list it receives, not the captured local; StringResources.Name is
                // the label recorded with the old and new values.
                RestrictedListLogger.LogPropertyEditing<string>((restrictedList, _, newValue) => restrictedList.Name = newValue, WrapperRestrictedList, StringResources.Name, oldValue, newValue);
            }
        }
        
        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get
            {
                return WrapperRestrictedList.Description;
            }
            set
            {
                var oldValue = Description;
                var newValue = value;
                if (oldValue == newValue) return;
                
                // Uses the logger's WithoutValues variant, unlike Name and Code, while still
                // passing both values to it.
                RestrictedListLogger.LogPropertyEditingWithoutValues<string>((restrictedList, _, newValue) => restrictedList.Description = newValue, WrapperRestrictedList, StringResources.Description, oldValue, newValue);
            }
        }
    
        public string Code
        {
            get
            {
                return WrapperRestrictedList.Code;
            }
            set
            {
                var oldValue = Code;
                var newValue = value;
                if (oldValue == newValue) return;
                
                RestrictedListLogger.LogPropertyEditing<string>((restrictedList, _, newValue) => restrictedList.Code = newValue, WrapperRestrictedList, StringResources.Code, oldValue, newValue);
            }
        }
        
        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsMandatory
        {
            get
            {
                return WrapperRestrictedList.IsMandatory;
            }
            set
            {
                var oldValue = IsMandatory;
                var newValue = value;
                // For a bool this means only a switch from true to false or false to true reaches
                // the logger.
                if (oldValue == newValue) return;
                
                RestrictedListLogger.LogPropertyEditing<bool>((restrictedList, _, newValue) => restrictedList.IsMandatory = newValue, WrapperRestrictedList, StringResources.IsMandatory, oldValue, newValue);
            }
        }
    
        /// <summary>
        /// Each read asks the wrapper for statistics with all options and builds a new list; every
        /// item becomes an API object through the registry factory with a direct cast, which throws
        /// InvalidCastException if the factory returns a non-null object that is not an
        /// IStatisticItem.
        /// </summary>
        public IReadOnlyList<IStatisticItem> Statistic { get => WrapperRestrictedList.GetStatistic(Registry.PropertiesModelRegistry, StatisticOptions.All, Registry.PropertiesModelRegistry.CommonModelRegistry.ObjectIdGenerator).Select(item => (IStatisticItem)Registry.Factory.Create(item)).ToList(); }
        
        public void Delete()
        {
            // The wrapper's Delete is passed as a delegate, so the deletion is performed by the
            // logger rather than called directly here.
            RestrictedListLogger.LogDeleting(WrapperRestrictedList.Delete, WrapperRestrictedList);
        }
    }
}
