using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Определение логического свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IBooleanPropertyDefinition : IPropertyDefinition, IDeleteableApiObject, ICodeableApiObject, IAbsoluteCodeableApiObject, IBaseGroupMember, IPropertyQualifier, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription
    {
        /// <summary>
        /// Сохранить логический объект в хранилище
        /// </summary>
        IBooleanPropertyValue AssignBooleanPropertyValue(IPropertyValueOwner owner, IContract contract, bool value);
        /// <summary>
        /// Сохранить логический объект в хранилище не сохранения данных
        /// </summary>
        void AssignBooleanPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, bool value);

        /// <summary>
        /// Сохранить логический объект в хранилище
        /// </summary>
        IBooleanPropertyValue AssignBooleanPropertyValue(IPropertyValueOwner owner, IContract contract, IBooleanPropertyValueData data);

        /// <summary>
        /// Builds yes/no value data without storing it, for the overload of
        /// AssignBooleanPropertyValue that takes data.
        /// </summary>
        IBooleanPropertyValueData CreateBooleanPropertyValueData(bool value);

        /// <summary>
        /// Properties-model view of the yes/no property definition.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties.IBooleanPropertyDefinition WrapperBooleanPropertyDefinition { get; }
    }
}
