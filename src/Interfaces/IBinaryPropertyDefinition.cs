using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Определение бинарного свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IBinaryPropertyDefinition : IPropertyDefinition, IDeleteableApiObject, ICodeableApiObject, IAbsoluteCodeableApiObject, IBaseGroupMember, IPropertyQualifier, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription
    {
        /// <summary>
        /// Сохранить бинарный объект в хранилище
        /// </summary>
        IBinaryPropertyValue AssignBinaryPropertyValue(IPropertyValueOwner owner, IContract contract, byte[] value);

        /// <summary>
        /// Сохранить бинарный объект в хранилище не сохранения данных
        /// </summary>
        void AssignBinaryPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, byte[] value);

        /// <summary>
        /// Сохранить бинарный объект в хранилище
        /// </summary>
        IBinaryPropertyValue AssignBinaryPropertyValue(IPropertyValueOwner owner, IContract contract, IBinaryPropertyValueData data);

        /// <summary>
        /// Builds value data without storing it, for the overload of AssignBinaryPropertyValue that
        /// takes IBinaryPropertyValueData.
        /// </summary>
        IBinaryPropertyValueData CreateBinaryPropertyValueData(byte[] value);

        /// <summary>
        /// Properties-model view of the binary property definition.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties.IBinaryPropertyDefinition WrapperBinaryPropertyDefinition { get; }
    }
}
