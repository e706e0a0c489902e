using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Is = Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.MemberTypes;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Назначенное понятие
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IAppointedConcept : IApiObject
    {
        /// <summary>
        /// Позиция назначения понятия
        /// </summary>
        [MetaMemberType(Is.DerivedAttribute)]
        int Position { get; set; }

        /// <summary>
        /// <inheritdoc cref="IAppointedConcept.IsMandatory"/>
        /// </summary>
        [MetaMemberType(Is.Attribute)]
        bool IsMandatory { get; set; }

        /// <summary>
        /// Признак того, что понятие отменено в наследнике
        /// </summary>
        [MetaMemberType(Is.Attribute)]
        bool IsInheritable { get; set; }

        /// <summary>
        /// <inheritdoc cref="IAppointedConcept.IsDisabled"/>
        /// </summary>
        [MetaMemberType(Is.DerivedAttribute)]
        bool IsDisabled { get; set; }

        /// <summary>
        /// <inheritdoc cref="IAppointedConcept.IsPredefined"/>
        /// </summary>
        [MetaMemberType(Is.Attribute)]
        bool IsPredefined { get; }

        /// <summary>
        /// <inheritdoc cref="IAppointedConcept.Concept"/>
        /// </summary>
        [MetaMemberType(Is.Role)]
        IConcept Concept { get; }

        /// <summary>
        /// Объект, определивший назначение понятия
        /// </summary>
        [MetaMemberType(Is.Role)]
        IConceptAppointer ConceptAppointer { get; }

        /// <summary>
        /// Properties-model view of the concept appointment. Position and IsDisabled are derived,
        /// so values set on them may be recomputed.
        /// </summary>
        Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept WrapperAppointedConcept { get; }

        /// <summary>
        /// Получить компонент для понятия во вложенном назначателе.
        /// </summary>
        /// <param name="conceptAppointer"></param>
        /// <returns></returns>
        IOverlappedAppointedConcept GetOverlappedAppointedConcept(IConceptAppointer conceptAppointer);
    }
}
