/*
 * Keeps the saved search conditions of one search preset as rows of a ZephirDataTable, and each
 * row carries its Suchbedingung wrapper in an extra object column. The collection loads or creates
 * the table. Each Suchbedingung reads and writes its values straight in its row and attaches
 * itself to that row. Changes, new rows and deletions are written to the database through Save,
 * which also fixes the preset ID on new rows.
 */
using DatabaseLibrary;
using System.Collections;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace WaWi.Benutzerlisten
{
	/// <summary>
	/// Sammlung selbsterstellter Favoriten
	/// </summary>
	public class SuchbedingungenCollection: IEnumerable
	{
		/// <summary>
		/// Shared with Suchbedingung, whose Init appends new rows to it directly.
		/// </summary>
		internal ZephirDataTable table=null; 
		DatenbankfelderCollection felder;
		int suchvoreinstellungID;

		public int Count
		{
			get{return table.RowCount;}
		}

		public int ID
		{
			set{suchvoreinstellungID=value;}
			get{return suchvoreinstellungID;}
		}

		public DatenbankfelderCollection Datenbankfelder
		{
			get{return felder;}
		}

		/// <summary>
		/// wenn diese Collection existiert, dann sind die Bedingungen aus der Datenbank zu entnehmen.
		/// </summary>
		public SuchbedingungenCollection(DatenbankfelderCollection felder, int suchvoreinstellungID)
		{
			// Extra column that holds the Suchbedingung object attached to each row.
			ColumnDescriptor Bedingung=new ColumnDescriptor("object");

			this.felder=felder;
			table=new ZephirDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
				"Suchbedingungen",
				"select d.* from Suchbedingungen d where suchvoreinstellungID="+suchvoreinstellungID,
				new ColumnDescriptor[]{Bedingung},
				new string[]{"SuchbedingungID"});

			// Must be set before the loop below, because wrapping a row overwrites its
			// SuchvoreinstellungID with this ID.
			this.suchvoreinstellungID=suchvoreinstellungID;
			//Prüfen, ob alle Suchbedingungen einen Datenbankfeldeintrag haben und löschen falsche Bedingungen
			ArrayList defected=new ArrayList();
			Suchbedingung temp;
			foreach(ZephirDataRow row in table)
			{
				temp=new Suchbedingung(this, row);
				if(temp.Datenbankfeld==null)
				{
					// Deletion is deferred to a separate list so the table is not changed while it
					// is being enumerated.
					defected.Add(temp);
				}
			}
			//Wenn eine defekte Bedingung gefunden wurde: Löschen, speichern und melden
			if(defected.Count!=0)
			{
				foreach(Suchbedingung s in defected)
				{
					s.Delete();
				}

				// Saving here writes the deletions at once, so removed conditions are gone even if
				// the caller never saves.
				Save();
				ZephirEvents.Notification(Sprachtools.Translate
					("Mindestens eine Bedingung war ungültig und wurde entfernt. "
					+"Eventuell existiert das Feld nicht mehr in der Datenbank oder wurde geändert."));
			}
		}

		public SuchbedingungenCollection(DatenbankfelderCollection felder)
		{
			ColumnDescriptor Bedingung=new ColumnDescriptor("object");

			this.felder=felder;
			// The always-false condition loads no rows but still gives the table its columns, so
			// conditions can be added. ID stays 0 until it is set, and Save writes it into new
			// rows.
			table=new ZephirDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
				"Suchbedingungen",
				"select d.* from Suchbedingungen d where 0=1",
				new ColumnDescriptor[]{Bedingung},
				new string[]{"SuchbedingungID"});
		}

		/// <summary>
		/// gibt die Suchbedingungen wieder frei.
		/// </summary>
		public void Reject()
		{
			// After the reload each row gets a fresh Suchbedingung attached, so Save can cast the
			// enumerated items again.
			table.Resync();
			foreach(ZephirDataRow row in table)
			{
				new Suchbedingung(this, row);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new ZephirEnumerator(table);
		}

		public void Save()
		{
			// Each enumerated item is cast to Suchbedingung, so every row needs an attached
			// wrapper.
			foreach(Suchbedingung s in this)
			{
				//Wichtig, weil sonst unter Umständen die falsche ID der Voreinstellung gesetzt wird
				if(s.IsNew)
				{
					// Rows created through Init never get the preset ID otherwise. Loaded rows
					// already got it in the internal constructor.
					s.SuchbedingungenID=ID;
					s.IsNew=false;
				}
			}
			table.Update();
		}

		public void Clear()
		{
			table.DeleteAllRows();
		}
	}

	/// <summary>
	/// Favoriten für die Eingabelisten
	/// </summary>
	public class Suchbedingung
	{
		ZephirDataRow row;
		SuchbedingungenCollection c;
		Datenbankfeld feld=null;
		bool isnew;

		public bool IsNew
		{
			set{isnew=value;}
			get{return isnew;}
		}

		internal int SuchbedingungenID
		{
			set{row["SuchvoreinstellungID"]=value;}
			get{return row.GetInt32("SuchvoreinstellungID");}
		}

		public SuchbedingungenCollection Suchbedingungen
		{
			get{return c;}
		}

		internal Suchbedingung(SuchbedingungenCollection c, ZephirDataRow row)
		{
			this.row=row;
			this.c=c;

			// Links the row back to this object, which the collection's foreach over its rows
			// relies on.
			row[row.ObjektIndex]=this;
			//nötig für neue eingefügte Bedingungen
			row["SuchvoreinstellungID"]=c.ID;

			// A null result marks the condition as defective in the collection's loading
			// constructor.
			feld=c.Datenbankfelder.GetByID(row.GetInt32("datenbankfeldID"), row.GetInt32("TabellenModulZuordnungID"));
		}

		public Suchbedingung(SuchbedingungenCollection c)
		{
			Init(c);
			Von="";
			Bis="";
			NichtVerknüpfung=false;
			WildcardsAuswerten=false;
			Bezeichnung1="";
			Bezeichnung2="";
		}

		private void Init(SuchbedingungenCollection c)
		{
			// The row is new in the collection's table, and isnew makes Save stamp it with the
			// preset ID.
			row=c.table.AddDataRow();
			row[row.ObjektIndex]=this;
			this.c=c;
			isnew=true;
		}

		public Suchbedingung(SuchbedingungenCollection c, Suchbedingung original)
		{
			Init(c);
			// The original must have a field, because the setter reads its ID.
			this.Datenbankfeld=original.Datenbankfeld;
			Von=original.Von;
			Bis=original.Bis;
			NichtVerknüpfung=original.NichtVerknüpfung;
			WildcardsAuswerten=original.WildcardsAuswerten;
			Bezeichnung1=original.Bezeichnung1;
			Bezeichnung2=original.Bezeichnung2;
		}

		public bool NichtVerknüpfung
		{
			set{row["bNot"]=value;}
			get{return row.GetBoolean("bNot");}
		}

		public bool WildcardsAuswerten
		{
			set{row["bWildcardsAuswerten"]=value;}
			get{return row.GetBoolean("bWildcardsAuswerten");}
		}
	
		public string Von
		{
			set{row["aWert1"]=value;}
			get{return row.GetString("aWert1");}
		}

		public string Bis
		{
			set{row["aWert2"]=value;}
			get{return row.GetString("aWert2");}
		}
	
		public string Bezeichnung1
		{
			// Null is stored as an empty string. Von and Bis have no such guard.
			set{if(value==null){value="";}; row["aBezeichnung1"]=value;}
			get{return row.GetString("aBezeichnung1");}
		}
	
		public string Bezeichnung2
		{
			set{if(value==null){value="";}; row["aBezeichnung2"]=value;}
			get{return row.GetString("aBezeichnung2");}
		}

		public Datenbankfeld Datenbankfeld
		{
			set
			{
				feld=value;
				// The value must not be null, because its ID and table assignment are read here.
				row["datenbankfeldID"]=feld.ID;
				row["TabellenmodulzuordnungID"]=feld.TabellenmodulzuordnungID;
            }
			get{return feld;}
		}

		public void Delete()
		{
			 // Only the row in the table changes. The database sees the deletion on the
			 // collection's next Save.
			 row.Delete();
		}
	}
}
