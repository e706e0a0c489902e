/*
 * Wraps a formula parameter from the properties model and exposes it through IFormulaParameter.
 * Body, Name and Position are forwarded to the wrapped parameter for both reading and writing, and
 * Id is read from it. The wrapped parameter is not passed to the ApiObject base, which gets only
 * the subscription manager, id mapper and registry, so this class supplies the storage type, write
 * access, liveness and SignAllDerived members itself. The owning formula is wrapped through the
 * factory on each read. Delete calls the wrapped parameter directly, without a logger.
 */
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
        [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
        internal class FormulaParameter :
                                ApiObject,
                                IFormulaParameter
        {
                /// <summary>
                /// Used only by the Formula property to wrap the owning formula.
                /// </summary>
                private readonly IFullMdmFactory _factory;
                /// <summary>
                /// The factory is kept in a field instead of going to the base class, and the
                /// wrapped parameter goes only to this class.
                /// </summary>
                public FormulaParameter(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaParameter wrapperFormulaParameter,
                                         IFullMdmFactory factory,
                                         IFullMdmRegistry registry,
                                         ISubscriptionsManager subscriptionsManager,
                                         IObjectIdMapper objectIdMapper)
                                                         : base(
                                                               subscriptionsManager,
                                                               objectIdMapper,
                                                               registry)
                {
                                // The wrapped parameter must be assigned before the subscription
                                // on the next line, which subscribes to it.
                                WrapperFormulaParameter = wrapperFormulaParameter;
                                _factory = factory;
                                MainPropertySubscriber.SubscribeTo(WrapperFormulaParameter, new SubscriptionInfo(SubscriptionPriority.Lowest), SubscriptionMode.Default);

                        // Parsing the name of an existing ObjectType member gives that member
                        // back, so Identifier is built from the FormulaParameter type and the
                        // wrapped object's ObjectId.
                        if (Enum.TryParse<Enums.ObjectType>(nameof(Enums.ObjectType.FormulaParameter), out var objectType))
                        {
                                Identifier = new ApiObjectIdentifier(objectType, WrapperFormulaParameter.ObjectId);
                        }
                }
                #region PropertyImplementation
                #region !Derived
                #region Attribute
                /// <summary>
                /// Reads and writes go straight to the wrapped parameter, with no check or
                /// conversion here.
                /// </summary>
                [MetaMemberType(MemberTypes.Attribute)]
                public string Body
                {
                        get
                        {
                                return WrapperFormulaParameter.Body;
                        }
                        set
                        {
                                WrapperFormulaParameter.Body = value;
                        }
                }
                #endregion
                #region DerivedAttribute
                #endregion
                #region Role
                /// <summary>
                /// Looked up again through the factory on every read. The as cast gives null if the
                /// result is not an IFormula.
                /// </summary>
                [MetaMemberType(MemberTypes.Role)]
                public IFormula Formula => _factory.Create(WrapperFormulaParameter.Formula) as IFormula;
                #endregion
                #region Router
                #region WrappingBundle
                #endregion
                #region WrappingRouter
                /// <summary>
                /// Read-only. The id comes from the wrapped parameter and cannot be changed through
                /// this object.
                /// </summary>
                public Guid Id => WrapperFormulaParameter.Id;


                /// <summary>
                /// Both the getter and the setter forward to the wrapped parameter's Name.
                /// </summary>
                public string Name
                {
                        get { return WrapperFormulaParameter.Name; }
                        set { WrapperFormulaParameter.Name = value; }
                }
                #endregion
                #endregion
                #region Bag
                #region WrappingBag
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region RoleClassSet
                #endregion
                #endregion !Derived
                #region Derived
                #region NotTransient
                #region Attribute
                #endregion
                #region DerivedAttribute
                /// <summary>
                /// Marked as a derived attribute, yet it has a setter that writes the new position
                /// through to the wrapped parameter.
                /// </summary>
                [MetaMemberType(MemberTypes.DerivedAttribute)]
                public int Position
                {
                        get
                        {
                                return WrapperFormulaParameter.Position;
                        }
                        set
                        {
                                WrapperFormulaParameter.Position = value;
                        }
                }
                #endregion
                #region Role
                #endregion
                #region Router
                #region WrappingBundle
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region Bag
                #region WrappingBag
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region RoleClassSet
                #endregion
                #endregion NotTransient
                #region Transient
                #region Attribute
                #endregion
                #region DerivedAttribute
                #endregion
                #region Role
                #endregion
                #region Router
                #region WrappingBundle
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region Bag
                #region WrappingBag
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region RoleClassSet
                #endregion
                #endregion Transient
                #region ParentsTransient
                #region Attribute
                #endregion
                #region DerivedAttribute
                #endregion
                #region Role
                #endregion
                #region Router
                #region WrappingBundle
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region Bag
                #region WrappingBag
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region RoleClassSet
                #endregion
                #endregion ParentsTransient
                #region Service
                #region Attribute
                #endregion
                #region DerivedAttribute
                #endregion
                #region Role
                #endregion
                #region Router
                #region WrappingBundle
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region Bag
                #region WrappingBag
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region RoleClassSet
                #endregion
                #endregion Service
                #region Assigned 
                #region Attribute
                #endregion
                #region DerivedAttribute
                #endregion
                #region Role
                #endregion
                #region Router
                #region WrappingBundle
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region Bag
                #region WrappingBag
                #endregion
                #region WrappingRouter
                #endregion
                #endregion
                #region RoleClassSet
                #endregion
                #endregion Assigned
                #endregion
                #region WrappingProperties
                /// <summary>
                /// Set once in the constructor. Every member below reads through it.
                /// </summary>
                public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaParameter WrapperFormulaParameter { get; }

                /// <summary>
                /// This property and the three that follow expose the same wrapped parameter
                /// through the name, deletion and id interfaces of the model.
                /// </summary>
                public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperFormulaParameter;

                public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperFormulaParameter;

                public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperFormulaParameter;

                public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperFormulaParameter;

                /// <summary>
                /// The model's storage type is mapped to the API enum on each read.
                /// </summary>
                public override Enums.ObjectStorageType WrapperStorageType => WrapperFormulaParameter.StorageType.ToObjectStorageType();

                public override bool WrapperWriteAccess => WrapperFormulaParameter.WriteAccess;
                #endregion
        /// <summary>
        /// Deletes the wrapped parameter directly. FormulaGroup.Delete, by contrast, goes through a
        /// logger.
        /// </summary>
        public void Delete()
        {
                WrapperFormulaParameter.Delete();
        }
        /// <summary>
        /// Gives false when the wrapped parameter is null or is no longer alive.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperFormulaParameter?.IsAlive ?? false;

        /// <summary>
        /// The base part runs first. The wrapped parameter is then signed only when it is not null.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
                base.WrapperSignAllDerived();
                WrapperFormulaParameter?.SignAllDerived();
        }
        #endregion
        }
}
