using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Группа определения связи.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface ILinkDefGroup : IBaseGroup, ILocateableApiObject, IAbleToHaveId, IApiObject, IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, IAbleToHaveChangeableName, IAbleToHaveName, IAbleToHaveDescription, IDeleteableApiObject, ILinkDefGroupOwner, IBaseGroupOwner
    {
        /// <summary>
        /// Получить родительскую группу.
        /// </summary>
        /// <returns>Родительская группа определения связи.</returns>
        [MetaMemberType(MemberTypes.Role)]
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroup ParentGroup { get; }
        /// <summary>
        /// Получить определения связи.
        /// </summary>
        /// <returns>Коллекция определений связи.</returns>
        IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinition> LinkDefinitions { get; }
        /// <summary>
        /// Обертка для Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroup
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefGroup WrapperLinkDefGroup { get; }
        /// <summary>
        /// Добавить группу определения связи.
        /// </summary>
        /// <param name="name">Наименование группы определения связи.</param>
        /// <param name="id">Идентификатор группы определения связи.</param>
        /// <param name="storageType">Тип хранения объекта.</param>
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroup CreateLinkDefGroup(string name, System.Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent);
        /// <summary>
        /// Добавить определение связи.
        /// </summary>
        /// <param name="sourceName">Наименование роли источника.</param>
        /// <param name="destinationName">Наименование роли приемника.</param>
        /// <param name="sourceMultiplicity">Кратность роли источника.</param>
        /// <param name="destinationMultiplicity">Кратность роли приемника.</param>
        /// <param name="id">Идентификатор определения связи.</param>
        /// <param name="storageType">Тип хранения объекта.</param>
        /// <param name="sourceEndId">Идентификатор роли источника.</param>
        /// <param name="destinationEndId">Идентификатор роли приемника.</param>
        Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinition CreateLinkDefinition(string sourceName, string destinationName, LinkEndMultiplicity? sourceMultiplicity = null, LinkEndMultiplicity? destinationMultiplicity = null, System.Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent, System.Guid? sourceEndId = null, System.Guid? destinationEndId = null);
        /// <summary>
        /// Переместить.
        /// </summary>
        /// <param name="destinationGroupOwner">Владелец группы назначения.</param>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        void MoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroupOwner destinationGroupOwner);
        /// <summary>
        /// Проверить возможность перемещения.
        /// </summary>
        /// <param name="destinationGroupOwner">Владелец группы назначения.</param>
        bool CanMoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefGroupOwner destinationGroupOwner);
    }
}
