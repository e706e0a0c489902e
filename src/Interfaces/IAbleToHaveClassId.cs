using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
///     ОБЪЕКТ, ИМЕЮЩИЙ ИДЕНТИФИКАЦИОННЫЙ КЛАСС.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public partial interface IAbleToHaveClassId : IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    /// <summary>
    ///     ИДЕНТИФИКАЦИОННЫЙ КЛАСС.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    string ClassId { get; set; }

    /// <summary>
    ///     ОБЕРТКА IAbleToHaveClassId.
    /// </summary>
    Polynom.Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveClassId WrapperAbleToHaveClassId { get; }


    /// <summary>
    ///     ОБНОВИТЬ УИД ДЛЯ НАСЛЕДНИКОВ.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void RecalculateUniqueIdForInheritors();

    /// <summary>
    ///     ПОЛУЧИТЬ ИДЕНТИФИКАЦИОННЫЙ КЛАСС ОБЪЕКТА С ЗАМЕНОЙ ПЛЕЙСХОЛДЕРОВ.
    /// </summary>
    string GetEffectiveClassId();
}
