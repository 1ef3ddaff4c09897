namespace WindowsControlLibrary.Customizing
{
	/// <summary>
	/// Kennzeichnet ein dynamisches Feld (DynamischesFeld), auf das der Benutzer Steuerelemente setzt.
	/// Kein Aufrufer ruft über die Schnittstelle: die Anpassungen (Base) finden die Steuerelemente über ihr Tag.
	/// </summary>
	public interface IDynamischesFeld
	{
	}

	/// <summary>
	/// Englischer Name derselben Kennzeichnung (die Felder tragen beide).
	/// </summary>
	public interface IDynamicField
	{
	}
}
