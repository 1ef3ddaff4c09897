using DatabaseLibrary;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
	/// <summary>
	/// Der Rest des Ansprechpartners steht in 037_WaWi/src/GeschäftspartnerModul/Ansprechpartner.cs; hier nur
	/// der Firmenname, die E-Mail-Adresse, wie Fenvito.Personen.IPerson sie nennt (dieselbe wie <see cref="Ansprechpartner.EMail"/>),
	/// die Beistellungs-Zuständigkeit (ansprechpartner.bBeistellung) und die Kürzel seiner Sprache.
	/// </summary>
	public partial class Ansprechpartner
	{
		private bool beistellung;

		string Fenvito.Personen.IPerson.Email => this.EMail;

		/// <summary>Ob der Ansprechpartner für Beistellungen zuständig ist.</summary>
		public bool Beistellung
		{
			get { return beistellung; }
			set { beistellung = value; }
		}

		/// <summary>Der Firmenname des Ansprechpartners aus FirmBez1 und FirmBez2, wie beim Geschäftspartner.</summary>
		public string Firmenname
		{
			get { return (FirmBez1 + " " + FirmBez2).Trim(); }
		}

		/// <summary>ISO-639-2/B-Code der Sprache (sprache.ISO639_2B); "" ohne Sprache.</summary>
		public string Sprachkürzeliso
		{
			get { return SprachSpalte("ISO639_2B"); }
		}

		/// <summary>Die Kulturnamen der Sprache, mit Komma getrennt (sprache.csvDefaultCultureNames); "" ohne Sprache.</summary>
		public string Sprachkürzelcsv
		{
			get { return SprachSpalte("csvDefaultCultureNames"); }
		}

		private string SprachSpalte(string spalte)
		{
			if (SprachID <= 0)
				return "";
			object wert = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(
				"SELECT " + spalte + " FROM sprache WHERE glSprachID=@id", new Parameter("id", SprachID));
			return wert == null || wert is System.DBNull ? "" : wert.ToString().Trim();
		}
	}
}
