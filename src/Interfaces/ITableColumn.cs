// This file was generated automatically

using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Reflection;
using WrapperEnums = Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using MemberTypes = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс, представляющий столбец таблицы.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface ITableColumn: IApiObject
    {
        /// <summary>
        /// Возвращает или устанавливает тип порядка таблицы.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        WrapperEnums.OrderType OrderType { get; set; }
        /// <summary>
        /// Возвращает ссылку на контракт, которому принадлежит описание свойства, хранящегося в ячейках данной колонки. Если свойство не имеет контракта, возвращается null.
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        IContract Contract { get; }
        /// <summary>
        /// Возвращает описание свойства, хранящегося в ячейках данной колонки.
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        IPropertyDefinition Definition { get; }
        /// <summary>
        /// Возвращает или устанавливает строку-фильтр для колонки.
        /// </summary>
        string Filter { get; set; }
        /// <summary>
        /// Возвращает или устанавливает значение для фильтрации.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IPropertyValue FilterValue { get; set; }
        /// <summary>
        /// Возвращает отображаемое имя столбца таблицы.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string DisplayName { get; }
        /// <summary>
        /// Возвращает ссылку на таблицу, к которой относится данная колонка.
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        ITable Table { get; }
        /// <summary>
        /// Возвращает множество уникальных значений ячеек данной колонки таблицы.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<ITableCellValue> UniqueCellValues { get; }
        /// <summary>
        /// Возвращает флаг, показывающий, что на данную колонку накладываются фильтры
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsFiltered { get; }
        /// <summary>
        /// Возвращает ссылку на единицу измерения, из которой будет получать значение данный столбец таблицы. Значение null допустимо.
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        IMeasureUnit MeasureUnit { get; }
        /// <summary>
        /// Возвращает ссылку на описание свойства, из которого будет получать значение данный столбец таблицы.
        /// </summary>
        [MetaMemberType(MemberTypes.RoleDefault)]
        IPropertyQualifier PropertyQualifier { get; }
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITableColumn WrapperTableColumn { get; }

        /// <summary>
        /// Очищает фильтр данной колонки.
        /// </summary>
        void ClearFilter();
    }
}
