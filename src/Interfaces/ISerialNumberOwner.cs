/*
 * Describes an object that owns a set of four serial numbers, read through SerialNumbers.
 * DirectSetSerialNumbers writes all four in one call, taking them in the order vault, reference,
 * catalog, group, which is the reverse of the order in which ISerialNumbers declares them.
 */
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ISerialNumberOwner : IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        [MetaMemberType(MemberTypes.Role)]
        ISerialNumbers SerialNumbers { get; }

        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumberOwner WrapperSerialNumberOwner { get; }
        void DirectSetSerialNumbers(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber);
    }
}
