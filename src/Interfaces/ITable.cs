// This file was generated automatically

using System;
using System.Xml.Serialization;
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
    /// Интерфейс, представляющий таблицу, которая состоит из описаний столбцов и строк с ячейками, являющихся связкой свойство + значение.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface ITable: IApiObject
    {
        /// <summary>
        /// Возвращает или устанавливает ссылку на [область видимости](xref:Welletec.Polynom.Engine.PropertyOwnerScope) свойств, которые будут доступны на данной таблицы. null если область не определена.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IPropertyOwnerScope ConstraintScope { get; set; }
        /// <summary>
        /// Множество столбцов таблицы, в которых хранятся описания [свойств](xref:Welletec.Polynom.Engine.PropertyDefinition).
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<ITableColumn> Columns { get; }
        /// <summary>
        /// Множество строк таблицы.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<ITableRow> Rows { get; }
        /// <summary>
        /// Показывает количество строк в таблице.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int RowsCount { get; }
        /// <summary>
        /// Возвращает множество описаний свойств для создания колонок таблицы по умолчанию.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IPropertyQualifier> DefaultColumnsPropertyQualifiers { get; }
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnersTable.ITable WrapperTable { get; }
        /// <summary>
        /// Применяет фильтры к данной таблице.
        /// </summary>
        void ApplyFilters();
        /// <summary>
        /// Применяет сортировку к данной таблице.
        /// </summary>
        void ApplySorting();
        /// <summary>
        /// Сбрасывает фильтры в данной таблице.
        /// </summary>
        void ResetFilters();
        /// <summary>
        /// Асинхронно выполняет обновление внутренней кэш-структуры данных таблицы, затем обновляет значения свойств во всех ячейках.
        /// </summary>
        IAsyncOperation UpdateAsync();
    }
}
