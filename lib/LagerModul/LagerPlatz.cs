using System;
using System.Collections;
using System.Text;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace LagerModul
{
	/// <summary>
	/// Ein Lagerplatz innerhalb eines Lagerbereichs (Tabelle lagerplatz). Die Werte stehen in der
	/// Zeile der Lagerplatztabelle des Bereichs (LagerBereich.TableLagerplätze); LagerBereich.Save
	/// schreibt sie mit dieser Tabelle zurück, LagerBereich.Delete löscht sie mit ihr.
	/// </summary>
	public class LagerPlatz : IDatabaseRow
	{
		private readonly LagerBereich bereich;
		private readonly ZephirDataRow row;
		private int id;
		private bool isNew;
		private Artikel artikel;
		private bool artikelGeladen;

		#region Konstruktoren
		/// <summary>
		/// Legt einen neuen Lagerplatz im Bereich an (mit der nächsten freien Nummer des Bereichs)
		/// und registriert ihn beim LagerManager.
		/// </summary>
		public LagerPlatz(LagerBereich Bereich, bool IsDefault)
		{
			bereich = Bereich;
			DB_Connection dbConn = bereich.Lager.dbConn;

			int nummer = 0;
			if (!IsDefault)
			{
				foreach (LagerPlatz lp in bereich.Lagerplätze)
					nummer = Math.Max(nummer, lp.Nummer);
				nummer++;
			}

			id = dbConn.InsertValues_ID("lagerplatz",
				new Parameter("LagerbereichID", bereich.ID),
				new Parameter("LagerortID", bereich.Lager.LagerID),
				new Parameter("Nummer", nummer),
				new Parameter("bDefault", IsDefault),
				new Parameter("aBez", IsDefault ? "" : Sprachtools.Translate("Neuer Lagerplatz")));

			// Die Zeile steht schon in der Datenbank: sie kommt als unveränderte Zeile in die Tabelle
			// des Bereichs, damit deren Update sie nicht ein zweites Mal einfügt.
			row = bereich.TableLagerplätze.AddDataRow();
			row["LagerplatzID"] = id;
			row["LagerbereichID"] = bereich.ID;
			row["LagerortID"] = bereich.Lager.LagerID;
			row["Nummer"] = nummer;
			row["bDefault"] = IsDefault;
			row["aBez"] = IsDefault ? "" : Sprachtools.Translate("Neuer Lagerplatz");
			row["kapazitaet"] = 0;
			row.SetRowUnmodified();

			isNew = true;
			Registrieren();
		}

		/// <summary>
		/// Lagerplatz aus einer Zeile der Lagerplatztabelle des Bereichs.
		/// </summary>
		public LagerPlatz(LagerBereich Bereich, ZephirDataRow Row)
		{
			bereich = Bereich;
			row = Row;
			id = row.GetInt32("LagerplatzID");
			Registrieren();
		}

		/// <summary>
		/// Nimmt den Platz in die Liste seines Bereichs auf (einmal je ID) und meldet ihn beim
		/// LagerManager an.
		/// </summary>
		private void Registrieren()
		{
			IList plätze = bereich.Lagerplätze;
			if (!plätze.Contains(this))
				plätze.Add(this);
			LagerManager.AddLagerPlatz(this);
		}
		#endregion

		#region Properties
		public int ID
		{
			get { return id; }
		}

		public LagerBereich LagerBereich
		{
			get { return bereich; }
		}

		public Lager Lager
		{
			get { return bereich.Lager; }
		}

		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		public bool IsDefault
		{
			get { return row.GetBoolean("bDefault"); }
		}

		public int Nummer
		{
			get { return row.GetNullsafeInt("Nummer"); }
			set { row["Nummer"] = value; }
		}

		/// <summary>
		/// Bezeichnung des Platzes; der Standardplatz eines Bereichs hat keine. Ohne Text wird die
		/// Nummer gezeigt.
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				if (IsDefault)
					return "";
				string bez = row.IsDBNull("aBez") ? "" : Convert.ToString(row["aBez"]);
				return bez.Trim().Length > 0 ? bez : Nummer.ToString();
			}
			set { row["aBez"] = IsDefault ? "" : (value ?? ""); }
		}

		/// <summary>
		/// Lager • Bereich • Platz; der Standardplatz trägt den Namen seines Bereichs.
		/// </summary>
		public string FullName
		{
			get
			{
				if (IsDefault)
					return bereich.FullName;
				return bereich.FullName + Lager.Separator + Bezeichnung;
			}
		}

		/// <summary>
		/// Lagernummer.Bereichsnummer.Platznummer (der Standardplatz ohne eigene Nummer).
		/// </summary>
		public string FullNumber
		{
			get
			{
				StringBuilder str = new StringBuilder();
				str.Append(Lager.Nummer).Append('.').Append(bereich.Nummer);
				if (!IsDefault)
					str.Append('.').Append(Nummer);
				return str.ToString();
			}
		}

		public int Kapazität
		{
			get { return row.GetNullsafeInt("kapazitaet"); }
			set { row["kapazitaet"] = value; }
		}

		public WertEinheit Höhe
		{
			get { return WE.GetWertEinheit(row, "fpHoehe"); }
			set { SetWertEinheit("fpHoehe", value); }
		}

		public WertEinheit Länge
		{
			get { return WE.GetWertEinheit(row, "fpLaenge"); }
			set { SetWertEinheit("fpLaenge", value); }
		}

		public WertEinheit Breite
		{
			get { return WE.GetWertEinheit(row, "fpBreite"); }
			set { SetWertEinheit("fpBreite", value); }
		}

		public WertEinheit Tragfähigkeit
		{
			get { return WE.GetWertEinheit(row, "fpTragkraft"); }
			set { SetWertEinheit("fpTragkraft", value); }
		}

		private void SetWertEinheit(string Spalte, WertEinheit Wert)
		{
			row[Spalte] = Wert == null ? 0m : Wert.Wert;
			row[Spalte + "WE"] = (Wert == null || Wert.AktEinheit == null) ? (object)DBNull.Value : Wert.AktEinheit.ID;
		}

		/// <summary>
		/// Artikel(variante), für den der Platz reserviert ist (VariantenID); null: jeder Artikel.
		/// </summary>
		public Artikel Artikel
		{
			get
			{
				if (!artikelGeladen)
				{
					artikelGeladen = true;
					int variantenID = row.GetNullsafeInt("VariantenID");
					artikel = variantenID == 0 ? null : Artikel.Load(variantenID);
				}
				return artikel;
			}
			set
			{
				artikel = value;
				artikelGeladen = true;
				row["VariantenID"] = value == null ? (object)DBNull.Value : value.VariantenID;
			}
		}

		public bool IsHilfslager
		{
			get { return bereich.LagerTyp != LagerTyp.Normal; }
		}

		public bool IsKundenbeistellung
		{
			get { return bereich.LagerTyp == LagerTyp.Kundenbeistelllager; }
		}

		public bool IsLieferantenbeistellung
		{
			get { return bereich.LagerTyp == LagerTyp.Lieferantenbeistelllager; }
		}

		public bool IsReparaturlager
		{
			get { return bereich.LagerTyp == LagerTyp.Reparaturlager; }
		}

		public bool IsZwischenlager
		{
			get { return bereich.LagerTyp == LagerTyp.Wareneingangslager || bereich.LagerTyp == LagerTyp.Warenausgangslager; }
		}

		public bool IstVirtuell
		{
			get { return bereich.IstVirtuell; }
		}

		/// <summary>
		/// Der Lagerort des Platzes ist gesperrt (lagerort.bLagersperre).
		/// </summary>
		public bool LagerSperre
		{
			get
			{
				DB_Connection dbConn = User.Current.Datenbankverbindung;
				object o = dbConn.getScalar("SELECT lo.bLagersperre FROM lagerort lo JOIN lagerplatz lp ON lp.LagerOrtID=lo.LagerOrtID WHERE lp.LagerplatzID=" + id);
				return o != null && o != DBNull.Value && Convert.ToInt32(o) == 1;
			}
		}

		/// <summary>
		/// Der Lagerbereich des Platzes ist gesperrt (lagerbereich.bBereichsperre).
		/// </summary>
		public bool LagerBereichSperre
		{
			get
			{
				DB_Connection dbConn = User.Current.Datenbankverbindung;
				object o = dbConn.getScalar("SELECT lb.bBereichsperre FROM lagerbereich lb JOIN lagerplatz lp ON lp.LagerbereichID=lb.LagerBereichID WHERE lp.LagerplatzID=" + id);
				return o != null && o != DBNull.Value && Convert.ToInt32(o) == 1;
			}
		}

		/// <summary>
		/// Bestand der Variante auf diesem Platz (lagervariante.fpBestand); ohne Zeile 0.
		/// </summary>
		public decimal BestandFürVariante(int VariantenID)
		{
			object o = User.Current.Datenbankverbindung.getScalar("SELECT fpBestand FROM lagervariante WHERE LagerplatzID=" + id + " AND VariantenID=" + VariantenID);
			return (o == null || o == DBNull.Value) ? 0m : Convert.ToDecimal(o);
		}

		/// <summary>
		/// Bestand des zugeordneten Artikels auf diesem Platz; ohne Artikel 0.
		/// </summary>
		public decimal Bestand
		{
			get { return Artikel == null ? 0m : BestandFürVariante(Artikel.ID); }
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Bestand aller Varianten auf diesem Platz, dazu Bestelltes, Verfügtes und in Produktion.
		/// </summary>
		public decimal GetBestand(out decimal Bestellt, out decimal Verfügt, out decimal InProduktion)
		{
			IList li = User.Current.Datenbankverbindung.getSingleRow_Raw("SELECT IFNULL(SUM(fpBestand),0),IFNULL(SUM(fpVerfuegt),0),IFNULL(SUM(fpBestellt),0),IFNULL(SUM(fpInProduktion),0) FROM lagervariante WHERE LagerplatzID=" + id);
			if (li != null && li.Count > 3)
			{
				Verfügt = DbTools.ToDecimal(li[1]);
				Bestellt = DbTools.ToDecimal(li[2]);
				InProduktion = DbTools.ToDecimal(li[3]);
				return DbTools.ToDecimal(li[0]);
			}
			Verfügt = 0m;
			Bestellt = 0m;
			InProduktion = 0m;
			return 0m;
		}

		/// <summary>
		/// true, wenn ein anderer Platz desselben Bereichs die Nummer schon trägt.
		/// </summary>
		public bool CheckNummer(int Nummer)
		{
			foreach (LagerPlatz lp in bereich.Lagerplätze)
			{
				if (lp.ID != id && lp.Nummer == Nummer)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Übernimmt die Werte in die Zeile; geschrieben wird sie mit der Lagerplatztabelle des
		/// Bereichs (LagerBereich.Save).
		/// </summary>
		public void Save()
		{
			row["LagerbereichID"] = bereich.ID;
			row["LagerortID"] = bereich.Lager.LagerID;
			isNew = false;
		}

		/// <summary>
		/// Markiert die Zeile als gelöscht und nimmt den Platz aus seinem Bereich; gelöscht wird sie
		/// mit der Lagerplatztabelle des Bereichs.
		/// </summary>
		public void Delete()
		{
			row.Delete();
			bereich.Lagerplätze.Remove(this);
		}

		public override string ToString()
		{
			return FullName;
		}

		public override bool Equals(object obj)
		{
			LagerPlatz lp = obj as LagerPlatz;
			return (object)lp != null && lp.id == id;
		}

		public override int GetHashCode()
		{
			return id;
		}

		/// <summary>
		/// Zwei Plätze sind gleich, wenn ihre IDs gleich sind.
		/// </summary>
		public static bool operator ==(LagerPlatz A, LagerPlatz B)
		{
			if ((object)A == null)
				return (object)B == null;
			return (object)B != null && A.id == B.id;
		}

		public static bool operator !=(LagerPlatz A, LagerPlatz B)
		{
			return !(A == B);
		}
		#endregion
	}
}
