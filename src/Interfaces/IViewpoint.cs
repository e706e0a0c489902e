using System.Collections.Generic;
using System.ComponentModel;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.SpecInterfaces.Models;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Contract for a single viewpoint, marked for generation. Its link, unlink and copy operations
    /// carry the Unsafe operation option except the single-element link and unlink. OwnerGroup is a
    /// role member and can be set, so a viewpoint moves by reassigning its group. Preview and
    /// format paths take an optional map of parameter values, and passing null leaves the map out.
    /// </summary>
    [GenerationOptionsAttribute(GenerationOptions.ShouldBeGenerated)]
    public interface IViewpoint: 
        IDeleteableApiObject, IBaseGroupMember, ILocateableApiObject, IAbleToBeFavorite, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IAbleToHaveId, IAbleToHaveUniqueId, IPropertyOwner, IPropertyValueOwner, ISerialNumberOwner, IIdentificable, INotifyPropertyChanged
    {
        /// <summary>Получить или задать группу, в которую входит объект.</summary> 
        [MetaMemberType(MemberTypes.Role)]
        IViewpointGroup OwnerGroup { get; set; }

        /// <summary>Получить коллекцию связанных элементов.</summary> 
        IModelCollection<IElement> Elements { get; }

        /// <summary>Получить объект из Wrapper.Properties.Extensions.Model для расширения логики.</summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpoint WrapperViewpoint { get; }

        /// <summary>Связать объект с элементом модели.</summary> 
        /// <param name="element">Элемент модели.</param>
        void LinkElement(IElement element);

        /// <summary>/// Связать объект с элементами модели.
        /// </summary>
        /// <param name="elements"> Элементы модели.</param>
        [MetaOperationOptions(OperationOptions.Unsafe) ]
        void LinkElements(IEnumerable<IElement> elements);

        /// <summary>Отвязать объект от элемента модели.</summary> 
        /// <param name="element">Элемент модели.</param>
        void UnlinkElement(IElement element);

        /// <summary>/// Отвязать объект от элементов модели.
        /// </summary>
        /// <param name="elements">Элементы модели.</param>
        [MetaOperationOptions(OperationOptions.Unsafe) ]
        void UnlinkElements(IEnumerable<IElement> elements);

        /// <summary>/// Получение копии элемента в заданной папке со свойствами, выбранными пользователем.
        /// This should work ONLY with persistent object(s).
        /// </summary>
        /// <param name="destinationGroup"> Группа классификаторов, в которую будет помещен документ.</param>
        /// <param name="nameOfTheCopy"> Название нового документа.</param>
        /// <param name="options"> Выбор, какие свойства объекта необходимо сохранить.</param>
        [MetaOperationOptions(OperationOptions.Unsafe) ]
        IViewpoint CopyTo(IViewpointGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options = ClassificationItemCopyingOptions.None);

        /// <summary>Получить путь к файлу предпросмотра.</summary> 
        /// <param name="customParameterValues">Значения параметров покраски для файла предпросмотра. </param>
        string GetPreviewPath(IDictionary<IContractPropertySource, IPropertyValueData> customParameterValues = null);

        /// <summary>Получить путь к файлу в запрошенном формате.</summary> 
        /// <param name="fileFormat">Формат файла, который необходимо получить.</param>
        /// <param name="customParameterValues">Значения префиксов для входных параметров формул.</param>
        string GetSpecificFormatPath(ViewpointFileFormat fileFormat, IDictionary<IContractPropertySource, IPropertyValueData> customParameterValues = null);
    }
}
