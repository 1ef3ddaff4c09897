namespace DatabaseLibrary
{
	/// <summary>
	/// A record with a database id (0: not saved yet).
	/// </summary>
	public interface IDatabaseRow
	{
		int ID { get; }
	}
}

namespace DatabaseLibrary.Base
{
	/// <summary>
	/// A record of the program: it knows whether it is new or changed, saves and deletes itself and
	/// can throw its changes away.
	/// </summary>
	public interface IDatensatz : IDatabaseRow
	{
		new int ID { get; }
		bool IsNew { get; }
		bool Modified { get; }
		void Save();
		void Delete();
		void Reject();
		void SetModified();
	}

	/// <summary>
	/// A record that is locked against other users while it is edited (Editiermodus).
	/// </summary>
	public interface ILockableDatensatz : IDatensatz
	{
		bool Editiermodus { get; }
		/// <summary>Asks for the lock; false when another user holds it.</summary>
		bool QueryEditmode();
		/// <summary>Gives the lock back.</summary>
		void LeaveEditmode();
	}

	public interface ILockableDatensatz2 : ILockableDatensatz
	{
	}

	/// <summary>
	/// A lockable record that a multi-row locker (DatabaseLibrary.Base.MultiRowLock) can lock together
	/// with others: while the locker holds the lock, the record may save in temporary edit mode.
	/// </summary>
	public interface ILockableDatensatz3 : ILockableDatensatz2
	{
		void SetTempEditiermodus(bool Value);
	}

	/// <summary>
	/// A record whose change can also come from outside (e.g. a position changes its document).
	/// </summary>
	public interface IDatensatzExt : IDatensatz
	{
		void SetModifiedExt();
	}

	public class FenvitoIllegalOperationException : ZephirIllegalOperationException
	{
		public FenvitoIllegalOperationException() : base() { }
		public FenvitoIllegalOperationException(string Msg) : base(Msg) { }
		public FenvitoIllegalOperationException(string Msg, System.Exception Inner) : base(Msg, Inner) { }
	}
}
