namespace WindowsControlLibrary
{
	/// <summary>
	/// Die Antworten von <see cref="DataRowLocker.CheckEditmode()"/>: frei, von diesem Benutzer gesperrt,
	/// von einem anderen Benutzer gesperrt.
	/// </summary>
	public static class LockStatus
	{
		public const sbyte Free = 0;
		public const sbyte Locked = 1;
		public const sbyte LockedElsewhere = -1;
	}

	/// <summary>Dieselben Antworten unter dem Namen, den die Stückliste verwendet.</summary>
	public static class DataRowLockerState
	{
		public const sbyte Free = LockStatus.Free;
		public const sbyte Locked = LockStatus.Locked;
		public const sbyte LockedElsewhere = LockStatus.LockedElsewhere;
	}
}
