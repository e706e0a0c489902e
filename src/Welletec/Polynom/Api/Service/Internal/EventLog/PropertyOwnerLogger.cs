using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using System;

namespace Welletec.Polynom.Api.Service.Internal.EventLog
{
    /// <summary>
    /// Logs changes of property values and of the properties of any property owner. The instance
    /// members hand each change to the logger of the owner's kind (element, group, document,
    /// viewpoint, file, link instance); an owner of any other kind gets the change run without a
    /// record. The static members are the shared part those loggers use: the value-change record
    /// and the formatting of its parts.
    /// </summary>
    public class PropertyOwnerLogger
    {
        /// <summary>
        /// The source is still being built when this logger is created, so the other loggers are
        /// read from it on every call rather than in the constructor.
        /// </summary>
        private readonly EventLoggersSource _source;

        public PropertyOwnerLogger(EventLoggersSource source)
        {
            _source = source;
        }

        /// <summary>
        /// The change itself is done by the action, which receives the new value and the new unit.
        /// </summary>
        public void LogPropertyValueChanging(Action<IPropertyValueOwner, IPropertyQualifier, IPropertyValueProxy, IMeasureUnit> changingAction,
            IPropertyValueOwner propertyValueOwner, IPropertyQualifier propertyQualifier,
            IPropertyValueProxy oldValue, IMeasureUnit oldMeasureUnit, IPropertyValueProxy newValue, IMeasureUnit newMeasureUnit)
        {
            // A file is checked before a document, so that a file is logged as a file even if it
            // is also a document.
            switch (propertyValueOwner)
            {
                case IElement element:
                    _source.ElementLogger.LogPropertyValueChanging(changingAction, element, propertyQualifier, oldValue, oldMeasureUnit, newValue, newMeasureUnit);
                    break;
                case IGroup group:
                    _source.GroupLogger.LogPropertyValueChanging(changingAction, group, propertyQualifier, oldValue, oldMeasureUnit, newValue, newMeasureUnit);
                    break;
                case IFile file:
                    _source.FileLogger.LogPropertyValueChanging(changingAction, file, propertyQualifier, oldValue, oldMeasureUnit, newValue, newMeasureUnit);
                    break;
                case IDocument document:
                    _source.DocumentLogger.LogPropertyValueChanging(changingAction, document, propertyQualifier, oldValue, oldMeasureUnit, newValue, newMeasureUnit);
                    break;
                case IViewpoint viewpoint:
                    _source.ViewpointLogger.LogPropertyValueChanging(changingAction, viewpoint, propertyQualifier, oldValue, oldMeasureUnit, newValue, newMeasureUnit);
                    break;
                case ILinkInstance linkInstance:
                    _source.LinkInstanceLogger.LogPropertyValueChanging(changingAction, linkInstance, propertyQualifier, oldValue, oldMeasureUnit, newValue, newMeasureUnit);
                    break;
                case ISimpleCondition simpleCondition:
                    _source.LinkDefinitionLogger.LogLinkDefinitionEndScopeChangingPropertyValue(changingAction, simpleCondition, propertyQualifier, oldValue, oldMeasureUnit, newValue, newMeasureUnit);
                    break;
                default:
                    changingAction(propertyValueOwner, propertyQualifier, newValue, newMeasureUnit);
                    break;
            }
        }

        public void LogPropertyValueEvaluating(Action evaluatingAction, IConceptualProperty property, IPropertyOwner propertyOwner)
        {
            switch (propertyOwner)
            {
                case IElement element:
                    _source.ElementLogger.LogPropertyValueEvaluating(evaluatingAction, property, element);
                    break;
                case IGroup group:
                    _source.GroupLogger.LogPropertyValueEvaluating(evaluatingAction, property, group);
                    break;
                case IFile file:
                    _source.FileLogger.LogPropertyValueEvaluating(evaluatingAction, property, file);
                    break;
                case IDocument document:
                    _source.DocumentLogger.LogPropertyValueEvaluating(evaluatingAction, property, document);
                    break;
                case IViewpoint viewpoint:
                    _source.ViewpointLogger.LogPropertyValueEvaluating(evaluatingAction, property, viewpoint);
                    break;
                case ILinkInstance linkInstance:
                    _source.LinkInstanceLogger.LogPropertyValueEvaluating(evaluatingAction, property, linkInstance);
                    break;
                default:
                    evaluatingAction();
                    break;
            }
        }

        public void LogSettingFormulaToProperty(Action<IPropertyOwner, IContractPropertySource, IFormula> settingAction,
            IPropertyOwner propertyOwner, IContractPropertySource contractPropertySource, IFormula oldFormula, IFormula newFormula)
        {
            switch (propertyOwner)
            {
                case IElement element:
                    _source.ElementLogger.LogSettingFormulaToProperty(settingAction, element, contractPropertySource, oldFormula, newFormula);
                    break;
                case IGroup group:
                    _source.GroupLogger.LogSettingFormulaToProperty(settingAction, group, contractPropertySource, oldFormula, newFormula);
                    break;
                case IFile file:
                    _source.FileLogger.LogSettingFormulaToProperty(settingAction, file, contractPropertySource, oldFormula, newFormula);
                    break;
                case IDocument document:
                    _source.DocumentLogger.LogSettingFormulaToProperty(settingAction, document, contractPropertySource, oldFormula, newFormula);
                    break;
                case IViewpoint viewpoint:
                    _source.ViewpointLogger.LogSettingFormulaToProperty(settingAction, viewpoint, contractPropertySource, oldFormula, newFormula);
                    break;
                case ILinkInstance linkInstance:
                    _source.LinkInstanceLogger.LogSettingFormulaToProperty(settingAction, linkInstance, contractPropertySource, oldFormula, newFormula);
                    break;
                default:
                    settingAction(propertyOwner, contractPropertySource, newFormula);
                    break;
            }
        }

        public void LogSettingUsePropertyValueForEvaluationOfProperty(Action<IPropertyOwner, IContractPropertySource, bool> settingAction,
            IPropertyOwner propertyOwner, IContractPropertySource contractPropertySource, bool oldUsePropertyValue, bool newUsePropertyValue)
        {
            switch (propertyOwner)
            {
                case IElement element:
                    _source.ElementLogger.LogSettingUsePropertyValueForEvaluationOfProperty(settingAction, element, contractPropertySource, oldUsePropertyValue, newUsePropertyValue);
                    break;
                case IGroup group:
                    _source.GroupLogger.LogSettingUsePropertyValueForEvaluationOfProperty(settingAction, group, contractPropertySource, oldUsePropertyValue, newUsePropertyValue);
                    break;
                case IFile file:
                    _source.FileLogger.LogSettingUsePropertyValueForEvaluationOfProperty(settingAction, file, contractPropertySource, oldUsePropertyValue, newUsePropertyValue);
                    break;
                case IDocument document:
                    _source.DocumentLogger.LogSettingUsePropertyValueForEvaluationOfProperty(settingAction, document, contractPropertySource, oldUsePropertyValue, newUsePropertyValue);
                    break;
                case IViewpoint viewpoint:
                    _source.ViewpointLogger.LogSettingUsePropertyValueForEvaluationOfProperty(settingAction, viewpoint, contractPropertySource, oldUsePropertyValue, newUsePropertyValue);
                    break;
                case ILinkInstance linkInstance:
                    _source.LinkInstanceLogger.LogSettingUsePropertyValueForEvaluationOfProperty(settingAction, linkInstance, contractPropertySource, oldUsePropertyValue, newUsePropertyValue);
                    break;
                default:
                    settingAction(propertyOwner, contractPropertySource, newUsePropertyValue);
                    break;
            }
        }

        public IContractRealization LogRealizingOwnContract(Func<IPropertyOwner, IContract, IContractRealization> realizingFunc,
            IPropertyOwner propertyOwner, IContract contract)
        {
            return propertyOwner switch
            {
                IElement element => _source.ElementLogger.LogRealizingOwnContract(realizingFunc, element, contract),
                IGroup group => _source.GroupLogger.LogRealizingOwnContract(realizingFunc, group, contract),
                IFile file => _source.FileLogger.LogRealizingOwnContract(realizingFunc, file, contract),
                IDocument document => _source.DocumentLogger.LogRealizingOwnContract(realizingFunc, document, contract),
                IViewpoint viewpoint => _source.ViewpointLogger.LogRealizingOwnContract(realizingFunc, viewpoint, contract),
                ILinkInstance linkInstance => _source.LinkInstanceLogger.LogRealizingOwnContract(realizingFunc, linkInstance, contract),
                _ => realizingFunc(propertyOwner, contract)
            };
        }

        public bool LogDerealizingOwnContract(Func<IPropertyOwner, IContract, bool> derealizingFunc,
            IPropertyOwner propertyOwner, IContract contract)
        {
            return propertyOwner switch
            {
                IElement element => _source.ElementLogger.LogDerealizingOwnContract(derealizingFunc, element, contract),
                IGroup group => _source.GroupLogger.LogDerealizingOwnContract(derealizingFunc, group, contract),
                IFile file => _source.FileLogger.LogDerealizingOwnContract(derealizingFunc, file, contract),
                IDocument document => _source.DocumentLogger.LogDerealizingOwnContract(derealizingFunc, document, contract),
                IViewpoint viewpoint => _source.ViewpointLogger.LogDerealizingOwnContract(derealizingFunc, viewpoint, contract),
                ILinkInstance linkInstance => _source.LinkInstanceLogger.LogDerealizingOwnContract(derealizingFunc, linkInstance, contract),
                _ => derealizingFunc(propertyOwner, contract)
            };
        }

        public void LogAddDynamicProperty(Action<IPropertyOwner, IContractPropertySource> addDynamicPropertyAction,
            IPropertyOwner propertyOwner, IContractPropertySource contractPropertySource)
        {
            switch (propertyOwner)
            {
                case IElement element:
                    _source.ElementLogger.LogAddDynamicProperty(addDynamicPropertyAction, element, contractPropertySource);
                    break;
                case IGroup group:
                    _source.GroupLogger.LogAddDynamicProperty(addDynamicPropertyAction, group, contractPropertySource);
                    break;
                case IFile file:
                    _source.FileLogger.LogAddDynamicProperty(addDynamicPropertyAction, file, contractPropertySource);
                    break;
                case IDocument document:
                    _source.DocumentLogger.LogAddDynamicProperty(addDynamicPropertyAction, document, contractPropertySource);
                    break;
                case IViewpoint viewpoint:
                    _source.ViewpointLogger.LogAddDynamicProperty(addDynamicPropertyAction, viewpoint, contractPropertySource);
                    break;
                case ILinkInstance linkInstance:
                    _source.LinkInstanceLogger.LogAddDynamicProperty(addDynamicPropertyAction, linkInstance, contractPropertySource);
                    break;
                default:
                    addDynamicPropertyAction(propertyOwner, contractPropertySource);
                    break;
            }
        }

        /// <summary>
        /// Runs the change and writes one record for it, keyed to the logged object and the given
        /// reference. The four event kinds are taken in this order: success with values, error
        /// with values, success without values, error without values. Values are left out when
        /// they cannot be shown as text (see CanLogPropertyValue), and from the error record also
        /// when logPropertyValueAtException is false. The parameters are the property, the
        /// contract part, the object name, then the old and new values, then the exception
        /// message on error.
        /// </summary>
        public static void LogPropertyValueChanging(Action<IPropertyValueOwner, IPropertyQualifier, IPropertyValueProxy, IMeasureUnit> changingAction,
            IPropertyValueOwner propertyValueOwner, IPropertyQualifier propertyQualifier,
            IPropertyValueProxy oldValue, IMeasureUnit oldMeasureUnit, IPropertyValueProxy newValue, IMeasureUnit newMeasureUnit,
            Guid referenceId, string objectName, IIdentificable loggedObject, EventKind[] eventKinds,
            EventLogger logger, IConcept ownConcept, bool logPropertyValueAtException, ICommonModelRegistry commonModelRegistry)
        {
            // Every part is taken before the change, so the record describes the property as it
            // was, and the old value keeps its old unit.
            var propertyName = FormatPropertyDisplayName(propertyQualifier);
            var contractPart = FormatContractPart(propertyQualifier, ownConcept);
            var oldValuePart = FormatValuePart(oldValue, oldMeasureUnit, commonModelRegistry);
            var newValuePart = FormatValuePart(newValue, newMeasureUnit, commonModelRegistry);
            // Decided from the old value, or from the new one when there was no old value.
            var canLogValues = CanLogPropertyValue(oldValue ?? newValue);

            try
            {
                changingAction(propertyValueOwner, propertyQualifier, newValue, newMeasureUnit);

                if (canLogValues)
                {
                    logger.AddEventRecord(eventKinds[0], [propertyName, contractPart, objectName, oldValuePart, newValuePart],
                        loggedObject.ObjectId, loggedObject.TypeId, referenceId);
                }
                else
                {
                    logger.AddEventRecord(eventKinds[2], [propertyName, contractPart, objectName],
                        loggedObject.ObjectId, loggedObject.TypeId, referenceId);
                }
            }
            catch (Exception ex)
            {
                if (canLogValues && logPropertyValueAtException)
                {
                    logger.AddErrorRecord(eventKinds[1], [propertyName, contractPart, objectName, oldValuePart, newValuePart, ex.Message],
                        loggedObject.ObjectId, loggedObject.TypeId, referenceId);
                }
                else
                {
                    logger.AddErrorRecord(eventKinds[3], [propertyName, contractPart, objectName, ex.Message],
                        loggedObject.ObjectId, loggedObject.TypeId, referenceId);
                }

                throw;
            }
        }

        /// <summary>
        /// The contract the property comes from, in quotes. A property of the own concept has no
        /// contract part: it is one of the object's basic properties.
        /// </summary>
        public static string FormatContractPart(IPropertyQualifier propertyQualifier, IConcept ownConcept)
        {
            var contract = propertyQualifier?.Contract;
            if (contract == null || ReferenceEquals(contract, ownConcept))
            {
                return string.Empty;
            }

            return FormatContractPart(contract);
        }

        public static string FormatContractPart(IContract contract)
        {
            return contract == null ? string.Empty : $"\"{contract.Name}\"";
        }

        public static string FormatPropertyDisplayName(IPropertyQualifier propertyQualifier)
        {
            return propertyQualifier?.DisplayName ?? string.Empty;
        }

        /// <summary>
        /// A missing value is written as empty text; a value with a unit is followed by the
        /// unit's name.
        /// </summary>
        public static string FormatValuePart(IPropertyValueProxy value, IMeasureUnit measureUnit, ICommonModelRegistry commonModelRegistry)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var text = value.ToString();
            return measureUnit == null ? text : $"{text} {measureUnit.Name}";
        }

        /// <summary>
        /// Binary, image, rich-text and table values have no readable text, so they are never
        /// written to the log. A missing value can be written.
        /// </summary>
        public static bool CanLogPropertyValue(IPropertyValueProxy value)
        {
            return value is not (BinaryPropertyValueProxy or ImagePropertyValueProxy or RtfPropertyValueProxy or TablePropertyValueProxy);
        }
    }
}
