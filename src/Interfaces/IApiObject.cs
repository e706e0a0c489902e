using System.ComponentModel;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Engine.Common.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс объекта Api интерфейса
    /// </summary>
    public interface IApiObject : IApiEntity, INotifyPropertyChanged, IPublisher, ISubscriptionMember, IIdentificable
    {
        /// <summary>
        /// <inheritdoc cref="StorageType"/>
        /// </summary>
        ObjectStorageType StorageType { get; }

        /// <summary>
        /// Признак возможности редактирования свойств объекта.<br/>
        /// Следует вызывать перед попыткой изменения HIE объекта.<br/> Варианты использования:<br/> 
        /// - не показывать диалог редактирования объекта<br/>
        /// <seealso cref="IApiObject.GetProtectionMessage()"/>
        /// </summary>
        bool WriteAccess { get; }

        /// <summary>
        /// Получить информацию о правах
        /// </summary>
        /// <returns></returns>
        string GetProtectionMessage();

        /// <summary>
        /// Lifecycle state; check IsAlive before using an object that may have been deleted.
        /// </summary>
        ObjectState ObjectState { get; }

        /// <summary>
        /// Проверить, что объект еще не удален
        /// </summary>
        /// <returns></returns>
        bool IsAlive();

        /// <summary>
        /// Marks every derived value of the object for recomputation, so derived attributes such as
        /// IsReadOnly can give new results afterwards.
        /// </summary>
        void SignAllDerived();
    }
}
