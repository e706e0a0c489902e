namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

    /// <summary>
    /// Represents the <b>String</b> property definition,
    /// the value of which is a value that corresponds to one of the descriptions of the predefined value list.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumStringPropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        /// <summary>
        /// Gets the items of the property definition containing a string value and module usage context-specific description.
        /// </summary>
        new IModelCollection<IEnumStringItem> Items { get; }

        /// <summary>
        /// The generated wrapper of <see cref="String.EnumStringPropertyDefinition"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.IEnumStringPropertyDefinition WrapperEnumStringPropertyDefinition { get; }

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified string value.
        /// </summary>
        /// <param name="value">The string value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified string value was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(string value);

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified string value and description.
        /// </summary>
        /// <param name="value">The string value to check in the items of the property definition.</param>
        /// <param name="description">The description of the item containing a string value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified string value and description was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(string value, string description);

        /// <summary>
        /// Adds item containing a string value and description to the items of the property definition.
        /// </summary>
        /// <param name="value">The string value to add to the items of the property definition.</param>
        /// <param name="description">The context-specific description corresponding to the string value that was added to the items of the property definition.</param>
        /// <returns>Item that containing a string value and description.</returns>
        IEnumStringItem AddItem(string value, string description = null);

        /// <summary>
        /// Removes item with the specified string value from the items of the property definition.
        /// </summary>
        /// <param name="value">The string value corresponding to the item to be removed from the items of the property definition.</param>
        /// <returns><see langword="True"/>, if the item with the specified value was successfully found and removed; <see langword="false"/> if such item was not found in the items of the property definition and deletion was not carried out.</returns>
        bool RemoveItem(string value);

        /// <summary>
        /// Assigns <see cref="String.EnumStringPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a string value for the property value.</param>
        /// <returns>New <see cref="String.EnumStringPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumStringPropertyValue AssignEnumStringPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumStringItem value);

        /// <summary>
        /// Assigns <see cref="String.EnumStringPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="wideOperation">The context of the wide operation to which this operation belongs (can be <see langword="null"/>).</param>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a string value for the property value.</param>
        void AssignEnumStringPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, IEnumStringItem value);

        /// <summary>
        /// Assigns <see cref="String.EnumStringPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="data">The property value data.</param>
        /// <returns>New <see cref="String.EnumWithDescriptionPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumStringPropertyValue AssignEnumStringPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumStringPropertyValueData data);

        /// <summary>
        /// Creates new instance of EnumString property value data.
        /// </summary>
        /// <param name="value">The item of the predefined value list.</param>
        /// <returns>New instance of <see cref="IEnumPropertyValueData"/>.</returns>
        IEnumStringPropertyValueData CreateEnumStringPropertyValueData(IEnumStringItem value);

        /// <summary>
        /// Creates new instance of EnumString property value data.
        /// </summary>
        /// <param name="value">The string value to be assigned to the property.</param>
        /// <param name="description">Description corresponding to the numeric value of the string value item in the current context of use.</param>
        /// <returns>New instance of <see cref="IEnumWithDescriptionPropertyValueData"/>.</returns>
        IEnumStringPropertyValueData CreateEnumStringPropertyValueData(string value, string description);
    }
}
