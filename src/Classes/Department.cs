/*
 * Adapts a security-model department object to the FullMdm IDepartment interface. Plain attributes
 * such as Phone, Web and Id read and write the wrapped object directly. Renaming, moving, deleting
 * and creating sub-departments or positions run inside the department or position event logger, so
 * each change is recorded. The constructor subscribes the wrapped object and builds the identifier
 * before any member is used. Child collections are built lazily on first access and cached.
 */
#region Usings

using System;

using Welletec.Polynom.Common.Helpers;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

#endregion

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class Department : SecurityElement, IDepartment
{
    private readonly IFullMdmFactory _factory;
    /// <summary>
    /// Null until Positions is first read; from then on every read returns the Collection of this
    /// same member.
    /// </summary>
    private ICollectionWrappingMember<IPosition> _positionsMember;
    private ICollectionWrappingMember<IDepartment> _subDepartmentsMember;

    public Department
    (Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartment wrapperDepartment, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
        : base(wrapperDepartment, factory, registry, subscriptionsManager, objectIdMapper)
    {
        WrapperDepartment = wrapperDepartment;
        _factory = factory;
        // Registers the wrapped department with the base class's property subscriber, in instant
        // mode at normal priority, as soon as the wrapper is built.
        MainPropertySubscriber.SubscribeTo(WrapperDepartment, new SubscriptionInfo(SubscriptionPriority.Normal), SubscriptionMode.Instantly);

        // Identifier is assigned only if "Department" parses as an ObjectType member; otherwise it
        // stays as the base constructor left it.
        if (Enum.TryParse("Department", out ObjectType objectType))
        {
            Identifier = new ApiObjectIdentifier(objectType, WrapperDepartment.ObjectId);
        }
    }

    #region Свойства, перекрываемые из Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDepartment

    [MetaMemberType(MemberTypes.Attribute)]
    public string Phone
    {
        get => WrapperDepartment.Phone;
        set => WrapperDepartment.Phone = value;
    }

    [MetaMemberType(MemberTypes.Attribute)]
    public string Web
    {
        get => WrapperDepartment.Web;
        set => WrapperDepartment.Web = value;
    }

    #region Роль

    [MetaMemberType(MemberTypes.Role)]
    public IDepartment SuperDepartment => _factory.Create(WrapperDepartment.SuperDepartment) as IDepartment;

    #endregion

    #region Коллекции

    /// <summary>
    /// The ??= builds the collection member once per instance, passing this object and the property
    /// name as its owner context.
    /// </summary>
    public IModelCollection<IPosition> Positions => (_positionsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.IPosition, IPosition>(WrapperDepartment.Positions, this, nameof(Positions))).Collection;

    public IModelCollection<IDepartment> SubDepartments => (_subDepartmentsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartment, IDepartment>(WrapperDepartment.SubDepartments, this, nameof(SubDepartments))).Collection;

    #endregion

    #endregion

    #region Свойства, реализуемые из других интерфейсов

    public Guid Id => WrapperDepartment.Id;

    public Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartment WrapperDepartment { get; }

    public Welletec.Polynom.Wrapper.Security.Extensions.Model.ISecurityElement WrapperSecurityElement => WrapperDepartment;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperDepartment;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperDepartment;

    public Welletec.Polynom.Wrapper.Security.Extensions.Model.IAbleToHaveExternalId WrapperAbleToHaveExternalId => WrapperDepartment;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperDepartment;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperDepartment;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperDepartment;

    public Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartmentOwner WrapperDepartmentOwner => WrapperDepartment;

    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperDepartment;
    /// <summary>
    /// The wrapped storage type is converted to the FullMdm ObjectStorageType on every read.
    /// </summary>
    public override ObjectStorageType WrapperStorageType => WrapperDepartment.StorageType.ToObjectStorageType();

    public override bool WrapperWriteAccess => WrapperDepartment.WriteAccess;

    public override bool WrapperIsAlive()
    {
        // Returns false rather than throwing when no wrapped department is present.
        return WrapperDepartment?.IsAlive ?? false;
    }

    public override void WrapperSignAllDerived()
    {
        // Base-class derived elements are signed first, then the wrapped department's own.
        base.WrapperSignAllDerived();
        WrapperDepartment?.SignAllDerived();
    }

    #endregion

    #region Приватный метод доступа к логгеру (для уменьшения длины код)

    private DepartmentLogger DepartmentLogger => Registry.EventLoggersSource.DepartmentLogger;

    #endregion

    #region Методы, перекрываемые из Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDepartment

    public IDepartment CreateSubDepartment
        (string name, string code = null, string description = null, string phone = null, string web = null, Guid? id = null)
    {
        // The creation call runs inside LogCreating. A supplied id is used only when HasId accepts
        // it; otherwise a new comb GUID is generated.
        var department = DepartmentLogger.LogCreating(() =>
            Registry.PropertiesModelRegistry.SecurityModelRegistry.CreateDepartment(id.HasId() ? id.Value : CombGuidHelper.NewGuid(), WrapperDepartment, name));

        // Each optional value is applied after creation only when it is non-null. An empty string
        // is still written, while null keeps the registry default.
        if (code != null)
            department.Code = code;

        if (description != null)
            department.Description = description;

        if (phone != null)
            department.Phone = phone;

        if (web != null)
            department.Web = web;

        return Registry.Factory.CreateDepartment(department);
    }

    #endregion

    #region Методы, реализуемые из других интерфейсов

    #region Реализация Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveChangeableName.Name

    public string Name 
    {
        get => WrapperDepartment.Name;
        set
        {
            // A change is made only when the value actually differs. For example, setting "Sales"
            // on a department already named "Sales" neither logs nor writes anything.
            string oldName = Name;
            string newName = value;
            if (oldName != newName)
            {
                DepartmentLogger.LogPropertyEditing<string>((department, _, newValue) => department.Name = newValue, 
                    WrapperDepartment, 
                    StringResources.Name, 
                    oldName, 
                    newName);
            }
        }
    }

    #endregion

    #region Реализация Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDepartmentOwner.CanMoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDepartmentOwner)

    public bool CanMoveTo(IDepartmentOwner destinationDepartmentOwner)
    {
        // The destination is reduced to its wrapped owner and cast to a security department. A
        // null destination, or an owner that is not a department, is passed on as null.
        return WrapperDepartment.CanMoveTo(destinationDepartmentOwner?.WrapperDepartmentOwner as Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartment);
    }

    #endregion

    #region Реализация Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDepartmentOwner.MoveTo(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDepartmentOwner)

    public void MoveTo(IDepartmentOwner destinationDepartmentOwner)
    {
        IDepartment oldSuperDepartment = SuperDepartment;
        // A destination that is not an IDepartment becomes null here. The static Equals treats two
        // nulls as equal, so with no current parent such a move returns early without calling the
        // wrapped MoveTo.
        IDepartment newSuperDepartment = destinationDepartmentOwner as IDepartment;

        if (Equals(oldSuperDepartment, newSuperDepartment))
        {
            return;
        }

        // "<Null>" stands in for a missing parent, so the log entry always has two names.
        string oldName = oldSuperDepartment is not null ? oldSuperDepartment.Name : "<Null>";
        string newName = newSuperDepartment is not null ? newSuperDepartment.Name : "<Null>";

        // The actual move runs inside LogMoving, together with the old and new parent names
        // computed above.
        DepartmentLogger.LogMoving(_ => WrapperDepartment.MoveTo(destinationDepartmentOwner?.WrapperDepartmentOwner as Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartment), 
            WrapperDepartment, 
            oldName, 
            newName);
    }

    #endregion

    #region Реализация Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISecurityElementContainer.CreatePosition(System.String, System.Nullable<System.Guid>)

    public IPosition CreatePosition(string name, Guid? id = null)
    {
        // The position logger, not the department logger, records this creation. Without a usable
        // id, the registry overload that takes no id is called instead of generating one here.
        var position = Registry.EventLoggersSource.PositionLogger.LogCreating(() =>
            id.HasId() 
                ? Registry.PropertiesModelRegistry.SecurityModelRegistry.CreatePosition(id.Value, WrapperDepartment, name)
                : Registry.PropertiesModelRegistry.SecurityModelRegistry.CreatePosition(WrapperDepartment, name));

        // The new security position is returned wrapped by the registry factory as an IPosition.
        return Registry.Factory.CreatePosition(position);
    }

    #endregion

    #region Реализация Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDeleteableApiObject.Delete

    public void Delete()
    {
        // Deletion of the wrapped department runs inside LogDeleting, which receives the
        // department so the entry can identify it.
        DepartmentLogger.LogDeleting(() => WrapperDepartment.Delete(), WrapperDepartment);
    }

    #endregion

    #endregion
}
