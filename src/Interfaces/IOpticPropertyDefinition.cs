using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using PWE = Welletec.Polynom.Engine.Orm.Extensions.Model.PolynomEngine;
using WCE = Welletec.Polynom.Engine.Common.Extensions.Model.PolynomEngineCommon;
using PEC = Welletec.Polynom.Engine.Concurrency.Extensions.Model.Concurrency.PolynomModelEngine;


using Welletec.Polynom.Common.Values;
using Welletec.Polynom.Engine.Core.Extensions.Model.ConceptSystem;
using Welletec.Polynom.Engine.Core.Extensions.Model.ConceptSystem.Classification;
using Welletec.Polynom.Engine.Orm.Extensions.Model.InterationManagement;
using Welletec.Polynom.Engine.Orm.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Определение оптического свойства
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IOpticPropertyDefinition : IPropertyDefinition
    {
        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IOpticPropertyDefinition WrapperOpticPropertyDefinition { get; }

        #region Методы

        /// <summary>
        /// Присвоение значения оптического свойства.
        /// </summary>
        /// <param name="owner">Владелец свойства.</param>
        /// <param name="contract">Контракт, к которому относится свойство.</param>
        /// <param name="ambient">Угол отражения рассеянного света (Ambient).</param>
        /// <param name="diffuse">Рассеянный (Diffuse).</param>
        /// <param name="emission">Отражение собственного света (Emission).</param>
        /// <param name="shininess">Зеркальный блеск (Shininess).</param>
        /// <param name="specularity">Ослабление зеркального блеска (Specular).</param>
        /// <param name="transparency">Прозрачность.</param>
        /// <returns>Присвоенное или изменённое значение оптического свойства.</returns>
        IOpticPropertyValue AssignOpticPropertyValue(IPropertyValueOwner owner, IContract contract, double ambient, double diffuse, double emission, double shininess, double specularity, double transparency);

        /// <summary>
        /// Присвоение значения оптического свойства.
        /// </summary>
        /// <param name="wideOperation">Среда выполнения данной операции.</param>
        /// <param name="owner">Владелец свойства.</param>
        /// <param name="contract">Контракт, к которому относится свойство.</param>
        /// <param name="ambient">Угол отражения рассеянного света (Ambient).</param>
        /// <param name="diffuse">Рассеянный (Diffuse).</param>
        /// <param name="emission">Отражение собственного света (Emission).</param>
        /// <param name="shininess">Зеркальный блеск (Shininess).</param>
        /// <param name="specularity">Ослабление зеркального блеска (Specular).</param>
        /// <param name="transparency">Прозрачность.</param>
        void AssignOpticPropertyValue(IWideOperation wideOperation, IPropertyValueOwner owner, IContract contract, double ambient, double diffuse, double emission, double shininess, double specularity, double transparency);

        /// <summary>
        /// Присвоение значения оптического свойства.
        /// </summary>
        /// <param name="owner">Владелец свойства.</param>
        /// <param name="contract">Контракт, к которому относится свойство.</param>
        /// <param name="data">Данные.</param>
        /// <returns>Присвоенное или изменённое значение оптического свойства.</returns>
        IOpticPropertyValue AssignOpticPropertyValue(IPropertyValueOwner owner, IContract contract, IOpticPropertyValueData data);

        /// <summary>
        /// Метод создания данных для <see cref="AssignOpticPropertyValue(IPropertyValueOwner, IContract, IOpticPropertyValueData)"/>.<br/>
        /// Метод не изменяет данные в системе, а лишь создает сущность с заполненными полями.
        /// </summary>
        /// <param name="ambient">Угол отражения рассеянного света (амбиент).</param>
        /// <param name="diffuse">Рассеянный (диффузный).</param>
        /// <param name="emission">Отражение собственного света (эмиссия).</param>
        /// <param name="shininess">Зеркальный блеск (шайнинесс).</param>
        /// <param name="specularity">Ослабление зеркального блеска (спекулятив).</param>
        /// <param name="transparency">Прозрачность.</param>
        /// <returns>Созданная сущность для <see cref="AssignOpticPropertyValue(IPropertyValueOwner, IContract, IOpticPropertyValueData)"/>.</returns>
        IOpticPropertyValueData CreateOpticPropertyValueData(double ambient, double diffuse, double emission, double shininess, double specularity, double transparency);

        #endregion Методы
    }
}
