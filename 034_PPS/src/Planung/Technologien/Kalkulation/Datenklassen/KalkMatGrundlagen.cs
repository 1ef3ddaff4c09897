/*
 * Holds one material line of a work-step calculation and stores it in the Kalkmatgrundlagen table
 * through the ZephirDatenklasse base. The base calls CreateEntityParameter to find the table,
 * LoadFields to fill the fields from a reader and GetSaveFields to write them back. GetMengeVar
 * turns the stored variable quantity into the quantity needed, based either on the number of runs
 * or on mengeAGSoll, and ToString shows that result with the fixed quantity and the purchase
 * price. GetMaterialFaktorMitEinheit gives the material factor a unit.
 * SaveKatalogartikelMengeUndEinheit uses that unit to store the catalogue quantity per unit, which
 * GetKatalogartikelMengeNachMengenstaffel later scales to a total. GetEKLzuVK reads a price factor
 * for this row from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Base.Helper;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using WindowsControlLibrary.Base;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;
using PPS.PPSUtils;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen;
using PPS.Enumerations;
using WindowsControlLibrary.Misc;

namespace PPS.Planung.Technologien.Kalkulation.Datenklassen
{
    public class KalkMatGrundlagen : ZephirDatenklasse
    {
        /// <summary>
        /// Variable quantity per reference amount. GetMengeVar and GetMaterialFaktorMitEinheit read
        /// its unit and value directly, so it must be set by LoadFields or the setter before they
        /// run.
        /// </summary>
        private WertEinheit mengeVar = null;
        private WertEinheit mengeFix = null;
        private decimal ek = 0;
        private int kalkAGGrundlagenID = 0;
        private string bezeichnung = "";
        private decimal kosten = 0;
        private string nummer = "";
        private int variantenID = 0;
        /// <summary>
        /// Only the supplier name for display; it is neither saved nor loaded, while LieferantID
        /// is.
        /// </summary>
        private string lieferant;
        private int lieferantID = 0;
        private int rabattID = 0;
        private int katalogartikelID = 0;
        /// <summary>
        /// Chooses the branch in GetMengeVar. GetSaveFields reads its ID, so a Bezug must be
        /// assigned before saving a new row.
        /// </summary>
        private MatBgBezug materialBezug = null;
        /// <summary>
        /// When zero, GetMengeVar multiplies plainly. Otherwise it divides this factor by
        /// mengeVar.Wert and rounds the result up to whole pieces.
        /// </summary>
        private decimal materialfaktor = 0;
        private int techPosID = 0;
        /// <summary>
        /// Zero means no unit is stored yet, and GetMaterialFaktorMitEinheit then asks
        /// KalkulationMatrix for the variant's unit.
        /// </summary>
        private int ppsEinheitID = 0;
        /// <summary>
        /// Catalogue article quantity for one unit of the material factor, as computed by
        /// SaveKatalogartikelMengeUndEinheit.
        /// </summary>
        private decimal katalogartikelMenge;
        private string katalogartikelEinheit;
        private int matPosID = 0;

        /// <summary>
        /// Not part of GetSaveFields or LoadFields, so it is held in memory only.
        /// </summary>
        public PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen.KalkEKP EKP;

        /// <summary>
        /// Stays null when User.Current was null at construction. ToString reads the client's
        /// currency from it.
        /// </summary>
        private User user;

        /// <summary>
        /// Not stored in any column; it lives only as long as this instance.
        /// </summary>
        public bool Nachkalkuliert;

        public MatBgBezug MaterialBezug
        {
            get { return materialBezug; }
            set { this.materialBezug = value; }
        }

        public string Lieferant
        {
            get { return lieferant; }
            set { this.lieferant = value; }
        }

        public int LieferantID
        {
            get { return lieferantID; }
            set { this.lieferantID = value; }
        }

        public int KatalogartikelID
        {
            get { return katalogartikelID; }
            set { this.katalogartikelID = value; }
        }

        public int RabattID
        {
            get { return rabattID; }
            set { this.rabattID = value; }
        }

        public int VariantenID
        {
            get { return variantenID; }
            set { this.variantenID = value; }
        }

        public int TechPosID
        {
            get { return techPosID; }
            set { this.techPosID = value; }
        }

        /// <summary>
        /// Not mapped to a column, so it is lost on reload.
        /// </summary>
        public decimal Kosten
        {
            get { return kosten; }
            set { kosten = value; }
        }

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

        public decimal MaterialFaktor
        {
            get { return materialfaktor; }
            set { materialfaktor = value; }
        }

        #region constructors
        /// <summary>
        /// Each constructor only captures the current user. Loading by id or from a reader is done
        /// by the base constructor.
        /// </summary>
        public KalkMatGrundlagen(KalkAGGrundlagen parent) : base(parent)
        {
            if (User.Current == null)
                return;

            this.user = User.Current;
        }

        public KalkMatGrundlagen(KalkAGGrundlagen parent, int id) : base(parent, id)
        {
            if (User.Current == null)
                return;

            this.user = User.Current;
        }

        public KalkMatGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd) : base(parent, rd, id)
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
            parms.Tabelle = Schema.Tables.Kalkmatgrundlagen;
            parms.EntityBezeichnung = "Materialkalkulationgrundlage";
            parms.EntityGeschlecht = Geschlecht.mask;
        }

        /// <summary>
        /// Hier wird festgelegt, welche Felder der Datenklasse mit der Datenbank abgeglichen werden
        /// </summary>
        /// <returns></returns>
        protected override Parameter[] GetSaveFields()
        {
            // Each entry pairs a column with a field, and LoadFields reads the same columns, so a
            // new column needs both places. mengeVar and mengeFix each produce two entries, one
            // for the value and one for the unit.
            var result = new List<Parameter>(new Parameter[]
            { 
				new Parameter(Schema.Kalkmatgrundlagen.aBezeichnung, bezeichnung),
				new Parameter(Schema.Kalkmatgrundlagen.aNummer, nummer),
                new WertParameter(Schema.Kalkmatgrundlagen.mengeVar, mengeVar),
                new EinheitParameter(Schema.Kalkmatgrundlagen.mengeVarWE, mengeVar),
                new WertParameter(Schema.Kalkmatgrundlagen.mengeFix, mengeFix),
                new EinheitParameter(Schema.Kalkmatgrundlagen.mengeFixWE, mengeFix),
				new Parameter(Schema.Kalkmatgrundlagen.kalkAGGrundlagenID, kalkAGGrundlagenID),
				new Parameter(Schema.Kalkmatgrundlagen.variantenID, variantenID),
                new Parameter(Schema.Kalkmatgrundlagen.eBezug, materialBezug.ID),
                new Parameter(Schema.Kalkmatgrundlagen.fpEKP, ek),
                new Parameter(Schema.Kalkmatgrundlagen.fpMaterialFaktor, materialfaktor),
                new Parameter(Schema.Kalkmatgrundlagen.LieferantID, lieferantID),
                new Parameter(Schema.Kalkmatgrundlagen.RabattID, rabattID),
                new Parameter(Schema.Kalkmatgrundlagen.TechPosID, techPosID),
                new Parameter(Schema.Kalkmatgrundlagen.KatalogartikelID, katalogartikelID),
                new Parameter(Schema.Kalkmatgrundlagen.PPSEinheitID, ppsEinheitID),
                new Parameter(Schema.Kalkmatgrundlagen.KatalogartikelMenge, katalogartikelMenge),
                new Parameter(Schema.Kalkmatgrundlagen.KatalogartikelEinheit, katalogartikelEinheit),
                new Parameter(Schema.Kalkmatgrundlagen.MatPositionID, matPosID)}
                );

            return result.ToArray();
        }

        /// <summary>
        /// Hier werden für diese Datenklasse verwendete Felder aus der DataReader-Instanz abgerufen. 
        /// </summary>
        /// <param name="reader"></param>
        protected override void LoadFields(IDataReaderEx rd)
        {
            // Mirrors GetSaveFields column by column. Lieferant, Kosten, EKP and Nachkalkuliert
            // are not read and keep their current values.
            bezeichnung = rd.GetString(Schema.Kalkmatgrundlagen.aBezeichnung);
            nummer = rd.GetString(Schema.Kalkmatgrundlagen.aNummer);
            mengeVar = WE.GetWertEinheit(rd, Schema.Kalkmatgrundlagen.mengeVar);
            mengeFix = WE.GetWertEinheit(rd, Schema.Kalkmatgrundlagen.mengeFix);
            kalkAGGrundlagenID = rd.GetInt32(Schema.Kalkmatgrundlagen.kalkAGGrundlagenID);
            variantenID = rd.GetInt32(Schema.Kalkmatgrundlagen.variantenID);
            materialBezug = MatBgBezug.GetByID(rd.GetInt32(Schema.Kalkmatgrundlagen.eBezug));
            ek = rd.GetDecimal(Schema.Kalkmatgrundlagen.fpEKP);
            this.MaterialFaktor = rd.GetDecimal(Schema.Kalkmatgrundlagen.fpMaterialFaktor);
            this.lieferantID = rd.GetInt32(Schema.Kalkmatgrundlagen.LieferantID);
            this.rabattID = rd.GetInt32(Schema.Kalkmatgrundlagen.RabattID);
            this.techPosID = rd.GetInt32(Schema.Kalkmatgrundlagen.TechPosID);
            this.katalogartikelID = rd.GetInt32(Schema.Kalkmatgrundlagen.KatalogartikelID);
            this.ppsEinheitID = rd.GetInt32(Schema.Kalkmatgrundlagen.PPSEinheitID);
            this.katalogartikelMenge = rd.GetDecimal(Schema.Kalkmatgrundlagen.KatalogartikelMenge);
            this.katalogartikelEinheit = rd.GetString(Schema.Kalkmatgrundlagen.KatalogartikelEinheit);
            this.matPosID = rd.GetInt32(Schema.Kalkmatgrundlagen.MatPositionID);
        }
 
        /// <summary>
        /// Bevor der/die Datensatz{e} gespeichert werden, kann hiermit bspw. eine Pflichteingabeprüfung abgearbeitet werden. 
        /// Sollte ein Pflichtfeld/Unique-Feld leer bleiben oder schon vorhanden sein, dann wird eine Exception ausgeworfen, welche weiter verarbeitet werden kann.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
        #endregion
        }

        public string ToString(WertEinheit losgröße, WertEinheit oberMenge, decimal mengeAGSoll)
        {
            // The quantity is GetMengeVar plus MengeFix with the PPS quantity decimals, and EK
            // uses the unit price decimals. Appending an empty string turns a null WKZ into an
            // empty one, so Kurzbez is shown whenever WKZ is null or empty.
            return "Lieferant: " + Lieferant + " - " + (this.GetMengeVar(losgröße, oberMenge, mengeAGSoll) + this.MengeFix).ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * " + this.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + (user.Mandant.Währung.WKZ + "" != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
        }

        /// <summary>
        /// The result depends on materialBezug: per run, the run count scales mengeVar; for
        /// Ausbringgröße or Losgröße, mengeAGSoll does. With a non-zero material factor the result
        /// is instead a whole piece count that is rounded up.
        /// </summary>
        public WertEinheit GetMengeVar(WertEinheit losgroesse, WertEinheit oberMenge, decimal mengeAGSoll)
        {
            DB_Connection db = User.Current.Datenbankverbindung;
            WertEinheit result;

            if (materialBezug == MatBgBezug.BezugAufDurchführungen)
            {
                // w is the run count: oberMenge in the Losgröße's unit divided by the Losgröße, so
                // 500 over 100 gives 5.
                decimal w = WertEinheit.Dividieren(oberMenge.Convert(losgroesse.AktEinheit), losgroesse);
                if (MaterialFaktor != 0.0m)
                {
                    result = new WertEinheit(this.mengeVar.AktEinheit);
                    // n is how many mengeVar amounts fit into the material factor, truncated to an
                    // int. A factor of 10 with mengeVar 3 gives n = 3, and w = 7 then yields 7 / 3
                    // = 2.33.
                    var n = ((int)(this.materialfaktor / this.mengeVar.Wert));
                    // n is 0 when the factor is smaller than mengeVar.Wert. The fallback 0.1 then
                    // becomes 1 after the round-up below.
                    result.Wert = n != 0 ? w / n : 0.1m;
                    var numberRoundUp = result.Wert;
                    // Floor together with the fraction check rounds up whenever the fraction
                    // exceeds 0.000001, so 2.33 becomes 3 while 2.0000005 stays 2.
                    result.Wert = Convert.ToDecimal(Math.Floor(Convert.ToDouble(result.Wert)));
                    // Rotunden nach oben, bei mehr als 6 Nachkommastellen kann die Einheit zerstückelt werden
                    if ((numberRoundUp - (int)numberRoundUp) > 0.000001M)
                    {
                        result.Wert = result.Wert + 1;
                    }
                    return result;
                }
                else
                {
                    // Without a material factor the run count multiplies mengeVar directly and
                    // nothing is rounded.
                    return w * this.mengeVar;
                }
            }
            else if (materialBezug == MatBgBezug.BezugAufAusbringgröße || materialBezug == MatBgBezug.BezugAufLosgröße)
            {
                if (MaterialFaktor != 0.0m)
                {
                    result = new WertEinheit(this.mengeVar.AktEinheit);
                    var x = (int)((this.MaterialFaktor / this.mengeVar.Wert));
                    result.Wert = x != 0 ? mengeAGSoll / x : 0.1m;
                    var numberRoundUp = result.Wert;
                    result.Wert = Convert.ToDecimal(Math.Floor(Convert.ToDouble(result.Wert)));
                    // Rotunden nach oben, bei mehr als 6 Nachkommastellen kann die Einheit zerstückelt werden
                    if ((numberRoundUp - (int)numberRoundUp) > 0.000001M)
                    {
                        result.Wert = result.Wert + 1;
                    }
                    return result;
                }
                else
                {
                    return mengeAGSoll * this.mengeVar;
                }
            }
            else throw new ApplicationException(Sprachtools.Translate("Unbekannter Material- bzw. Baugruppenbezug"));
        }
        #region Kalkulationsfelder
        public WertEinheit MengeVar
        {
            get
            {
                return mengeVar;
            }
            set
            {
                mengeVar = value;
            }
        }

        public WertEinheit MengeFix
        {
            get
            {
                return mengeFix;
            }
            set
            {
                mengeFix = value;
            }
        }

        public decimal EK
        {
            get
            {
                return ek;
            }
            set
            {
                ek = value;
            }
        }

        public int PPSEinheitID
        {
            get 
            {
                return ppsEinheitID;
            }
            set
            {
                this.ppsEinheitID = value;
            }
        }

        public decimal KatalogartikelMenge
        {
            get
            {
                return katalogartikelMenge;
            }
            set
            {
                this.katalogartikelMenge = value;
            }
        }

        public string KatalogartikelEinheit
        {
            get
            {
                return katalogartikelEinheit;
            }
            set
            {
                this.katalogartikelEinheit = value;
            }
        }

        public int KalkAGGrundlagenID
        {
            get
            {
                return kalkAGGrundlagenID;
            }
            set
            {
                this.kalkAGGrundlagenID = value;
            }
        }

        public int MatPositionID
        {
            get
            {
                return matPosID;
            }
            set
            {
                this.matPosID = value;
            }
        }

        /// <summary>
        /// Einzelpreis der Materialkalk auf Ekzuvk
        /// WENN Einzelpreis nicht gegeben, wird ein Multiplikator von 1 zurückgegeben
        /// </summary>
        /// <returns>Faktor über welchen Einzelpreis gerechnet wird</returns>
        public decimal GetEKLzuVK(out bool found)
        {
            decimal multiplier = 1.0M;
            found = false;
            // The row is selected by this.ID through the kalkekp join, and only the first result
            // row is read. With several matching rows, the database's row order decides which one
            // is used.
            var sql = "SELECT ekf.fpfaktorekzuvk, ekf.bFaktorVkZuEk " +
                      "FROM kalkekp k " +
                      "JOIN lieferantenartikelstamm las ON las.lieferantenartikelstammid=k.katalogartikelid AND k.kalkMatGrundlagenID=" + this.ID +
                      " JOIN einkauffaktor ekf ON ekf.ekfaktorid=las.ekfaktorid";
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                if (rd.Read())
                {
                    bool negieren = false;
                    if(!rd.IsDBNull("bFaktorVkZuEk"))
                    {
                        negieren = rd.GetBoolean("bFaktorVkZuEk");
                    }
                    // Non-positive factors are replaced by 1, which also keeps the inversion below
                    // from dividing by zero.
                    multiplier = rd.GetNullsafeDecimal("fpfaktorekzuvk");
                    if(multiplier <= 0)
                    {
                        multiplier = 1.0M;
                    }
                    // With bFaktorVkZuEk set, the stored factor is inverted, so 1.25 becomes 0.8.
                    if (negieren)
                    {
                        multiplier = 1.0M / multiplier;
                    }
                    found = true;
                }
            }            
            return multiplier;
        }

        /// <summary>
        /// Materialfaktor wird als einheit zurückgegeben MaterialfaktorEinheit und materimengeVar mussen das gleiche Mengenband haben, sonst wird Ek nicht ausgewertet
        /// </summary>
        /// <returns>Materialfaktor mit der Einheit</returns>
        public WertEinheit GetMaterialFaktorMitEinheit()
        {
            // Default result: zero in mengeVar's unit, returned when no unit can be found (-1), so
            // callers still receive a value with a unit.
            WertEinheit tmp = new WertEinheit(0M, this.MengeVar.AktEinheit);
            int einheitsID = this.PPSEinheitID;
            if (einheitsID == 0) // Neu angelegte Kalkulation
            {
                einheitsID = KalkulationMatrix.GetPPSEinheitID(this.VariantenID);
            }
            if (einheitsID != -1)
            {
                tmp = new WertEinheit(this.MaterialFaktor, EinheitenTabelle.GetEinheitByID(einheitsID));
            }
            return tmp;
        }

        // Speichert die Eigenschaften KatalogartikelEinheit und KatalogartikelMenge, welche am EKP benötigt werden
        public void SaveKatalogartikelMengeUndEinheit(Kalkulation kalkulation)
        {
            // Only variant IDs above 1 are processed. Otherwise both catalogue fields stay
            // unchanged and nothing is saved.
            if (this.VariantenID > 1)
            {
                bool editmodeActivated = false;
                WertEinheit materialfaktor = this.GetMaterialFaktorMitEinheit();
                // Forcing the value to 1 makes katalogartikelMenge the catalogue quantity for one
                // PPS unit, which GetKatalogartikelMengeNachMengenstaffel later multiplies by a
                // total.
                materialfaktor.Wert = 1;

                Artikel variante = Artikel.Load(this.VariantenID);
                this.katalogartikelMenge = Kalkulation2.Kalkulator.PPS2EKEinheitKatalogartikel(variante, materialfaktor, this.LieferantID, this.KatalogartikelID, true);
                this.katalogartikelEinheit = Kalkulation2.Kalkulator.GetEinheitKatalogartikel(variante, this.LieferantID, this.KatalogartikelID, true);
                // Test ob aktuell ein anderer User diese Kalkulation bearbeitet.
                try
                {
                    // Edit mode is requested only when it is not already active, and it is left
                    // only if it was entered here, so a caller's open edit session survives.
                    if (!kalkulation.Editiermodus)
                    {
                        kalkulation.QueryEditmode();
                        editmodeActivated = true;
                    }
                    this.Save();
                    if (editmodeActivated)
                    {
                        kalkulation.LeaveEditmode();
                    }
                }
                catch (ApplicationException) { if (editmodeActivated) kalkulation.LeaveEditmode(); }
            }
        }

        // Diese Funktion berechnet, die in der jetzigen Einheit entsprechende Menge, für die Staffelung wieder
        // Beispiel: 300m liegen nicht im Staffelungsbereich, so werden 1.000m gesucht.
        // Diese werden berechnet: 1000 * 1m = 100cm -> 1000m = x -> 100000cm
        public decimal GetKatalogartikelMengeNachMengenstaffel(WertEinheit gesamtMenge)
        {
            // Assumes katalogartikelMenge holds the quantity per unit, as
            // SaveKatalogartikelMengeUndEinheit stores it.
            WertEinheit materialfaktor = this.GetMaterialFaktorMitEinheit(); // jetzige VKEinheit
            // jetzige VKEinheit -> VKEinheit
            gesamtMenge.ConvertTo(materialfaktor.AktEinheit);

            // Dann berechne die Katalogartikelmenge
            return this.katalogartikelMenge * gesamtMenge.Wert;
        }
        #endregion
    }

}
