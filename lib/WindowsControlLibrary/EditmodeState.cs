namespace WindowsControlLibrary
{
	/// <summary>
	/// Die Antworten von CheckEditmode (DataRowLocker, Beleg): 0 heißt, der Datensatz ist frei.
	/// </summary>
	public static class EditmodeState
	{
		/// <summary>Der Datensatz ist frei (niemand hat ihn gesperrt).</summary>
		public const sbyte EditmodeAvailable = LockStatus.Free;
	}
}
