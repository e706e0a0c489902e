using System;
using Welletec.Polynom.Wrapper.Extensions.Properties;
using Welletec.Polynom.Wrapper.Extensions.Properties.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Interface for double properties definition.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDoublePropertyDefinition : IPropertyDefinition, ICodeableApiObject, IDeleteableApiObject
	{
		/// <summary>
		/// Gets a linked to the property measure entity.
		/// </summary>
		[MetaMemberType(MemberTypes.RoleDefault)]
		IMeasureEntity? MeasureEntity { get; set; }

		/// <summary>
		/// Allows you to work with a wrapper object corresponding to the selected property definition.
		/// </summary>
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyDefinition WrapperDoublePropertyDefinition { get; }

		/// <summary>
		/// Initializes the machine learning data to assign the value of the property.
		/// </summary>
		/// <param name="value">The value of the property.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns>The property value.</returns>
		[Obsolete("Became obsolete in version 23")]
		IDoublePropertyValueData CreateDoublePropertyValueData(double value, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Initializes the machine learning data to assign a range of property values.
		/// </summary>
		/// <param name="minValue">The minimum value of the property.</param>
		/// <param name="maxValue">The maximum value of the property.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		[Obsolete("Became obsolete in version 23")]
		IDoublePropertyValueData CreateDoublePropertyValueData(double minValue, double maxValue, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Initializes the machine learning data to assign the property value with tolerance.
		/// </summary>
		/// <param name="value">The property value.</param>
		/// <param name="lowerTolerance">The lower tolerance.</param>
		/// <param name="upperTolerance">The upper tolerance.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		[Obsolete("Became obsolete in version 23")]
		IDoublePropertyValueData CreateDoublePropertyValueData(double value, double lowerTolerance, double upperTolerance, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Initializes the data of the value of the property of all modes is available (range/tolerance/etc. - base on the mode).
		/// </summary>
		/// <param name="mode">The property mode.</param>
		/// <param name="value">The property value.</param>
		/// <param name="minValue">The minimum or lower value, depending on the mode.</param>
		/// <param name="maxValue">The maximum, depending on the mode.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		[Obsolete("Became obsolete in version 23")]
		IDoublePropertyValueData CreateDoublePropertyValueData(DoublePropertyMode mode, double value, double minValue, double maxValue, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Change the linked measure entity.
		/// </summary>
		/// <param name="measureEntity">The new measure entity.</param>
		/// <param name="measureUnit">Measure unit.</param>
		IAsyncOperation ChangeMeasureEntityAsync(IMeasureEntity measureEntity, IMeasureUnit? measureUnit);

		/// <summary>
		/// Assigns a simple value of a property.
		/// </summary>
		/// <param name="owner">The referenced object.</param>
		/// <param name="contract">The contract..</param>
		/// <param name="value">The value.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		IDoublePropertyValue AssignDoublePropertyValue(IPropertyValueOwner owner, IContract contract, double value, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Assigns a simple value of a property.
		/// </summary>
		/// <param name="wideOperation">The operation logging wrapper.</param>
		/// <param name="owner">The referenced object.</param>
		/// <param name="contract">The contract.</param>
		/// <param name="value">The value.</param>
		/// <param name="measureUnit">Measure unit.</param>
		void AssignDoublePropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, double value, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Assigns a range of property values.
		/// </summary>
		/// <param name="owner">The referenced object.</param>
		/// <param name="contract">The contract.</param>
		/// <param name="minValue">The minimum value of the range.</param>
		/// <param name="maxValue">The maximum value of the range.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		IDoublePropertyValue AssignDoublePropertyValue(IPropertyValueOwner owner, IContract contract, double minValue, double maxValue, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Assigns a range of property values.
		/// </summary>
		/// <param name="wideOperation">The operation logging wrapper.</param>
		/// <param name="owner">The referenced object.</param>
		/// <param name="contract">The contract.</param>
		/// <param name="minValue">The minimum value of the range.</param>
		/// <param name="maxValue">The maximum value of the range.</param>
		/// <param name="measureUnit">Measure unit.</param>
		void AssignDoublePropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, double minValue, double maxValue, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Assigns a value of the property with tolerance.
		/// </summary>
		/// <param name="owner">The referenced object.</param>
		/// <param name="contract">The contract.</param>
		/// <param name="value">The value.</param>
		/// <param name="lowerTolerance">The lower tolerance.</param>
		/// <param name="upperTolerance">The upper tolerance.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		IDoublePropertyValue AssignDoublePropertyValue(IPropertyValueOwner owner, IContract contract, double value, double lowerTolerance, double upperTolerance, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Assigns a value to the property..
		/// </summary>
		/// <param name="owner">The referenced object.</param>
		/// <param name="contract">The contract.</param>
		/// <param name="mode">Property mode.</param>
		/// <param name="value">The value.</param>
		/// <param name="minValue">The minimum value.</param>
		/// <param name="maxValue">The maximum value.</param>
		/// <param name="measureUnit">Measure unit.</param>
		IDoublePropertyValue AssignDoublePropertyValue(IPropertyValueOwner owner, IContract contract, DoublePropertyMode mode, double value, double minValue, double maxValue, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Assigns a value of the property with tolerance.
		/// </summary>
		/// <param name="wideOperation">The operation logging wrapper.</param>
		/// <param name="owner">The referenced object.</param>
		/// <param name="contract">The contract.</param>
		/// <param name="value">The value.</param>
		/// <param name="lowerTolerance">The lower tolerance.</param>
		/// <param name="upperTolerance">The upper tolerance.</param>
		/// <param name="measureUnit">Measure unit.</param>
		void AssignDoublePropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, double value, double lowerTolerance, double upperTolerance, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Assigns a value to the property.
		/// </summary>
		/// <param name="wideOperation">The operation logging wrapper.</param>
		/// <param name="owner">The referenced object.</param>
		/// <param name="contract">The contract.</param>
		/// <param name="mode">Property mode.</param>
		/// <param name="value">The value.</param>
		/// <param name="minValue">The minimum value.</param>
		/// <param name="maxValue">The maximum value.</param>
		/// <param name="measureUnit">Measure unit.</param>
		void AssignDoublePropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, DoublePropertyMode mode, double value, double minValue, double maxValue, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Assigns the property value according to the specified machine learning information.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="contract">The contract.</param>
		/// <param name="data">Structure of machine learning.</param>
		IDoublePropertyValue AssignDoublePropertyValue(IPropertyValueOwner owner, IContract contract, IDoublePropertyValueData data);

		/// <summary>
		/// Initializes the machine learning data to assign the value of the property.
		/// </summary>
		/// <param name="value">The value of the property.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns>The property value in the simple mode.</returns>
		IDoublePropertyValueData CreateDoublePropertyValueSimpleData(double value, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Initializes the machine learning data to assign a range of property values.
		/// </summary>
		/// <param name="minValue">The minimum value of the property.</param>
		/// <param name="maxValue">The maximum value of the property.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		IDoublePropertyValueData CreateDoublePropertyValueRangeData(double minValue, double maxValue, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Initializes the machine learning data to assign the property value with tolerance.
		/// </summary>
		/// <param name="value">The property value.</param>
		/// <param name="lowerTolerance">The lower tolerance.</param>
		/// <param name="upperTolerance">The upper tolerance.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		IDoublePropertyValueData CreateDoublePropertyValueToleranceData(double value, double lowerTolerance, double upperTolerance, IMeasureUnit? measureUnit = null);

		/// <summary>
		/// Initializes the data of the value of the property of all modes is available (range/tolerance/etc. - base on the mode).
		/// </summary>
		/// <param name="value">The property value.</param>
		/// <param name="minValue">The minimum or lower value, depending on the mode.</param>
		/// <param name="maxValue">The maximum, depending on the mode.</param>
		/// <param name="measureUnit">Measure unit.</param>
		/// <returns></returns>
		IDoublePropertyValueData CreateDoublePropertyValueNumberInRangeData(double value, double minValue, double maxValue, IMeasureUnit? measureUnit = null);
	}
}
