using System;

namespace DatabaseLibrary.Base
{
	/// <summary>
	/// An insert or update hit a unique key (MySQL error 1062).
	/// </summary>
	public class ZephirDuplicateEntryException : ZephirException
	{
		public ZephirDuplicateEntryException(string Message) : base(Message, 1062, DB_EXCEPTIONS.DUPLICATE_ENTRY) { }
		public ZephirDuplicateEntryException(string Message, int NativeError) : base(Message, NativeError, DB_EXCEPTIONS.DUPLICATE_ENTRY) { }
	}

	/// <summary>
	/// A foreign key refused the statement (MySQL errors 1216, 1217, 1451, 1452).
	/// </summary>
	public class ZephirConstraintException : ZephirException
	{
		public ZephirConstraintException(string Message) : base(Message, 1451, DB_EXCEPTIONS.CONSTRAINT) { }
		public ZephirConstraintException(string Message, int NativeError) : base(Message, NativeError, DB_EXCEPTIONS.CONSTRAINT) { }
	}

	public class FenvitoConstraintException : ZephirConstraintException
	{
		public FenvitoConstraintException(string Message) : base(Message) { }
		public FenvitoConstraintException(string Message, int NativeError) : base(Message, NativeError) { }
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
