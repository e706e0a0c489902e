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
    /// Интерфейс, представлдющий описание столбца [TableColumn](xref:Welletec.Polynom.Engine.TableColumn). Используется для создания описания однотипного набора столбцов [таблиц](xref:Welletec.Polynom.Engine.Table) и [табличных представлений](xref:Welletec.Polynom.Properties.TablePresentation).
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface ITableColumnDefinition: IAbleToHaveId
    {
        /// <summary>
        /// Возвращает ссылку на описание свойства, которое должно хранится в столбце [TableColumn](xref:Welletec.Polynom.Engine.TableColumn) таблицы.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IPropertyQualifier PropertyQualifier { get; }
        /// <summary>
        /// Возвращает или устанавливает ссылку на единицу измерения, из которой будет получать значение данный [столбец таблицы](xref:Welletec.Polynom.Engine.TableColumn). Значение null допустимо.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IMeasureUnit MeasureUnit { get; set; }
        /// <summary>
        /// Возвращает или устанавливает относительную ширину колонки таблицы для создаваемых на этом описании [таблиц](xref:Welletec.Polynom.Engine.Table) и [табличных представлений](xref:Welletec.Polynom.Properties.TablePresentation).
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int Width { get; set; }
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.ITableColumnDefinition WrapperTableColumnDefinition { get; }
    }
}
