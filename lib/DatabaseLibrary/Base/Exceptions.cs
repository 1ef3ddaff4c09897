using System;

namespace DatabaseLibrary.Base
{
	/// <summary>
	/// An insert or update hit a unique key (MySQL error 1062). The database layer throws the
	/// FenvitoDuplicateEntryException subclass, so catches of either name see it.
	/// </summary>
	public class ZephirDuplicateEntryException : ZephirException
	{
		/// <summary>
		/// The error this one was made from (ZephirException cannot carry an InnerException).
		/// </summary>
		public readonly Exception Ursache;

		public ZephirDuplicateEntryException() : this(Misc.Sprachtools2.Translate("Der Datensatz ist bereits vorhanden.")) { }
		public ZephirDuplicateEntryException(string Message) : base(Message, 1062, DB_EXCEPTIONS.DUPLICATE_ENTRY) { }
		public ZephirDuplicateEntryException(string Message, int NativeError) : base(Message, NativeError, DB_EXCEPTIONS.DUPLICATE_ENTRY) { }
		public ZephirDuplicateEntryException(string Message, Exception Ursache) : this(Message) { this.Ursache = Ursache; }
	}

	public class FenvitoDuplicateEntryException : ZephirDuplicateEntryException
	{
		public FenvitoDuplicateEntryException() : base() { }
		public FenvitoDuplicateEntryException(string Message) : base(Message) { }
		public FenvitoDuplicateEntryException(string Message, int NativeError) : base(Message, NativeError) { }
		public FenvitoDuplicateEntryException(string Message, Exception Ursache) : base(Message, Ursache) { }
	}

	/// <summary>
	/// A foreign key refused the statement (MySQL errors 1216, 1217, 1451, 1452). The database layer
	/// throws the FenvitoConstraintException subclass.
	/// </summary>
	public class ZephirConstraintException : ZephirException
	{
		public readonly Exception Ursache;

		public ZephirConstraintException() : this(Misc.Sprachtools2.Translate("Der Datensatz wird noch verwendet.")) { }
		public ZephirConstraintException(string Message) : base(Message, 1451, DB_EXCEPTIONS.CONSTRAINT) { }
		public ZephirConstraintException(string Message, int NativeError) : base(Message, NativeError, DB_EXCEPTIONS.CONSTRAINT) { }
		public ZephirConstraintException(string Message, Exception Ursache) : this(Message) { this.Ursache = Ursache; }
	}

	public class FenvitoConstraintException : ZephirConstraintException
	{
		public FenvitoConstraintException() : base() { }
		public FenvitoConstraintException(string Message) : base(Message) { }
		public FenvitoConstraintException(string Message, int NativeError) : base(Message, NativeError) { }
		public FenvitoConstraintException(string Message, Exception Ursache) : base(Message, Ursache) { }
	}

	/// <summary>
	/// The server ended the statement to resolve a deadlock (MySQL error 1213); the transaction is
	/// rolled back and may be tried again.
	/// </summary>
	public class ZephirDeadLockException : ZephirException
	{
		public ZephirDeadLockException(string Message) : base(Message, 1213, DB_EXCEPTIONS.DEADLOCK) { }
		public ZephirDeadLockException(string Message, int NativeError) : base(Message, NativeError, DB_EXCEPTIONS.DEADLOCK) { }
	}

	/// <summary>
	/// A statement used a table that the running LOCK TABLES did not lock (MySQL error 1100).
	/// </summary>
	public class ZephirTableNotLockedException : ZephirException
	{
		public ZephirTableNotLockedException(string Message) : base(Message, 1100, DB_EXCEPTIONS.ERROR) { }
		public ZephirTableNotLockedException(string Message, int NativeError) : base(Message, NativeError, DB_EXCEPTIONS.ERROR) { }
	}

	/// <summary>
	/// A record that should be there is not (read by ID, row deleted by someone else).
	/// </summary>
	public class ZephirRecordNotFoundException : ApplicationException
	{
		public ZephirRecordNotFoundException() : base(Misc.Sprachtools2.Translate("Der Datensatz wurde nicht gefunden.")) { }
		public ZephirRecordNotFoundException(string Msg) : base(Msg) { }
		public ZephirRecordNotFoundException(string Msg, Exception Inner) : base(Msg, Inner) { }
	}

	public class FenvitoRecordNotFoundException : ZephirRecordNotFoundException
	{
		public FenvitoRecordNotFoundException() : base() { }
		public FenvitoRecordNotFoundException(string Msg) : base(Msg) { }
		public FenvitoRecordNotFoundException(string Msg, Exception Inner) : base(Msg, Inner) { }
	}

	/// <summary>
	/// An operation that the record's state does not allow (e.g. saving a deleted record).
	/// </summary>
	public class ZephirIllegalOperationException : ApplicationException
	{
		public ZephirIllegalOperationException() : base(Misc.Sprachtools2.Translate("Diese Operation ist nicht zulässig.")) { }
		public ZephirIllegalOperationException(string Msg) : base(Msg) { }
		public ZephirIllegalOperationException(string Msg, Exception Inner) : base(Msg, Inner) { }
	}
}

namespace DatabaseLibrary
{
	/// <summary>
	/// An error of the program's own checks (newer name beside ZephirException).
	/// </summary>
	public class FenvitoException : ZephirException
	{
		public FenvitoException(string Message) : base(Message) { }
		public FenvitoException(string Message, int NativeError, DB_EXCEPTIONS DbException) : base(Message, NativeError, DbException) { }
	}
}
