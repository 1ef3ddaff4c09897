namespace CalteTra
{
	/// <summary>
	/// Delegat für einfachen Übersetzungsauftruf ohne Variablen
	/// </summary>
	/// <param name="Key">did aus der Übersetzungsdatenbank</param>
	/// <returns>Übersetzter String</returns>
	public delegate string TranslateDelegate(string Key);

	/// <summary>
	/// Delegat für Übersetzungsauftruf mit Variablen, Platzhalter: {0},{1}.....{n}
	/// </summary>
	/// <param name="Key">did aus der Übersetzungsdatenbank</param>
	/// <param name="Variablen">Array der zu ersetzenden Variablen</param>
	public delegate string TranslateParamDelegate(string Key, params object[] Variablen);

	/// <summary>
	/// Delegat für Übersetzungsauftruf mit Variablen, Platzhalter: %VARIABLENNAME%
	/// <exception cref="System.Collections.Generic.KeyNotFoundException">Wenn Variable nicht gefunden</exception>
	/// </summary>
	/// <param name="Key">did aus der Übersetzungsdatenbank</param>
	public delegate string TranslateVarDelegate(string Key);
}
