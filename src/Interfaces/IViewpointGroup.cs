using System;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Nested group of viewpoints, marked for generation. It is both a member and an owner of
    /// groups, so groups nest to any depth. ParentCatalog and ParentGroup are read-only roles, and
    /// MoveTo is the only way to change the parent. CopyTo and MoveTo carry the Unsafe operation
    /// option, while CanMoveTo does not, so a caller can check a move before making it. CopyTo
    /// takes an owner rather than a group, so a copy can land directly in the catalogue. The
    /// documented copy works only with persistent objects. New viewpoints default to Persistent
    /// storage and no protection.
    /// </summary>
    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    public interface IViewpointGroup: 
        IBaseGroup, IAbleToHaveDescription, IDeleteableApiObject, ILocateableApiObject, IGroupWithSecurity, IStructureItemWithSecurity, IPropertyOwnerScope, IFormulaAppointer, IStructureItemWithTableSettings, IAbleToHaveIcon, IAbleToHaveClassId, IAbleToHaveChangeableName, IAbleToHaveName, IConceptAppointer, IAbleToHaveId, IViewpointGroupOwner, IBaseGroupOwner, IIdentificable, IStructureItem
    {
        /// <summary>Получить коллекцию объектов типа "Видовая точка", входящих в группу.</summary> 
        IModelCollection<IViewpoint> Viewpoints { get; }

        /// <summary>Получить контейнер, в который входит объект типа "Группа видовых точек".</summary>
        /// <remarks>
        /// Так как в БД Полином MDM изначально существует объект типа "Справочник видовых точек",
        /// вернуться к которому можно указанием псевдонима грани @REF, то данная грань будет работать
        /// только при возврате в объект типа "Группа видовых точек".
        /// </remarks>
        [MetaMemberType(MemberTypes.Role)]
        IViewpointCatalog ParentCatalog { get; }

        /// <summary>Получить группу, в которую входит объект типа "Группа видовых точек".</summary> 
        [MetaMemberType(MemberTypes.Role)]
        IViewpointGroup ParentGroup { get; }

        /// <summary>Получить объект из Wrapper.Properties.Extensions.Model для расширения логики.</summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointGroup WrapperViewpointGroup { get; }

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
        IViewpointGroup CreateViewpointGroup(string name, int? iconCode = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);

        /// <summary>
        /// Создать объект типа "Видовая точка" в текущей группе.
        /// </summary>
        /// <param name="name">
        ///  Название видовой точки. 
        /// </param>
        /// <param name="id">
        /// Уникальный идентификатор. 
        /// </param>
        /// <param name="storageType">
        /// Параметр storageType для задания affinity
        /// </param>
        /// <param name="protection">
        /// Защита.
        /// </param>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        IViewpoint CreateViewpoint(string name, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent, Protection protection= Protection.None);

        /// <summary>
        /// Метод, создающий копию объекта. Принимает на вход параметры:
        /// groupOwner - владелец группы, в которой будет создана копия объекта;
        /// nameOfTheCopy - имя копии;
        /// options - параметры копирования.
        /// Метод возращает объект типа "Группа видовых точек".
        ///  This should work ONLY with persistent object(s).
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe) ]
        IViewpointGroup CopyTo(IViewpointGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options = ClassificationCopyingOptions.None);

        /// <summary>
        /// Метод, который уточняет, может ли данный объект переместиться в другой владелец.
        /// </summary>
        /// <param name="groupOwner">Владелец.</param>
        bool CanMoveTo(IViewpointGroupOwner groupOwner);

        /// <summary>
        /// Метод, который перемещает объект в другой владелец.
        /// </summary>
        /// <param name="groupOwner">Владелец, в который необходимо переместить объект.</param>
        [MetaOperationOptions(OperationOptions.Unsafe) ]
        void MoveTo(IViewpointGroupOwner groupOwner);
    }
}
