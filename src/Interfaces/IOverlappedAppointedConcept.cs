using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

using WI = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Перекрываемый присвоенный концепт
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IOverlappedAppointedConcept : IApiObject
    {
        #region Атрибуты

        /// <summary>
        /// Признак отключения
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        bool IsDisabled { get; set; }

        #endregion Атрибуты

        #region Роли

        /// <summary>
        /// Присваиватель концепта
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IConceptAppointer ConceptAppointer { get; }

        /// <summary>
        /// Присвоенный концепт
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        IAppointedConcept AppointedConcept { get; }

        #endregion Роли

        /// <summary>
        /// Объект модели обертки
        /// </summary>
        WI.IOverlappedAppointedConcept WrapperOverlappedAppointedConcept { get; }
    }
}
