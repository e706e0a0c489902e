namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

    /// <summary>
    /// Represents the <b>Double</b> property definition,
    /// the value of which is a value that corresponds to one of the descriptions of the predefined value list.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumDoublePropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        /// <summary>
        /// Gets the items of the property definition containing a double value and module usage context-specific description.
        /// </summary>
        new IModelCollection<IEnumDoubleItem> Items { get; }

        /// <summary>
        /// The generated wrapper of <see cref="Double.EnumDoublePropertyDefinition"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.IEnumDoublePropertyDefinition WrapperEnumDoublePropertyDefinition { get; }

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified double value.
        /// </summary>
        /// <param name="value">The double value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified double value was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(double value);

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified double value and description.
        /// </summary>
        /// <param name="value">The double value to check in the items of the property definition.</param>
        /// <param name="description">The description of the item containing a double value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified <see langword="double"/> value and description was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(double value, string description);

        /// <summary>
        /// Adds item containing a double value and description to the items of the property definition.
        /// </summary>
        /// <param name="value">The double value to add to the items of the property definition.</param>
        /// <param name="description">The context-specific description corresponding to the double value that was added to the items of the property definition.</param>
        /// <returns>Item that containing a double value and description.</returns>
        IEnumDoubleItem AddItem(double value, string description = null);

        /// <summary>
        /// Removes item with the specified double value from the items of the property definition.
        /// </summary>
        /// <param name="value">The double value corresponding to the item to be removed from the items of the property definition.</param>
        /// <returns><see langword="True"/>, if the item with the specified value was successfully found and removed; <see langword="false"/> if such item was not found in the items of the property definition and deletion was not carried out.</returns>
        bool RemoveItem(double value);

        /// <summary>
        /// Assigns <see cref="Double.EnumDoublePropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a double value for the property value.</param>
        /// <returns>New <see cref="Double.EnumDoublePropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumDoublePropertyValue AssignEnumDoublePropertyValue(IPropertyValueOwner owner, IContract contract, IEnumDoubleItem value);

        /// <summary>
        /// Assigns <see cref="Double.EnumDoublePropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="wideOperation">The context of the wide operation to which this operation belongs (can be <see langword="null"/>).</param>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a double value for the property value.</param>
        void AssignEnumDoublePropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, IEnumDoubleItem value);

        /// <summary>
        /// Assigns <see cref="Double.EnumDoublePropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="data">The property value data.</param>
        /// <returns>New <see cref="Double.EnumWithDescriptionPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumDoublePropertyValue AssignEnumDoublePropertyValue(IPropertyValueOwner owner, IContract contract, IEnumDoublePropertyValueData data);

        /// <summary>
        /// Creates new instance of EnumDouble property value data.
        /// </summary>
        /// <param name="value">The item of the predefined value list.</param>
        /// <returns>New instance of <see cref="IEnumPropertyValueData"/>.</returns>
        IEnumDoublePropertyValueData CreateEnumDoublePropertyValueData(IEnumDoubleItem value);

        /// <summary>
        /// Creates new instance of EnumDouble property value data.
        /// </summary>
        /// <param name="value">The double value to be assigned to the property.</param>
        /// <param name="description">Description corresponding to the numeric value of the <see langword="double"/> value item in the current context of use.</param>
        /// <returns>New instance of <see cref="IEnumWithDescriptionPropertyValueData"/>.</returns>
        IEnumDoublePropertyValueData CreateEnumDoublePropertyValueData(double value, string description);
    }
}
