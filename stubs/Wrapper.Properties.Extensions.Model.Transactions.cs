// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions
{
    public class BeforeLastCommitEventArgs { }
    public class Transaction { }
    public class TransactionManager { }
}
