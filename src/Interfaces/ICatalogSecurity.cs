using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Access-rights list of a catalog. Adding and removing rights runs asynchronously and needs write
/// access to the catalog and its files.
/// </summary>
[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface ICatalogSecurity : IStructureSecurity, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
{
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogSecurity WrapperCatalogSecurity { get; }

    /// <summary>
    /// Удалить запись о правах доступа для указанного субъекта. Требует записи для каталога вместе с файлами каталога.
    /// Для указанного субъекта до этого должно быть существующее право (помеченное или не помеченное как удаляемое).
    /// </summary>
    /// <param name="subject">Субъект, которому требуется удалить запись о правах доступа.</param>
    /// <returns>Асинхронная транзакция удаления.</returns>
    IAsyncOperation RemoveRightAsync(ISecurityAccessSubject subject);

    /// <summary>
    /// Добавить запись о правах доступа для указанного субъекта. Требует записи для каталога вместе с файлами каталога.
    /// Не допускается смешивание разных типов прав в пределах одного каталога.
    /// Для указанного субъекта не должно быть существующего права (даже помеченного как удаляемое).
    /// </summary>
    /// <param name="subject">Субъект, которому требуется добавить запись о правах доступа.</param>
    /// <returns>Асинхронная транзакция добавления.</returns>
    IAsyncOperation<IStructureRight> AddRightAsync(ISecurityAccessSubject subject);
}
