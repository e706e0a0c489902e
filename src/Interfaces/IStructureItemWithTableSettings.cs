// This file was generated automatically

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
    /// Интерфейс, представляющий иерархический объект, имеющий настройки табличного представления.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public partial interface IStructureItemWithTableSettings: IApiObject
    {
        /// <summary>
        /// Возвращает иерархические настройки таблицы для данного контента.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IHierarchicalTableSettings TableSettings { get; }
        /// <summary>
        /// Возвращает или устанавливает флаг, показывающий, что для текущего [пользователя](xref:Welletec.Polynom.Engine.User) настройки таблицы переопределены.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool TableSettingsAreOverriddenForCurrentUser { get; set; }
        /// <summary>
        /// Возвращает таблицу настроек для текущего пользователя
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IUserTableSettings TableSettingsForCurrentUser { get; }
        /// <summary>
        /// Возвращает множество пользователей, у которых имеется своя таблица настроек для данного контента.
        /// </summary>
        Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IUser> UsersWithOwnTableSettings { get; }
        /// <summary>
        /// **Указано только в целях объектной модели как обвертки. Следует использовать [IApiEntity.Model](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity.Model) для работы с его методами.**<br/>
        /// Метод уже определен в [IApiEntity](xref:Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IApiEntity) и переопределять или вызывать его нет необходимости.<br/>
        /// Наследовать и расширять данный интерфейс также не следует. Можно добавлять интерфейс в уже существующую реализацию<br/>
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings { get; }

        /// <summary>
        /// Возвращает таблицу настроек для заданного пользователя
        /// </summary>
        IUserTableSettings GetTableSettingsForUser(IUser user);
        /// <summary>
        /// Создает таблицу настроек для заданного пользователя
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        IUserTableSettings CreateTableSettingsForUser(IUser user);
    }
}
