using System.Data;

namespace DatabaseLibrary
{
    /// <summary>
    /// A dummy Transaction class when there is no transaction is in progress.
    /// </summary>
    public class DummyTransaction : IDbTransaction
    {
        /// <summary>
        /// Created a singleton instance of the dummy transaction.
        /// </summary>
        /// <remarks>
        /// Instance is created in a static constructor, so it's lazily created and guaranteed to only create one
        /// instance that is shared between all calls within the applications domain.
        /// </remarks>
        public static readonly DummyTransaction Instance;

        static DummyTransaction()
        {
            Instance = new DummyTransaction();
        }

        /// <summary>
        /// Always null, so callers must check for a DummyTransaction before using the connection.
        /// </summary>
        public IDbConnection Connection
        {
            get
            {
                return null;
            }
        }

        public IsolationLevel IsolationLevel
        {
            get
            {
                return IsolationLevel.Unspecified;
            }
        }

        /// <summary>
        /// Commit, Dispose and Rollback do nothing, so calling code can end a transaction the same
        /// way whether or not one is open.
        /// </summary>
        public void Commit()
        {
        }

        public void Dispose()
        {
        }

        public void Rollback()
        {
        }
    }
}
