/*
 * Wraps a lower-layer table property value and exposes it through the FullMdm interfaces, using
 * the factory to turn each related wrapped object it returns into a FullMdm object. The
 * constructor stores the wrapped value and passes the same object to the PropertyValue base. It
 * then subscribes the main property subscriber to that value and, if the type name parses, builds
 * the identifier from the wrapped object id. The collection properties each build their wrapping
 * member on first read and reuse it afterwards. Mutating calls go to the wrapped value first and
 * then wrap whatever it returns, and formula evaluation is handed to the registry with this object
 * as the appointer.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Common.Values.Table;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TablePropertyValue : PropertyValue, ITablePropertyValue, ITablePropertyValueData, IFormulaAppointer, IAbleToHaveId
    {
        #region Fields

        /// <summary>
        /// Factory
        /// </summary>
        private readonly Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory _factory;

        /// <summary>
        /// Built lazily by Rows from WrapperTablePropertyValue.Rows and kept, so later reads reuse
        /// the same wrapping member; it stays null until Rows is first read.
        /// </summary>
        private ICollectionWrappingMember<ITablePropertyRow> _rowsMember;

        /// <summary>
        /// Built lazily by Columns and cached like _rowsMember; ColumnDatas reads through Columns,
        /// so it also creates this member on first use.
        /// </summary>
        private ICollectionWrappingMember<ITablePropertyValueColumn> _columnsMember;

        /// <summary>
        /// Cached backing member for AppointedFormulas, built from the wrapped value's
        /// AppointedFormulas collection on first read.
        /// </summary>
        private ICollectionWrappingMember<IAppointedFormula> _appointedFormulasMember;

        /// <summary>
        /// Cached backing member for AllAppointedFormulas; it has the same element type as
        /// _appointedFormulasMember but wraps a different collection of the wrapped value, so the
        /// two fields must not be swapped.
        /// </summary>
        private ICollectionWrappingMember<IAppointedFormula> _allAppointedFormulasMember;

        #endregion

        #region Ctors

        /// <summary>
        /// TablePropertyValue
        /// </summary>
        /// <param name="wrapperTablePropertyValue">wrapperTableProperty <see cref="ITablePropertyValue"/></param>
        /// <param name="factory">factory <see cref="IFullMdmFactory"/></param>
        /// <param name="registry">registry <see cref="IFullMdmRegistry"/></param>
        /// <param name="subscriptionsManager">subscriptionsManager</param>
        public TablePropertyValue(Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValue wrapperTablePropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperTablePropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Assigned first because the subscription and the identifier on the next lines both
            // read this property.
            WrapperTablePropertyValue = wrapperTablePropertyValue;
            _factory = factory;
            // Registers the wrapped value with the main property subscriber at default priority.
            MainPropertySubscriber.SubscribeTo(WrapperTablePropertyValue, new SubscriptionInfo(SubscriptionPriority.Default));
            // Parses the literal type name into ObjectType; if the enum lacks that member,
            // Identifier keeps whatever value the base constructor left.
            if (Enum.TryParse("TablePropertyValue", out Enums.ObjectType type))
            {
                // The identifier pairs the parsed type with the wrapped object's ObjectId, so the
                // id comes from the wrapped object, not from this wrapper.
                Identifier = new ApiObjectIdentifier(type, WrapperTablePropertyValue.ObjectId);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Owner
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IPropertyOwner Owner => _factory.Create(WrapperTablePropertyValue.Owner) as IPropertyOwner;

        /// <summary>
        /// Rows
        /// </summary>
        public Common.Extensions.Model.IModelCollection<ITablePropertyRow> Rows => (_rowsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyRow, ITablePropertyRow>(WrapperTablePropertyValue.Rows, this, nameof(Rows))).Collection;

        /// <summary>
        /// Columns
        /// </summary>
        public Common.Extensions.Model.IModelCollection<ITablePropertyValueColumn> Columns => (_columnsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValueColumn, ITablePropertyValueColumn>(WrapperTablePropertyValue.Columns, this, nameof(Columns))).Collection;

        /// <summary>
        /// The column settings are the columns themselves, in their order.
        /// </summary>
        public ITablePropertyValueColumnData[] ColumnDatas => System.Linq.Enumerable.ToArray<ITablePropertyValueColumnData>(Columns);

        /// <summary>
        /// Qualifier
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IPropertyQualifier Qualifier => _factory.Create(WrapperTablePropertyValue.Qualifier) as IPropertyQualifier;

        /// <summary>
        /// AppointedFormulas
        /// </summary>
        public Common.Extensions.Model.IModelCollection<IAppointedFormula> AppointedFormulas => (_appointedFormulasMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IAppointedFormula, IAppointedFormula>(WrapperTablePropertyValue.AppointedFormulas, this, nameof(AppointedFormulas))).Collection;

        /// <summary>
        /// AllAppointedFormulas
        /// </summary>
        public Common.Extensions.Model.IModelCollection<IAppointedFormula> AllAppointedFormulas => (_allAppointedFormulasMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IAppointedFormula, IAppointedFormula>(WrapperTablePropertyValue.AllAppointedFormulas, this, nameof(AllAppointedFormulas))).Collection;

        /// <summary>
        /// Guid Id
        /// </summary>
        public Guid Id => WrapperTablePropertyValue.Id;
        #endregion

        #region Wrappers

        /// <summary>
        /// WrapperTablePropertyValue
        /// </summary>
        public Properties.Extensions.Model.BaseProperties.TableProperties.ITablePropertyValue WrapperTablePropertyValue { get; }
        /// <summary>
        /// WrapperPropertyValue
        /// </summary>
        public Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue => WrapperTablePropertyValue;

        /// <summary>
        /// WrapperFormulaAppointer
        /// </summary>
        public Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer => WrapperTablePropertyValue;

        /// <summary>
        /// WrapperAbleToHaveId
        /// </summary>
        public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperTablePropertyValue;

        /// <summary>
        /// WrapperStorageType
        /// </summary>
        public override Enums.ObjectStorageType WrapperStorageType => WrapperTablePropertyValue.StorageType.ToObjectStorageType();

        /// <summary>
        /// WrapperWriteAccess
        /// </summary>
        public override bool WrapperWriteAccess => WrapperTablePropertyValue.WriteAccess;

        /// <summary>
        /// Wrap ToBytes
        /// </summary>
        /// <returns></returns>
        public override byte[] ToBytes()
        {
            // The byte form is exactly the wrapped value's serialization, with nothing added by
            // this wrapper.
            return WrapperTablePropertyValue.ToBytes();
        }

        /// <summary>
        /// Wrap AddRow
        /// </summary>
        /// <returns></returns>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public ITablePropertyRow AddRow()
        {
            // The row is created on the wrapped value first; this wrapper keeps no row state of
            // its own.
            var wrapperResult = WrapperTablePropertyValue.AddRow();
            // The `as` cast yields null rather than throwing if the factory's result is not an
            // ITablePropertyRow.
            return _factory.Create(wrapperResult) as ITablePropertyRow;
        }

        /// <summary>
        /// Wrap AddAppointedFormula
        /// </summary>
        /// <param name="formulaTargetQualifier"></param>
        /// <param name="formula"></param>
        /// <returns></returns>
        public IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
        {
            // A null qualifier or formula is not rejected here: the null-conditional unwrap passes
            // null on to the wrapped value, which decides what to do with it.
            var wrapperResult = WrapperTablePropertyValue.AddAppointedFormula(formulaTargetQualifier?.WrapperFormulaTargetQualifier, formula?.WrapperFormula);
            // The result is wrapped and cast the same way as in AddRow, so a result of an
            // unexpected type comes back as null.
            return _factory.Create(wrapperResult) as IAppointedFormula;
        }

        /// <summary>
        /// Wrap CanAddAppointedFormula
        /// </summary>
        /// <param name="formulaTargetQualifier"></param>
        /// <param name="formula"></param>
        /// <returns></returns>
        public bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
        {
            // Unwraps its arguments exactly as AddAppointedFormula does, so the check and the add
            // see the same wrapped arguments.
            return WrapperTablePropertyValue.CanAddAppointedFormula(formulaTargetQualifier?.WrapperFormulaTargetQualifier, formula?.WrapperFormula);
        }

        /// <summary>
        /// Wrap WrapperIsAlive
        /// </summary>
        /// <returns></returns>
        public override bool WrapperIsAlive()
        {
            // Returns false instead of throwing when there is no wrapped value or its IsAlive is
            // unavailable.
            return WrapperTablePropertyValue?.IsAlive ?? false;
        }

        /// <summary>
        /// Wrap WrapperSignAllDerived
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            // Signing happens in two steps, base members first and then the wrapped value's own
            // derived members; the null-conditional skips only the second step when there is no
            // wrapped value.
            base.WrapperSignAllDerived();
            WrapperTablePropertyValue?.SignAllDerived();
        }
        #endregion Wrappers

        #region Implementations
        /// <inheritdoc cref="Value"/>
        [MetaMemberType(MemberTypes.Derived)]
        public IAbstractValue[][] Value => WrapperTablePropertyValue.Value;

        /// <inheritdoc cref="EvaluateFormulasAsync"/>
        public IAsyncOperation EvaluateFormulasAsync()
        {
            // Evaluation is not run here: the registry creates the operation for this appointer
            // and the caller gets that operation back.
            return Registry.AsyncOperationRegistry.CreateEvaluateAppointerFormulaAsyncOperation(this);
        }
        #endregion

        /// <inheritdoc cref="IsNull"/>
        public override bool IsNull => Value == null;

        /// <summary>
        /// The factory is asked to wrap the same underlying value again; because of the cast to
        /// TablePropertyValue, the result is null if the factory produces some other type.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperTablePropertyValue) as TablePropertyValue;
    }
}
