using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Änderungsverfolgung;

namespace WindowsControlLibrary.AnschriftControls
{
	/// <summary>
	/// Eine Postanschrift: eine Zeile der Tabelle anschrift (Straße, Postfach, PLZ, Ort, Bundesland, Land).
	/// Eine neue Anschrift bekommt ihre ID beim ersten <see cref="Save"/>.
	/// </summary>
	public class Anschrift : IDatabaseRow
	{
		private readonly User user;
		private int anschriftID;
		private string straße = "";
		private string postfach = "";
		private string plz = "";
		private string ort = "";
		private string bundesland = "";
		private int bundID;
		private int landID;
		private bool modified;
		private readonly History history;

		/// <summary>Eine neue, noch nicht gespeicherte Anschrift.</summary>
		public Anschrift() : this(User.Current) {}

		/// <summary>Eine neue, noch nicht gespeicherte Anschrift.</summary>
		public Anschrift(User user)
		{
			this.user = user;
		}

		/// <summary>Eine neue, noch nicht gespeicherte Anschrift; <paramref name="sperren"/> ist ohne Bedeutung,
		/// da eine neue Anschrift von niemand anderem bearbeitet werden kann.</summary>
		public Anschrift(bool sperren) : this(User.Current) {}

		/// <summary>Liest die Anschrift <paramref name="anschriftID"/>.</summary>
		public Anschrift(int anschriftID) : this(User.Current, anschriftID) {}

		/// <summary>Liest die Anschrift <paramref name="anschriftID"/> (ohne gültige ID: eine neue, leere, wie sie ein
		/// neuer Beleg hat, bis er sie speichert); Änderungen ihrer Felder werden in <paramref name="history"/> (der
		/// Geschichte ihres Besitzers, z.B. des Belegs) vermerkt.</summary>
		public Anschrift(int anschriftID, History history) : this(User.Current)
		{
			if (anschriftID > 0)
				Laden(anschriftID);
			this.history = history;
		}

		/// <summary>Liest die Anschrift <paramref name="anschriftID"/>; ohne gültige ID (0: keine Anschrift) eine neue, leere.</summary>
		public Anschrift(User user, int anschriftID)
		{
			this.user = user;
			if (anschriftID > 0)
				Laden(anschriftID);
		}

		private void Laden(int anschriftID)
		{
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM anschrift WHERE AnschriftID=@id",
				new Parameter("id", anschriftID))) {
				if (!dr.Read())
					throw new ApplicationException("Die Anschrift " + anschriftID + " existiert nicht.");
				this.anschriftID = anschriftID;
				straße = dr.GetNullsafeString("aStrasse");
				postfach = dr.GetNullsafeString("aPostfach");
				plz = dr.GetNullsafeString("aPLZ");
				ort = dr.GetNullsafeString("aOrt");
				bundesland = dr.GetNullsafeString("aBundesland");
				bundID = dr.GetNullsafeInt("BundeslandID");
				landID = dr.GetNullsafeInt("LandID");
			}
		}

		/// <summary>Eine neue, noch nicht gespeicherte Anschrift mit den Feldern der anderen.</summary>
		public Anschrift(Anschrift andere) : this(User.Current)
		{
			Übernehmen(andere);
		}

		public int AnschriftID { get { return anschriftID; } }

		public int ID { get { return anschriftID; } }

		public bool IsNew { get { return anschriftID <= 0; } }

		public bool Modified { get { return modified; } }

		public string Straße
		{
			get { return straße; }
			set { Setze(ref straße, value ?? ""); }
		}

		public string Postfach
		{
			get { return postfach; }
			set { Setze(ref postfach, value ?? ""); }
		}

		public string Plz
		{
			get { return plz; }
			set { Setze(ref plz, value ?? ""); }
		}

		public string Ort
		{
			get { return ort; }
			set { Setze(ref ort, value ?? ""); }
		}

		/// <summary>Der Name des Bundeslands, wie er in der Anschrift steht.</summary>
		public string Bundesland
		{
			get { return bundesland; }
			set { Setze(ref bundesland, value ?? ""); }
		}

		/// <summary>Das Bundesland (Tabelle bundesland); 0 für keins. Setzt auch den Namen.</summary>
		public int BundID
		{
			get { return bundID; }
			set
			{
				if (bundID == value)
					return;
				bundID = value;
				modified = true;
				if (value > 0) {
					object name = user.Datenbankverbindung.getScalar("SELECT aBundname FROM bundesland WHERE BundID=@id", new Parameter("id", value));
					bundesland = name == null || name is DBNull ? "" : name.ToString();
				}
			}
		}

		/// <summary>Das Land (Tabelle land); 0 für keins.</summary>
		public int LandID
		{
			get { return landID; }
			set
			{
				if (landID == value)
					return;
				landID = value;
				modified = true;
			}
		}

		/// <summary>Der Name des Landes; beim Setzen wird das Land mit diesem Namen gesucht (0, wenn es keines gibt).</summary>
		public string Landname
		{
			get { return LandSpalte("aLandname"); }
			set
			{
				if (string.IsNullOrEmpty(value)) {
					LandID = 0;
					return;
				}
				object id = user.Datenbankverbindung.getScalar("SELECT LandID FROM land WHERE aLandname=@name OR aLandnameENG=@name OR aKrzZeichen=@name",
					new Parameter("name", value));
				LandID = id == null || id is DBNull ? 0 : Convert.ToInt32(id);
			}
		}

		/// <summary>Der Name des Landes, wie <see cref="Landname"/>.</summary>
		public string Land
		{
			get { return Landname; }
			set { Landname = value; }
		}

		/// <summary>Das Kurzzeichen des Landes ("D", "A", "CH").</summary>
		public string Ländercode
		{
			get { return LandSpalte("aKrzZeichen"); }
		}

		/// <summary>Das Intrastat-Kürzel des Landes (ISO, "DE", "AT").</summary>
		public string LändercodeIntrastat
		{
			get { return LandSpalte("aIntrastatKrzZeichen"); }
		}

		/// <summary>Der Ländercode für den Versand (DPD) und die Rechnungsdienste: das ISO-Kürzel wie <see cref="LändercodeIntrastat"/>.</summary>
		public string LändercodeDPD
		{
			get { return LändercodeIntrastat; }
		}

		/// <summary>Der spanische Name des Landes.</summary>
		public string LandnameSpanisch
		{
			get { return LandSpalte("aLandnameSPA"); }
		}

		/// <summary>Die Sprache des Landes nach ISO 639-1 ("es"): die ersten zwei Buchstaben der ersten Kultur in land.csvLangTags.</summary>
		public string SprachCodeISO639_1
		{
			get
			{
				string kultur = LandSpalte("csvLangTags").Split(',', ';')[0].Trim();
				return kultur.Length >= 2 ? kultur.Substring(0, 2).ToLower() : kultur.ToLower();
			}
		}

		/// <summary>Der Code des Bundeslandes (Departamento) für die elektronische Rechnung in Kolumbien.</summary>
		public string BundeslandCodeKolumbien
		{
			get
			{
				if (bundID <= 0)
					return "";
				object wert = user.Datenbankverbindung.getScalar("SELECT aERechnungKolumbienCode FROM bundesland WHERE BundID=@id", new Parameter("id", bundID));
				return wert == null || wert is DBNull ? "" : wert.ToString();
			}
		}

		/// <summary>Die Postleitzahl fünfstellig: kürzere vorn mit Nullen aufgefüllt, längere auf die ersten fünf Stellen gekürzt.</summary>
		public string PLZ5Stellig
		{
			get
			{
				string p = plz.Trim();
				return p.Length >= 5 ? p.Substring(0, 5) : p.PadLeft(5, '0');
			}
		}

		private string LandSpalte(string spalte)
		{
			if (landID <= 0)
				return "";
			object wert = user.Datenbankverbindung.getScalar("SELECT " + spalte + " FROM land WHERE LandID=@id", new Parameter("id", landID));
			return wert == null || wert is DBNull ? "" : wert.ToString();
		}

		private void Setze(ref string feld, string wert)
		{
			if (feld == wert)
				return;
			if (history != null)
				history.OnUpdateValue("Anschrift", feld, wert);
			feld = wert;
			modified = true;
		}

		/// <summary>Übernimmt alle Felder der anderen Anschrift (nicht deren ID).</summary>
		public void Übernehmen(Anschrift andere)
		{
			if (andere == null)
				return;
			Straße = andere.straße;
			Postfach = andere.postfach;
			Plz = andere.plz;
			Ort = andere.ort;
			bundesland = andere.bundesland;
			bundID = andere.bundID;
			LandID = andere.landID;
			modified = true;
		}

		/// <summary>Ob die andere Anschrift in allen Feldern gleich ist.</summary>
		public bool IstGleich(Anschrift andere)
		{
			return andere != null && straße == andere.straße && postfach == andere.postfach && plz == andere.plz
				&& ort == andere.ort && bundesland == andere.bundesland && bundID == andere.bundID && landID == andere.landID;
		}

		/// <summary>Eine neue, noch nicht gespeicherte Anschrift mit denselben Feldern.</summary>
		public Anschrift Clone()
		{
			Anschrift kopie = new Anschrift(user);
			kopie.Übernehmen(this);
			return kopie;
		}

		/// <summary>Schreibt die Anschrift; eine neue bekommt dabei ihre ID.</summary>
		public void Save()
		{
			DB_Connection db = user.Datenbankverbindung;
			Parameter[] werte = {
				new Parameter("aStrasse", straße), new Parameter("aPostfach", postfach), new Parameter("aPLZ", plz),
				new Parameter("aOrt", ort), new Parameter("aBundesland", bundesland), new Parameter("BundeslandID", bundID),
				new Parameter("LandID", landID)
			};
			if (IsNew)
				anschriftID = db.InsertValues_ID("anschrift", werte);
			else {
				List<Parameter> p = new List<Parameter>(werte);
				p.Add(new Parameter("id", anschriftID));
				db.nonquery("UPDATE anschrift SET aStrasse=@aStrasse, aPostfach=@aPostfach, aPLZ=@aPLZ, aOrt=@aOrt, aBundesland=@aBundesland, " +
					"BundeslandID=@BundeslandID, LandID=@LandID WHERE AnschriftID=@id", p.ToArray());
			}
			modified = false;
		}

		/// <summary>Löscht die Anschrift.</summary>
		public void Delete()
		{
			if (!IsNew)
				AnschriftLöschen(anschriftID);
			anschriftID = 0;
		}

		/// <summary>Löscht die Anschrift mit der ID.</summary>
		public static void AnschriftLöschen(int anschriftID)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM anschrift WHERE AnschriftID=@id", new Parameter("id", anschriftID));
		}

		/// <summary>
		/// Die Anschrift als Adressblock: die Firmenzeilen und der Ansprechpartner (leere weggelassen), Straße oder
		/// Postfach, PLZ und Ort, und bei einem anderen Land als dem des Mandanten das Land; Zeilen mit "\r\n" getrennt.
		/// </summary>
		public string Formatierte_Komplettanschrift(string firma1, string firma2, string firma3, string ansprechpartner)
		{
			List<string> zeilen = new List<string>();
			foreach (string z in new string[] { firma1, firma2, firma3, ansprechpartner })
				if (!string.IsNullOrEmpty(z) && z.Trim().Length > 0)
					zeilen.Add(z.Trim());
			if (straße.Trim().Length > 0)
				zeilen.Add(straße.Trim());
			else if (postfach.Trim().Length > 0)
				zeilen.Add("Postfach " + postfach.Trim());
			string plzOrt = (plz.Trim() + " " + ort.Trim()).Trim();
			if (plzOrt.Length > 0)
				zeilen.Add(plzOrt);
			if (landID > 0 && !IstMandantenland())
				zeilen.Add(Landname.ToUpperInvariant());
			return string.Join("\r\n", zeilen.ToArray());
		}

		private bool IstMandantenland()
		{
			object land = user.Datenbankverbindung.getScalar(
				"SELECT a.LandID FROM mandant m JOIN anschrift a ON a.AnschriftID=m.AnschriftID LIMIT 1");
			return land != null && !(land is DBNull) && Convert.ToInt32(land) == landID;
		}

		public override string ToString()
		{
			return (straße + ", " + (plz + " " + ort).Trim()).Trim(' ', ',');
		}
	}
}
