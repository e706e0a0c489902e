namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

    /// <summary>
    /// Represents the <b>Int</b> property definition,
    /// the value of which is a value that corresponds to one of the descriptions of the predefined value list.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumIntPropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        /// <summary>
        /// Gets the items of the property definition containing a int value and module usage context-specific description.
        /// </summary>
        new IModelCollection<IEnumIntItem> Items { get; }

        /// <summary>
        /// The generated wrapper of <see cref="Int.EnumIntPropertyDefinition"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.IEnumIntPropertyDefinition WrapperEnumIntPropertyDefinition { get; }

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified int value.
        /// </summary>
        /// <param name="value">The int value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified int value was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(int value);

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified int value and description.
        /// </summary>
        /// <param name="value">The int value to check in the items of the property definition.</param>
        /// <param name="description">The description of the item containing a int value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified int value and description was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(int value, string description);

        /// <summary>
        /// Adds item containing a int value and description to the items of the property definition.
        /// </summary>
        /// <param name="value">The int value to add to the items of the property definition.</param>
        /// <param name="description">The context-specific description corresponding to the int value that was added to the items of the property definition.</param>
        /// <returns>Item that containing a int value and description.</returns>
        IEnumIntItem AddItem(int value, string description = null);

        /// <summary>
        /// Removes item with the specified int value from the items of the property definition.
        /// </summary>
        /// <param name="value">The int value corresponding to the item to be removed from the items of the property definition.</param>
        /// <returns><see langword="True"/>, if the item with the specified value was successfully found and removed; <see langword="false"/> if such item was not found in the items of the property definition and deletion was not carried out.</returns>
        bool RemoveItem(int value);

        /// <summary>
        /// Assigns <see cref="Int.EnumIntPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a int value for the property value.</param>
        /// <returns>New <see cref="Int.EnumIntPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumIntPropertyValue AssignEnumIntPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumIntItem value);

        /// <summary>
        /// Assigns <see cref="Int.EnumIntPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="wideOperation">The context of the wide operation to which this operation belongs (can be <see langword="null"/>).</param>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a int value for the property value.</param>
        void AssignEnumIntPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, IEnumIntItem value);

        /// <summary>
        /// Assigns <see cref="Int.EnumIntPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="data">The property value data.</param>
        /// <returns>New <see cref="Int.EnumWithDescriptionPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumIntPropertyValue AssignEnumIntPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumIntPropertyValueData data);

        /// <summary>
        /// Creates new instance of EnumInt property value data.
        /// </summary>
        /// <param name="value">The item of the predefined value list.</param>
        /// <returns>New instance of <see cref="IEnumPropertyValueData"/>.</returns>
        IEnumIntPropertyValueData CreateEnumIntPropertyValueData(IEnumIntItem value);

        /// <summary>
        /// Creates new instance of EnumInt property value data.
        /// </summary>
        /// <param name="value">The int value to be assigned to the property.</param>
        /// <param name="description">Description corresponding to the numeric value of the int value item in the current context of use.</param>
        /// <returns>New instance of <see cref="IEnumWithDescriptionPropertyValueData"/>.</returns>
        IEnumIntPropertyValueData CreateEnumIntPropertyValueData(int value, string description);
    }
}
