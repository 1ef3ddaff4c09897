using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// DataRowLocker für Belege: die Sperre gehört zu einem Bearbeitungsvorgang (Token), so dass
	/// ein Hauptbeleg und seine Folgebelege gemeinsam gesperrt und freigegeben werden.
	/// </summary>
	public class DataRowLocker2 : DataRowLocker
	{
		public DataRowLocker2(User user, string tabelle, string idSpalte, int id)
			: base(user, tabelle, idSpalte, id)
		{
		}

		public DataRowLocker2(User user, string tabelle, string idSpalte, int id, Token token)
			: base(user, tabelle, idSpalte, id)
		{
			SetToken(token);
		}

		public DataRowLocker2(User user, string tabelle, string idSpalte, int id, ulong versionHash)
			: base(user, tabelle, idSpalte, id, versionHash)
		{
		}

		/// <summary>
		/// Sperrt den Beleg; ohne eigenen Token bekommt die Sperre einen neuen.
		/// </summary>
		public override bool QueryEditmode()
		{
			bool geändert = base.QueryEditmode();
			if (Token == null)
				SetToken(new Token());
			return geändert;
		}

		/// <summary>
		/// Gibt die Sperre frei, wenn sie zu "token" gehört; mit "nurHauptbelegeEntsperren" bleibt
		/// die Sperre eines Folgebelegs, der unter einem anderen Token gesperrt wurde, bestehen.
		/// </summary>
		public bool LeaveEditmode(Token token, bool nurHauptbelegeEntsperren)
		{
			if (nurHauptbelegeEntsperren && Token != null && token != null && !Token.Equals(token))
				return false;
			return base.LeaveEditmode(token);
		}
	}
}
