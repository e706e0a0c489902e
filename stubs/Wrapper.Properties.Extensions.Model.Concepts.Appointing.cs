// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing
{
    public interface IAppointedConcept : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IConcept Concept { get; }
        IConceptAppointer ConceptAppointer { get; }
        int Position { get; set; }
        bool IsDisabled { get; set; }
        bool IsPredefined { get; }
        bool IsMandatory { get; set; }
        bool IsInheritable { get; set; }
        IOverlappedAppointedConcept GetOverlappedAppointedConcept(IConceptAppointer conceptAppointer);
    }

    public interface IConceptAppointer : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IModelCollection<IConcept> Concepts { get; }
        IModelCollection<IAppointedConcept> AppointedConcepts { get; }
        IModelCollection<IAppointedConcept> AllAppointedConcepts { get; }
        IModelCollection<IAppointedConcept> EffectiveAppointedConcepts { get; }
        IConceptAppointer SuperAppointer { get; }
        IModelCollection<IConceptAppointer> SubAppointers { get; }
        bool IsReverseOrder { get; set; }
        IAppointedConcept AddConcept(IConcept concept);
        bool RemoveConcept(IConcept concept);
        IAppointedConcept GetAppointedConcept(IConcept concept);
        IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept);
    }

    public interface IOverlappedAppointedConcept : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IAppointedConcept AppointedConcept { get; }
        IConceptAppointer ConceptAppointer { get; }
        bool IsDisabled { get; set; }
    }
}
