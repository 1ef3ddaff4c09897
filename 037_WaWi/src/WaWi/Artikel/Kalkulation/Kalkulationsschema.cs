/*
 * Loads all calculation schemes from the kalkulationsschema table into a ZephirDataTable that has
 * an extra "object" column. Each row is wrapped in a Kalkulationsschema, which puts itself into
 * that column. Wrapper properties read and write the row directly, so changes stay in the table
 * until Save calls table.Update. The lookups enumerate the collection and cast each item to
 * Kalkulationsschema.
 */
using System.Data;
using System.Collections;

using DatabaseLibrary;
using DatabaseLibrary.Dal;

using Fenvito.Dal;
using WindowsControlLibrary.Benutzerverwaltung;



namespace WaWi.Artikel.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für KalkulationsschemenCollection.
	/// </summary>
	public class KalkulationsschemenCollection : IEnumerable
	{

        #region Methoden
        internal ZephirDataTable table;

		/// <summary>
		/// Ctor
		/// </summary>
		public KalkulationsschemenCollection()
		{
            ColumnDescriptor dcObject = new ColumnDescriptor("object");
            // Without a current user the constructor returns early, and table stays null.
            if (User.Current == null)
                return;

            table = new ZephirDataTable(User.Current.Datenbankverbindung, "kalkulationsschema",
                "select * from kalkulationsschema",
                new ColumnDescriptor[] { dcObject }, new string[] {"kalkulationsschemaID"});

            foreach (ZephirDataRow row in table)
            {
                new Kalkulationsschema(this, row);
            }
		}

        public void Reject()
        {
            this.table.Resync();

            // After table.Resync, a fresh wrapper is created for every row, the same way the
            // constructor does.
            foreach (ZephirDataRow row in table)
            {
                new Kalkulationsschema(this, row);
            }
        }

		/// <summary>
		/// Gibt Enumerator zum Durchlaufen der Kalkulationsschemen zurück
		/// </summary>
		/// <returns>Enumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return new ZephirEnumerator(table);
		}


		/// <summary>
		/// Speichern
		/// </summary>
		public void Save()
		{
			table.Update();
		}

		/// <summary>
		/// Alles Löschen
		/// </summary>
		public void Clear()
		{
			table.DeleteAllRows();
		}

        /// <summary>
        /// This is a linear scan that returns the first exact name match, or null when none
        /// matches. GetByID below works the same way on the ID.
        /// </summary>
        public Kalkulationsschema GetByName(string name)
        {
            foreach (Kalkulationsschema k in this)
            {
                if (k.Bezeichnung == name)
                    return k;
            }
            return null;
        }

        public Kalkulationsschema GetByID(int id)
        {
            foreach (Kalkulationsschema k in this)
            {
                if (k.ID == id)
                    return k;
            }
            return null;
        }
		#endregion
	}

	/// <summary>
	/// Zusammenfassung für Kalkulationsschema.
	/// </summary>
	public class Kalkulationsschema
	{
        private PreislisteI pl;
        private KalkulationsschemenCollection c;
        public KalkulationsschemenCollection Kalkulationsschemen
        {
            get
            {
                return c;
            }
        }
        #region Konstruktor
		public bool ExistiertInDB()
		{
			// Returns true when the stored table holds a row with this ID.
			return User.Current.Datenbankverbindung.getScalar("SELECT KalkulationsschemaID FROM kalkulationsschema WHERE KalkulationsschemaID="+ ID.ToString() + "") != null;
		}

        internal Kalkulationsschema(KalkulationsschemenCollection c, ZephirDataRow row)
		{
            this.row = row;
            this.c = c;
            // The wrapper places itself in the row's object column, so the row leads back to this
            // instance.
            row[row.ObjektIndex] = this;

			pl = new PreislisteI(row);
		}

		/// <summary>
		/// Default Konstruktor
		/// </summary>
		/// <param name="c">Auflistung der Kalkulationsschemen.</param>
		public Kalkulationsschema(KalkulationsschemenCollection c)
		{
			// A new row is added to the collection's table. It gets an empty name, AufschlagAufEP
			// and zero for all six values, fpPL1Wert to fpPL6Wert.
			row = c.table.AddDataRow();
            row[row.ObjektIndex] = this;
            this.c = c;

			pl = new PreislisteI(row);
			this.Bezeichnung = "";
			this.KalkulationsArt = KalkulationsArt.AufschlagAufEP;
			for (int i = 0; i < 6; i++)
			{
				this.Werte[i] = 0;
			}
		}
		#endregion

		#region Properties

		public class PreislisteI
		{
			private ZephirDataRow row;
			internal PreislisteI(ZephirDataRow row)
			{
				this.row = row;
			}
			/// <summary>
			/// The index is zero-based and maps to column fpPL{index+1}Wert. For example, index 0
			/// reads fpPL1Wert and index 5 reads fpPL6Wert.
			/// </summary>
			public decimal this[int index]
			{
				get
				{
					return row.GetDecimal("fpPL" + (index + 1) + "Wert");
				}
				set
				{
					row["fpPL" + (index + 1) + "Wert"] = value;
				}
			}
		}

		public string Bezeichnung
		{
			get
			{
				return row.GetString("aBezeichnung");
			}
			set
			{
				row["aBezeichnung"] = value;
			}
		}
		public int ID
		{
			get
			{
				return row.GetInt32("KalkulationsschemaID");
			}
		}
		public KalkulationsArt KalkulationsArt
		{
			get
			{
				return KalkulationsArt.GetByID(row.GetInt32("KalkulationsArtID"));
			}
			set
			{
				// Only the ID is stored. The getter maps it back to the shared instance through
				// KalkulationsArt.GetByID.
				row["KalkulationsArtID"] = value.ID;
			}
		}

		public PreislisteI Werte
		{
			get
			{
				return pl;
			}
		}
		#endregion

		#region Methoden


		/// <summary>
		/// Löschen
		/// </summary>
		public void Delete()
		{
			row.Delete();
		}
		#endregion

		#region ZephirDataRow
        private ZephirDataRow row;

		#endregion
	}
}
