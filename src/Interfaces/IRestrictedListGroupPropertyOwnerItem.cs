/*
 * Links one restricted list to one group property owner and carries a settable boolean Value for
 * that pair. Both ends are get-only, so through this interface the pairing of an item stays fixed
 * and only Value can change. IRestrictedListRole follows the same pattern for roles.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using System;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IRestrictedListGroupPropertyOwnerItem : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        [MetaMemberType(MemberTypes.Attribute)]
        IRestrictedList RestrictedList { get; }

        [MetaMemberType(MemberTypes.Attribute)]
        IGroupPropertyOwner GroupPropertyOwner { get; }

        [MetaMemberType(MemberTypes.Attribute)]
        bool Value { get; set; }

        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListGroupPropertyOwnerItem WrapperRestrictedListGroupPropertyOwnerItem { get; }
    }
}
