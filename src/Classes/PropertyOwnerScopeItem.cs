/*
 * Adapts a property owner scope item from the properties model into the API object type. The
 * constructor keeps the wrapped item and the factory and sets an identifier from the wrapped
 * object id. Reading the owner or the properties builds a new API view of the wrapped data each
 * time. The owner goes through the factory, and the properties go through the registry.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using OwnerProperties = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Scopes = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class PropertyOwnerScopeItem : ApiObject, IPropertyOwnerScopeItem
{
	#region Constructor
	
	private readonly IFullMdmFactory _factory;

	public PropertyOwnerScopeItem(Scopes.IPropertyOwnerScopeItem wrapperPropertyOwnerScopeItem, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
		: base(subscriptionsManager, objectIdMapper, registry)
	{
		WrapperPropertyOwnerScopeItem = wrapperPropertyOwnerScopeItem;
		_factory = factory;
		// The identifier is set only when ObjectType has a member with exactly this name;
		// otherwise Identifier keeps whatever the base constructor left.
		if (Enum.TryParse("PropertyOwnerScopeItem", out ObjectType objType))
			Identifier = new ApiObjectIdentifier(objType, wrapperPropertyOwnerScopeItem.ObjectId);
	}
	#endregion

    /// <summary>
    /// The factory is called on every read, and the 'as' cast gives null when its result is not an
    /// IPropertyOwner.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    public IPropertyOwner PropertyOwner => _factory.Create(WrapperPropertyOwnerScopeItem.PropertyOwner) as IPropertyOwner;

    /// <summary>
    /// Each read asks the registry for a collection-wrapping member tied to this object and the
    /// name "Properties" and returns its Collection, converting owner-model properties to API
    /// properties.
    /// </summary>
    public IModelCollection<IProperty> Properties => Registry.CreateCollectionWrappingMember<OwnerProperties.IProperty, IProperty>(WrapperPropertyOwnerScopeItem.Properties, this, "Properties").Collection;
    
    #region Members
    
    private ICollectionWrappingMember<IProperty> _propertiesMember;

    #endregion Members
    
    public Scopes.IPropertyOwnerScopeItem WrapperPropertyOwnerScopeItem { get; }
    /// <summary>
    /// Write access is read live from the wrapped item.
    /// </summary>
    public override bool WrapperWriteAccess => WrapperPropertyOwnerScopeItem.WriteAccess;
}
}
