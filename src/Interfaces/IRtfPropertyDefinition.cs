/*
 * Declares a deletable, coded property definition for RTF text, together with the ways to set a
 * value on a property value owner under a contract. A value can be assigned from a plain string,
 * or from a data object first built by CreateRtfPropertyValueData. A third overload takes an
 * IWideOperation as its first argument and returns nothing.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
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
    public interface IRtfPropertyDefinition : IPropertyDefinition, IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable, ICodeableApiObject, IAbsoluteCodeableApiObject, IBaseGroupMember, IPropertyQualifier, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription
    {
        new Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IRtfPropertyDefinition WrapperRtfPropertyDefinition { get; }

        IRtfPropertyValue AssignRtfPropertyValue(IPropertyValueOwner owner, IContract contract, string value);
        /// <summary>
        /// Unlike the other two overloads, this one returns no IRtfPropertyValue, so a caller who
        /// needs the resulting value object must use one of those instead.
        /// </summary>
        void AssignRtfPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, string value);
        IRtfPropertyValue AssignRtfPropertyValue(IPropertyValueOwner owner, IContract contract, IRtfPropertyValueData data);
        /// <summary>
        /// Builds the data object accepted by the third AssignRtfPropertyValue overload, so the
        /// string can be wrapped once and then assigned.
        /// </summary>
        IRtfPropertyValueData CreateRtfPropertyValueData(string value);
    }
}
