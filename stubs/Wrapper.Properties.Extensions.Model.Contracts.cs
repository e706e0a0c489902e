// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts
{
    public interface IContract { }
    public interface IContractPropertySource { }
    public interface IContractRealization { }
    public interface INestedContractPropertySourceWrapper { }
    public interface IResetIsUniquePropertyAsyncOperation { }
    public interface ISetIsUniquePropertyAsyncOperation { }
}
