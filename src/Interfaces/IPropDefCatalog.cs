using System;

using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Каталог определений свойств  
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IPropDefCatalog : IBaseCatalog, IPropDefGroupOwner
    {
        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IPropDefCatalog WrapperPropDefCatalog { get; }

        #region Методы

        /// <summary>
        /// Создание группы определений свойств
        /// </summary>
        /// <param name="name"> Имя</param>
        /// <param name="id"> Id </param>
        /// <param name="storageType"> Тип объекта в хранилище </param>
        /// <returns> Новая группа определений свойств</returns>
        IPropDefGroup CreatePropDefGroup(string name, Guid? id = default, Wrapper.FullMdm.Enums.ObjectStorageType storageType = Wrapper.FullMdm.Enums.ObjectStorageType.Persistent);

        #endregion Методы
    }
}
