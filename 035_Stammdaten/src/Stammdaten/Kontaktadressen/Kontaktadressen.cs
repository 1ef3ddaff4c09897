/*
 * Represents one stored contact address: the person's name, company, phone numbers, e-mail, web
 * page, notes, birthday and private flag, plus a linked postal address and a picture. LoadFields
 * fills the fields from a reader row, and GetSaveFields turns them back into column parameters
 * through the same column descriptors in ka. The postal address and the picture are separate
 * objects. The address is created on first access and saved inside GetSaveFields so that its ID
 * can be written. The picture is saved in SaveAdditionalData after its ID is set to this record's
 * ID. Saving is refused when name, first name and company are all empty.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito.Dal.Schema;
using System.Drawing;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using Fenvito.Personen;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Stammdaten.Kontaktadressen
{
    /// <summary>
    /// Summary description for Kontaktadressen.
    /// </summary>
    public class Kontaktadressen : ZephirLockableDatenklasse, IPerson
    {
        /// <summary>
        /// Stays 0 until LoadFields reads the stored value; the Anschrift property uses it to
        /// choose between loading an existing address and creating an empty one.
        /// </summary>
        private int anschriftID = 0;

        /// <summary>
        /// Taken from User.Current when the object is built, not from the user argument of the
        /// constructors; LoadFields overwrites it with the stored owner, and GetSaveFields writes
        /// it back.
        /// </summary>
        private int userid = User.Current.UserID;
        /// <summary>
        /// Like titelid, converted with NullSafeID on save and read with GetNullsafeInt on load.
        /// </summary>
        private int anredeid = 0;
        private int titelid = 0;	
        private bool privat = true;
        private string name = "";			
        private string vorname = "";			
        private string firma = "";		
        private ZephirDate geburtstag;
        private string telefonvorw = "";
        private string telefon = "";
        private string faxvorw = "";
        private string fax = "";
        private string mobilvorw = "";
        private string mobil = "";
        private string email="";
        private string web="";
        private string notizen="";
        
        /// <summary>
        /// Created lazily by the Anschrift property and kept afterwards; GetSaveFields always goes
        /// through that property, so saving creates an address if none existed.
        /// </summary>
        private Anschrift anschrift = null;

        private DB_Connection dbConn;

        /// <summary>
        /// Column descriptors shared by GetSaveFields and LoadFields, so both sides address the
        /// same column names.
        /// </summary>
        private KontaktadressenTable ka = Tables.Kontaktadressen;
        private KontaktadressenbildTable kaB = Tables.Kontaktadressenbild;

        /// <summary>
        /// Built in every constructor, so the Image property can rely on it being set.
        /// </summary>
        private KontaktadressenImage image = null;
        private Kontaktdaten kontaktdaten = null;

        /// <summary>
        /// Gibt die Kontaktdaten zurück
        /// </summary>
        public Kontaktdaten Kontaktdaten
        {
            get
            {
                // The wrapper is created once with this instance and reused on later reads.
                if(kontaktdaten == null)
                    kontaktdaten = new KontaktadressenKontaktdaten(this);
                return kontaktdaten;
            }
        }

        /// <summary>
        /// Joins first name and surname with a single space and leaves out the company. For
        /// example, Vorname "Anna" and Name "" give "Anna " after the first step, and Trim turns
        /// that into "Anna"; both empty give "".
        /// </summary>
        public string VollName 
        {
            get
            {
                string tmp = "";
                if(Vorname != "")
                    tmp += Vorname + " ";
                if(Name != "")
                    tmp += Name + " ";
                return tmp.Trim();
            }
        }
        /// <summary>
        /// Gibt die UserID zurück
        /// </summary>
        public int UserID
        {
            // Read-only from outside; only the constructor initializer and LoadFields change it.
            get{return this.userid;}
        }

        /// <summary>
        /// Gibt zurück, ob dieser Datz auf privat gesetzt ist
        /// </summary>
        public bool Privat
        {
            get{return this.privat;}
            set{privat=value;}
        }

        /// <summary>
        /// Die AnredeID
        /// </summary>
        public int AnredeID
        {
            get { return this.anredeid; }
            set{this.anredeid = value;}
        }

        /// <summary>
        /// Die TitelID
        /// </summary>
        public int TitelID
        {
            get { return this.titelid; }
            set{this.titelid = value;}
        }

        /// <summary>
        /// Der Name
        /// </summary>
        public string Name
        {
            get{return this.name;}
            set{this.name = value;}
        }

        /// <summary>
        /// Der Vorname
        /// </summary>
        public string Vorname
        {
            get{return this.vorname;}
            set{this.vorname = value;}
        }

        /// <summary>
        /// Die Firma
        /// </summary>
        public string Firma
        {
            get{return this.firma;}
            set{this.firma = value;}
        }

        /// <summary>
        /// Gibt die Anschrift zurück. Wenn diese noch nicht geladen wurde, wird sie angelegt
        /// </summary>
        public Anschrift Anschrift
        {
            get
            {
                // Once an object exists it is returned as is, so a later change of anschriftID
                // does not replace it.
                if(anschrift == null)
                {
                    // A valid stored ID loads that address; otherwise a new empty one is made, and
                    // GetSaveFields saves it and writes its new ID into this record.
                    if(anschriftID.IsValidID())
                        anschrift = new Anschrift(this.anschriftID);
                    else
                        anschrift = new Anschrift();
                }
                return anschrift;
            }
        }

        /// <summary>
        /// Die Telefonvorwahl
        /// </summary>
        public string TelefonVorw
        {
            get{return this.telefonvorw;}
            set{this.telefonvorw = value;}
        }

        /// <summary>
        /// Die Telefonnummer
        /// </summary>
        public string Telefon
        {
            get {return this.telefon ;}
            set{this.telefon = value;}
        }

        /// <summary>
        /// Die FaxVorwahl
        /// </summary>
        public string FaxVorw
        {
            get{return this.faxvorw;}
            set{this.faxvorw = value;}
        }

        /// <summary>
        /// Die Faxnummer
        /// </summary>
        public string Fax
        {
            get{return this.fax;}
            set{fax=value;}
        }

        /// <summary>
        /// Die Mobilnummervorwahl
        /// </summary>
        public string MobilVorw
        {
            get{return this.mobilvorw;}
            set{this.mobilvorw = value;}
        }

        /// <summary>
        /// Die Mobilnrummer
        /// </summary>
        public string Mobil
        {
            get{return this.mobil;}
            set{this.mobil = value;}
        }

        /// <summary>
        /// die Email
        /// </summary>
        public string Email
        {
            get{return this.email;}
            set{this.email = value;}
        }

        /// <summary>
        /// Die Webseite
        /// </summary>
        public string Web
        {
            get{return this.web;}
            set{this.web = value;}
        }

        /// <summary>
        /// Das Geburtsdatum
        /// </summary>
        public ZephirDate Geburtstag
        {
            get{return this.geburtstag;}
            set{this.geburtstag = value;}
        }

        /// <summary>
        /// Die Notizen zu dieser Person
        /// </summary>
        public string Notizen
        {
            get{return this.notizen;}
            set{this.notizen=value;}
        }

        /// <summary>
        /// Das Bild für diesen Kontakt
        /// </summary>
        public Byte[] Image
        {
            // Passes straight through to the picture object, whose data is stored by
            // SaveAdditionalData, not by GetSaveFields.
            get { return image.ImageData; }
            set { image.ImageData = value;}
        }
        				
        /// <summary>
        /// The base part is built without an ID here, so the picture gets whatever base.ID holds at
        /// that moment; SaveAdditionalData updates the picture's ID before it is saved.
        /// </summary>
        public Kontaktadressen(User user)
        {
            dbConn = User.Current.Datenbankverbindung;
            image = new KontaktadressenImage(base.ID);
        }
        /// <summary>
        /// Konstruktorübergabe der ID
        /// </summary>
        /// <param name="id"></param>
        public Kontaktadressen(int id):this(User.Current, id)
        {
        }	
        

        /// <summary>
        /// Passes the record ID to the base class first, so base.ID already holds it when the
        /// picture object is created.
        /// </summary>
        public Kontaktadressen(User user, int id):base(id)
        {
            dbConn = User.Current.Datenbankverbindung;
            image = new KontaktadressenImage(base.ID);
        }

        /// <summary>
        /// Names the table this entity is stored in, together with its display label "Adressen" and
        /// that label's grammatical gender.
        /// </summary>
        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = Tables.Kontaktadressen;
            parms.EntityBezeichnung = "Adressen";
            parms.EntityGeschlecht = Geschlecht.Maennlich;
        }

        protected override void SaveAdditionalData()
        {
            // The ID given to the picture at construction may not be the record's current ID, for
            // example for a contact created without one, so it is set again right before saving.
            image.SetID(base.ID);
            image.Save();
        }

        /// <summary>
        /// Each parameter pairs a column of the Kontaktadressen table with a field. The address is
        /// stored only by its ID, so the Anschrift property is read here and creates the address
        /// object if needed; it is saved first, so that a new address has its ID.
        /// </summary>
        protected override Parameter[] GetSaveFields()
        {
            Anschrift.Save();
            // The order of parameters does not matter for the values, since each one names its own
            // column; the anrede and title IDs go through NullSafeID, matching GetNullsafeInt in
            // LoadFields.
            return new Parameter[]
				{
                           new Parameter(ka.UserID,userid),
						   new Parameter(ka.AnschriftID,Anschrift.ID),
						   new Parameter(ka.AnredeID,anredeid.NullSafeID()),
						   new Parameter(ka.TitelID,titelid.NullSafeID()),
						   new Parameter(ka.bPrivat,privat),
						   new Parameter(ka.aName,name),
						   new Parameter(ka.aVorname,vorname),
						   new Parameter(ka.aFirma,firma),
						   new Parameter(ka.aTelefonVorw,telefonvorw),
						   new Parameter(ka.aTelefon,Telefon),
						   new Parameter(ka.aFaxVorw,faxvorw),
						   new Parameter(ka.aFax,fax),
						   new Parameter(ka.aMobilVorw,mobilvorw),
						   new Parameter(ka.aMobil,mobil),
						   new Parameter(ka.aEmail,email),
						   new Parameter(ka.aWeb,web),
						   new Parameter(ka.aNotizen,notizen),
						   new Parameter(ka.dateGeburtstag,geburtstag),
				};
        }

        protected override void ValidateBeforeSave()
        {
            // Passes if any one of the three is non-empty, for example a company "X" with no name.
            // The check compares against "" exactly, so a value that is only spaces also passes.
            if(this.name == "" && this.vorname == "" && this.firma == "")
            {
                // The message goes through Sprachtools.Translate, so it appears in the user's
                // language.
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie sollten wenigstens einen Namen Vornamen oder eine Firma eingeben"));
            }
        }

        /// <summary>
        /// Only the address ID is read here; the Anschrift object itself is loaded on first access
        /// through the property.
        /// </summary>
        protected override void LoadFields(IDataReaderEx rd)
        {
            userid = rd.GetInt32(ka.UserID.ColumnName) ;
            privat = rd.GetBoolean(ka.bPrivat.ColumnName);
            // The anrede and title columns are read with the null-safe variant, while the owner,
            // private flag and address ID use plain getters.
            anredeid = rd.GetNullsafeInt(ka.AnredeID.ColumnName);
            titelid = rd.GetNullsafeInt(ka.TitelID.ColumnName) ;
            name =  rd.GetString(ka.aName.ColumnName) ;
            vorname = rd.GetString(ka.aVorname.ColumnName) ;
            firma = rd.GetString(ka.aFirma.ColumnName);
            anschriftID = rd.GetInt32(ka.AnschriftID.ColumnName);
            telefonvorw = rd.GetString(ka.aTelefonVorw.ColumnName) ;
            telefon = rd.GetString(ka.aTelefon.ColumnName) ;
            faxvorw = rd.GetString(ka.aFaxVorw.ColumnName) ;
            fax = rd.GetString(ka.aFax.ColumnName) ;
            mobilvorw = rd.GetString(ka.aMobilVorw.ColumnName);
            mobil = rd.GetString(ka.aMobil.ColumnName);
            email = rd.GetString(ka.aEmail.ColumnName);
            web = rd.GetString(ka.aWeb.ColumnName) ;
            notizen = rd.GetString(ka.aNotizen.ColumnName);
            geburtstag = rd.GetZephirDate(ka.dateGeburtstag.ColumnName);
        }
    }
}
