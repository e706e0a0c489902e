using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Объект привязки формулы к целевому объекту
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IFormulaTargetQualifier : IApiObject
    {
        /// <summary>
        /// Признак что привязка отображена на дереве объектов привязки текущего контракта
        /// </summary>
        bool IsLinked { get; }

        /// <summary>
        /// Контракт, в котором содержится привязка
        /// </summary>
        IContract Contract { get; }

        /// <summary>
        /// Имя для отображения
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Обертка объекта привязки формулы к целевому объекту
        /// </summary>
        global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaTargetQualifier WrapperFormulaTargetQualifier { get; }

        /// <summary>
        /// Получить привязку формулы к параметру <see cref="IFormulaAppointer"/>
        /// </summary>
        /// <param name="formulaAppointer">объект привязки формулы к параметру</param>
        IAppointedFormula GetAppointedFormula(IFormulaAppointer formulaAppointer);

        /// <summary>
        /// Создать привязку
        /// </summary>
        /// <param name="formulaAppointer">объект привязки формулы к параметру</param>
        /// <param name="formula">формула</param>
        IAppointedFormula AddAppointedFormula(IFormulaAppointer formulaAppointer, IFormula formula);
    }
}
