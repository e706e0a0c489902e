using System;
using System.Linq;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Wrapper;
using Welletec.Polynom.Wrapper.Properties.PropertyOwnerInternal;
using Welletec.Polynom.Wrapper.Properties.PropertyOwnerInternal.OwnerPropertyCollections;


namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual
{
    /// <summary>
    /// Дополнительные функции для PropertyOwner
    /// </summary>
    public class PropertyOwnerBehavior
    {
        /// <summary>
        /// All behaviour runs through the registry's Factory and loggers, so Register must have run
        /// before any method here is called.
        /// </summary>
        private readonly IFullMdmRegistry _registry;

        private PropertyOwnerLogger PropertyOwnerLogger => _registry.EventLoggersSource.PropertyOwnerLogger;

        /// <summary>
        /// Создает контейнер поведения
        /// </summary>
        /// <param name="registry">Контейнер регистрации платформы</param>
        public PropertyOwnerBehavior(IFullMdmRegistry registry)
        {
            _registry = registry;
        }


        /// <summary>
        /// Произвести вычисление значений формульных свойств
        /// </summary>
        /// <param name="propertyOwner">Объект, содержащий значения свойств</param>
        /// <param name="formula">Формула, на основе которой следует производить расчет значения. Если не задана, то расчитываются все формулы</param>
        /// <param name="ignoreEvents">Игнорировать события компилятора формул</param>
        public void EvaluateFormulas(IPropertyOwner propertyOwner, IFormula formula = null, bool ignoreEvents = false)
        {
            // Nothing is evaluated for an owner that fails the access check or is no longer alive.
            if (!CanEvaluateFormula(propertyOwner))
            {
                return;
            }

            OwnerPropertiesOptions options = ignoreEvents
                ? OwnerPropertiesOptions.IgnoreEvents
                : OwnerPropertiesOptions.None;

            // Flattening and link expansion pull in nested and linked properties as well. Only
            // IConceptualProperty entries are evaluated, in reverse order.
            var properties = propertyOwner
                .GetOwnerProperties(options | OwnerPropertiesOptions.UseFlattening | OwnerPropertiesOptions.UseExpandingOfLinks, ignoreEvents)
                .GetFormulaProperties(formula)
                .OfType<IConceptualProperty>()
                .Reverse();

            foreach (IConceptualProperty evaluatableProperty in properties)
            {
                EvaluateFormula(evaluatableProperty);
            }
        }

        /// <summary>
        /// Выполнить вычисление формулы для свойства
        /// </summary>
        /// <param name="property">Вычисляемое свойство</param>
        public void EvaluateFormula(IConceptualProperty property)
        {
            // A property without write access is skipped silently; no exception is thrown.
            if (!CanEvaluateFormula(property.PropertyOwner) || !property.WriteAccess)
            {
                return;
            }

            PropertyOwnerLogger.LogPropertyValueEvaluating(() =>
            {
                // The protection callback is fetched again at evaluation time rather than reused
                // from the earlier check.
                property.EvaluationPropertyInfo.Evaluate(_registry.Factory.CheckProtectionCallbackFunc());
            }, property, property.PropertyOwner);
        }

        private bool CanEvaluateFormula(IPropertyOwner propertyOwner)
        {
            var protection = _registry.Factory.CheckProtectionCallbackFunc();
            // Access is checked before IsAlive, so the protection callback also sees owners that
            // are no longer alive.
            return protection.CheckAccess(propertyOwner) && propertyOwner.IsAlive;
        }


        /// <summary>
        /// Связать предоставленный контракт с владельцем свойств
        /// </summary>
        public IContractRealization RealizeContract(IPropertyOwner propertyOwner, Interfaces.IContract contract)
        {
            var logger = PropertyOwnerLogger;
            Func<IPropertyOwner, IContract, IContractRealization> realizeContract = (processingPropertyOwner, processingContract) =>
                processingPropertyOwner.RealizeContract(processingContract);

            // The contract is passed to the logger call, whose result is the one returned.
            // A null contract is passed on as null; nothing here rejects it.
            return logger.LogRealizingOwnContract(realizeContract, propertyOwner, contract?.WrapperContract);
        }

        /// <summary>
        /// Разорвать связь предоставленного контракта с владельцем свойств
        /// </summary>
        public bool DerealizeContract(IPropertyOwner propertyOwner, Interfaces.IContract contract)
        {
            var logger = PropertyOwnerLogger;
            Func<IPropertyOwner, IContract, bool> derealizeContract = (processingPropertyOwner, processingContract) =>
                    processingPropertyOwner.DerealizeContract(processingContract);

            // The derealisation runs inside the logger call, and its result is returned as is.
            return logger.LogDerealizingOwnContract(derealizeContract, propertyOwner, contract?.WrapperContract);
        }

        /// <summary>
        /// Добавить в свойства динамическое свойство из источника
        /// </summary>
        public void AddDynamicProperty(IPropertyOwner propertyOwner, Interfaces.IContractPropertySource contractPropertySource)
        {
            // The lambda ignores the parameters the logger passes in and acts on the captured
            // owner and source.
            PropertyOwnerLogger.LogAddDynamicProperty((_, __) =>
                        propertyOwner.AddDynamicProperty(contractPropertySource?.WrapperContractPropertySource),
                propertyOwner, contractPropertySource?.WrapperContractPropertySource);
        }
    }
}
