/*
 * Wraps a lower-layer table value column for the FullMdm layer, following the same construction
 * steps as the table value wrapper: store the wrapped column, subscribe to it, then build the
 * identifier from its ObjectId. Each read of a role property asks the factory to wrap the related
 * object again. Role setters unwrap the given FullMdm object and write it to the wrapped column,
 * writing null when the value is null. Width and IsFormulaOverriddenByNull read and write the
 * wrapped column directly, so changes take effect there at once.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// This base constructor takes no wrapped object, so every member of this class reads from
    /// WrapperTablePropertyValueColumn.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TablePropertyValueColumn : ApiObject, ITablePropertyValueColumn, ITablePropertyValueColumnData
    {
        #region Fields

        /// <summary>
        /// Factory
        /// </summary>
        private readonly Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory _factory;
        #endregion

        #region Ctors

        /// <summary>
        /// TablePropertyValueColumn
        /// </summary>
        /// <param name="wrapperTablePropertyValueColumn">wrapperTableProperty <see cref="ITablePropertyValueColumn"/></param>
        /// <param name="factory">factory <see cref="IFullMdmFactory"/></param>
        /// <param name="registry">registry <see cref="IFullMdmRegistry"/></param>
        /// <param name="subscriptionsManager">subscriptionsManager</param>
        public TablePropertyValueColumn(Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValueColumn wrapperTablePropertyValueColumn, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            // Set before the subscription and the identifier because both of them read it.
            WrapperTablePropertyValueColumn = wrapperTablePropertyValueColumn;
            // Kept for the role getters, which wrap the column's related objects on every read.
            _factory = factory;
            // Subscribes the main property subscriber to the wrapped column at default priority,
            // the same way the table value wrapper subscribes.
            MainPropertySubscriber.SubscribeTo(WrapperTablePropertyValueColumn, new SubscriptionInfo(SubscriptionPriority.Default));
            // If "TablePropertyValueColumn" does not parse as an ObjectType, no identifier is set
            // here.
            if (Enum.TryParse("TablePropertyValueColumn", out Enums.ObjectType type))
            {
                // The identifier comes from the wrapped column's ObjectId paired with the parsed
                // type.
                Identifier = new ApiObjectIdentifier(type, WrapperTablePropertyValueColumn.ObjectId);
            }
        }
        #endregion

        /// <summary>
        /// OwnerValue
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public ITablePropertyValue OwnerValue => _factory.Create(WrapperTablePropertyValueColumn.OwnerValue) as ITablePropertyValue;

        /// <summary>
        /// TablePropertyDefinitionColumn
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public ITablePropertyDefinitionColumn TablePropertyDefinitionColumn => _factory.Create(WrapperTablePropertyValueColumn.TablePropertyDefinitionColumn) as ITablePropertyDefinitionColumn;

        /// <summary>
        /// Formula
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IFormula Formula { get => _factory.Create(WrapperTablePropertyValueColumn.Formula) as IFormula; set => WrapperTablePropertyValueColumn.Formula = value?.WrapperFormula; }

        /// <summary>
        /// MeasureUnit
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IMeasureUnit MeasureUnit { get => _factory.Create(WrapperTablePropertyValueColumn.MeasureUnit) as IMeasureUnit; set => WrapperTablePropertyValueColumn.MeasureUnit = value?.WrapperMeasureUnit; }

        /// <summary>Ширина колонки</summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public int Width { get => WrapperTablePropertyValueColumn.Width; set => WrapperTablePropertyValueColumn.Width = value; }

        /// <summary>
        /// IsFormulaOverriddenByNull
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsFormulaOverriddenByNull { get => WrapperTablePropertyValueColumn.IsFormulaOverriddenByNull; set => WrapperTablePropertyValueColumn.IsFormulaOverriddenByNull = value; }
        #region Wrappers

        /// <summary>
        /// WrapperTablePropertyValueColumn
        /// </summary>
        public Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValueColumn WrapperTablePropertyValueColumn { get; }
        /// <summary>
        /// WrapperWriteAccess
        /// </summary>
        public override bool WrapperWriteAccess => WrapperTablePropertyValueColumn.WriteAccess;

        /// <summary>
        /// Wrap WrapperSignAllDerived
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            // The base signing runs before the wrapped column signs its own derived members.
            base.WrapperSignAllDerived();
            // The null-conditional skips the column's own signing when there is no wrapped column,
            // while the base step above still runs.
            WrapperTablePropertyValueColumn?.SignAllDerived();
        }
        #endregion
    }
}
