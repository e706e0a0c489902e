/*
 * Holds four integer numbers, group, catalog, reference and vault, each readable and writable on
 * its own. Because these setters exist alongside ISerialNumberOwner.DirectSetSerialNumbers, a
 * single number can be changed without touching the others. The signatures declare no range, so
 * any int value fits them.
 */
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISerialNumbers : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        [MetaMemberType(MemberTypes.Attribute)]
        int GroupNumber { get; set; }

        [MetaMemberType(MemberTypes.Attribute)]
        int CatalogNumber { get; set; }

        [MetaMemberType(MemberTypes.Attribute)]
        int ReferenceNumber { get; set; }

        [MetaMemberType(MemberTypes.Attribute)]
        int VaultNumber { get; set; }

        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumbers WrapperSerialNumbers { get; }
    }
}
