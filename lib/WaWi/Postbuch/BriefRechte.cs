using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
	/// <summary>
	/// Zugriffsrecht eines Briefdokuments (Spalte eRecht, Vorgabe 0). Briefe mit eRecht ab 2 sieht nur
	/// ihr Bearbeiter (Briefsuche: "eRecht &lt; 2 OR u.UserID=...").
	/// </summary>
	public class BriefRechte : EnumWrapper
	{
		public static readonly BriefRechte PublicReadWrite = new BriefRechte(0, Sprachtools.Translate("Öffentlich (lesen und schreiben)"));
		public static readonly BriefRechte PublicRead = new BriefRechte(1, Sprachtools.Translate("Öffentlich (nur lesen)"));
		public static readonly BriefRechte Private = new BriefRechte(2, Sprachtools.Translate("Privat"));

		private BriefRechte(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static BriefRechte GetByID(int id)
		{
			return (BriefRechte)GetByID(typeof(BriefRechte), id);
		}
	}
}
