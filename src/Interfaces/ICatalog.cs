using System;
using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Engine;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// A catalog in a reference. It can hold groups, carries security and table settings, and can be
/// copied into another reference.
/// </summary>
[GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
public interface ICatalog : IMultiCatalog, IBaseCatalog, ILocateableApiObject, IAbleToHaveId, IApiObject, IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IAbleToHaveName, ICatalogWithSecurity, IStructureItemWithSecurity, IStructureItemWithTableSettings, IFormulaAppointer, IAbleToHaveClassId, IConceptAppointer, IReferenceEntry, ILinkScope, IPropertyOwnerScope, IGroupOwner, IBaseGroupOwner, IAbleToHaveChangeableName, IAbleToHaveDescription, IAbleToHaveIcon, IDeleteableApiObject, IStructureItem
{
    /// <summary>
    /// The wrapped catalog from the standard references model.
    /// </summary>
    Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.ICatalog WrapperCatalog { get; }

    /// <summary>
    ///     Создает новую группу указанного типа и с указанным идентификатором и присоединяет её к каталогу.
    /// </summary>
    /// <param name="name">Имя.</param>
    /// <param name="isEntry">Признак того, что это объект входа. Если не указан, то по-умолчанию устанавливается в True.</param>
    /// <param name="iconCode">Код иконки.</param>
    /// <param name="id">Идентификатор.</param>
    /// <param name="storageType">Тип хранения.</param>
    /// <returns>Созданная группа.</returns>
    IGroup CreateGroup(string name, bool? isEntry = default, int? iconCode = default, Guid? id = default, ObjectStorageType storageType = ObjectStorageType.Persistent);

    /// <summary>
    /// Создает копию каталога и затем вставляет в указанный справочник. При этом копируются все входящие в каталог классификационные объекты. 
    /// </summary>
    /// <param name="destinationReference">Целевой справочник, в который требуется вставить копию каталога.</param>
    /// <param name="nameOfTheCopy">Имя для вставляемого каталога.</param>
    /// <param name="options">Дополнительные опции, управляющие процессом копирования.</param>
    /// <returns>Созданная копия вместе со всем содержимым.</returns>
    /// <remarks><para>
    ///     После того, как операция копирования первый раз записана на сервер, некоторые методы не могут быть вызваны вообще и не может измениться порядок
    ///     некоторых вызовов. Правила по этому поводу следующие: <br />
    ///     1. Методы <see cref="Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IWideOperation.AddExcludedSubMetadataObject"/> и
    ///     <see cref="Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IWideOperation.UseClass"/> не могут быть вызваны. <br />
    ///     2. Методы <see cref="Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IWideOperation.AddCause"/> и
    ///     <see cref="Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IWideOperation.AddCauses"/> могут быть вызваны только до
    ///     <see cref="Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IWideOperation.CheckDangerousActions"/>. <br />
    /// </para></remarks>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    ICatalog? CopyTo(IReference destinationReference, string nameOfTheCopy, ClassificationCopyingOptions options);
}
