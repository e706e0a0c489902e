using System;
using System.Collections.Generic;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using TicketsModel = Welletec.Polynom.Wrapper.Tickets.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Представляет заявку
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITicket : IAbleToHaveChangeableName, IAbleToHaveDescription, ITicketMessagesOwner, IDeleteableApiObject, IFilesOwner, IPropertyOwner
{
    #region Свойства

    #region Атрибуты

    /// <summary>
    /// Может ли контекст редактировать имя заявки
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditName { get; }

    /// <summary>
    /// Может ли контекст редактировать описание заявки
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditDescription { get; }

    /// <summary>
    ///  Статус заявки
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    TicketStatus Status { get; }

    /// <summary>
    /// Список всех бизнес-процессов заявки. Включая неактивные и активные. Порядок не определен.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    IEnumerable<IBusinessProcessCommand> Commands { get; }

    /// <summary>
    /// Может ли контекст менять <see cref="Priority">приоритет</see> заявки
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditPriority { get; }

    /// <summary>
    /// Важность заявки
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    TicketPriority Priority { get; set; }

    /// <summary>
    /// Создатель заявки в рамках контекста
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IUser Creator { get; }

    /// <summary>
    /// Может ли контекст менять <see cref="CurrentAccountableUser">ответственного пользователя</see> по заявке
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditCurrentAccountableUser { get; }

    /// <summary>
    /// Текущий ответственный пользователь по заявке
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    IUser CurrentAccountableUser { get; }

    /// <summary>
    /// Дата создания заявки
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    DateTime DateOfCreation { get; }

    /// <summary>
    /// Дата смены статуса заявки на "Завершена"
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    DateTime DateOfCompletion { get; }

    /// <summary>
    /// Дата начала работы по заявке
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    DateTime DateOfStart { get; }

    /// <summary>
    /// Может ли контекст редактировать плановую дату завершения заявки <see cref="PlannedDateOfCompletion"/>
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditPlannedDateOfCompletion { get; }

    /// <summary>
    /// Плановая дата завершения заявки для контекста
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    DateTime PlannedDateOfCompletion { get; set; }

    /// <summary>
    /// Может ли контекст изменять <see cref="Number">номер заявки</see>
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditNumber { get; }

    /// <summary>
    /// Номер заявки
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    string Number { get; set; }

    /// <summary>
    /// Может ли контекст устанавливать <see cref="Nature">вид заявки</see>
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditNature { get; }

    /// <summary>
    /// Вид заявки
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    TicketNature Nature { get; set; }

    /// <summary>
    /// Может ли контекст устанавливать расположение  <see cref="StructureItemLocation">структурного объекта</see>
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditStructureItemLocation { get; }

    /// <summary>
    /// Структурный объект, в котором находится заявка по всем структурам в рамках контекста
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    string StructureItemLocation { get; }

    /// <summary>
    /// Может ли контекст устанавливать расположение  <see cref="ObjectLocation">прикладного объекта</see>
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditObjectLocation { get; }

    /// <summary>
    /// Прикладной объект, в котором находится заявка по всем структурам в рамках контекста
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    string ObjectLocation { get; }

    /// <summary>
    /// Может ли контекст редактировать доп. свойства
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditAdditionalProperties { get; }

    /// <summary>
    /// Может ли контекст удалять заявку
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanDelete { get; }

    /// <summary>
    /// Может ли контекст редактировать файлы
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanEditAttachments { get; }
    #endregion

    #region Отношения
    /// <summary>
    ///  Отображаемые объекты в ленте бизнес-процессов
    /// </summary>
    IModelCollection<IBusinessProcessDisplayItem> BusinessProcessDisplayItems { get; }

    /// <summary>
    /// Комментарии к заявке
    /// </summary>
    IModelCollection<ITicketMessage> Comments { get; }
    /// <summary>
    /// Лог заявки
    /// </summary>
    IModelCollection<ITicketMessage> SystemEvents { get; }
    #endregion

    #region Группы атрибутов

    /// <summary>Может ли контекст добавить стадию согласования
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanAddApprovementStage { get; }

    /// <summary>Может ли контекст отозвать заявку
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    bool CanRevoke { get; }
    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new TicketsModel.ITicket WrapperTicket { get; }

    #endregion

    #endregion

    #region Методы

    /// <summary>
    /// Назначает новое значение в <see cref="CurrentAccountableUser">текущего ответственного пользователя</see>
    /// </summary>
    /// <param name="value">
    /// Новое значение в <see cref="CurrentAccountableUser">свойство</see>
    /// </param>
    /// <param name="comment">
    /// Комментарий к заявке
    /// </param>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void SetCurrentAccountableUser(IUser value, string comment);

    /// <summary>
    /// Установка расположения заявки в структурном объекте
    /// </summary>
    /// <param name="newStructureItemLocation">ключ структурного объекта</param>
    /// <param name="comment">комментарий</param>
    /// <param name="isNeededToResetExecutors">Нужно поменять состав исполнителей группы на состав из новой структурной единицы?</param>
    /// <param name="isNeededToResetApprovers">Нужно поменять состав согласующих группы на состав из новой структурной единицы?</param>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void SetStructureItemLocation(string newStructureItemLocation, string comment, bool isNeededToResetExecutors,
        bool isNeededToResetApprovers);

    /// <summary>
    /// Установка расположения заявки в прикладном объекте
    /// </summary>
    /// <param name="newObjectLocation">
    /// Новое значение <see cref="ObjectLocation">расположения</see>
    /// </param>
    /// <param name="comment">
    /// Комментарий к заявке
    /// </param>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void SetObjectLocation(string newObjectLocation, string comment);

    /// <summary>
    /// Направить сообщение администратору
    /// </summary>
    /// <param name="reportMessage">Текст сообщения</param>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void ReportToAdministrator(string reportMessage);

    /// <summary> Добавить стадию согласования в бизнес-процесс согласования
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void AddApprovementStage();

    /// <summary>Отозвать заявку целиком
    /// </summary>
    /// <param name="comment">Комментарий</param>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    void Revoke(string comment);

    #endregion
}
