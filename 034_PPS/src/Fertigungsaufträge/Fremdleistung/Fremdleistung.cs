/*
 * Links a manufacturing order position to one purchase order document and one article position in
 * it, plus an optional purchase suggestion, and stores these IDs as a row in the Fremdleistung
 * table. New links are built from live objects, while the ID constructor and LoadFields fill in
 * the stored IDs. The order document and its position are loaded lazily from their IDs and cached
 * unless UseCache is off. Follow-up positions and external goods receipts are then found through
 * the cached article position. Deletion refuses when goods have already arrived, and otherwise
 * asks the user whether to remove the linked order too.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Betriebskalender;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Bedarfsliste;
using WaWi.Belege.Interfaces;
using Fenvito.Dal;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge.Fremdleistung
{

    public class Fremdleistung : ZephirDatenklasse
    {
        private int fapID;
        private int bestellBelegID;
        private int bestellArtikelPositionID;
        /// <summary>
        /// Holds 0 when no purchase suggestion was passed in.
        /// </summary>
        private int einkaufsvorschlagID;
        private FertigungsauftragPosition fap;

        private BelegBase bestellBeleg;
        private BasisArtikelPosition bestellArtikelPosition;
        /// <summary>
        /// When false, each access to BestellBeleg or BestellArtikelPosition loads a new object
        /// instead of reusing a stored one.
        /// </summary>
        private bool useCache = true;
        #region Konstructoren
        /// <summary>
        /// Only IDs are taken from the position, suggestion and document, except that the document
        /// is kept as the cached BestellBeleg if it is a BelegBase. Otherwise the cache stays null
        /// and is filled from bestellBelegID on first access.
        /// </summary>
        public Fremdleistung(FertigungsauftragPosition parent, IBeleg beleg, BasisArtikelPosition bap, Einkaufsvorschlag ev)
            : base(parent)
        {
            fap = parent;
            fapID = parent.ID;
            bestellBeleg = beleg as BelegBase;
            bestellBelegID = beleg.ID;
            bestellArtikelPositionID = bap.ID;
            einkaufsvorschlagID = ev != null ? ev.ID : 0;
        }

        /// <summary>
        /// Only the parent is set here; the other IDs come from LoadFields.
        /// </summary>
        public Fremdleistung(FertigungsauftragPosition parent, int ID)
            : base(parent, ID)
        {
            fap = parent;
        }
        #endregion

        #region Hilfsroutinen
        public bool ExistiertInDatenbank()
        {
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT flid FROM fremdleistung WHERE flid = " + ID.ToString()))
            {
                // True as soon as one row exists; the reader is closed on leaving this block.
                return rd.Read();
            }
        }
        /// <summary>
        /// True if at least one external service row references the given manufacturing order
        /// position.
        /// </summary>
        public static bool ExistiertInDatenbank(int fapID)
        {
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
            "SELECT flid FROM fremdleistung WHERE fapid = " + fapID.ToString()))
            {
                return rd.Read();
            }
        }
        /// <summary>
        /// The next access then reloads both objects from the stored IDs.
        /// </summary>
        public void ClearCache()
        {
            bestellArtikelPosition = null;
            bestellBeleg = null;
        }
        #endregion

        #region Eigenschaften

        public int FapID { get { return fapID; } }
        public int BestellBelegID { get { return bestellBelegID; } }

        /// <summary>
        /// The cache is cleared on every assignment, so turning caching back on cannot return an
        /// object that was loaded before caching was turned off.
        /// </summary>
        public bool UseCache
        {
            get { return useCache; }
            set
            {
                ClearCache();
                useCache = value;
            }
        }


        /// <summary>
        /// With caching on, the first read loads the document and later reads return that same
        /// instance until ClearCache runs.
        /// </summary>
        public BelegBase BestellBeleg
        {
            get
            {
                if (!useCache)
                {
                    return BelegController.BelegLaden(bestellBelegID);
                }

                if (bestellBeleg == null)
                {
                    bestellBeleg = BelegController.BelegLaden(bestellBelegID);
                }
                return bestellBeleg;
            }
        }
        /// <summary>
        /// This reads through BestellBeleg, so it follows the same caching mode as the document.
        /// </summary>
        public BasisArtikelPosition BestellArtikelPosition
        {
            get
            {
                if (!useCache)
                {
                    return BestellBeleg.GetBasisArtikelPositionByID(bestellArtikelPositionID);
                }

                if (bestellArtikelPosition == null)
                {
                    bestellArtikelPosition = BestellBeleg.GetBasisArtikelPositionByID(bestellArtikelPositionID);
                }
                return bestellArtikelPosition;
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when no article position is available; otherwise
        /// it returns follow-up positions found from the order position for document type
        /// Bestellung.
        /// </summary>
        public List<FolgeArtikelPosition> FolgeArtikelPositionen
        {
            get
            {
                return BestellArtikelPosition == null ? null : BelegSuche.FolgeBelegPositionenFinden(BestellArtikelPosition.ID, BelegTyp.Bestellung);
            }
        }

        /// <summary>
        /// Same lookup as FolgeArtikelPositionen, but for external goods receipt positions.
        /// </summary>
        public List<FolgeArtikelPosition> FLWarenBewegungen
        {
            get
            {
                return BestellArtikelPosition == null ? null :
                    BelegSuche.FolgeBelegPositionenFinden(BestellArtikelPosition.ID, BelegTyp.WareneingangExtern);
            }
        }

        #endregion

        #region Überschriebene Methoden
        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Fremdleistung;
            parms.EntityBezeichnung = "Fremdleistung";
            parms.EntityGeschlecht = Geschlecht.W;
        }


        /// <summary>
        /// These column names must match the ones read in LoadFields, including the spelling
        /// EinkaufvorschlagID.
        /// </summary>
        protected override Parameter[] GetSaveFields()
        {
            return new[]{
                               new Parameter("FAPID",                fapID),
                               new Parameter("BestellBelegID",       bestellBelegID),
                               new Parameter("BAPID",                bestellArtikelPositionID),
                               new Parameter("EinkaufvorschlagID",   einkaufsvorschlagID)
                   };
        }

        protected override void LoadFields(IDataReaderEx rd)
        {
            fapID = rd.GetInt32("FAPID");
            bestellBelegID = rd.GetInt32("BestellBelegID");
            bestellArtikelPositionID = rd.GetInt32("BAPID");
            einkaufsvorschlagID = rd.GetInt32("EinkaufvorschlagID");
            // The cached objects may belong to the previous IDs, so they are dropped after every
            // load.
            ClearCache();
        }

        protected override void DeleteImpl()
        {
            base.DeleteImpl();

            // A positive actual quantity on the parent position blocks deletion with an exception,
            // so no prompt is shown in that case.
            if (fap.IstMenge.Wert > 0)
            {
                throw new ApplicationException(
                    Sprachtools.Translate("Die Fremdleistung kann nicht gelöscht werden, da für Sie bereits ein Wareneingang vorhanden ist!"));
            }
            else if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                Sprachtools.Translate("Zu dieser Fremdleistung besteht schon eine Bestellung. " +
                                      "Soll diese Bestellung für diese Fremdleistung gelöscht werden?"),
                                      Sprachtools.S_Frage,
                                      MessageBoxButtons.YesNo,
                                      MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Edit mode is requested before the linked order is deleted; answering No leaves
                // the order in place.
                BestellBeleg.QueryEditmode(false);
                BestellBeleg.Delete(true);
            }
        }
        #endregion
    }
}
