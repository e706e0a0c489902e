/*
 * Wraps a scope tree from the properties model as a full MDM tree and adds its options, kind and
 * link definition end. The constructor passes the wrapper to the Tree base, keeps it and
 * subscribes to it. It then sets the identifier from the ScopeTree object type. Options and Kind
 * convert the wrapper's own enums to the FullMdm ScopeTreeOptions and ScopeTreeKind on each read,
 * and are marked as attribute members.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView;
using Welletec.Polynom.Common.Subscriptions;
using IPublisher = Welletec.Polynom.Common.Subscriptions.IPublisher;
using CoreTree = Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.Tree;
using ScopeTreeOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.ScopeTreeOptions;
using ScopeTreeKind = Welletec.Polynom.Wrapper.FullMdm.Enums.ScopeTreeKind;
using ITree = Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class ScopeTree : Tree, IScopeTree
	{
		private readonly IFullMdmFactory _factory;

		public ScopeTree(Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopeTree wrapperScopeTree, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
			: base(wrapperScopeTree, factory, registry, subscriptionsManager, objectIdMapper)
		{
			WrapperScopeTree = wrapperScopeTree;
			_factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperScopeTree, new SubscriptionInfo(SubscriptionPriority.WrapperGenericObject));
			
			if (Enum.TryParse(nameof(ObjectType.ScopeTree), out ObjectType objectType))
			{
				Identifier = new ApiObjectIdentifier(objectType, WrapperScopeTree.ObjectId);
			}
		}


		[MetaMemberType(MemberTypes.Attribute)]
		public ScopeTreeOptions Options => WrapperScopeTree.Options.ToScopeTreeOptions();

		[MetaMemberType(MemberTypes.Attribute)]
		public ScopeTreeKind Kind => WrapperScopeTree.Kind.ToScopeTreeKind();
		
		/// <summary>
		/// Fully qualified because this class shares the ScopeTree name with the wrapped type.
		/// </summary>
		public Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopeTree WrapperScopeTree { get; }
		
		public ITree WrapperTree => WrapperScopeTree;
		
		public override bool WrapperWriteAccess => WrapperScopeTree.WriteAccess;

		public ILinkDefinitionEnd LinkDefinitionEnd
		{
			get
			{
				// WrapperTree returns WrapperScopeTree, so this cast back to the scope tree type
				// matches it. The link definition end comes from the tree's Manager.
				var wrapperLinkDefinitionEnd = ((Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView.ScopeTree)WrapperTree).Manager.LinkDefinitionEnd;
				// The API object for that end is requested from the registry factory on each read.
				return Registry.Factory.CreateLinkDefinitionEnd(wrapperLinkDefinitionEnd);
			}
		}
	}
}
