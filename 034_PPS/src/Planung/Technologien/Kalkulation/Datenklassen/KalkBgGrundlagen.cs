/*
 * Holds one assembly row of an operation costing, loaded from and saved to the Kalkbggrundlagen
 * table through the base class's LoadFields and GetSaveFields pair. GetMengeVar turns the variable
 * quantity into a required amount according to the quantity reference. ToString adds the fixed
 * quantity to that amount and formats the result by sourcing type. GetEKLzuVK reads a
 * purchase-to-sales factor from the database. SaveKatalogartikelMengeUndEinheit converts one PPS
 * unit into the catalogue article's purchase unit, stores the result and saves the row, opening
 * edit mode on the calculation only when it is not already open;
 * GetKatalogartikelMengeNachMengenstaffel later scales that stored per-unit quantity by a total.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WaWi.Artikel.Artikelstamm;

using PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;

using PPS.Enumerations;
using PPS.PPSUtils;

namespace PPS.Planung.Technologien.Kalkulation.Datenklassen
{
	/// <summary>
	/// Baugruppe einer Arbeitsgangkalkulation.
	/// </summary>
	public class KalkBgGrundlagen : ZephirDatenklasse
	{
		#region Globale Variablen

		private string bezeichnung = "";
		private	string	nummer	= "";
		/// <summary>
		/// Value with unit that GetMengeVar multiplies and GetPPSEinheit falls back to, so it must
		/// be set by LoadFields or the caller before those run.
		/// </summary>
		private	WertEinheit mengeVar;
		/// <summary>
		/// Fixed quantity that ToString adds unchanged to the variable part.
		/// </summary>
		private	WertEinheit mengeFix;
		private	string lieferant = "";
        private string zeichnungsnummer = "";
		private decimal ek;
		private int kalkAGGrundlagenID;
		/// <summary>
		/// Filled on first access to KalkArbeitsgänge; null means not loaded yet, and nothing in
		/// this class resets it afterwards.
		/// </summary>
		private ArrayList kalkArbeitsgänge;
        private decimal kosten;
        private int rabattID;
        private BaugruppenBezugsArt bba;
        private int variantenID;
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit losgroesse;
        private PPS.Enumerations.MatBgBezug baugruppenBezug;
        private int lieferantID;
		private int katalogartikelID;
        private int techposmatzuordnungid;
        /// <summary>
        /// 0 means no unit is stored on the row, and GetPPSEinheit then asks KalkulationMatrix for
        /// the variant's unit; -1 keeps the current unit of MengeVar.
        /// </summary>
        private int ppsEinheitID;
        /// <summary>
        /// Purchase-unit quantity for exactly one PPS unit, computed in
        /// SaveKatalogartikelMengeUndEinheit and multiplied by a total in
        /// GetKatalogartikelMengeNachMengenstaffel.
        /// </summary>
        private decimal katalogartikelMenge;
        private string katalogartikelEinheit;
		/// <summary>
		/// Taken from User.Current at construction; ToString reads the client currency from it, and
		/// it stays null when no user was current.
		/// </summary>
		private User user = null;
		public PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen.KalkEKP EKP = null;

		public bool Nachkalkuliert = false;	// Baugruppenkalkulation wurde durch Material aus Nachkalkulation überschrieben



		#endregion
		#region Eigenschaften
		public int TechPosMatZuOrdnungID
		{
			get { return techposmatzuordnungid; }
			set { techposmatzuordnungid = value; }
		}

		public PPS.Enumerations.MatBgBezug BaugruppenBezug
		{
			get { return baugruppenBezug; }
			set { baugruppenBezug = value; }
		}

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Losgroesse
        {
            get { return losgroesse; }
            set { losgroesse = value; }
        }


		public string Lieferant
		{
			get { return lieferant; }
			set { lieferant = value; }
		}

		public int LieferantID
		{
			get { return lieferantID; }
			set { lieferantID = value; }
		}

		public int KatalogartikelID
		{
			get { return katalogartikelID; }
			set { katalogartikelID = value; }
		}

        public int VariantenID
        {
            get { return variantenID; }
            set { variantenID = value; }
        }


		public readonly BaugruppenBezugsArt[] s_Baugruppenbezugsart = { BaugruppenBezugsArt.Eigenfertigung, BaugruppenBezugsArt.Lagerentnahme };

		public BaugruppenBezugsArt Baugruppenbezugsart
		{
			get{return bba;}
			set { bba = value; }
		}


		public decimal Kosten
		{
			get { return kosten; }
			set { kosten = value; }
		}

		public int RabattID
		{
			get { return rabattID; }
			set { rabattID = value; }
		}


		/// <summary>
		/// Liste mit allen Kalkulationsarbeitsgänge von dieser Kalkulationsbaugruppe.
		/// </summary>
		public ArrayList KalkArbeitsgänge
		{
			get
			{
				if( kalkArbeitsgänge == null)
				{
					kalkArbeitsgänge = new ArrayList();
					// The child operations are queried once, ordered by ascending ID, and cached;
					// later database changes are not seen through this list.
					string strSql = "SELECT kalkAGGrundlagenID FROM kalkAGGrundlagen WHERE kalkBGGrundlagenID = "+base.ID.ToString()+" ";
					strSql += "ORDER BY kalkAGGrundlagenID ASC";
					ZephirDataTable tblKalkAGList = new ZephirDataTable(base.Db,strSql);
					while(! tblKalkAGList.EOF)
					{
						// Each child gets this assembly as its parent and loads itself by its own
						// ID.
						this.kalkArbeitsgänge.Add(
							new KalkAGGrundlagen(this,tblKalkAGList.GetInt32("kalkAGGrundlagenID")));
						tblKalkAGList.Next();
					}
				}
				return kalkArbeitsgänge;
			}
		}

		public string Bezeichnung
		 { get { return bezeichnung; } set { bezeichnung = value; }}

        public string Zeichnungsnummer
        {
            get { return zeichnungsnummer; }
            set { zeichnungsnummer = value; }
        }

		public string Nummer
		{ get { return nummer; } set { nummer = value; }}

		#region Berechnete Eigenschaften und Methoden

		/// <summary>
		/// Mengenbezug durch Komponentenkosten einer Arbeitsgangkalkulation.
		/// </summary>
		/// <param name="losgroesse">Losgröße.</param>
		/// <param name="oberMenge">Ausbringmenge der Kalkulationsposition.</param>
		/// <param name="mengeAGSoll">Sollmenge des Arbeitsgangs.</param>
		/// <returns>Mengenbezug.</returns>
		public WertEinheit GetMengeVar(WertEinheit losgroesse, WertEinheit oberMenge, decimal mengeAGSoll)
		{
			//Was für Mengenbezug liegt vor
			if(this.baugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufLosgröße)
			{				
				// The output is first expressed in the lot size's unit so that the quotient is a
				// plain ratio; for example, an output of 50 pcs and a lot size of 100 pcs give
				// 0.5, and with MengeVar 2 the result is 1.
				WertEinheit mengeOberTeil =  oberMenge.Convert(losgroesse.AktEinheit);
				//Kalkulationsmaterial - Menge von Losgröße abhängig;
				return WertEinheit.Dividieren(mengeOberTeil, losgroesse, false, false) * this.mengeVar;
				
			}
			else if(this.baugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße ||
				  this.baugruppenBezug == PPS.Enumerations.MatBgBezug.BezugAufDurchführungen)
			{
				// Output-based and execution-based references both scale by the operation's target
				// quantity, for example 20 * 3 = 60; any other reference throws.
				return  mengeAGSoll*this.mengeVar;
			}
			else
                throw new ApplicationException(Sprachtools.Translate("Unbekannter Material- bzw. Baugruppenbezug"));
		}

		/// <summary>
		/// Variabler Mengenbezug des Komponenten.
		/// </summary>
		public WertEinheit MengeVar
		{
			get{return mengeVar;}
			set{mengeVar = value;}
		}

		/// <summary>
		/// Fester Mengenbezug des Materials.
		/// </summary>
		public WertEinheit MengeFix
		{
			get{return mengeFix;}
			set{mengeFix = value;}
		}

		public decimal EK
		{
			get{return ek;}
			set{ek = value;}
		}

        public int PPSEinheitID
        {
            get { return ppsEinheitID; }
            set { ppsEinheitID = value; }
        }

		public decimal KatalogartikelMenge
		{
			get { return katalogartikelMenge; }
			set { katalogartikelMenge = value; }
		}

		public string KatalogartikelEinheit
		{
			get { return katalogartikelEinheit; }
			set { katalogartikelEinheit = value; }
		}

		public int KalkAGGrundlagenID
		{
			get { return kalkAGGrundlagenID; }
			set { kalkAGGrundlagenID = value; }
		}

		#endregion

		#endregion

		#region Konstruktoren und Destruktoren

		/// <summary>
		/// Wird von Templateklasse genutzt.
		/// </summary>
		/// <param name="parent">Arbeitsgang der Kalkulation. </param>
		public KalkBgGrundlagen(KalkAGGrundlagen parent):base(parent)
		{
            // When no user is logged in, the user field stays null and the constructor only runs
            // the base initialisation.
            if (User.Current == null) return;
            user = User.Current;
		}

		/// <summary>
		/// Konstruktor für eine Kalkulationsbaugruppe.
		/// </summary>
		/// <param name="parent">Position.</param>
		/// <param name="id">ID der Kalkulationsbaugruppe.</param>
		public KalkBgGrundlagen(KalkAGGrundlagen parent, int id):base(parent,id)
		{
            if (User.Current == null) return;
            user = User.Current;
		}

		/// <summary>
		/// Konstruktor für eine Kalkulationsbaugruppe mit ausgewählten Feldern.
		/// </summary>
		/// <param name="parent">Kalkulationsarbeitsgang.</param>
		/// <param name="id">ID Kalkulationsbaugruppe.</param>
		/// <param name="rd">DataReader.</param>
		public KalkBgGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd)
			:base(parent,rd,id)
		{
            if (User.Current == null) return;
            user = User.Current;
		}
		#endregion

		#region Virtuelle Methoden

		protected override void CreateEntityParameter(EntityParams parms)
		{
			// Binds the entity to the Kalkbggrundlagen table and sets the display name and
			// grammatical gender the base class uses for it.
			parms.Tabelle = Schema.Tables.Kalkbggrundlagen;
			parms.EntityBezeichnung		= "Baugruppenkalkulationgrundlage";
			parms.EntityGeschlecht		= Geschlecht.Neutral;
		}

		protected override Parameter[] GetSaveFields()
		{
			// Column names must match those read in LoadFields; each quantity with a unit is
			// written as a value column plus a unit column ending in WE, and eBezug takes
			// baugruppenBezug.ID, so that field must be set before saving.
			return new Parameter[]{new Parameter("aBezeichnung",this.bezeichnung),
									  new Parameter("aNummer", this.nummer),
                                      // Wichtig für Einheiten !!
									  new WertParameter("mengeVar", mengeVar),
                                      new EinheitParameter("mengeVarWE",mengeVar),
                                      
									  new WertParameter("mengeFix", mengeFix),
                                      new EinheitParameter("mengeFixWE",mengeFix),

									  new Parameter("kalkAGGrundlagenID", kalkAGGrundlagenID),
									  new Parameter("eBezugsart",(int)this.bba),
									  new Parameter("variantenID",this.variantenID),
                                      // Wichtig für Einheiten !!
									  new WertParameter("losgroesse", losgroesse),
                                      new EinheitParameter("losgroesseWE",losgroesse),

									  new Parameter("eBezug", baugruppenBezug.ID),
									  new Parameter("LieferantID",lieferantID),
									  new Parameter("TechPosMatZuordnungID", techposmatzuordnungid),
									  new Parameter("aZeichnungsnummer",zeichnungsnummer),
									  new Parameter("RabattID",rabattID),
									  new Parameter("KatalogartikelID",katalogartikelID),
                                      new Parameter("PPSEinheitID",ppsEinheitID),
                                      new Parameter("KatalogartikelMenge",katalogartikelMenge),
                                      new Parameter("KatalogartikelEinheit",katalogartikelEinheit)
		};
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			// Reads back the columns written by GetSaveFields; some values are assigned to the
			// fields directly rather than through the properties, whose setters here only store
			// the value.
			this.Bezeichnung = rd.GetString("aBezeichnung");
			this.Nummer = rd.GetString("aNummer");
            this.MengeVar = WE.GetWertEinheit(rd,"mengeVar");
            this.MengeFix = WE.GetWertEinheit(rd,"mengeFix");
			this.KalkAGGrundlagenID = rd.GetInt32("kalkAGGrundlagenID");
			// The stored integer is cast straight to BaugruppenBezugsArt.
			this.Baugruppenbezugsart = (BaugruppenBezugsArt) rd.GetInt32("eBezugsart");
			this.VariantenID = rd.GetInt32("variantenID");
            this.Losgroesse = WE.GetWertEinheit(rd,"losgroesse");
            // eBezug holds the ID written from baugruppenBezug.ID and is mapped back to the object
            // through MatBgBezug.GetByID.
            this.BaugruppenBezug = PPS.Enumerations.MatBgBezug.GetByID(rd.GetInt32("eBezug"));
			this.lieferantID = rd.GetInt32("LieferantID");
			this.techposmatzuordnungid = rd.GetInt32("TechPosMatZuordnungID");
			this.Zeichnungsnummer = rd.GetString("aZeichnungsnummer");
			this.rabattID = rd.GetInt32("RabattID");
			this.katalogartikelID = rd.GetInt32("KatalogartikelID");
			this.ppsEinheitID = rd.GetInt32("PPSEinheitID");
			this.katalogartikelMenge = rd.GetDecimal("KatalogartikelMenge");
			this.katalogartikelEinheit = rd.GetString("KatalogartikelEinheit");
		}

		protected override void ValidateBeforeSave()
		{
			// Adds no checks of its own beyond those of the base class.
			base.ValidateBeforeSave ();
		}


		#endregion

		public string ToString(WertEinheit losgröße, WertEinheit oberMenge, decimal mengeAGSoll)
		{
			// The total is the variable part plus MengeFix, for example 1 + 0.5 = 1.5, formatted
			// as "n" followed by the configured number of PPS quantity decimals, such as n2.
			WertEinheit mengeKomponente = GetMengeVar(losgröße, oberMenge, mengeAGSoll) + this.MengeFix;
			// Kalkulationsbaugruppe shows only the quantity, and Lagerentnahme adds the supplier,
			// unit price and currency; any other sourcing type, Eigenfertigung included, reaches
			// the exception.
			if(this.Baugruppenbezugsart == BaugruppenBezugsArt.Kalkulationsbaugruppe)
                return "benötigte Menge: " + mengeKomponente.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
			else if(this.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
			{
                // The currency code WKZ is shown when it is not empty and the short name
                // otherwise; this reads the user captured in the constructor.
                return "Lieferant: " +
                    this.Lieferant +
                    " - " +
                    mengeKomponente.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " * " +
                    this.EK.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()) + " " +
					((this.user.Mandant.Währung.WKZ == "")? this.user.Mandant.Währung.Kurzbez : this.user.Mandant.Währung.WKZ);
            }
			else
                throw new ApplicationException(Sprachtools.Translate("Die Baugruppe besitzt eine ungültige Bezugsart!"));

		}

		/// <summary>
        /// Find factor to convert EK in VK.
		/// </summary>
        /// <param name="found">True, if factor to convert was found in database.</param>
		/// <returns>Faktor.</returns> 
		public decimal GetEKLzuVK(out bool found)
		{
			// When no matching row exists, found stays false and the factor stays 1.
			found = false;
			decimal fltFaktor = 1;
			// Joins this assembly's kalkekp row through its catalogue article to the article's
			// purchase factor; only the first row read is used.
			string strSql = "SELECT ekf.fpfaktorekzuvk, ekf.bFaktorVkZuEk FROM kalkekp k " +
				"JOIN lieferantenartikelstamm las ON las.lieferantenartikelstammid=k.katalogartikelid AND k.kalkBGGundlagenID="+this.ID +
				" JOIN einkauffaktor ekf ON ekf.ekfaktorid=las.ekfaktorid";
            IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(strSql);
            try
            {
                if (rd.Read())
                {
                    bool bEkZuVk = false;   //Faktor setzt EK -> LpF -> VK
                    if( !rd.IsDBNull("bFaktorVkZuEk"))
                        bEkZuVk = rd.GetBoolean("bFaktorVkZuEk");
                    // A factor of zero or below is replaced by 1 before any inversion.
                    fltFaktor = rd.GetNullsafeDecimal("fpfaktorekzuvk");
                    if (fltFaktor <= 0)
                    {
                        fltFaktor = 1;
                    }
                    // When bFaktorVkZuEk is set, the stored factor works in the other direction
                    // and is inverted, for example 1.25 becomes 0.8.
                    if (bEkZuVk)    //Faktor setzt EK -> LpF -> VK
                        fltFaktor = 1 / fltFaktor;
                    found = true;
                }
            }
            finally
            {
                // The reader is closed in finally, so it is released even when reading throws.
                rd.Close();
            }

			return fltFaktor;
		}


        private Einheit GetPPSEinheit()
        {
            //Einheit der Baugruppe ist maßgebend
            //Ist noch keine PPSEinheit eingetragen (< (-1)), dann wird diese aus dn Einstellungen benutzt
            //Die Variante muss aber in jedem Fall ermittelt werden, da art 997 bzw 998 ggf auf fest gesetzte Einheit benötigt wird
            //Dann muss diese Einheit nicht in Einstellungen gesetzt sein
            Einheit pps = MengeVar.AktEinheit;

            int nEH = PPSEinheitID;

            if (nEH == 0)
                nEH = KalkulationMatrix.GetPPSEinheitID(VariantenID);

            // Example: PPSEinheitID 0 and a matrix result of -1 leave the unit of MengeVar, while
            // any other ID is looked up in EinheitenTabelle.
            if (nEH != -1)
            {
                pps = EinheitenTabelle.GetEinheitByID(nEH);
            }

            return pps;

        }

        /// <summary>
        /// Does nothing unless VariantenID is above 1; in that case neither catalogue field is
        /// computed nor the row saved.
        /// </summary>
        public void SaveKatalogartikelMengeUndEinheit(Kalkulation kalkulation)
        {
            //Für Lagerbuchungen kann die BG aufgrund von 9998 o. 9997 noch nicht bekannt sein.
            if (VariantenID > 1)
            {
                // Records whether edit mode was opened here, so that only in that case it is left
                // again, on success or on an ApplicationException.
                bool blnOwnEdit = false;
                Einheit ppsEinheitGesamt = GetPPSEinheit();
                // Exactly one PPS unit is converted, so katalogartikelMenge becomes a per-unit
                // factor.
                WertEinheit wMengeEinheitPPS = new WertEinheit(1, ppsEinheitGesamt);
                Artikel artikel = Artikel.Load(VariantenID);
                //Die EkEinheit hängt von der Einheit des Varianten ab, nicht von der Einheit des Lieferanten!
                this.katalogartikelMenge = Kalkulation2.Kalkulator.PPS2EKEinheitKatalogartikel( 
                        artikel, wMengeEinheitPPS,
                        this.LieferantID, this.KatalogartikelID, true);
                this.katalogartikelEinheit = Kalkulation2.Kalkulator.GetEinheitKatalogartikel(artikel, this.LieferantID, this.KatalogartikelID, true);

                try
                {
                    if (!kalkulation.Editiermodus)
                    {
                        // Save runs inside the calculation's edit mode; if the caller already had
                        // it open, the caller stays responsible for leaving it.
                        kalkulation.QueryEditmode();
                        blnOwnEdit = true;
                    }

                    // Persists the whole row, including the two catalogue fields just recomputed.
                    Save();

                    if (blnOwnEdit)
                        kalkulation.LeaveEditmode();
                }
                catch (ApplicationException)
                {
                    // On an ApplicationException edit mode is left only if it was opened here,
                    // and the exception is not passed on.
                    if (blnOwnEdit)
                        kalkulation.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Relies on katalogartikelMenge from SaveKatalogartikelMengeUndEinheit; for example, 0.2
        /// per unit times a total of 50 in the PPS unit gives 10.
        /// </summary>
        public decimal GetKatalogartikelMengeNachMengenstaffel(WertEinheit gesamtMenge)
        {
            Einheit ppsEinheitGesamt = GetPPSEinheit();
            // gesamtMenge is converted to the same PPS unit that was used when katalogartikelMenge
            // was derived, and its Wert is read afterwards, so both factors refer to one unit.
            gesamtMenge.ConvertTo(ppsEinheitGesamt);
            return this.katalogartikelMenge * gesamtMenge.Wert;
        }
	}
}
