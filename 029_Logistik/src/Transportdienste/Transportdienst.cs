/*
 * Holds one transport service's contact details, tracking prefix and suffix, optional transport
 * software, address and list of transport kinds, and maps them to and from the Transportdienste
 * table by overriding the lockable base class. LoadFields copies columns from a data reader,
 * builds the address and software objects from their stored IDs, then queries the transportarten
 * rows that belong to this service. GetSaveFields supplies the 13 column values for the main row,
 * and SaveAdditionalData saves each transport kind and the address. LadenFromMatchcode resolves a
 * matchcode to an ID and loads through the ID constructor.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.Sql;

using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
namespace Transportdienste
{
	public class Transportdienst : ZephirLockableDatenklasse
	{
		private string matchcode="";
        /// <summary>
        /// Placeholder label for a record that has not been named yet; LoadFields overwrites it
        /// with the stored value.
        /// </summary>
        private string bezeichnung = "Neuer Transportdienst";
        private string notizen = "";
        private string homepage = "";
        private string vorw = "";
        private string tel = "";
        private string email = "";
        private string fax = "";
        private string faxvorw = "";
        private string präTrack = "";
        private string postTrack = "";

        /// <summary>
        /// Optional: null is saved as a null TransportSoftwareID, and LoadFields leaves it
        /// untouched when that column is DBNull.
        /// </summary>
        private TransportSoftware tranportSoftware;

        /// <summary>
        /// Untyped list, but SaveAdditionalData casts every element to Transportart, so only
        /// Transportart objects may be added.
        /// </summary>
        private IList transportarten = new ArrayList();
        private Anschrift anschrift;
        /// <summary>
        /// Schema descriptor whose column objects supply most of the column names read in
        /// LoadFields.
        /// </summary>
        private TransportdiensteTable table=Tables.Transportdienste;
		public string MatchCode
		{
			get{return this.matchcode;}
			set{this.matchcode=value;}
		}

		public string Bezeichnung
		{
			get{return this.bezeichnung;}
			set{this.bezeichnung=value;}
		}
		public string Notizen
		{
			get{return this.notizen;}
			set{this.notizen=value;}
		}

		/// <summary>
		/// Backs the aHomepage column in both GetSaveFields and LoadFields.
		/// </summary>
		public string Hompage
		{
			get{return this.homepage;}
			set{this.homepage=value;}
		}

		public string Vorw
		{
			get{return this.vorw;}
			set{this.vorw=value;}
		}

		public string Tel
		{
			get{return this.tel;}
			set{this.tel=value;}
		}

		public string Email
		{
			get{return this.email;}
			set{this.email=value;}
		}

		public string Fax
		{
			get{return this.fax;}
			set{this.fax=value;}
		}

        /// <summary>
        /// Stored in column aPostTrack.
        /// </summary>
        public string PostTrack
        {
            get { return postTrack; }
            set { postTrack = value; }
        }

        /// <summary>
        /// Stored in column aPreTrack.
        /// </summary>
        public string PräTrack
        {
            get { return präTrack; }
            set { präTrack = value; }
        }

        public string FaxVorw
        {
            get { return faxvorw; }
            set { faxvorw = value; }
        }

		public Anschrift Anschrift
		{
			get
			{
				return this.anschrift;
			}
		}

		/// <summary>
		/// Returns the live list, so items a caller adds here are saved by SaveAdditionalData.
		/// </summary>
		public IList Transportarten
		{
			get
			{
				return this.transportarten;
			}
		}

        public TransportSoftware TransportSoftware
        {
            get
            {
                return tranportSoftware;
            }
            set
            {
                tranportSoftware = value;
            }
        }

        public int TransportDienstID
        {
            get { return base.ID; }
        }
        /// <summary>
        /// Backslashes and single quotes are doubled before the value goes into the SQL literal, so
        /// O'Neil becomes O''Neil; a null matchcode is searched as an empty string. Returns null
        /// when the query yields null, and int.Parse throws if the returned text is not an integer.
        /// </summary>
        public static Transportdienst LadenFromMatchcode(User user,string matchcode)
        {
            string escaped = (matchcode ?? "").Replace("\\", "\\\\").Replace("'", "''");
            string id = user.Datenbankverbindung.gettext("select gltransportdienstID from Transportdienste where aMatchcode='" + escaped + "'");

            if (id != null)
            {
                return new Transportdienst(int.Parse(id));
            }
            return null;
        }
		/// <summary>
		/// A new record gets a fresh Anschrift so that GetSaveFields can read its AnschriftID and
		/// SaveAdditionalData can save it.
		/// </summary>
		public Transportdienst() : base()
		{
		    anschrift = new Anschrift();
            Transportart magic=new Transportart(this);
        }

		public Transportdienst(int transportdienstID):base(transportdienstID)
		{}

        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.EntityBezeichnung = "Transportdienst";
            parms.EntityGeschlecht = Geschlecht.Kein;
            parms.Tabelle = Tables.Transportdienste;
        }
        
        /// <summary>
        /// Both arrays list the same 13 columns in the same order; only the last value differs,
        /// null without software, so tranportSoftware is dereferenced only when it is set.
        /// </summary>
        protected override DatabaseLibrary.Parameter[] GetSaveFields()
        {
            if (TransportSoftware == null)
            {
                return new Parameter[13] {
                 new Parameter("aBezeichnung", Bezeichnung),
                 new Parameter("aNotizen", Notizen),
                 new Parameter("aHomepage", Hompage),
                 new Parameter("aMatchCode", MatchCode),
                 new Parameter("aVorw", Vorw),
                 new Parameter("aTel", Tel),
                 new Parameter("aEmail", Email),
                 new Parameter("aFaxVorw", FaxVorw),
                 new Parameter("aFax", Fax),
                 new Parameter("glanschriftID", Anschrift.AnschriftID),
                 new Parameter("aPreTrack",PräTrack),
                 new Parameter("aPostTrack",PostTrack),
                 new Parameter("TransportSoftwareID",null)};
            }

            return new Parameter[13] {
                 new Parameter("aBezeichnung", Bezeichnung),
                 new Parameter("aNotizen", Notizen),
                 new Parameter("aHomepage", Hompage),
                 new Parameter("aMatchCode", MatchCode),
                 new Parameter("aVorw", Vorw),
                 new Parameter("aTel", Tel),
                 new Parameter("aEmail", Email),
                 new Parameter("aFaxVorw", FaxVorw),
                 new Parameter("aFax", Fax),
                 new Parameter("glanschriftID", Anschrift.AnschriftID),
                 new Parameter("aPreTrack",PräTrack),
                 new Parameter("aPostTrack",PostTrack),
                 new Parameter("TransportSoftwareID",tranportSoftware.ID)
                 };
        }

        /// <summary>
        /// Transport kinds are saved first, then the address; when this runs relative to the main
        /// row is decided by the base class.
        /// </summary>
        protected override void SaveAdditionalData()
        {
            foreach (Transportart tr in Transportarten)
                tr.Save();
            Anschrift.Save();
        }

        /// <summary>
        /// Track and software columns are read by literal name, the rest through the table
        /// descriptor; the track names must match those in GetSaveFields.
        /// </summary>
        protected override void LoadFields(IDataReaderEx rd)
        {
            this.Bezeichnung = rd.GetString(this.table.aBezeichnung.ColumnName);
            this.Notizen = rd.GetString(this.table.aNotizen.ColumnName);
            this.Hompage = rd.GetString(this.table.aHomepage.ColumnName);
            this.MatchCode = rd.GetString(this.table.aMatchcode.ColumnName);
            this.Vorw = rd.GetString(this.table.aVorw.ColumnName);
            this.Tel = rd.GetString(this.table.aTel.ColumnName);
            this.Email = rd.GetString(this.table.aEmail.ColumnName);
            this.FaxVorw = rd.GetString(this.table.aFaxVorw.ColumnName);
            this.Fax = rd.GetString(this.table.aFax.ColumnName);
            this.PräTrack = rd.GetString("aPreTrack");
            this.PostTrack = rd.GetString("aPostTrack");

            if (!rd.IsDBNull("TransportSoftwareID"))
            {
                this.TransportSoftware = new TransportSoftware(rd.GetInt32("TransportSoftwareID"));
            }

            // Replaces the address with the one referenced by the row's glAnschriftID.
            this.anschrift = new Anschrift(rd.GetInt32(this.table.GlAnschriftID.ColumnName));

            // ID is an int, so it is concatenated directly; the IDs come back as strings and are
            // parsed one by one, each Transportart receiving this service as its owner.
            IList IDs = this.Db.getSingleColumn("select glTransportartenID from transportarten where gltransportdienstID=" + ID);
            foreach (string id in IDs)
            {
                Transportart transportart = new Transportart(this, int.Parse(id));
            }
        }
        
    }
}
