/*
 * Wraps the evaluation settings of a property, which are its appointed formula, its formula and
 * whether the stored value is the starting point. Each formula read asks the factory for a FullMdm
 * object built from the wrapped formula. Setters compare the old and new underlying values and,
 * only when they differ, pass the property owner logger a lambda that writes to the wrapped
 * object, together with the owner, the contract source, and the old and new values. So every
 * change goes through the logger, and no change is passed on when the values are equal.
 */
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Tools;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using IEvaluationPropertyInfo = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEvaluationPropertyInfo;
using IAppointedFormula = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedFormula;
using IFormula = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormula;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Информация о вычислении свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EvaluationPropertyInfo : ApiObject, IEvaluationPropertyInfo
    {
        /// <summary>
        /// Текущая фабрика
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Создает 
        /// </summary>        
        public EvaluationPropertyInfo(
            Polynom.Wrapper.Properties.Extensions.Model.Formulas.IEvaluationPropertyInfo wrapperEvaluationPropertyInfo,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            // This is set before the subscription and the identifier, which both read it.
            WrapperEvaluationPropertyInfo = wrapperEvaluationPropertyInfo;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperEvaluationPropertyInfo);
            // The identifier is set only when the class name parses as an ObjectType member.
            if (Enum.TryParse(nameof(EvaluationPropertyInfo), out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperEvaluationPropertyInfo.ObjectId);
        }

        #region properties and fields

        /// <summary>
        /// Назначенная формула для расчёта
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        public IAppointedFormula AppointedFormula
        {
            // The factory is called on every read, and the result is null if it is not an
            // IAppointedFormula.
            get { return _factory.Create(WrapperEvaluationPropertyInfo.AppointedFormula) as IAppointedFormula; }
        }

        /// <summary>
        /// Возвращает лежащий в основе объект, который лежит в основе создания текущего объекта.
        /// </summary>
        public Polynom.Wrapper.Properties.Extensions.Model.Formulas.IEvaluationPropertyInfo
            WrapperEvaluationPropertyInfo { get; }

        /// <summary>
        /// Возвращает истину, если доступно изменение объекта <see cref="T:Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable" />.
        /// </summary>        
        public override bool WrapperWriteAccess => WrapperEvaluationPropertyInfo.WriteAccess;

        /// <summary>
        /// The logger is taken from the registry on each access.
        /// </summary>
        private PropertyOwnerLogger PropertyOwnerLogger => Registry.EventLoggersSource.PropertyOwnerLogger;

        /// <summary>
        /// Формула, использующая для расчёта
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        public IFormula Formula
        {
            // A new factory call happens per read, so the setter below compares wrapped formulas,
            // not these objects.
            get { return _factory.Create(WrapperEvaluationPropertyInfo.Formula) as IFormula; }
            set
            {
                // If there is no current formula, the null-conditional gives null, which makes a
                // first assignment differ from null.
                var formulaVal = Formula?.WrapperFormula;
                // Assigning null compares null with the current wrapped formula, so clearing a set
                // formula counts as a change.
                var newValueVal = (value == null ? null : value.WrapperFormula);
                // When the old and new wrapped formulas compare equal, nothing is logged or
                // written.
                if (formulaVal != newValueVal)
                {
                    // The owner and contract source are read from the wrapped info to give the
                    // logged change its context.
                    var owner = WrapperEvaluationPropertyInfo.PropertyOwner;
                    var contract = WrapperEvaluationPropertyInfo.ContractPropertySource;

                    // The write to the wrapped object happens only inside this lambda, which
                    // ignores its first two arguments and takes the formula value from the logger.
                    PropertyOwnerLogger.LogSettingFormulaToProperty((__, ___, formula) => WrapperEvaluationPropertyInfo.Formula = formula,
                        owner, contract, formulaVal, newValueVal);
                }
            }
        }

        /// <summary>
        /// Требуется ли использовать заданное значение как отправную точку для рассчета
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public bool UsePropertyValue
        {
            get
            {
                return WrapperEvaluationPropertyInfo.UsePropertyValue;
            }
            set
            {
                // The current value is read through the getter, so it compares against what the
                // wrapped object holds.
                var usePropertyValueVal = UsePropertyValue;
                var newValueVal = value;
                // An unchanged flag, for example true set to true, skips logging and writing.
                if (usePropertyValueVal != newValueVal)
                {
                    var owner = WrapperEvaluationPropertyInfo.PropertyOwner;
                    var contract = WrapperEvaluationPropertyInfo.ContractPropertySource;

                    // This follows the same pattern as Formula: the lambda does the actual write,
                    // and the logger gets the owner, the contract, the old flag and the new flag.
                    PropertyOwnerLogger.LogSettingUsePropertyValueForEvaluationOfProperty(
                        (__, ___, usePropertyValue) => WrapperEvaluationPropertyInfo.UsePropertyValue = usePropertyValue,
                        owner, contract, usePropertyValueVal, newValueVal);
                }
            }
        }

        #endregion
    }
}
