/*
 * Represents a carrier with contact data, an address, optional shipping software and the list of
 * shipping methods that belong to it. A new carrier starts with an empty address and one default
 * method. A loaded carrier reads its columns, its software if that column is set and its address
 * by ID, then creates one Transportart per method row; each of these adds itself to the list.
 * SaveAdditionalData saves each method's text and the method itself, then the address.
 * LadenFromMatchcode finds a carrier by its match code.
 */
using System;
using Fenvito.Base;
using System.Data;
using System.Collections.Generic;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.AnschriftControls;

namespace Logistik.Transportdienste
{
    public class Transportdienst : FenvitoLockableDatenklasse
    {
        #region Membervariablen
        /// <summary>
        /// Null means no shipping software; GetSaveFields and LoadFields map this to a null
        /// TransportSoftwareID.
        /// </summary>
        private TransportSoftware tranportSoftware;
        /// <summary>
        /// Transportart constructors add themselves here and Transportart.DeleteImpl removes them.
        /// It is initialized here so the list exists before any constructor body runs.
        /// </summary>
        private List<Transportart> transportarten = new List<Transportart>();
        private Anschrift anschrift;
        /// <summary>
        /// New carriers start with a translated default name; LoadFields overwrites it for loaded
        /// ones.
        /// </summary>
        private string bezeichnung = Sprachtools.Translate("Neuer Transportdienst");
        private string email = "";
        private string fax = "";
        private string faxvorw = "";
        private string homepage = "";
        private string matchcode = "";
        private string notizen = "";
        private string postTrack = "";
        private string präTrack = "";
        private string tel = "";
        private string vorw = "";
        /// <summary>
        /// Source of the column names LoadFields reads most fields by; the aPreTrack, aPostTrack
        /// and TransportSoftwareID columns are read by literal name instead.
        /// </summary>
        private TransportdiensteTable table = Tables.Transportdienste;
        #endregion

        #region Konstruktoren
        public Transportdienst()
        {
            this.anschrift = new Anschrift();
            // The new method registers itself in transportarten from its own constructor, so the
            // result is discarded here; the field initializer has already created the list.
            new Transportart(this);
        }

        /// <summary>
        /// anschrift stays null in this constructor until LoadFields assigns it.
        /// </summary>
        public Transportdienst(int TransportdienstID) :
            base(TransportdienstID)
        { }
        #endregion

        #region Properties

        public Anschrift Anschrift
        {
            get
            {
                return this.anschrift;
            }
        }

        public List<Transportart> Transportarten
        {
            get
            {
                return transportarten;
            }
        }

        public TransportSoftware TransportSoftware
        {
            get
            {
                return this.tranportSoftware;
            }
            set
            {
                this.tranportSoftware = value;
            }
        }
        #endregion

        #region Eigenschaften

        public int TransportDienstID
        {
            get { return ID; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string Fax
        {
            get { return fax; }
            set { fax = value; }
        }

        public string FaxVorw
        {
            get { return faxvorw; }
            set { faxvorw = value; }
        }

        public string Hompage
        {
            get { return homepage; }
            set { homepage = value; }
        }

        public string MatchCode
        {
            get { return matchcode; }
            set { matchcode = value; }
        }

        public string Notizen
        {
            get { return notizen; }
            set { notizen = value; }
        }

        public string PräTrack
        {
            get { return präTrack; }
            set { präTrack = value; }
        }

        public string PostTrack
        {
            get { return postTrack; }
            set { postTrack = value; }
        }

        public string Tel
        {
            get { return tel; }
            set { tel = value; }
        }

        public string Vorw
        {
            get { return vorw; }
            set { vorw = value; }
        }
        #endregion

        #region Funktionen
        protected override void CreateEntityParameter(WindowsControlLibrary.Base.Helper.EntityParams Parms)
        {
            Parms.EntityBezeichnung = "Transportdienst";
            Parms.EntityGeschlecht = Geschlecht.Männlich;
            Parms.Tabelle = Tables.Transportdienste;
        }

        protected override Parameter[] GetSaveFields()
        {
            // Without shipping software TransportSoftwareID is saved as null.
            if (this.TransportSoftware == null)
            {
                Parameter[] para ={new Parameter("aBezeichnung", this.Bezeichnung),
							     new Parameter("aNotizen", this.Notizen),
							     new Parameter("aHomepage", this.Hompage),
							     new Parameter("aMatchCode", this.MatchCode),
                                 new Parameter("aVorw", this.Vorw),
							     new Parameter("aTel", this.Tel),
							     new Parameter("aEmail", this.Email),
							     new Parameter("aFaxVorw", this.FaxVorw),
							     new Parameter("aFax", this.Fax),
							     new Parameter("glanschriftID", this.Anschrift.AnschriftID),
							     new Parameter("aPreTrack", this.PräTrack),
							     new Parameter("aPostTrack", this.PostTrack),
                                 new Parameter("TransportSoftwareID", null)};
                return para;
            }
            else
            {
                // Same fields in the same order as the branch above; only the TransportSoftwareID
                // value differs.
                Parameter[] para ={new Parameter("aBezeichnung", this.Bezeichnung),
							     new Parameter("aNotizen", this.Notizen),
							     new Parameter("aHomepage", this.Hompage),
							     new Parameter("aMatchCode", this.MatchCode),
                                 new Parameter("aVorw", this.Vorw),
							     new Parameter("aTel", this.Tel),
							     new Parameter("aEmail", this.Email),
							     new Parameter("aFaxVorw", this.FaxVorw),
							     new Parameter("aFax", this.Fax),
							     new Parameter("glanschriftID", this.Anschrift.AnschriftID),
							     new Parameter("aPreTrack", this.PräTrack),
							     new Parameter("aPostTrack", this.PostTrack),
			                     new Parameter("TransportSoftwareID", tranportSoftware.ID)};
                return para;
            }
        }

        protected override void LoadFields(IDataReaderEx RD)
        {
            Bezeichnung = RD.GetString(table.aBezeichnung.ColumnName);
            Notizen = RD.GetString(table.aNotizen.ColumnName);
            Hompage = RD.GetString(table.aHomepage.ColumnName);
            MatchCode = RD.GetString(table.aMatchcode.ColumnName);
            Vorw = RD.GetString(table.aVorw.ColumnName);
            Tel = RD.GetString(table.aTel.ColumnName);
            Email = RD.GetString(table.aEmail.ColumnName);
            FaxVorw = RD.GetString(table.aFaxVorw.ColumnName);
            Fax = RD.GetString(table.aFax.ColumnName);
            PräTrack = RD.GetString("aPreTrack");
            PostTrack = RD.GetString("aPostTrack");
            // When the column is null the property keeps its previous value, which is null for a
            // carrier that has just been loaded.
            if (!RD.IsDBNull("TransportSoftwareID"))
            {
                this.TransportSoftware = new TransportSoftware(RD.GetInt32("TransportSoftwareID"));
            }
            anschrift = new Anschrift(RD.GetInt32(table.GlAnschriftID.ColumnName));
            // Method IDs come back as strings and are parsed one by one. The list is not cleared
            // first, so each load appends one new Transportart per row.
            var id = Db.getSingleColumn(
                "select glTransportartenID" +
                " from transportarten" +
                " where gltransportdienstID=" + ID,
                new Parameter[] { });
            foreach (string i in id)
            {
                new Transportart(this, int.Parse(i));
            }

        }

        /// <summary>
        /// Each method's text is saved before the method, because the method stores the text ID;
        /// the address is saved after all methods, and its ID (new for a new address) written to the
        /// carrier row.
        /// </summary>
        protected override void SaveAdditionalData()
        {
            foreach (Transportart t in this.Transportarten)
            {
                // Reading MehrsprachenText first fills an empty current-language text from its
                // RTF, so the converted plain text is saved too.
                t.MehrsprachenText.Save();
                t.Save();
            }
            Anschrift.Save();
            Db.UpdateValues("transportdienste", "glTransportdienstID=" + ID, new Parameter("glanschriftID", Anschrift.AnschriftID));
        }

        public static Transportdienst LadenFromMatchcode(User User, string Matchcode)
        {
            // Single quotes in the match code are doubled so they stay inside the SQL string
            // literal, and a null match code is searched as an empty one. The User passed in, not
            // User.Current, supplies the connection.
            string TrMatchCode = User.Datenbankverbindung.gettext("SELECT glTransportdienstID"
                + " FROM transportdienste"
                + " WHERE aMatchcode='" + (Matchcode ?? "").Replace("'", "''") + "'", new Parameter[] { });

            // A null result means no row matched; otherwise the returned ID text is parsed and a
            // carrier is loaded for that ID.
            if (TrMatchCode == null)
                return null;
            else
                return new Transportdienst(int.Parse(TrMatchCode));
        }
        #endregion

    }
}
