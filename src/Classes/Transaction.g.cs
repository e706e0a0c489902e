using System;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using PolynomWrapper = Welletec.Polynom.Wrapper;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <inheritdoc cref="ITransaction" />
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Transaction : ApiObject, ITransaction
	{
		private readonly IFullMdmFactory _factory;

        public Transaction(PolynomWrapper.Properties.Extensions.Model.Transactions.Transaction wrapperTransaction, IFullMdmFactory factory, IFullMdmRegistry registry, 
			ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) 
			: base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperTransaction = wrapperTransaction;
			_factory = factory;
            if (Enum.TryParse("Transaction", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperTransaction.ObjectId);
            }
        }

		#region Members

		#endregion

		#region WrapperProperties

		public PolynomWrapper.Properties.Extensions.Model.Transactions.Transaction WrapperTransaction { get; }

		#endregion
		
		#region Methods

        public bool IsActive()
        {
            return Registry.TransactionManager.ActiveTransaction == this && WrapperTransaction.IsActive;
        }
        
        public void PreCommit()
        {
            Registry.TransactionManager.PreCommitTransaction(Identifier);
        }

		public void Commit()
        {
            Registry.TransactionManager.CommitTransaction(Identifier);
        }

		[MetaOperationOptions(OperationOptions.Unsafe)]
		public void Rollback()
        {
            Registry.TransactionManager.RollbackTransaction(Identifier);
        }
        #endregion
    }
}
