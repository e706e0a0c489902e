using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// <docTemplate>
    /// <legend>Member {Subject} is common <entityRef entityRefFamily="Concept">concept</entityRef>'s <xMember objName="Concept" className="PropertyDefinition">property definition</xMember></legend>
    /// </docTemplate>
    /// <group>Properties</group>
    /// </summary>
    /// <summary>
    /// Описание свойства.
    /// </summary>
    /// <group>Свойства</group>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IPropertyDefinition : IDeleteableApiObject, ICodeableApiObject, IBaseGroupMember, IPropertyQualifier, IAbleToHaveChangeableName, IAbleToHaveDescription
    {
        /// <summary>
        /// Возвращает описание по умолчанию в виде нетипизрированного значения.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Derived)]
        Extensions.SpecInterfaces.IPropertyValueData DefaultPropertyValue { get; }

        /// <summary>
        /// Проверка значения свойства на наличие по хэш-кодам.
        /// </summary>
        /// <param name="hash">Хэш-код для фильтрации</param>
        /// <param name="bigHash">Хэш-код для фильтрации</param>
        [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldNotBeGeneratedInApi)]
        bool CheckPropValueExists(int hash, System.Guid bigHash);

        /// <summary>
        /// Проверяет были ли использованы значения этого описания свойства.
        /// </summary>
        [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldNotBeGeneratedInApi)]
        bool CheckHasValues();
        
        /// <summary>
        /// Получает признак того, были ли использованы значения этого описания свойства.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Derived)]
        bool HasValues { get; }

        /// <summary>
        /// Контракты использующие это описание свойства
        /// </summary>
        Common.Extensions.Model.IModelCollection<IContract> ContractsWhereThisPropertyDefinitionIsUsed { get; }

        /// <summary>
        /// Тип
        /// </summary>
        Enums.PropertyType Type { get; }

        /// <summary>
        /// Группа в которой находится описание свойства
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IPropDefGroup OwnerGroup { get; set; }

        /// <summary>
        /// Получает статистику использования значений описания свойства.
        /// </summary>
        IReadOnlyList<IStatisticItem> Statistic { get; }

        /// <summary>
        /// Получает ссылку на объект в слое модели.
        /// </summary>
        Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition WrapperPropertyDefinition { get; }

        /// <summary>
        /// Получает метаданные описания свойства.
        /// </summary>
        IPropertyDefinitionMetadata GetMetadata();

        /// <summary>
        /// Проверяет можно ли заменить тип описания СП.
        /// </summary>
        /// <param name="newType">Новый тип описания</param>
        bool CanChangeType(Enums.PropertyType newType);

        /// <summary>
        /// Заменяет тип описания на указанный.
        /// </summary>
        /// <param name="newType">Новый тип описания</param>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        IPropertyDefinition ChangeType(Enums.PropertyType newType);

        /// <summary>
        /// Присваивает значение
        /// </summary>
        /// <param name="owner">Владелец свойства</param>
        /// <param name="contract">Контракт</param>
        /// <param name="data">Значение</param>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        IPropertyValue AssignPropertyValue(IPropertyValueOwner owner, IContract contract, Extensions.SpecInterfaces.IPropertyValueData data);

        /// <summary>
        /// Перемещает описание свойства в выбранную группу свойств
        /// </summary>
        /// <param name="destinationPropDefGroup">Группа свойств в которую нужно переместить описание. Если null, то переместит в корень.</param>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        void MoveTo(IPropDefGroup destinationPropDefGroup);

        /// <summary>
        /// Проверяет можно ли переместить описание свойства в выбранную группу свойств.
        /// </summary>
        /// <param name="destinationPropDefGroup">Группа свойств в которую нужно переместить описание. Если null, то переместит в корень.</param>
        bool CanMoveTo(IPropDefGroup destinationPropDefGroup);
    }
}
