namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Право доступа к справочнику.
    /// </summary>
    [Extensions.Manual.GenerationOptions(Extensions.Manual.GenerationOptions.ShouldBeGenerated)]
    public interface IReferenceRight : IApiObject
    {
        /// <summary>
        /// Субъект доступа.
        /// </summary>
        ISecurityAccessSubject Subject { get; }

        /// <summary>
        /// Ссылка на объект в слое <entityRef entityRefFamily="Model" />
        /// </summary>
        Wrapper.Properties.Extensions.Model.Catalogization.Security.IReferenceRight WrapperReferenceRight { get; }
    }
}
