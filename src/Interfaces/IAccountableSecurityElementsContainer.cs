/*
 * Declares a two-way link between a security-element container and its owner: the owner reaches
 * the container through Container, and the container reaches back through
 * AccountableSecurityElementsContainerOwner. The container holds SecurityElements, which change
 * through AddSecurityElement and RemoveSecurityElement. Each of these has a Can counterpart that
 * takes the same element and returns a bool.
 */
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Интерфейс для контейнера, учитывающего себя в составе владельца
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAccountableSecurityElementsContainer : IApiObject
    {
        /// <summary>
        /// <inheritdoc cref="IAccountableSecurityElementsContainer"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IAccountableSecurityElementsContainerOwner AccountableSecurityElementsContainerOwner { get; }

        /// <summary>
        /// Read-only collection property; its members change through the Add and Remove methods
        /// below.
        /// </summary>
        IModelCollection<ISecurityElement> SecurityElements { get; }

        /// <summary>
        /// Derived rather than stored, so it has no setter.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        bool IsReadOnly { get; }

        /// <summary>
        /// Tickets-layer counterpart typed under the business-process namespace.
        /// </summary>
        Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainer WrapperAccountableSecurityElementsContainer { get; }

        /// <summary>
        /// Returns a bool result and carries the Unsafe operation option.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool AddSecurityElement(ISecurityElement securityElement);
        
        /// <summary>
        /// Carries the same Unsafe marking and bool result as AddSecurityElement.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        bool RemoveSecurityElement(ISecurityElement securityElement);

        /// <summary>
        /// Query twin of AddSecurityElement, without the Unsafe marking.
        /// </summary>
        bool CanAddSecurityElement(ISecurityElement securityElement);

        /// <summary>
        /// Query twin of RemoveSecurityElement.
        /// </summary>
        bool CanRemoveSecurityElement(ISecurityElement securityElement);
    }

    /// <summary>
    /// Интерфейс для владельца контейнера, учитывающего себя в составе владельца
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAccountableSecurityElementsContainerOwner : IApiObject
    {
        /// <summary>
        /// <inheritdoc cref="IAccountableSecurityElementsContainerOwner.Container"/>
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IAccountableSecurityElementsContainer Container { get; }

        /// <summary>
        /// Tickets-layer counterpart of the owner side.
        /// </summary>
        Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketContexts.StructureItemBasedBusinessProcess.IAccountableSecurityElementsContainerOwner WrapperAccountableSecurityElementsContainerOwner { get; }
    }
}
