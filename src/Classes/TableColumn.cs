/*
 * Wraps a properties-model table column as a FullMdm API object. Most members read or write
 * straight through to the wrapped column, and related objects (contract, definition, table, unit,
 * qualifier) are rebuilt through the factory on every get. The constructor subscribes to the
 * wrapped column, so its events reach OnEventProcessingOverride, which re-announces MeasureUnit.
 * FilterValue converts between API property values and wrapped table cell values, pairing double
 * values with the column's measure unit.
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
using OrderType = Welletec.Polynom.Wrapper.FullMdm.Enums.OrderType;
using ITableColumn = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableColumn;
using TableColumnGen = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITableColumn;
using ApiObject = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.ApiObject;
using ApiObjectIdentifier = Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier;
using IDoublePropertyValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.IDoublePropertyValue;
using ITableCellValue = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITableCellValue;
using TableCellValue = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.TableCellValue;
using IPropertyValue = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue;
using IPropertyValueData = Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData;
using MemberTypes = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using SubscriptionInfo = Welletec.Polynom.Common.Subscriptions.SubscriptionInfo;
using SubscriptionPriority = Welletec.Polynom.Common.Subscriptions.SubscriptionPriority;
using SubscriptionMode = Welletec.Polynom.Common.Subscriptions.SubscriptionMode;
using Event = Welletec.Polynom.Common.Subscriptions.Event;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	#region tableColumn
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class TableColumn : ApiObject, TableColumnGen
	{
		#region non generated
		/// <summary>
		/// Turns wrapped model objects into API objects for the role getters below.
		/// </summary>
		private readonly IFullMdmFactory _factory;

		private ICollectionWrappingMember<ITableCellValue> _uniqueCellValuesMember;

		/// <summary>
		/// Создает экземпляр класса TableColumn
		/// </summary>
		/// <param name="wrapperTableColumn">врапнутый экземпляр</param>
		/// <param name="factory">фабрика</param>
		/// <param name="registry">регистр для врапперов</param>
		/// <param name="subscriptionsManager">Менеджер подписок для объекта 'Столбец' <see cref="SubscriptionsManager" /></param>
		/// <param name="objectIdMapper">сопоставитель идентификаторов</param>
		public TableColumn(ITableColumn wrapperTableColumn, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
			: base(subscriptionsManager, objectIdMapper, registry)
		{
			WrapperTableColumn = wrapperTableColumn;
			_factory = factory;
			// Subscribes in ExactlyThis mode to the wrapped column so its events drive
			// OnEventProcessingOverride; it must come after WrapperTableColumn is assigned,
			// because the subscription targets that object.
			MainPropertySubscriber.SubscribeTo(WrapperTableColumn, new SubscriptionInfo(SubscriptionPriority.Standard), SubscriptionMode.ExactlyThis);
			ObjectType objectType;
			// If ObjectType has no member named TableColumn, TryParse fails and Identifier is left
			// unassigned.
			if (Enum.TryParse("TableColumn", out objectType))
				Identifier = new ApiObjectIdentifier(objectType, WrapperTableColumn.ObjectId);
		}

		[MetaMemberType(MemberTypes.Attribute)]
		public OrderType OrderType
		{
			// Converts between the wrapped column's order type and the API OrderType enum, in both
			// directions.
			get { return WrapperTableColumn.OrderType.ToOrderType(); }
			set { WrapperTableColumn.OrderType = value.FromOrderType(); }
		}

		[MetaMemberType(MemberTypes.RoleDefault)]
		public IContract Contract { get { return _factory.Create(WrapperTableColumn.Contract) as IContract; } }

		[MetaMemberType(MemberTypes.RoleDefault)]
		public IPropertyDefinition Definition { get { return _factory.Create(WrapperTableColumn.Definition) as IPropertyDefinition; } }

		[MetaMemberType(MemberTypes.Attribute)]
		public string DisplayName { get { return WrapperTableColumn.DisplayName; } }

		[MetaMemberType(MemberTypes.RoleDefault)]
		public ITable Table { get { return _factory.Create(WrapperTableColumn.Table) as ITable; } }

		/// <summary>
		/// On each get, a collection wrapping member is requested from the registry, keyed by this
		/// owner and the member name UniqueCellValues, and its Collection is returned.
		/// </summary>
		public IModelCollection<ITableCellValue> UniqueCellValues { get { return Registry.CreateCollectionWrappingMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableCellValue, ITableCellValue>(WrapperTableColumn.UniqueCellValues, this, "UniqueCellValues").Collection; } }

		[MetaMemberType(MemberTypes.Attribute)]
		public bool IsFiltered { get { return WrapperTableColumn.IsFiltered; } }

		[MetaMemberType(MemberTypes.RoleDefault)]
		public IMeasureUnit MeasureUnit { get { return _factory.Create(WrapperTableColumn.MeasureUnit) as IMeasureUnit; } }

		[MetaMemberType(MemberTypes.RoleDefault)]
		public IPropertyQualifier PropertyQualifier { get { return _factory.Create(WrapperTableColumn.PropertyQualifier) as IPropertyQualifier; } }

		public ITableColumn WrapperTableColumn { get; }

		public override bool WrapperWriteAccess { get { return WrapperTableColumn.WriteAccess; } }

		public void ClearFilter() { WrapperTableColumn.ClearFilter(); }

		/// <summary>
		/// Plain value kept only on this wrapper; unlike FilterValue and ClearFilter, it is not
		/// passed to WrapperTableColumn.
		/// </summary>
		public string Filter { get; set; }

		public IPropertyValue FilterValue
		{
			get
			{
				// Double values need the column's measure unit to be wrapped, so they go through
				// CreateDoublePropertyValue. A missing filter cell or any other value type falls
				// to the general Create, whose result is cast to IPropertyValue (null if it is not
				// one).
				var doublePropVal = WrapperTableColumn.FilterCellValue?.PropertyValue as IDoublePropertyValue;
				if (doublePropVal != null)
					return Registry.Factory.CreateDoublePropertyValue(doublePropVal, WrapperTableColumn.MeasureUnit);
				else
					return Registry.Factory.Create(WrapperTableColumn.FilterCellValue?.PropertyValue) as IPropertyValue;
			}
			set
			{
				// value.Definition must be a non-null PropertyDefinition: the cast fails on any
				// other type, and DefaultMeasureUnit is read without a null check. Its default
				// unit becomes the cell's unit. A null value, or one with no wrapped property
				// value, still produces a cell, with null value and unit, bound to the column's
				// definition.
				var val = value?.WrapperPropertyValue != null
					? new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.TableCellValue(value.WrapperPropertyValue, WrapperTableColumn.Definition, ((PropertyDefinition)value.Definition).DefaultMeasureUnit?.WrapperMeasureUnit, Registry.PropertiesModelRegistry)
					: new Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.TableCellValue(null, WrapperTableColumn.Definition, null, Registry.PropertiesModelRegistry);
				// Both branches build a cell, so every set replaces the wrapped filter cell.
				WrapperTableColumn.FilterCellValue = val;
			}
		}

		#region MainPropertySubscriber

		protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
		{
			// Base processing runs first. MeasureUnit is then announced as changed for every event
			// processed, whatever its kind, since its getter reads the wrapped column afresh.
			base.OnEventProcessingOverride(publisher, @event);
			OnPropertyChanged(nameof(MeasureUnit));
		}

		#endregion

		#endregion
	}
	#endregion
}
