using WindowsControlLibrary.BaseControls;
using System;

using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using WaWi.Stückliste;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Enumerations;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;

namespace PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung
{
	/// <summary>
	/// Materialposition
	/// </summary>
	public class MaterialPosition : MatZuordnungBase
	{
		#region Eigenschaften + private members

		private Artikel artikel = null;

		/// <summary>
		/// Flag: Artikel von AG vorgegeben
		/// </summary>
		public bool VonAG
		{
			get
			{
				return zdr.GetBoolean("vonAG");
			}
			set
			{
				zdr["vonAG"] = value;
			}
		}

		/// <summary>
		/// die Nummer der Materialposition (schliesst auch Direktartikel mit ein)
		/// </summary>
		public override string Nummer
		{
			get { return Artikel.Artikelnummer; }
		}
		/// <summary>
		/// die Nummer der Materialposition, die gedruckt werden soll (Direktartikel werden mit "*" angezeigt)
		/// </summary>
		public string PrintNummer
		{
			get
			{
				if (!this.IsDirektArtikel)
				{
					return this.Nummer;
				}
				return "*";
			}
		}

		/// <summary>
		/// die Bezeichnung der Materialposition (schliesst auch Direktartikel mit ein)
		/// </summary>
		public override string Bezeichnung
		{
			get { return Artikel.Bezeichnung; }
		}

		/// <summary>
		/// die Bezeichnung der Materialposition, die gedruckt werden soll (Direktartikelbezeichnung bevorzugt!)
		/// </summary>
		public string PrintBezeichnung
		{
			get
			{
				// The direct-article name wins whenever it is non-empty, even if IsDirektArtikel
				// is false.
				if (this.DirektArtikelBezeichnung.Length > 0)
				{
					return this.DirektArtikelBezeichnung;
				}
				return this.Bezeichnung;
			}
		}
	
		/// <summary>
		/// die ArtikelID
		/// </summary>
		public override int VariantenID
		{
			get { return zdr.GetInt32("VariantenID"); }
			set
			{
				zdr["VariantenID"] = value;
				// Clearing the cache forces the Artikel getter to reload the article for the new
				// ID on next access.
				artikel = null;	//mussten die Eigenschaften neu geladen werden
			}
		}
		/// <summary>
		/// der Vorlauf für die Bestellung
		/// </summary>
		public WertEinheit OffsetBestellung
		{
			get
			{
				if (this.Artikel != null)
				{
					return this.Artikel.VorlaufBestellung;
				}
				// Fallback of zero in the standard time unit, so callers always get a value even
				// without an article.
				return new WertEinheit(0.0M, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Zeit));
			}
		}
		/// <summary>
		/// Zugehöriger Artikel
		/// </summary>
		public override Artikel Artikel
		{
			get
			{
				if (this.artikel != null)
				{
					return this.artikel;
				}
				if (this.VariantenID != 0)
				{
					// The loaded article is cached in the field, so later reads skip the database
					// until VariantenID is set again.
					return this.artikel = Artikel.Load(this.VariantenID);
				}
				// VariantenID 0 falls back to article ID 1 (also the ID InitArtikel treats as
				// direct article), so Nummer and Bezeichnung never see a null article.
				return this.artikel = Artikel.Load(1);	//Standardartikel
			}
		}
		/// <summary>
		/// Faktor: Material = reiner Materialfaktor * Technologiefaktor (Bereich!)
		/// </summary>
		public decimal MaterialFaktor
		{
			get { return (decimal)zdr["fpMaterialFaktor"]; }
			set
			{	if (value >= 0)
				{ zdr["fpMaterialFaktor"] = value; }
				else
				{ throw new ArgumentException(Sprachtools.Translate("Negative Werte beim MaterialFaktor sind nicht zulässig.")); }

			}
		}

		/// <summary>
		/// Flag: Position ist DirektArtikel einer Materialgruppe
		/// </summary>
		public override bool IsDirektArtikel
		{
			get { return zdr.GetBoolean("bDirektArtikel"); }
			set { zdr["bDirektArtikel"] = (value) ? 1 : 0; }
		}
		/// <summary>
		/// Bezeichnung des DirektArtikels
		/// </summary>
		public string DirektArtikelBezeichnung
		{
			get { return zdr.GetString("aArtikelBezeichnung").Trim(); }
			set
			{	if (value != String.Empty)
				{ zdr["aArtikelBezeichnung"] = value.Trim(); }
				else
				{ throw new ArgumentException(Sprachtools.Translate("Leerstring als Direktartikelbezeichnung nicht zulässig.")); }
			}
		}

		/// <summary>
		/// LieferantID (nicht identisch mit Artkiel.BasisArtikel.LieferantID)!
		/// </summary>
		internal int LieferantID
		{
			get { return zdr.GetInt32("LieferantID"); }
			set { zdr["LieferantID"] = value; }
		}

		/// <summary>
		/// Lieferant (nicht identisch mit Artkiel.BasisArtikel.LieferantID)!
		/// </summary>
		public Lieferant Lieferant
		{
			get
			{
				int iD = zdr.GetInt32("LieferantID");
				// IDs up to 2 are read as the standard suppliers and yield null, matching
				// ValidLieferant; the raw ID stays readable via LieferantID.
				if (iD > 2)
				{ return Lieferant.GetLieferant(iD); }
				return null;
			}
			set
			{
				if (value != null)
				{ zdr["LieferantID"] = value.ID; }
				else
				{ zdr["LieferantID"] = 0; }
			}
		}
		/// <summary>
		/// Einkaufspreis (nicht identisch mit Artkiel.BasisArtikel.LieferantID)!
		/// </summary>
		public decimal EKP
		{
			get { return zdr.GetDecimal("fpEKP"); }
			set { zdr["fpEKP"] = value; }
		}

		/// <summary>
		/// Lieferzeit (nicht identisch mit Artkiel.BasisArtikel.LieferantID)!
		/// </summary>
		public WertEinheit Lieferzeit
		{
			get
			{
				decimal wert = zdr.GetDecimal("fpLieferzeit");
				int einheitID = zdr.GetInt32("fpLieferzeitWE");
				// A unit ID of 0, an unknown ID (lookup throws) or a non-time unit all fall back
				// to unit 14, so the getter never throws on stored data.
				if (einheitID == 0)	//prevent wrong entries to throw exceptions
				{ einheitID = 14; }
				else
				{
					try
					{	if (EinheitenTabelle.GetEinheitByID(einheitID).Kategorie != EinheitKategorie.Zeit)
						{ einheitID = 14; }
					}
					catch { einheitID = 14; }	//prevent old crap from crashing
				}
				return WertEinheit.GetWertEinheit(wert, einheitID);
			}
			set
			{
				if (value != null)
				{
					zdr["fpLieferzeit"] = value.Wert;
					zdr["fpLieferzeitWE"] = value.AktEinheit.ID;
				}
				else
				{
					// Null stores value 0 with unit 0; the getter later maps unit 0 back to unit
					// 14.
					zdr["fpLieferzeit"] = 0;
					zdr["fpLieferzeitWE"] = 0;
				}
			}

		}
		#endregion

		/// <summary>
		/// Konstruktor für eine leere Klasse (Zephir-konform)
		/// </summary>
		/// <param name="techPos"></param>
		/// <param name="variantenID"></param>
		public MaterialPosition(TechnologiePosition techPos, int variantenID)
			: base(null)
		{
			// The row must be added and linked to this object before any property setter runs,
			// because every setter writes into zdr.
			zdr = techPos.MaterialCollection.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;

			VariantenID = variantenID;
			TechPosID = techPos.PosID;
			ObertechnologieID = techPos.ParentTechnologieID;

			//Mengen
			int einheitID = EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge).ID;
			zdr["fpMengeFix"] = 0;
			zdr["fpMengeFixWE"] = einheitID;
			zdr["fpMengeVar"] = 0;
			zdr["fpMengeVarWE"] = einheitID;

			// Art der Position
			zdr["bEigenfertigung"] = 0;
			zdr["bLagerentnahme"] = 0;

			// 0 is the neutral value here, read as factor 1 rather than as multiplying by zero.
			zdr["fpMaterialFaktor"] = 0.0;	//kein Materialfaktor (dh *1)

			OptionalSelected = OptionalSelected.NonOptional;
			MaterialBaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;

			Bemerkung = "";

			zdr["bDirektArtikel"] = 0;
			zdr["aArtikelbezeichnung"] = "";
			
			zdr["LieferantID"] = 0;

			zdr["fpLieferzeit"] = 0; //Fehlanzeige, Standardartikel: Sonderlocken
			zdr["fpLieferzeitWE"] = EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Zeit).ID;
			zdr["fpEKP"] = 0;

			zdr["fpEntnommen"] = 0;	//im PPS unnötig, im Beistellschein soll der myReqData gleich übergeben werden
			// Reads back the variable-quantity unit set a few lines above, so the taken quantity
			// starts in the same unit.
			zdr["fpEntnommenWE"] = zdr.GetNullsafeInt("fpMengeVarWE");

			zdr["bKundenbeistellung"] = 0;

			zdr["LagerPlatzID"] = System.DBNull.Value;
		}

		/// <summary>
		/// Konstruktor für ein ausgefülltes Materialpositionsobjekt (Zephir-konform)
		/// </summary>
		/// <param name="techPos"></param>
		/// <param name="elm"></param>
		public MaterialPosition(TechnologiePosition techPos, EigenleistungMaterial elm)
			: base(null)
		{
			zdr = techPos.MaterialCollection.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;

			VariantenID = elm.VariantenID;
			TechPosID = techPos.PosID;
			ObertechnologieID = techPos.ParentTechnologieID;

			// Mengen
			zdr["fpMengeFix"] = elm.MengeFix.Wert;
			zdr["fpMengeFixWE"] = elm.MengeFix.AktEinheit.ID;
			zdr["fpMengeVar"] = elm.MengeVar.Wert;
			zdr["fpMengeVarWE"] = elm.MengeVar.AktEinheit.ID;

			// Art der Position
			zdr["bEigenfertigung"] = 0;
			zdr["bLagerentnahme"] = 0;

			zdr["fpMaterialFaktor"] = elm.MaterialFaktor;

			// Optional positions start as OptionalAndSelected (value 1); non-optional ones use
			// value 0.
			OptionalSelected = (elm.IsOptional) ? OptionalSelected.OptionalAndNonSelected : 0;
			MaterialBaugruppenBezug = elm.MaterialBaugruppenBezug;

			// Null remarks are stored as empty string; UpdateMaterialPosition passes the remark
			// through unchanged.
			Bemerkung = (elm.Bemerkung == null) ? "" : elm.Bemerkung;

			zdr["bDirektArtikel"] = (elm.IsDirektArtikel) ? 1 : 0;
			zdr["aArtikelbezeichnung"] = elm.DirektArtikelBezeichnung;

			zdr["LieferantID"] = (elm.Lieferant != null) ? elm.Lieferant.ID : 0;

			zdr["fpLieferzeit"] = elm.Lieferzeit.Wert;
			zdr["fpLieferzeitWE"] = elm.Lieferzeit.AktEinheit.ID;
			zdr["fpEKP"] = elm.EKP;

			zdr["fpEntnommen"] = 0;	//im PPS unnötig, im Beistellschein soll der myReqData gleich übergeben werden
			zdr["fpEntnommenWE"] = elm.MengeVar.AktEinheit.ID;

			zdr["bKundenbeistellung"] = (elm.IsKundenbeistellung) ? 1 : 0;
			// Storage place 0 is stored as DBNull, so the row holds no storage place reference.
			if (elm.LagerplatzID == 0)
			{ zdr["LagerPlatzID"] = System.DBNull.Value; }
			else
			{ zdr["LagerPlatzID"] = elm.LagerplatzID; }
		}


		/// <summary>
		/// Aktualisieren der MPos im Hintergrund anhand von elm (im MatTab wird damit problemlos, gleich einem neuen OK, die TechPos aktualisiert....)
		/// </summary>
		/// <param name="elm">Vorgabe</param>
		public void UpdateMaterialPosition(EigenleistungMaterial elm)
		{
			VariantenID = elm.VariantenID;
			zdr["fpMengeFix"] = elm.MengeFix.Wert;
			zdr["fpMengeFixWE"] = elm.MengeFix.AktEinheit.ID;
			zdr["fpMengeVar"] = elm.MengeVar.Wert;
			zdr["fpMengeVarWE"] = elm.MengeVar.AktEinheit.ID;

			// Art der Position
			zdr["bEigenfertigung"] = 0;
			zdr["bLagerentnahme"] = 0;

			zdr["fpMaterialFaktor"] = elm.MaterialFaktor;

			OptionalSelected = (elm.IsOptional) ? OptionalSelected.OptionalAndNonSelected : 0;
			MaterialBaugruppenBezug = elm.MaterialBaugruppenBezug;

			Bemerkung = elm.Bemerkung;

			zdr["bDirektArtikel"] = (elm.IsDirektArtikel) ? 1 : 0;
			zdr["aArtikelbezeichnung"] = elm.DirektArtikelBezeichnung;
			
			zdr["LieferantID"] = (elm.Lieferant != null) ? elm.Lieferant.ID : 0;

			zdr["fpLieferzeit"] = elm.Lieferzeit.Wert;
			zdr["fpLieferzeitWE"] = elm.Lieferzeit.AktEinheit.ID;
			zdr["fpEKP"] = elm.EKP;

			// Keeps the already taken quantity by converting it into the new variable-quantity
			// unit; if conversion fails it is reset to 0 in that unit.
			try
			{
				WertEinheit we;
				we = this.EntnommeneMenge;
				we.ConvertTo(elm.MengeVar.AktEinheit);
				this.EntnommeneMenge = we;
			}
			catch
			{
				zdr["fpEntnommen"] = 0;	//im PPS unnötig, im Beistellschein soll der myReqData gleich übergeben werden
				zdr["fpEntnommenWE"] = elm.MengeVar.AktEinheit.ID;
			}
			zdr["bKundenbeistellung"] = (elm.IsKundenbeistellung) ? 1 : 0;

			if (elm.LagerplatzID == 0)
			{ zdr["LagerPlatzID"] = System.DBNull.Value; }
			else
			{ zdr["LagerPlatzID"] = elm.LagerplatzID; }
		}

		/// <summary>
		/// Datenobjekt, das dieser Position entspricht
		/// </summary>
		public MaterialPositionDatenobjekt DatenObjekt
		{
			get
			{
				return MaterialPositionDatenobjekt.GetMatPosDatenobjekt(this);
			}
			set
			{
				if (value != null)
				{ value.SetValuesTo(this); }
			}
		}

		/// <summary>
		/// Konstruktor aus Zephir-Datenkomplex
		/// </summary>
		/// <param name="zdr"></param>
		public MaterialPosition(ZephirDataRow zdr) : base(zdr)
		{
			// Konstruktor benötigt in der derzeitigen Datenbank Informationen über den Artikel (zwingend die Einheiten)
			if (this.VariantenID == 0) { return; }	//den braucht´s bei noch nicht ordentlich initialisierten Objekten
			// The VariantenID is an int, so concatenating it into the SQL text gives a plain
			// numeric literal.
			string sql = "SELECT ba.PPSEinheitID FROM varianten v JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID "
				+ "WHERE v.VariantenID=" + VariantenID;

			if (MengeFix == null)
			{
				using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				{
					if (dr.Read())	//Einheit uninitialisiert
					{ MengeFix = new WertEinheit(EinheitenTabelle.GetEinheitByID(dr.GetInt32("ppseinheitID"))); }
				}
			}
			if (this.GetMengeVar() == null)
			{
				using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				{
					if (dr.Read())	//Einheit uninitialisiert
					{
						// The fixed quantity is read here, after the block above, so a fixed
						// quantity of 0 defaults the variable quantity to 1, otherwise to 0.
						this.zdr["fpMengeVar"] = (MengeFix.Wert == 0) ? 1 : 0;
						this.zdr["fpMengeVarWE"] = dr.GetInt32("PPSEinheitID");
					}
				}

			}
		}

		/// <summary>
		/// Konstrukor für das Kopieren einer Position
		/// </summary>
		/// <param name="techPos"></param>
		/// <param name="technologieID">die Technologie, der die Materialpostion angehören soll</param>
		/// <param name="oldPos">die Materialposition, die kopiert wird</param>
		public MaterialPosition(TechnologiePosition techPos, int technologieID, MaterialPosition oldPos)
			: base(null)
		{
			zdr = techPos.MaterialCollection.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;

			// The copy gets the new position and technology IDs; all other values come from
			// oldPos.
			TechPosID = techPos.PosID;	//für REAL die KOPIE
			VariantenID = oldPos.VariantenID;
			ObertechnologieID = technologieID;

			//Mengen
			MengeFix = oldPos.MengeFix;
			MengeVar = oldPos.GetMengeVar();

			OptionalSelected = oldPos.OptionalSelected;
			MaterialBaugruppenBezug = oldPos.MaterialBaugruppenBezug;

			Bemerkung = oldPos.Bemerkung;

			// Art der Position
			zdr["bEigenfertigung"] = 0;
			zdr["bLagerentnahme"] = 0;

			zdr["fpMaterialFaktor"] = oldPos.MaterialFaktor;

			zdr["bDirektArtikel"] = oldPos.IsDirektArtikel;
			zdr["aArtikelbezeichnung"] = oldPos.DirektArtikelBezeichnung;

			zdr["LieferantID"] = (oldPos.Lieferant != null) ? oldPos.Lieferant.ID : 0;

			zdr["fpLieferzeit"] = oldPos.Lieferzeit.Wert;
			zdr["fpLieferzeitWE"] = oldPos.Lieferzeit.AktEinheit.ID;
			zdr["fpEKP"] = oldPos.EKP;

			zdr["fpEntnommen"] = oldPos.EntnommeneMenge.Wert;
			zdr["fpEntnommenWE"] = oldPos.EntnommeneMenge.AktEinheit.ID;

			zdr["bKundenbeistellung"] = (oldPos.IsKundenbeistellung) ? 1 : 0;

			// Copies the raw column so a DBNull storage place stays DBNull.
			zdr["LagerPlatzID"] = oldPos.zdr["LagerPlatzID"];
		}

		/// <summary>
		/// Löschen der Zephirinformation (und damit von sich selbst)
		/// </summary>
		public void Delete()
		{
			// Deleting the row removes this position; the object must not be used afterwards.
			this.zdr.Delete();
		}



		/// <summary>
		/// Retournieren einer zusammenfassenden Klasse
		/// </summary>
		/// <returns></returns>
		public override MatZuordnungBaseDaten GetMatZuordnungBaseDaten()
		{
			return new MatZuordnungBaseDaten
			{
				TechPosMatZuordungID = this.MatZuOrdnungID,
				EKP = this.EKP,
				Lieferzeit = this.Lieferzeit,
				TechnologieID = 0,
				VariantenID = this.VariantenID,
				IstTechPosition = false,
				Bezeichnung = this.IsDirektArtikel ? this.DirektArtikelBezeichnung : this.Bezeichnung,
				Bemerkung = this.Bemerkung,
				MengeFix = this.MengeFix,
				MengeVar = this.MengeVar,
				Bezug = this.MaterialBaugruppenBezug,
				OberTechnologieID = this.ObertechnologieID,
				IsKundenbeistellung = this.IsKundenbeistellung,
				LagerplatzID = this.LagerplatzID
			};
		}	//kann in ZephirTreeView gefüllt werden und braucht keine neue Datenbankabfrage mehr!!!

		/// <summary>
		/// Name
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string sz = "";
			if (this.OptionalSelected == OptionalSelected.OptionalAndNonSelected
				|| this.OptionalSelected == OptionalSelected.OptionalAndSelected)
			{ sz += Sprachtools.Translate("OPTIONAL") + ", "; }
			sz += Sprachtools.Translate("variable Menge") + ": "
				+ this.GetMengeVar().ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			sz += "; " + Sprachtools.Translate("fixe Menge") + ": "
				+ this.MengeFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			return sz;
		}

		/// <summary>
		/// Ist der Lieferant gültig = Datenbank-Datensatz und nicht die Standardlieferanten
		/// </summary>
		/// <param name="lieferant"></param>
		/// <returns></returns>
		public static bool ValidLieferant(Lieferant lieferant)
		{ return (lieferant != null) && (lieferant.ID > 2); }
		/// <summary>
		/// Ist der Artikel gültig = Datenbank-Datensatz und nicht die Standardartikel
		/// </summary>
		/// <param name="artikel"></param>
		/// <returns></returns>
		public static bool ValidArtikel(Artikel artikel)
		{ return (artikel != null) && (artikel.ID > 2); }
		/// <summary>
		/// AddiereArtikelMenge; setzt optional auf OptionalSelected, wenn das vorher NonOptional war!!!!!!!!!
		/// </summary>
		/// <param name="am">Artikelmenge</param>
		/// <param name="bezug">Bezogenheit der Menge</param>
		/// <param name="ausbringAG">Mengeneinheit der Bezogenheit</param>
		/// <param name="optional">die Menge ist optional</param>
		/// <param name="meldung">Errormeldung falls Probleme auftreten</param>
		/// <returns></returns>
		public bool AddiereArtikelMenge(ArtikelMenge am, MatBgBezug bezug, decimal ausbringAG, bool optional, out string meldung)
		{
			meldung = "";

			// Customer-supplied and own material must never be merged; a mismatch in either
			// direction rejects the addition with no change.
			if (!this.IsKundenbeistellung && am.IstKundenbeistellung)
			{
				meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste Kundenbeistellung") + "\r\n";
				return false;
			}
			if (this.IsKundenbeistellung && !am.IstKundenbeistellung)
			{
				meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: Artikel ist in Stückliste keine Kundenbeistellung") + "\r\n";
				return false;
			}

			try
			{
				decimal faktor = 1.0M;
				// Quantities are only rescaled when the reference bases differ and the output
				// quantity is positive. Example: position per output quantity, output 4, input 8
				// per piece gives 8 / 4 = 2.
				if (bezug != MaterialBaugruppenBezug && ausbringAG > 0)
				{
					if (MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße)
					{ faktor /= ausbringAG; }
					else
					{ faktor = ausbringAG; }
				}

				// Adding quantities in incompatible units throws; the catch reports a wrong unit.
				// Both sums are computed before either quantity is assigned.
				var neueMengeVar = MengeVar + am.MengeVarPPS * faktor;
				var neueMengeFix = MengeFix + am.MengeFixPPS * faktor;
				MengeVar = neueMengeVar;
				MengeFix = neueMengeFix;
			}
			catch
			{
				meldung = am.Meldungspräfix + Sprachtools.Translate("Fehler beim Ändern einer Position: falsche Einheit") + "\r\n";
				return false;
			}	//sollte alles gleich sein, bzw. nur Länge

			// Returning true can still come with a notice in meldung for optional positions or an
			// optional source.
			if (this.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
			{ meldung = am.Meldungspräfix + Sprachtools.Translate("Optionale Materialposition (nicht ausgewählt) geändert") + "\r\n"; }
			else if (this.OptionalSelected == OptionalSelected.OptionalAndSelected)
			{ meldung = am.Meldungspräfix + Sprachtools.Translate("Optionale Materialposition (ausgewählt) geändert") + "\r\n"; }
			else if (optional)
			{ meldung = am.Meldungspräfix + Sprachtools.Translate("Geänderte Materialposition ist nicht optional") + "\r\n"; }
			return true;
		}

		/// <summary>
		/// Initialisieren mit ArtikelMenge
		/// </summary>
		/// <param name="am">Artikelmenge</param>
		/// <param name="bezug">Bezogenheit der Menge</param>
		/// <param name="optional">die Materialposition ist optional</param>
		public void InitArtikel(ArtikelMenge am, MatBgBezug bezug, bool optional)
		{
			Artikel artikel = am.Artikel;
			this.VariantenID = artikel.ID;
			this.DirektArtikelBezeichnung = artikel.Bezeichnung;
			// ID 1 is the standard article, so only that ID is flagged as a direct article.
			this.IsDirektArtikel = (VariantenID == 1);
			this.Lieferzeit = artikel.VorlaufBestellung;
			this.Lieferant = artikel.BasisArtikel.Lieferant;
			this.EKP = artikel.EKP;
			// Resets the factor to 0, which means no material factor.
			this.MaterialFaktor = 0.0m;
			// A non-optional call makes the position non-optional.
			if (optional)
			{ this.OptionalSelected = OptionalSelected.OptionalAndSelected; }
			else
			{ this.OptionalSelected = OptionalSelected.NonOptional; }
			this.MaterialBaugruppenBezug = bezug;
			// Both quantities start at zero in the PPS unit of the source, so AddiereArtikelMenge
			// can add to them in that unit.
			this.MengeVar = new WertEinheit(0, am.EinheitPPS);
			this.MengeFix = new WertEinheit(0, am.EinheitPPS);
		}
	}
}
