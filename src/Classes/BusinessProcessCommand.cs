/*
 * Exposes a business process command from the ticket wrapper model as an API object. The
 * constructor keeps the wrapped command, subscribes the main property subscriber to it at high
 * priority, and sets an identifier from the class name and the command's object id. Name, icon
 * code and the comment flag are read straight from the wrapped command, with no setters. Execute
 * passes the caller's comment on unchanged. WrapperAbleToHaveName exposes the same command through
 * its naming interface.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
/// <summary>
/// Command of business process.
/// <para>Команда бизнес-процесса.</para>
/// </summary>
internal class BusinessProcessCommand : ApiObject, IBusinessProcessCommand
{ 
  private readonly IFullMdmFactory _factory;

  public BusinessProcessCommand(Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands.IBusinessProcessCommand wrapperBusinessProcessCommand, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager? subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
  { 
    WrapperBusinessProcessCommand = wrapperBusinessProcessCommand; 
    _factory = factory; 
    // This cast throws if the wrapped command is not a publisher, which stops construction.
    MainPropertySubscriber.SubscribeTo((Welletec.Polynom.Common.Subscriptions.IPublisher)WrapperBusinessProcessCommand, new SubscriptionInfo(SubscriptionPriority.High), SubscriptionMode.Default);
    // The identifier is set only when an object type member matches the class name exactly.
    if (Enum.TryParse<Enums.ObjectType>(nameof(BusinessProcessCommand), out var objectType))
    { 
      Identifier = new ApiObjectIdentifier(objectType, WrapperBusinessProcessCommand.ObjectId);
    }
  }

  /// <summary>
  /// Name carries no member type attribute, unlike the other properties here.
  /// </summary>
  public string Name
  { 
    get => WrapperBusinessProcessCommand.Name;
  }

  
  [MetaMemberType(MemberTypes.Attribute)]
  /// <summary>
  /// Icon code.
  /// <para>Код иконки.</para>
  /// </summary>
  public int IconCode
  { 
    get => WrapperBusinessProcessCommand.IconCode;
  }

  
  [MetaMemberType(MemberTypes.DerivedAttribute)]
  /// <summary>
  /// User comment is needed.
  /// <para>Требуется комментарий пользователя.</para>
  /// </summary>
  public bool IsUserCommentNeeded
  { 
    get => WrapperBusinessProcessCommand.IsUserCommentNeeded;
  }

  public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.Commands.IBusinessProcessCommand WrapperBusinessProcessCommand
  { 
    get;
  }

  public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName
  { 
    // The same wrapped command is returned, cast to the naming interface; the cast throws if it is
    // not implemented.
    get => (Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName)WrapperBusinessProcessCommand;
  }
  
  [MetaOperationOptions(OperationOptions.Unsafe)]
  /// <summary>
  /// Executes command.
  /// <para>Выполняет команду.</para>
  /// </summary>
  public void Execute(string comment)
  { 
    // The comment is passed on as is; IsUserCommentNeeded can be read first to learn whether one
    // is expected.
    WrapperBusinessProcessCommand.Execute(comment);
  }
}
