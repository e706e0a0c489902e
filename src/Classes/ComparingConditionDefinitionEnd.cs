/*
 * Wraps one end of a model comparing condition definition and exposes it through the API
 * interface. The owning definition and the link definition end are resolved through the factory on
 * each read. Property qualifiers are exposed through a collection member that is created on first
 * access and kept in a private field. Can-add, add and remove convert the API qualifier to its
 * model counterpart and pass null on when the argument is null. Add and remove return whatever the
 * logger returns for the callback they give it.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
// ReSharper disable InconsistentNaming
using WrapperComparingConditionDefinitionEnd = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinitionEnd;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ComparingConditionDefinitionEnd : ApiObject, IComparingConditionDefinitionEnd
    {
        /// <summary>
        /// Used both for role objects and for creating the property qualifier collection member.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        #region Конструктор

        public ComparingConditionDefinitionEnd(
            WrapperComparingConditionDefinitionEnd wrapperComparingConditionDefinitionEnd,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper) :
             base(subscriptionsManager, objectIdMapper, registry)
        {
            // Assigned first because the subscription and the identifier both read it.
            WrapperComparingConditionDefinitionEnd = wrapperComparingConditionDefinitionEnd;
            _factory = factory;
            // Registers the wrapped end with the base class subscriber at medium priority.
            MainPropertySubscriber.SubscribeTo(WrapperComparingConditionDefinitionEnd, new SubscriptionInfo(SubscriptionPriority.Medium), SubscriptionMode.Default);

            // nameof supplies the exact enum member name, so the parse finds it and Identifier is
            // built from the model's ObjectId.
            if (Enum.TryParse(nameof(ObjectType.ComparingConditionDefinitionEnd), out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperComparingConditionDefinitionEnd.ObjectId);
            }
        }

        #endregion

        #region Методы доступа

        #region Свойства роли

        /// <inheritdoc cref="IComparingConditionDefinitionEnd.ComparingConditionDefinition"/>
        [MetaMemberType(MemberTypes.Role)]
        public IComparingConditionDefinition ComparingConditionDefinition => _factory.Create(WrapperComparingConditionDefinitionEnd.ComparingConditionDefinition) as IComparingConditionDefinition;

        /// <inheritdoc cref="IComparingConditionDefinitionEnd.PropertyQualifiers"/>
        public IModelCollection<IPropertyQualifier> PropertyQualifiers => ((IBaseCollectionWrappingMember<IPropertyQualifier>)(_propertyQualifiersMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier, IPropertyQualifier>(WrapperComparingConditionDefinitionEnd.PropertyQualifiers, this, nameof(PropertyQualifiers)))).Collection;

        /// <inheritdoc cref="IComparingConditionDefinitionEnd.LinkDefinitionEnd"/>
        [MetaMemberType(MemberTypes.Role)]
        public ILinkDefinitionEnd LinkDefinitionEnd => _factory.Create(WrapperComparingConditionDefinitionEnd.LinkDefinitionEnd) as ILinkDefinitionEnd;

        #endregion

        #region Неизменяемые атрибуты

        /// <inheritdoc cref="IComparingConditionDefinitionEnd.CanAddPropertyQualifier(IPropertyQualifier)" />
        public bool CanAddPropertyQualifier(IPropertyQualifier propertyQualifier) => WrapperComparingConditionDefinitionEnd.CanAddPropertyQualifier(propertyQualifier?.WrapperPropertyQualifier);

        #endregion

        #endregion

        #region Свойства реализации интерфейса IIModelObjectWrapper

        /// <summary>
        /// The wrapped model end; every role, operation and storage member reads from this
        /// instance.
        /// </summary>
        public WrapperComparingConditionDefinitionEnd WrapperComparingConditionDefinitionEnd { get; }

        #endregion

        #region Свойства реализации класса ApiObject

        /// <inheritdoc cref="ApiObject.WrapperStorageType" />
        public override ObjectStorageType WrapperStorageType => (WrapperComparingConditionDefinitionEnd as IStoreable).StorageType.ToObjectStorageType();

        /// <inheritdoc cref="ApiObject.WrapperWriteAccess" />
        public override bool WrapperWriteAccess => (WrapperComparingConditionDefinitionEnd as IStoreable).WriteAccess;

        #endregion

        #region Операции реализации класса ApiObject

        /// <inheritdoc cref="ApiObject.WrapperIsAlive()" />
        public override bool WrapperIsAlive() => (WrapperComparingConditionDefinitionEnd as IAbleToDie)?.IsAlive ?? false;

        /// <inheritdoc cref="ApiObject.WrapperSignAllDerived()" />
        public override void WrapperSignAllDerived()
        {
            // Base marks first, then the model's own; skipped if the wrapped object is not an
            // IModelObject.
            base.WrapperSignAllDerived();

            (WrapperComparingConditionDefinitionEnd as IModelObject)?.SignAllDerived();
        }

        #endregion

        #region Операции, чьи методы реализованы

        #region Свойства-коллекции, у которых роль обёрнута, но операции работы с ней не обёрнуты

        /// <inheritdoc cref="IComparingConditionDefinitionEnd.PropertyQualifiers"/>
        private ICollectionWrappingMember<IPropertyQualifier> _propertyQualifiersMember;

        #endregion

        #endregion

        #region Операции, чьи методы обёрнуты

        /// <summary>
        /// Свойство, возвращающий обработчик событий протоколирования.
        /// </summary>
        private ComparingConditionDefinitionLogger ComparingConditionDefinitionLogger => Registry.EventLoggersSource.ComparingConditionDefinitionLogger;

        /// <inheritdoc cref="IComparingConditionDefinitionEnd.AddPropertyQualifier"/>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public bool AddPropertyQualifier(IPropertyQualifier propertyQualifier)
        {
            // The callback ignores its argument and adds the unwrapped model qualifier to the
            // model end; a null qualifier is passed on as null both to the model and to the
            // logger.
            return ComparingConditionDefinitionLogger.LogPropertyAdding(
                _ => WrapperComparingConditionDefinitionEnd.AddPropertyQualifier(propertyQualifier?.WrapperPropertyQualifier),
                WrapperComparingConditionDefinitionEnd,
                propertyQualifier?.WrapperPropertyQualifier);
        }

        /// <inheritdoc cref="IComparingConditionDefinitionEnd.RemovePropertyQualifier"/>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public bool RemovePropertyQualifier(IPropertyQualifier propertyQualifier)
        {
            // Mirrors AddPropertyQualifier: the model removal runs inside the logger callback, and
            // the logger receives the unwrapped qualifier for its record.
            return ComparingConditionDefinitionLogger.LogPropertyRemoving(
                _ => WrapperComparingConditionDefinitionEnd.RemovePropertyQualifier(propertyQualifier?.WrapperPropertyQualifier),
                WrapperComparingConditionDefinitionEnd,
                propertyQualifier?.WrapperPropertyQualifier);
        }

        #endregion
    }
}
