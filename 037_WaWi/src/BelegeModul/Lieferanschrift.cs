/*
 * Models one delivery address of a document (IBeleg) as a row of bestellunglieferanschriften that
 * points to an Anschrift record and optionally to a business partner, contact, transport type and
 * delivery terms. The constructors differ in when the row is written: the (beleg[, anschrift])
 * constructor inserts at once, the partner/contact constructor only builds the object until
 * insert() stores it, and the ID constructor loads an existing row. The inserting and loading
 * constructors add the object to the document's Lieferanschriften list, whose order gives Nummer.
 * Save and UpdateValues write all editable fields, Delete removes the row, and the comparison
 * methods decide whether two addresses match.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Belege.Interfaces;
using Stammdaten.Länder;
using Transportdienste;
using Logistik.Transportdienste;
using Logistik.Lieferbedingungen;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.AnschriftControls;
using Fenvito;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Allgemein
{
	using Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner;
	public class Lieferanschrift : IDatabaseRow
	{
		/// <summary>
		/// Both are taken from User.Current in each constructor; Clone overwrites them with the
		/// source's values.
		/// </summary>
		private User user;
		private DB_Connection dbConn;

		/// <summary>
		/// Row key; it stays 0 for an object from the partner/contact constructor until insert()
		/// assigns one, which also affects IsDefault and LieferanschriftenSchonVerwendet.
		/// </summary>
		private int id;
        /// <summary>
        /// Resolved into ansp by the Ansprechpartner getter on first access; an ID that IsValidID
        /// rejects means no contact.
        /// </summary>
        private int anspID;
        private Ansprechpartner ansp;
		private Anschrift anschrift;
		public readonly IBeleg Beleg;

        public Lieferanschrift QuellLieferanschrift;
        public Transportart Transportart;
        private ZephirDate lieferfrist;
        public Lieferbedingung Lieferbedingung;

        /// <summary>
        /// Kept apart from geschäftspartner so the partner is loaded only when the Geschäftspartner
        /// getter is used.
        /// </summary>
        private int geschäftspartnerID;
        private Geschäftspartner geschäftspartner;
		public Lieferanschrift(IBeleg beleg)
            : this(beleg, null)
		{
		}

        /// <summary>
        /// The VDAwk and VDAas setters limit these to 3 and 5 characters, the widths vdaCode packs
        /// into one column.
        /// </summary>
        private string vdaWerk = "";
        private string vdaAbladestelle = "";
        public string Bezeichnung = "";
        public string Bezeichnung2 = "";
        public string Bezeichnung3 = "";
        public string AnsprechpartnerName = "";
        public string Telefon = "";
        public string PaketNummer = "";
        public string VersandInfo = "";
        /// <summary>
        /// The first two constructors start it with the Mandant's default; the ID constructor
        /// overwrites it with the stored value.
        /// </summary>
        string transportversicherung = "";

		public Lieferanschrift(IBeleg beleg, Anschrift anschrift)
		{
			// Reserving the ID, the insert and the history entry share one transaction, and any
			// exception is rethrown after the rollback.
			try
			{
                user = User.Current;
                dbConn = user.Datenbankverbindung;

				Beleg = beleg;
                transportversicherung = user.Mandant.Transportversicherung;
				dbConn.BeginTransaction();
				id = dbConn.NextAvailableID("BestellungLieferanschriften", "BestellungLieferanschriftenID");

                //anschrift
                if (anschrift != null)
                {
                    this.anschrift = anschrift;
                }
                else
                {
                    // Without a given address a new Anschrift is used; its ID is written into the
                    // row below.
                    this.anschrift = new Anschrift();
                }

                // Adding before the insert means the address is already in the document's list when
                // the row is written; it is removed again if the insert is rolled back.
                if (!beleg.Lieferanschriften.Contains(this))
                {
                    beleg.Lieferanschriften.Add(this);
                }

                // Only key, document and address IDs are set by this statement; the other columns
                // are written later by Save through UpdateValues.
                dbConn.nonquery("INSERT INTO bestellunglieferanschriften (BestellungLieferanschriftenID,BelegID,AnschriftID) VALUES (" + ID + "," + beleg.ID + "," + this.anschrift.ID + ")");

				// History is recorded only after the insert, so a failed insert leaves no history
				// entry.
				BelegHistoryHelper.ItemHinzugefügt(Beleg, this);

				dbConn.Commit();
			}
			catch (Exception)
			{
                dbConn.Rollback();
                beleg.Lieferanschriften.Remove(this);
				throw;
			}
		}


		/// <summary>
		/// Builds, without saving, the address of the business partner (with its preselected contact)
		/// or of the given contact; <see cref="insert"/> stores it as a new row of the document.
		/// </summary>
		public Lieferanschrift(IBeleg beleg, int geschäftspartnerID, int ansprechpartnerID)
		{
			// No row is written here: ID stays 0 and the object is not added to the document's
			// list, neither here nor by insert().
			Beleg = beleg;
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			transportversicherung = user.Mandant.Transportversicherung;
			anschrift = new Anschrift();
			if (DatensatzToolkit.IsValidID(geschäftspartnerID))
			{
				Geschäftspartner gp = Geschäftspartner.GeschäftspartnerLaden(geschäftspartnerID);
				// Contact and address are taken from the partner's preselected contact only when
				// no valid contact ID was passed; otherwise the given contact is set next, and its
				// setter replaces names, phone and VDA fields.
				SetGeschäftspartner(gp, !DatensatzToolkit.IsValidID(ansprechpartnerID));
				if (DatensatzToolkit.IsValidID(ansprechpartnerID))
					Ansprechpartner = new Ansprechpartner(gp, ansprechpartnerID);
				// The address comes from the contact when one is set, otherwise from the partner's
				// own address.
				if (Ansprechpartner != null)
					Anschrift.Übernehmen(Ansprechpartner.Anschrift);
				else if (gp != null && gp.Anschrift != null)
					Anschrift.Übernehmen(gp.Anschrift);
			}
		}

		/// <summary>
		/// Stores an address built by the constructor above as a new row of the document, with a
		/// new Anschrift of its own.
		/// </summary>
		public void insert()
		{
			// Anschrift.Save comes first so AnschriftID is known for the insert; UpdateValues then
			// writes all other fields in the same transaction.
			try
			{
				dbConn.BeginTransaction();
				Anschrift.Save();
				id = dbConn.NextAvailableID("BestellungLieferanschriften", "BestellungLieferanschriftenID");
				dbConn.nonquery("INSERT INTO bestellunglieferanschriften (BestellungLieferanschriftenID,BelegID,AnschriftID) VALUES (@id,@beleg,@anschrift)",
					new Parameter("id", id), new Parameter("beleg", Beleg.ID), new Parameter("anschrift", Anschrift.AnschriftID));
				UpdateValues();
				dbConn.Commit();
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
			// The history entry is written after Commit and outside the try, so an error there
			// leaves the row stored.
			BelegHistoryHelper.ItemHinzugefügt(Beleg, this);
		}

		public Lieferanschrift(IBeleg beleg, int id)
		{
			this.id = id;
            Beleg = beleg;
            user = User.Current;
            dbConn = user.Datenbankverbindung;

			int anschriftID = -1;

            int lieferbedingungID = -1;


            int transportartID = -1;
            // ID is an int, so concatenating it into the query is unambiguous; a missing row
            // throws before the object is added to any list.
            using (DataReaderEx r = dbConn.getResultReaderEx("SELECT * FROM bestellunglieferanschriften WHERE BestellungLieferanschriftenID=" + ID))
			{
				if (!r.Read())
				{
                    throw new ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Lieferanschrift konnte nicht gefunden werden."));
				}
                geschäftspartnerID = r.GetNullsafeInt("KundenID");
				anschriftID = r.GetInt32("anschriftID");
				// Transport type and delivery terms are read as IDs and resolved after the reader
				// is closed; -1 leaves the field null.
				transportartID = DB_Connection.DBToInt(r["transportartID"]);
				Bezeichnung = r.GetString("aBez");
				Bezeichnung2 = r.GetString("aBez2");
                Bezeichnung3 = r.GetString("aBez3");
                Lieferfrist = r.GetZephirDate("dateLieferfrist");
                PaketNummer = r.GetString("aPaketNummer");
                VersandInfo = r.GetString("aVersandInfo");
                // Splits the stored VDA code into vdaWerk and vdaAbladestelle through the setter
                // below.
                vdaCode = r.GetString("aVDAcode");
                lieferbedingungID = DB_Connection.DBToInt(r["LieferbedingungID"]);
                Telefon = r.GetString("aTelefon");
                AnsprechpartnerName = r.GetString("aAnsprechpartner");
                anspID = r.GetNullsafeInt("AnsprechpartnerID");
                Transportversicherung = r.GetString("aTransportversicherung");
			}


			// The address and the references are constructed after the using block ends, so their
			// own queries run with this reader disposed.
			anschrift = new Anschrift(anschriftID);
			if (transportartID != -1)
			{
				Transportart = Transportart.GetByID(transportartID);
			}
            if (lieferbedingungID != -1)
            {
                Lieferbedingung = new Lieferbedingung(user, lieferbedingungID);
            }

            // Adds the loaded object to the document's list so Nummer reflects its position.
            if (!beleg.Lieferanschriften.Contains(this))
            {
                beleg.Lieferanschriften.Add(this);
            }
		}


		public Lieferanschrift Clone(IBeleg beleg)
		{
			// The (beleg) constructor already inserts a row with a new empty Anschrift into the
			// target document; the copied values reach the database only through the Save at the
			// end.
			Lieferanschrift l = new Lieferanschrift(beleg);

            l.user = user;
            l.dbConn = dbConn;
			// The clone keeps its own Anschrift object and takes over the content of the source's
			// address through Übernehmen.
			l.Anschrift.Übernehmen(Anschrift);
            l.geschäftspartnerID = geschäftspartnerID;
            l.geschäftspartner = geschäftspartner;
            // If the source is its document's default, the clone becomes the target document's
            // default; if not, the setter clears the target default only when the clone itself
            // holds it.
            l.IsDefault = IsDefault;
			l.Lieferfrist = Lieferfrist;
			l.Transportart = Transportart;
			l.Bezeichnung = Bezeichnung;
			l.Bezeichnung2 = Bezeichnung2;
            l.Bezeichnung3 = Bezeichnung3;
			l.vdaAbladestelle = vdaAbladestelle;
			l.vdaWerk = vdaWerk;
			l.PaketNummer = PaketNummer;
			l.VersandInfo = VersandInfo;
			l.Lieferbedingung = Lieferbedingung;
            l.AnsprechpartnerName = AnsprechpartnerName;
            l.anspID = anspID;
            l.ansp = ansp;
            l.Telefon = Telefon;
            l.Transportversicherung = Transportversicherung;
			// Save writes the copied fields and the address and records a change in the document
			// history.
			l.Save();

			return l;
		}



		public Anschrift Anschrift
		{
			get { return anschrift; }
		}


		public ZephirDate Lieferfrist
		{
			get
			{
				return lieferfrist;
			}
			set
			{
				lieferfrist = value;
			}
		}


		string vdaCode
		{
			get
			{
				// Both parts are trimmed in place, then the Werk is padded to exactly 3 characters
				// so the Abladestelle always starts at the fourth position; e.g. Werk "AB" and
				// Abladestelle "12345" give "AB 12345".
				vdaWerk = vdaWerk.Trim();
				vdaAbladestelle = vdaAbladestelle.Trim();

				string s = "";
				for (int i = 0; i < 3; i++)
					s += (vdaWerk.Length > i) ? vdaWerk[i] : ' ';

				// At most 5 characters of the Abladestelle are appended, and the final Trim drops
				// the padding when it is empty; e.g. Werk "AB" alone gives "AB".
				for (int i = 0; i < 5 && i < vdaAbladestelle.Length; i++)
					s += vdaAbladestelle[i];

				return s.Trim();
			}
			set
			{
				// Reverses the getter: of the first 8 characters, positions 0 to 2 become the Werk
				// and 3 to 7 the Abladestelle, and anything longer is ignored; e.g. "AB 12345"
				// gives "AB" and "12345", and null gives two empty parts.
				vdaAbladestelle = "";
				vdaWerk = "";

				if (value != null)
				{
					for (int i = 0; i < 8 && i < value.Length; i++)
					{
						if (i < 3)
							vdaWerk += value[i];
						else
							vdaAbladestelle += value[i];
					}
				}

				vdaWerk = vdaWerk.Trim();
				vdaAbladestelle = vdaAbladestelle.Trim();
			}
		}



		public string VDAas
		{
			get { return vdaAbladestelle; }
			set
			{
				// Line breaks and tabs are removed and the value trimmed before it is cut to 5
				// characters, so "\t123456" is stored as "12345".
				if (value == null)
					vdaAbladestelle = "";
				else
					vdaAbladestelle = value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();

				if (vdaAbladestelle.Length > 5)
					vdaAbladestelle = vdaAbladestelle.Substring(0, 5);
			}
		}



		public string VDAwk
		{
			get { return vdaWerk; }
			set
			{
				if (value == null)
					vdaWerk = "";
				else
					vdaWerk = value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();

				// Cut to 3 characters, the Werk width in vdaCode; e.g. "ABCD" becomes "ABC".
				if (vdaWerk.Length > 3)
					vdaWerk = vdaWerk.Substring(0, 3);
			}
		}


        public int GeschäftspartnerID
        {
            get { return geschäftspartnerID; }
        }

        /// <summary>
        /// Lädt bei Bedarf den Geschäftspartner der Lieferanschrift. Kann auch null sein.
        /// </summary>
        public Geschäftspartner Geschäftspartner
        {
            get
            {
                // Loads the partner on first access and caches it; with an invalid ID it returns
                // null.
                if (geschäftspartner == null && DatensatzToolkit.IsValidID(geschäftspartnerID))
                {
                    geschäftspartner = Geschäftspartner.GeschäftspartnerLaden(geschäftspartnerID);
                }
                return geschäftspartner;
            }
        }

        /// <summary>
        /// Setzt den Geschäftspartner der Lieferanschrift und übernimmt ggf. darüberhinaus weitere Daten, wie Anschrift, Ansprechpartner etc.
        /// </summary>
        /// <param name="gp">Der Geschäftspartner, der eingestellt werden soll. Der Geschäftspartner kann auch null sein.</param>
        /// <param name="ansprechpartnerUndAnschriftÜberschreiben">Gibt an, ob der zugehörige Ansprechpartner und die Anschrift mit der des Geschäftspartners überschrieben werden müssen.</param>
        public void SetGeschäftspartner(Geschäftspartner gp, bool ansprechpartnerUndAnschriftÜberschreiben)
        {
            geschäftspartner = gp;
            geschäftspartnerID = gp.GetNullSafeID();
            if (geschäftspartner != null)
            {
                // Names and phone are always taken from the partner, and Bezeichnung3 is cleared
                // because only two name lines are taken from it.
                Bezeichnung = geschäftspartner.FirmBez1;
                Bezeichnung2 = geschäftspartner.FirmBez2;
                Bezeichnung3 = "";
                //Telefonnummer per Format methode aufbereiten
                Telefon = Format.Telefonnummer(geschäftspartner.TelefonVorw, geschäftspartner.Telefon);

                if (ansprechpartnerUndAnschriftÜberschreiben)
                {
                    //an-sprechpartner laden
                    this.Ansprechpartner = Base.Belege.AnspVorauswahl(BelegTyp.Lieferadresse, geschäftspartner, true);
                    if (this.Ansprechpartner != null)
                    {
                        Anschrift.Übernehmen(Ansprechpartner.Anschrift);
                        VDAas = Ansprechpartner.VDAas;
                        VDAwk = Ansprechpartner.VDAwk;
                    }
                }

                // Delivery terms, transport type and shipping info are always replaced by the
                // partner's values; the insurance is replaced only when the partner has a
                // non-empty one, otherwise the current value, such as the Mandant default, stays.
                Lieferbedingung = geschäftspartner.Lieferbedingung;
                Transportart = geschäftspartner.Transportart;
                VersandInfo = geschäftspartner.VersandInfo;
                if (!String.IsNullOrEmpty(geschäftspartner.Versicherung))
                {
                    Transportversicherung = geschäftspartner.Versicherung;
                }  
            }
            else
            {
                // Without a partner only names and phone are cleared; address, contact, transport
                // data and insurance keep their values.
                Bezeichnung = "";
                Bezeichnung2 = "";
                Bezeichnung3 = "";
                Telefon = "";
            }
        }

        public int AnsprechpartnerID
        {
            get
            {
                return anspID;
            }
        }


        /// <summary>
        /// Der Ansprechpartner der Lieferanschrift
        /// </summary>
        public Ansprechpartner Ansprechpartner
        {
            get
            {
                // The contact is built from the stored ID and the partner, which the
                // Geschäftspartner getter may load first.
                if (DatensatzToolkit.IsValidID(anspID) && ansp == null)
                {
                    ansp = new Ansprechpartner(Geschäftspartner, anspID);
                }
                return ansp;
            }
            set
            {
                // Setting a contact overwrites names, phone and both VDA parts directly, without
                // the cleaning done by VDAas and VDAwk; setting null clears only
                // AnsprechpartnerName and keeps all other fields.
                ansp = value;
                anspID = value.GetNullSafeID();
                if (ansp != null)
                {
                    AnsprechpartnerName = ansp.VollName;
                    Bezeichnung = ansp.FirmBez1;
                    Bezeichnung2 = ansp.FirmBez2;
                    Bezeichnung3 = ansp.FirmBez3;
                    Telefon = Format.Telefonnummer(ansp.Vorw, ansp.Telefon);
                    vdaAbladestelle = ansp.VDAas;
                    vdaWerk = ansp.VDAwk;
                }
                else
                {
                    AnsprechpartnerName = "";
                }
            }
        }


		public String Transportversicherung
		{
			get { return transportversicherung; }
			set { transportversicherung = value; }
		}

		/// <summary>The transport insurance as it is stored (column aTransportversicherung).</summary>
		public string TransportversicherungJson
		{
			get { return Transportversicherung; }
		}

		/// <summary>The shipping info as it is stored (column aVersandInfo).</summary>
		public string VersandInfoJson
		{
			get { return VersandInfo; }
		}


		/// <summary>
		/// True when a position of the document delivers to this address (it then cannot simply be
		/// deleted).
		/// </summary>
		public bool LieferanschriftenSchonVerwendet()
		{
			// Positions are matched by ID, not by reference, so another object for the same row
			// also counts; the loop returns on the first match.
			foreach (IArtikelPosition pos in Beleg.ArtikelPositionen)
				if (pos.Lieferanschrift != null && pos.Lieferanschrift.ID == id)
					return true;
			return false;
		}

		public bool IsDefault
		{
			// The default is stored on the document as an ID, with 0 meaning none; setting false
			// clears it only when this address holds it, so another address's default is kept.
			get { return id == Beleg.DefaultLieferanschriftID; }
			set
			{
				if (value)
				{
					Beleg.DefaultLieferanschriftID = id;
				}
				else
				{
					if (IsDefault)
					{
                        Beleg.DefaultLieferanschriftID = 0;
					}
				}
			}
		}


		public int ID
		{
			get { return id; }
		}


		public void Save()
		{
			try
			{
                // An Anschrift with the same ID as the Mandant's address is not saved here; every
                // other write and the history entry share one transaction.
                dbConn.BeginTransaction();
                if (anschrift.ID != user.Mandant.Anschrift.ID)
				{
					Anschrift.Save();
                }

                // On a constraint violation each reference is checked with ConfirmInDB and dropped
                // if its record is gone, then the update runs once more; e.g. a deleted transport
                // type leaves Transportart null and the rest is saved. A second violation reaches
                // the outer handler, which rolls back and throws an ApplicationException.
                try
                {
                    UpdateValues();
                }
                catch (ZephirConstraintException)
                {
                    if (Transportart != null && !Transportart.ConfirmInDB(Transportart.ID))
                        Transportart = null;
                    if (Lieferbedingung != null && !Lieferbedingung.ConfirmInDB(Lieferbedingung.ID))
                        Lieferbedingung = null;
                    // Reading Geschäftspartner here may first load the partner from its ID.
                    if (Geschäftspartner != null && !Geschäftspartner.ConfirmInDB(Geschäftspartner.ID))
                    {
                        geschäftspartner = null;
                        geschäftspartnerID = 0;
                    }
                    if (anspID != 0 && !Ansprechpartner.ConfirmInDB(anspID))
                    {
                        ansp = null;
                        anspID = 0;
                    }

                    UpdateValues();
                }


				BelegHistoryHelper.ItemGeändert(Beleg, this);
				dbConn.Commit();
			}
			catch (ZephirConstraintException ex)
			{
				dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Lieferanschrift konnte nicht gespeichert werden, da ein referenzierter Datensatz (z.B. Beleg oder Anschrift) nicht mehr existiert."), ex);
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		private void UpdateValues()
		{
			// Writes all editable fields of the row; vdaCode joins Werk and Abladestelle into
			// aVDAcode, and AnsprechpartnerID goes through NullsafeInt.
			dbConn.UpdateValues("bestellunglieferanschriften", "BestellungLieferanschriftenID=" + ID,
				new Parameter("KundenID", Geschäftspartner),
				new Parameter("aBez", Bezeichnung),
				new Parameter("aBez2", Bezeichnung2),
				new Parameter("aBez3", Bezeichnung3),
				new Parameter("TransportartID", Transportart),
				new Parameter("dateLieferfrist", Lieferfrist),
				new Parameter("AnschriftID", Anschrift.AnschriftID),
                new Parameter("aVersandInfo", VersandInfo),
                new Parameter("aPaketnummer", PaketNummer),
                new Parameter("aTelefon", Telefon),
                new Parameter("aAnsprechpartner", AnsprechpartnerName),
                new Parameter("AnsprechpartnerID", DB_Connection.NullsafeInt(anspID)),
                new Parameter("LieferbedingungID", Lieferbedingung),
                new Parameter("aTransportversicherung", Transportversicherung),
                new Parameter("aVDAcode", vdaCode)
			);

		}


		public void Delete()
		{
			bool warDefault = false;
			try
			{
				// Cleared before the transaction starts; it is restored if the delete is rolled
				// back.
				if (Beleg.DefaultLieferanschriftID == ID)
				{
					Beleg.DefaultLieferanschriftID = 0;
					warDefault = true;
				}

				dbConn.BeginTransaction();
				// The row is deleted before its Anschrift, and an Anschrift with the Mandant's
				// address ID is not deleted here.
				dbConn.nonquery("DELETE FROM bestellunglieferanschriften WHERE BestellungLieferanschriftenID=" + ID);
				
				if (anschrift.ID != user.Mandant.Anschrift.ID)
				{
					Anschrift.Delete();
				}

				BelegHistoryHelper.ItemGelöscht(Beleg, this);
				dbConn.Commit();
				// The object leaves the document's list only after Commit, so a failed delete
				// keeps it listed and numbered.
				Beleg.Lieferanschriften.Remove(this);
			}
			catch (Exception)
			{
				dbConn.Rollback();
				if (warDefault)
				{
					Beleg.DefaultLieferanschriftID = ID;
				}
				throw;
			}
		}


		public override string ToString()
		{
            // Starts with the 1-based position; e.g. the second address named "Lager" with contact
            // name "X" gives "2 Lager - X".
            string s = Nummer + " " + Bezeichnung;

            if (!string.IsNullOrEmpty(AnsprechpartnerName))
            {
                s += " - " + AnsprechpartnerName;
            }

            return s;
		}


		public string LangBezeichnung
		{
			get
			{
				// Only outer spaces are trimmed; e.g. "A", "", "C" give "A  C" with two inner
				// spaces.
				return (Bezeichnung + " " + Bezeichnung2 + " " + Bezeichnung3).Trim();
			}
		}


		public int Nummer
		{
			get
			{
                // IndexOf is -1 when the object is not in the list, so Nummer is then 0.
                int i = Beleg.Lieferanschriften.IndexOf(this) + 1;
				return i;
			}
		}


		public string ToLongString()
		{
			// Builds name lines, then country code, postal code, city and street on one line, then
			// contact and phone; with an empty Bezeichnung2 the format yields an empty line before
			// the address line, and the final Replace collapses it.
			string s = Bezeichnung + "\r\n";

			if (Bezeichnung2 != "")
				s += Bezeichnung2 + "\r\n";

			string num = "";

            // The country is loaded from LandID for its KurzZeichen, which is joined to the postal
            // code with a hyphen.
            Land land = new Land(anschrift.LandID);
            num = land.KurzZeichen + "-";

			s = String.Format("{0}\r\n{1}{2} {3} {4}", s, num, Anschrift.Plz.Trim(), Anschrift.Ort.Trim(), Anschrift.Straße.Trim());

			if (AnsprechpartnerName != "")
				s += "\r\n" + AnsprechpartnerName;
			if (Telefon != "")
				s += " (Tel. " + Telefon + ")";

			return s.Trim().Replace("\r\n\r\n", "\r\n");
		}


        /// <summary>
        /// gibt true zurück, wenn lieferanschrift la identisch mit this
        /// False zurückgegeben, wenn zwei unterschiedliche Anschriften verglichen werden.
        /// </summary>
        /// <param name="la">Lieferanschrift die verglichen werden soll</param>
        /// <returns>true, wenn lieferanschrift la identisch ist</returns>
        public bool IstGleich(Lieferanschrift la)
        {
            // Delegates to the single-argument LieferanschriftenGleich, so no reason text is
            // produced.
            return LieferanschriftenGleich(la);
        }

        /// <summary>
        /// Überprüft bestimmte Objekte auf Gleichheit
        /// </summary>
        /// <param name="an">Anschrift, die zum Vergleich verwendet werden soll</param>
        /// <param name="ansp">Ansprechpartner, der mit dem Ansprechpartner der Lieferanschrift verglichen werden soll</param>
        /// <param name="Lieferantenbez1_A">String, der mit der Bezeichnung 1 der Liferanschrift verglichen werden soll</param>
        /// <param name="Lieferantenbez1_B">String, der mit der Bezeichnung 1 der Liferanschrift verglichen werden soll</param>
        /// <param name="Lieferantenbez2_A">String, der mit der Bezeichnung 2 der Liferanschrift verglichen werden soll</param>
        /// <param name="Lieferantenbez2_B">String, der mit der Bezeichnung 2 der Liferanschrift verglichen werden soll</param>
        /// <returns>true, wenn alle Angaben übereinstimmen</returns>
        public bool IstGleich(Anschrift an, Ansprechpartner ansp, string Lieferantenbez1_A, string Lieferantenbez1_B, string Lieferantenbez2_A, string Lieferantenbez2_B)
        {
            // The two name pairs are compared with each other, case-insensitively after trimming,
            // and not with this address's own Bezeichnung fields; only this object's address and
            // contact are compared with an and ansp.
            return
            this.Anschrift.IstGleich(an) &&
            Ansprechpartner.Vergleich(ansp) &&
            string.Compare(Lieferantenbez1_A.Trim(), Lieferantenbez1_B.Trim(), true) == 0 &&
            string.Compare(Lieferantenbez2_A.Trim(), Lieferantenbez2_B.Trim(), true) == 0;
        }

        /// <summary>
        /// Diese Methode vergleicht zwei Lieferanschriften und gibt true zurück, wenn die beiden
        /// Lieferanschriften übereinstimmen.
        /// False zurückgegeben, wenn zwei unterschiedliche Anschriften verglichen werden.
        /// </summary>
        /// <param name="zuvergleichendeLieferanschrift">Lieferanschrift, die verglichen werden soll</param>
        /// <returns>true, wenn die beiden Lieferanschriften identisch sind</returns>
        public bool LieferanschriftenGleich(Lieferanschrift zuvergleichendeLieferanschrift, out string änderungsGrund)
        {
            änderungsGrund = "";
            // The full comparison runs first; only when it fails are the differing field groups
            // collected for the message.
            if (LieferanschriftenGleich(zuvergleichendeLieferanschrift))
                return true;
            Lieferanschrift la = zuvergleichendeLieferanschrift;
            List<string> felder = new List<string>();
            if (Anschrift.Straße != la.Anschrift.Straße) felder.Add(Sprachtools.Translate("Straße"));
            if (Anschrift.Plz != la.Anschrift.Plz || Anschrift.Ort != la.Anschrift.Ort) felder.Add(Sprachtools.Translate("PLZ/Ort"));
            // Land and Bundesland differences are reported together as Land; this check uses
            // LandID while the full comparison uses Land.
            if (Anschrift.LandID != la.Anschrift.LandID || Anschrift.Bundesland != la.Anschrift.Bundesland) felder.Add(Sprachtools.Translate("Land"));
            if (LangBezeichnung != la.LangBezeichnung) felder.Add(Sprachtools.Translate("Bezeichnung"));
            if (AnsprechpartnerName != la.AnsprechpartnerName) felder.Add(Sprachtools.Translate("Ansprechpartner"));
            if (VersandInfo != la.VersandInfo || PaketNummer != la.PaketNummer || Transportversicherung != la.Transportversicherung) felder.Add(Sprachtools.Translate("Versand"));
            // Transportart has no check of its own above, so it is named when none of the listed
            // groups differs; e.g. only Straße and PaketNummer differing gives "Die
            // Lieferanschriften unterscheiden sich: Straße, Versand".
            if (felder.Count == 0) felder.Add(Sprachtools.Translate("Transportart"));
            änderungsGrund = Sprachtools.Translate("Die Lieferanschriften unterscheiden sich: {0}", string.Join(", ", felder));
            return false;
        }

        public bool LieferanschriftenGleich(Lieferanschrift zuvergleichendeLieferanschrift)
        {
            // All strings are compared exactly and case-sensitively; Transportart counts as equal
            // when both references are the same, including both null, or both have the same ID.
            if (
                this.Anschrift.Straße == zuvergleichendeLieferanschrift.Anschrift.Straße &&
                this.Anschrift.Ort == zuvergleichendeLieferanschrift.Anschrift.Ort &&
                this.Anschrift.Plz == zuvergleichendeLieferanschrift.Anschrift.Plz &&
                this.Anschrift.Land == zuvergleichendeLieferanschrift.Anschrift.Land &&
                this.Anschrift.Bundesland == zuvergleichendeLieferanschrift.Anschrift.Bundesland &&
                this.VersandInfo == zuvergleichendeLieferanschrift.VersandInfo &&
                this.Transportversicherung == zuvergleichendeLieferanschrift.Transportversicherung &&
                (this.Transportart == zuvergleichendeLieferanschrift.Transportart ||
                    (this.Transportart != null && zuvergleichendeLieferanschrift.Transportart != null &&
                     this.Transportart.ID == zuvergleichendeLieferanschrift.Transportart.ID)) &&
                this.PaketNummer == zuvergleichendeLieferanschrift.PaketNummer &&
                this.LangBezeichnung == zuvergleichendeLieferanschrift.LangBezeichnung &&
                this.AnsprechpartnerName == zuvergleichendeLieferanschrift.AnsprechpartnerName
                )
            {
                return true;
            }
            else
                return false;
        }

	}


}
