/*
 * Wraps a scope classification tree from the properties model as a full MDM classification tree.
 * The constructor hands the wrapper to the ClassificationTree base, keeps it and subscribes to it
 * at WrapperGenericObject priority. It then sets the identifier from the ScopeClassificationTree
 * object type. The two Wrapper properties return that same tree typed as ClassificationTree and
 * ITree, and write access is read from it.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView;
using Welletec.Polynom.Common.Subscriptions;
using IPublisher = Welletec.Polynom.Common.Subscriptions.IPublisher;
using ITree = Welletec.Polynom.Wrapper.Common.Extensions.Model.VirtualTreeView.ITree;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class ScopeClassificationTree : ClassificationTree, IScopeClassificationTree
	{
		private readonly IFullMdmFactory _factory;

		public ScopeClassificationTree(Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ScopeClassificationTree wrapperScopeClassificationTree, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
			: base(wrapperScopeClassificationTree, factory, registry, subscriptionsManager, objectIdMapper)
		{
			WrapperScopeClassificationTree = wrapperScopeClassificationTree;
			_factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperScopeClassificationTree, new SubscriptionInfo(SubscriptionPriority.WrapperGenericObject));
			
			// The parse always yields ObjectType.ScopeClassificationTree, since nameof returns
			// that member's name.
			if (Enum.TryParse(nameof(ObjectType.ScopeClassificationTree), out ObjectType objectType))
			{
				Identifier = new ApiObjectIdentifier(objectType, WrapperScopeClassificationTree.ObjectId);
			}
		}

		/// <summary>
		/// The full namespace is needed because this class has the same name as the wrapped model
		/// type.
		/// </summary>
		public Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ScopeClassificationTree WrapperScopeClassificationTree { get; }
		
		public Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.TreeView.ClassificationTree WrapperClassificationTree => WrapperScopeClassificationTree;
		
		public ITree WrapperTree => WrapperScopeClassificationTree;
		
		public override bool WrapperWriteAccess => WrapperScopeClassificationTree.WriteAccess;
	}
}
