using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Root catalogue of viewpoint groups, marked for generation. It owns groups directly through
    /// IViewpointGroupOwner and exposes its reference as a role member. Group creation here takes
    /// the same arguments as on a group, so top-level and nested groups are built the same way. The
    /// storage type defaults to Persistent, and only a persistent group can later be copied.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IViewpointCatalog :
        IBaseCatalog, ILocateableApiObject, IAbleToHaveClassId, IAbleToHaveChangeableName, IAbleToHaveName, IConceptAppointer, IViewpointGroupOwner, IBaseGroupOwner, IPropertyOwnerScope, ICatalogWithSecurity, IStructureItemWithSecurity, IFormulaAppointer, IStructureItemWithTableSettings, IAbleToHaveId, IIdentificable, IStructureItem
    {
        /// <summary>
        /// Получить справочник.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IReference Reference { get; }

        /// <summary>Получить объект из Wrapper.Properties.Extensions.Model для расширения логики.</summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointCatalog WrapperViewpointCatalog { get; }

        /// <summary>
        /// Создать объект типа "Группа видовых точек" в папке.
        /// </summary>
        /// <param name="name">
        /// Название  объекта "Группа видовых точек".
        /// </param>
        /// <param name="iconCode">
        /// Код иконки.
        /// </param>
        /// <param name="id">
        /// Уникальный идентификатор.
        /// Из-за проблем с производительностью не зовите этот функционал для большого количества объектов.
        /// </param>
        /// <param name="storageType">
        /// Тип хранилища. 
        /// <list type="bullet">
        /// <item>
        /// Persistent  в базе данных. 
        /// </item>
        /// <item>
        /// Temporary  в базе данных без возможности сохранения на сервере или в мультипользовательском режиме.
        /// </item>
        /// <item>
        /// Local  на локальном хранилище без возможности сохранения в БД.
        /// </item>
        /// </list>
        /// Temporary  будет переквалифицирован, если idJob не равен -1.
        /// </param>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        IViewpointGroup CreateViewpointGroup(string name, int? iconCode = null, System.Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);
    }
}
