/*
 * Declares a single parameterless Calculate operation, marked not to be generated.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.SpecInterfaces;

public interface ICalculateable
{
    [GenerationOptions(GenerationOptions.ShouldNotBeGenerated)]
    void Calculate();
}
