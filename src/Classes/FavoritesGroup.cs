/*
 * Presents a lower-level favorites group object through the FullMdm interfaces by holding it and
 * forwarding each call to it. Incoming arguments are unwrapped to their wrapper counterparts with
 * the null-conditional operator, and returned objects are turned into FullMdm objects through the
 * factory. The constructor stores the wrapped group, subscribes to its property changes and sets
 * the identifier. Child collections are created on first access and cached in fields, while scope
 * operations go through the registry or its factory.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class FavoritesGroup : BaseGroup, IFavoritesGroup
{
	private readonly IFullMdmFactory _factory;
	/// <summary>
	/// Both collection members stay null until their property is first read; the getter then
	/// creates one and keeps it, so later reads reuse the same member.
	/// </summary>
	private ICollectionWrappingMember<IFavoritesGroup> _favoritesGroupsMember;
	private ICollectionWrappingMember<IAbleToBeFavorite> _favoritesMember;
	public FavoritesGroup(
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesGroup wrapperFavoritesGroup,
		IFullMdmFactory factory,
		IFullMdmRegistry registry,
		ISubscriptionsManager subscriptionsManager,
		IObjectIdMapper objectIdMapper) : base(wrapperFavoritesGroup, factory, registry, subscriptionsManager, objectIdMapper)
	{
		WrapperFavoritesGroup = wrapperFavoritesGroup;
		_factory = factory;
		// The priority is one step above SubscriptionPriority.Default, and subscribing here in the
		// constructor means changes of the wrapped group are tracked from the start.
		MainPropertySubscriber.SubscribeTo(
			WrapperFavoritesGroup,
			new SubscriptionInfo(
				SubscriptionPriority.Default + 1));
		// The object type is looked up by name in the ObjectType enum; if no member has that name,
		// TryParse returns false and Identifier is not assigned here.
		if (Enum.TryParse("FavoritesGroup", out ObjectType accordingObjectType))
		{
			Identifier = new ApiObjectIdentifier(accordingObjectType, WrapperFavoritesGroup.ObjectId);
		}
	}




	/// <summary>
	/// The ?? assignment builds the collection member once, from the wrapped group's
	/// FavoritesGroups, with this object as owner and the member name as a string, then returns its
	/// Collection on every read.
	/// </summary>
	public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesGroup> FavoritesGroups => (this._favoritesGroupsMember ?? (this._favoritesGroupsMember = this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesGroup, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesGroup>((this.WrapperFavoritesGroup.FavoritesGroups), (this), "FavoritesGroups"))).Collection;


	public bool BelongsToCurrentUser => this.WrapperFavoritesGroup.BelongsToCurrentUser;


	public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToBeFavorite> Favorites => (this._favoritesMember ?? (this._favoritesMember = this._factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToBeFavorite>((this.WrapperFavoritesGroup.Favorites), (this), "Favorites"))).Collection;


	/// <summary>
	/// The factory result is cast with as, so if it is not an IFavoritesCatalog the property yields
	/// null instead of throwing.
	/// </summary>
	[MetaMemberType(MemberTypes.Role)]
	public IFavoritesCatalog ParentCatalog => this._factory.Create(this.WrapperFavoritesGroup.ParentCatalog) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesCatalog;



	[MetaMemberType(MemberTypes.Role)]
	public IFavoritesGroup ParentGroup => this._factory.Create(this.WrapperFavoritesGroup.ParentGroup) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesGroup;



	/// <summary>
	/// Every Wrapper* property below returns this same instance, typed as one of the interfaces it
	/// implements.
	/// </summary>
	public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesGroup WrapperFavoritesGroup { get; }

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup WrapperBaseGroup => this.WrapperFavoritesGroup;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => this.WrapperFavoritesGroup;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => this.WrapperFavoritesGroup;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => this.WrapperFavoritesGroup;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => this.WrapperFavoritesGroup;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => this.WrapperFavoritesGroup;

	public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => this.WrapperFavoritesGroup;

	public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.IFavoritesStructureItem WrapperFavoritesStructureItem => this.WrapperFavoritesGroup;




	public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => this.WrapperFavoritesGroup;




	public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => this.WrapperFavoritesGroup;




	public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType => this.WrapperFavoritesGroup.StorageType.ToObjectStorageType();

	public override bool WrapperWriteAccess => this.WrapperFavoritesGroup.WriteAccess;





	/// <summary>
	/// The child group is created on the wrapped group with the optional id, then wrapped through
	/// the factory; a result of another type yields null.
	/// </summary>
	public IFavoritesGroup CreateFavoritesGroup(string name, Guid? id = null)
	{
		var retItem = WrapperFavoritesGroup.CreateFavoritesGroup(name, id);
		return this._factory.Create(retItem) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesGroup;
	}

	/// <summary>
	/// A null argument is passed on as null rather than throwing here, and the bool result comes
	/// straight from the wrapped group.
	/// </summary>
	public bool AddFavorite(IAbleToBeFavorite ableToBeFavorite)
	{
		return this.WrapperFavoritesGroup.AddFavorite(ableToBeFavorite?.WrapperAbleToBeFavorite);
	}

	public bool RemoveFavorite(IAbleToBeFavorite ableToBeFavorite)
	{
		return this.WrapperFavoritesGroup.RemoveFavorite(ableToBeFavorite?.WrapperAbleToBeFavorite);
	}

	/// <summary>
	/// Both HereOrBelow methods pass the same unwrapped favorite and leave the traversal to the
	/// wrapped group.
	/// </summary>
	public bool IsThereFavoriteHereOrBelow(IAbleToBeFavorite ableToBeFavorite)
	{
		return this.WrapperFavoritesGroup.IsThereFavoriteHereOrBelow(ableToBeFavorite?.WrapperAbleToBeFavorite);
	}

	public bool RemoveFavoriteHereOrBelow(IAbleToBeFavorite ableToBeFavorite)
	{
		return this.WrapperFavoritesGroup.RemoveFavoriteHereOrBelow(ableToBeFavorite?.WrapperAbleToBeFavorite);
	}


	public void Delete()
	{
		WrapperFavoritesGroup.Delete();
	}



	public bool Contains(IPropertyOwner propertyOwner)
	{
		return this.WrapperFavoritesGroup.Contains(propertyOwner?.WrapperPropertyOwner);
	}

	/// <summary>
	/// A null target is forwarded as null, the same way CanMoveTo below unwraps its argument.
	/// </summary>
	[MetaOperationOptions(OperationOptions.Unsafe)]
	public void MoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesStructureItem targetStructureItem)
	{
		WrapperFavoritesGroup.MoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
	}

	public bool CanMoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFavoritesStructureItem targetStructureItem)
	{
		return WrapperFavoritesGroup.CanMoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
	}


	/// <summary>
	/// Returns false when the wrapped group is null, and otherwise its IsAlive flag.
	/// </summary>
	public override bool WrapperIsAlive()
	{
		return WrapperFavoritesGroup?.IsAlive ?? false;
	}

	/// <summary>
	/// The base class signs its derived items first, then the wrapped group does the same; a null
	/// wrapped group is skipped.
	/// </summary>
	public override void WrapperSignAllDerived()
	{
		base.WrapperSignAllDerived();
		WrapperFavoritesGroup?.SignAllDerived();
	}
#region IPropertyOwnerScope
	/// <summary>
	/// Both enumeration methods hand the wrapped group itself to the scope registry, which builds
	/// the typed result.
	/// </summary>
	public IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
	{
		return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(this.WrapperFavoritesGroup);
	}
	public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
	{
		return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(this.WrapperFavoritesGroup);
	}

	/// <summary>
	/// Unlike the methods above, this passes this FullMdm object rather than the wrapped group to
	/// the registry.
	/// </summary>
	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
	{
		return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
	}

	/// <summary>
	/// The set operations combine the two wrapped scopes and wrap the result through
	/// Registry.Factory. Scope must not be null because its wrapper is read directly, and the hard
	/// cast throws if the factory returns something that is not an IPropertyOwnerScope.
	/// </summary>
	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

	/// <summary>
	/// The options are converted to the wrapper-level enum by EnumConverter.FromLinkedWithOptions
	/// before being passed on with the other scope.
	/// </summary>
	[GenerationOptions(GenerationOptions.UseServerRealization)]
	public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));
	#endregion IPropertyOwnerScope

}
