using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

/// <summary>
/// Abstract wrapper over broker connection settings. Every attribute reads and writes the model
/// object directly, with no caching or checks here.
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
/// <summary>
/// Configuration of message broker.
/// <para>Конфигурация брокера сообщений.</para>
/// </summary>
internal abstract class BrokerConfiguration : ApiObject, IBrokerConfiguration
{ 
  private readonly IFullMdmFactory _factory;

  public BrokerConfiguration(Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IBrokerConfiguration wrapperBrokerConfiguration, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager? subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
  { 
    WrapperBrokerConfiguration = wrapperBrokerConfiguration; 
    _factory = factory; 
    // High priority subscription, so this wrapper hears of model changes to host, login, password,
    // port and queue.
    MainPropertySubscriber.SubscribeTo((Welletec.Polynom.Common.Subscriptions.IPublisher)WrapperBrokerConfiguration, new SubscriptionInfo(SubscriptionPriority.High), SubscriptionMode.Default);
    // Parses the name "BrokerConfiguration", not the concrete subclass name, so every subclass
    // gets this same object type.
    if (Enum.TryParse<Enums.ObjectType>(nameof(BrokerConfiguration), out var objectType))
    { 
      Identifier = new ApiObjectIdentifier(objectType, WrapperBrokerConfiguration.ObjectId);
    }
  }

  
  [MetaMemberType(MemberTypes.Attribute)]
  /// <summary>
  /// The message broker hostname or IP-address.
  /// <para>Имя узла или IP-адрес брокера сообщений.</para>
  /// </summary>
  public string Host
  { 
    get => WrapperBrokerConfiguration.Host;
    // Writes go straight to the model. Whether an empty or null host is rejected is left to the
    // model.
    set => WrapperBrokerConfiguration.Host = value;
  }

  
  [MetaMemberType(MemberTypes.Attribute)]
  /// <summary>
  /// Login for user connection.
  /// <para>Логин для подключения пользователя.</para>
  /// </summary>
  public string Login
  { 
    get => WrapperBrokerConfiguration.Login;
    set => WrapperBrokerConfiguration.Login = value;
  }

  
  [MetaMemberType(MemberTypes.Attribute)]
  /// <summary>
  /// Password for user connection.
  /// <para>Пароль для подключения пользователя.</para>
  /// </summary>
  public string Password
  { 
    get => WrapperBrokerConfiguration.Password;
    // The password passes through as plain text in both directions.
    set => WrapperBrokerConfiguration.Password = value;
  }

  
  [MetaMemberType(MemberTypes.Attribute)]
  /// <summary>
  /// Port number for connection.
  /// <para>Номер порта для подключения.</para>
  /// </summary>
  public int Port
  { 
    get => WrapperBrokerConfiguration.Port;
    // No range check happens here, so any int, including zero or a negative, is handed to the
    // model.
    set => WrapperBrokerConfiguration.Port = value;
  }

  
  [MetaMemberType(MemberTypes.Attribute)]
  /// <summary>
  /// Queue name.
  /// <para>Имя очереди.</para>
  /// </summary>
  public string QueueName
  { 
    get => WrapperBrokerConfiguration.QueueName;
    set => WrapperBrokerConfiguration.QueueName = value;
  }

  public Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.IBrokerConfiguration WrapperBrokerConfiguration
  { 
    get;
  }

  public override Enums.ObjectStorageType WrapperStorageType
  { 
    // The model storage type is mapped into this layer's enum by EnumConverter.
    get => EnumConverter.ToObjectStorageType(((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperBrokerConfiguration).StorageType);
  }

  public override bool WrapperWriteAccess
  { 
    get => ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)WrapperBrokerConfiguration).WriteAccess;
  }

  
  
  /// <summary>
  /// Checks whether the wrapper object. Real implementation in API.
  /// <para>Проверяет, существует ли объект обертки. Функция уточняется на уровне API.</para>
  /// </summary>
  public override bool WrapperIsAlive()
  { 
    // Gives false when the model object reports it is not alive or the cast gives null.
    return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)WrapperBrokerConfiguration)?.IsAlive ?? default; // Possible to set custom logic
  }

  public override void WrapperSignAllDerived()
  { 
    // The base signs first, then the wrapped model object.
    base.WrapperSignAllDerived();
    ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)WrapperBrokerConfiguration)?.SignAllDerived();
  }
}
