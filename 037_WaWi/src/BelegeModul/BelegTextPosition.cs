/*
 * Represents one text line of a Beleg, backed by a row of EinkaufTextPositionen. The constructor
 * reads the row from a data reader and decides whether the line shows its own text or the linked
 * BestellungTextPositionen text. Save writes the fields back through dbConn.UpdateValues and
 * stores a null aText when the text matches the order line's text, so the line keeps following
 * that text. Delete removes the row, drops the line from Beleg.Positionen and marks the Beleg
 * modified; the BestellungPosRtf property loads the order line's text on demand for Save's
 * comparison.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Data.SqlClient;

using DatabaseLibrary;
using BelegeModul;
using System.Diagnostics;
using DatabaseLibrary.Base;

using WindowsControlLibrary;


namespace BelegeModul
{
	public class BelegTextPosition : ITextPosition, IPosition, DatabaseLibrary.IDatabaseRow
	{

		/// <summary>
		/// Expects the reader to be positioned on a row with all the columns read here; the
		/// connection is taken from the current user and is used by every later database call.
		/// </summary>
		public BelegTextPosition(IBeleg beleg, IDataReaderEx rd)
		{
			this.id = rd.GetInt32("EinkaufTextPositionenID");
			this.beleg = beleg;
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.belegPosition = rd.GetInt32("BelegPosition");
			this.bestellungsPositionID = DatabaseLibrary.DB_Connection.DBToInt(rd["BestellungTextPositionenID"]);
			this.bezeichnung = rd.GetString("aBezeichnung");
			this.formatPositionsTyp = BelegeModul.FormatPositionsTyp.GetByID(rd.GetInt32("eFormatPositionsTyp"));
			this.ArtikelDruckAnsicht = (ArtikelDruckAnsicht)rd.GetInt32("xDruckansicht");
			// When aBestellungPosText holds a value and the line has no text of its own, the order
			// line's text is shown and also cached as the baseline, so Save can later store null
			// while the text stays unchanged. A text of its own is shown as stored.
			if (rd.IsDBNull("aBestellungPosText") || !rd.IsDBNull("aText"))
			{
				this.rtf = rd.GetString("aText");
			}
			else
			{
				this.rtf = rd.GetString("aBestellungPosText");
				this.bestellungPosRtf = this.rtf;
			}
			// Registration comes last, so the history helper receives the line with all fields
			// set.
			BelegeModul.BelegHistoryHelper.ItemHinzugefügt(this.Beleg, this);
		}

		/// <summary>
		/// Queries the order line's aText once and caches it; a null result leaves the cache empty,
		/// so the next access queries again.
		/// </summary>
		private string BestellungPosRtf
		{
			get
			{
				if (bestellungPosRtf == null)
				{
					bestellungPosRtf = dbConn.gettext("select aText from bestellungtextpositionen where bestellungtextpositionenID=" + this.bestellungsPositionID);
				}
				return bestellungPosRtf;
			}
		}



		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Writes only BelegPosition, so reordering lines leaves text, designation and print
		/// settings in the database untouched.
		/// </summary>
		public void SetPosition()
		{
			dbConn.UpdateValues("EinkaufTextPositionen",
				"EinkaufTextPositionenID=" + this.ID,
				new Parameter("BelegPosition", this.BelegPosition)
				);
		}


		public BelegeModul.IBeleg Beleg
		{
			[DebuggerStepThrough]
			get
			{
				return beleg;
			}
		}

		public PositionsTyp PositionsTyp
		{
			[DebuggerStepThrough]
			get { return WindowsControlLibrary.Belege.PositionsTyp.TextZeile; }
			set { }
		}

		public int Index
		{
			[DebuggerStepThrough]
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}


		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}


		/// <summary>
		/// Joins the format type's Bezeichnung and the RTF preview with ", " only when both are
		/// non-empty; e.g. "Titel" and "Hallo" give "Titel, Hallo", while a null format type gives
		/// just "Hallo".
		/// </summary>
		public string Text
		{
			get
			{
				string s;
				if (this.FormatPositionsTyp != null)
					s = ((EnumWrapper)this.FormatPositionsTyp).Bezeichnung;
				else
					s = "";

				string vt = WindowsControlLibrary.Misc.Converter.VorschauText(this.rtf);
				if (vt != "" && s != "")
					s += ", ";
				return s + vt;

			}
		}

		public string Rtf
		{
			get { return rtf; }
			set
			{
				rtf = value;
			}
		}

		public ArtikelDruckAnsicht ArtikelDruckAnsicht
		{
			[DebuggerStepThrough]
			get { return artikelDruckAnsicht; }
			set { artikelDruckAnsicht = value; }
		}

		public FormatPositionsTyp FormatPositionsTyp
		{
			[DebuggerStepThrough]
			get { return formatPositionsTyp; }
			set { formatPositionsTyp = value; }
		}

		public int BelegPosition
		{
			[DebuggerStepThrough]
			get { return belegPosition; }
			set { belegPosition = value; }
		}

		public decimal TempÜberführungsMenge
		{
			[DebuggerStepThrough]
			get { return tempÜberführungsMenge; }
			set { tempÜberführungsMenge = value; }
		}


		public void Save()
		{
			string s;
			// Both sides pass through Converter.ClearRtf before comparing, so only text that
			// differs from the order line's text is stored; otherwise aText becomes null.
			if (Converter.ClearRtf(this.Rtf) == Converter.ClearRtf(this.BestellungPosRtf))
				s = null;
			else
				s = this.Rtf;
			// The Beleg is flagged modified before the update runs.
			this.Beleg.SetModified();
			dbConn.UpdateValues("EinkaufTextPositionen",
				"EinkaufTextPositionenID=" + this.id,
				new Parameter("aText", s),
				new Parameter("aBezeichnung", this.bezeichnung),
				new Parameter("eFormatPositionsTyp", this.FormatPositionsTyp),
				new Parameter("xDruckansicht", this.ArtikelDruckAnsicht),
				new Parameter("BelegPosition", this.BelegPosition)
				);
			// After a save, Reject no longer deletes the line.
			this.isnew = false;
		}

		bool wirdGelöscht = false;
		public bool WirdGelöscht
		{
			[DebuggerStepThrough]
			get { return wirdGelöscht; }
		}

		public void Delete()
		{
			try
			{
				// The flag stays set only while the delete runs; the finally block clears it on
				// success and on failure.
				wirdGelöscht = true;
				this.dbConn.nonquery("delete from EinkaufTextPositionen where EinkaufTextPositionenID=" + this.ID);
				// The line is removed from the collection only after the database delete succeeds,
				// so a failed delete leaves the list unchanged.
				this.Beleg.Positionen.Remove(this);
				Beleg.SetModified();
			}
			catch (DatabaseLibrary.Base.FenvitoConstraintException)
			{
				// A constraint violation means a follow-up document still uses the line; it is
				// rethrown as a translated ApplicationException.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Position konnte nicht gelöscht werden da sie bereits in einem Folgebeleg verwendet wird."));
			}
			finally
			{
				wirdGelöscht = false;
			}
		}

		public int ConstraintFremdleistungID()
		{
			return 0;
		}

		public void Reject()
		{
			// Deletes only when isnew is set.
			if (this.isnew)
				this.Delete();
		}


		private DatabaseLibrary.DB_Connection dbConn;
		private IBeleg beleg;

		private int id;                       // EinkaufTextPositionenID
		private int belegPosition;
		private bool isnew;
		private int index;

		private string rtf;                   // aText
		/// <summary>
		/// Cached order-line text; null until the constructor or BestellungPosRtf fills it.
		/// </summary>
		private string bestellungPosRtf;
		private string bezeichnung;           // aBezeichnung
		private FormatPositionsTyp formatPositionsTyp;    //eFormatPositionsTyp
		private int bestellungsPositionID;
		private decimal tempÜberführungsMenge;
		private ArtikelDruckAnsicht artikelDruckAnsicht;
	}
}
