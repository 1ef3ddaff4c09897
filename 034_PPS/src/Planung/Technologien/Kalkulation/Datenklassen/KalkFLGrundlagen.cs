/*
 * Holds one external-service row of an operation costing, read from and written to the
 * Kalkflgrundlagen table through the base class's LoadFields and GetSaveFields pair.
 * FaktorZuPPSeinheit reports a stored 0 as 1. ToString builds a display line from the target
 * quantity, the unit price and the client currency, and appends the minimum order value when the
 * costs do not exceed it. Supplied parts are fetched lazily through the operation behind techPosID
 * unless the supplied-parts value is -1.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen;

using WaWi.Artikel.Artikelstamm;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;

namespace PPS.Planung.Technologien.Kalkulation.Datenklassen
{
    /// <summary>
    /// Fremdleistung einer Arbeitsgangkalkulation.
    /// </summary>
    public class KalkFLGrundlagen: ZephirDatenklasse
    {
        #region Globale Variablen
        private  string artikelNummer = "";
        private  string artikelBezeichnung = "";
		/// <summary>
		/// Defaults to 1; the property reports 1 when it is 0, but GetSaveFields writes this raw
		/// field.
		/// </summary>
		private decimal faktorZuPPSeinheit = 1;
        private string lieferant = "";
        private decimal ek;
        private int kalkAGGrundlagenID;
        private decimal kosten;
        private int rabattID;
        private int techPosID;
        private int lieferantenID;
        private WertEinheit lieferzeit;
        /// <summary>
        /// Saved as Beistellwert and reloaded from beistellwert; the value -1 makes Beistellungen
        /// return null.
        /// </summary>
        private decimal wertBeistellungen;
        /// <summary>
        /// Cache behind Beistellungen that stays null until the first read or an explicit set.
        /// </summary>
        private List<BeistellartikelObjekt> beistellungen;
		/// <summary>
		/// Read by ToString for the currency; it stays null when no user was current at
		/// construction.
		/// </summary>
		private User user = null;
		public PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen.KalkEKP EKP = null;
        #endregion

        #region Eigenschaften
		public int LieferantenID
		{
			get { return lieferantenID; }
			set { lieferantenID = value; }
		}

        public string Lieferant
		{
			get { return lieferant; }
			set { lieferant = value; }
		}

        public WertEinheit Lieferzeit
        {
            get { return lieferzeit; }
            set { lieferzeit = value; }
        }

        public decimal EK
        {
            get { return ek; }
            set { ek = value; }
        }

        public int TechPosID
        {
            get { return techPosID; }
            set { techPosID = value; }
        }

        public decimal Kosten
        {
            get { return kosten; }
            set { kosten = value; }
        }

        public string ArtikelNummer
        {
			get{return artikelNummer;}
			set{artikelNummer = value;}
		}

		public string ArtikelBezeichnung
		{
			get{return artikelBezeichnung;}
			set{artikelBezeichnung = value;}
		}

		public int KalkAGGrundlagenID
		{
			get { return kalkAGGrundlagenID; }
			set { kalkAGGrundlagenID = value; }
		}

		public int RabattID
		{
			get { return rabattID; }
			set { rabattID = value; }
		}

		public decimal FaktorZuPPSeinheit
		{
			// Example: a stored 0 reads as 1, while a stored 2.5 reads as 2.5.
			get { return (this.faktorZuPPSeinheit == 0) ? 1 : this.faktorZuPPSeinheit; }
			set { this.faktorZuPPSeinheit = value; }
		}

        public decimal WertBeistellungen
        {
            get
            {
                return wertBeistellungen;
            }
            set
            {
                wertBeistellungen = value;
            }
        }

        public List<BeistellartikelObjekt> Beistellungen
        {
            get
            {
                // A supplied-parts value of -1 marks that no supplied parts apply; otherwise the
                // assigned list is returned, or fetched once from the database when none is set.
                if (wertBeistellungen == -1)
                    return null;
                else
                    return beistellungen ?? (beistellungen = BeistellungenLaden());
            }
            set
            {
                beistellungen = value;
            }
        }

        #endregion

        #region Konstruktoren und Destruktoren
            /// <summary>
            /// Konstruktor benötigt für Templateklasse.
            /// </summary>
            /// <param name="parent">Kalkulationsarbeitsgang.</param>
        public KalkFLGrundlagen(KalkAGGrundlagen parent):base(parent)
        {
            // The user is captured only when one is logged in; otherwise the field stays null.
            if (User.Current == null) return;
            user = User.Current;
        }

		/// <summary>
		/// Konstruktor für eine Kalkulationsfremdleistung.
		/// </summary>
		/// <param name="parent">Kalkulationsarbeitsgang.</param>
		/// <param name="id">ID Kalkulationsfremdleistung.</param>
		public KalkFLGrundlagen(KalkAGGrundlagen parent, int id):base(parent,id)
		{
            if (User.Current == null) return;
            user = User.Current;
		}

		/// <summary>
		/// Konstruktor für eine Kalkulationsfremdleistung mit ausgewählten Feldern.
		/// </summary>
		/// <param name="parent">Kalkulationsarbeitsgang.</param>
		/// <param name="id">ID Kalkulationsfremdleistung.</param>
		/// <param name="rd">DataReader.</param>
		public KalkFLGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd):base(parent,rd,id)
		{
            if (User.Current == null) return;
            user = User.Current;
		}
		#endregion

		#region Virtuelle Methoden

		protected override void CreateEntityParameter(EntityParams parms)
		{
			// Binds the entity to the Kalkflgrundlagen table and sets its display name and
			// grammatical gender for the base class.
			parms.Tabelle = Schema.Tables.Kalkflgrundlagen;
			parms.EntityBezeichnung		= "Fremdleistungkalkulationgrundlage";
			parms.EntityGeschlecht		= Geschlecht.Neutral;
		}

		protected override Parameter[] GetSaveFields()
		{
			// Only these eight values are persisted, with names matching LoadFields; the supplier
			// name, EK, costs and delivery time stay in memory only.
			return new Parameter[]{new Parameter("aArtikelnummer",artikelNummer),
									  new Parameter("aArtikelbezeichnung",artikelBezeichnung),
									  new Parameter("kalkAGGrundlagenID",kalkAGGrundlagenID),
									  new Parameter("techposID",techPosID),
									  new Parameter("lieferantenID",lieferantenID),
									  new Parameter("RabattID",rabattID),
									  new Parameter("Beistellwert",this.wertBeistellungen),
                                      new Parameter("fpFaktorZuPPSeinheit",this.faktorZuPPSeinheit)

		};
		}

		protected override void LoadFields(IDataReaderEx rd)
        {
            // Text and reference columns use the null-safe readers, while kalkAGGrundlagenID,
            // RabattID and beistellwert use the plain readers.
            this.ArtikelNummer = rd.GetNullsafeString("aArtikelnummer");
            this.ArtikelBezeichnung = rd.GetNullsafeString("aArtikelbezeichnung");
            this.KalkAGGrundlagenID = rd.GetInt32("kalkAGGrundlagenID");
            this.TechPosID = rd.GetNullsafeInt("techposID");
            this.LieferantenID = rd.GetNullsafeInt("lieferantenID");
            this.rabattID = rd.GetInt32("RabattID");
            this.wertBeistellungen = rd.GetDecimal("beistellwert");
            // The factor is read as a decimal, so any fractional part stored in this column is
            // kept in the loaded value.
            this.faktorZuPPSeinheit = rd.GetDecimal("fpFaktorZuPPSeinheit");
		}

		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave ();
		}
		#endregion

		/// <summary>
		/// The quantity is the operation's target quantity passed in and is formatted with the PPS
		/// quantity decimals, and the price with the PPS unit-price decimals.
		/// </summary>
		public string ToString(decimal mengeAGSoll)
		{
			string s = Sprachtools.Translate("Lieferant") + ": " +
				this.Lieferant +
				" - " +
                mengeAGSoll.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " * " +
                this.EK.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()) + " " + 
				((this.user.Mandant.Währung.WKZ == "")? this.user.Mandant.Währung.Kurzbez : this.user.Mandant.Währung.WKZ);
            // The note is added only when EKP is set and the costs are at or below its
            // MindestBestellwert, for example costs of 40 against a minimum of 50; the amount uses
            // the sales-price decimals.
            if(EKP != null)
                if(kosten <= EKP.MindestBestellwert)
                    s += " (" + Sprachtools.Translate("Mindestbestellwert:") + " " + EKP.MindestBestellwert.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK.ToString()) +
                        " " + ((this.user.Mandant.Währung.WKZ == "") ? this.user.Mandant.Währung.Kurzbez : this.user.Mandant.Währung.WKZ) + ")";
            return s;
		}

        /// <summary>
        /// Returns null when the position has no matching operation; any error is rethrown as a
        /// plain Exception whose message includes the original exception's text.
        /// </summary>
        private List<BeistellartikelObjekt> BeistellungenLaden()
        {
            try
            {
                
                //Zuerst die Arbeitsgang ermitteln
                int nArbeitsgang=-1;
                // The position's component ID is joined to the operation table, which gives the
                // operation for techPosID; only the first row is read.
                using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT arbeitsgangid FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid=" + techPosID.ToString()))
                {
                    if (!rd.Read())
                        return null;
                    
                    nArbeitsgang = rd.GetInt32("arbeitsgangid");
                }

                if (nArbeitsgang == -1)
                return null;

                //die Beistellungen suchen
                return BeistellartikelObjekt.GetBeistellartikelZuArbeitsgang(nArbeitsgang);
                
            }
            catch (Exception ex)
            {
                throw new Exception("Fehler bei der Abfrage der Beistellungen:" + ex);
            }

        }
    }
}
