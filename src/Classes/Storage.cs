/*
 * Adapts a storage object to the API model and joins it with storage-wide settings held by the
 * registry. Version, creation date, id and the auto-create flag come from the wrapped storage. The
 * library name, duplicate-name flags and recalculation flag read and write the registry's
 * StorageOptions, while connection details come from the object space's StorageInfo. Property
 * events reaching this object are watched so that a change of the options' ProductModelLibrary is
 * re-announced as a change of ComponentLibrary. Data patches are created through the storage model
 * registry and wrapped by the registry's factory.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using WrapperFullMdm = Welletec.Polynom.Wrapper.FullMdm;
using WrapperCommon = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using WrapperStorage = Welletec.Polynom.Wrapper.Storage.Extensions.Model;
using EngineCommon = Welletec.Polynom.Engine.Common.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Extensions;
    using Extensions.Manual;
    using FullMdm.Interfaces;
    using Helpers;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Storage : ApiObject, WrapperFullMdm.Interfaces.IStorage
    {
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Holds the wrapping member behind AllDataPatches; it stays null until that property is
        /// first read.
        /// </summary>
        private ICollectionWrappingMember<WrapperFullMdm.Interfaces.IDataPatch> _allDataPatchesMember;

        public Storage(WrapperStorage.IStorage wrapperStorage, 
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperStorage = wrapperStorage;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperStorage, new SubscriptionInfo(SubscriptionPriority.Normal));

            if (Enum.TryParse<WrapperFullMdm.Enums.ObjectType>(nameof(Storage), out var thisType))
            {
                Identifier = new ApiObjectIdentifier(thisType, WrapperStorage.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string Version => WrapperStorage.Version;

        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime DateOfCreation => WrapperStorage.DateOfCreation;
        [MetaMemberType(MemberTypes.Attribute)]
        public WrapperFullMdm.Enums.CanDoEnum DoAutoCreatePart
        {
            get => WrapperStorage.DoAutoCreatePart.ToCanDoEnum();
            set => WrapperStorage.DoAutoCreatePart = value.FromCanDoEnum();
        }
        /// <summary>
        /// The ??= operator builds the collection member only while the field is still null. Later
        /// reads return the cached member's Collection without calling the factory again.
        /// </summary>
        public WrapperCommon.IModelCollection<WrapperFullMdm.Interfaces.IDataPatch> AllDataPatches =>
            (_allDataPatchesMember ??= _factory.CreateCollectionMember<WrapperStorage.IDataPatch, WrapperFullMdm.Interfaces.IDataPatch>(WrapperStorage.AllDataPatches, this, nameof(AllDataPatches))).Collection;

        public Guid Id => WrapperStorage.Id;
        public WrapperStorage.IStorage WrapperStorage { get; }
        public WrapperCommon.IAbleToHaveId WrapperAbleToHaveId => WrapperStorage;

        public override WrapperFullMdm.Enums.ObjectStorageType WrapperStorageType => WrapperStorage.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperStorage.WriteAccess;

        public override bool WrapperIsAlive() => WrapperStorage?.IsAlive ?? false;

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperStorage?.SignAllDerived();
        }

        protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
        {
            // Base processing runs before the property check, so events this override reacts to
            // still receive the base handling.
            base.OnEventProcessingOverride(publisher, @event);

            if (@event is WrapperCommon.Events.PropertyEvent propertyEvent)
            {
                var propertyName = propertyEvent.PropertyName;

                if (!string.IsNullOrEmpty(propertyName))
                {
                    // nameof yields only the last identifier, "ProductModelLibrary", so any
                    // property event carrying exactly that name (ordinal comparison) raises a
                    // ComponentLibrary change, whichever publisher sent it. Null or empty names
                    // are filtered out just above.
                    if (propertyName.Equals(nameof(Registry.StorageModelRegistry.StorageOptions.ProductModelLibrary)))
                    {
                        OnPropertyChanged(nameof(ComponentLibrary));
                    }
                }
            }
        }

        public string ComponentLibrary
        {
            get => Registry.StorageModelRegistry.StorageOptions.ProductModelLibrary;
            set
            {
                var oldValue = ComponentLibrary;
                var newValue = value;

                // String inequality compares by value. Assigning "Lib" over an existing "Lib"
                // skips the logger entirely, while any different value goes through it.
                if (oldValue != newValue)
                {
                    // The change is not written here. Instead, a lambda that sets
                    // ProductModelLibrary is passed to the storage logger, together with the
                    // options object and the old and new values.
                    Registry.EventLoggersSource.StorageLogger.LogBkChanged((options, newValue) =>
                    {
                        options.ProductModelLibrary = newValue;
                    }, Registry.StorageModelRegistry.StorageOptions, oldValue, newValue);
                }
            }
        }

        public bool RecalculateDoubleAfterMeasureUnitChanged
        {
            get => Registry.StorageModelRegistry.StorageOptions.DoRecalculateDoubleAfterMeasureUnitChanged;
            // Unlike ComponentLibrary, this flag is written directly to the options, with no
            // logger call and no equality check.
            set => Registry.StorageModelRegistry.StorageOptions.DoRecalculateDoubleAfterMeasureUnitChanged = value;
        }

        /// <summary>
        /// These connection details are read-only and come from the object space's StorageInfo, not
        /// from the wrapped storage.
        /// </summary>
        public string Server => Registry.ObjectSpace.StorageInfo.DataSource;

        public int Port => Registry.ObjectSpace.StorageInfo.Port; 
        public string Database => Registry.ObjectSpace.StorageInfo.InitialCatalog; 
        public string DbmsType => Registry.ObjectSpace.StorageInfo.ProviderType; 

        /// <summary>
        /// The registry's factory is called on every read; this class keeps no cached table.
        /// </summary>
        public WrapperFullMdm.Interfaces.ISimilarCharactersTable SimilarCharactersTable =>
            Registry.Factory.CreateSimilarCharactersTable(Registry.StorageModelRegistry.SimilarCharactersTable);
        public WrapperFullMdm.Enums.CanDoEnum AllowDuplicateNames
        {
            get => Registry.StorageModelRegistry.StorageOptions.CanCreateClassificationItemDuplicate.ToCanDoEnum();
            set => Registry.StorageModelRegistry.StorageOptions.CanCreateClassificationItemDuplicate = value.FromCanDoEnum();
        }
        public WrapperFullMdm.Enums.CanDoEnum AllowPropertyDefinitionDuplicateNames
        {
            get => Registry.StorageModelRegistry.StorageOptions.CanCreatePropertyDefinitionDuplicate.ToCanDoEnum();
            set => Registry.StorageModelRegistry.StorageOptions.CanCreatePropertyDefinitionDuplicate = value.FromCanDoEnum();
        }
        public bool IsPropertyDefinitionWithNameExists(string name) =>
            Registry.PropertiesModelRegistry.IsPropertyDefinitionWithNameExists(name);

        public WrapperFullMdm.Interfaces.IDataPatch CreateDataPatch(string name, string description, Guid? id = null)
        {
            // When id.HasId() holds, the patch is created under id.Value; otherwise the registry's
            // parameterless overload is used.
            var wrapperObject = id.HasId()
                ? Registry.StorageModelRegistry.CreateDataPatch(id.Value)
                : Registry.StorageModelRegistry.CreateDataPatch();
            // Name and description are set on the newly created wrapped patch before it is wrapped
            // for the API.
            wrapperObject.Name = name;
            wrapperObject.Description = description;

            return Registry.Factory.CreateDataPatch(wrapperObject);
        }
        /// <summary>
        /// Returns the operation object created by the async-operation registry; this method does
        /// not wait on it.
        /// </summary>
        public WrapperFullMdm.Interfaces.IAsyncOperation RecalculateAllRightsAsync() =>
            Registry.AsyncOperationRegistry.CreateRecalculateAllRightsAsyncOperation();
    }
}
