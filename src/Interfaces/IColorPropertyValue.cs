/*
 * Combines a property value with color property value data, so one object serves both as a stored
 * value and as the data payload used when assigning one. It is equatable with and comparable to
 * any IPropertyValueData, and equatable with IPropertyValue.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IColorPropertyValue : IPropertyValue, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData, IEquatable<Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData>, IComparable<Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData>, IComparable, Welletec.Polynom.Common.Values.IAbstractValue, IEquatable<IPropertyValue>, Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IColorPropertyValueData
{
    /// <summary>
    /// The only member declared here; everything else comes from the inherited interfaces.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties.IColorPropertyValue WrapperColorPropertyValue { get; }
}
