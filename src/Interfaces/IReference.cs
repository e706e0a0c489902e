namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Справочник.
    /// </summary>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IReference : IDeleteableApiObject, IPropertyOwnerScope, ILocateableApiObject, IAbleToHaveId, IAbleToHaveChangeableName, IAbleToHaveIcon, IAbleToHaveDescription, IStructureItem
    {
        /// <summary>
        /// Элементы справочника.
        /// </summary>
        Common.Extensions.Model.IModelCollection<IReferenceEntry> Entries { get; }

        /// <summary>
        /// Каталоги справочника.
        /// </summary>
        Common.Extensions.Model.IModelCollection<ICatalog> Catalogs { get; }

        /// <summary>
        /// Каталог документов.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IDocumentCatalog DocumentCatalog { get; }

        /// <summary>
        /// Безопасность справочника.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IReferenceSecurity Security { get; }

        /// <summary>
        /// Каталог точек зрения.
        /// </summary>
        [Extensions.Manual.MetaMemberType(Extensions.Manual.MemberTypes.Role)]
        IViewpointCatalog ViewpointCatalog { get; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.StandardReferences.IReference WrapperReference { get; }

        #region Operations

        /// <summary>
        /// Добавляет элемент в справочник.
        /// </summary>
        /// <param name="entry">Элемент</param>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        void AddEntry(IReferenceEntry entry);

        /// <summary>
        /// Удаляет элемент из справочника.
        /// </summary>
        /// <param name="entry">Элемент</param>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        void RemoveEntry(IReferenceEntry entry);

        /// <summary>
        /// Создает каталог.
        /// </summary>
        /// <param name="name">Имя</param>
        /// <param name="iconCode">Код иконки</param>
        /// <param name="isEntry">Признак элемента</param>
        /// <param name="id">Идентификатор</param>
        /// <param name="storageType">Тип хранения</param>
        ICatalog CreateCatalog(string name, int? iconCode = null, bool? isEntry = null, System.Guid? id = null, Enums.ObjectStorageType storageType = Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создает копию справочника.
        /// </summary>
        /// <param name="nameOfTheCopy">Имя копии</param>
        /// <param name="options">Опции копирования</param>
        [Extensions.Manual.MetaOperationOptions(Extensions.Manual.OperationOptions.Unsafe)]
        IReference Copy(string nameOfTheCopy, Enums.ClassificationCopyingOptions options);

        #endregion
    }
}
