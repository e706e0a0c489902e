namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using System.Collections.Generic;

/// <summary>
/// Информация о типах классов, свойств и справочников.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface IFullMetaInformation : IApiObject
{
    /// <summary>
    /// Wrapper полного описания типов классов, свойств и справочников.
    /// </summary>
    Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.IFullMetaInformation WrapperFullMetaInformation { get; }

    /// <summary>
    /// Возвращает множество типов свойств, доступных для сравнения в указанном контексте.
    /// </summary>
    /// <param name="mixedComparisonType">Имеющийся тип свойства, что определяет возможные типы свойств, для сравнения с ними.</param>
    ISet<PropertyType> GetAvailableForMixedComparingTypes(PropertyMixedComparisonType mixedComparisonType);
}
