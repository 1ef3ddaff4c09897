using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace ArtikelModul.Kalkulation
{
	/// <summary>
	/// Wraps the kalkulationsschema table; each row carries its Kalkulationsschema object in the
	/// "object" column.
	/// </summary>
	public class KalkulationsschemenCollection : System.Collections.IEnumerable
	{
		internal ZephirDataTable table;

		public KalkulationsschemenCollection ()
		{
			ColumnDescriptor cp = new ColumnDescriptor("object");

			// Without a current user the table stays null, so enumerating, saving, clearing or
			// Reject will fail on this instance.
			if( Benutzerverwaltung.User.Current == null )
				return;
			
			table = new ZephirDataTable( Benutzerverwaltung.User.Current.Datenbankverbindung, "kalkulationsschema" , "select * from kalkulationsschema" , new ColumnDescriptor[]{cp} , new String[] {"kalkulationsschemaID" } );

			// Each constructor call stores the new object in its row, so the loop needs no list of
			// its own.
			foreach( ZephirDataRow dr in table)
			{	
				new Kalkulationsschema( this , dr );
			}
		}

		public void Reject()
		{
			table.Resync();
			// After the resync the rows get fresh wrapper objects, so references taken before
			// Reject no longer sit in the table.
			foreach( ZephirDataRow dr in table)
			{	
				new Kalkulationsschema( this , dr );
			}
		}

		#region IEnumerable Member

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new ZephirEnumerator(table);
		}

		#endregion


		public void Save()
		{
			table.Update();
		}

		/// <summary>
		/// Deletes all records
		/// </summary>
		public void Clear()
		{
			table.DeleteAllRows();
		}

		/// <summary>
		/// Looks up a Kalkulationsschema by its Name
		/// </summary>
		/// <param name="name">Search term</param>
		/// <returns>A Kalkulationsschema with the given name or null if none was found</returns>
		public Kalkulationsschema GetByName( string name )
		{
			// Linear search with exact, case-sensitive comparison; with duplicate names the first
			// row in table order wins.
			foreach( Kalkulationsschema k in this)
			{
				if( k.Bezeichnung == name )
					return k;
			}

			return null;
		}

		/// <summary>
		/// Looks up a Kalkulationsschema by its ID
		/// </summary>
		/// <param name="id">Search term</param>
		/// <returns>A Kalkulationsschema with the given id or null if none was found</returns>
		public Kalkulationsschema GetByID( int id )
		{
			foreach( Kalkulationsschema k in this)
			{
				if( k.ID == id )
					return k;
			}

			return null;
		}
	}

	/// <summary>
	/// Ein Kalkulationsschema mit Werten für die Preislisten
	/// </summary>
	public class Kalkulationsschema
	{

		PreislisteI pl;

		DatabaseLibrary.ZephirDataRow row;
		private KalkulationsschemenCollection c;

		public KalkulationsschemenCollection Kalkulationsschemen
		{
			get
			{ return this.c; }
		}
		
		public bool ExistiertInDB()
		{
			using( IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx ("SELECT kalkulationsschemaID FROM kalkulationsschema WHERE kalkulationsschemaID = "+this.ID, new Parameter[0]) )
			{
				return reader.Read();
			}
		}

		internal Kalkulationsschema( KalkulationsschemenCollection c,DatabaseLibrary.ZephirDataRow row)
		{
			this.row = row;
			this.c = c;
			// Links the row to this object so enumerating the collection yields it.
			row[row.ObjektIndex] =this;
			pl = new PreislisteI( row );
		}

		public Kalkulationsschema( KalkulationsschemenCollection c)
		{
			// The new row exists in the table at once and is written only by Save; Reject drops
			// it.
			row = c.table.AddDataRow();
			row[row.ObjektIndex] = this;

			this.c = c;
			pl = new PreislisteI( row );

			this.Bezeichnung = "";
			this.KalkulationsArt = KalkulationsArt.AufschlagAufEP;
			// Initialises all six price list values; valid indices are 0 to 5.
			for( int i=0;i<6;i++)
				this.Werte[i] = 0;
		}

		/// <summary>
		/// A short name for the whole Kalkulationsschema
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				return row.GetString( "aBezeichnung" );
			}
			set
			{
				row ["aBezeichnung"] =value;
			}
		}

		/// <summary>
		/// The database ID of this Kalkulationsschema
		/// </summary>
		public int ID
		{
			get { return row.GetInt32( "KalkulationsschemaID"); }
		}

		/// <summary>
		/// The <see cref="KalkulationsArt"/> of this Kalkulationsschema
		/// </summary>
		public KalkulationsArt KalkulationsArt
		{
			get
			{
				return KalkulationsArt.GetByID( row.GetInt32( "KalkulationsArtID" ) );
			}
			set
			{
				row [ "KalkulationsArtID" ] = value.ID;
			}
		}

		/// <summary>
		/// The price list values of this Kalkulationsschema
		/// </summary>
		public PreislisteI Werte
		{
			get { return pl; }
		}

		public void Delete()
		{
			row.Delete();
		}

		public class PreislisteI
		{
			DatabaseLibrary.ZephirDataRow row;

			internal PreislisteI( DatabaseLibrary.ZephirDataRow row)
			{
				this.row = row;
			}

			public decimal this[int index]
			{
				get
				{
					// Index 0 maps to column fpPL1Wert, index 5 to fpPL6Wert; any other index
					// names a column outside that range.
					return row.GetDecimal( "fpPL"+(index+1)+"Wert");
				}
				set
				{
					row [ "fpPL"+(index+1)+"Wert"] = value;
				}
			}
		}
	}
}
