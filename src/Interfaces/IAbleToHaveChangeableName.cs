using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
///     ОБЪЕКТ, ИМЕЮЩИЙ ИЗМЕНЯЕМОЕ ИМЯ.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public partial interface IAbleToHaveChangeableName : IAbleToHaveName, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    /// <summary>
    ///     НАИМЕНОВАНИЕ ЭЛЕМЕНТА.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    ///     ОБЕРТКА IAbleToHaveChangeableName.
    /// </summary>
    Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName { get; }
}
