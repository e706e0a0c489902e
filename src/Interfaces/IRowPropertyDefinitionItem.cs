/*
 * Declares one deletable entry of a row property definition, with an id and an integer Position.
 * Position is tagged as a derived attribute but also declares a setter, so callers can assign it
 * through this interface.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IRowPropertyDefinitionItem : IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable, IAbleToHaveId
    {
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        int Position { get; set; }

        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem WrapperRowPropertyDefinitionItem { get; }
    }
}
