/*
 * Holds one role's boolean setting within a restricted list. Role and RestrictedList identify the
 * pair and are get-only, while Value can be read and written. IRestrictedList exposes these items
 * through RestrictedListRoleItems, and the wrapper property returns the wrapper layer's
 * IRestrictedListRoleItem type.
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
    public interface IRestrictedListRole : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        [MetaMemberType(MemberTypes.Attribute)]
        bool Value { get; set; }

        [MetaMemberType(MemberTypes.Role)]
        IRole Role { get; }

        [MetaMemberType(MemberTypes.Attribute)]
        IRestrictedList RestrictedList { get; }

        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListRoleItem WrapperRestrictedListRole { get; }
    }
}
