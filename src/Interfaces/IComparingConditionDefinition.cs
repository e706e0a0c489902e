/*
 * Describes a deletable, named and coded definition of a comparison between two ends of a link
 * definition. Source and Destination are those ends, Operation and Options are plain integers, and
 * CurrentType is a derived mixed comparison type. Metadata supplies the list of compare-operation
 * metadata.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.FullMdm.Classes;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface IComparingConditionDefinition : IDeleteableApiObject, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IAbleToHaveChangeableName, IAbleToHaveName, ICodeableApiObject
{
    /// <summary>
    /// Stored as a raw int, not an enum, so this interface itself places no range on it; Options
    /// below is the same.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    int Operation { get; set; }

    [MetaMemberType(MemberTypes.Attribute)]
    int Options { get; set; }

    /// <summary>
    /// Settable here, whereas IComparingCondition exposes its IsMandatory as read-only and derived.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    bool IsMandatory { get; set; }

    [MetaMemberType(MemberTypes.Role)]
    ILinkDefinition LinkDefinition { get; }

    /// <summary>
    /// Source and Destination share the end type, which in turn points back to its definition
    /// through ComparingConditionDefinition.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IComparingConditionDefinitionEnd Source { get; }

    [MetaMemberType(MemberTypes.Role)]
    IComparingConditionDefinitionEnd Destination { get; }

    [MetaMemberType(MemberTypes.Role)]
    IComparingConditionDefinitionMetadata Metadata { get; }

    [MetaMemberType(MemberTypes.DerivedAttribute)]
    Welletec.Polynom.Wrapper.FullMdm.Enums.PropertyMixedComparisonType CurrentType { get; }

    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search.IComparingConditionDefinition WrapperComparingConditionDefinition { get; }
}
