// This file was generated automatically

using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Runtime.InteropServices;
using WrapperEnums = Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using MemberTypes = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс, представляющий экземпляр ЭТП MDM.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface IStorage: IAbleToHaveId
    {
        /// <summary>
        /// Возвращает версию ЭТП MDM.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Version { get; }
        /// <summary>
        /// Возвращает дату создания экземпляра ЭТП MDM.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        DateTime DateOfCreation { get; }
        /// <summary>
        /// Возвращает или устанавливает библиотеку компонентов, предназначенных для анализа структуры, в которую входит класс, унаследованный от [Engine.LibItem](xref:Welletec.Polynom.Engine.LibItem).
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string ComponentLibrary { get; set; }
        /// <summary>
        /// Возвращает или устанавливает политику возможности создания дубликатов имен объектов, нумеруемых только путем очитывания их имен из БД и присвоения нового имени в ходе сеанса пользователя.
        /// </summary>
        WrapperEnums.CanDoEnum AllowDuplicateNames { get; set; }
        /// <summary>
        /// Возвращает или устанавливает политику возможности создания дубликатов имен описаний свойств.
        /// </summary>
        WrapperEnums.CanDoEnum AllowPropertyDefinitionDuplicateNames { get; set; }
        /// <summary>
        /// Возвращает или устанавливает флаг необходимости пересоздания части при ее отсутствии.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        WrapperEnums.CanDoEnum DoAutoCreatePart { get; set; }
        /// <summary>
        /// Возвращает или устанавливает флаг, определяющий необходимость пересчета значений вещественных [свойств](xref:Welletec.Polynom.Engine.PropertyValue) переводом в другую единицу измерения в случае замены [единицы измерения](xref:Welletec.Polynom.Engine.MeasureUnit) [описания свойства](xref:Welletec.Polynom.Engine.DoublePropertyDefinition). При значении `true` выполняется пересчет, а при значении `false` - замена единицы измерения без пересчета значений.<br/>
        /// Если флаг установлен, то, в случае изменения единицы измерения, для всех [свойств](xref:Welletec.Polynom.Engine.PropertyValue) будет выполнен перевод в заданную единицу измерения по формуле:<br/>
        /// NewValue = oldValue * mNewUnit.Multiplier / mOldUnit.Multiplier<br/>
        /// NewValue = oldValue * mNewUnit.Multiplier / mOldUnit.Multiplier + mNewUnit.Shift - mOldUnit.Shift<br/>
        /// Если mOldUnit или mNewUnit равен 0, то NewValue = oldValue.<br/>
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool RecalculateDoubleAfterMeasureUnitChanged { get; set; }
        /// <summary>
        /// Возвращает адрес DBMS-сервера для указанного [хранилища](xref:Welletec.Polynom.Engine.Storage). Возвращается `null`, если хранилищем является не сервер и/или DMBS не предусматривает работу по сети.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Server { get; }
        /// <summary>
        /// Возвращает номер порта DBMS-сервера для указанного [хранилища](xref:Welletec.Polynom.Engine.Storage). Возвращается 0 при условии, что `Server` имеет значение `null`.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        int Port { get; }
        /// <summary>
        /// Возвращает имя БД, являющейся основой для указанного [хранилища](xref:Welletec.Polynom.Engine.Storage). Возвращает `null`, если нет.<br/>
        /// Свойство доступно для использования после создания экземпляра [хранилища](xref:Welletec.Polynom.Engine.Storage).
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string Database { get; }
        /// <summary>
        /// Возвращает тип [DBMS](xref:Welletec.Polynom.Engine.DBMSType) выполняющей функции указанного [хранилища](xref:Welletec.Polynom.Engine.Storage).
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        string DbmsType { get; }
        /// <summary>
        /// Возвращает множество всех патчей данных [хранилища](xref:Welletec.Polynom.Engine.Storage).
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IDataPatch> AllDataPatches { get; }
        /// <summary>
        /// Возвращает таблицы похожих символов, доступные в хранилище.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        ISimilarCharactersTable SimilarCharactersTable { get; }
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Storage.Extensions.Model.IStorage WrapperStorage { get; }

        /// <summary>
        /// Проверяет, существует ли описание свойства с указанным именем.
        /// </summary>
        bool IsPropertyDefinitionWithNameExists(string name);
        /// <summary>
        /// Cоздает новый патч данных.
        /// </summary>
        IDataPatch CreateDataPatch(string name, string description, Guid? id = default);
        /// <summary>
        /// Выполняет запускает обработку прав всех объектов в фоне.
        /// </summary>
        IAsyncOperation RecalculateAllRightsAsync();
    }
}
