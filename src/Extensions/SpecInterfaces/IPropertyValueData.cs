/*
 * Declares the typed property value contracts. The base IPropertyValueData carries the definition,
 * the property type, a null flag, equality and ordering, a hash, a signature and a proxy. Each
 * subtype adds its own strongly typed payload. The enum-with-description family redeclares Value
 * with new to narrow it to bool, double, int or string items. Binary and image data go through
 * IRawPropertyValueData, which is IDisposable. Alongside these sit metadata for comparison
 * operations and their options, column data for table values, an RTF string holder, and a runnable
 * wide operation.
 */
using System.Collections.Generic;
using System.Drawing;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Common.Values.EnumWithDescription;
using Welletec.Polynom.Common.Values.EnumWithDescription.Bool;
using Welletec.Polynom.Common.Values.EnumWithDescription.Double;
using Welletec.Polynom.Common.Values.EnumWithDescription.Int;
using Welletec.Polynom.Common.Values.EnumWithDescription.String;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using IEnumWithDescriptionItem = Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem;
using IPropertyDefinitionMetadata = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinitionMetadata;
using IEnumBoolItem = Welletec.Polynom.Common.Values.EnumWithDescription.Bool.IEnumBoolItem;
using IEnumDoubleItem = Welletec.Polynom.Common.Values.EnumWithDescription.Double.IEnumDoubleItem;
using IEnumIntItem = Welletec.Polynom.Common.Values.EnumWithDescription.Int.IEnumIntItem;
using IEnumStringItem = Welletec.Polynom.Common.Values.EnumWithDescription.String.IEnumStringItem;

namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

/// <summary>
/// Adds nothing to the raw byte payload; the separate interface only marks the value as binary.
/// </summary>
public interface IBinaryPropertyValueData : IRawPropertyValueData
{
}

public interface IBooleanPropertyValueData : IPropertyValueData
{
    bool Value { get; }
}

public interface IColorPropertyValueData : IPropertyValueData
{
    Color Color { get; }
}

/// <summary>
/// Pairs an integer operation code with its property definition, display name and the options it
/// allows.
/// </summary>
public interface ICompareOperationMetadata
{
    IPropertyDefinitionMetadata PropertyDefinitionMetadata { get; }
    int Operation { get; }
    bool IsNullValue { get; }
    string DisplayName { get; }
    IList<ICompareOptionMetadata> CompareOptionsMetadata { get; }
}

public interface ICompareOptionMetadata
{
    /// <summary>
    /// Settable back-reference to the owning operation metadata, so an option and its operation can
    /// point at each other.
    /// </summary>
    ICompareOperationMetadata CompareOperationMetadata { get; set; }
    int Option { get; }
    string DisplayName { get; }
}

public interface IDateTimePropertyValueData : IPropertyValueData
{
    DateTime Value { get; }
    /// <summary>
    /// Flags whether the time part of Value is meaningful.
    /// </summary>
    bool UseTime { get; }
}

public interface IDoublePropertyValueData : IPropertyValueData
{
    double Value { get; }
    double MinValue { get; }
    double MaxValue { get; }
    double LowerTolerance { get; }
    double UpperTolerance { get; }
    /// <summary>
    /// Besides the plain Value, range and tolerance bounds are carried; Mode and MeasureUnit go
    /// with them.
    /// </summary>
    DoublePropertyMode Mode { get; }
    IMeasureUnit MeasureUnit { get; }
}

public interface IEnumBoolPropertyValueData : IEnumWithDescriptionPropertyValueData
{
    /// <summary>
    /// Redeclared with new, so reading Value through this interface gives the bool item type, while
    /// through IEnumWithDescriptionPropertyValueData it gives the general item type.
    /// </summary>
    new IEnumBoolItem Value { get; }
}

public interface IEnumDoublePropertyValueData : IEnumWithDescriptionPropertyValueData
{
    new IEnumDoubleItem Value { get; }
}

public interface IEnumIntPropertyValueData : IEnumWithDescriptionPropertyValueData
{
    new IEnumIntItem Value { get; }
}

/// <summary>
/// Holds an enum value as a plain string, unlike the description-item family.
/// </summary>
public interface IEnumPropertyValueData : IPropertyValueData
{
    string Value { get; }
}

public interface IEnumStringPropertyValueData : IEnumWithDescriptionPropertyValueData
{
    new IEnumStringItem Value { get; }
}

public interface IEnumWithDescriptionPropertyValueData : IPropertyValueData
{
    new IEnumWithDescriptionItem Value { get; }
}

public interface IGuidPropertyValueData : IPropertyValueData
{
    Guid Value { get; }
}

public interface IImagePropertyValueData : IRawPropertyValueData
{
}

public interface IIntegerPropertyValueData : IPropertyValueData
{
    int Value { get; }
}

public interface IOpticPropertyValueData : IPropertyValueData
{
    double Ambient { get; }
    double Diffuse { get; }
    double Emission { get; }
    double Shininess { get; }
    double Specularity { get; }
    double Transparency { get; }
}

/// <summary>
/// Implements both generic and non-generic IComparable as well as IEquatable, so values can be
/// sorted and compared. SameAs is a separate comparison beside Equals.
/// </summary>
public interface IPropertyValueData : IAbstractValue, IEquatable<IPropertyValueData>, IComparable<IPropertyValueData>, IComparable
{
    IPropertyDefinition Definition { get; }
    PropertyType Type { get; }

    /// <summary>
    /// Paired with Proxy below, which holds the proxy used when this flag is set.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
    bool NeedUseProxy { get; }

    bool IsNull { get; }
    bool SameAs(IPropertyValueData other);

    [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
    int Hash { get; }

    [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
    Guid Signature { get; }

    [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
    PropertyValueProxy Proxy { get; }
}

/// <summary>
/// IDisposable, so holders of binary or image values are expected to dispose them; IsEmpty is
/// exposed separately from IsNull.
/// </summary>
public interface IRawPropertyValueData : IPropertyValueData, IDisposable
{
    byte[] Value { get; }
    bool IsEmpty { get; }
}

public interface IRtfPropertyValueData : IPropertyValueData
{
    string Value { get; }

    /// <summary>
    /// Gives the RTF content without formatting.
    /// </summary>
    string ToPlainText();
}

/// <summary>
/// Unlike IRtfPropertyValueData, Value here is settable.
/// </summary>
public interface IRtfString
{
    string Value { get; set; }

    string ToPlainText();
}

public interface ISetPropertyValueData : IPropertyValueData
{
    /// <summary>
    /// Holds several string values instead of one.
    /// </summary>
    IList<string> Values { get; }
}

public interface IStringPropertyValueData : IPropertyValueData
{
    string Value { get; }
}

public interface ITablePropertyValueColumnData
{
    IFormula Formula { get; set; }
    IMeasureUnit MeasureUnit { get; set; }
    int Width { get; set; }
    /// <summary>
    /// All column settings are settable; this flag sits beside Formula for the case where the
    /// formula is overridden by null.
    /// </summary>
    bool IsFormulaOverriddenByNull { get; set; }
}

public interface ITablePropertyValueData : IPropertyValueData
{
    /// <summary>
    /// Jagged array of IAbstractValue cells, so cells can hold values of different kinds.
    /// </summary>
    IAbstractValue[][] Value { get; }
    ITablePropertyValueColumnData[] ColumnDatas { get; }
}

public interface IWideOperation
{
    /// <summary>
    /// Single parameterless entry point; the work done is set by each implementation.
    /// </summary>
    void Run();
}
