using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Предоставляет коллекцию методов и функционалов для обеспечения возможности логирования операций с экземплярами связей.
    /// </summary>
    public class LinkInstanceLogger
    {
        /// <summary>
        /// Логгер.
        /// </summary>
        private readonly EventLogger _logger;
        /// <summary>
        /// Собственная концепция приложения для которого осуществляется выполнение операций для работы с экземплярами связей.
        /// </summary>
        /// <remarks>Необходимо, так как для каждого приложения, к которому подключается сервис, при логировании должна указываться фраза, относящаяся к имеющейся концепции этого приложения.
        /// Поэтому фразы будут разными для разных приложений.</remarks>
        private readonly IConcept _ownConcept;
        /// <summary>
        /// Коллекция реестра моделей.
        /// </summary>
        private readonly ICommonModelRegistry _commonModelRegistry;
        /// <summary>
        /// Создание объект со свойствами: логгер и собственная концепция приложения.
        /// </summary>
        /// <param name="logger">Логгер.</param>
        /// <param name="ownConcept">Собственная концепция приложения для которого осуществляется выполнение операций для работы с экземплярами связей.</param>
        /// <param name="commonModelRegistry">Коллекция реестра моделей.</param>
        public LinkInstanceLogger(EventLogger logger, IConcept ownConcept, ICommonModelRegistry commonModelRegistry)
        {
            _logger = logger;
            _ownConcept = ownConcept;
            _commonModelRegistry = commonModelRegistry;
        }
        /// <summary>
        /// Получение идентификатора объекта справочника/номенклатуры.
        /// </summary>
        /// <param name="linkable">Объект связи.</param>
        /// <returns>Идентификатор объекта справочника/номенклатуры.</returns>
        private Guid GetReferenceId(ILinkable linkable) => ((IMultiCatalog)linkable.OwnerGroup.ParentCatalog).Reference.Id;

        /// <summary>
        /// Логирование изменения одного из значений (измеренного значения/единица измерения) свойства.
        /// </summary>
        /// <param name="changingAction">Метод, который выполняет операцию по изменению одного из значений свойства.</param>
        /// <param name="linkInstance">Экземпляр связи, свойство которого изменяют.</param>
        /// <param name="propertyQualifier">Квалификатор свойства для которого меняют одно из значений.</param>
        /// <param name="oldValue">Измеренное значение свойства до изменения.</param>
        /// <param name="oldMeasureUnit">Единица измерения измеренного значения свойства до изменения.</param>
        /// <param name="newValue">Измеренное значение, которое устанавливают свойству.</param>
        /// <param name="newMeasureUnit">Единица измерения измеренного значения, которое устанавливают свойству.</param>
        public void LogPropertyValueChanging(
            Action<IPropertyValueOwner, IPropertyQualifier, IPropertyValueProxy, IMeasureUnit> changingAction,
            ILinkInstance linkInstance,
            IPropertyQualifier propertyQualifier,
            IPropertyValueProxy oldValue, IMeasureUnit oldMeasureUnit,
            IPropertyValueProxy newValue, IMeasureUnit newMeasureUnit)
        {
            // The phrase naming the link instance is built before the change so that it describes
            // the link as it was, even if the change alters the linked objects.
            var linkInstanceNamePart = GetLinkInstanceNamePart(linkInstance);
            var sourceLinkable = linkInstance.SourceLinkableItem;
            // The shared property logger does the change and the logging; the four event kinds go
            // in this order: success with values, error with values, success without values, error
            // without values.
            PropertyOwnerLogger.LogPropertyValueChanging(changingAction, (IPropertyValueOwner)linkInstance, propertyQualifier, oldValue,
                oldMeasureUnit, newValue, newMeasureUnit, GetReferenceId(sourceLinkable), linkInstanceNamePart,
                (Welletec.Polynom.Engine.Common.Interfaces.IIdentificable)sourceLinkable,
                [EventKind.ChangingPropertyValueForObjectIdObjectTypeIdObjectNameFromValueTo,
                EventKind.ErrorChangingPropertyValueForObjectIdObjectTypeIdObjectNameFromValueTo,
                EventKind.ChangingPropertyValueForObjectIdObjectTypeIdObjectNameWithoutValues,
                EventKind.ErrorChangingPropertyValueForObjectIdObjectTypeIdObjectNameWithoutValues],
                _logger, _ownConcept, true, _commonModelRegistry);
        }

        /// <summary>
        /// Логирование вычисления значения свойства.
        /// </summary>
        /// <param name="evaluatingAction">Метод, который выполняет операцию по вычислению значения свойства.</param>
        /// <param name="property">Свойство для которого вычисляют значения.</param>
        /// <param name="linkInstance">Экземпляр связи, свойство которого вычисляют.</param>
        public void LogPropertyValueEvaluating(Action evaluatingAction, IConceptualProperty property, ILinkInstance linkInstance)
        {
            var linkInstanceNamePart = GetLinkInstanceNamePart(linkInstance);
            var sourceLinkable = linkInstance.SourceLinkableItem;
            // All parts of the phrase are computed outside the try block, so a failure while
            // building them is thrown without an error record.
            var propertyQualifierExplainedContractPart = PropertyOwnerLogger.FormatContractPart(property.Qualifier, _ownConcept);
            var propertyDisplayName = PropertyOwnerLogger.FormatPropertyDisplayName(property.Qualifier);
            // The reference id is taken from the catalog of the source object's owner group; the
            // cast fails if that catalog is not a multi-catalog.
            var referenceId = GetReferenceId(sourceLinkable);
            try
            {
                // The old value is captured before the evaluation runs; a null property value
                // gives a null proxy here.
                var oldValue = property.Value?.ToProxy();
                var oldMeasureUnit = property.MeasureUnit;
                var oldValuePart = PropertyOwnerLogger.FormatValuePart(oldValue, oldMeasureUnit, _commonModelRegistry);
                evaluatingAction.Invoke();
                var newValue = property.Value?.ToProxy();
                // The old measure unit is used for the new value too, so both values are shown in
                // the unit the property had before the evaluation.
                var newValuePart = PropertyOwnerLogger.FormatValuePart(newValue, oldMeasureUnit, _commonModelRegistry);
                // When the evaluation leaves the value unchanged, nothing is logged, not even an
                // entry without values.
                if (Equals(oldValue, newValue))
                    return;
                // Whether values may be written is decided from the old value, or from the new one
                // when the old value is null.
                if (PropertyOwnerLogger.CanLogPropertyValue(oldValue ?? newValue))
                {
                    _logger.AddEventRecord(EventKind.EvaluationValueOfPropertyQualifierForObjectIdObjectTypeIdObjectNameFromOldValueToNew,
                        [propertyDisplayName, propertyQualifierExplainedContractPart, linkInstanceNamePart, oldValuePart, newValuePart],
                        sourceLinkable.ObjectId, sourceLinkable.TypeId, referenceId);
                }
                else
                {
                    _logger.AddEventRecord(EventKind.EvaluationValueOfPropertyQualifierForObjectIdObjectTypeIdObjectNameWithoutValues,
                        [propertyDisplayName, propertyQualifierExplainedContractPart, linkInstanceNamePart],
                        sourceLinkable.ObjectId, sourceLinkable.TypeId, referenceId);
                }
            }
            catch (Exception ex)
            {
                // The evaluation error is logged and the same exception is rethrown with its
                // original stack trace.
                _logger.AddErrorRecord(EventKind.ErrorEvaluatingValueOfPropertyQualifierForObjectIdObjectTypeIdObjectName,
                    [propertyDisplayName, propertyQualifierExplainedContractPart, linkInstanceNamePart, ex.Message],
                    sourceLinkable.ObjectId, sourceLinkable.TypeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Логирование установки формулы для вычисления значения свойства.
        /// </summary>
        /// <param name="settingAction">Метод, который выполняет операцию по установке формулы для вычисления значения свойства.</param>
        /// <param name="linkInstance">Экземпляр связи, свойству которого устанавливают формулу для вычисления.</param>
        /// <param name="contractPropertySource">Квалификатор целевого свойства к формуле вычисления которого относится выполняемый метод.</param>
        /// <param name="oldFormula">Формула, которая была установлена свойству ранее.</param>
        /// <param name="newFormula">Формула, которая будет установлена свойству.</param>
        public void LogSettingFormulaToProperty(
            Action<IPropertyOwner, IContractPropertySource, IFormula> settingAction,
            ILinkInstance linkInstance,
            IContractPropertySource contractPropertySource,
            IFormula oldFormula, IFormula newFormula)
        {
            var linkInstanceNamePart = GetLinkInstanceNamePart(linkInstance);
            var sourceLinkable = linkInstance.SourceLinkableItem;
            var propertyQualifierName = contractPropertySource.DisplayName;
            var contractName = contractPropertySource.Contract.Name;
            // A missing formula appears in the log as the text "<Null>", so removing a formula
            // shows up as a change to "<Null>".
            var oldFormulaName = oldFormula?.Name ?? "<Null>";
            var newFormulaName = newFormula?.Name ?? "<Null>";
            var objectId = sourceLinkable.ObjectId;
            var typeId = sourceLinkable.TypeId;
            var referenceId = GetReferenceId(sourceLinkable);
            try
            {
                // The record is written only after the action returns, so a failed setting never
                // produces a success entry.
                settingAction.Invoke(linkInstance, contractPropertySource, newFormula);
                _logger.AddEventRecord(EventKind.FormulaSettingToPropertyForObjectIdObjectTypeIdObjectNameFromNameToNameOnContractNameContractNameObject,
                    [linkInstanceNamePart, propertyQualifierName, contractName, oldFormulaName, newFormulaName],
                    objectId, typeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ErrorFormulaSettingToPropertyForObjectIdObjectTypeIdObjectNameFromNameToNameOnContractNameContractNameObject,
                    [linkInstanceNamePart, propertyQualifierName, contractName, oldFormulaName, newFormulaName, ex.Message],
                    objectId, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Логирование установки целевому свойству возможности использования/не использования собственного значения свойства при вычислении свойства с формулой для вычисления.
        /// </summary>
        /// <param name="settingAction">Метод, который выполняет операцию по установке целевому свойству возможности использования/не использования собственного значения свойства при вычислении свойства с формулой для вычисления.</param>
        /// <param name="linkInstance">Экземпляр связи, свойству которого устанавливают возможность использования/не использования собственного значения свойства при вычислении свойства с формулой для вычисления.</param>
        /// <param name="contractPropertySource">Квалификатор целевого свойства к которому относится выполняемый метод.</param>
        /// <param name="oldUsePropertyValue">Возможность использования/не использования собственного значения целевого свойства при вычислении свойства с формулой для вычисления до выполнения операции.</param>
        /// <param name="newUsePropertyValue">Возможность использования/не использования собственного значения целевого свойства при вычислении свойства с формулой для вычисления, которую будет иметь свойство.</param>
        public void LogSettingUsePropertyValueForEvaluationOfProperty(
            Action<IPropertyOwner, IContractPropertySource, bool> settingAction,
            ILinkInstance linkInstance,
            IContractPropertySource contractPropertySource,
            bool oldUsePropertyValue, bool newUsePropertyValue)
        {
            var linkInstanceNamePart = GetLinkInstanceNamePart(linkInstance);
            var sourceLinkable = linkInstance.SourceLinkableItem;
            var propertyQualifierName = contractPropertySource.DisplayName;
            var contractName = contractPropertySource.Contract.Name;
            // The flags are logged in their Boolean text form, "True" or "False".
            var oldUsePropertyValueName = oldUsePropertyValue.ToString();
            var newUsePropertyValueName = newUsePropertyValue.ToString();
            var objectId = sourceLinkable.ObjectId;
            var typeId = sourceLinkable.TypeId;
            var referenceId = GetReferenceId(sourceLinkable);
            try
            {
                settingAction.Invoke(linkInstance, contractPropertySource, newUsePropertyValue);
                _logger.AddEventRecord(EventKind.FormulaUsePropertyValueSettingFromNameToNameToPropertyQualifierNameOnContractNameForObjectIdObjectTypeIdObjectName,
                    [linkInstanceNamePart, propertyQualifierName, contractName, oldUsePropertyValueName, newUsePropertyValueName],
                    objectId, typeId, referenceId);
            }
            catch (Exception ex)
            {
                _logger.AddErrorRecord(EventKind.ErrorFormulaUsePropertyValueSettingFromNameToNameToPropertyQualifierNameOnContractNameForObjectIdObjectTypeIdObjectName,
                    [linkInstanceNamePart, propertyQualifierName, contractName, oldUsePropertyValueName, newUsePropertyValueName, ex.Message],
                    objectId, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Логирование реализации контракта свойств, если контракт является собственным для экземпляра связи.
        /// </summary>
        /// <param name="realizingFunc">Функция для выполнения реализации контракта свойств.</param>
        /// <param name="linkInstance">Экземпляр связи, в котором реализуют контракт свойств.</param>
        /// <param name="contract">Контракт свойств для реализации.</param>
        /// <returns>Объект реализации. Null, если контракт не является собственным для экземпляра связи или контракт не был реализован.</returns>
        public IContractRealization LogRealizingOwnContract(
            Func<IPropertyOwner, IContract, IContractRealization> realizingFunc,
            ILinkInstance linkInstance,
            IContract contract)
        {
            var linkInstanceNamePart = GetLinkInstanceNamePart(linkInstance);
            var sourceLinkable = linkInstance.SourceLinkableItem;
            var contractName = contract.Name;
            var objectId = sourceLinkable.ObjectId;
            var typeId = sourceLinkable.TypeId;
            var referenceId = GetReferenceId(sourceLinkable);
            try
            {
                // When the contract is already realized, the existing realization is returned and
                // no entry is written, so repeated calls do not log duplicates.
                var currentContractRealization = linkInstance.GetContractRealization(contract);
                if (currentContractRealization is not null)
                    return currentContractRealization;
                var contractRealization = realizingFunc.Invoke(linkInstance, contract);
                // A null result means the contract was not realized; nothing is logged and null is
                // returned.
                if (contractRealization is null)
                    return null;
                _logger.AddEventRecord(EventKind.OwnContractProperties, [linkInstanceNamePart, contractName], objectId, typeId, referenceId);
                return contractRealization;
            }
            catch (Exception ex)
            {
                // This failure is written with AddEventRecord rather than AddErrorRecord, unlike
                // the error paths in the property methods.
                _logger.AddEventRecord(EventKind.ErrorOwnContractProperties, [linkInstanceNamePart, contractName, ex.Message], objectId, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Логирование отмены реализации контракта свойств, если контракт является собственным для экземпляра связи.
        /// </summary>
        /// <param name="derealizingFunc">Функция для выполнения отмены реализации контракта свойств.</param>
        /// <param name="linkInstance">Экземпляр связи, в котором отменяют реализацию контракта свойств.</param>
        /// <param name="contract">Контракт свойств для отмены реализации.</param>
        /// <returns>Да - отмена реализации контракта произошла, иначе - нет.</returns>
        public bool LogDerealizingOwnContract(Func<IPropertyOwner, IContract, bool> derealizingFunc, ILinkInstance linkInstance, IContract contract)
        {
            var linkInstanceNamePart = GetLinkInstanceNamePart(linkInstance);
            var sourceLinkable = linkInstance.SourceLinkableItem;
            var contractName = contract.Name;
            var objectId = sourceLinkable.ObjectId;
            var typeId = sourceLinkable.TypeId;
            var referenceId = GetReferenceId(sourceLinkable);
            try
            {
                // The entry is written only when the derealizing function reports that a
                // realization was actually removed.
                if (!derealizingFunc.Invoke(linkInstance, contract))
                    return false;
                _logger.AddEventRecord(EventKind.OwnContractPropertiesDerealizingMethod, [linkInstanceNamePart, contractName], objectId, typeId, referenceId);
                return true;
            }
            catch (Exception ex)
            {
                _logger.AddEventRecord(EventKind.ErrorOwnContractPropertiesDerealizingMethod, [linkInstanceNamePart, contractName, ex.Message], objectId, typeId, referenceId);
                throw;
            }
        }

        /// <summary>
        /// Логирование добавления динамического свойства.
        /// </summary>
        /// <param name="addDynamicPropertyAction">Метод,  который добавляет динамическое свойство.</param>
        /// <param name="linkInstance">Экземпляр связи, в котором добавляют динамическое свойство.</param>
        /// <param name="contractPropertySource">Квалификатор целевого свойства к которому относится выполняемый метод.</param>
        public void LogAddDynamicProperty(
            Action<IPropertyOwner, IContractPropertySource> addDynamicPropertyAction,
            ILinkInstance linkInstance,
            IContractPropertySource contractPropertySource)
        {
            var linkInstanceNamePart = GetLinkInstanceNamePart(linkInstance);
            var sourceLinkable = linkInstance.SourceLinkableItem;
            var propertyQualifierName = contractPropertySource.DisplayName;
            var contractName = contractPropertySource.Contract.Name;
            var objectId = sourceLinkable.ObjectId;
            var typeId = sourceLinkable.TypeId;
            var referenceId = GetReferenceId(sourceLinkable);
            try
            {
                addDynamicPropertyAction.Invoke(linkInstance, contractPropertySource);
                _logger.AddEventRecord(EventKind.AddingDynamicPropertyQualifierNameContractNameForObjectIdObjectTypeIdObjectName,
                    [linkInstanceNamePart, propertyQualifierName, contractName], objectId, typeId, referenceId);
            }
            catch (Exception ex)
            {
                // Written with AddEventRecord rather than AddErrorRecord, like the contract error
                // paths above.
                _logger.AddEventRecord(EventKind.ErrorAddingDynamicPropertyQualifierNameContractNameForObjectIdObjectTypeIdObjectName,
                    [linkInstanceNamePart, propertyQualifierName, contractName, ex.Message], objectId, typeId, referenceId);
                throw;
            }
        }

        #region Формирование частей фразы для логирования.

        /// <summary>
        /// Получение части фразы - имя экземпляра связи. Имя включает имя объекта-источника и объекта-назначения.
        /// </summary>
        /// <param name="linkInstance">Обрабатываемый экземпляр связи.</param>
        /// <returns>Часть фразы - имя экземпляра связи.</returns>
        private static string GetLinkInstanceNamePart(ILinkInstance linkInstance)
        {
            var source = linkInstance.SourceLinkableItem;
            var destination = linkInstance.DestinationLinkableItem;
            var sourceName = source.LinkedElement.Name;
            var destinationName = destination.LinkedElement.Name;
            var linkDefinitionName = linkInstance.DestinationLink.LinkDefinitionEnd.Definition.Name;
            // Example result: "Definition" followed by the between-objects phrase, "Source", the
            // and-phrase, "Destination", with each name in quotes.
            return $"\"{linkDefinitionName}\" {StringResources.BetweenObjects} \"{sourceName}\" {StringResources.And} \"{destinationName}\"";
        }

        #endregion
    }
}
