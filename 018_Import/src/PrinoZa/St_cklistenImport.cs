/*
 * Imports bill-of-materials headers as one multi-row insert into stuecklisten, run in one
 * transaction and built from the current client's transfer records whose column 13 is "0".
 * ImportVorbereiten must run first, since it sets the starting ID and the column prefix whose
 * length SL marks an empty batch. For each row the old list number is recorded with the new ID and
 * tax key in the ID mapping, which AllesSchließen closes along with the status dialog.
 */
using System;
using System.Text;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PrinoZa
{
	/// <summary>
	/// Zusammenfassung für StücklistenImport.
	/// </summary>
	public class StücklistenImport : BasisImport
	{
		private IdZuordnung idzuordnung;
		public int anzahl;
		private int Stuecklistenid;
		int SL;
		private StringBuilder DatenbankqueryStücklisten;

		public StücklistenImport(User user, string Transferdatei, string Zuordnung, string Struk, string mdnr, string[] tableNames): base(user, Transferdatei, Zuordnung, Struk, mdnr, tableNames)
		{
			this.anzahl = 0;
			this.SL = 0;
			this.Stuecklistenid = 0;
			this.idzuordnung = new IdZuordnung(this.MDNr, "Stücklisten", true);
			stat = new Statusdialog();
            stat.Show(ZephirBaseForm4.MainWindow);
            stat.UpdateTextBox("Stücklisten");
			this.stat.ProgressbarWerteSetzen(this.Transferdatei, "S");
		}

		protected override void ImportVorbereiten()
		{
			this.dbConn = this.user.Datenbankverbindung;
			this.Stuecklistenid = this.GetMaxID("stuecklisten", "stuecklistenid");
			this.DatenbankqueryStücklisten = new StringBuilder(10000);
			this.DatenbankqueryStücklisten.Append("insert into stuecklisten (stuecklistenid,StSchl_VK,fpEKpreis,dateDatum,ImportOptionen");
			this.DatenbankqueryStücklisten = this.FieldNamesBuild(this.DatenbankqueryStücklisten,0);
			this.SL = this.DatenbankqueryStücklisten.Length;
			this.Transferdateilesen();
		}

		protected override void Datenbanktransaktion()
		{
			try
			{
				bool n = true;
				for (int i=0; i < this.anzdatensaetze; i++)
				{
					if(this.MDNr == this.list[i,1] && this.list[i,13] == "0")
					{
						this.anzahl++;
						this.Stuecklistenid++;
						if(n == false)
						{
							this.DatenbankqueryStücklisten.Append(",");
							this.DatenbankqueryStücklisten.Append("(");
						}
						n= false;
						this.DatenbankqueryStücklisten.Append(this.Stuecklistenid);
						
						this.DatenbankqueryStücklisten.Append(",");
						Info i1 = this.Zuordnung("SM", list[i,10]);
						// Without a mapped tax key the row falls back to key "1", and that key is
						// also written to the mapping.
						if(i1.neuID == "NULL")
						{
							i1.neuID = "1";
						}
						this.DatenbankqueryStücklisten.Append("'" + DbTools.Escape(i1.neuID) + "'");
						this.DatenbankqueryStücklisten.Append(",");
						// The purchase price is column 7 minus column 21, with commas read as
						// decimal points; for example "12,50" and "2,50" give 10.00. A value that
						// does not parse throws and ends the import through the catch below.
						decimal kp = decimal.Parse(list[i,7].Replace(',','.'), System.Globalization.CultureInfo.InvariantCulture);
						decimal st = decimal.Parse(list[i,21].Replace(',','.'), System.Globalization.CultureInfo.InvariantCulture);
						decimal ek = kp - st;
						this.DatenbankqueryStücklisten.Append("'" + ek.ToString() + "'");
						this.DatenbankqueryStücklisten.Append(",");
						this.DatenbankqueryStücklisten.Append("'" + DB_Connection.DateToDBString(DateTime.Today) + "'");
						this.DatenbankqueryStücklisten.Append(",");
						this.DatenbankqueryStücklisten.Append(4);
						// The mapping is written as each row is built, before the batched insert
						// runs.
						this.idzuordnung.Schreiben_(list[i,2], this.Stuecklistenid.ToString(), i1.neuID);
						this.DatenbankqueryStücklisten = this.FieldContentsAppend(this.DatenbankqueryStücklisten,0,i);
					}
				}
				this.stat.Schritt(this.anzdatensaetze,0);
				// Executes only if a row followed the prefix, then trims the builder back to the
				// prefix.
				if(this.DatenbankqueryStücklisten.Length > this.SL)
				{
					this.dbConn.BeginTransaction();
					this.dbConn.nonquery(this.DatenbankqueryStücklisten.ToString());
					this.dbConn.Commit();
					this.DatenbankqueryStücklisten.Length = this.SL;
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
			this.idzuordnung.SchreibenSchließen();
			this.stat.Close();
		}
	}
}
