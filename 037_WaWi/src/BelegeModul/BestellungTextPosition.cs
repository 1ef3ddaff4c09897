/*
 * Represents a text-only position of an order document and its row in table
 * BestellungTextPositionen. There are three ways to create one: new in a document, read from a
 * data reader, or copied from a source text position when follow-up documents are created. The new
 * and copy paths flag the document as modified and record a history entry. Save inserts on first
 * call and updates afterwards, keyed by the generated ID. Delete removes the row and the position
 * from the document's Positionen.
 */
namespace BelegeModul 
{
  
	using System;
	using System.Data.SqlClient;

	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary.Globalization;

	/// <summary>
	/// Bestellung Textposition
	/// </summary>

	public class BestellungTextPosition : ITextPosition 
	{
		/// <summary>
		/// Decides insert versus update in Save. It is true for the new and copy constructors,
		/// false for rows read from the database, and cleared after the first insert.
		/// </summary>
		private bool isnew;
		private DB_Connection dbConn;
		private int    id;
		private string bezeichnung = "";
		private string rtf;
		private int   belegPosition;
		private IBeleg beleg;
		private int quellBelegID;
		private int index;
		/// <summary>
		/// True only while a Delete is running, and reset in finally even on failure, so
		/// WirdGelöscht reports a deletion in progress to code that runs during it.
		/// </summary>
		private bool wirdGelöscht = false;
		private decimal tempÜberführungsMenge;

		private ArtikelDruckAnsicht artikelDruckAnsicht;
		private FormatPositionsTyp formatPositionsTyp = FormatPositionsTyp.NurText;



		// ----- Neue TextPosition bei Neu anlegen im Beleg ---------------------------

		public BestellungTextPosition(IBeleg beleg ) 
		{
			this.isnew    = true;
			this.beleg    = beleg;
			dbConn        = User.Current.Datenbankverbindung;

			Beleg.SetModified();
			
			this.ArtikelDruckAnsicht = beleg.DefaultArtikelDruckAnsicht;
			BelegHistoryHelper.ItemHinzugefügt(Beleg, this);
		}
		// ----- Lese TextPosition aus Datenbank -------------------------------------

		public BestellungTextPosition(IBeleg beleg, IDataReaderEx rd ) 
		{
			// This path leaves isnew false, so a later Save updates the existing row. It neither
			// marks the document modified nor records history.
			this.id       = rd.GetInt32("BestellungTextPositionenID");
			this.beleg    = beleg;
			dbConn        = User.Current.Datenbankverbindung;
			belegPosition = rd.GetInt32("BelegPosition");

			artikelDruckAnsicht = (ArtikelDruckAnsicht)rd.GetInt32("xDruckansicht");
			formatPositionsTyp = FormatPositionsTyp.GetByID(rd.GetInt32("eFormatPositionsTyp"));
			bezeichnung = rd.GetString("aBezeichnung");
			rtf = rd.GetString("aText");
			this.quellBelegID = rd.GetNullsafeInt("quellBelegID");
		}

		// ----- Kopie einer Textposition ( Folgebelege werden erzeugt ).--------------

		public BestellungTextPosition(IBeleg beleg, ITextPosition quellpos ) 
		{
			this.beleg    = beleg;
			dbConn        = User.Current.Datenbankverbindung;
			isnew         = true;

			Beleg.SetModified();

			this.Rtf	= quellpos.Rtf;
			this.BelegPosition = quellpos.BelegPosition;
			this.Bezeichnung = quellpos.Bezeichnung;
			this.FormatPositionsTyp = quellpos.FormatPositionsTyp;
			Belege.DruckFlagsAnpassen(this, quellpos.ArtikelDruckAnsicht);
			// Keeps the source document's ID so the copy stays linked to it; Save writes it
			// through NullsafeInt.
			quellBelegID = quellpos.Beleg.ID;
			BelegHistoryHelper.ItemHinzugefügt(Beleg, this);
		}

		// von ITextPosition
		public int QuellBelegID
		{
			get { return quellBelegID; }
		}

		// -----------------------------------------------------------------------------
		// Properties

		public int ID
		{
			get { return id;  }
		}

		// von ITextPosition
		public PositionsTyp PositionsTyp
		{
			get { return PositionsTyp.BestellungTextPosition; } 
			// The type is fixed for this class, so any attempt to set it throws.
			set { throw new InvalidOperationException(); }
		}

		// von ITextPosition
		public string Bezeichnung
		{
			get { return this.bezeichnung; }
			set { this.bezeichnung = value; }
		}

		// von ITextPosition
		public string Text
		{
			// Joins the format type's name and the plain-text preview of the RTF with ", " only
			// when both are non-empty. For example, format "Hinweis" and preview "Bitte prüfen"
			// give "Hinweis, Bitte prüfen". A null format type counts as empty.
			get
			{
				string formattext;
				if (FormatPositionsTyp != null)
					formattext = FormatPositionsTyp.Bezeichnung;
				else
					formattext = "";

				string textvon_rtf = WindowsControlLibrary.Misc.Converter.VorschauText(Rtf);

				if (textvon_rtf != "" && formattext != "")
					formattext += ", ";

				return formattext + textvon_rtf;
			}
		}

		// von ITextPosition
		public string Rtf
		{
			get { return this.rtf; }
			set { this.rtf = value; }
		}
		public ArtikelDruckAnsicht ArtikelDruckAnsicht
		{
			get { return artikelDruckAnsicht; }
			set { artikelDruckAnsicht = value; }
		}

		// von ITextPosition
		public FormatPositionsTyp FormatPositionsTyp
		{
			get { return formatPositionsTyp; }
			set { formatPositionsTyp = value; }
		}


		// von ITextPosition
		public IBeleg Beleg
		{
			get	{ return beleg; }
		}

		// von ITextPosition
		public int BelegPosition
		{
			get	{ return belegPosition;	 }
			set	{ belegPosition = value; }
		}

		// von ITextPosition
		public int Index
		{
			get	{ return index;	 }
			set	{ index = value; }
		}

		public decimal TempÜberführungsMenge 
		{
			get {return tempÜberführungsMenge;}
			set {tempÜberführungsMenge = value;}
		}

		// von ITextPosition
		public void SetPosition()
		{
			// Writes only BelegPosition to the existing row selected by ID, so it is meaningful
			// only after the position has been saved.
			dbConn.UpdateValues("BestellungTextPositionen", "BestellungTextPositionenID=" + ID,
				new Parameter("BelegPosition",belegPosition));
		}

		// von ITextPosition
		public void Save()
		{
			Beleg.SetModified();

			string realrtf;
			// A null RTF is stored as an empty string rather than passed on as null.
			if (this.Rtf == null)
				realrtf = "";
			else
				realrtf = this.Rtf;

			Parameter[] p = new Parameter[] {
												new Parameter("quellBelegID", DB_Connection.NullsafeInt(quellBelegID)),
		                                        new Parameter("BestellungID", beleg.ID),
												new Parameter("aText", realrtf),
												new Parameter("BelegPosition", BelegPosition),
												new Parameter("xDruckansicht", ArtikelDruckAnsicht),
												new Parameter("aBezeichnung",bezeichnung),
												new Parameter("eFormatPositionsTyp",FormatPositionsTyp)
											};

			if (isnew)
			{
				// The first save takes the generated key as ID, which later updates, SetPosition
				// and deletes use.
				id = dbConn.InsertValues_ID("BestellungTextPositionen", p);
				isnew = false;
			}
			else
				dbConn.UpdateValues("BestellungTextPositionen", "BestellungTextPositionenID=" + ID, p);
		}
		public bool WirdGelöscht
		{
			get{return this.wirdGelöscht;}
		}

		public void Delete()
		{
			// A position that was never saved is left untouched here: no row is deleted and it is
			// not removed from Positionen.
			if (!isnew)
			{
				try
				{
					wirdGelöscht = true;
					dbConn.DeleteRow("BestellungTextPositionen", "BestellungTextPositionenID=" + ID);
					// Removal from the document's list happens only after the row delete succeeds,
					// so on a constraint failure the position stays in Positionen.
					this.Beleg.Positionen.Remove(this);
					Beleg.SetModified();
				}
				catch(FenvitoConstraintException)
				{
					// A database constraint failure is rethrown as an ApplicationException with a
					// translated message saying the position is already used in a follow-up
					// document.
					throw new ApplicationException(Sprachtools.Translate("Die Position konnte nicht gelöscht werden da sie bereits in einem Folgebeleg verwendet wird."));
				}
				finally 
				{
					wirdGelöscht = false;
				}
			}
		}

		public void Delete(bool ignorePPSconstraints)
		{
			if (!isnew)
			{
				try
				{
					wirdGelöscht = true;
					if (ignorePPSconstraints)
						dbConn.nonquery("DELETE FROM fremdleistung WHERE btpid=" + ID);
					Delete();
				}
				finally
				{
					wirdGelöscht = false;
				}
			}
		}
		public int ConstraintFremdleistungID()
		{
			// Returns flid of the first fremdleistung row referencing this position, or 0 when
			// there is none.
			using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT flid FROM fremdleistung WHERE btpid=" + ID))
			{
				if (!r.Read())
					return 0;
				else
					return r.GetInt32("flid");
			}
		}

		public void Reject()
		{
			if (isnew)
				this.Delete();
		}

	}

}
