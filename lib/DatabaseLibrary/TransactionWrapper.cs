using System;

namespace DatabaseLibrary
{
	/// <summary>
	/// A transaction for a using block: Wrap begins it, Dispose commits it unless Rollback was called
	/// before. Restart begins a new one on the same wrapper (after Dispose, e.g. around a dialog).
	/// Nested in a running transaction it is one more level of it (see DB_Connection).
	/// </summary>
	public sealed class TransactionWrapper : IDisposable
	{
		private readonly DB_Connection dbConn;
		private bool open;

		private TransactionWrapper(DB_Connection DbConn)
		{
			this.dbConn = DbConn ?? throw new ArgumentNullException("DbConn");
			this.Restart();
		}

		public static TransactionWrapper Wrap(DB_Connection DbConn)
		{
			return new TransactionWrapper(DbConn);
		}

		public DB_Connection Connection => this.dbConn;

		/// <summary>
		/// True while the wrapped transaction is neither committed nor rolled back.
		/// </summary>
		public bool IsOpen => this.open;

		/// <summary>
		/// Begins a new transaction when none of this wrapper is open.
		/// </summary>
		public void Restart()
		{
			if (this.open)
				return;
			this.dbConn.BeginTransaction();
			this.open = true;
		}

		public void Commit()
		{
			if (!this.open)
				return;
			this.open = false;
			this.dbConn.Commit();
		}

		public void Rollback()
		{
			if (!this.open)
				return;
			this.open = false;
			this.dbConn.Rollback();
		}

		public void Dispose()
		{
			this.Commit();
		}
	}
}
