/*
 * Runs one unit of work on a DB_Connection so that units can nest. BeginTransaction sets a
 * savepoint when the connection is already in a transaction, and otherwise starts a new
 * transaction. Commit and Rollback then release or roll back that savepoint, or commit or roll
 * back that transaction, and fall back to the connection's own Commit or Rollback if
 * BeginTransaction was never called. Both trace any failure and rethrow it.
 */
using System;
using System.Diagnostics;

namespace DatabaseLibrary
{
    public class TransactionSavepoint
    {
        private DB_Connection dbConn;
        private System.Data.IDbTransaction transaction;
        private Savepoint savepoint;
        /// <summary>
        /// Stays false until Commit or Rollback succeeds, so a failed attempt can be tried again.
        /// </summary>
        private bool closed;

        public TransactionSavepoint(DB_Connection DbConn)
        {
            if (DbConn == null)
            {
                throw new ArgumentNullException();
            }
            this.dbConn = DbConn;
        }

        public bool IsClosed
        {
            get { return closed; }
        }
        public bool IsSavePointMode
        {
            get { return this.savepoint != null; }
        }
        public void BeginTransaction()
        {
            // Only one of savepoint and transaction is ever set here, which is what the later
            // branches rely on.
            if (dbConn.InTransaction)
            {
                this.savepoint = dbConn.SetSavepoint();
            }
            else
            {
                this.transaction = dbConn.BeginTransaction();
            }
        }

        public void Commit()
        {
            if (!closed)
            {
                try
                {
                    dbConn.EnableExceptions();
                    if (this.savepoint != null)
                    {
                        dbConn.ReleaseSavepoint(savepoint);
                    }
                    else if (transaction != null)
                    {
                        this.transaction.Commit();
                    }
                    else
                    {
                        // Reached when BeginTransaction was not called first.
                        this.dbConn.Commit();
                    }
                }
                catch (Exception E)
                {
                    Trace.WriteLine(E.Message);
                    throw;
                }
                // Set only after success, so a later Commit or Rollback does nothing.
                closed = true;
            }
        }
        public void Rollback()
        {
            if (!closed)
            {
                try
                {
                    dbConn.EnableExceptions();
                    if (this.savepoint != null)
                    {
                        dbConn.RollbackToSavepoint(savepoint, false);
                    }
                    else if (transaction != null)
                    {
                        this.transaction.Rollback();
                    }
                    else
                    {
                        this.dbConn.Rollback();
                    }
                }
                catch (Exception E)
                {
                    Trace.WriteLine(E.Message);
                    throw;
                }
                // As in Commit, this is skipped when the rollback throws.
                closed = true;
            }
        }
    }
}
