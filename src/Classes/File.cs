/*
 * Adapts a wrapper-layer file object to the API's IFile contract by forwarding nearly every member
 * to the wrapped WrapperFile and turning returned wrapper objects into API objects through the
 * factory. Most conversions use "as", so a result of an unexpected type becomes null instead of
 * throwing. Contract, concept and scope collection members are built lazily on first read and then
 * cached in fields, while Properties builds a new wrapping member through Registry on every read.
 * Name, Description, date and Body writes go through FileLogger, which receives a lambda that
 * performs the actual assignment along with the old and new values. Contract realization, dynamic
 * properties and formula evaluation are delegated to Registry.PropertyOwnerBehavior.
 */
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Collections;
using Welletec.Polynom.Common.Extensions;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Tools.FormulasWorking;
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Events;
using Welletec.Polynom.Wrapper.Common.Extensions.Events.DataModelEvents.PropertyEvents;
using Welletec.Polynom.Wrapper.Common.Extensions.Events.DataModelEvents.ReportEvents;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties.Extensions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Tickets.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using IFile = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFile;
using IContract = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract;
using IConcept = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept;
using IProperty = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty;
using IPropertyValue = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue;
using IContractRealization = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization;
using IPropertyQualifier = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyQualifier;
using IImagePropertyValue = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IImagePropertyValue;
using IDocument = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDocument;
using IFilesOwner = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFilesOwner;
using IContractPropertySource = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractPropertySource;
using Protection = Welletec.Polynom.Wrapper.FullMdm.Enums.Protection;
using PropertyCollectionOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyCollectionOptions;
using ObjectStorageType = Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType;
using IPropertyOwnerScope = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyOwnerScope;
using WrapperEventArgsHelper = Welletec.Polynom.Wrapper.Common.Extensions.Events.WrapperEventArgsHelper<
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFile,
    Welletec.Polynom.Wrapper.Common.Extensions.Model.IWrapperModelObject>;
using WrapperPropertyValueEventArgsHelper = Welletec.Polynom.Wrapper.Properties.Extensions.Events.DataModelEvents.WrapperPropertyValueEventArgsHelper<
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFile,
    Welletec.Polynom.Wrapper.Common.Extensions.Model.IWrapperModelObject>;
// Именование отражает ключевые сущности напрямую, из соображений простоты понимания
// ReSharper disable InconsistentNaming

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Проектный документ или ссылка на файл в хранилище.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class File : ApiObject, IFile
    {
        /// <summary>
        /// Each collection member is null until its property is first read, then reused, so
        /// repeated reads return the same Collection instance.
        /// </summary>
        private ICollectionWrappingMember<IContract> _realizedContractsMember;
        private ICollectionWrappingMember<IContract> _allContractsMember;
        private ICollectionWrappingMember<IConcept> _inheritedConceptsMember;
        private ICollectionWrappingMember<IConcept> _autoAppointedConceptsMember;
        private ICollectionWrappingMember<IProperty> _propertiesMember;
        private ICollectionWrappingMember<IPropertyOwnerScope> _scopesMember;
        /// <summary>
        /// Converts wrapper objects into API objects and builds the cached collection members.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Проектный документ или ссылка на файл в хранилище.
        /// </summary>
        /// <param name="wrapperFile">Экземпляр обертки.</param>
        /// <param name="factory">Фабрика для получения классов API.</param>
        /// <param name="registry">Реестр для создания объектов.</param>
        /// <param name="subscriptionsManager">Менеджер подписки на события.</param>
        /// <param name="objectIdMapper">Маппер для получения идентификатора объекта.</param>
        public File(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFile wrapperFile, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) :
            base(subscriptionsManager, objectIdMapper, registry)
        {
            // WrapperFile must be set first, because the subscription and the identifier below
            // both read it.
            WrapperFile = wrapperFile;
            _factory = factory;
            // Subscribes MainPropertySubscriber to the wrapped file's events at External priority.
            MainPropertySubscriber.SubscribeTo(WrapperFile, new SubscriptionInfo(SubscriptionPriority.External));
            // nameof(File) yields "File", and the parse is case-sensitive by default. If
            // ObjectType has no member with that name, Identifier is not assigned here. Otherwise
            // it combines that type with the wrapper's ObjectId.
            if (Enum.TryParse<ObjectType>(nameof(File), out var objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperFile.ObjectId);
        }
        /// <inheritdoc />
        public IModelCollection<IContract> RealizedContracts => (_realizedContractsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperFile.RealizedContracts, this, nameof(RealizedContracts))).Collection;
        /// <inheritdoc />
        public IModelCollection<IContract> AllContracts => (_allContractsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperFile.AllContracts, this, nameof(AllContracts))).Collection;
        /// <inheritdoc />
        public IModelCollection<IConcept> InheritedConcepts => (_inheritedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperFile.InheritedConcepts, this, nameof(InheritedConcepts))).Collection;
        /// <inheritdoc />
        public IModelCollection<IConcept> AutoAppointedConcepts => (_autoAppointedConceptsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperFile.AutoAppointedConcepts, this, nameof(AutoAppointedConcepts))).Collection;
        /// <inheritdoc />
        public IModelCollection<IProperty> Properties => Registry.CreateCollectionWrappingMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(WrapperFile.Properties, this, nameof(Properties)).Collection;
        /// <inheritdoc />
        public IModelCollection<IPropertyOwnerScope> Scopes => (_scopesMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, IPropertyOwnerScope>(WrapperFile.Scopes, this, nameof(Scopes))).Collection;
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.Attribute)]
        public int Size => WrapperFile.Size;
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsEmpty => WrapperFile.IsEmpty;
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.Role)]
        public IFilesOwner FilesOwner => _factory.Create(WrapperFile.FilesOwner) as IFilesOwner;
        /// <inheritdoc />
        public Guid Id => WrapperFile.Id;
        /// <inheritdoc />
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner => WrapperFile;
        /// <inheritdoc />
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperFile;
        /// <inheritdoc />
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperFile;
        /// <inheritdoc />
        public IDeleteable WrapperDeleteableApiObject => WrapperFile;
        /// <inheritdoc />
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperFile;
        /// <inheritdoc />
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperFile;
        /// <inheritdoc />
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperFile;
        /// <inheritdoc />
        public override ObjectStorageType WrapperStorageType => WrapperFile.StorageType.ToObjectStorageType();
        /// <inheritdoc />
        public override bool WrapperWriteAccess => WrapperFile.WriteAccess;
        /// <inheritdoc />
        public IModelCollection<IProperty> GetProperties(PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            // The API options enum is mapped to the wrapper's options before the wrapper is
            // queried.
            var innerCollection = WrapperFile.GetProperties(options.FromPropertyCollectionOptions());
            // A new collection is built on every call, unlike the cached members used by the
            // collection properties.
            var result = new ModelCollection<IProperty>(SubscriptionsManager);
            // The direct cast throws InvalidCastException if the factory returns an object that is
            // not an IProperty. The "as" conversions elsewhere would yield null instead.
            result.Assign(innerCollection.Select(item => (IProperty)Registry.Factory.Create(item)));
            return result;
        }
        /// <inheritdoc />
        public IPropertyValue GetPropertyValue(string propDefCode)
        {
            // The code is passed to the wrapper unchanged, and the wrapper's result is converted
            // through the factory.
            var wrapperPropertyValue = WrapperFile.GetPropertyValue(propDefCode);
            return _factory.Create(wrapperPropertyValue) as IPropertyValue;
        }
        /// <inheritdoc />
        public IProperty GetProperty(string propDefCode, IContract contract = null, bool ignoreEvents = false)
        {
            // A null contract is passed on as null; otherwise its WrapperContract is unwrapped, so
            // the wrapper only ever sees wrapper-level objects.
            var wrapperProperty = WrapperFile.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
            return _factory.Create(wrapperProperty) as IProperty;
        }
        /// <inheritdoc />
        public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
        {
            // A null qualifier reaches the wrapper as null through the null-conditional access.
            var wrapperProperty = WrapperFile.GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
            return _factory.Create(wrapperProperty) as IProperty;
        }
        /// <inheritdoc />
        public IContractRealization GetContractRealization(IContract contract)
        {
            // Same unwrapping as GetProperty: a null contract becomes a null wrapper contract, and
            // the realization is converted back through the factory.
            var wrapperContractRealization = WrapperFile.GetContractRealization(contract?.WrapperContract);
            return _factory.Create(wrapperContractRealization) as IContractRealization;
        }
        /// <inheritdoc />
        public bool CanRealizeContract(IContract contract) => WrapperFile.CanRealizeContract(contract?.WrapperContract);
        /// <inheritdoc />
        public bool CanDerealizeContract(IContract contract) => WrapperFile.CanDerealizeContract(contract?.WrapperContract);
        /// <inheritdoc />
        public bool Realizes(IContract contract) => WrapperFile.Realizes(contract?.WrapperContract);
        /// <inheritdoc/>
        public override bool WrapperIsAlive() => (WrapperFile as IAbleToDie)?.IsAlive ?? false;
        /// <inheritdoc/>
        public override void WrapperSignAllDerived()
        {
            // The base part runs first. The wrapper's own SignAllDerived runs only when
            // WrapperFile also implements IModelObject; otherwise only the base part takes effect.
            base.WrapperSignAllDerived();
            (WrapperFile as IModelObject)?.SignAllDerived();
        }
        /// <summary>
        /// Read from Registry on each use instead of being stored, so every setter and Delete use
        /// whatever logger the registry currently exposes.
        /// </summary>
        private FileLogger FileLogger => Registry.EventLoggersSource.FileLogger;
        /// <inheritdoc />
        public Protection GetProtection() => (Protection) WrapperFile.GetProtection();
        /// <summary>
        /// Экземпляр обертки.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFile WrapperFile { get; }

        /// <inheritdoc/>
        public Polynom.Wrapper.FullMdm.Interfaces.IImagePropertyValue TileImage => _factory.Create(WrapperFile.TileImage?.Value) as IImagePropertyValue;

        /// <inheritdoc />
        public string Name
        {
            // The getter reads straight from the wrapper, so the setter compares against the
            // current stored name.
            get => WrapperFile.Name;
            set
            {
                // If Name is already "A" and "A" is assigned, nothing happens: no log entry and no
                // write. Otherwise the logger gets a lambda that writes newValue to the file,
                // together with the wrapper, a resource label, the old value and the new value.
                var oldValue = Name;
                if (oldValue != value)
                    FileLogger.LogPropertyEditing(
                        (file, _, newValue) => file.Name = newValue,
                        WrapperFile,
                        StringResources.Name,
                        oldValue,
                        value);
            }
        }
        /// <inheritdoc />
        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            // Read directly from the wrapper, so the comparison below always uses the stored text.
            get => WrapperFile.Description;
            set
            {
                var oldDescription = Description;
                // Uses the variant without values, but still passes both values. Its lambda
                // ignores the third parameter and writes the captured value. String != compares
                // contents, so assigning identical text skips the log and the write.
                if (oldDescription != value)
                    FileLogger.LogPropertyEditingWithoutValues(
                        (file, _, _) => file.Description = value,
                        WrapperFile,
                        StringResources.Description,
                        oldDescription,
                        value);
            }
        }
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime CreationDate
        {
            // Read directly from the wrapper, as with Name.
            get => WrapperFile.CreationDate;
            set
            {
                var oldValue = CreationDate;
                // DateTime != compares ticks only and ignores Kind. Two values with equal ticks
                // but different Kind therefore count as unchanged and are not written.
                if (oldValue != value)
                    FileLogger.LogPropertyEditing(
                        (file, _, newValue) => file.CreationDate = newValue,
                        WrapperFile,
                        StringResources.CreationDate,
                        oldValue,
                        value);
            }
        }
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime ModificationDate
        {
            // Read directly from the wrapper, so the comparison below sees the stored date.
            get => WrapperFile.ModificationDate;
            set
            {
                var oldValue = ModificationDate;
                // Same equality rule as CreationDate, but the log entry is labelled with the
                // LastModifiedDate resource.
                if (oldValue != value)
                    FileLogger.LogPropertyEditing(
                        (file, _, newValue) => file.ModificationDate = newValue,
                        WrapperFile,
                        StringResources.LastModifiedDate,
                        oldValue,
                        value);
            }
        }
        /// <inheritdoc />
        [MetaMemberType(MemberTypes.Role)]
        public byte[] Body
        {
            // Returns the wrapper's array itself; nothing here copies it.
            get => WrapperFile.Body;
            set
            {
                var oldValue = Body;
                // No equality check here, because != on byte arrays compares references rather
                // than contents. Every assignment is logged and written, even one with identical
                // bytes. The variant without values keeps the raw bytes in the call while logging
                // without them.
                FileLogger.LogPropertyEditingWithoutValues(
                    (file, _, newValue) => file.Body = newValue,
                    WrapperFile,
                    StringResources.FileBody,
                    oldValue,
                    value);
            }
        }
        /// <inheritdoc />
        public IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, PropertyCollectionOptions options = PropertyCollectionOptions.Default) =>
            GetProperties(options);
        /// <inheritdoc />
        public void CreateOwnProperty(IPropertyDefinition propertyDefinition)
        {
            // Builds the definition's default value proxy. The unit is null when the definition
            // has no default measure unit.
            var propertyValueProxy = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
            // The cast to the concrete PropertyDefinition throws InvalidCastException for any
            // other IPropertyDefinition implementation. The out result of AssignPropertyValue is
            // discarded.
            var unit = ((PropertyDefinition) propertyDefinition)
                .DefaultMeasureUnit?.WrapperMeasureUnit;
            ((PropertyDefinition) propertyDefinition).AssignPropertyValue(
                WrapperFile,
                propertyDefinition.WrapperPropertyDefinition, propertyValueProxy,
                unit, out _);
        }
        /// <inheritdoc />
        public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions)
        {
            // Definitions are processed in enumeration order. An exception stops the loop, and
            // properties created before it stay in place, since nothing here rolls them back.
            foreach (var propertyDefinition in propertyDefinitions)
                CreateOwnProperty(propertyDefinition);
        }
        /// <inheritdoc />
        public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition)
        {
            // Needs the concrete PropertyDefinition just as CreateOwnProperty does, and returns
            // that class's boolean result for this wrapped file.
            var serverRealization = ((PropertyDefinition) propertyDefinition);
            return serverRealization.DeleteOwnProperty(WrapperFile);
        }
        /// <inheritdoc />
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, IPropertyValueData data) =>
            definition.AssignPropertyValue(this, contract, data);
        /// <inheritdoc />
        public void Evaluate() => Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner, null);
        /// <inheritdoc />
        public IDocument Document => Registry.Factory.Create(WrapperFile.FilesOwner) as IDocument;
        /// <inheritdoc />
        public void Dispose()
        {
        }
        /// <inheritdoc/>
        public void Delete() => FileLogger.LogDeleting(() => WrapperFile.Delete(), WrapperFile);

        /// <inheritdoc />
        public IContractRealization RealizeContract(IContract contract)
        {
            // Receives the API contract itself, not its WrapperContract; the returned wrapper
            // realization is converted through the factory.
            var wrapperContractRealization = Registry.PropertyOwnerBehavior.RealizeContract(WrapperFile, contract);
            return _factory.Create(wrapperContractRealization) as IContractRealization;
        }
        /// <inheritdoc />
        public bool DerealizeContract(IContract contract) => Registry.PropertyOwnerBehavior.DerealizeContract(WrapperFile, contract);
        /// <inheritdoc />
        public void AddDynamicProperty(IContractPropertySource contractPropertySource)
        {
            // Adds the dynamic property to the wrapped file through the registry's property-owner
            // behaviour; nothing is returned or converted.
            Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperFile, contractPropertySource);
        }
    }
}
