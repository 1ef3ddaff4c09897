/*
 * Represents a printed dunning letter, stored as one row in gedrucktemahn, and links it to the
 * open items it covers through OPMahnung rows in opmahnungzuordnung. The ID constructor reloads a
 * stored letter and then picks stage texts for the recipient's language. The proposal constructor
 * runs one transaction: it writes the header, then adds a link row for each open item marked for
 * dunning and updates that item. Delete works the other way round. It restores each item from its
 * link row, optionally lowers the item's stage, works out whether the item is proposed again, and
 * removes the link rows and the header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using ReWeModul.Buchung.Data;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace ReWeModul.Mahnwesen
{
	public class Mahnung
	{
		private DB_Connection dbConn;
		private WindowsControlLibrary.Benutzerverwaltung.User user;

		private Anschrift anschrift;
		private Ansprechpartner ansp;

		private decimal betragM;
		private decimal gebuehrM;

		private DateTime datumLtzBuch;
		private DateTime datumMahnung;
		private DateTime datumZahlungsziel;

		public bool Seitenumbruch;

		private decimal zinsenM;
		private int anschriftID;
		private int anspID;

		private int anzahlOP;
		private int kundenID;

		private int mahnStufe;
		private int mahnungID;
		public int SprachID;

		private string firmenname;

		private string mahnStufenText;

		private string mahnText;

		/// <summary>
		/// Open item IDs covered by this letter; filled from the caller's list on creation,
		/// otherwise loaded lazily by OPIDList.
		/// </summary>
		private List<int> opIDList = new List<int>();

		/// <summary>
		/// IDs of the link rows in opmahnungzuordnung; Delete walks this list to restore each item.
		/// </summary>
		private IList opMahnIDList = new ArrayList();
		public string Sprachkürzelcsv;


		/// <summary>
		/// Loads a stored letter; throws ApplicationException when no gedrucktemahn row has the ID.
		/// The address and contact are not read here, only their IDs, so the lazy properties
		/// resolve them later.
		/// </summary>
		public Mahnung(WindowsControlLibrary.Benutzerverwaltung.User User, int MahnungID)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			mahnungID = MahnungID;

			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM gedrucktemahn WHERE MahnungID=" + mahnungID, new Parameter[] {}))
			{
				if (!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Die Mahnung konnte nicht gefunden werden."));

				kundenID = reader.GetInt32("KundenID");
				datumLtzBuch = reader.GetDateTime("dateLtzBuch");
				datumMahnung = reader.GetDateTime("dateMahnung");
				datumZahlungsziel = reader.GetDateTime("dateZahlungsziel");
				betragM = reader.GetDecimal("fpBetragM");
				zinsenM = reader.GetDecimal("fpZinsenM");
				gebuehrM = reader.GetDecimal("fpGebuehrM");
				anspID = reader.GetNullsafeInt("AnspID");
				anschriftID = reader.GetNullsafeInt("AnschriftID");
				mahnStufe = reader.GetInt32("Mahnstufe");
				anzahlOP = reader.GetInt32("AnzahlOP");
				firmenname = reader.GetString("aFirma");
				mahnText = reader.GetString("aText");
				Seitenumbruch = reader.GetBoolean("bSeitenumbruch");
			}
			// Runs after the reader is disposed because it reads the lazy Anschrift and
			// Ansprechpartner properties; it also overwrites the mahnText just read from aText
			// with the stage text for the resolved language.
			MahnstufentextSetzen();
			opMahnIDList = dbConn.getSingleColumn("SELECT OPMahnungID FROM opmahnungzuordnung WHERE MahnungID=" + mahnungID, new Parameter[] {});
		}

		/// <summary>
		/// Creates a letter from a proposal; texts come from the proposal, so MahnstufentextSetzen
		/// is not called. Any failure rolls back the header, link rows and item updates together
		/// and rethrows.
		/// </summary>
		public Mahnung(WindowsControlLibrary.Benutzerverwaltung.User User, MahnVorschlag MahnVorschlag, List<int> List)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				anschrift = new Anschrift(MahnVorschlag.Anschrift);
				anspID = MahnVorschlag.Ansprechpartner != null ? MahnVorschlag.Ansprechpartner.ID : 0;
				anzahlOP = MahnVorschlag.AnzahlOPs;
				betragM = MahnVorschlag.BetragOPs;
				datumLtzBuch = MahnVorschlag.DatumLtzBuch;
				datumMahnung = MahnVorschlag.DatumAktMahn;
				datumZahlungsziel = MahnVorschlag.DatumZahlungsziel;
				firmenname = MahnVorschlag.Firmenname;
				gebuehrM = MahnVorschlag.Gebühr;
				kundenID = MahnVorschlag.Firma.ID;
				mahnStufe = MahnVorschlag.MahnStufe;
				zinsenM = MahnVorschlag.ZinsenOPs;
				mahnText = MahnVorschlag.MahnText;
				mahnStufenText = MahnVorschlag.MahnStufenText;
				Seitenumbruch = MahnVorschlag.Seitenumbruch;

				// The generated MahnungID must exist before the loop, because each OPMahnung
				// writes Mahnung.MahnungID into its link row.
				mahnungID = dbConn.InsertValues_ID("gedrucktemahn",
				                                   new Parameter("KundenID", KundenID),
				                                   new Parameter("aFirma", Firmenname),
				                                   new Parameter("dateMahnung", DatumMahnung),
				                                   new Parameter("dateZahlungsziel", DatumZahlungsziel),
				                                   new Parameter("AnspID", Ansprechpartner),
				                                   new Parameter("AnschriftID", Anschrift),
				                                   new Parameter("Mahnstufe", MahnStufe),
				                                   new Parameter("fpBetragM", BetragM),
				                                   new Parameter("fpZinsenM", ZinsenM),
				                                   new Parameter("AnzahlOP", AnzahlOP),
				                                   new Parameter("fpGebuehrM", GebuehrM),
				                                   new Parameter("aText", mahnText),
				                                   new Parameter("dateLtzBuch", DatumLtzBuch),
				                                   new Parameter("bSeitenumbruch", Seitenumbruch));

				opIDList = List;
				foreach (int item in opIDList)
				{
					OffenePosten op = new OffenePosten(user, item);
					// IDs in the list whose item is not flagged Mahnen are skipped and get no link
					// row.
					if (op.Mahnen)
					{
						op.QueryEditmode();
						// The link row is written before DatumLtzMahn and MahnVorschlag change, so
						// it keeps the item's earlier last-dunning date and stage for Delete to
						// restore.
						new OPMahnung(user, this, op);
						op.MahnStufe = op.MahnStufe;
						op.DatumLtzMahn = new ZephirDate(dbConn.GetDate());
						op.MahnVorschlag = false;
						op.Save();
						op.LeaveEditmode();
					}
				}
				dbConn.Commit();
				// Re-read after commit so OPMahnIDList matches the link rows just inserted.
				opMahnIDList = dbConn.getSingleColumn("SELECT OPMahnungID FROM opmahnungzuordnung WHERE MahnungID=" + mahnungID, new Parameter[] {});
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Lazily loads OPIDs from the link table while the list is empty, using the current user's
		/// connection rather than this instance's; if no rows exist, the query runs again on every
		/// call.
		/// </summary>
		public List<int> OPIDList
		{
			get
			{
				if (opIDList.Count == 0)
				{
					IList list = User.Current.Datenbankverbindung.getSingleColumn("SELECT OPID FROM opmahnungzuordnung WHERE MahnungID=" + mahnungID, new Parameter[] { });
					if (list != null && list.Count > 0)
					{
						foreach (object o in list)
							opIDList.Add(Convert.ToInt32(o));
					}
				}
				return opIDList;
			}
		}

		public IList OPMahnIDList
		{
			get { return opMahnIDList; }
		}

		/// <summary>
		/// Created once and cached; stays null while anspID is not a valid ID (for example 0 when
		/// the proposal had no contact).
		/// </summary>
		public Ansprechpartner Ansprechpartner
		{
			get
			{
				if (ansp == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(anspID))
				{
					ansp = new Ansprechpartner(user, anspID);
				}
				return ansp;
			}
		}

		public Anschrift Anschrift
		{
			get
			{
				if (anschrift == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(anschriftID))
				{
					anschrift = new Anschrift(anschriftID);
				}
				return anschrift;
			}
		}

		public DateTime DatumLtzBuch
		{
			get { return datumLtzBuch; }
		}

		public DateTime DatumMahnung
		{
			get { return datumMahnung; }
		}

		public DateTime DatumZahlungsziel
		{
			get { return datumZahlungsziel; }
		}

		/// <summary>
		/// Latest last-dunning date over all of the customer's open items with a stage above 0,
		/// across all letters; null when the query returns null.
		/// </summary>
		public ZephirDate DatumLtzMahn
		{
			get
			{
				object o = dbConn.getScalar("SELECT MAX(dateLtzMahn) FROM offene_posten WHERE Mahnstufe>0 AND KundenID=" + KundenID, new Parameter[] {});
				if (o != null)
					return new ZephirDate(Convert.ToDateTime(o));
				return null;
			}
		}

		public decimal BetragM
		{
			get { return betragM; }
		}

		public decimal GebuehrM
		{
			get { return gebuehrM; }
		}

		public decimal ZinsenM
		{
			get { return zinsenM; }
		}

		public int AnzahlOP
		{
			get { return anzahlOP; }
		}

		public int KundenID
		{
			get { return kundenID; }
		}

		/// <summary>
		/// Highest stage among the customer's items that are not in status ausgeziffert; returns 0
		/// when the query returns null.
		/// </summary>
		public int LtzMahnStufe
		{
			get
			{
				object o = dbConn.getScalar("SELECT MAX(Mahnstufe) FROM offene_posten WHERE KundenID=" + KundenID + " AND eStatus<>" + (int)Status.StatusTyp.ausgeziffert, new Parameter[] {});
				if (o != null)
					return Convert.ToInt32(o);
				return 0;
			}
		}

		public int MahnStufe
		{
			get { return mahnStufe; }
		}

		public int MahnungID
		{
			get { return mahnungID; }
		}

		public string Firmenname
		{
			get { return firmenname; }
		}

		/// <summary>
		/// Returns plain text when the stored value is RTF; the setter stores the value unchanged.
		/// </summary>
		public string MahnStufenText
		{
			get
			{
				if (Converter.IsRichText(mahnStufenText))
				{
					return Converter.ConvertRtfToText(mahnStufenText);
				}
				else
				{
					return mahnStufenText;
				}
			}
			set
			{
				mahnStufenText = value;
			}
		}

		public string MahnText
		{
			get { return mahnText; }
			set
			{
				mahnText = value;
			}
		}

		/// <summary>
		/// Undoes this letter inside one transaction. With MahnstufeVerringern each item drops one
		/// stage, never below 0; otherwise each item gets back the stage recorded in its link row.
		/// </summary>
		public void Delete(bool MahnstufeVerringern)
		{
			try
			{
				dbConn.BeginTransaction();

				// Uses the lazy Anschrift property, so the address record is loaded if needed and
				// then deleted.
				Anschrift.Delete();
				int mahnstufe;
				int tage;

				FiBuParameter fiBuParameter = FiBuParameter.GetFibuParameter(user);
				foreach (string s in opMahnIDList)
				{
					OPMahnung opMahnung = new OPMahnung(user, int.Parse(s));
					OffenePosten offenePosten = new OffenePosten(user, opMahnung.opID);
					// Grace days before the first reminder: the partner's MTag1, or the stage-1
					// Kulanztage from the FiBu parameters when MTag1 is 0.
					tage = offenePosten.Geschäftspartner.MTag1 == 0 ? fiBuParameter.MahnStufe1.Kulanztage : offenePosten.Geschäftspartner.MTag1;
					offenePosten.QueryEditmode();
					offenePosten.DatumLtzMahn = opMahnung.DatumLtzMahnOP;
					offenePosten.Mahnen = true;
					mahnstufe = opMahnung.MahnstufeOP;
					if (MahnstufeVerringern && mahnstufe > 0)
						mahnstufe--;
					offenePosten.MahnStufe = mahnstufe;
					DateTime today = user.Datenbankverbindung.GetDate();
					// Due date without discount plus grace days plus one, e.g. due 1 March with 10
					// days gives 12 March; before that day the item is not proposed.
					DateTime dateMahn = offenePosten.DatumOhneSkonto.Date.AddDays(tage + 1);
					offenePosten.MahnVorschlag = true;
					if (today >= dateMahn)
					{
						ZephirDate date = offenePosten.DatumLtzMahn;
						switch (offenePosten.MahnStufe)
						{
							// At stage 0, an item with no earlier dunning date is not proposed;
							// otherwise its last-dunning date is reset to the due date, both on
							// the object and by a direct UPDATE.
							case 0:
								if (offenePosten.DatumLtzMahn == null)
									offenePosten.MahnVorschlag = false;
								else
								{
									offenePosten.DatumLtzMahn = offenePosten.DatumOhneSkonto;
									user.Datenbankverbindung.nonquery("UPDATE offene_posten SET dateLtzMahn=" +
									                                  DbTools.DateToDBValue(offenePosten.DatumLtzMahn) +
									                                  " WHERE OPID=" + offenePosten.ID, new Parameter[] {});
								}
								break;
							// Stages 1 and 2 use MTag2/MTag3 or the stage-2/3 Kulanztage, and
							// higher stages use the dunning rhythm. Each counts from the restored
							// last-dunning date, or from the due date when there is none.
							case 1:
								tage = offenePosten.Geschäftspartner.MTag2 == 0 ? fiBuParameter.MahnStufe2.Kulanztage : offenePosten.Geschäftspartner.MTag2;
								date = date == null ? offenePosten.DatumOhneSkonto : date;
								dateMahn = date.Date.AddDays(tage + 1);
								offenePosten.MahnVorschlag = today >= dateMahn;
								break;
							case 2:
								tage = offenePosten.Geschäftspartner.MTag3 == 0 ? fiBuParameter.MahnStufe3.Kulanztage : offenePosten.Geschäftspartner.MTag3;
								date = date == null ? offenePosten.DatumOhneSkonto : date;
								dateMahn = date.Date.AddDays(tage + 1);
								offenePosten.MahnVorschlag = today >= dateMahn;
								break;
							default:
								tage = offenePosten.Geschäftspartner.MahnRhyt == 0 ? fiBuParameter.MahnRhythmus : offenePosten.Geschäftspartner.MahnRhyt;
								date = date == null ? offenePosten.DatumOhneSkonto : date;
								dateMahn = date.Date.AddDays(tage + 1);
								offenePosten.MahnVorschlag = today >= dateMahn;
								break;
						}
					}
					else
						offenePosten.MahnVorschlag = false;
					// Throws if a later letter holds a higher stage for this item, which rolls
					// back the whole deletion.
					opMahnung.Delete();
					offenePosten.Save();
					offenePosten.LeaveEditmode();
				}

				// Removes the header only after all link rows are gone.
				dbConn.nonquery("DELETE FROM gedrucktemahn WHERE MahnungID=" + mahnungID, new Parameter[] {});
				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Finds the recipient's language from the address country and the contact's language ID
		/// and ISO code, then loads this stage's texts in that language. Reads Anschrift.LandID, so
		/// the letter needs an address that can be resolved.
		/// </summary>
		private void MahnstufentextSetzen()
		{
			MahnStufe mStufe = new MahnStufe(user, MahnStufe);

			SprachID = 0;
			mahnStufenText = "";
			mahnText = "";
			SprachID = Sprache.SpracheSuchen(Anschrift.LandID, Ansprechpartner != null ? Ansprechpartner.SprachID : 0, Ansprechpartner != null ? Ansprechpartner.Sprachkürzeliso : "", null, true);
			mahnStufenText = Belege.SprachTextHolen(mStufe.MahnstufenText, SprachID, Ansprechpartner != null ? Ansprechpartner.Sprachkürzeliso : "", Ansprechpartner != null ? Ansprechpartner.Sprachkürzelcsv : "");
			mahnText = Belege.SprachTextHolen(mStufe.MahnText, SprachID, Ansprechpartner != null ? Ansprechpartner.Sprachkürzeliso : "", Ansprechpartner != null ? Ansprechpartner.Sprachkürzelcsv : "");

			// Culture names come from the sprache row of the found language; if that value is
			// empty, the current user's language CSV is used instead.
			string csv = dbConn.gettext("SELECT csvDefaultCultureNames FROM sprache WHERE glSprachID =" + SprachID.ToString(), new Parameter[] { });

			if (!string.IsNullOrEmpty(csv))
			{
				Sprachkürzelcsv = csv;
			}
			else
			{
				Sprachkürzelcsv = User.Current.Sprache.CSVkürzel;
			}
		}
	}
}
