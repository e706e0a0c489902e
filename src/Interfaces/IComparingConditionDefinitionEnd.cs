using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// One side of a comparing condition definition. Its property qualifiers say which properties take
/// part on that side.
/// </summary>
[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IComparingConditionDefinitionEnd : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    [MetaMemberType(MemberTypes.Role)]
    IComparingConditionDefinition ComparingConditionDefinition { get; }

    /// <summary>
    /// Change this through the add and remove methods below, not by editing the collection.
    /// </summary>
    IModelCollection<IPropertyQualifier> PropertyQualifiers { get; }

    [MetaMemberType(MemberTypes.Role)]
    ILinkDefinitionEnd LinkDefinitionEnd { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinitionEnd WrapperComparingConditionDefinitionEnd { get; }

    /// <summary>
    /// Добавить квалификатор свойства в перечень квалификаторов свойства.
    /// </summary>
    /// <param name="propertyQualifier">Добавляемый квалификатор свойства.</param>
    /// <returns>Истина, если операция выполнена успешно, иначе ложь.</returns>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    bool AddPropertyQualifier(IPropertyQualifier propertyQualifier);

    /// <summary>
    /// Проверить, можно ли добавить квалификатор свойства в перечень квалификаторов свойства.
    /// </summary>
    /// <param name="propertyQualifier">Добавляемый квалификатор свойства.</param>
    /// <returns>Истина, если добавление возможно, иначе ложь.</returns>
    bool CanAddPropertyQualifier(IPropertyQualifier propertyQualifier);

    /// <summary>
    ///  Удалить квалификатор свойства из перечня квалификаторов свойства.
    /// </summary>
    /// <param name="propertyQualifier">Удаляемый квалификатор свойства.</param>
    /// <returns>Истина, если операция выполнена успешно, иначе ложь.</returns>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    bool RemovePropertyQualifier(IPropertyQualifier propertyQualifier);
}
