/*
 * Represents one contact person of a business partner as an object backed by one row of the
 * ansprechpartner table, with lookups for salutation, title and language joined in. An object
 * comes from one of two paths. The firm constructor inserts a new row and copies defaults from the
 * template contact of the firm type. The loading constructors read an existing row through Reload.
 * Edits change plain fields, and Save writes them back in one transaction together with the
 * address; the freight columns follow in SaveFrachtpostCodierung. The VDA code is kept as a plant
 * part of up to 3 characters and an unloading point of up to 5, and saving a code clears the same
 * code on contacts of related customers.
 */
using WindowsControlLibrary.Benutzerverwaltung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using Fenvito.Personen;
using DatabaseLibrary.Base;
using System;
using System.Collections.Generic;
using System.Text;

using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.AnschriftControls;



namespace WaWi.Geschäftspartner.Ansprechpartner
{
    public partial class Ansprechpartner : IPerson, IDatensatz, IDatabaseRow
    {

        /// <summary>
        /// The current user when the object is built; the category list is created with it.
        /// </summary>
        private readonly Benutzerverwaltung.User user;
        /// <summary>
        /// Connection taken from that user; every read, write and transaction of this object runs
        /// on it.
        /// </summary>
        private readonly DB_Connection dbConn;
        /// <summary>
        /// Set only by SetModified, not by any property setter; Save, Delete and Reject reset it to
        /// false.
        /// </summary>
        private bool modified;
        /// <summary>
        /// True only for a contact made by the firm constructor, until the first successful Save;
        /// while true, Delete works outside the firm's edit mode and Reject deletes the row.
        /// </summary>
        private bool isnew;
        /// <summary>
        /// Set once Delete has removed the row.
        /// </summary>
        private bool deleted;

        /// <summary>
        /// Primary key AnspID of the row; the image, the category list and every update use it.
        /// </summary>
        private int anspid;
         /// <summary>
         /// ID of the owning business partner (column kundenID); Firma loads the partner from it on
         /// demand.
         /// </summary>
         private int kundenid;


        /// <summary>
        /// Text fields start as empty strings; the setters store whatever they are given, including
        /// null.
        /// </summary>
        private string sprache = "";
        private string funktion = "";
        private string anrede = "";
        private string briefanrede = "";
        private string textanrede = "";
        private string titel = "";
        private string vorname = "";
        private string nachname = "";
        private string handy = "";
        private string handyvorw = "";
        private string vorw = "";
        private string telefon = "";
        private string faxvorw = "";
        private string fax = "";
        private string email = "";
        private string notizen = "";
        private string firmbez1 = "";
        private string firmbez2 = "";
        private string firmbez3 = "";

        /// <summary>
        /// Cached address, filled lazily by the Anschrift property.
        /// </summary>
        private Anschrift anschrift;
        private string frachtplz = "";
        private string frachtfpz = "";
        private string frachtstrasse = "";
        private string frachthausnr = "";
        /// <summary>
        /// Plant part (at most 3 characters) and unloading point part (at most 5) of the VDA code;
        /// vdaCode joins and splits them.
        /// </summary>
        private string vdaWerk="";
        private string vdaAbladestelle="";
        /// <summary>
        /// Foreign keys into sprache, anrede and titel as joined by Reload; BetreuerID is stored in
        /// column PersID.
        /// </summary>
        private int sprachid;
        private int anredeid;
        private int titelid;
        private bool bAnzeigen;
        private int betreuerid;
        
        /// <summary>
        /// Blocking and document flags, each stored in a column named with a b prefix, such as
        /// bPostSperre.
        /// </summary>
        private bool postsperre;
        private bool mailsperre;
        private bool faxsperre;
        private bool auftrag;
        private bool angebot;
        private bool rechnung;
        private bool rueckgabe;
        private bool lieferschein;
        private bool gutschrift;
        private bool versandinfo;
        private bool mahnung;
        private bool post;
        private bool perfax;
        private bool peremail;
        private bool archiviert;

        private Fenvito.Personen.Kontaktdaten kontaktdaten;
        /// <summary>
        /// Birthday, read from and written to column dateGeburtstag.
        /// </summary>
        public DatabaseLibrary.ZephirDate Geburtstag;


        /// <summary>
        /// Combined VDA code of at most 8 characters, stored in column aVDAcode. The getter trims
        /// both stored parts and pads the plant part to exactly 3 characters. It then appends up to
        /// 5 characters of the unloading point and trims the result, so plant "AB" and unloading
        /// point "12345" give "AB 12345". The setter splits the first 8 characters of a value at
        /// position 3, so "ABCDEFGHIJ" gives plant "ABC" and unloading point "DEFGH"; null clears
        /// both parts.
        /// </summary>
        private string vdaCode
        {
            get{
                vdaWerk=vdaWerk.Trim();
                vdaAbladestelle=vdaAbladestelle.Trim();
                string vda="";
                // Always adds three characters, using spaces where the plant part is short, so the
                // unloading point starts at position 3 as the setter expects.
                for (int i=0;i<3;i++){
                    vda+= vdaWerk.Length>i? vdaWerk[i] : ' ';
                }
                for (int i=0;i<5 && i< vdaAbladestelle.Length;i++){
                    vda+=vdaAbladestelle[i];
                }
                return vda.Trim();
        
            }
            set{
                this.vdaAbladestelle="";
                this.vdaWerk="";
                if (value!=null){
                    for (int i=0;i<8&&i<value.Length;i++){
                        if (i<3){
                            this.vdaWerk+=value[i];
                        }else{
                            this.vdaAbladestelle+=value[i];
                        }
                    }
                }
                this.vdaWerk=this.vdaWerk.Trim();
                this.vdaAbladestelle=this.vdaAbladestelle.Trim();
             }
        }


        /// <summary>
        /// Created on first access as an AnsprechpartnerKontaktdaten over this object and reused
        /// afterwards.
        /// </summary>
        public Fenvito.Personen.Kontaktdaten Kontaktdaten
        {

            get
            {
                if (kontaktdaten==null )
                    kontaktdaten = new AnsprechpartnerKontaktdaten(this);
                return kontaktdaten;
            }
        }

        public string Sprache
        {
            get
            {
                return sprache;
            }
            set
            {
                sprache = value;
            }
        }

        public string Funktion
        {
            get
            {
                return funktion;
            }
            set
            {
                funktion = value;
            }
        }

        public int SprachID
        {
            get
            {
                return sprachid;
            }
            set
            {
                sprachid = value;
            }
        }

        public string Anrede
        {
            get
            {
                return (anrede);
            }
            set
            {
                anrede = value;
            }
        }

        public string Briefanrede
        {
            get
            {
                return briefanrede;
            }
            set
            {
                briefanrede = value;
            }
        }

        public string Textanrede
        {
            get
            {
                return textanrede;
            }
            set
            {
                textanrede = value;
            }
        }

        public int AnredeID
        {
            get
            {
                return anredeid;
            }
            set
            {
                anredeid = value;
            }
        }

        public string Titel
        {
            get
            {
                return titel;
            }
            set
            {
                titel = value;
            }
        }

        public int TitelID
        {
            get
            {
                return titelid;
            }
            set
            {
                titelid = value;
            }
        }

        public int BetreuerID
        {
            get
            {
                return betreuerid;
            }
            set
            {
                betreuerid = value;
            }
        }

        public string Vorname
        {
            get
            {
                return vorname;
            }
            set
            {
                vorname = value;
            }
        }

        public string Nachname
        {
            get
            {
                return (nachname );
            }
            set
            {
                nachname = value;
            }
        }


        public string Handy
        {
            get
            {
                return handy;
            }
            set
            {
                handy = value;
            }
        }

        public string HandyVorw
        {
            get
            {
                return handyvorw;
            }
            set
            {
                handyvorw = value;
            }
        }

        public string Vorw
        {
            get
            {
                return vorw;
            }
            set
            {
                vorw = value;
            }
        }

        public string Telefon
        {
            get
            {
                return telefon;
            }
            set
            {
                telefon = value;
            }
        }

        public string FaxVorw
        {
            get
            {
                return faxvorw;
            }
            set
            {
                faxvorw = value;
            }
        }

        public string Fax
        {
            get
            {
                return fax;
            }
            set
            {
                fax = value;
            }
        }

        public string EMail
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        public string Notizen
        {
            get
            {
                return notizen;
            }
            set
            {
                notizen = value;
            }
        }

        public string FirmBez1
        {
            get
            {
                return firmbez1;
            }
            set
            {
                firmbez1 = value;
            }
        }

        public string FirmBez2
        {
            get
            {
                return firmbez2;
            }
            set
            {
                firmbez2 = value;
            }
        }

        public string FirmBez3
        {
            get
            {
                return firmbez3;
            }
            set
            {
                firmbez3 = value;
            }
        }

        public bool PostSperre
        {
            get
            {
                return postsperre;
            }
            set
            {
                postsperre = value;
            }
        }


        public bool MailSperre
        {
            get
            {
                return mailsperre;
            }
            set
            {
                mailsperre = value;
            }
        }

        public bool FaxSperre
        {
            get
            {
                return faxsperre;
            }
            set
            {
                faxsperre = value;
            }
        }

        public bool Auftrag
        {
            get
            {
                return auftrag;
            }
            set
            {
                auftrag = value;
            }
        }

        public bool Angebot
        {
            get
            {
                return angebot;
            }
            set
            {
                angebot = value;
            }
        }

        public bool Rechnung
        {
            get
            {
                return rechnung;
            }
            set
            {
                rechnung = value;
            }
        }

        public bool Rueckgabe
        {
            get
            {
                return rueckgabe;
            }
            set
            {
                rueckgabe = value;
            }
        }

        public bool Lieferschein
        {
            get
            {
                return lieferschein;
            }
            set
            {
                lieferschein = value;
            }
        }

        public bool Gutschrift
        {
            get
            {
                return gutschrift;
            }
            set
            {
                gutschrift = value;
            }
        }

        public bool VersandInfo
        {
            get
            {
                return versandinfo;
            }
            set
            {
                versandinfo = value;
            }
        }

        public bool Mahnung
        {
            get
            {
                return mahnung;
            }
            set
            {
                mahnung = value;
            }
        }

        public bool Post
        {
            get
            {
                return post;
            }
            set
            {
                post = value;
            }
        }

        public bool PerFax
        {
            get
            {
                return perfax;
            }
            set
            {
                perfax = value;
            }
        }


        public bool PerEmail
        {
            get
            {
                return peremail;
            }
            set
            {
                peremail = value;
            }
        }


        public bool Archiviert
        {
            get
            {
                return archiviert;
            }
            set
            {
                archiviert = value;
            }
        }

        /// <summary>
        /// Backed by bAnzeigen, which Reload sets from the title row's bAnzeigen column reading
        /// "1"; VollName shows the title only when it is true.
        /// </summary>
        public bool TitelAnzeigen
        {
            get
            {
                return this.bAnzeigen;
            }
            set
            {
                bAnzeigen = value;
            }

        }


        /// <summary>
        /// Read from and written to column bEigeneAnschrift; no code here acts on its value.
        /// </summary>
        private bool eigeneAnschrift;
        /// <summary>
        /// Owning business partner; it is null after the user constructor until Firma loads it from
        /// kundenid.
        /// </summary>
        private Geschäftspartner firma;
        /// <summary>
        /// Running number counted per firm: the firm constructor draws it under the condition
        /// KundenID=&lt;firm ID&gt;, and Reload rebuilds it from the stored nummer text.
        /// </summary>
        public LaufendeNummer Nummer;

        /// <summary>
        /// The setter strips line breaks and tabs, trims, and keeps at most 5 characters, so "
        /// 1234567\n" becomes "12345"; null becomes an empty string.
        /// </summary>
        public string VDAas
        {
            get
            {
                return vdaAbladestelle;
            }
            set
            {
                if (value == null)
                {
                    vdaAbladestelle = "";
                }
                else
                {
                    vdaAbladestelle = value.Replace("\n","").Replace("\r","").Replace("\t","").Trim();
                }
                if (vdaAbladestelle.Length > 5)
                    vdaAbladestelle = vdaAbladestelle.Substring(0, 5);

            }
        }

        /// <summary>
        /// Same cleaning as VDAas but cut to 3 characters, matching the plant part of vdaCode.
        /// </summary>
        public string VDAwk
        {
            get
            {
                return vdaWerk;
            }
            set
            {
                if (value == null)
                {
                    vdaWerk = "";
                }
                else
                {
                    vdaWerk = value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
                }
                if (vdaWerk.Length > 3)
                    vdaWerk = vdaWerk.Substring(0, 3);

            }
        }

        /// <summary>
        /// The four freight fields are not part of the main update in Save; SaveFrachtpostCodierung
        /// writes them afterwards and replaces null with an empty string.
        /// </summary>
        public string FrachtPLZ
        {
            get
            {
                return frachtplz;
            }
            set
            {
                frachtplz = value;
            }
        }

        public string FrachtFPZ
        {
            get
            {
                return frachtfpz;
            }
            set
            {
                frachtfpz = value;
            }
        }

        public string FrachtStraße
        {
            get
            {
                return frachtstrasse;
            }
            set
            {
                frachtstrasse = value;
            }
        }

        public string FrachtHausNR
        {
            get
            {
                return frachthausnr;
            }
            set
            {
                frachthausnr = value;
            }
        }

        public bool EigeneAnschrift
        {
            set
            {
                this.eigeneAnschrift = value;
            }
            get
            {
                return eigeneAnschrift;
            }
        }

        /// <summary>
        /// Delegates to the AnsprechpartnerImage created for this ID by the firm constructor and by
        /// Reload; Save stores it with the contact.
        /// </summary>
        public byte[] ImageData
        {
            get
            {
                return image.ImageData;
            }
            set
            {
                image.ImageData = value;
            }
        }

        /// <summary>
        /// Built on first access for this contact's ID, using the assignment table
        /// ansprechpartnerkategorienzuordnung keyed by AnspID and the customer category type.
        /// </summary>
        public KategorienListe KategorienListe
        {
            get
            {
                if (kategorienListe == null)
                {
                    kategorienListe = new KategorienListe(user, this.ID, 
                        "ansprechpartnerkategorienzuordnung", "AnspID", KategorienTyp.KundenKategorien);
                }
                return kategorienListe;
            }
        }

        /// <summary>
        /// Loaded lazily: an existing address when anschriftID is a valid ID, otherwise a new empty
        /// one, which Save stores first.
        /// </summary>
        public Anschrift Anschrift
        {
            get
            {
                if (anschrift == null)
                {
                    if (DatensatzToolkit.IsValidID(anschriftID))
                        anschrift = new Anschrift(anschriftID);
                    else
                        anschrift = new Anschrift();
                }
                return anschrift;
            }
            set
            {
                anschrift = value;
            }
        }

        /// <summary>
        /// Holds the ID read by Reload or taken from the address after Save; assigning a different
        /// Anschrift does not change it until the next Save.
        /// </summary>
        public int AnschriftID
        {
            get
            {
                return anschriftID;
            }
        }

        private int anschriftID;
        /// <summary>
        /// Picture data of this contact, bound to its ID.
        /// </summary>
        private AnsprechpartnerImage image;
        /// <summary>
        /// Cache for the KategorienListe property.
        /// </summary>
        private KategorienListe kategorienListe;

        /// <summary>
        /// Erstellt einen neuen, unterelegten Ansprechpartner.
        /// </summary>
        public Ansprechpartner()
        {
            // Creates the row at once through InsertValues_ID and keeps the ID it returns; isnew
            // stays false and no firm, address or image is assigned.
            user = Benutzerverwaltung.User.Current; ;
            this.dbConn = user.Datenbankverbindung;
            anspid = dbConn.InsertValues_ID("ansprechpartner", new Parameter("AnspID",anspid));
        }

        /// <summary>
        /// IDs of the default customer and supplier partners; contacts cannot be added to or
        /// deleted from them here, and their contacts supply the defaults for new contacts.
        /// </summary>
        private const int DefaultKundenID = 1;
        private const int DefaultLieferantID = 2;


        /// <summary>
        /// Erstellt einen neuen Ansprechpartner für die angegebene Firma.
        /// </summary>
        public Ansprechpartner(Geschäftspartner firma)
        {

            // The firm is stored first because IsDefaultGeschäftspartner reads this field; for a
            // default partner no row is written.
            this.firma = firma;
            if (IsDefaultGeschäftspartner())
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Für die {0} kann kein zusätzlicher Ansprechpartner angelegt werden.", firma.Typ.Standardbezeichnung));
            }


            user = Benutzerverwaltung.User.Current;
            this.dbConn = user.Datenbankverbindung;
            // Marks the contact as unsaved, so Reject removes the row inserted below.
            this.isnew = true;           
            // The ID is chosen before the insert, so the row, the number and the image all share
            // it.
            anspid = dbConn.NextAvailableID("ansprechpartner", "AnspID");
            // Starts with a copy of the firm's address; the inserted row points to its
            // AnschriftID.
            this.anschrift = new Anschrift(firma.Anschrift);
            FirmBez1 = firma.FirmBez1;
            FirmBez2 = firma.FirmBez2;
            this.kundenid = firma.ID;
            // Registered in the firm's list before the row is inserted; Delete removes it again.
            firma.Ansprechpartner.Add(this);
            // Next number among the contacts of this firm only, through the condition
            // KundenID=<firm ID>.
            Nummer = new LaufendeNummer(dbConn, true, "Ansprechpartner", "nummer", "KundenID=" + this.firma.ID);
            // Inserts only the key columns; all other values reach the row with the next Save.
            dbConn.InsertValues("Ansprechpartner", new Parameter("Nummer",Nummer),
                                                              new Parameter("AnspID", anspid),
                                                              new Parameter("KundenID", DB_Connection.IntToDB(kundenid)),
                                                              new Parameter("AnschriftID", Anschrift.AnschriftID));
            image = new AnsprechpartnerImage(ID);


            int basedonID;
            // Customers take their defaults from the contact of partner 1 and every other type
            // from partner 2, the same IDs as the constants above.
            if (firma.Typ == GeschäftspartnerTyp.Kunde)
            {
                // es muss ein Standardansprechpartner gefunden werden für den Kundentyp
                basedonID = 1;
            }
            else
            {
                // es muss ein Standardansprechpartner gefunden werden für den Kundentyp
                basedonID = 2;
            }
            int lans;
            //1 Kunde
            //2 Lieferant
            lans = int.Parse(dbConn.gettext("select anspID from ansprechpartner where kundenID=" + basedonID));

            // Loaded without a firm through the user overload, which chains to the firm overload
            // with null.
            Ansprechpartner a = new Ansprechpartner(Benutzerverwaltung.User.Current, lans);
            // Copies the language, salutation, supervisor, function, document and blocking
            // settings from the template. Names, title, phone numbers, VDA code and freight data
            // keep their empty defaults.
            this.SprachID = a.SprachID;
            this.Sprache = a.Sprache;
            this.Anrede = a.Anrede;
            this.Briefanrede = a.Briefanrede;
            this.Textanrede = a.Textanrede;
            this.Rechnung = a.Rechnung;
            this.Auftrag = a.Auftrag;
            this.Angebot = a.Angebot;
            this.BetreuerID = a.BetreuerID;;
            this.FaxSperre = a.FaxSperre;
            this.Funktion = a.Funktion;
            this.Gutschrift = a.Gutschrift;
            this.Lieferschein = a.Lieferschein;
            this.Mahnung = a.Mahnung;
            this.MailSperre = a.MailSperre;
            this.PerEmail = a.PerEmail;
            this.PerFax = a.PerFax;
            this.PostSperre = a.PostSperre;
            this.Rueckgabe = a.Rueckgabe;
            this.VersandInfo = a.VersandInfo;
            // Cleared even when the template is archived.
            this.archiviert = false;
            // The template's categories are added to this contact's own list, which is created
            // here for the new ID.
            foreach (Kategorie k in a.KategorienListe.Items)
                this.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            
            // Logs the addition in the firm's history under the full name. Names and title are not
            // copied, so at this point the name holds only the copied salutation.
            this.Firma.History.LogItemHinzugefügt("Ansprechpartner", this.VollName, true) ;
        }


        /// <summary>
        /// Lädt einen existierenden Ansprechpartner
        /// </summary>
        public Ansprechpartner(Geschäftspartner firma, int lAnspID)
        {
          // The firm may be null; Firma then loads it from the kundenID that Reload reads.
          this.firma = firma;
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;

            anspid = lAnspID;
            Reload();
        }

        /// <summary>
        /// The user argument is not passed on; the chained constructor uses the current user.
        /// </summary>
        public Ansprechpartner(Benutzerverwaltung.User user, int lAnspID) : this((Geschäftspartner)null,lAnspID)
        {
        }

        /// <summary>
        /// Overwrites the loaded fields from the database and builds a new image object, so unsaved
        /// edits to these fields are lost. It does not touch modified or isnew, nor the cached
        /// address and category list.
        /// </summary>
        public void Reload()
        {
            
            string nummer;
            // Inner joins on anrede and titel mean that a row whose AnredeID or TitelID has no
            // match counts as missing and raises the exception below. Language is a left join, so
            // a contact without one still loads and its language name is read null-safe.
            using (DatabaseLibrary.IDataReaderEx idataReaderEx = this.dbConn.getResultReaderEx("SELECT a.*, \r\nti.bAnzeigen AS TIbAnzeigen, ti.aTitel AS TIaTitel, sp.aSprache AS SPaSprache, an.aAnrede AS ANaAnrede, an.aTextAnrede AS ANaTextAnrede, an.aBriefAnrede AS ANaBriefAnrede\r\nFROM ansprechpartner a JOIN anrede an ON an.AnredeID=a.AnredeID" + " AND a.AnspID=" + (object)this.anspid + " \r\nJOIN titel ti ON ti.TitelID = a.TitelID LEFT JOIN sprache sp ON sp.glSprachID = a.SprachID", new Parameter[0]))
            {
                if (!idataReaderEx.Read())
                    throw new ApplicationException(Sprachtools.Translate("Ansprechpartner nicht in Datenbank vorhanden"));
                // The title's bAnzeigen column counts as true only when it reads "1".
                this.bAnzeigen = idataReaderEx.GetString("TIbAnzeigen") == "1";
                this.Titel = idataReaderEx.GetString("TIaTitel");
                this.Sprache = idataReaderEx.GetNullsafeString("SPaSprache");
                this.Anrede = idataReaderEx.GetString("ANaAnrede");
                this.Textanrede = idataReaderEx.GetString("ANaTextAnrede");
                this.Briefanrede = idataReaderEx.GetString("ANaBriefAnrede");
                // These direct casts expect the columns to hold strings, not database nulls.
                this.Vorname = (string)((System.Data.IDataRecord)idataReaderEx)["aVName"];
                this.Nachname = (string)((System.Data.IDataRecord)idataReaderEx)["aName"];
                this.Geburtstag = idataReaderEx.GetZephirDate("dateGeburtstag");
                this.Handy = (string)((System.Data.IDataRecord)idataReaderEx)["aHandy"];
                this.HandyVorw = (string)((System.Data.IDataRecord)idataReaderEx)["aHandyVorw"];
                this.Vorw = (string)((System.Data.IDataRecord)idataReaderEx)["aVorw"];
                this.Telefon = (string)((System.Data.IDataRecord)idataReaderEx)["aTelefon"];
                this.FaxVorw = (string)((System.Data.IDataRecord)idataReaderEx)["aFaxVorw"];
                this.Fax = (string)((System.Data.IDataRecord)idataReaderEx)["aFax"];
                this.EMail = (string)((System.Data.IDataRecord)idataReaderEx)["aEmail"];
                this.Funktion = (string)((System.Data.IDataRecord)idataReaderEx)["aFunktion"];
                this.Notizen = (string)((System.Data.IDataRecord)idataReaderEx)["aNotizen"];
                this.FirmBez1 = (string)((System.Data.IDataRecord)idataReaderEx)["aFirmBez1"];
                this.FirmBez2 = (string)((System.Data.IDataRecord)idataReaderEx)["aFirmBez2"];
                this.FirmBez3 = (string)((System.Data.IDataRecord)idataReaderEx)["aFirmBez3"];
                // Goes through the vdaCode setter, which splits the stored code into plant and
                // unloading point.
                this.vdaCode = (string)((System.Data.IDataRecord)idataReaderEx)["aVDAcode"];
                this.frachtplz = idataReaderEx.GetString("aFrachtPLZ");
                this.frachtfpz = idataReaderEx.GetString("aFrachtFPZ");
                this.frachtstrasse = idataReaderEx.GetString("aFrachtStrasse");
                this.frachthausnr = idataReaderEx.GetString("aFrachtHausNr");
                this.SprachID = idataReaderEx.GetNullsafeInt("SprachID");
                // AnredeID and TitelID are parsed from their text form.
                this.AnredeID = int.Parse(((System.Data.IDataRecord)idataReaderEx)["AnredeID"].ToString());
                this.TitelID = int.Parse(((System.Data.IDataRecord)idataReaderEx)["TitelID"].ToString());
                this.BetreuerID = idataReaderEx.GetNullsafeInt("PersID");
                this.anschriftID = idataReaderEx.GetNullsafeInt("AnschriftID");
                this.kundenid = idataReaderEx.GetNullsafeInt("kundenID");
                // Kept in a local so the running number is built after the reader is closed.
                nummer = idataReaderEx.GetString("nummer");
                this.PostSperre = idataReaderEx.GetBoolean("bPostSperre");
                this.MailSperre = idataReaderEx.GetBoolean("bMailSperre");
                this.FaxSperre = idataReaderEx.GetBoolean("bFaxSperre");
                this.Angebot = idataReaderEx.GetBoolean("bAngebot");
                this.Auftrag = idataReaderEx.GetBoolean("bAuftrag");
                this.Rechnung = idataReaderEx.GetBoolean("bRechnung");
                this.Rueckgabe = idataReaderEx.GetBoolean("bRueckgabe");
                this.Lieferschein = idataReaderEx.GetBoolean("bLieferschein");
                this.Gutschrift = idataReaderEx.GetBoolean("bGutschrift");
                this.Beistellung = idataReaderEx.GetBoolean("bBeistellung");
                this.Post = idataReaderEx.GetBoolean("bPost");
                this.VersandInfo = idataReaderEx.GetBoolean("bVersandInfo");
                this.Mahnung = idataReaderEx.GetBoolean("bMahnung");
                this.PerFax = idataReaderEx.GetBoolean("bPerFax");
                this.PerEmail = idataReaderEx.GetBoolean("bPerEmail");
                this.Archiviert = idataReaderEx.GetBoolean("bArchiviert");
                this.EigeneAnschrift = idataReaderEx.GetBoolean("bEigeneAnschrift");
            }
            this.Nummer = new LaufendeNummer(nummer);
            image = new AnsprechpartnerImage(ID);
        }

        /// <summary>
        /// Returns true when a row with this AnspID exists, using the current user's connection.
        /// </summary>
        public static bool ConfirmInDB(int id)
        {
            using (DataReaderEx dbDataReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT anspID FROM ansprechpartner WHERE anspID=" + id, new Parameter[0]))
                return ((System.Data.IDataReader)dbDataReader).Read();
        }

        /// <summary>
        /// Die AnsprechpartnerID
        /// </summary>
        public int ID
        {
            get { return anspid; }
        }

        /// <summary>
        /// Die KundenID ist nur ein Platzhalter für Lieferanten!
        /// </summary>
        public int KundenID
        {
            get { return kundenid; }
        }
        /// <summary>
        /// Loads the partner on first access only when kundenid is a valid ID; otherwise the
        /// property stays null.
        /// </summary>
        public Geschäftspartner Firma
        {
            get
            {
                if (this.firma == null  && DatensatzToolkit.IsValidID(kundenid))
                    this.firma = Geschäftspartner.CreateGeschäftspartner(this.kundenid);
                return this.firma;
            }
            set
            {
                this.firma = value;
            }
        }
        /// <summary>
        /// Fragt den Status ab!
        /// </summary>
        public bool IsNew { get { return isnew; } }
        public bool Deleted { get { return deleted; } }
        public bool Modified { get { return modified; } }
    
        /// <summary>
        /// Uses the stored bAnzeigen flag to decide whether the title appears.
        /// </summary>
        public string VollName
        {
            get { return GetVollName(this.Anrede, this.Vorname, this.Nachname, this.Titel, this.bAnzeigen); }
        }



        /// <summary>
        /// Gibt die vollen Namen zurück. TitelAnzeigen wird jedoch nicht nochmals überprüft.
        /// </summary>
        public static string GetVollName(string Anrede, string Vorname, string Nachname, string Titel, bool bAnzeigen)
        {
            // Each non-empty part is followed by a space and the end is trimmed. "Herr", "Dr.",
            // "Anna", "Berg" with bAnzeigen true give "Herr Dr. Anna Berg"; with an empty last
            // name the trailing space is dropped. The title is left out when bAnzeigen is false.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(Anrede))
                sb.Append(Anrede).Append(' ');
            if (bAnzeigen && !string.IsNullOrEmpty(Titel))
                sb.Append(Titel).Append(' ');
            if (!string.IsNullOrEmpty(Vorname))
                sb.Append(Vorname).Append(' ');
            if (!string.IsNullOrEmpty(Nachname))
                sb.Append(Nachname);

            return sb.ToString().TrimEnd();
        }
    
        public string Formatierte_Komplettanschrift
        {
            get{
                // Reading Anschrift here loads the address on first use; the three firm lines and
                // the full name are handed to its formatter.
                return Anschrift.Formatierte_Komplettanschrift(this.firmbez1,this.firmbez2,this.firmbez3,this.VollName) ;
        }
        }

        /// <summary>
        /// The only place that sets modified.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        #region SQL

        public void Save()
        {
            // The public overload always writes a change entry to the firm's history.
            Save(true);
        }

        /// <summary>
        /// Matches exactly on salutation ID, title ID, first name, last name and firm, with the
        /// names escaped into the SQL. The firm must not be null, because its ID is read. Returns
        /// the first match loaded with the given firm, or null when nothing matches.
        /// </summary>
        public static Ansprechpartner Finde(string vorname, string nachname, Geschäftspartner firma, int anredeID, int titelID)
        {
            string sql = "SELECT AnspID FROM ansprechpartner WHERE AnredeID=" + anredeID
                + " AND TitelID=" + titelID + " AND aVName='"
                + DbTools.Escape(vorname) + "' AND aName='"
                    + DbTools.Escape(nachname) + "' AND KundenID=" + firma.ID;
            using (IDataReaderEx dbDataReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter[0]))
            {
                if (dbDataReader.Read())
                    return new Ansprechpartner(firma, dbDataReader.GetInt32("AnspID"));
            }
            return null;
        }

        /// <summary>
        /// SQL that empties this VDA code on every other contact whose firm shares a vdamasterkunde
        /// master group with this contact's firm. This keeps the code unique within the group. The
        /// text is built from vdaCode each time the property is read.
        /// </summary>
        private string vdaCodesLöschen
        {
            get
            {
                return "UPDATE ansprechpartner SET aVDAcode='' WHERE aVDAcode='" + DbTools.Escape(vdaCode) + "' AND (NOT anspID=" + ID + ") AND kundenid IN (SELECT k.kundeid FROM vdamasterkunde k JOIN vdamasterkunde m ON m.masterid IN (SELECT masterid FROM vdamasterkunde WHERE kundeid=" + kundenid + ") AND m.kundeid=k.kundeid)";
            }
        }

        /// <summary>
        /// Inside one transaction it clears duplicate VDA codes, saves the address and then updates
        /// every column of this row except the freight data. The history entry is written before
        /// the transaction begins.
        /// </summary>
        private void Save(bool firmaHistory)
        {

            // Reading Firma may load the partner from kundenid.
            if (Firma != null)
            {
                if (firmaHistory)
                    Firma.History.LogItemGeändert("Ansprechpartner", VollName, true);
            }
            try
            {
                dbConn.BeginTransaction();

                // Other contacts are only cleared when this contact has a non-empty code.
                if (vdaCode != "")
                {
                    dbConn.nonquery(vdaCodesLöschen);
                }
                // The address is saved first, so that a new one has its ID for the row.
                Anschrift.Save();
                dbConn.UpdateValues("ansprechpartner", "AnspID=" + ID,
                                    new Parameter("AnschriftID", Anschrift.AnschriftID),
                                    new Parameter("AnredeID", DB_Connection.IntToDB(AnredeID)),
                                    new Parameter("TitelID", DB_Connection.IntToDB(TitelID)),
                                    new Parameter("PersID", DB_Connection.NullsafeInt(BetreuerID)),
                                    new Parameter("aVName", Vorname),
                                    new Parameter("aName", Nachname),
                                    new Parameter("dateGeburtstag", Geburtstag), 
                                    new Parameter("aHandy", Handy),
                                    new Parameter("aHandyVorw", HandyVorw),
                                    new Parameter("aVorw", Vorw),
                                    new Parameter("aTelefon", Telefon),
                                    new Parameter("aFaxVorw", FaxVorw),
                                    new Parameter("aFax", Fax),
                                    new Parameter("aEmail", EMail),
                                    new Parameter("aFunktion", Funktion),
                                    new Parameter("aNotizen", Notizen),
                                    new Parameter("aFirmBez1", FirmBez1),
                                    new Parameter("aFirmBez2", FirmBez2),
                                    new Parameter("aFirmBez3", FirmBez3),
                                    new Parameter("SprachID", DB_Connection.NullsafeInt(SprachID)),
                                    new Parameter("bPostSperre", PostSperre),
                                    new Parameter("bMailSperre", MailSperre),
                                    new Parameter("bFaxSperre", FaxSperre),
                                    new Parameter("bAngebot", Angebot),
                                    new Parameter("bAuftrag", Auftrag),
                                    new Parameter("bRechnung", Rechnung),
                                    new Parameter("bRueckgabe", Rueckgabe),
                                    new Parameter("bLieferschein", Lieferschein),
                                    new Parameter("bGutschrift", Gutschrift),
                                    new Parameter("bBeistellung", Beistellung),
                                    new Parameter("bVersandInfo", VersandInfo),
                                    new Parameter("bMahnung", Mahnung),
                                    new Parameter("bPerFax", PerFax),
                                    new Parameter("bPerEmail", PerEmail),
                                    new Parameter("bArchiviert", Archiviert),
                                    new Parameter("nummer", Nummer),
                                    new Parameter("bPost", Post),
                                    new Parameter("bEigeneAnschrift", EigeneAnschrift),
                                    new Parameter("aVDAcode", vdaCode)
                    );
                // Takes over the address ID, which may be new after Anschrift.Save, so AnschriftID
                // matches the stored row.
                anschriftID = Anschrift.ID;
                // An image exists only for contacts built by the firm constructor or Reload;
                // otherwise this step is skipped.
                if (image != null)
                    image.Save();
                modified = false;
                isnew = false;
                dbConn.Commit();

                // Runs after the commit, in its own transaction.
                SaveFrachtpostCodierung();
            }
            catch (Exception e)
            {
                // Any failure rolls the transaction back and is rethrown with a translated
                // message, with the original exception kept as the inner exception.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Der Ansprechpartner konnte nicht gespeichert werden: {0}", e.Message), e);
            }

            
        }

        /// <summary>
        /// Reads the firm field, not the Firma property, so the field must already be set.
        /// </summary>
        private bool IsDefaultGeschäftspartner()
        {
            return firma.ID == DefaultKundenID || firma.ID == DefaultLieferantID;
        }

        /// <summary>
        /// Löscht diesen Ansprechpartner aus der Datenbank.
        /// Prüft in diesem Falle die referentielle Integrität nicht.
        /// </summary>
        public void Delete()
        {
            // Returns silently unless the firm is in edit mode or the contact is still new. Firma
            // is evaluated first, which also fills the firm field used by
            // IsDefaultGeschäftspartner and the list removal below.
            if (!Firma.Editiermodus && !isnew) return;

            if (IsDefaultGeschäftspartner()) throw new ApplicationException(Sprachtools.Translate("Der Ansprechpartner der {0} darf nicht gelöscht werden.", firma.Typ.Standardbezeichnung));
            
            
            try
            {
                dbConn.BeginTransaction();
                // The row is deleted first; the address follows in the same transaction.
                dbConn.nonquery("Delete from Ansprechpartner where AnspID=" + this.ID);
                try
                {
                    // A constraint error on the address is ignored, so an address still referenced
                    // elsewhere stays while the contact is deleted.
                    Anschrift.Delete();
                }
                catch (DatabaseLibrary.Base.ZephirConstraintException) { }
                firma.Ansprechpartner.Remove(this);
                Firma.History.LogItemGelöscht("Ansprechpartner", VollName, true);
                // Marked as deleted only after the row, list entry and history entry are done.
                deleted = true;
                modified = false;
                dbConn.Commit();
            }
            catch (DatabaseLibrary.Base.ZephirConstraintException )
            {
                // Only constraint errors are caught here; they roll back the transaction and
                // become a translated message.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Der Ansprechpartner konnte nicht gelöscht werden."));
            
            }
        

        }
        #endregion

        /// <summary>
        /// Lehnt alle Änderungen in der Datenbank ab und 
        /// entfernt, falls es sich um einen neuen Ansprechpartner handelt
        /// den Ansprechpartner mit einem Delete() wieder.
        /// </summary>
        public void Reject()
        {
            // Delete passes here because isnew lets it run outside edit mode. For a saved contact
            // only the modified flag is cleared, and the fields keep their values until Reload.
            if (isnew) Delete();
            modified = false;
        }

        public override string ToString()
        {
            // Returns the same text as VollName.
            return VollName;
        }

        public void SaveCode(string vdaCode)
        {
            // Cuts the code to 8 characters and splits it through the vdaCode setter, so
            // "ABC12345X" becomes plant "ABC" and unloading point "12345". It then runs the full
            // Save without a history entry.
            if (vdaCode==null){
                this.vdaCode="";
            }
            else{
                if ( vdaCode.Length>8){
                    this.vdaCode=vdaCode.Substring(0,8);
                
                }else{
                this.vdaCode=vdaCode;
                }
            }
            this.Save(false );
        }


        /// <summary>
        /// Writes only the VDA column, outside any transaction started here. It first clears the
        /// code on related contacts and then sets it on this row. An empty code writes nothing, so
        /// an already stored code stays in the database.
        /// </summary>
        public void SaveCode()
        {
            if (vdaCode == null)
            {
                vdaCode = "";
            }
            else
            {
                if (vdaCode.Length > 8)
                {
                    vdaCode = vdaCode.Substring(0, 8);

                }
            }

            if (vdaCode != "")
            {
                dbConn.nonquery(vdaCodesLöschen);
            }
            if (vdaCode != "")
            {
                dbConn.nonquery("UPDATE ansprechpartner SET aVDAcode='" + DbTools.Escape(vdaCode) + "' WHERE (anspID=" + ID + ")");
            }

        }

        /// <summary>
        /// Replaces null freight fields with empty strings, then updates the four freight columns
        /// of this row in their own transaction. A failure rolls back and is rethrown with a
        /// translated message that keeps the original exception.
        /// </summary>
        public void SaveFrachtpostCodierung()
        {
            if (frachtfpz == null)
            {
                frachtfpz = "";
            }

            if (frachtplz == null)
            {
                frachtplz = "";
            }

            if (frachtstrasse == null)
            {
                frachtstrasse = "";
            }

            if (frachthausnr == null)
            {
                frachthausnr = "";
            }

            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("ansprechpartner", "AnspID=" + ID,
                                    new Parameter("aFrachtPLZ", frachtplz),
                                    new Parameter("aFrachtFPZ", frachtfpz),
                                    new Parameter("aFrachtStrasse", frachtstrasse),
                                    new Parameter("aFrachtHausNr", frachthausnr));
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Daten für die Frachtpostcodierung konnten nicht gespeichert werden: {0}", e.Message), e);
            }
            

        }
    }
}
