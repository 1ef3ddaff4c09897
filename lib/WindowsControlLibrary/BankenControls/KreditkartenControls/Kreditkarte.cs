using System;
using DatabaseLibrary;

namespace WindowsControlLibrary.BankenControls.KreditkartenControls
{
	/// <summary>Eine Kreditkarte: eine Zeile der Tabelle kreditkarte, die zu einer <see cref="Kreditkarten"/>-Liste gehört.</summary>
	public class Kreditkarte
	{
		private readonly Kreditkarten liste;
		private int kreditkarteID;
		private string kartenart = "";
		private string kartennummer = "";
		private string inhaber = "";
		private DateTime gültigBis = DateTime.MinValue;
		private bool standard;

		/// <summary>Eine neue Karte in der Liste; gespeichert wird sie mit der Liste.</summary>
		public Kreditkarte(Kreditkarten liste)
		{
			this.liste = liste;
			standard = liste.Count == 0;
			liste.Hinzufügen(this);
		}

		internal Kreditkarte(Kreditkarten liste, IDataReaderEx dr)
		{
			this.liste = liste;
			kreditkarteID = dr.GetInt32("KreditkarteID");
			kartenart = dr.GetNullsafeString("aKartenart");
			kartennummer = dr.GetNullsafeString("aKartennummer");
			inhaber = dr.GetNullsafeString("aInhaber");
			gültigBis = dr.IsDBNull("dateGueltigBis") ? DateTime.MinValue : dr.GetDateTime("dateGueltigBis");
			standard = dr.GetBoolean("bStandard");
		}

		public int ID { get { return kreditkarteID; } }

		public Kreditkarten Kreditkarten { get { return liste; } }

		/// <summary>Die Art der Karte (Visa, Mastercard, ...).</summary>
		public string Kartenart { get { return kartenart; } set { kartenart = value ?? ""; } }

		public string Kartennummer { get { return kartennummer; } set { kartennummer = (value ?? "").Replace(" ", ""); } }

		public string Inhaber { get { return inhaber; } set { inhaber = value ?? ""; } }

		/// <summary>Das Ende der Gültigkeit; DateTime.MinValue, wenn es nicht angegeben ist.</summary>
		public DateTime GültigBis { get { return gültigBis; } set { gültigBis = value; } }

		/// <summary>Ob die Karte (ab heute) abgelaufen ist; ohne Gültigkeitsende nie.</summary>
		public bool Abgelaufen
		{
			get { return gültigBis != DateTime.MinValue && gültigBis.Date < DateTime.Today; }
		}

		/// <summary>Ob dies die Standardkarte der Liste ist; setzen nimmt die Markierung den anderen.</summary>
		public bool Standard
		{
			get { return standard; }
			set
			{
				if (value)
					foreach (Kreditkarte k in liste)
						k.standard = false;
				standard = value;
			}
		}

		/// <summary>Die Kartennummer bis auf die letzten vier Stellen verdeckt, zur Anzeige.</summary>
		public string KartennummerVerdeckt
		{
			get
			{
				if (kartennummer.Length <= 4)
					return kartennummer;
				return new string('*', kartennummer.Length - 4) + kartennummer.Substring(kartennummer.Length - 4);
			}
		}

		/// <summary>Nimmt die Karte aus der Liste; gelöscht wird sie beim Speichern der Liste.</summary>
		public void Delete()
		{
			liste.Entfernen(this);
		}

		internal void Speichern(DB_Connection db, int kreditkartenID)
		{
			Parameter[] werte = {
				new Parameter("KreditkartenID", kreditkartenID), new Parameter("aKartenart", kartenart),
				new Parameter("aKartennummer", kartennummer), new Parameter("aInhaber", inhaber),
				new Parameter("dateGueltigBis", gültigBis == DateTime.MinValue ? DBNull.Value : gültigBis),
				new Parameter("bStandard", standard)
			};
			if (kreditkarteID <= 0)
				kreditkarteID = db.InsertValues_ID("kreditkarte", werte);
			else
				db.nonquery("UPDATE kreditkarte SET KreditkartenID=@KreditkartenID, aKartenart=@aKartenart, aKartennummer=@aKartennummer, " +
					"aInhaber=@aInhaber, dateGueltigBis=@dateGueltigBis, bStandard=@bStandard WHERE KreditkarteID=" + kreditkarteID, werte);
		}

		public override string ToString()
		{
			string text = (kartenart.Length > 0 ? kartenart + " " : "") + KartennummerVerdeckt;
			if (gültigBis != DateTime.MinValue)
				text += " (" + gültigBis.ToString("MM/yy") + ")";
			return text;
		}
	}
}
