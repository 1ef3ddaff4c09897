/*
 * Represents one sales territory row (ID, number, name, description and an attached image)
 * together with the new, modified and deleted flags the record interfaces expose. The constructor
 * taking only a user inserts an empty row with the next sequential number at once, so a new
 * territory exists in the database before anything is edited. The other two constructors load an
 * existing row, one by ID and one by number. Save writes the fields, the number and the image in
 * one transaction, and Reject deletes a row that was created but never saved.
 */
using System;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;

namespace WaWi.Geschäftspartner.VerkaufsgebieteModul;

public class Verkaufsgebiete : IDatensatz, IDatabaseRow
{
	public DB_Connection dbConn;

	public User user;

	private bool isnew;

	private bool deleted;

	public bool modified;

	public int verkaufsgebietID;

	public string Bezeichnung;

	public string Beschreibung;

	private string verkaufsgebietsnummer;

	/// <summary>
	/// Only the creating constructor sets this, so on loaded territories it stays null.
	/// </summary>
	private LaufnummerAlpha lfdnr;

	private VerkaufsgebieteImage image;

	public int ID => verkaufsgebietID;

	public string Nummer
	{
		get
		{
			return verkaufsgebietsnummer;
		}
		set
		{
			verkaufsgebietsnummer = value;
		}
	}

	public byte[] ImageData
	{
		get
		{
			return ((FenvitoImage)image).ImageData;
		}
		set
		{
			((FenvitoImage)image).ImageData = value;
		}
	}

	public bool IsNew
	{
		get
		{
			return isnew;
		}
		set
		{
			isnew = value;
		}
	}

	public bool Deleted => deleted;

	public bool Modified
	{
		get
		{
			return modified;
		}
		set
		{
			modified = value;
		}
	}

	public Verkaufsgebiete(User user)
	{
		this.user = user;
		dbConn = user.Datenbankverbindung;
		try
		{
			dbConn.BeginTransaction();
			lfdnr = new LaufnummerAlpha(NummerTyp.Verkaufsgebiete, "verkaufsgebiete", "Nummer");
			lfdnr.SetAllowAlpha("Verkaufsgebiete", allow: false);
			// The insert returns the new row's ID, and the image is built from that ID afterwards.
			verkaufsgebietID = dbConn.InsertValues_ID("verkaufsgebiete", new Parameter("aBezeichnung", ""), new Parameter("Nummer", lfdnr.Nummer));
			verkaufsgebietsnummer = lfdnr.Nummer;
			image = new VerkaufsgebieteImage(ID);
			dbConn.Commit();
			// The flags are set only after the commit; on failure the insert is rolled back and
			// the exception rethrown, so no object is returned.
			isnew = true;
			modified = true;
		}
		catch (Exception e)
		{
			dbConn.Rollback();
			throw e;
		}
	}

	public Verkaufsgebiete(User user, int VerkaufsgebietID)
	{
		this.user = user;
		dbConn = user.Datenbankverbindung;
		verkaufsgebietID = VerkaufsgebietID;
		try
		{
			using (IDataReaderEx dataReaderEx = dbConn.getResultReaderEx("select * from Verkaufsgebiete where verkaufsgebietID =" + verkaufsgebietID, System.Array.Empty<Parameter>()))
			{
				// The not-found exception thrown here is itself caught below and replaced, so
				// callers receive the loading error instead.
				if (!((IDataReader)dataReaderEx).Read())
				{
					// The number is not yet loaded at this point, so the message shows the ID.
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", verkaufsgebietID));
				}
				Bezeichnung = ((IDataRecordEx)dataReaderEx).GetString("aBezeichnung");
				Beschreibung = ((IDataRecordEx)dataReaderEx).GetString("aBeschreibung");
				verkaufsgebietsnummer = ((IDataRecordEx)dataReaderEx).GetString("nummer");
			}
			image = new VerkaufsgebieteImage(ID);
		}
		catch (Exception)
		{
			throw new FenvitoConsistencyException(Sprachtools.Translate("Fehler beim Laden des Verkaufsgebietes #{0}\" aufgetreten", verkaufsgebietID));
		}
	}

	public Verkaufsgebiete(User user, string nummer)
	{
		this.user = user;
		dbConn = user.Datenbankverbindung;
		verkaufsgebietsnummer = nummer;
		try
		{
			using (IDataReaderEx dataReaderEx = dbConn.getResultReaderEx("select * from Verkaufsgebiete where nummer = @nummer", new Parameter("@nummer", verkaufsgebietsnummer)))
			{
				if (!((IDataReader)dataReaderEx).Read())
				{
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", verkaufsgebietsnummer));
				}
				Bezeichnung = ((IDataRecordEx)dataReaderEx).GetString("aBezeichnung");
				Beschreibung = ((IDataRecordEx)dataReaderEx).GetString("aBeschreibung");
				// Here the ID comes from the row, because only the number was given.
				verkaufsgebietID = ((IDataRecordEx)dataReaderEx).GetInt32("verkaufsgebietID");
			}
			image = new VerkaufsgebieteImage(ID);
		}
		catch (Exception)
		{
			throw new FenvitoConsistencyException(Sprachtools.Translate("Fehler beim Laden des Verkaufsgebietes #{0}\" aufgetreten", verkaufsgebietsnummer));
		}
	}

	public void SetModified()
	{
		modified = true;
	}

	public void Save()
	{
		try
		{
			dbConn.BeginTransaction();
			dbConn.UpdateValues("verkaufsgebiete", "verkaufsgebietID = " + verkaufsgebietID, new Parameter("aBeschreibung", Beschreibung), new Parameter("nummer", verkaufsgebietsnummer), new Parameter("aBezeichnung", Bezeichnung));
			// The number generator is null on loaded territories, so only a newly created one
			// hands its number back to it.
			lfdnr?.Save(verkaufsgebietsnummer);
			((FenvitoImage)image).Save();
			dbConn.Commit();
			// The flags are cleared only after a successful commit, so a failed save leaves the
			// record marked as modified.
			modified = false;
			isnew = false;
		}
		catch (FenvitoDuplicateEntryException)
		{
			dbConn.Rollback();
			throw new ApplicationException(Sprachtools.Translate("Verkaufsgebietnummer schon vergeben!"));
		}
		catch (Exception)
		{
			dbConn.Rollback();
			throw;
		}
	}

	public void Delete()
	{
		try
		{
			dbConn.BeginTransaction();
			dbConn.nonquery("delete from verkaufsgebiete where verkaufsgebietID = " + verkaufsgebietID, System.Array.Empty<Parameter>());
			dbConn.Commit();
			deleted = true;
			modified = false;
		}
		catch (Exception)
		{
			dbConn.Rollback();
			// Any failure of the delete is reported as the territory still being in use.
			throw new ApplicationException(Sprachtools.Translate("Das Verkaufsgebiet kann nicht gelöscht werden da es noch verwendet wird."));
		}
	}

	public void Reject()
	{
		if (isnew)
		{
			// If Delete throws, the exception propagates and modified is not cleared.
			Delete();
		}
		modified = false;
	}
}
