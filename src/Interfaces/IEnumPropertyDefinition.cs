namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    using Welletec.Polynom.Wrapper.Common.Extensions.Model;
    using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

    /// <summary>
    /// Represents the <b>Enum</b> property definition, the value of which is a value that corresponds to one of the items of the predefined value list.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEnumPropertyDefinition : ISimpleRowPropertyDefinition
    {
        /// <summary>
        /// Gets the items of the property definition containing a string value and module usage context-specific description.
        /// </summary>
        new IModelCollection<IEnumPropertyDefinitionItem> Items { get; }

        /// <summary>
        /// The generated wrapper of <see cref="Enum.EnumPropertyDefinition"/>.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.IEnumPropertyDefinition WrapperEnumPropertyDefinition { get; }

        /// <summary>
        /// Adds item containing a string and description to the items of the property definition.
        /// </summary>
        /// <param name="item">Item to add to the items of the property definition.</param>
        /// <returns>Item that containing a <see langword="string"/> and description.</returns>
        IEnumPropertyDefinitionItem AddItem(string item);

        /// <summary>
        /// Assigns <see cref="Enum.EnumPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The <see langword="string"/> value for the property.</param>
        /// <returns>New <see cref="Enum.EnumPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumPropertyValue AssignEnumPropertyValue(IPropertyValueOwner owner, IContract contract, string value);

        /// <summary>
        /// Assigns <see cref="Enum.EnumPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="wideOperation">The context of the wide operation to which this operation belongs (can be <see langword="null"/>).</param>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="value">The <see langword="string"/> value for the property.</param>
        void AssignEnumPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, string value);

        /// <summary>
        /// Assigns <see cref="Enum.EnumPropertyValue"/> to the specified property value owner.
        /// </summary>
        /// <param name="owner">The property value owner for which a property value should be assigned.</param>
        /// <param name="contract">The contract of the property that used for this value.</param>
        /// <param name="data">The property value data.</param>
        /// <returns>New <see cref="Enum.EnumPropertyValue"/> that belongs to the <paramref name="owner"/>.</returns>
        IEnumPropertyValue AssignEnumPropertyValue(IPropertyValueOwner owner, IContract contract, IEnumPropertyValueData data);

        /// <summary>
        /// Creates new instance of enum property value data.
        /// </summary>
        /// <param name="value">The item of the predefined value list.</param>
        /// <returns>New instance of <see cref="IEnumPropertyValueData"/>.</returns>
        IEnumPropertyValueData CreateEnumPropertyValueData(string value);
    }
}
