namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using System;

/// <summary>
/// Справочник объектов связи.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ILinkDefCatalog : IBaseCatalog, ILinkDefGroupOwner
{
    /// <summary>
    /// Wrapper полного описания справочника объектов связи.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefCatalog WrapperLinkDefCatalog { get; }

    /// <summary>
    /// Создает папку объектов связи.
    /// </summary>
    /// <param name="name">Имя папки объектов связи.</param>
    /// <param name="id">Идентификатор папки объектов связи.</param>
    /// <param name="storageType">Способ хранения папки объектов связи. Если не указан, то папка хранится как постоянный объект.</param>
    ILinkDefGroup CreateLinkDefGroup(string name, Guid? id = default,
        ObjectStorageType storageType = ObjectStorageType.Persistent);
}
