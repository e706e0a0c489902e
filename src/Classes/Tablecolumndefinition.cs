/*
 * Wraps a properties-model table column definition as a FullMdm API object. Id, Width and the
 * measure unit pass straight to the wrapped definition, and the qualifier and unit wrappers are
 * built through the factory on each get. The constructor subscribes to the wrapped definition and
 * sets an identifier of type TableColumnDefinition. Liveness checks and derived-signing reach the
 * wrapped object only when it implements the matching interface.
 */
using System;
using System.ComponentModel;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

using EnumConverter = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.EnumConverter;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using ITableColumnDefinition = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.ITableColumnDefinition;
using TableColumnDefinitionGen = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITableColumnDefinition;
using IAbleToHaveId = Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId;
using ApiObject = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.ApiObject;
using ApiObjectIdentifier = Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier;
using MemberTypes = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using SubscriptionInfo = Welletec.Polynom.Common.Subscriptions.SubscriptionInfo;
using SubscriptionPriority = Welletec.Polynom.Common.Subscriptions.SubscriptionPriority;
using SubscriptionMode = Welletec.Polynom.Common.Subscriptions.SubscriptionMode;
using Event = Welletec.Polynom.Common.Subscriptions.Event;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	#region tableColumnDefinition
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class TableColumnDefinition : ApiObject, TableColumnDefinitionGen
	{
		#region non generated
		/// <summary>
		/// Turns wrapped model objects into API objects for the role getters below.
		/// </summary>
		private readonly IFullMdmFactory _factory;

		/// <summary>
		/// Создает экземпляр класса TableColumnDefinition
		/// </summary>
		/// <param name="wrapperTableColumnDefinition">врапнутый экземпляр</param>
		/// <param name="factory">фабрика</param>
		/// <param name="registry">регистр для врапперов</param>
		/// <param name="subscriptionsManager">Менеджер подписок для объекта 'Определение колонки таблицы' <see cref="SubscriptionsManager" /></param>
		/// <param name="objectIdMapper">сопоставитель идентификаторов</param>
		public TableColumnDefinition(ITableColumnDefinition wrapperTableColumnDefinition, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
			: base(subscriptionsManager, objectIdMapper, registry)
		{
			WrapperTableColumnDefinition = wrapperTableColumnDefinition;
			_factory = factory;
			// Subscribes in ExactlyThis mode to the wrapped definition; it must follow the
			// assignment of WrapperTableColumnDefinition, because that is the subscription target.
			MainPropertySubscriber.SubscribeTo(WrapperTableColumnDefinition, new SubscriptionInfo(SubscriptionPriority.Standard), SubscriptionMode.ExactlyThis);
			ObjectType objectType;
			// If ObjectType has no member named TableColumnDefinition, TryParse fails and
			// Identifier stays unassigned.
			if (Enum.TryParse("TableColumnDefinition", out objectType))
				Identifier = new ApiObjectIdentifier(objectType, WrapperTableColumnDefinition.ObjectId);
		}

		public Guid Id { get { return WrapperTableColumnDefinition.Id; } }

		[MetaMemberType(MemberTypes.Role)]
		public IPropertyQualifier PropertyQualifier { get { return _factory.Create(WrapperTableColumnDefinition.PropertyQualifier) as IPropertyQualifier; } }

		[MetaMemberType(MemberTypes.Role)]
		public IMeasureUnit MeasureUnit { get { return _factory.Create(WrapperTableColumnDefinition.MeasureUnit) as IMeasureUnit; } set { WrapperTableColumnDefinition.MeasureUnit = value?.WrapperMeasureUnit; } }

		[MetaMemberType(MemberTypes.Attribute)]
		public int Width { get { return WrapperTableColumnDefinition.Width; } set { WrapperTableColumnDefinition.Width = value; } }

		public ITableColumnDefinition WrapperTableColumnDefinition { get; }

		/// <summary>
		/// Exposes the same wrapped definition through its IAbleToHaveId view.
		/// </summary>
		public IAbleToHaveId WrapperAbleToHaveId { get { return WrapperTableColumnDefinition; } } 

		public override ObjectStorageType WrapperStorageType { get { return WrapperTableColumnDefinition.StorageType.ToObjectStorageType(); } }

		public override bool WrapperWriteAccess { get { return WrapperTableColumnDefinition.WriteAccess; } }

		public override bool WrapperIsAlive()
		{
			// Reports not alive when the wrapped definition does not implement IAbleToDie;
			// otherwise returns its own IsAlive.
			var wrapped = WrapperTableColumnDefinition as IAbleToDie;
			if (wrapped == null) return false;
			return wrapped.IsAlive;
		}

		public override void WrapperSignAllDerived()
		{
			// Base signing runs first in every case; the wrapped object is signed afterwards only
			// if it is an IModelObject.
			base.WrapperSignAllDerived();
			var wrapped = WrapperTableColumnDefinition as IModelObject;
			if (wrapped == null) return;
			wrapped.SignAllDerived();
		}

		#endregion
	}
	#endregion
}
