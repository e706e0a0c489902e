namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

    /// <summary>
    /// Represents the <b>Bool</b> property definition,
    /// the value of which is a value that corresponds to one of the descriptions of the predefined value list.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumBoolPropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        /// <summary>
        /// Gets the items of the property definition containing a boolean value and module usage context-specific description.
        /// </summary>
        new IModelCollection<IEnumBoolItem> Items { get; }

        /// <summary>
        /// The generated wrapper of <see cref="Bool.EnumBoolPropertyDefinition"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.IEnumBoolPropertyDefinition WrapperEnumBoolPropertyDefinition { get; }

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified boolean value.
        /// </summary>
        /// <param name="value">The boolean value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified boolean value was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(bool value);

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified boolean value and description.
        /// </summary>
        /// <param name="value">The boolean value to check in the items of the property definition.</param>
        /// <param name="description">The description of the item containing a boolean value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified boolean value and description was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(bool value, string description);

        /// <summary>
        /// Adds item containing a boolean value and description to the items of the property definition.
        /// </summary>
        /// <param name="value">The boolean value to add to the items of the property definition.</param>
        /// <param name="description">The context-specific description corresponding to the boolean value that was added to the items of the property definition.</param>
        /// <returns>Item that containing a boolean value and description.</returns>
        IEnumBoolItem AddItem(bool value, string description = null);

        /// <summary>
        /// Removes item with the specified boolean value from the items of the property definition.
        /// </summary>
        /// <param name="value">The boolean value corresponding to the item to be removed from the items of the property definition.</param>
        /// <returns><see langword="True"/>, if the item with the specified value was successfully found and removed; <see langword="false"/> if such item was not found in the items of the property definition and deletion was not carried out.</returns>
        bool RemoveItem(bool value);

        /// <summary>
        /// Assigns <see cref="Bool.EnumBoolPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a boolean value for the property value.</param>
        /// <returns>New <see cref="Bool.EnumBoolPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumBoolPropertyValue AssignEnumBoolPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumBoolItem value);

        /// <summary>
        /// Assigns <see cref="Bool.EnumBoolPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="wideOperation">The context of the wide operation to which this operation belongs (can be <see langword="null"/>).</param>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a boolean value for the property value.</param>
        void AssignEnumBoolPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, IEnumBoolItem value);

        /// <summary>
        /// Assigns <see cref="Bool.EnumBoolPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="data">The property value data.</param>
        /// <returns>New <see cref="Bool.EnumWithDescriptionPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumBoolPropertyValue AssignEnumBoolPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumBoolPropertyValueData data);

        /// <summary>
        /// Creates new instance of EnumBool property value data.
        /// </summary>
        /// <param name="value">The item of the predefined value list.</param>
        /// <returns>New instance of <see cref="IEnumPropertyValueData"/>.</returns>
        IEnumBoolPropertyValueData CreateEnumBoolPropertyValueData(IEnumBoolItem value);

        /// <summary>
        /// Creates new instance of EnumBool property value data.
        /// </summary>
        /// <param name="value">The logical value to be assigned to the property.</param>
        /// <param name="description">Description corresponding to the numeric value of the logical value item in the current context of use.</param>
        /// <returns>New instance of <see cref="IEnumWithDescriptionPropertyValueData"/>.</returns>
        IEnumBoolPropertyValueData CreateEnumBoolPropertyValueData(bool value, string description);
    }
}
