/*
 * Keeps the responsibility areas of one technology in an ArrayList and writes the pending changes
 * back to the database. The static loader queries the IDs for a technology and loads each area
 * through its ID constructor. UpdateDB first deletes and removes the areas marked for deletion. It
 * then assigns the technology ID to every new or modified area and saves it.
 */
namespace PPS.Planung.Technologien.Verantwortungsbereich
{
	using System.Data;
	using System.Collections;
	using DatabaseLibrary;

	public class VerantwortungsBereichCollection
	{
		#region Properties

		private ArrayList  arr;

		public int Count
		{
			get
			{
				return this.arr.Count;
			}

		}

		#endregion
	

		#region CTORs
		public VerantwortungsBereichCollection()
		{
			this.arr = new ArrayList();
		}
		#endregion

		#region Methods
		public void Add(VerantwortungsBereich vb)
		{
			this.arr.Add(vb);	
		}

		public void Remove(VerantwortungsBereich vb)
		{
			// Removal relies on ArrayList.Contains, so removing an item that is not in the list
			// throws instead of being ignored.
			if(this.arr!=null && arr.Contains(vb))
			{
				this.arr.Remove(vb);	
			}
		
			else
			{
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Verantwortungsbereich ist nicht in der Liste enthalten."));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.arr.GetEnumerator();
		}

		public VerantwortungsBereich this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1; with Count 3, index 3 or -1 throws.
				if(index < 0 || index > this.Count - 1)
				{			
					throw new System.IndexOutOfRangeException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
        else 
        {
          return (VerantwortungsBereich)this.arr[index];
        }
				
			}
		}

		/// <summary>
		/// Deletions run before saves. A failing Delete or Save throws out of the loop, leaving
		/// earlier items already written.
		/// </summary>
		public void UpdateDB(int technologieID)
		{
			ArrayList delItems = new ArrayList();
			foreach(VerantwortungsBereich vb in this)
			{
				if(vb.NotedDelete)
				{
					vb.Delete();
					delItems.Add(vb);
				}
				
			}

			// Items are removed in a second loop because changing an ArrayList while its
			// enumerator is running makes the enumerator throw.
			foreach(VerantwortungsBereich vb in delItems)
			{
				this.Remove(vb);
			}
			
			foreach(VerantwortungsBereich vb in this)
			{
				if(vb.IsNew || vb.Modified)
				{
					// Assigning the technology ID first lets new areas built without one pass
					// Save's check; an ID of 0 or below throws here.
					vb.TechnologieID = technologieID;
					vb.Save();
				}
			}
		
		}
		#endregion

		#region static-region
		/// <summary>
		/// Gibt die Liste mit Verantwortungsbereichen anhand der TechnologieID zurück.
		/// </summary>
		public static VerantwortungsBereichCollection getVerantwortungsbereiche(int technologieID)
		{
			try
			{	

				VerantwortungsBereichCollection vBcoll = new VerantwortungsBereichCollection();
				using(IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM verantwortungsbereich v where v.TechnologieID=" + technologieID))
				{
					while(reader.Read())
					{
						// Each row's ID is passed to the ID constructor, which runs its own query
						// to load the full record.
						VerantwortungsBereich vb = new VerantwortungsBereich(reader.GetInt32("VerantwortBereichID"));
						vBcoll.Add(vb);
					}
				}
				return vBcoll;
			}
			catch
			{
				// Any failure, including one from a single record's load, is reported only with
				// this translated message.
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden der Verantwortungsbereiche."));
			}
		}
		#endregion
	}
}
