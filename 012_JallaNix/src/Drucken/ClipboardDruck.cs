/*
 * Copies one clipboard note into a one-row DataSet named Clipboard with date, editor, subject,
 * visibility and note columns. The constructor builds and fills it, so the Clipboard property only
 * returns the finished set.
 */
namespace JallaNix.Drucken
{
	using System;
	using System.Data;
	
	using JallaNix.Clipboard;
	using WindowsControlLibrary.Benutzerverwaltung;
	
	public class ClipboardDruck
	{
		MyClipboard aktClipboard;
		DataSet dsClipboard;
		DataTable dtClipBoard;

		public ClipboardDruck(MyClipboard clipboard)
		{
			this.aktClipboard = clipboard;

			dsClipboard = new DataSet("Clipboard");
			dtClipBoard = new DataTable("Clipboard");
			dsClipboard.Tables.Add(dtClipBoard);
			InitClipBoardTable();
		}

		private void InitClipBoardTable()
		{
			dtClipBoard.Columns.Add("Datum", typeof(String));
			dtClipBoard.Columns.Add("Bearbeiter", typeof(String));
			dtClipBoard.Columns.Add("Betreff", typeof(String));
			dtClipBoard.Columns.Add("Sichtbarkeit", typeof(String));
			dtClipBoard.Columns.Add("Notiz", typeof(String));

			ClipboardTableFüllen();
		}
		private void ClipboardTableFüllen()
		{
			// The editor column shows the current user's full name, not the note's BearbeiterID.
			String bearbeiter = User.Current.VollName;
			// Visibility becomes the text "Privat" or "Öffentlich". The note is read through its
			// property, so the column gets RTF text.
			dtClipBoard.Rows.Add(new Object[] { DatabaseLibrary.ZephirDate.ToShortDateString(aktClipboard.Erstelldatum), bearbeiter,
												 aktClipboard.Betreff, aktClipboard.Privat==true?"Privat":"Öffentlich",
												 aktClipboard.Notiz });
		}



		public DataSet Clipboard
		{
			get
			{
				return dsClipboard;

			}
		}


	}

}
