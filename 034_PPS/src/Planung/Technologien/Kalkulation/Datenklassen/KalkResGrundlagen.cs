/*
 * Holds one resource line of a work-step calculation, stored in the Kalkresgrundlagen table
 * through the ZephirDatenklasse base. The base maps fields to columns through
 * CreateEntityParameter, GetSaveFields and LoadFields. Besides a type and setup and processing
 * flags, the line carries three cost rates (TA, TS and fixed), which ToString combines into a
 * readable cost formula. KostenRüsten, KostenBearbeiten, AnzahlRessourcen and Nachkalkuliert are
 * not in the column mapping and exist only in memory. print_currency_value widens the decimals so
 * that very small rates still show their digits.
 */
using System;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Base.Helper;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Planung.Technologien.Kalkulation.Datenklassen
{
    public class KalkResGrundlagen : ZephirDatenklasse
    {
        /// <summary>
        /// GetSaveFields casts this to int, so a type must be assigned before a new row is saved.
        /// </summary>
        private StrukturTyp resTyp = null;
        private string bezeichnung = "";
        private string nummer = "";
        private bool isRüster = false;
        private bool isBearbeiter = false;
        private decimal kostenTA = 0;
        private decimal kostenTS = 0;
        private decimal kostenFix = 0;
        private int anzahlRessourcen = 0;
        private int kalkAGGrundlagenID = 0;
        private decimal kostenRüsten = 0;
        private decimal kostenBearbeiten = 0;

        /// <summary>
        /// Stays null when User.Current was null at construction. ToString reads the client's
        /// currency from it.
        /// </summary>
        private User user;

        public bool Nachkalkuliert;

        #region Kalkulationsfunktionen
        /// <summary>
        /// Calculated amounts kept in memory; they are neither saved nor loaded.
        /// </summary>
        public decimal KostenRüsten
        {
            get { return kostenRüsten; }
            set { kostenRüsten = value; }
        }

        public decimal KostenBearbeiten
        {
            get { return kostenBearbeiten; }
            set { kostenBearbeiten = value; }
        }
        #endregion

        #region Überladene Eigenschaften der ZephirDatenklasse
        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }

        }

        public string Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }
        #endregion

        #region Datenbankspaltenbasierte Eigenschaften
        public StrukturTyp RessourcenTyp
        {
            get { return resTyp; }
            set { resTyp = value; }
        }

        public bool IsRüster
        {
            get { return isRüster; }
            set { this.isRüster = value; }
        }

        public bool IsBearbeiter
        {
            get { return isBearbeiter; }
            set { this.isBearbeiter = value; }
        }

        public decimal KostenTA
        {
            get { return kostenTA; }
            set { kostenTA = value; }
        }

        public decimal KostenTS
        {
            get { return kostenTS; }
            set { kostenTS = value; }
        }

        public decimal KostenFix
        {
            get { return kostenFix; }
            set { kostenFix = value; }
        }

        /// <summary>
        /// Not mapped to a column, so the value is lost when the row is reloaded.
        /// </summary>
        public int AnzahlRessourcen
        {
            get { return anzahlRessourcen; }
            set { anzahlRessourcen = value; }
        }

        public int KalkAGGrundlagenID
        {
            get { return kalkAGGrundlagenID; }
            set { kalkAGGrundlagenID = value; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Each constructor only captures the current user. Loading by ID or from a reader is done
        /// by the base constructor.
        /// </summary>
        public KalkResGrundlagen(KalkAGGrundlagen parent) : base(parent)
        {
            if (User.Current == null)
                return;

            this.user = User.Current;
        }    

        public KalkResGrundlagen(KalkAGGrundlagen parent, int ID) : base(parent, ID)
        {
            if (User.Current == null)
                return;

            this.user = User.Current;
        }
        
        public KalkResGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd) : base(parent, rd, id)
        {
            if (User.Current == null)
                return;

            this.user = User.Current;
        }
        #endregion

        #region ZephirDatenklasse übernommene Methoden

        /// <summary>
        /// Allgemeine Informationen zur Entität werden an die Datenklasse übergeben
        /// </summary>
        /// <param name="parms">Parameter für die Entität der Datenklasse</param>
        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = Schema.Tables.Kalkresgrundlagen;
            parms.EntityBezeichnung = "Ressourcenkalkulationgrundlage";
            parms.EntityGeschlecht = Geschlecht.mask;
        }

        /// <summary>
        /// Hier wird festgelegt, welche Felder der Datenklasse mit der Datenbank abgeglichen werden
        /// </summary>
		/// <returns></returns>
		protected override Parameter[] GetSaveFields()
		{
			// Must match LoadFields column for column. A column added here also needs a line
			// there, or it is written but never read back.
			return new Parameter[] { 
				new Parameter(Schema.Kalkresgrundlagen.aBezeichnung, bezeichnung),
				new Parameter(Schema.Kalkresgrundlagen.aNummer, nummer),
				new Parameter(Schema.Kalkresgrundlagen.eTyp, (int) resTyp),
				new Parameter(Schema.Kalkresgrundlagen.bRuesten, isRüster),
				new Parameter(Schema.Kalkresgrundlagen.bBearbeitung, isBearbeiter),
				new Parameter(Schema.Kalkresgrundlagen.fpKostenTaMin, kostenTA),
				new Parameter(Schema.Kalkresgrundlagen.fpKostenTsMin, kostenTS),
				new Parameter(Schema.Kalkresgrundlagen.fpKostenFix, kostenFix),
				new Parameter(Schema.Kalkresgrundlagen.kalkAGGrundlagenID, kalkAGGrundlagenID)
			};
        }

        /// <summary>
        /// Hier werden für diese Datenklasse verwendete Felder aus der DataReader-Instanz abgerufen. 
        /// </summary>
        /// <param name="reader"></param>
        protected override void LoadFields(IDataReaderEx rd)
        {
            // The in-memory-only values (KostenRüsten, KostenBearbeiten, AnzahlRessourcen,
            // Nachkalkuliert) are not touched here and keep their current values.
            this.Bezeichnung = rd.GetString(Schema.Kalkresgrundlagen.aBezeichnung);
            this.Nummer = rd.GetString(Schema.Kalkresgrundlagen.aNummer);
            this.RessourcenTyp = StrukturTyp.GetByID(rd.GetInt32(Schema.Kalkresgrundlagen.eTyp));
			this.IsRüster = rd.GetBoolean(Schema.Kalkresgrundlagen.bRuesten);
			this.IsBearbeiter = rd.GetBoolean(Schema.Kalkresgrundlagen.bBearbeitung);
			this.KostenTA = rd.GetDecimal(Schema.Kalkresgrundlagen.fpKostenTaMin);
			this.KostenTS = rd.GetDecimal(Schema.Kalkresgrundlagen.fpKostenTsMin);
			this.KostenFix = rd.GetDecimal(Schema.Kalkresgrundlagen.fpKostenFix);
			this.KalkAGGrundlagenID = rd.GetInt32(Schema.Kalkresgrundlagen.kalkAGGrundlagenID);
		}

		/// <summary>
		/// Bevor der/die Datensatz{e} gespeichert werden, kann hiermit bspw. eine Pflichteingabeprüfung abgearbeitet werden. 
		/// Sollte ein Pflichtfeld/Unique-Feld leer bleiben oder schon vorhanden sein, dann wird eine Exception ausgeworfen, welche weiter verarbeitet werden kann.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave();
		}
		#endregion

        /// <summary>
        /// Widens the number of decimals until the first significant digit of a small value is
        /// shown, so tiny per-unit rates do not print as zero.
        /// </summary>
        private static string print_currency_value(decimal wert)
        {
            uint nks = 4;
            decimal einheit = 0.0001M;

            // Starting from four decimals, one decimal is added per power of ten below 0.0001. For
            // example, 0.00003 gets five decimals and prints as 0.00003. The zero check ends the
            // loop at once for 0, which keeps four decimals.
            while (wert != 0 && Math.Abs(wert) < einheit)
            {
                ++nks;
                einheit /= 10;
            }
            return wert.ToString("n" + nks);
        }

        /// <summary>
        /// With rüst set, the text uses KostenTA only. Otherwise it uses KostenTS per run times
        /// mengeAGSoll plus KostenFix. In both branches the time is converted to hours with four
        /// decimals, the rate is divided by 60, and mengeAGSoll matters only in the second branch.
        /// </summary>
        public string ToString(WertEinheit taORts, bool rüst, decimal mengeAGSoll)
        {
            if (rüst)
            {
                // The currency shows WKZ when it is not empty and falls back to Kurzbez otherwise.
                return Sprachtools.Translate("Kosten TS: ") + taORts.Convert(EinheitenTabelle.GetEinheitByID((int)EinheitenTabelle.Enun.Stunde)).ToString("n4") + " * " + print_currency_value(kostenTA / 60) + " " + ((user.Mandant.Währung.WKZ != "") ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + "/s";
            }
            else
            {
                // KostenFix is added once and is not scaled by mengeAGSoll. It is formatted with
                // the PPS unit price decimals, while the run count uses the quantity decimals.
                return Sprachtools.Translate("Kosten TP: ") + taORts.Convert(EinheitenTabelle.GetEinheitByID((int)EinheitenTabelle.Enun.Stunde)).ToString("n4") + " * " + print_currency_value(this.KostenTS / 60) + " " + (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + "/s * " + mengeAGSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + Sprachtools.Translate(" Durchläufe + ") + (this.KostenFix).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            }

        }
    }
}
