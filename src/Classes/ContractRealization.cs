/*
 * Exposes a contract realization object through the API object layer by forwarding each shown
 * member to the wrapped model object given to the constructor. The constructor stores that object
 * and subscribes to it with last priority. When ObjectType parses from the type name, it also
 * builds the API identifier from the wrapped object's id. Property reads and writes, storage type,
 * write access, liveness and derived signing all go to the wrapped object at call time, so this
 * class keeps no copies of their values.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using ApiObject = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.ApiObject;
using Welletec.Polynom.Common.Subscriptions;
using IContractRealization = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractRealization;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Заготовка обертки интерфейса "<see cref="IContractRealization"/>".
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ContractRealization : ApiObject, Interfaces.IContractRealization
    {
        public ContractRealization(IContractRealization wrapperContractRealization, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperContractRealization = wrapperContractRealization;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperContractRealization, new SubscriptionInfo(SubscriptionPriority.Last));
            // Enum.TryParse returns false rather than throwing when ObjectType has no member of
            // this name, and Identifier is then not assigned in this constructor.
            if (Enum.TryParse("ContractRealization", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperContractRealization.ObjectId);
            }
        }
        
        /// <summary>
        /// Setting writes straight through to the wrapped object; this wrapper holds no value of
        /// its own.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool OwnPropertyValues
        {
            get
            {
                return WrapperContractRealization.OwnPropertyValues;
            }
            set
            {
                WrapperContractRealization.OwnPropertyValues = value;
            }
        }
        
        /// <summary>
        /// Read-only here: it only reports the wrapped object's flag and cannot be set through this
        /// wrapper.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool OwnPropertyValuesEnabled
        {
            get
            {
                return WrapperContractRealization.OwnPropertyValuesEnabled;
            }
        }
        
        #region Base
        public IContractRealization WrapperContractRealization { get; }
        #endregion//Base
        #region IStoreable implementation.
        /// <summary>
        /// Converted with ToObjectStorageType from the wrapped object's storage type on every read,
        /// so it follows any change in the wrapped object.
        /// </summary>
        public override ObjectStorageType WrapperStorageType
        {
            get
            {
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperContractRealization).StorageType.ToObjectStorageType();
            }
        }

        public override bool WrapperWriteAccess
        {
            get
            {
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperContractRealization).WriteAccess;
            }
        }
        #endregion

        #region IAbleToDie implementation.
        /// <summary>
        /// The cast is explicit, so a wrapped object that does not implement IAbleToDie throws; a
        /// null wrapped object gives false through the null-conditional and ?? false.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperContractRealization)?.IsAlive ?? false;
        }
        #endregion//IAbleToDie implementation
        
        #region IModelObject implementation 
        /// <summary>
        /// The base step runs first, then the wrapped object signs its own derived members; a null
        /// wrapped object skips the second step.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperContractRealization)?.SignAllDerived();
        }
        #endregion//IModelObject implementation

        #region Field declarations 
        private readonly IFullMdmFactory _factory;
        #endregion//Field declarations
    }
}
