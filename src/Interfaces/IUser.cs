namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IUser : global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISecurityAccessSubject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISecurityElement, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveDescription, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, global::System.ComponentModel.INotifyPropertyChanged, global::Welletec.Polynom.Common.Subscriptions.IPublisher, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, global::Welletec.Polynom.Engine.Common.Interfaces.IIdentificable, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.ICodeableApiObject, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveExternalId, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveId, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDeleteableApiObject
    {
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String FirstName { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String Patronymic { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String LastName { get; set; }
        /// <summary>
        /// IsAdministrator has a setter, so it can be written through this interface like the
        /// contact fields.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean IsAdministrator { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String Email { get; set; }
        /// <summary>
        /// FullName has only a getter, although the name parts above can be set; it is marked
        /// Attribute, while DisplayName and ShortDisplayName below are marked DerivedAttribute.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String FullName { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.DerivedAttribute)]
        global::System.String DisplayName { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.DerivedAttribute)]
        global::System.String ShortDisplayName { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String Im { get; set; }
        /// <summary>
        /// Login has no setter here, unlike the contact fields around it.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String Login { get; }
        /// <summary>
        /// Carries no MetaMemberType marking, unlike every other scalar member of this interface.
        /// </summary>
        global::System.Boolean IsWindowsAutorization { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String Phone { get; set; }
        /// <summary>
        /// Holds the photo as a raw byte array that the setter replaces as a whole; HasPhoto below
        /// is a separate read-only flag.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Byte[] Photo { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.Boolean HasPhoto { get; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String AdditionalInfo { get; set; }
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::System.String Web { get; set; }
        /// <summary>
        /// Marked Role, linking the user to an IUserOptions object that holds the per-user
        /// preferences.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Role)]
        global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUserOptions Options { get; }
        /// <summary>
        /// Roles and AllRoles are separate collections with the same element type, IRole.
        /// </summary>
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRole> Roles { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRole> AllRoles { get; }
        global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPosition> Positions { get; }
        /// <summary>
        /// A settable UserStatus value, held apart from the IsAdministrator flag.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaMemberTypeAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes.Attribute)]
        global::Welletec.Polynom.Wrapper.FullMdm.Enums.UserStatus Status { get; set; }
        global::Welletec.Polynom.Wrapper.Security.Extensions.Model.IUser WrapperUser { get; }
        /// <summary>
        /// Both role changes are marked OperationOptions.Unsafe, while AddPosition and
        /// RemovePosition below are not.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaOperationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.OperationOptions.Unsafe)]
        void AddRole(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRole role);
        /// <summary>
        /// Returns a Boolean outcome, while AddRole returns nothing.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaOperationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.OperationOptions.Unsafe)]
        global::System.Boolean RemoveRole(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRole role);
        void AddPosition(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPosition position);
        /// <summary>
        /// Like RemoveRole, this method reports its outcome as a Boolean.
        /// </summary>
        global::System.Boolean RemovePosition(global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IPosition position);
        /// <summary>
        /// Both password operations are marked Unsafe, and the interface has no member that reads a
        /// password back.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaOperationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.OperationOptions.Unsafe)]
        void RestorePasswordFromSqlServer();
        /// <summary>
        /// Takes the new password as a plain String.
        /// </summary>
        [global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MetaOperationOptionsAttribute(global::Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.OperationOptions.Unsafe)]
        void SetPassword(global::System.String password);
    }
}
