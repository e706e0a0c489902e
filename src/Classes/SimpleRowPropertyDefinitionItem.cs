/*
 * Abstract full-model wrapper for one string item of a simple row property definition. Value is
 * read directly from the wrapped item. Writing a different value goes through the property
 * definition logger's rename callback, which receives the item's owning definition. The
 * constructor subscribes to the wrapped item and sets its identifier.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using WrapperRowPropertyDefinitionItem = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinitionItem;
using WrapperSimpleRowPropertyDefinitionItem = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.ISimpleRowPropertyDefinitionItem;
using Welletec.Polynom.Engine.Runtimemodel.Extensions.Model.Ownership;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
	internal abstract class SimpleRowPropertyDefinitionItem : RowPropertyDefinitionItem, ISimpleRowPropertyDefinitionItem
	{
		private readonly IFullMdmFactory _factory;

		public WrapperSimpleRowPropertyDefinitionItem WrapperSimpleRowPropertyDefinitionItem { get; }

		public WrapperRowPropertyDefinitionItem WrapperRowPropertyDefinitionItem => WrapperSimpleRowPropertyDefinitionItem;

		public Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperSimpleRowPropertyDefinitionItem;

		public Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperSimpleRowPropertyDefinitionItem;

		/// <summary>
		/// Converted from the wrapper's storage type on each read.
		/// </summary>
		public override ObjectStorageType WrapperStorageType => WrapperSimpleRowPropertyDefinitionItem.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperSimpleRowPropertyDefinitionItem.WriteAccess;

		public override bool WrapperIsAlive()
		{
			// False when the wrapped item is null or no longer alive.
			return WrapperSimpleRowPropertyDefinitionItem?.IsAlive ?? false;
		}

		public override void WrapperSignAllDerived()
		{
			base.WrapperSignAllDerived();
			// Base derived objects are signed first, then the wrapped item's own.
			WrapperSimpleRowPropertyDefinitionItem?.SignAllDerived();
		}

		[MetaMemberType(MemberTypes.Attribute)]
		public string Value
		{
			get => WrapperSimpleRowPropertyDefinitionItem.Value;
			set
			{
				var previousValue = Value;
				var newName = value;
				// Compared with string ==, so a change in letter case alone counts as a rename.
				if (previousValue != newName)
				{
					// The callback itself assigns the new value, so the rename happens through the
					// logger.
					Registry.EventLoggersSource.PropertyDefinitionLogger.LogRenamingRowItem((_, enumItem, newItemName) =>
					{
						enumItem.Value = newItemName;
					}, WrapperSimpleRowPropertyDefinitionItem.PropertyDefinition, WrapperSimpleRowPropertyDefinitionItem, newName);
				}
				// Runs on every set. Changing "old" to "new" has the callback store "new" and then
				// this line assigns "new" again. Setting "old" to "old" skips the logger and only
				// assigns here.
				WrapperSimpleRowPropertyDefinitionItem.Value = value;
			}
		}

		public SimpleRowPropertyDefinitionItem(
			WrapperSimpleRowPropertyDefinitionItem wrapperSimpleRowPropertyDefinitionItem,
			IFullMdmFactory factory,
			IFullMdmRegistry registry,
			ISubscriptionsManager subscriptionsManager,
			IObjectIdMapper objectIdMapper)
			: base(wrapperSimpleRowPropertyDefinitionItem, factory, registry, subscriptionsManager, objectIdMapper)
		{
			WrapperSimpleRowPropertyDefinitionItem = wrapperSimpleRowPropertyDefinitionItem;
			_factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperSimpleRowPropertyDefinitionItem);
			// Identifier is set only if ObjectType has a member named
			// "SimpleRowPropertyDefinitionItem".
			if (Enum.TryParse("SimpleRowPropertyDefinitionItem", out ObjectType objectType))
			{
				Identifier = new ApiObjectIdentifier(objectType, WrapperSimpleRowPropertyDefinitionItem.ObjectId);
			}
		}
	}
}
