// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing
{
    public interface IAppointedConcept { }
    public interface IConceptAppointer { }
    public interface IOverlappedAppointedConcept { }
}
