namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// <docTemplate>
    /// <legend>Member {Subject} is common <entityRef entityRefFamily="Concept">concept</entityRef>'s <entityRef>property</entityRef></legend>
    /// </docTemplate>
    /// <group>Properties</group>
    /// </summary>
    /// <summary>
    /// Свойство
    /// </summary>
    /// <group>Свойства</group>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IProperty : IApiObject
    {
        /// <summary>
        /// Emits the <entityRef entityRefFamily="Concept">concept</entityRef>'s <entityRef>property</entityRef> change events for the given difference
        /// </summary>
        [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldNotBeGenerated)]
        void EmitPropertyEvents(Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.PropertyValueDifference difference);

        /// <summary>
        /// Владелец свойства.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
        IPropertyOwner Owner { get; }


        /// <summary>
        /// Отображаемое имя
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Attribute)]
        string DisplayName { get; }

        /// <summary>
        /// Контракт
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
        IContract Contract { get; }

        /// <summary>
        /// Описание свойства
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
        IPropertyDefinition Definition { get; }

        /// <summary>
        /// Информация связанного свойства
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
        ILinkedPropertyInfo LinkedPropertyInfo { get; }

        /// <summary>
        /// Значение свойства
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
        IPropertyValue Value { get; }

        /// <summary>
        /// Признак, что свойство собственное.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Attribute)]
        bool IsOwn { get; }


        /// <summary>
        /// Признак, что свойство связанное.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
        bool IsLinked { get; }

        /// <summary>
        /// Источник свойства для контракта
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
        IContractPropertySource ContractPropertySource { get; }

        /// <summary>
        /// Квалификация свойства
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.RoleDefault)]
        IPropertyQualifier Qualifier { get; }

        /// <summary>
        /// Атрибуты вычисления свойства
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IEvaluationPropertyInfo EvaluationPropertyInfo { get; }

        /// <summary>
        /// Идентификатор
        /// </summary>
        System.Guid Id { get; }

        /// <summary>
        /// Указатель на объект в слое модели
        /// </summary>
        Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty WrapperProperty { get; }

        /// <summary>
        /// Присваивает значение
        /// </summary>
        /// <param name="data">Значение</param>
        IPropertyValue AssignPropertyValue(Extensions.SpecInterfaces.IPropertyValueData data);

        /// <summary>
        /// Обновляет значение атрибута, в соответствии с инструкцией его вычисления.
        /// </summary>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        void Evaluate();
    }
}
