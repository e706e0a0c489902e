/*
 * Presents a stored data patch to the API layer. It reads the name, description, dates, product
 * version, applied flag and id from the wrapped model object and forwards Apply to it. The
 * constructor keeps the wrapped object, subscribes to it with last priority and sets the
 * identifier when ObjectType parses from the type name. Several members reach the wrapped object
 * through interface casts, and the WrapperAbleTo properties return that same object typed as each
 * capability interface. Only Description can be written; every other property here is read-only.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using ApiObject = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.ApiObject;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using IDataPatch = Welletec.Polynom.Wrapper.Storage.Extensions.Model.IDataPatch;
using IAbleToHaveName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName;
using IAbleToHaveChangeableName = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName;
using IAbleToHaveDescription = Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription;
using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Заготовка обертки интерфейса "<see cref="IDataPatch"/>".
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class DataPatch : ApiObject, Interfaces.IDataPatch
    {
        public DataPatch(IDataPatch wrapperDataPatch, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperDataPatch = wrapperDataPatch;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperDataPatch, new SubscriptionInfo(SubscriptionPriority.Last));
            // TryParse does not throw; if ObjectType lacks this name, the identifier is not
            // assigned in this constructor.
            if (Enum.TryParse("DataPatch", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperDataPatch.ObjectId);
            }
        }
        
        #region Base
        /// <summary>
        /// Read through the changeable-name interface, yet this wrapper exposes no setter, so
        /// renaming cannot be done through this class.
        /// </summary>
        public string Name
        {
            get
            {
                return ((IAbleToHaveChangeableName)WrapperDataPatch).Name;
            }
        }
        
        /// <summary>
        /// Get and set both go through the IAbleToHaveDescription cast, so the wrapped object holds
        /// the only copy of the text.
        /// </summary>
        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get
            {
                return ((IAbleToHaveDescription)WrapperDataPatch).Description;
            }
            set
            {
                ((IAbleToHaveDescription)WrapperDataPatch).Description = value;
            }
        }
        
        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime DateOfCreation
        {
            get
            {
                return WrapperDataPatch.DateOfCreation;
            }
        }
        
        /// <summary>
        /// Read from the wrapped patch on each access with no caching, so any change in the wrapped
        /// object shows on the next read.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime DateOfApplied
        {
            get
            {
                return WrapperDataPatch.DateOfApplied;
            }
        }
        
        [MetaMemberType(MemberTypes.Attribute)]
        public string ProductVersion
        {
            get
            {
                return WrapperDataPatch.ProductVersion;
            }
        }
        
        /// <summary>
        /// Reports the wrapped patch's own applied state; Apply on this wrapper does not set it
        /// itself.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public bool Applied
        {
            get
            {
                return WrapperDataPatch.Applied;
            }
        }
        
        /// <summary>
        /// Fetched via the IAbleToHaveId cast; an explicit cast throws if the wrapped object lacks
        /// that interface.
        /// </summary>
        public Guid Id
        {
            get
            {
                return ((IAbleToHaveId)WrapperDataPatch).Id;
            }
        }
        
        public IDataPatch WrapperDataPatch { get; }
        /// <summary>
        /// Returns the same wrapped object typed as IAbleToHaveName; the two properties below do
        /// the same for description and id, so all three refer to one instance.
        /// </summary>
        public IAbleToHaveName WrapperAbleToHaveName
        {
            get
            {
                return WrapperDataPatch;
            }
        }
        
        public IAbleToHaveDescription WrapperAbleToHaveDescription
        {
            get
            {
                return WrapperDataPatch;
            }
        }
        
        public IAbleToHaveId WrapperAbleToHaveId
        {
            get
            {
                return WrapperDataPatch;
            }
        }
        #endregion//Base
        #region IStoreable implementation.
        /// <summary>
        /// Converted with ToObjectStorageType from the wrapped patch's storage type on every read.
        /// </summary>
        public override ObjectStorageType WrapperStorageType
        {
            get
            {
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperDataPatch).StorageType.ToObjectStorageType();
            }
        }

        public override bool WrapperWriteAccess
        {
            get
            {
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperDataPatch).WriteAccess;
            }
        }
        #endregion
      

        /// <summary>
        /// Применить дата-патч.
        /// </summary>
        public void Apply()
        {
            // Forwards directly: an exception from the wrapped patch reaches the caller unchanged,
            // and no state in this wrapper changes.
            WrapperDataPatch.Apply();
        }

        #region IAbleToDie implementation.
        /// <summary>
        /// The explicit cast throws if IAbleToDie is not implemented; a null wrapped patch yields
        /// false.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperDataPatch)?.IsAlive ?? false;
        }
        #endregion//IAbleToDie implementation
        
        #region IModelObject implementation 
        /// <summary>
        /// The base step runs before the wrapped patch signs its derived members; a null wrapped
        /// patch skips that second step.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperDataPatch)?.SignAllDerived();
        }
        #endregion//IModelObject implementation

        #region Field declarations 
        private readonly IFullMdmFactory _factory;
        #endregion//Field declarations
    }
}
