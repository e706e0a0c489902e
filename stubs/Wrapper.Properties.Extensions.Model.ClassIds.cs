// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds
{
    public interface IAbleToHaveClassId
    {
        string ClassId { get; set; }
        string GetEffectiveClassId();
        void RecalculateUniqueIdForInheritors();
    }

    public interface IAbleToHaveUniqueId
    {
        string UniqueId { get; set; }
    }
}
