/*
 * Abstract full-model wrapper for a row property definition whose items are plain strings. The
 * Items collection is built on first read and cached. Adding and removing items go through
 * PropertyDefinitionLogger, which receives the real operation as a callback along with the wrapped
 * definition and the item. The Wrapper* properties return the same wrapped definition under its
 * other interface types. The constructor stores the wrapper and factory, then subscribes and sets
 * the identifier.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using System.Linq;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Engine.Runtimemodel.Extensions.Model.Ownership;
using WrapperPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions.IPropertyDefinition;
using WrapperRowPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.IRowPropertyDefinition;
using WrapperSimpleRowPropertyDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.ISimpleRowPropertyDefinition;
using WrapperSimpleRowPropertyDefinitionItem = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.ISimpleRowPropertyDefinitionItem;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
	internal abstract class SimpleRowPropertyDefinition : RowPropertyDefinition, ISimpleRowPropertyDefinition
	{
		private readonly IFullMdmFactory _factory;

		/// <summary>
		/// Null until Items is first read; after that the same member is reused, so every read
		/// returns the same collection.
		/// </summary>
		private ICollectionWrappingMember<ISimpleRowPropertyDefinitionItem> _itemsMember;

		/// <summary>
		/// On first access, creates a collection member over the wrapped Items, owned by this
		/// object and named "Items".
		/// </summary>
		public IModelCollection<ISimpleRowPropertyDefinitionItem> Items => (_itemsMember ??= _factory.CreateCollectionMember<WrapperSimpleRowPropertyDefinitionItem, ISimpleRowPropertyDefinitionItem>(WrapperSimpleRowPropertyDefinition.Items, this, "Items")).Collection;

		public WrapperSimpleRowPropertyDefinition WrapperSimpleRowPropertyDefinition { get; }

		public WrapperRowPropertyDefinition WrapperRowPropertyDefinition => WrapperSimpleRowPropertyDefinition;

		public WrapperPropertyDefinition WrapperPropertyDefinition => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Common.Extensions.Model.Codification.IAbsoluteCodeableApiObject WrapperAbsoluteCodeableApiObject => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier WrapperPropertyQualifier => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperSimpleRowPropertyDefinition;

		public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperSimpleRowPropertyDefinition;

		/// <summary>
		/// Converted from the wrapper's storage type on each read.
		/// </summary>
		public override ObjectStorageType WrapperStorageType => WrapperSimpleRowPropertyDefinition.StorageType.ToObjectStorageType();

		public override bool WrapperWriteAccess => WrapperSimpleRowPropertyDefinition.WriteAccess;

		public override bool WrapperIsAlive()
		{
			return WrapperSimpleRowPropertyDefinition?.IsAlive ?? false;
		}

		public override void WrapperSignAllDerived()
		{
			base.WrapperSignAllDerived();
			WrapperSimpleRowPropertyDefinition?.SignAllDerived();
		}

		/// <summary>
		/// Looked up from the registry on each access rather than cached.
		/// </summary>
		private PropertyDefinitionLogger PropertyDefinitionLogger => Registry.EventLoggersSource.PropertyDefinitionLogger;

		public SimpleRowPropertyDefinition(
			WrapperSimpleRowPropertyDefinition wrapperSimpleRowPropertyDefinition,
			IFullMdmFactory factory,
			IFullMdmRegistry registry,
			ISubscriptionsManager subscriptionsManager,
			IObjectIdMapper objectIdMapper)
			: base(wrapperSimpleRowPropertyDefinition, factory, registry, subscriptionsManager, objectIdMapper)
		{
			WrapperSimpleRowPropertyDefinition = wrapperSimpleRowPropertyDefinition;
			_factory = factory;
			MainPropertySubscriber.SubscribeTo(WrapperSimpleRowPropertyDefinition);
			if (Enum.TryParse("SimpleRowPropertyDefinition", out ObjectType objectType))
			{
				Identifier = new ApiObjectIdentifier(objectType, WrapperSimpleRowPropertyDefinition.ObjectId);
			}
		}

		public ISimpleRowPropertyDefinitionItem AddItem(string item)
		{
			// The lambda performs the actual AddItem, and the logger returns its result. The
			// factory then wraps that result, and `as` gives null if it is not an
			// ISimpleRowPropertyDefinitionItem.
			var wrapperItem = PropertyDefinitionLogger.LogAddingRowItem((propertyDefinition, newItemName) => propertyDefinition.AddItem(newItemName), WrapperSimpleRowPropertyDefinition, item);
			return _factory.Create(wrapperItem) as ISimpleRowPropertyDefinitionItem;
		}

		/// <summary>
		/// Asks the wrapped definition directly, without logging.
		/// </summary>
		public bool Contains(string item) => WrapperSimpleRowPropertyDefinition.Contains(item);

		public bool RemoveItem(string item)
		{
			// WrapperPropertyDefinition returns WrapperSimpleRowPropertyDefinition, so this cast
			// always matches.
			var propertyDefinition = (WrapperSimpleRowPropertyDefinition)WrapperPropertyDefinition;
			// Matches with string ==, which is ordinal and case-sensitive, and takes the first
			// hit. With items "A", "B", "A", RemoveItem("A") deletes only the first "A".
			var storedItem = propertyDefinition.Items.FirstOrDefault(t => t.Value == item);
			if (storedItem == null)
			{
				// A missing item, such as "C" in the example, returns false and logs nothing.
				return false;
			}
			// The item is deleted inside the logger callback, which ignores the definition
			// argument; success is reported as true without checking the result.
			PropertyDefinitionLogger.LogRemovingRowItem((_, enumItem) => enumItem.Delete(), propertyDefinition, storedItem);
			return true;
		}
	}
}
