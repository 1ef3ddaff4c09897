/*
 * Records additions, deletions and changes of bill-of-materials positions in the owning list's
 * History, and formats a position as a short log text. Each logging method casts the object to
 * StücklistenPosition, picks a label and an identifier from its Art, and passes both to the
 * matching History call. Non-positions and any kind besides article, text and sub-list raise
 * NotImplementedException.
 */
using System;
using WindowsControlLibrary.Belege;

namespace WaWi.Stückliste
{
	public class StücklisteHistoryHelper
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated, since it offers only
		/// static members.
		/// </summary>
		private StücklisteHistoryHelper()
		{ }

		public static void ItemHinzugefügt(Stückliste stklst, object obj)
		{
			// The as-cast yields null for null or any other type, which reaches the else branch
			// and throws.
			StücklistenPosition pos = obj as StücklistenPosition;
		    if (pos != null)
			{
				switch (pos.Art)
				{
					case PositionsTyp.Artikel:
						stklst.History.LogItemHinzugefügt("Artikelposition", pos.Position.ToString());
						break;
					case PositionsTyp.Text:
						// Text positions carry no identifier, so an empty string is logged as the
						// second value.
						stklst.History.LogItemHinzugefügt("Textposition", "");
						break;
					case PositionsTyp.Stückliste:
						stklst.History.LogItemHinzugefügt("Stückliste", pos.Stückliste.SL_Nummer);
						break;
					default:
						throw new NotImplementedException();
				}
			}
			else
				throw new NotImplementedException();
		}
		
		public static void ItemGelöscht(Stückliste stklst, object obj)
		{	
			StücklistenPosition pos = obj as StücklistenPosition;
			if (pos != null)
			{
				switch (pos.Art)
				{
					case PositionsTyp.Artikel:
						stklst.History.LogItemGelöscht("Artikelposition", pos.Position.ToString());
						break;
					case PositionsTyp.Text:
						stklst.History.LogItemGelöscht("Textposition", "");
						break;
					case PositionsTyp.Stückliste:
						stklst.History.LogItemGelöscht("Stückliste", pos.Stückliste.SL_Nummer);
						break;
					default:
						throw new NotImplementedException();
				}
			}
			else
				throw new NotImplementedException();
		}

		public static void ItemGeändert(Stückliste stklst, object obj)
		{
			StücklistenPosition pos = obj as StücklistenPosition;
		    if (pos != null)
			{
				switch (pos.Art)
				{
					case PositionsTyp.Artikel:
						stklst.History.LogItemGeändert("Artikelposition", pos.Position.ToString());
						break;
					case PositionsTyp.Text:
						stklst.History.LogItemGeändert("Textposition", "");
						break;
					case PositionsTyp.Stückliste:
						stklst.History.LogItemGeändert("Stückliste", pos.Stückliste.SL_Nummer);
						break;
					default:
						throw new NotImplementedException();
				}
			}
			else
				throw new NotImplementedException();
		}


		public static string FormatLogString( StücklistenPosition pos )
		{
			
			if (pos != null)
			{
				
				switch (pos.Art)
				{ 
					// An ArtikelID of -1 shows * in place of the article number, giving "*
					// [Schraube]" rather than "A100 [Schraube]".
					case PositionsTyp.Artikel:
						// Test auf temporären Artikel
						return String.Format("{0} [{1}]", pos.ArtikelID==-1 ? "*": pos.Artikelnummer, pos.Bezeichnung);
					case PositionsTyp.Stückliste:
						return String.Format("{0} [{1}]", pos.Stückliste.SL_Nummer, pos.Stückliste.SL_Bezeichnung);
					// Text positions and any other kind return an empty string here instead of
					// throwing.
					default:
						return "";
				}
			}
			else
				throw new NotImplementedException();
		}
	}
}
