/*
 * Adapts an inner nested contract property source object to the FullMdm interface. Role getters
 * and GetAppointedFormula forward to the stored inner object and pass any returned object through
 * the shared factory. The factory result is then cast with "as" to the FullMdm interface, so a
 * result of another type becomes null. The constructor stores the inner object, subscribes at low
 * priority to its deletion, and sets the identifier from its ObjectId. The inner object itself is
 * also exposed as the formula target qualifier and the search condition target qualifier.
 * AddAppointedFormula runs the actual addition inside the formula appointer event logger.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Common.Subscriptions;

using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Common.Interfaces;
using Welletec.Polynom.Common.Tools;
using Welletec.Polynom.Engine.Public.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;
using wrapper = Wrapper.Properties.Extensions.Model.Contracts.INestedContractPropertySourceWrapper;
using wrapperFormulaTargetQualifier = Wrapper.Properties.Extensions.Model.Formulas.IFormulaTargetQualifier;
using wrapperSearchConditionTargetQualifier = Wrapper.Properties.Extensions.Model.Search.ISearchConditionTargetQualifier;
using IContract = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContract;
using IAppointedFormula = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAppointedFormula;
using IFormulaAppointer = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormulaAppointer;
using IFormula = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFormula;
using INestedContractPropertySourceWrapper = Welletec.Polynom.Wrapper.FullMdm.Interfaces.INestedContractPropertySourceWrapper;
using IContractPropertySource = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IContractPropertySource;



/// <summary>
/// Ссылка на вложенный ресурс
/// </summary>
[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
internal class NestedContractPropertySourceWrapper : ApiObject, INestedContractPropertySourceWrapper
    {
   /// <summary>
   /// Shared factory that turns inner-model objects into FullMdm objects; every role getter and
   /// method result in this class goes through it.
   /// </summary>
   private readonly IFullMdmFactory _factory;


   public NestedContractPropertySourceWrapper(wrapper wrapperNestedContractPropertySourceWrapper, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
      {
      // Stored first because the subscription and identifier steps below both read it.
      WrapperNestedContractPropertySourceWrapper = wrapperNestedContractPropertySourceWrapper;
      _factory = factory;
      // Only deletion of the inner object is subscribed here, at low priority.
      MainPropertySubscriber.SubscribeTo(WrapperNestedContractPropertySourceWrapper, new SubscriptionInfo(Polynom.Common.Subscriptions.SubscriptionPriority.Low), Polynom.Common.Subscriptions.SubscriptionMode.ObjectDeleted);

      // Looks up the ObjectType member whose name equals the class name; if there is none,
      // TryParse returns false, Identifier is left unset and no exception is raised.
      if(Enum.TryParse("NestedContractPropertySourceWrapper", out ObjectType ownerObjType))
         Identifier = new ApiObjectIdentifier(ownerObjType, WrapperNestedContractPropertySourceWrapper.ObjectId);
      }


   /// <summary>
   /// Описатель свойства
   /// Чтобы одна обертка определяла одно свойство
   /// </summary>
   [MetaMemberType(MemberTypes.Role)]
   public IContractPropertySource? ContainingItem
      {
      get
         {

         // Each read goes through the factory again; nothing is cached, and a factory result that
         // is not an IContractPropertySource yields null instead of throwing.
         return  _factory.Create(WrapperNestedContractPropertySourceWrapper.ContainingItem) as IContractPropertySource;
         }
      }

   /// <summary>
   /// Вложенный ресурс
   /// </summary>
   [MetaMemberType(MemberTypes.Role)]
   public IContractPropertySource? NestedItem
      {
      get
         {

         // Same pattern as ContainingItem, reading the inner object's NestedItem role.
         return  _factory.Create(WrapperNestedContractPropertySourceWrapper.NestedItem) as IContractPropertySource;
         }
      }

   /// <summary>
   /// Есть ли связанные значения
   /// </summary>
   public bool IsLinked
      {
      get
         {

         // Read straight from the inner object on every access.
         return WrapperNestedContractPropertySourceWrapper.IsLinked;
         }
      }

   /// <summary>
   /// Отображаемое имя МСХ формулы
   /// </summary>
   public string? DisplayName
      {
      get
         {

         return WrapperNestedContractPropertySourceWrapper.DisplayName;
         }
      }

   /// <summary>
   /// Контракт, в котором находится сущность
   /// </summary>
   public IContract? Contract
      {
      get
         {

         // A factory result that is not an IContract gives null.
         return  _factory.Create(WrapperNestedContractPropertySourceWrapper.Contract) as IContract;
         }
      }

   #region Wrappers

   /// <summary>
   /// Обертка объекта, хранимая внутри мета-обертки
   /// </summary>
   public wrapper WrapperNestedContractPropertySourceWrapper { get; }

   /// <summary>
   /// No new object is made: the inner object is returned typed as the formula target qualifier.
   /// </summary>
   public wrapperFormulaTargetQualifier WrapperFormulaTargetQualifier => WrapperNestedContractPropertySourceWrapper;

   /// <summary>
   /// Likewise the inner object itself, typed as the search condition target qualifier.
   /// </summary>
   public wrapperSearchConditionTargetQualifier WrapperSearchConditionTargetQualifier => WrapperNestedContractPropertySourceWrapper;


   /// <summary>
   /// Хранилище объекта
   /// JSON, Patent
   /// </summary>
   public override ObjectStorageType WrapperStorageType => WrapperNestedContractPropertySourceWrapper.StorageType.ToObjectStorageType();

   /// <summary>
   /// Есть ли права на запись объекта
   /// </summary>
   public override bool WrapperWriteAccess => WrapperNestedContractPropertySourceWrapper.WriteAccess;


   #endregion

   #region Methods

   /// <summary>
   /// Получить применяемую формулу.
   /// </summary>
   /// <param name="formulaAppointer">Субъект определения применения формул. Например, если запрошенное свойство это свойство обычного объекта и формула назначена для ВелСпеца, то указав субъект-определитель, можно будет получить применяемую формулу для этого конкретного ВелСпеца.</param>
   /// <returns></returns>
   public IAppointedFormula? GetAppointedFormula(IFormulaAppointer? formulaAppointer)
      {var wrapperResult = WrapperNestedContractPropertySourceWrapper.GetAppointedFormula(formulaAppointer?.WrapperFormulaAppointer);
      // The inner result is wrapped by the factory; a non-IAppointedFormula result becomes null.
      return _factory.Create(wrapperResult) as IAppointedFormula;


      }

   #endregion

   /// <summary>
   /// A null inner object and one whose IsAlive is false both report not alive.
   /// </summary>
   public override bool WrapperIsAlive()
      {
      return WrapperNestedContractPropertySourceWrapper?.IsAlive == true;
      }

   public override void WrapperSignAllDerived()
      {
      // The base step runs first; with no inner object only the base step runs.
      base.WrapperSignAllDerived();
      WrapperNestedContractPropertySourceWrapper?.SignAllDerived();
      }
   public IAppointedFormula? AddAppointedFormula(IFormulaAppointer formulaAppointer, IFormula formula)
      {
      // The logger comes from the registry's event loggers source for each call, not from a field.
      var formulaAppointerLogger = Registry.EventLoggersSource.FormulaAppointerLogger;
      // The lambda receives, in order, the inner object, the appointer's inner object and the
      // formula's inner object passed below, and makes the appointer add the formula for this
      // property source. A null appointer or formula is passed on as null through the ?.
      // operators.
      var wrapperResult = formulaAppointerLogger.LogAddingAppointedFormula((conceptPropertySource, wrapperFormulaAppointer, wrapperFormula) =>
      {
         return wrapperFormulaAppointer.AddAppointedFormula(conceptPropertySource, wrapperFormula);
      }, WrapperNestedContractPropertySourceWrapper, formulaAppointer?.WrapperFormulaAppointer, formula?.WrapperFormula);

      // The logged inner result is wrapped by the factory and cast, giving null for any other
      // type.
      return _factory.Create(wrapperResult) as IAppointedFormula;
      }

   }
