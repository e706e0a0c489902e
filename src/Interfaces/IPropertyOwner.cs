using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// <docTemplate>
    /// <legend>Member {Subject} is abstract entity capable of having <xRef objName="Concept" className="Property">properties</xRef></legend>
    /// <para>
    /// For instance, this can be the concept, the product, the catalog, etc.
    /// </para>
    /// </docTemplate>
    /// <group>Properties</group>
    /// </summary>
    /// <summary>
    /// Объект который может содержать свойства
    /// </summary>
    /// <group>Свойства</group>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IPropertyOwner : IPropertyValueOwner, IAbleToHaveId
    {
        /// <summary>
        /// Реализованные контракты
        /// </summary>
        Common.Extensions.Model.IModelCollection<IContract> RealizedContracts { get; }

        /// <summary>
        /// Все контракты (реализованные и нереализованные)
        /// </summary>
        Common.Extensions.Model.IModelCollection<IContract> AllContracts { get; }

        /// <summary>
        /// Унаследованные концепты
        /// </summary>
        Common.Extensions.Model.IModelCollection<IConcept> InheritedConcepts { get; }

        /// <summary>
        /// Автоматически назначаемые концепты
        /// </summary>
        Common.Extensions.Model.IModelCollection<IConcept> AutoAppointedConcepts { get; }

        /// <summary>
        /// Все свойства объекта
        /// </summary>
        Common.Extensions.Model.IModelCollection<IProperty> Properties { get; }

        /// <summary>
        /// Контексты владельца свойств
        /// </summary>
        Common.Extensions.Model.IModelCollection<IPropertyOwnerScope> Scopes { get; }

        /// <summary>
        /// Образ, отражающий содержимое значения свойства определенного описания свойства. 
        /// Может использоваться для описания графического представления объекта в интерфейсе.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IImagePropertyValue TileImage { get; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner { get; }

        #region Operations
        /// <summary>
        /// Realizes the contract.
        /// </summary>
        /// <group>Свойства</group>
        /// <param name="contract">контракт, который нужно реализовать</param>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        IContractRealization RealizeContract(IContract contract);

        /// <summary>
        /// Derealizes the contract.
        /// </summary>
        /// <group>Свойства</group>
        /// <param name="contract">контракт, реализацию которого нужно отменить</param>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        bool DerealizeContract(IContract contract);

        /// <summary>
        /// Возвращает true, если контракт можно реализовать.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="contract">контракт, который нужно реализовать</param>
        bool CanRealizeContract(IContract contract);

        /// <summary>
        /// Возвращает true, если реализацию контракта можно отменить.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="contract">контракт, реализацию которого нужно отменить</param>
        bool CanDerealizeContract(IContract contract);
        /// <summary>
        /// Возвращает true, если объект реализовал контракт.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="contract">контракт, реализацию которого нужно проверить</param>
        bool Realizes(IContract contract);

        /// <summary>
        /// Gets the properties collection.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="options">Дополнительные опции выборки</param>
        Common.Extensions.Model.IModelCollection<IProperty> GetProperties(Enums.PropertyCollectionOptions options = Enums.PropertyCollectionOptions.Default);
        
        /// <summary>
        /// Gets the properties collection.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="contextGroup">Группа в контексте которой будут запрошены свойства</param>
        /// <param name="options">Дополнительные опции выборки</param>
        Common.Extensions.Model.IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, Enums.PropertyCollectionOptions options = Enums.PropertyCollectionOptions.Default);

        /// <summary>
        /// Создает свойство заданного описания.
        /// <group>Свойства</group>
        /// </summary>
        void CreateOwnProperty(IPropertyDefinition propertyDefinition);

        /// <summary>
        /// Создает свойства, описания которых переданы в параметр <paramref name="propertyDefinitions"/>.
        /// <group>Свойства</group>
        /// </summary>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions);

        /// <summary>
        /// Удаляет свойство заданного описания из числа собственных.
        /// <group>Свойства</group>
        /// </summary>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        bool DeleteOwnProperty(IPropertyDefinition propertyDefinition);

        /// <summary>
        /// Добавляет динамическое свойство из заданного источника свойства контракта.
        /// <group>Свойства</group>
        /// </summary>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        void AddDynamicProperty(IContractPropertySource contractPropertySource);

        /// <summary>
        /// Присваивает значение
        /// </summary>
        /// <param name="definition">Описание свойства</param>
        /// <param name="contract">Контракт</param>
        /// <param name="data">Значение</param>
        IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, Extensions.SpecInterfaces.IPropertyValueData data);

        /// <summary>
        /// Возвращает значение собственного свойства.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="propDefCode">Код свойства</param>
        IPropertyValue GetPropertyValue(string propDefCode);

        /// <summary>
        /// Возвращает свойство.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="propDefCode">Код описания свойства</param>
        /// <param name="contract">Контракт</param>
        /// <param name="ignoreEvents">Признак игнорирования событий</param>
        IProperty GetProperty(string propDefCode, IContract contract = null, bool ignoreEvents = false);

        /// <summary>
        /// Возвращает свойство.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="propertyQualifier">Квалификатор свойства</param>
        /// <param name="ignoreEvents">Признак игнорирования событий</param>
        IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false);

        /// <summary>
        /// Gets contract realization if the owner realizes the passed contract.
        /// <group>Свойства</group>
        /// </summary>
        /// <param name="contract">контракт, реализацию которого нужно найти</param>
        IContractRealization GetContractRealization(IContract contract);
        
        /// <summary>
        /// Gets owner protection.
        /// <group>Свойства</group>
        /// </summary>
        Enums.Protection GetProtection();

        /// <summary>
        /// Обновляет значении свойств ролевого типа в соответствии с инструкциями в описаниях свойств.
        /// </summary>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        void Evaluate();
        #endregion
    }
}
