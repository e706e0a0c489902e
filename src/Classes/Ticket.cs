using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Common.Log;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Graph;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Collections;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Folders;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyValues;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using EnumConverter = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.EnumConverter;


namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
  /// <summary>
  /// Adapts a storage-model ticket to the FullMdm API. The class holds no ticket state of its own:
  /// every Wrapper* facet property returns the same WrapperTicket instance, seen through a
  /// different interface, so reads and writes go straight to the storage model.
  /// </summary>
  [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
  internal class Ticket : ApiObject, Interfaces.ITicket, Interfaces.IAbleToHaveChangeableName, Interfaces.IAbleToHaveName, Interfaces.IApiObject, Interfaces.IApiEntity, INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, Interfaces.IAbleToHaveDescription, Interfaces.ITicketMessagesOwner, Interfaces.IDeleteableApiObject, Interfaces.IFilesOwner, Interfaces.IPropertyOwner, Interfaces.IPropertyValueOwner, Interfaces.IAbleToHaveId
  {
    /// <summary>
    /// Поручение.
    /// </summary>
    public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicket WrapperTicket { get; }
              
    /// <summary>
    /// Изменяемое имя.
    /// </summary>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Имя.
    /// </summary>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Доступна функция Описание.
    /// </summary>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Сообщения поручения.
    /// </summary>
    public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessagesOwner WrapperTicketMessagesOwner { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Возможность удаления.
    /// </summary>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Возможность хранить файлы.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFilesOwner WrapperFilesOwner { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Возможность владельца свойств.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Возможность владельца значений свойств.
    /// </summary>
    public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Идентифицируемый объект с системным идентификатором.
    /// </summary>
    public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId { get { return  WrapperTicket; } }
              
    /// <summary>
    /// Имя поручения.
    /// </summary>
    public string Name { get { return WrapperAbleToHaveChangeableName.Name; } set { WrapperAbleToHaveChangeableName.Name = value; } }
              
    /// <summary>
    /// Описание поручения.
    /// </summary>
    [GenerationOptions(GenerationOptions.IsRtf)]
    public string Description { get { return WrapperAbleToHaveDescription.Description; } set { WrapperAbleToHaveDescription.Description = value; } }
              
    /// <summary>
    /// Статус поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public Enums.TicketStatus Status { get { return EnumConverter.ToTicketStatus(WrapperTicket.Status); } }
              
    /// <summary>
    /// Приоритет поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public Enums.TicketPriority Priority { get { return EnumConverter.ToTicketPriority(WrapperTicket.Priority); } set { WrapperTicket.Priority = EnumConverter.FromTicketPriority(value); } }
              
    /// <summary>
    /// Инициатор поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser Creator { get { return _factory.Create(WrapperTicket.Creator) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser; } }
              
    /// <summary>
    /// Текущий ответственный.
    /// </summary>
    [MetaMemberType(MemberTypes.Role)]
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser CurrentAccountableUser { get { return _factory.Create(WrapperTicket.CurrentAccountableUser) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser; } }
              
    /// <summary>
    /// Дата создания поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public DateTime DateOfCreation { get { return WrapperTicket.DateOfCreation; } }
              
    /// <summary>
    /// Дата выполнения поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public DateTime DateOfCompletion { get { return WrapperTicket.DateOfCompletion; } }
              
    /// <summary>
    /// Дата начала выполнения поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public DateTime DateOfStart { get { return WrapperTicket.DateOfStart; } }
              
    /// <summary>
    /// Планируемая дата выполнения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public DateTime PlannedDateOfCompletion { get { return WrapperTicket.PlannedDateOfCompletion; } set { WrapperTicket.PlannedDateOfCompletion = value; } }
              
    /// <summary>
    /// Номер поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public string Number { get { return WrapperTicket.Number; } set { WrapperTicket.Number = value; } }
              
    /// <summary>
    /// Свойство CanEditStructureItemLocation.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditStructureItemLocation { get { return WrapperTicket.CanEditStructureItemLocation; } }
              
    /// <summary>
    /// Расположение в структуре .
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public string StructureItemLocation { get { return WrapperTicket.StructureItemLocation; } }
              
    /// <summary>
    /// Видимый список сообщений поручения.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicketMessage> Messages { get { return (_messagesMember ?? (_messagesMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessage, Interfaces.ITicketMessage>(WrapperTicketMessagesOwner.Messages, this, "Messages"))).Collection; } }
              
    /// <summary>
    /// Возможность добавлять комментарии.
    /// </summary>
    public bool CanComment { get { return WrapperTicket.CanComment; } }
              
    /// <summary>
    /// Свойство CanEditAdditionalProperties.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditAdditionalProperties { get { return WrapperTicket.CanEditAdditionalProperties; } }
              
    /// <summary>
    /// Комментарии поручения.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicketMessage> Comments { get { return (_commentsMember ?? (_commentsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessage, Interfaces.ITicketMessage>(WrapperTicket.Comments, this, "Comments"))).Collection; } }
              
    /// <summary>
    /// Свойство CanEditName.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditName { get { return WrapperTicket.CanEditName; } }
              
    /// <summary>
    /// Свойство CanEditDescription.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditDescription { get { return WrapperTicket.CanEditDescription; } }
              
    /// <summary>
    /// Свойство CanEditNumber.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditNumber { get { return WrapperTicket.CanEditNumber; } }
              
    /// <summary>
    /// Свойство CanEditPlannedDateOfCompletion.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditPlannedDateOfCompletion { get { return WrapperTicket.CanEditPlannedDateOfCompletion; } }
              
    /// <summary>
    /// Свойство CanEditObjectLocation.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditObjectLocation { get { return WrapperTicket.CanEditObjectLocation; } }
              
    /// <summary>
    /// Расположение в объекте-источника поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public string ObjectLocation { get { return WrapperTicket.ObjectLocation; } }
              
    /// <summary>
    /// Свойство CanEditNature.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditNature { get { return WrapperTicket.CanEditNature; } }
              
    /// <summary>
    /// Характер поручения.
    /// </summary>
    [MetaMemberType(MemberTypes.Attribute)]
    public Enums.TicketNature Nature { get { return EnumConverter.ToTicketNature(WrapperTicket.Nature); } set { WrapperTicket.Nature = EnumConverter.FromTicketNature(value); } }
              
    /// <summary>
    /// Свойство CanEditPriority.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditPriority { get { return WrapperTicket.CanEditPriority; } }
              
    /// <summary>
    /// Свойство CanEditCurrentAccountableUser.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditCurrentAccountableUser { get { return WrapperTicket.CanEditCurrentAccountableUser; } }
              
    /// <summary>
    /// Свойство CanDelete.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanDelete { get { return WrapperTicket.CanDelete; } }
              
    /// <summary>
    /// Список системных событий поручения.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicketMessage> SystemEvents { get { return (_systemEventsMember ?? (_systemEventsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicketMessage, Interfaces.ITicketMessage>(WrapperTicket.SystemEvents, this, "SystemEvents"))).Collection; } }
              
    /// <summary>
    /// Свойство CanEditAttachments.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanEditAttachments { get { return WrapperTicket.CanEditAttachments; } }
              
    /// <summary>
    /// Список вложений.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFile> Files { get { return (_filesMember ?? (_filesMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IFile, Interfaces.IFile>(WrapperFilesOwner.Files, this, "Files"))).Collection; } }
              
    /// <summary>
    /// Идентификатор.
    /// </summary>
    public System.Guid Id { get { return WrapperAbleToHaveId.Id; } }
              
    /// <summary>
    /// Контракты объекта (вместе с Derived).
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract> AllContracts { get { return (_allContractsMember ?? (_allContractsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, Interfaces.IContract>(WrapperPropertyOwner.AllContracts, this, "AllContracts"))).Collection; } }
              
    /// <summary>
    /// Унаследованные концепции.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept> InheritedConcepts { get { return (_inheritedConceptsMember ?? (_inheritedConceptsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, Interfaces.IConcept>(WrapperPropertyOwner.InheritedConcepts, this, "InheritedConcepts"))).Collection; } }
              
    /// <summary>
    /// Независимые назначенные концепции.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IConcept> AutoAppointedConcepts { get { return (_autoAppointedConceptsMember ?? (_autoAppointedConceptsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept, Interfaces.IConcept>(WrapperPropertyOwner.AutoAppointedConcepts, this, "AutoAppointedConcepts"))).Collection; } }
              
    /// <summary>
    /// Свойства.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty> Properties { get { return Registry.CreateCollectionWrappingMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, FullMdm.Interfaces.IProperty>(WrapperPropertyOwner.Properties, this, "Properties").Collection; } }
              
    /// <summary>
    /// Области свойств.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyOwnerScope> Scopes { get { return (_scopesMember ?? (_scopesMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, Interfaces.IPropertyOwnerScope>(WrapperPropertyOwner.Scopes, this, "Scopes"))).Collection; } }
              
    /// <summary>
    /// Все реализованные контракты.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract> RealizedContracts { get { return (_realizedContractsMember ?? (_realizedContractsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContract, Interfaces.IContract>(WrapperPropertyOwner.RealizedContracts, this, "RealizedContracts"))).Collection; } }
              
    /// <summary>
    /// Свойство CanAddApprovementStage.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanAddApprovementStage { get { return WrapperTicket.CanAddApprovementStage; } }
              
    /// <summary>
    /// Бизнес-процессы которые отображаются.
    /// </summary>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IBusinessProcessDisplayItem> BusinessProcessDisplayItems { get { return (_businessProcessDisplayItemsMember ?? (_businessProcessDisplayItemsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Tickets.Extensions.Model.BusinessProcesses.IBusinessProcessDisplayItem, Interfaces.IBusinessProcessDisplayItem>(WrapperTicket.BusinessProcessDisplayItems, this, "BusinessProcessDisplayItems"))).Collection; } }
              
    /// <summary>
    /// Свойство CanRevoke.
    /// </summary>
    [MetaMemberType(MemberTypes.DerivedAttribute)]
    public bool CanRevoke { get { return WrapperTicket.CanRevoke; } }
      /// <summary>
      /// Each *Member field below caches its collection wrapper, created on first access by the
      /// matching property, so repeated reads return the same collection for the life of this
      /// object. Properties has no such field: every read calls
      /// Registry.CreateCollectionWrappingMember again.
      /// </summary>
      private readonly IFullMdmFactory _factory;
      /// <summary>
      /// Wraps WrapperTicket.BusinessProcessDisplayItems and is filled on the first read of
      /// BusinessProcessDisplayItems.
      /// </summary>
      private ICollectionWrappingMember<Interfaces.IBusinessProcessDisplayItem> _businessProcessDisplayItemsMember;
      /// <summary>
      /// Messages, Comments and SystemEvents share one element type but have separate caches,
      /// because each wraps a different source: WrapperTicketMessagesOwner.Messages,
      /// WrapperTicket.Comments and WrapperTicket.SystemEvents.
      /// </summary>
      private ICollectionWrappingMember<Interfaces.ITicketMessage> _messagesMember;
      private ICollectionWrappingMember<Interfaces.ITicketMessage> _commentsMember;
      private ICollectionWrappingMember<Interfaces.ITicketMessage> _systemEventsMember;
      /// <summary>
      /// Wraps WrapperFilesOwner.Files. Files added through CreateFile are created on the same
      /// owner.
      /// </summary>
      private ICollectionWrappingMember<Interfaces.IFile> _filesMember;
      /// <summary>
      /// AllContracts and RealizedContracts are cached separately even though they share an element
      /// type, because they wrap different source collections.
      /// </summary>
      private ICollectionWrappingMember<Interfaces.IContract> _allContractsMember;
      private ICollectionWrappingMember<Interfaces.IConcept> _inheritedConceptsMember;
      private ICollectionWrappingMember<Interfaces.IConcept> _autoAppointedConceptsMember;
      /// <summary>
      /// Wraps WrapperPropertyOwner.Scopes and is filled on the first read of Scopes.
      /// </summary>
      private ICollectionWrappingMember<Interfaces.IPropertyOwnerScope> _scopesMember;
      private ICollectionWrappingMember<Interfaces.IContract> _realizedContractsMember;

    /// <summary>
    /// The registry goes to the base class and is reached later through Registry, while the factory
    /// is kept in _factory. Both create API wrappers: the collection members and most single
    /// results use _factory, while Properties, GetProperties, Commands and CreateFile use
    /// Registry.Factory.
    /// </summary>
    public Ticket(Welletec.Polynom.Wrapper.Tickets.Extensions.Model.ITicket wrapperTicket, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
    {
          // This must be assigned before the subscription and identifier steps below, because both
          // read WrapperTicket.
          WrapperTicket = wrapperTicket;
          // Lazy collection members and single-object results are built with this factory, so it
          // has to be set before any member is read.
          _factory = factory;

          // The ticket is subscribed at high priority so that changes in the storage model reach
          // this wrapper's property notifications. Without this step, bound consumers would not
          // see updates made through the storage model.
          MainPropertySubscriber.SubscribeTo(WrapperTicket, new SubscriptionInfo(SubscriptionPriority.High));
          // The object type is resolved from the literal name "Ticket". If Enums.ObjectType has no
          // such member, TryParse returns false, Identifier is left unassigned, and no exception
          // is raised. Renaming that enum member has the same silent effect.
          if (Enum.TryParse<Enums.ObjectType>("Ticket", out Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType ticket))
              Identifier = new ApiObjectIdentifier(ticket, WrapperTicket.ObjectId);
      
    }
    /// <summary>
    /// Устаревший метод для установки текущего ответственного пользователя.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void SetCurrentAccountableUser(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser value, string comment)
    {WrapperTicket.SetCurrentAccountableUser(value != null ? value.WrapperUser : null, comment);
    }

    /// <summary>
    /// Устаревший метод для установки места расположения объекта-источника поручения.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void SetObjectLocation(string newObjectLocation, string comment)
    {WrapperTicket.SetObjectLocation(newObjectLocation, comment);
    }

    /// <summary>
    /// Доложить администратору.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void ReportToAdministrator(string reportMessage)
    {WrapperTicket.ReportToAdministrator(reportMessage);
    }

    /// <summary>
    /// Устаревший метод для установки места расположения в структуре.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void SetStructureItemLocation(string newStructureItemLocation, string comment, bool isNeededToResetExecutors, bool isNeededToResetApprovers)
    {WrapperTicket.SetStructureItemLocation(newStructureItemLocation, comment, isNeededToResetExecutors, isNeededToResetApprovers);
    }

    /// <summary>
    /// Добавить этап согласования.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void AddApprovementStage()
    {WrapperTicket.AddApprovementStage();
    }

    /// <summary>
    /// Возвращает все свойства объекта.
    /// </summary>
    /// <param name="options">Параметры формирования выборки свойств.</param>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty> GetProperties(Enums.PropertyCollectionOptions options = Enums.PropertyCollectionOptions.Default)
    {var wrapperProperties = WrapperPropertyOwner.GetProperties(Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.EnumConverter.FromPropertyCollectionOptions(options));
      {
          // A new collection is built on every call, so callers do not share one instance the way
          // they do with the cached members above.
          var properties = new ModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty>(SubscriptionsManager);
          // Each item is converted with a direct cast rather than "as". If the factory returns
          // something that is not an IProperty, this throws InvalidCastException instead of
          // putting a null in the collection.
          properties.Assign(wrapperProperties.Select(item => (Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty)Registry.Factory.Create(item)));
          // The result carries the owner's SubscriptionsManager, but it is not registered in any
          // of the cached member fields.
          return properties;
      }
    }

    /// <summary>
    /// Проверяет, можно ли реализовать контракт.
    /// </summary>
    /// <param name="contract">Контракт.</param>
    public bool CanRealizeContract(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
    {return WrapperPropertyOwner.CanRealizeContract(contract != null ? contract.WrapperContract : null);
    }

    /// <summary>
    /// Проверяет, можно ли дереализовать контракт.
    /// </summary>
    /// <param name="contract">Контракт.</param>
    public bool CanDerealizeContract(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
    {return WrapperPropertyOwner.CanDerealizeContract(contract != null ? contract.WrapperContract : null);
    }

    /// <summary>
    /// Определяет, есть ли у объекта реализация контракта.
    /// </summary>
    /// <param name="contract">Контракт.</param>
    public bool Realizes(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
    {return WrapperPropertyOwner.Realizes(contract != null ? contract.WrapperContract : null);
    }

    /// <summary>
    /// Устаревший метод для получения значения свойства.
    /// </summary>
    /// <param name="propDefCode">Код определения свойства.</param>
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue GetPropertyValue(string propDefCode)
    {var res = WrapperPropertyOwner.GetPropertyValue(propDefCode);
              // "as" yields null rather than throwing when the created object is not an
              // IPropertyValue. Callers must therefore handle a null result.
              return _factory.Create(res) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue;
    }

    /// <summary>
    /// Устаревший метод для получения свойства.
    /// </summary>
    /// <param name="propDefCode">Код определения свойства.</param>
    /// <param name="contract">Контракт. Если контракт установлен – возвращается свойство по этому контракту, иначе – итоговое свойство.</param>
    /// <param name="ignoreEvents">Убирает события в логе(обработка свойства, вычисление)</param>
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty GetProperty(string propDefCode, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract = null, bool ignoreEvents = false)
    {var res = WrapperPropertyOwner.GetProperty(propDefCode, contract != null ? contract.WrapperContract : null, ignoreEvents);
              // Same conversion as the other GetProperty overload: a null result means the factory
              // object was not an IProperty.
              return _factory.Create(res) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty;
    }

    /// <summary>
    /// Устаревший метод для получения свойства. 
    /// </summary>
    /// <remarks>Возвращает свойство, соответствующее описанию 'propertyQualifier'. Если описание 'propertyQualifier' не указывает на конкретную реализацию контракта (IContractRealization) – вернет результирующее свойство.</remarks>
    /// <param name="propertyQualifier">Описание свойства. </param>
    /// <param name="ignoreEvents">Убирает события в логе(обработка свойства, вычисление)</param>
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty GetProperty(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
    {var res = WrapperPropertyOwner.GetProperty(propertyQualifier != null ? propertyQualifier.WrapperPropertyQualifier : null, ignoreEvents);
              // The qualifier is unwrapped to its storage form, or passed as null when the
              // qualifier is null. Any handling of null is left to WrapperPropertyOwner.
              return _factory.Create(res) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty;
    }

    /// <summary>
    /// Возвращает реализацию контракта по определению контракта.
    /// </summary>
    /// <param name="contract">Контракт.</param>
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization GetContractRealization(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
    {var res = WrapperPropertyOwner.GetContractRealization(contract != null ? contract.WrapperContract : null);
              // A null result is returned when the created object is not an IContractRealization.
              return _factory.Create(res) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization;
    }

    /// <summary>
    /// Создать комментарий в бизнес процессе.
    /// </summary>
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicketMessage CreateComment(string body)
    {var res = WrapperTicketMessagesOwner.CreateComment(body);
              // The comment is created through the messages-owner facet. The returned message is
              // wrapped on its own, and nothing here adds it to the cached Messages or Comments
              // wrappers.
              return _factory.Create(res) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.ITicketMessage;
    }

    /// <summary>
    /// Отозвать поручение.
    /// </summary>
    [MetaOperationOptions(OperationOptions.Unsafe)]
    public void Revoke(string comment)
    {WrapperTicket.Revoke(comment);
    }

    /// <summary>
    /// Удалить поручение.
    /// </summary>
    public void Delete()
    {WrapperDeleteableApiObject.Delete();
    }

    /// <summary>
    /// Жив ли объект в памяти.
    /// </summary>
    public override bool WrapperIsAlive()
    {return WrapperTicket?.IsAlive ?? false;
    }

    /// <summary>
    /// Подписать свойства на события хранилища.
    /// </summary>
    public override void WrapperSignAllDerived()
    {
          // The base registration runs first, then the storage ticket's. The "?." skips the
          // ticket's step when WrapperTicket is null instead of throwing.
          base.WrapperSignAllDerived();
          // The null guard here matches WrapperIsAlive, which reports false for a missing ticket.
          WrapperTicket?.SignAllDerived();

    }

    /// <summary>
    /// Unlike WrapperIsAlive, this has no null guard. It requires WrapperTicket to be set and
    /// throws NullReferenceException otherwise.
    /// </summary>
    public override Enums.ObjectStorageType WrapperStorageType { get { return EnumConverter.ToObjectStorageType(WrapperTicket.StorageType); } }
      /// <summary>
      /// Requires a non-null WrapperTicket, like WrapperStorageType.
      /// </summary>
      public override bool WrapperWriteAccess { get { return WrapperTicket.WriteAccess; } }

    /// <summary>
    /// Получить параметры защиты свойства.
    /// </summary>
      public Enums.Protection GetProtection()
    {return (Enums.Protection)WrapperPropertyOwner.GetProtection();
    }

    /// <summary>
    /// Команды бизнес процесса доступные в анкете.
    /// </summary>
    public IEnumerable<Interfaces.IBusinessProcessCommand> Commands => WrapperTicket.Commands.Select(c => Registry.Factory.CreateBusinessProcessCommand(c));

    /// <summary>
    /// Устаревший метод для возврата выборки свойств объекта из доступных в контексте переданной папки.
    /// </summary>
    /// <remarks>Все свойства полученной выборки находятся в области переданной папки</remarks>
    /// <param name="contextGroup">Папка, в области которой лежат свойства.</param>
    /// <param name="options">Параметры формирования выборки свойств.</param>
    public IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IProperty> GetProperties(Interfaces.IBaseGroup contextGroup, Enums.PropertyCollectionOptions options)
    {return GetProperties(options);
    }

    /// <summary>
    /// Создать свойство.
    /// </summary>
    /// <param name="propertyDefinition">Определение свойства, экземпляр которого требуется создать.</param>
    public void CreateOwnProperty(Interfaces.IPropertyDefinition propertyDefinition)
    {var propertyValueProxy = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
          // The hard casts accept only the concrete PropertyDefinition class. Any other
          // IPropertyDefinition throws InvalidCastException, and a null definition already fails
          // on the line above. When the definition has no DefaultMeasureUnit, null is passed as
          // the unit.
          var defaultMeasureUnit = ((PropertyDefinition)propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
          ((PropertyDefinition)propertyDefinition).AssignPropertyValue(WrapperTicket, propertyDefinition.WrapperPropertyDefinition, propertyValueProxy, defaultMeasureUnit, out _);
    }

    /// <summary>
    /// Создать свойства.
    /// </summary>
    /// <param name="propertyDefinitions">Определения свойств, экземпляры которых требуется создать.</param>
    public void CreateOwnProperties(IEnumerable<Interfaces.IPropertyDefinition> propertyDefinitions)
    {foreach(var propertyDefinition in propertyDefinitions)
      {CreateOwnProperty(propertyDefinition);
      }
    }

    /// <summary>
    /// Удалить свойство.
    /// </summary>
    /// <param name="propertyDefinition">Определение свойства, экземпляр которого требуется удалить.</param>
    public bool DeleteOwnProperty(Interfaces.IPropertyDefinition propertyDefinition)
    {return ((PropertyDefinition)propertyDefinition).DeleteOwnProperty(WrapperTicket);
    }

    /// <summary>
    /// Присвоить значение свойства.
    /// </summary>
    /// <param name="definition">определение свойства объекта. При этом InstanceId определения свойства может быть NilGuid.</param>
    /// <param name="contract">Контракт, при реализации которого создается значение свойства.</param>
    /// <param name="data">Значение.</param>
    [GenerationOptions(GenerationOptions.UseServerRealization)]
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyValue AssignPropertyValue(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPropertyDefinition definition, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract, Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces.IPropertyValueData data)
    {return definition.AssignPropertyValue(this, contract, data);
    }

    /// <summary>
    /// Пересчитать формулы.
    /// </summary>
    public void Evaluate()
    {Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner, null, false);
    }

    /// <summary>
    /// Создать файл.
    /// </summary>
    /// <param name="name">Имя файла.</param>
    /// <param name="body">Содержимое.</param>
    /// <param name="id">Идентификатор вложения. При указании null используется случайное значение.</param>
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFile CreateFile(string name, byte[] body, Guid? id = null)
    {var res = Registry.EventLoggersSource.FileLogger.LogCreating(() => WrapperFilesOwner.AddFile(body, name, id.HasId() ? id.Value : Welletec.Polynom.Common.Helpers.CombGuidHelper.NewGuid()), null);
              // The file is created inside the file logger's LogCreating call, so the logger wraps
              // the creation. AddFile takes body before name, the reverse of this method's
              // parameters. When id fails HasId, for example when it is null, a fresh comb GUID is
              // generated instead.
              return Registry.Factory.CreateFile(res);
    }

    /// <summary>
    /// Эскиз.
    /// </summary>
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IImagePropertyValue TileImage { get { var res = WrapperPropertyOwner.TileImage?.Value; return _factory.Create(res) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IImagePropertyValue; } }

    /// <summary>
    /// Реализовать контракт.
    /// </summary>
    public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization RealizeContract(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
    {var res = Registry.PropertyOwnerBehavior.RealizeContract(WrapperTicket, contract);
              return _factory.Create(res) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractRealization;
    }

    /// <summary>
    /// Дереализовать контракт.
    /// </summary>
    public bool DerealizeContract(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract contract)
    {return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperTicket, contract);
    }

    /// <summary>
    /// Добавить динамическое свойство.
    /// </summary>
    /// <param name="contractPropertySource">Описание добавляемого свойства</param>
    public void AddDynamicProperty(Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractPropertySource contractPropertySource)
    {Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperTicket, contractPropertySource);
    }
  }
    
}
