/*
 * Models a named, coded, deletable restricted list with a description, a mandatory flag, per-role
 * items, a set of group property owners and read-only statistics. The Owners property has no
 * setter, and AddOwner and RemoveOwner are the list's own means of changing its owners; both carry
 * the Unsafe operation option.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IRestrictedList : IAbleToHaveChangeableName, IAbleToHaveName, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable, IAbleToHaveDescription, ICodeableApiObject, IDeleteableApiObject
    {
        /// <summary>
        /// Each IRestrictedListRole item pairs one role with a boolean Value and points back to
        /// this list through its RestrictedList property.
        /// </summary>
        IModelCollection<IRestrictedListRole> RestrictedListRoleItems { get; }

        [MetaMemberType(MemberTypes.Attribute)]
        bool IsMandatory { get; set; }

        IModelCollection<IGroupPropertyOwner> Owners { get; }

        /// <summary>
        /// Typed as IReadOnlyList, so callers can read statistic items but cannot add or remove
        /// them through this property.
        /// </summary>
        IReadOnlyList<IStatisticItem> Statistic { get; }

        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedList WrapperRestrictedList { get; }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        void AddOwner(IGroupPropertyOwner owner);
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void RemoveOwner(IGroupPropertyOwner owner);
    }
}
