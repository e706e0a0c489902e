/*
 * Builds simple search conditions for the API layer on top of the wrapper search package registry,
 * and translates comparison operations and options between API integers and wrapper integers in
 * both directions. Each create call makes a wrapper condition and converts the storage type. It
 * then stores the converted operation and options on the condition, wraps it through the
 * registry's factory, and finally assigns the value data. Every conversion first maps the
 * definition type to a PropertyType, because the same integer is read as a different enum for each
 * property type. The only shared state is the injected registry, which is read again on each
 * create call.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using System;
using WrapperEnumConverter = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.EnumConverter;
using ISimpleCondition = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISimpleCondition;
using WrapperSimpleCondition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.ISimpleCondition;
using ISearchConditionTargetQualifier = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISearchConditionTargetQualifier;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    /// <summary>
    /// Holds no state besides the registry reference; the conversion helpers depend only on their
    /// arguments and the EnumConverter methods they call.
    /// </summary>
    internal sealed class ConditionRegistry : IConditionRegistry
    {
        /// <summary>
        /// Supplies both the search package registry that creates wrapper conditions and the
        /// factory that wraps them. The constructor stores it without a check, so a null registry
        /// only shows up when a CreateSimpleCondition overload dereferences it; the Get and Set
        /// methods never use it.
        /// </summary>
        private readonly IFullMdmRegistry _registry;

        public ConditionRegistry(IFullMdmRegistry registry)
        {
            _registry = registry;
        }

        #region IConditionRegistry implementation

        /// <summary>
        /// Creates a condition on a property definition, optionally scoped to a contract. operation
        /// and options arrive as API-side integers whose meaning depends on the definition's type,
        /// and they are converted before being stored on the wrapper condition.
        /// </summary>
        public ISimpleCondition CreateSimpleCondition(IContract contract, IPropertyDefinition definition, int operation,
            IPropertyValueData data, ILinkDefinitionEnd? linkDefinitionEnd = null, int options = 0, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Transient)
        {
            // Resolved through the registry on every call rather than cached, so it follows
            // whatever the registry currently exposes.
            var wrapperSearchPackageRegistry = _registry.PropertiesModelRegistry.SearchPackageRegistry;
            // The storage type, Transient by default, is converted once up front because every
            // registry overload below takes the wrapper form.
            var wrapperStorageType = EnumConverter.FromObjectStorageType(storageType);

            WrapperSimpleCondition wrapperSimpleCondition;

            // A null contract selects the registry overloads that take only the definition, while
            // a non-null contract passes its WrapperContract through. definition is dereferenced
            // on every path, so it must not be null.
            if (contract != null)
            {
                // When id.HasId() is true the wrapper condition is created with id.Value as its
                // identifier; otherwise the overload without an id is used.
                wrapperSimpleCondition = id.HasId() ?
                    wrapperSearchPackageRegistry.CreateSimpleCondition(id.Value, contract.WrapperContract, definition.WrapperPropertyDefinition, wrapperStorageType) :
                    wrapperSearchPackageRegistry.CreateSimpleCondition(contract.WrapperContract, definition.WrapperPropertyDefinition, wrapperStorageType);
            }
            else
            {
                wrapperSimpleCondition = id.HasId() ?
                    wrapperSearchPackageRegistry.CreateSimpleCondition(id.Value, definition.WrapperPropertyDefinition, wrapperStorageType) :
                    wrapperSearchPackageRegistry.CreateSimpleCondition(definition.WrapperPropertyDefinition, wrapperStorageType);
            }

            // The property type comes from the definition passed in and must be known before the
            // two conversions, since both pick their enum by it. For example, a definition of type
            // ENumSet gives PropertyType.Set, so operation is cast to SetCompareOperation and run
            // through FromSetCompareOperation.
            var propertyType = ConvertPropertyType(definition.WrapperPropertyDefinition.Type);
            // Operation and options are stored on the wrapper object before it is handed to the
            // factory, so they are already set on the object being wrapped.
            wrapperSimpleCondition.Operation = FromCompareOperation(operation, propertyType);
            wrapperSimpleCondition.Options = FromCompareOptions(options, propertyType);

            // The factory wraps the configured wrapper condition into the API-side condition that
            // is returned.
            var condition = _registry.Factory.CreateSimpleCondition(wrapperSimpleCondition);
            // The value is assigned last, through the wrapped condition's own definition, with
            // null as the second argument. This needs the API condition, so it can only run after
            // the factory call.
            condition.Definition.AssignPropertyValue(condition, null, data);

            return condition;
        }

        /// <summary>
        /// Variant that targets a search condition target qualifier instead of a contract and
        /// definition. There is no definition argument, so the property type has to be read back
        /// from the condition the registry creates.
        /// </summary>
        public ISimpleCondition CreateSimpleCondition(ISearchConditionTargetQualifier searchConditionTargetQualifier,
            int operation, IPropertyValueData data, int options = 0, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Transient)
        {
            var wrapperSearchPackageRegistry = _registry.PropertiesModelRegistry.SearchPackageRegistry;
            var wrapperStorageType = EnumConverter.FromObjectStorageType(storageType);

            // As in the other overload, HasId decides between the registry call that takes
            // id.Value and the one without an id.
            var wrapperSimpleCondition = id.HasId() ?
                wrapperSearchPackageRegistry.CreateSimpleCondition(id.Value, searchConditionTargetQualifier.WrapperSearchConditionTargetQualifier, wrapperStorageType) :
                wrapperSearchPackageRegistry.CreateSimpleCondition(searchConditionTargetQualifier.WrapperSearchConditionTargetQualifier, wrapperStorageType);

            // The type is read from the new wrapper condition's Definition, which exists only
            // after the registry call. The conversions must therefore follow creation here.
            var propertyType = ConvertPropertyType(wrapperSimpleCondition.Definition.Type);
            wrapperSimpleCondition.Operation = FromCompareOperation(operation, propertyType);
            wrapperSimpleCondition.Options = FromCompareOptions(options, propertyType);

            // Same order as the other overload: wrap first, then assign the value through the
            // wrapped condition's definition.
            var condition = _registry.Factory.CreateSimpleCondition(wrapperSimpleCondition);
            condition.Definition.AssignPropertyValue(condition, null, data);

            return condition;
        }

        /// <summary>
        /// Reads the operation stored on the wrapper condition and maps it back to the API integer
        /// for that condition's property type. This is the reverse of SetOperation.
        /// </summary>
        public int GetOperation(WrapperSimpleCondition wrapperSimpleCondition)
        {
            var propertyType = ConvertPropertyType(wrapperSimpleCondition.Definition.Type);
            return ToCompareOperation(wrapperSimpleCondition.Operation, propertyType);
        }

        /// <summary>
        /// Leaves wrapperSimpleCondition unchanged and only returns the wrapper-side integer for
        /// value, so the caller must store the result itself. For example, on a String definition
        /// value is cast to StringCompareOperation and converted by FromStringCompareOperation.
        /// </summary>
        public int SetOperation(WrapperSimpleCondition wrapperSimpleCondition, int value)
        {
            var propertyType = ConvertPropertyType(wrapperSimpleCondition.Definition.Type);
            return FromCompareOperation(value, propertyType);
        }

        /// <summary>
        /// Reads the stored options and maps them to the API integer for the condition's property
        /// type. This is the reverse of SetOptions.
        /// </summary>
        public int GetOptions(WrapperSimpleCondition wrapperSimpleCondition)
        {
            var propertyType = ConvertPropertyType(wrapperSimpleCondition.Definition.Type);
            return ToCompareOptions(wrapperSimpleCondition.Options, propertyType);
        }

        /// <summary>
        /// Like SetOperation, it only computes and returns the wrapper-side options integer and
        /// does not write it to the condition.
        /// </summary>
        public int SetOptions(WrapperSimpleCondition wrapperSimpleCondition, int value)
        {
            var propertyType = ConvertPropertyType(wrapperSimpleCondition.Definition.Type);
            return FromCompareOptions(value, propertyType);
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Wrapper-to-API direction for options. The integer is cast to the wrapper-side options
        /// enum for the property type, converted, and cast back to int. String and Rtf share
        /// StringBasedComparisonOptions on the wrapper side but use separate converters.
        /// PropertyType.Null returns the input unchanged, and any other unlisted value, including
        /// Table, throws ArgumentOutOfRangeException.
        /// </summary>
        private int ToCompareOptions(int options, PropertyType propertyType)
        {
            return propertyType switch
            {
                PropertyType.Double => (int)WrapperEnumConverter.ToDoubleCompareOptions((Common.Extensions.Model.MetaInformation.DoubleComparisonOptions)options),
                PropertyType.String => (int)WrapperEnumConverter.ToStringCompareOptions((Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOptions)options),
                PropertyType.Boolean => (int)WrapperEnumConverter.ToBooleanCompareOptions((Common.Extensions.Model.MetaInformation.BooleanComparisonOptions)options),
                PropertyType.Color => (int)WrapperEnumConverter.ToColorCompareOptions((Common.Extensions.Model.MetaInformation.ColorComparisonOptions)options),
                PropertyType.Optic => (int)WrapperEnumConverter.ToOpticCompareOptions((Common.Extensions.Model.MetaInformation.OpticalComparisonOptions)options),
                PropertyType.DateTime => (int)WrapperEnumConverter.ToDateTimeCompareOptions((Common.Extensions.Model.MetaInformation.DateTimeComparisonOptions)options),
                PropertyType.Image => (int)WrapperEnumConverter.ToImageCompareOptions((Common.Extensions.Model.MetaInformation.ImageComparisonOptions)options),
                PropertyType.Rtf => (int)WrapperEnumConverter.ToRtfCompareOptions((Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOptions)options),
                PropertyType.Enum => (int)WrapperEnumConverter.ToEnumCompareOptions((Common.Extensions.Model.MetaInformation.EnumComparisonOptions)options),
                PropertyType.Set => (int)WrapperEnumConverter.ToSetCompareOptions((Common.Extensions.Model.MetaInformation.SetComparisonOptions)options),
                PropertyType.Integer => (int)WrapperEnumConverter.ToIntegerCompareOptions((Common.Extensions.Model.MetaInformation.IntegerComparisonOptions)options),
                PropertyType.Binary => (int)WrapperEnumConverter.ToBinaryCompareOptions((Common.Extensions.Model.MetaInformation.BinaryComparisonOptions)options),
                PropertyType.Guid => (int)WrapperEnumConverter.ToGuidCompareOptions((Common.Extensions.Model.MetaInformation.GuidComparisonOptions)options),
                PropertyType.EnumBool => (int)WrapperEnumConverter.ToEnumBoolCompareOptions((Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumBoolComparisonOptions)options),
                PropertyType.EnumDouble => (int)WrapperEnumConverter.ToEnumDoubleCompareOptions((Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumDoubleComparisonOptions)options),
                PropertyType.EnumInt => (int)WrapperEnumConverter.ToEnumIntCompareOptions((Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumIntComparisonOptions)options),
                PropertyType.EnumString => (int)WrapperEnumConverter.ToEnumStringCompareOptions((Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOptions)options),
                PropertyType.Null => options,
                _ => throw new ArgumentOutOfRangeException(nameof(propertyType))
            };
        }

        /// <summary>
        /// Wrapper-to-API direction for operations, branching exactly like ToCompareOptions. String
        /// and Rtf both cast to StringBasedComparisonOperation, Null passes the integer through,
        /// and unlisted types throw ArgumentOutOfRangeException.
        /// </summary>
        private int ToCompareOperation(int operation, PropertyType propertyType)
        {
            return propertyType switch
            {
                PropertyType.Double => (int)WrapperEnumConverter.ToDoubleCompareOperation((Common.Extensions.Model.MetaInformation.DoubleComparisonOperation)operation),
                PropertyType.String => (int)WrapperEnumConverter.ToStringCompareOperation((Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation)operation),
                PropertyType.Boolean => (int)WrapperEnumConverter.ToBooleanCompareOperation((Common.Extensions.Model.MetaInformation.BooleanComparisonOperation)operation),
                PropertyType.Color => (int)WrapperEnumConverter.ToColorCompareOperation((Common.Extensions.Model.MetaInformation.ColorComparisonOperation)operation),
                PropertyType.Optic => (int)WrapperEnumConverter.ToOpticCompareOperation((Common.Extensions.Model.MetaInformation.OpticalComparisonOperation)operation),
                PropertyType.DateTime => (int)WrapperEnumConverter.ToDateTimeCompareOperation((Common.Extensions.Model.MetaInformation.DateTimeComparisonOperation)operation),
                PropertyType.Image => (int)WrapperEnumConverter.ToImageCompareOperation((Common.Extensions.Model.MetaInformation.ImageComparisonOperation)operation),
                PropertyType.Rtf => (int)WrapperEnumConverter.ToRtfCompareOperation((Common.Extensions.Model.MetaInformation.Common.StringBasedComparisonOperation)operation),
                PropertyType.Enum => (int)WrapperEnumConverter.ToEnumCompareOperation((Common.Extensions.Model.MetaInformation.EnumComparisonOperation)operation),
                PropertyType.Set => (int)WrapperEnumConverter.ToSetCompareOperation((Common.Extensions.Model.MetaInformation.SetComparisonOperation)operation),
                PropertyType.Integer => (int)WrapperEnumConverter.ToIntegerCompareOperation((Common.Extensions.Model.MetaInformation.IntegerComparisonOperation)operation),
                PropertyType.Binary => (int)WrapperEnumConverter.ToBinaryCompareOperation((Common.Extensions.Model.MetaInformation.BinaryComparisonOperation)operation),
                PropertyType.Guid => (int)WrapperEnumConverter.ToGuidCompareOperation((Common.Extensions.Model.MetaInformation.GuidComparisonOperation)operation),
                PropertyType.EnumBool => (int)WrapperEnumConverter.ToEnumBoolCompareOperation((Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumBoolComparisonOperation)operation),
                PropertyType.EnumDouble => (int)WrapperEnumConverter.ToEnumDoubleCompareOperation((Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumDoubleComparisonOperation)operation),
                PropertyType.EnumInt => (int)WrapperEnumConverter.ToEnumIntCompareOperation((Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumIntComparisonOperation)operation),
                PropertyType.EnumString => (int)WrapperEnumConverter.ToEnumStringCompareOperation((Common.Extensions.Model.MetaInformation.EnumWithDescription.EnumStringComparisonOperation)operation),
                PropertyType.Null => operation,
                _ => throw new ArgumentOutOfRangeException(nameof(propertyType))
            };
        }

        /// <summary>
        /// API-to-wrapper direction for operations, the inverse of ToCompareOperation. A C# enum
        /// cast does not check that the integer is a defined member, so an out-of-range value
        /// reaches the converter as is. With PropertyType.Null an operation of 3 is returned as 3
        /// without conversion.
        /// </summary>
        private int FromCompareOperation(int apiOperation, PropertyType propertyType)
        {
            return propertyType switch
            {
                PropertyType.Double => (int)EnumConverter.FromDoubleCompareOperation((DoubleCompareOperation)apiOperation),
                PropertyType.String => (int)EnumConverter.FromStringCompareOperation((StringCompareOperation)apiOperation),
                PropertyType.Boolean => (int)EnumConverter.FromBooleanCompareOperation((BooleanCompareOperation)apiOperation),
                PropertyType.Color => (int)EnumConverter.FromColorCompareOperation((ColorCompareOperation)apiOperation),
                PropertyType.Optic => (int)EnumConverter.FromOpticCompareOperation((OpticCompareOperation)apiOperation),
                PropertyType.DateTime => (int)EnumConverter.FromDateTimeCompareOperation((DateTimeCompareOperation)apiOperation),
                PropertyType.Image => (int)EnumConverter.FromImageCompareOperation((ImageCompareOperation)apiOperation),
                PropertyType.Rtf => (int)EnumConverter.FromRtfCompareOperation((RtfCompareOperation)apiOperation),
                PropertyType.Enum => (int)EnumConverter.FromEnumCompareOperation((EnumCompareOperation)apiOperation),
                PropertyType.Set => (int)EnumConverter.FromSetCompareOperation((SetCompareOperation)apiOperation),
                PropertyType.Integer => (int)EnumConverter.FromIntegerCompareOperation((IntegerCompareOperation)apiOperation),
                PropertyType.Binary => (int)EnumConverter.FromBinaryCompareOperation((BinaryCompareOperation)apiOperation),
                PropertyType.Guid => (int)EnumConverter.FromGuidCompareOperation((GuidCompareOperation)apiOperation),
                PropertyType.EnumBool => (int)EnumConverter.FromEnumBoolCompareOperation((EnumBoolCompareOperation)apiOperation),
                PropertyType.EnumDouble => (int)EnumConverter.FromEnumDoubleCompareOperation((EnumDoubleCompareOperation)apiOperation),
                PropertyType.EnumInt => (int)EnumConverter.FromEnumIntCompareOperation((EnumIntCompareOperation)apiOperation),
                PropertyType.EnumString => (int)EnumConverter.FromEnumStringCompareOperation((EnumStringCompareOperation)apiOperation),
                PropertyType.Null => apiOperation,
                _ => throw new ArgumentOutOfRangeException(nameof(propertyType))
            };
        }

        /// <summary>
        /// API-to-wrapper direction for options, the inverse of ToCompareOptions. It uses the same
        /// per-type branching, passes values through for Null and throws for unlisted types such as
        /// Table.
        /// </summary>
        private int FromCompareOptions(int apiOptions, PropertyType propertyType)
        {
            return propertyType switch
            {
                PropertyType.Double => (int)EnumConverter.FromDoubleCompareOptions((DoubleCompareOptions)apiOptions),
                PropertyType.String => (int)EnumConverter.FromStringCompareOptions((StringCompareOptions)apiOptions),
                PropertyType.Boolean => (int)EnumConverter.FromBooleanCompareOptions((BooleanCompareOptions)apiOptions),
                PropertyType.Color => (int)EnumConverter.FromColorCompareOptions((ColorCompareOptions)apiOptions),
                PropertyType.Optic => (int)EnumConverter.FromOpticCompareOptions((OpticCompareOptions)apiOptions),
                PropertyType.DateTime => (int)EnumConverter.FromDateTimeCompareOptions((DateTimeCompareOptions)apiOptions),
                PropertyType.Image => (int)EnumConverter.FromImageCompareOptions((ImageCompareOptions)apiOptions),
                PropertyType.Rtf => (int)EnumConverter.FromRtfCompareOptions((RtfCompareOptions)apiOptions),
                PropertyType.Enum => (int)EnumConverter.FromEnumCompareOptions((EnumCompareOptions)apiOptions),
                PropertyType.Set => (int)EnumConverter.FromSetCompareOptions((SetCompareOptions)apiOptions),
                PropertyType.Integer => (int)EnumConverter.FromIntegerCompareOptions((IntegerCompareOptions)apiOptions),
                PropertyType.Binary => (int)EnumConverter.FromBinaryCompareOptions((BinaryCompareOptions)apiOptions),
                PropertyType.Guid => (int)EnumConverter.FromGuidCompareOptions((GuidCompareOptions)apiOptions),
                PropertyType.EnumBool => (int)EnumConverter.FromEnumBoolCompareOptions((EnumBoolCompareOptions)apiOptions),
                PropertyType.EnumDouble => (int)EnumConverter.FromEnumDoubleCompareOptions((EnumDoubleCompareOptions)apiOptions),
                PropertyType.EnumInt => (int)EnumConverter.FromEnumIntCompareOptions((EnumIntCompareOptions)apiOptions),
                PropertyType.EnumString => (int)EnumConverter.FromEnumStringCompareOptions((EnumStringCompareOptions)apiOptions),
                PropertyType.Null => apiOptions,
                _ => throw new ArgumentOutOfRangeException(nameof(propertyType))
            };
        }

        /// <summary>
        /// Maps the wrapper definition type to the PropertyType that selects a conversion branch.
        /// Unknown and any unlisted value map to Null, which makes every conversion pass integers
        /// through unchanged, and ENumSet becomes Set. Table maps to PropertyType.Table, which none
        /// of the four conversion switches list, so converting operations or options for a Table
        /// definition throws ArgumentOutOfRangeException.
        /// </summary>
        private PropertyType ConvertPropertyType(PropertyDefinitionType propertyDefinitionType)
        {
            return propertyDefinitionType switch
            {
                PropertyDefinitionType.Unknown => PropertyType.Null,
                PropertyDefinitionType.Binary => PropertyType.Binary,
                PropertyDefinitionType.Boolean => PropertyType.Boolean,
                PropertyDefinitionType.Color => PropertyType.Color,
                PropertyDefinitionType.DateTime => PropertyType.DateTime,
                PropertyDefinitionType.Enum => PropertyType.Enum,
                PropertyDefinitionType.ENumSet => PropertyType.Set,
                PropertyDefinitionType.Image => PropertyType.Image,
                PropertyDefinitionType.Double => PropertyType.Double,
                PropertyDefinitionType.Integer => PropertyType.Integer,
                PropertyDefinitionType.Optic => PropertyType.Optic,
                PropertyDefinitionType.Rtf => PropertyType.Rtf,
                PropertyDefinitionType.String => PropertyType.String,
                PropertyDefinitionType.Guid => PropertyType.Guid,
                PropertyDefinitionType.EnumBool => PropertyType.EnumBool,
                PropertyDefinitionType.EnumDouble => PropertyType.EnumDouble,
                PropertyDefinitionType.EnumInt => PropertyType.EnumInt,
                PropertyDefinitionType.EnumString => PropertyType.EnumString,
                PropertyDefinitionType.Table => PropertyType.Table,
                _ => PropertyType.Null
            };
        }
        #endregion
    }
}
