/*
 * DistributionItemList holds DistributionItems keyed by their database ID. Both Load variants read
 * IDs first and then load each item with its own query; the static one runs caller-supplied SQL on
 * the shared StreamDBStatic connection. Save writes only items whose content is not already in a
 * central list, linking titles and albums, then assigns titles to albums, all inside one
 * transaction.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;


namespace EDIFACT.StreamDB
{
	public class DistributionItemList
	{
		/// <summary>
		/// Keyed by item ID; adding an ID that is already a key throws.
		/// </summary>
		private Dictionary<int, DistributionItem>		items;
		private DistributionItem					aktItem;
		private	DB_Connection						streamdbcon;

		public DistributionItemList(DB_Connection streamdbcon) 
		{
			this.streamdbcon = streamdbcon;

			this.items = new Dictionary<int, DistributionItem>();
		}


		public void Save(DistributionItemList zentraleDistributionList, DistributionTitleList zentraleTitleList, DistributionAlbumList zentraleAlbumList)
		{
			if (streamdbcon == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Keine gültige Datenbankverbindung übergeben."));
			}
			if (zentraleDistributionList == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Keine gültige zentrale Distributionsliste übergeben."));
			}
			streamdbcon.BeginTransaction();
			try
			{
				foreach(DistributionItem item in Items.Values)
				{
					// Uses DistributionItem.Equals, which ignores ID and import date, so a
					// re-imported row with the same content is skipped. Each check scans the
					// central list linearly.
					if (!zentraleDistributionList.Items.ContainsValue(item))
					{
						item.Save(zentraleTitleList, zentraleAlbumList);
					}
				}
				// Receives this whole list, including the items skipped above.
				DistributionAlbum.TitelZuAlbenZuordnen(this, zentraleAlbumList);

				streamdbcon.Commit();
			}
			catch(Exception ex)
			{
				streamdbcon.Rollback();
				throw new ApplicationException(ex.Message);
			}

		}



		public void Load()
		{
			if (streamdbcon == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Distributionsliste: Keine gültige Datenbankverbindung übergeben."));
			}
			
			using(IDataReaderEx dr = streamdbcon.getResultReaderEx("Select ID from distributionlist"))
			{
				while (dr.Read())
				{
					// Each ID read here triggers a separate single-row query through
					// DistributionItem.Load.
					int id = dr.GetInt32("ID");
					DistributionItem newitem = new DistributionItem(streamdbcon);
					newitem.Load(id);

					Items.Add(newitem.ID, newitem);
				}
			}
		}



		/// <summary>
		/// The query must return an ID column. Each matching ID is loaded into a new list, and
		/// nothing is added to an existing list.
		/// </summary>
		public static DistributionItemList Load(string sql)
		{
			// Datenbankverbindung
			if (StreamDBStatic.StreamDbCon == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Distributionsliste: Keine gültige Datenbankverbindung übergeben."));
			}
			DB_Connection streamdbcon = StreamDBStatic.StreamDbCon;

			// Liste laden
			DistributionItemList list = new DistributionItemList(streamdbcon);

			using(IDataReaderEx dr = streamdbcon.getResultReaderEx(sql))
			{
				while (dr.Read())
				{
					int id = dr.GetInt32("ID");
					DistributionItem newitem = new DistributionItem(streamdbcon);
					newitem.Load(id);

					list.Items.Add(newitem.ID, newitem);
				}
			}

			return list;
		}

		#region Properties
		public Dictionary<int, DistributionItem> Items
		{
			get	
			{
				// Recreates the dictionary if it is null, although the constructor already creates
				// one.
				if (items == null)
				{
					items = new Dictionary<int, DistributionItem>();
				}
				return items;
			}
		}
		#endregion
	}
}
