using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
	/// <summary>
	/// Art der Adresse eines Posteintrags (Spalte eAdresstyp); die IDs liegen um eins unter denen des TeilnehmerTyps.
	/// </summary>
	public class PostAdresstyp : EnumWrapper
	{
		public static readonly PostAdresstyp KundeInteressent = new PostAdresstyp(0, Sprachtools.Translate("Kunde/Interessent"));
		public static readonly PostAdresstyp LieferantHersteller = new PostAdresstyp(1, Sprachtools.Translate("Lieferant/Hersteller"));
		public static readonly PostAdresstyp Personal = new PostAdresstyp(2, Sprachtools.Translate("Personal/Bewerber"));
		public static readonly PostAdresstyp Leiharbeiter = new PostAdresstyp(3, Sprachtools.Translate("Leiharbeiter"));
		public static readonly PostAdresstyp Sonstige = new PostAdresstyp(4, Sprachtools.Translate("Sonstige"));
		public static readonly PostAdresstyp Ansprechpartner = new PostAdresstyp(5, Sprachtools.Translate("Ansprechpartner"));

		private PostAdresstyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static PostAdresstyp[] GetValues()
		{
			return (PostAdresstyp[])GetValues(typeof(PostAdresstyp));
		}

		public static PostAdresstyp GetByID(int id)
		{
			return (PostAdresstyp)GetByID(typeof(PostAdresstyp), id);
		}
	}
}
