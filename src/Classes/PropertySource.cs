/*
 * Adapts a search-model property source into the API property source. The constructor stores the
 * wrapped source and subscribes MainPropertySubscriber to it at API priority. It then sets an
 * identifier when ObjectType names this type. Role properties and the lookup methods pass wrapped
 * references through the factory and cast the result with 'as', so a mismatched type comes back as
 * null. Each Update overload unwraps its arguments and hands them, with the wrapped source, to
 * UpdatePropertySource on the source's owner contract. Liveness and derived signing are forwarded
 * to the wrapped source.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model;
using Welletec.Polynom.Wrapper.Tickets.Infrastructure;
using System;
using CommonModel = Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Codification = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Search = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class PropertySource : ApiObject, IPropertySource
{
	#region Constructor
	
    private readonly IFullMdmFactory _factory;

    public PropertySource(Search.IPropertySource wrapperPropertySource, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
		: base(subscriptionsManager, objectIdMapper, registry)
	{
		WrapperPropertySource = wrapperPropertySource;
        _factory = factory;
		// The subscription is made before the identifier is set, with the default subscription
		// mode.
		MainPropertySubscriber.SubscribeTo(WrapperPropertySource, new SubscriptionInfo(SubscriptionPriority.Api), SubscriptionMode.Default);
		if (Enum.TryParse("PropertySource", out ObjectType objType))
			Identifier = new ApiObjectIdentifier(objType, wrapperPropertySource.ObjectId);
	}
	#endregion
    
    /// <summary>
    /// As with the other role members, a new factory call runs on every read.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    public IPropertyDefinition Definition => _factory.Create(WrapperPropertySource.Definition) as IPropertyDefinition;

    [MetaMemberType(MemberTypes.Role)]
    public IContract OwnerContract => _factory.Create(WrapperPropertySource.OwnerContract) as IContract;

    [MetaMemberType(MemberTypes.Role)]
    public ILinkDefinitionEnd LinkDefinitionEnd => _factory.Create(WrapperPropertySource.LinkDefinitionEnd) as ILinkDefinitionEnd;

    [MetaMemberType(MemberTypes.Role)]
    public IConceptPropertySource LinkedConceptPropertySource => _factory.Create(WrapperPropertySource.LinkedConceptPropertySource) as IConceptPropertySource;

    public string AbsoluteCode => WrapperPropertySource.AbsoluteCode;

    public bool IsLinked => WrapperPropertySource.IsLinked;

    public Guid Id => WrapperPropertySource.Id;
    
    public Search.IPropertySource WrapperPropertySource { get; }

    /// <summary>
    /// The same wrapped source is also exposed through the codification interface, so code working
    /// by absolute code sees this object.
    /// </summary>
    public Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperPropertySource;
    
    /// <summary>
    /// The same wrapped source again, seen through the id-bearing interface.
    /// </summary>
    public CommonModel.IAbleToHaveId WrapperAbleToHaveId => WrapperPropertySource;
    
    /// <summary>
    /// The wrapped storage type is mapped to the API enum by EnumConverter on each read.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType(WrapperPropertySource.StorageType);
    public override bool WrapperWriteAccess => WrapperPropertySource.WriteAccess;
    public IPropertyDefinition GetPropertyDefinition()
    {
        var iPropertyDefinitionReturn = WrapperPropertySource.GetPropertyDefinition();
        return  _factory.Create(iPropertyDefinitionReturn) as IPropertyDefinition;
    }
    /// <summary>
    /// A null contract reaches the wrapped call as null because of the '?.' operator.
    /// </summary>
    public IContractPropertySource GetContractPropertySource(IContract contract)
    {
        var iContractPropertySourceReturn = WrapperPropertySource.GetContractPropertySource(contract?.WrapperContract);
        return  _factory.Create(iContractPropertySourceReturn) as IContractPropertySource;
    }
    
    public override bool WrapperIsAlive()
    {
        // Gives false both when no wrapped source is held and when it reports it is not alive.
        return WrapperPropertySource?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // The base signing runs first, then the wrapped source is signed.
        base.WrapperSignAllDerived();
        WrapperPropertySource?.SignAllDerived();
    }

    /// <summary>
    /// Both arguments are dereferenced directly, so null for either throws NullReferenceException.
    /// OwnerContract is read fresh for each call.
    /// </summary>
    public void Update(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource)
    {
        WrapperPropertySource.OwnerContract.UpdatePropertySource(WrapperPropertySource, linkDefinitionEnd.WrapperLinkDefinitionEnd, linkedConceptPropertySource.WrapperConceptPropertySource);
    }

    /// <summary>
    /// Same pattern as above, but it updates with a property definition in place of a linked
    /// concept property source.
    /// </summary>
    public void Update(ILinkDefinitionEnd linkDefinitionEnd, IPropertyDefinition propertyDefinition)
    {
        WrapperPropertySource.OwnerContract.UpdatePropertySource(WrapperPropertySource, linkDefinitionEnd.WrapperLinkDefinitionEnd, propertyDefinition.WrapperPropertyDefinition);
    }

    /// <summary>
    /// Only the definition is passed, with no link end.
    /// </summary>
    public void Update(IPropertyDefinition propertyDefinition)
    {
        WrapperPropertySource.OwnerContract.UpdatePropertySource(WrapperPropertySource, propertyDefinition.WrapperPropertyDefinition);
    }
}
}
