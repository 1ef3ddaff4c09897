/*
 * Records the first line of each HWT* text file, and separately searches keys in a fixed mapping
 * file. The path constructor opens a progress dialog sized from those files, so Transfer needs it.
 * The StringBuilder constructor only sets the search text that Positionstextdateilesen needs.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace Import
{
	/// <summary>
	/// Summary description for Positionstexte.
	/// </summary>
	public class Positionstexteimport
	{
		string textepfad;
		IdZuordnung idzuordnung;
		StringBuilder postext;
		public ArrayList posidlist;
		Statusdialog stat;

		public Positionstexteimport(string Pfad)
		{
			this.textepfad = Pfad;
			idzuordnung = new IdZuordnung("1","Positionstexte",true);
			stat = new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Langtexte");
			stat.Info(this.textepfad);

		}

		public Positionstexteimport(StringBuilder s)
		{
			this.postext = s;

		}


		public void Transfer()
		{
			string num="";
			int i=0;
			
			string[] filelist = Directory.GetFiles( textepfad, "HWT*");

			for( ;i<filelist.Length;i++)
			{
				num="";
				
				string Transferzeile = filelist[i].ToString();

				StreamReader zeilenleser1 = new StreamReader(Transferzeile.ToString(),Encoding.GetEncoding(850));
				// The first line, read in code page 850, is written as the key, with the file path
				// as its value.
				num = zeilenleser1.ReadLine();	

				this.idzuordnung.Schreiben_(num,Transferzeile, "Not use");
				zeilenleser1.Close();
				// One step per file, sized to the average file length that Info set.
				stat.Schritt(1,0);
			}


			stat.Close();
			idzuordnung.SchreibenSchließen();
		}
		public void Positionstextdateilesen()
		{
			StreamReader pl = new StreamReader("C:\\Positionstexte_1.txt", Encoding.GetEncoding(850));
			string text = "";
			posidlist = new ArrayList();

			while ( text != null)
			{
				text = pl.ReadLine();
				if (text == null) { pl.Close(); return; }
				// Einlesen der jeweiligen Zeile
				
				string[] column = text.Split('=');
				// Keeps the text before the first '=' if it contains the search text. A line
				// without '=' is tested whole.
				if(column[0].IndexOf(postext.ToString()) != -1)
				{
					posidlist.Add(column[0].ToString());

				}
				
			}
		
		}



	}
}
