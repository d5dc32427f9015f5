using System;
using System.Transactions;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Little controller to start a transaction, within a using statement.
    /// If SetComplete() is not called before end of using block, it will rollback the
    /// transaction.
    /// </summary>
    public class TransactionControl : IDisposable
    {
        private CommittableTransaction _transaction = null;
        /// <summary>
        /// Stays false unless SetComplete runs, so leaving the block through an exception rolls
        /// back.
        /// </summary>
        private bool _complete = false;

        /// <summary>
        /// The scope owns the transaction and disposes it when the block ends.
        /// </summary>
        internal TransactionControl(CommittableTransaction transaction)
        {
            if (transaction == null)
                throw new ArgumentNullException("transaction");

            _transaction = transaction;
        }

        /// <summary>
        /// Invoke this method in the transactional scope if you want the transaction
        /// to be committed.
        /// </summary>
        public void SetComplete()
        {
            // Only records the choice; nothing commits until Dispose.
            _complete = true;
        }

        /// <summary>
        /// Called by the using statement when it leaves the block.
        /// </summary>
        public void Dispose()
        {
            // if complete, commit changes
            // otherwise rollback changes
            if (_complete)
                _transaction.Commit();
            else
                _transaction.Rollback();

            // Disposed after either outcome.
            _transaction.Dispose();
        }
    }
}
