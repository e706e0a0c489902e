using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

/// <summary>
/// Wraps a business process entry for the tree view. It can also reassign the accountable user and
/// delete the process.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
/// <summary>
/// Business process to be displayed in tree view.
/// <para>Бизнес-процесс, отображаемый в древовидном списке.</para>
/// </summary>
internal class BusinessProcessDisplayItem : ApiObject, IBusinessProcessDisplayItem
{ 
  private readonly IFullMdmFactory _factory;

  public BusinessProcessDisplayItem(Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.IBusinessProcessDisplayItem wrapperBusinessProcessDisplayItem, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager? subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
  { 
    WrapperBusinessProcessDisplayItem = wrapperBusinessProcessDisplayItem; 
    _factory = factory; 
    MainPropertySubscriber.SubscribeTo((Welletec.Polynom.Common.Subscriptions.IPublisher)WrapperBusinessProcessDisplayItem, new SubscriptionInfo(SubscriptionPriority.High), SubscriptionMode.Default);
    if (Enum.TryParse<Enums.ObjectType>(nameof(BusinessProcessDisplayItem), out var objectType))
    { 
      Identifier = new ApiObjectIdentifier(objectType, WrapperBusinessProcessDisplayItem.ObjectId);
    }
  }

  
  /// <summary>
  /// Role member: each read builds a client wrapper through the factory. A result that is not an
  /// IUser comes back as null.
  /// </summary>
  [MetaMemberType(MemberTypes.Role)]
  /// <summary>
  /// Current responsible user.
  /// <para>Текущий ответственный пользователь.</para>
  /// </summary>
  public IUser? CurrentAccountableUser
  { 
    get => _factory.Create(WrapperBusinessProcessDisplayItem.CurrentAccountableUser) as IUser;
    // Setting null passes null to the model and clears the accountable user.
    set => WrapperBusinessProcessDisplayItem.CurrentAccountableUser = value?.WrapperUser;
  }

  
  [MetaMemberType(MemberTypes.DerivedAttribute)]
  /// <summary>
  /// Current user could set ones and current responsible user.
  /// <para>Текущий пользователь может назначать текущего ответственного пользователя.</para>
  /// </summary>
  public bool CanSetCurrentAccountableUser
  { 
    // Worth checking before setting CurrentAccountableUser. Whether the model enforces it is not
    // decided here.
    get => WrapperBusinessProcessDisplayItem.CanSetCurrentAccountableUser;
  }

  
  [MetaMemberType(MemberTypes.DerivedAttribute)]
  /// <summary>
  /// Nature of work in process.
  /// <para>Суть работ в процессе.</para>
  /// </summary>
  public string NatureOfWork
  { 
    get => WrapperBusinessProcessDisplayItem.NatureOfWork;
  }

  
  [MetaMemberType(MemberTypes.DerivedAttribute)]
  /// <summary>
  /// Process task name.
  /// <para>Имя задачи процесса.</para>
  /// </summary>
  public string TaskName
  { 
    get => WrapperBusinessProcessDisplayItem.TaskName;
  }

  
  [MetaMemberType(MemberTypes.DerivedAttribute)]
  /// <summary>
  /// Business process has been completed.
  /// <para>Бизнес-процесс завершен.</para>
  /// </summary>
  public bool IsCompleted
  { 
    get => WrapperBusinessProcessDisplayItem.IsCompleted;
  }

  
  [MetaMemberType(MemberTypes.DerivedAttribute)]
  /// <summary>
  /// Date of completion.
  /// <para>Дата завершения.</para>
  /// </summary>
  public DateTime DateOfCompletion
  { 
    // Holds a value even when the process is not completed. Read it together with IsCompleted.
    get => WrapperBusinessProcessDisplayItem.DateOfCompletion;
  }

  
  [MetaMemberType(MemberTypes.DerivedAttribute)]
  /// <summary>
  /// Business process could be removed by the current user.
  /// <para>Бизнес-процесс может быть удален текущим пользователем.</para>
  /// </summary>
  public bool CanDelete
  { 
    get => WrapperBusinessProcessDisplayItem.CanDelete;
  }

  public IModelCollection<IUser> AvailableAccountableUsers
  { 
    // The collection wrapper is built on first access and then reused, so later reads give the
    // same collection tied to this object under its member name.
    get => (_availableAccountableUsersMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.IUser, IUser>( 
          WrapperBusinessProcessDisplayItem.AvailableAccountableUsers, 
          this, 
          nameof(AvailableAccountableUsers))).Collection;
  }
  private ICollectionWrappingMember<IUser>? _availableAccountableUsersMember;

  public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.IBusinessProcessDisplayItem WrapperBusinessProcessDisplayItem
  { 
    get;
  }

  public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject
  { 
    get => WrapperBusinessProcessDisplayItem;
  }

  /// <summary>
  /// Only write access is overridden here. Storage type and liveness come from the base class.
  /// </summary>
  public override bool WrapperWriteAccess
  { 
    get => ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperBusinessProcessDisplayItem).WriteAccess;
  }
  
  /// <summary>
  /// Deletes object from the cloud.
  /// <para>Удаляет объект из облака.</para>
  /// </summary>
  public void Delete()
  { 
    ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable)WrapperBusinessProcessDisplayItem).Delete();
  }

  public override void WrapperSignAllDerived()
  { 
    base.WrapperSignAllDerived();
    // After the base signs, the model object signs its derived members. The null-conditional does
    // nothing here, because the property is set in the constructor.
    WrapperBusinessProcessDisplayItem?.SignAllDerived();
  }
}
