// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Applicability
{
    public interface IApplicableApiObject
    {
        ApplicabilityKind Applicability { get; set; }
    }
}
