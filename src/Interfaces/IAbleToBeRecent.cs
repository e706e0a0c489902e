using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
///     ОБЪЕКТ, СПОСОБНЫЙ БЫТЬ В НЕДАВНИХ.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public partial interface IAbleToBeRecent : IAbleToHaveName, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    /// <summary>
    ///     ОБЕРТКА IAbleToBeRecent.
    /// </summary>
    Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent.IAbleToBeRecent WrapperAbleToBeRecent { get; }
}
