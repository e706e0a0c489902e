using System;
using System.Collections.Generic;

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Группа определений свойств  
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IPropDefGroup : IBaseGroup, IPropDefGroupOwner, IDeleteableApiObject
    {
        #region Роли

        /// <summary>
        /// Родительская группа
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IPropDefGroup ParentGroup { get; }

        #endregion Роли

        #region Связи

        /// <summary>
        /// Определения свойств
        /// </summary>
        IModelCollection<IPropertyDefinition> PropertyDefinitions { get; }

        #endregion Связи

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IPropDefGroup WrapperPropDefGroup { get; }

        #region Методы

        /// <summary>
        /// Создание группы определений свойств
        /// </summary>
        /// <param name="name"> Имя</param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Новая группа определений свойств</returns>
        IPropDefGroup CreatePropDefGroup(string name, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения целочисленного свойства
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение целочисленного свойства</returns>
        IIntegerPropertyDefinition CreateIntegerPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства вещественного типа
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="measureEntity"> Единица измерения. Может быть null </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Опредление свойства вещественного типа</returns>
        IDoublePropertyDefinition CreateDoublePropertyDefinition(string name, string code = null, IMeasureEntity measureEntity = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства строкового типа
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства строкового типа</returns>
        IStringPropertyDefinition CreateStringPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения логического свойства
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Логическое определение свойства</returns>
        IBooleanPropertyDefinition CreateBooleanPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства типа цвет
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства типа цвет</returns>
        IColorPropertyDefinition CreateColorPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения оптического свойства
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение оптического свойства</returns>
        IOpticPropertyDefinition CreateOpticPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства двоичного типа
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства двоичного типа</returns>
        IBinaryPropertyDefinition CreateBinaryPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства типа картинка
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства типа картинка</returns>
        IImagePropertyDefinition CreateImagePropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойство типа RTF
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns>Определение свойство типа RTF</returns>
        IRtfPropertyDefinition CreateRtfPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства типа дата и время
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства типа дата и время</returns>
        IDateTimePropertyDefinition CreateDateTimePropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства перечислимого типа
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="items"> Перечень значений </param>
        /// <param name="id"> id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства перечислимого типа</returns>
        IEnumPropertyDefinition CreateEnumPropertyDefinition(string name, string code = null, string description = null, IEnumerable<string> items = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства типа мультисписок
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="items"> Перечень значений </param>
        /// <param name="id"> id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства типа мультисписок</returns>
        ISetPropertyDefinition CreateSetPropertyDefinition(string name, string code = null, string description = null, IEnumerable<string> items = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства типа Guid
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства типа Guid</returns>
        IGuidPropertyDefinition CreateGuidPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства логического перечислимого типа
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства логического перечислимого типа</returns>
        IEnumBoolPropertyDefinition CreateEnumBoolPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства перечислимого типа типа вещественный
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства перечислимого типа типа вещественный</returns>
        IEnumDoublePropertyDefinition CreateEnumDoublePropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства перечислимого типа типа целый
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства перечислимого типа типа целый</returns>
        IEnumIntPropertyDefinition CreateEnumIntPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства типа таблица
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства типа таблица</returns>
        ITablePropertyDefinition CreateTablePropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Создание определения свойства перечислимого типа типа строка
        /// </summary>
        /// <param name="name"> Имя </param>
        /// <param name="code"> Код </param>
        /// <param name="description"> Описание </param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Определение свойства перечислимого типа типа строка</returns>
        IEnumStringPropertyDefinition CreateEnumStringPropertyDefinition(string name, string code = null, string description = null, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        /// <summary>
        /// Перемещение к владельцу групп
        /// </summary>
        /// <param name="destinationGroupOwner"> Владелец групп</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void MoveTo(IPropDefGroupOwner destinationGroupOwner);

        /// <summary>
        /// Возможность перемещения к владельцу групп
        /// </summary>
        /// <param name="destinationGroupOwner"> Владелец групп</param>
        /// <returns> Результат операции</returns>
        bool CanMoveTo(IPropDefGroupOwner destinationGroupOwner);
        #endregion Методы
    }
}
