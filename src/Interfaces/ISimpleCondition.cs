using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using SearchModel = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Представляет простое условие поиска.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISimpleCondition :
        ICondition,
        IDeleteableApiObject,
        IApiObject,
        IApiEntity,
        INotifyPropertyChanged,
        IPublisher,
        ISubscriptionMember,
        IIdentificable,
        IPropertyOwnerScope,
        IAbleToHaveId,
        ISinglePropertyValueOwner,
        IPropertyValueOwner
    {
        /// <summary>
        /// Возвращает контракт свойства, в отношении значения которого выполняется алгебраическая операция.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IContract Contract { get; }

        /// <summary>
        /// Возвращает определение свойства, входящее в состав контракта.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IPropertyDefinition Definition { get; }

        /// <summary>
        /// Возвращает конец определения линка.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        ILinkDefinitionEnd LinkDefinitionEnd { get; }

        /// <summary>
        /// Возвращает квалификатор цели поиска, определяющий свойство, используемое в условии, и его контракт.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        ISearchConditionTargetQualifier SearchConditionTargetQualifier { get; }
        
        /// <summary>
        /// Возвращает или задает операцию, выполняемую в отношении значения свойства. 
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int Operation { get; set; }

        /// <summary>
        /// Определяет характеристики простого условия.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int Options { get; set; }

        /// <summary>
        /// Возвращает значение свойства в виде поля данных.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IPropertyValue Value { get; set; }

        /// <summary>
        /// Выполняет преобразование в wrapper.
        /// </summary>
        SearchModel.ISimpleCondition WrapperSimpleCondition { get; }
    }
}
