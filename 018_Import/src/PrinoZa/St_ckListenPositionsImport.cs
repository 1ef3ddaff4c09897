/*
 * Builds one multi-row insert into stklst_positionen from the transfer-file records and runs it in
 * a single transaction. ImportVorbereiten must run before Datenbanktransaktion. It fetches the
 * starting ID, writes the column prefix and stores that prefix's length in SL, which later shows
 * whether any row was added and lets the builder be cut back. A record is kept only if it has the
 * current client number and a zero in column 14. Its article and bill-of-materials numbers are
 * then mapped to new IDs, and problems go to the error log that AllesSchließen closes with the
 * status dialog.
 */
using System;
using System.Text;
using System.Collections.Specialized;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PrinoZa
{
	public class StücklistenPositionImport : BasisImport
	{
		/// <summary>
		/// Counts the rows added to the insert; records dropped by the filter or by an unmapped
		/// list number are not counted.
		/// </summary>
		public int anzahl;
		private int pos;
		private StringBuilder DatenbankqueryStücklistenPosition;
		private Info i;
		/// <summary>
		/// Bill-of-materials number of the previous accepted row; together with pos it numbers the
		/// positions within runs of equal numbers.
		/// </summary>
		private string h;
		private int Stuecklisten_Pos_id;
		int SL;

		public StücklistenPositionImport(User user, string Transferdatei, string Zuordnungsdatei, string Struktur, string mdnr, string[] tableNames)
			:base(user, Transferdatei, Zuordnungsdatei, Struktur, mdnr, tableNames)
		{
			this.anzahl = 0;
			this.Stuecklisten_Pos_id = 0;
			this.SL = 0;
			this.pos = 1;
			this.error = new ErrorLog("StücklistenPositionen");
			this.error.ErrologSchreiben("//Stücklisten Positionen");
			stat = new Statusdialog();
            stat.Show(ZephirBaseForm4.MainWindow);
            stat.UpdateTextBox("Stücklistenpositionen");
			this.stat.ProgressbarWerteSetzen(this.Transferdatei, "SLP");
		}

		protected override void ImportVorbereiten()
		{
			this.dbConn = this.user.Datenbankverbindung;
			// The counter starts at the value GetMaxID returns and is incremented before each use,
			// so the first new row gets that value plus one.
			this.Stuecklisten_Pos_id = this.GetMaxID("stklst_positionen", "Stklst_PosID");
			this.DatenbankqueryStücklistenPosition = new StringBuilder(10000);
			this.DatenbankqueryStücklistenPosition.Append("insert into stklst_positionen (Stklst_PosID,Stuecklistenid,Art,artikelid,aArtikelnummer,StSchl_VK,tRichtext,aBezeichnung,DSZ,Position");
			this.DatenbankqueryStücklistenPosition = this.FieldNamesBuild(this.DatenbankqueryStücklistenPosition, 0);
			this.SL = this.DatenbankqueryStücklistenPosition.Length;
			this.Transferdateilesen();
		}


		protected override void Datenbanktransaktion()
		{
			try
			{
				int Art = 0;
				string ArtikelID = null, ArtikelNr = null;
				bool n = true;
				string ABez = "";
				string ABezeichnung = "";
				for (int i = 0; i < this.anzdatensaetze; i++)
				{
					if(this.MDNr == this.list[i,1] && this.list[i,14] == "0")
					{
						this.i = this.Zuordnung("A", this.list[i,4]);
						if(this.i.neuID != "NULL")
						{
							ArtikelID = "'" + DbTools.Escape(this.i.neuID) + "'";
							ArtikelNr = "'" + DbTools.Escape(this.list[i,4].ToString()) + "'";
						}
						else
						{
							// Unmapped articles are logged as list number and article number,
							// except for an empty number or "*"; the row is still imported without
							// an article.
							if(this.list[i,4] != "" && this.list[i,4] != "*")
							{
								string sArtikelnr = this.list[i,2] + "-->" + this.list[i,4];
								this.error.ErrologSchreiben(sArtikelnr);
							}
							ArtikelID = "NULL";
							ArtikelNr = "NULL";
							
						}
						this.i = this.Zuordnung("SUE", this.list[i,2]);
						if(this.i.neuID != "NULL")
						{
							ABez = "'" + DbTools.Escape(this.i.neuID) + "'";
							ABezeichnung = "'" + DbTools.Escape(this.i.Text) + "'";
						}
						else
						{
							// Without a mapped bill of materials the row is logged and skipped
							// before anything is appended, so no counter, ID or position changes.
							this.error.ErrologSchreiben(this.list[i,2]);
							continue;
						}
						this.anzahl++;
						this.Stuecklisten_Pos_id++;
						// Rows after the first are separated by ",(" while the first row's values
						// follow the prefix directly.
						if(n == false)
						{
							this.DatenbankqueryStücklistenPosition.Append(",");
							this.DatenbankqueryStücklistenPosition.Append("(");
						}
						n= false;
						this.DatenbankqueryStücklistenPosition.Append(this.Stuecklisten_Pos_id);
						this.DatenbankqueryStücklistenPosition.Append(",");
						this.DatenbankqueryStücklistenPosition.Append(ABez);
						this.DatenbankqueryStücklistenPosition.Append(",");
						string rtf = "";
						string t = "";
						Art = 0;
						// Art is reset for each row and only types "1" and "3" set it. Type
						// "3" is a text row, so it drops all article references.
						if(this.list[i,3] == "1")//Artikel
						{
							Art = 10;
							ABez = "NULL";
							t = DbTools.Escape(this.list[i,15]);
						}
						else if(this.list[i,3] == "3")
						{
							Art = 30;
							rtf = WindowsControlLibrary.Misc.Converter.ConvertTextToRtf(this.list[i,10]);
							t = DbTools.Escape(this.list[i,10]);
							ArtikelID = "NULL";
							ArtikelNr = "NULL";
							ABezeichnung = "NULL";
						}
						this.DatenbankqueryStücklistenPosition.Append("'" + Art.ToString() + "'");
						this.DatenbankqueryStücklistenPosition.Append(",");
						this.DatenbankqueryStücklistenPosition.Append(ArtikelID);
						this.DatenbankqueryStücklistenPosition.Append(",");
						this.DatenbankqueryStücklistenPosition.Append(ArtikelNr);
						this.DatenbankqueryStücklistenPosition.Append(",");
						this.DatenbankqueryStücklistenPosition.Append(ABezeichnung);
						this.DatenbankqueryStücklistenPosition.Append(",");
						this.DatenbankqueryStücklistenPosition.Append("'" + DbTools.Escape(rtf) + "'");
						this.DatenbankqueryStücklistenPosition.Append(",");
						this.DatenbankqueryStücklistenPosition.Append("'" + t + "'");
						this.DatenbankqueryStücklistenPosition.Append(",");
						BitVector32 Bitfield = new BitVector32();
						int DSZ = 0;
						// Flags are set through BitVector32 masks; for example "J" in column 18 on
						// a non-text row plus "UF" in column 19 gives (1<<19)|(1<<25) = 34078720.
						if("J" == this.list[i,18] && this.list[i,3] != "3")
						{
							Bitfield[1<<19] = true;
						}
						if(this.list[i,18] != "J" && this.list[i,18] != "N")
						{
							this.error.ErrologSchreiben("Kalkulationssperre:-->" + this.list[i,18]);
						}
						if(this.list[i,19].IndexOf("UF") != -1)
						{
							Bitfield[1<<25] = true;
						}
						if(this.list[i,19].IndexOf("RZ") != -1)
						{
							Bitfield[1<<22] = true;
						}
						// A row holding both "RZ" and "UF" keeps both bits but is also logged.
						if(this.list[i,19].IndexOf("RZ") != -1 && this.list[i,19].IndexOf("UF") != -1)
						{
							this.error.ErrologSchreiben("andere DSZ:-->" + this.list[i,19]);
						}
						if(this.list[i,21] == "J")
						{
							Bitfield[1<<18] = true;
						}
						if(this.list[i,21] != "J" && this.list[i,21] != "N")
						{
							this.error.ErrologSchreiben("Markierung:-->" + this.list[i,21]);
						}
						DSZ = Bitfield.Data;
						this.DatenbankqueryStücklistenPosition.Append(DSZ);
						this.DatenbankqueryStücklistenPosition.Append(",");
						// Positions restart at 1 whenever the list number changes, so rows for
						// lists 100, 100, 101 get 1, 2, 1; this needs the rows of one list to
						// arrive consecutively.
						if(this.h == this.list[i,2])
						{
							this.pos++;
						}
						else
						{
							this.h = this.list[i,2];
							this.pos = 1;
						}
						this.DatenbankqueryStücklistenPosition.Append(this.pos);
						this.DatenbankqueryStücklistenPosition = this.FieldContentsAppend(this.DatenbankqueryStücklistenPosition,0,i);

					}

				}
				// Advances the progress bar once for all records, whether or not they were
				// imported.
				this.stat.Schritt(this.anzdatensaetze,0);
				// Runs the insert only if a row was appended, then cuts the builder back to the
				// prefix so it can be reused.
				if(this.DatenbankqueryStücklistenPosition.Length > this.SL)
				{
					this.dbConn.BeginTransaction();
					this.dbConn.nonquery(this.DatenbankqueryStücklistenPosition.ToString());
					this.dbConn.Commit();
					this.DatenbankqueryStücklistenPosition.Length = this.SL;
				}
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw(e);
			}
		}
		public override void AllesSchließen()
		{
			this.error.SchreibenSchließen();
			this.stat.Close();
		}
	}
}
