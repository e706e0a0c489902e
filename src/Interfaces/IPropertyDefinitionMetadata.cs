using System.Collections.Generic;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Описание метаданных описания свойства.
    /// </summary>
    public interface IPropertyDefinitionMetadata
    {
        /// <summary>
        /// Тип описания свойства.
        /// </summary>
        Enums.PropertyType PropertyType { get; }
        
        /// <summary>
        /// Является ли тип данных, с которым работает значение данного описания свойства, сравнимым.
        /// </summary>
        bool IsComparable { get; }

        /// <summary>
        /// Возвращает универсальное описание для всех типов операций сравнения.
        /// </summary>
        IList<Extensions.SpecInterfaces.ICompareOperationMetadata> CompareOperationsMetadata { get; }

        /// <summary>
        /// Отображаемое имя типа.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Получает метаданные из слоя модели.
        /// </summary>
        Common.Extensions.Model.MetaInformation.Common.IPropertyDefinitionMetadata WrapperPropertyDefinitionMetadata { get; }
    }
}
