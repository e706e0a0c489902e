using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using StructureItemBasedBusinessProcess = Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces;

/// <summary>
/// Контекст, выделяемый от структурного объекта для прикрепления к заявке
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
public interface ITicketStructureItemContextStorage : IAccountableSecurityElementsContainerOwner
{
    #region Свойства

    /// <summary>
    /// Структурный объект, соответсвующий данному контексту
    /// </summary>
    IStructureItem StructureItem { get; }

    /// <summary>
    /// Если не null, то контекст был наследован от переданного структурного объекта
    /// </summary>
    IStructureItem InheritedFrom { get; }

    /// <summary>
    /// Является ли структурный объект, для которого был создан контекст, корнем структуры.
    /// </summary>
    bool IsRoot { get; }

    /// <summary>
    /// Был ли переопределен данный контекст
    /// </summary>
    bool IsOverriden
    {
        get;
        // Unlike IsRoot and InheritedFrom, which are read-only here, this flag has a setter, so
        // callers can switch a context between overridden and not overridden through this
        // contract.
        set;
    }

    /// <summary>
    /// Все стадии согласования внутри данного контекста
    /// </summary>
    IModelCollection<IApprovementStage> ApprovementStages { get; }

    /// <summary>
    ///  Может ли клиент редактировать бизнес-процесс согласования в рамках контекста
    /// </summary>
    bool CanEditBusinessProcess { get; set; }

    /// <summary>
    /// Взаимодействие с клиентом Полином
    /// </summary>
    new StructureItemBasedBusinessProcess.ITicketStructureItemContextStorage WrapperTicketStructureItemContextStorage { get; }
    #endregion

    #region Методы

    /// <summary> Создает очередную стадию из списка стадий согласования
    /// </summary>
    /// <param name="name">Имя новой стадии согласования</param>
    IApprovementStage CreateApprovementStage(string name);

    #endregion
}
