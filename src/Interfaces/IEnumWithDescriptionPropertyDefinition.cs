namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

    /// <summary>
    /// The abstract definition property, which type is a predefined list with a description
    /// whose consists of <see langword="value"/> and <see langword="description"/> pairs.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumWithDescriptionPropertyDefinition : IRowPropertyDefinition
    {
        /// <summary>
        /// Gets the items of the property definition containing a value and module usage context-specific description.
        /// </summary>
        IModelCollection<IEnumWithDescriptionItem> Items { get; }

        /// <summary>
        /// The generated wrapper of <see cref="EnumWithDescriptionPropertyDefinition"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.IEnumWithDescriptionPropertyDefinition WrapperEnumWithDescriptionPropertyDefinition { get; }

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified value.
        /// </summary>
        /// <param name="value">The value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified value was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(object value);

        /// <summary>
        /// Checks if the items of the property definition contains the item with the specified value and description.
        /// </summary>
        /// <param name="value">The value to check in the items of the property definition.</param>
        /// <param name="description">The description of the item containing a value to check in the items of the property definition.</param>
        /// <returns><see langword="True"/>, if item with specified value and description was found; otherwise, <see langword="false"/>.</returns>
        bool Contains(object value, string description);

        /// <summary>
        /// Adds item containing a value and description to the items of the property definition.
        /// </summary>
        /// <param name="value">The value to add to the items of the property definition.</param>
        /// <param name="description">The context-specific description corresponding to the value that was added to the items of the property definition.</param>
        /// <returns>Item that containing a value and description.</returns>
        IEnumWithDescriptionItem AddItem(object value, string description = null);

        /// <summary>
        /// Removes item with the specified value from the items of the property definition.
        /// </summary>
        /// <param name="value">The given value corresponding to the item to be removed from the items of the property definition.</param>
        /// <returns><see langword="True"/>, if the item with the specified value was successfully found and removed; <see langword="false"/> if such item was not found in the items of the property definition and deletion was not carried out.</returns>
        bool RemoveItem(object value);

        /// <summary>
        /// Assigns <see cref="EnumWithDescriptionPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a value for the property value.</param>
        /// <returns>New <see cref="EnumWithDescriptionPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumWithDescriptionPropertyValue AssignEnumWithDescriptionPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumWithDescriptionItem value);

        /// <summary>
        /// Assigns <see cref="EnumWithDescriptionPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="wideOperation">The context of the wide operation to which this operation belongs (can be <see langword="null"/>).</param>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The predefined list item containing a value for the property value.</param>
        void AssignEnumWithDescriptionPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, IEnumWithDescriptionItem value);

        /// <summary>
        /// Assigns <see cref="EnumWithDescriptionPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="data">The property value data.</param>
        /// <returns>New <see cref="EnumWithDescriptionPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumWithDescriptionPropertyValue AssignEnumWithDescriptionPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumWithDescriptionPropertyValueData data);

        /// <summary>
        /// Creates new instance of enum with description property value data.
        /// </summary>
        /// <param name="value">The item from the list of predefined values.</param>
        /// <returns>New instance of <see cref="IEnumWithDescriptionPropertyValueData"/>.</returns>
        IEnumWithDescriptionPropertyValueData CreateEnumWithDescriptionPropertyValueData(IEnumWithDescriptionItem value);
    }
}
