using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Владелец группы определения связи.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ILinkDefGroupOwner : IBaseGroupOwner, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// Получить группы определения связи.
        /// </summary>
        /// <returns>Коллекция групп определения связи.</returns>
        IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroup> LinkDefGroups { get; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroupOwner
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroupOwner WrapperLinkDefGroupOwner { get; }
    }
}
