/*
 * Presents a lower-level favorites tree through the FullMdm interfaces. The constructor stores the
 * wrapped tree, subscribes to its property changes one priority step above the default, and sets
 * the identifier from the ObjectType member named FavoritesTree when such a member exists. The
 * properties forward write access and options from the wrapped tree.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class FavoritesTree : Tree, IFavoritesTree
{
	private readonly IFullMdmFactory _factory;
	public FavoritesTree(
		Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView.FavoritesTree wrapperFavoritesTree,
		IFullMdmFactory factory,
		IFullMdmRegistry registry,
		ISubscriptionsManager subscriptionsManager,
		IObjectIdMapper objectIdMapper) : base(wrapperFavoritesTree, factory, registry, subscriptionsManager, objectIdMapper)
	{
		WrapperFavoritesTree = wrapperFavoritesTree;
		_factory = factory;
		MainPropertySubscriber.SubscribeTo(
			WrapperFavoritesTree,
			new SubscriptionInfo(
				SubscriptionPriority.Default + 1));
		// If ObjectType has no member with this name, Identifier is not assigned here.
		if (Enum.TryParse("FavoritesTree", out ObjectType accordingObjectType))
		{
			Identifier = new ApiObjectIdentifier(accordingObjectType, WrapperFavoritesTree.ObjectId);
		}
	}




	public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites.TreeView.FavoritesTree WrapperFavoritesTree { get; }


	/// <summary>
	/// This is the same wrapped instance as WrapperFavoritesTree, exposed as the generic tree
	/// interface.
	/// </summary>
	public Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree WrapperTree => this.WrapperFavoritesTree;


	public override bool WrapperWriteAccess => this.WrapperFavoritesTree.WriteAccess;


	/// <summary>
	/// The options are read from the wrapped tree on each access and converted by
	/// ToFavoritesTreeOptions.
	/// </summary>
	public Welletec.Polynom.Wrapper.FullMdm.Enums.FavoritesTreeOptions Options => this.WrapperFavoritesTree.FavoritesTreeOptions.ToFavoritesTreeOptions();
}
