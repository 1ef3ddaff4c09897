/*
 * Keeps ID mappings in a text file C:\Importtemp\<name>.txt, encoded in code page 1252. In write
 * mode, the constructor opens a StreamWriter (appending or overwriting), Schreiben adds one
 * "old=new" line per call, and SchreibenSchließen closes the writer. Lesen rebuilds id, a
 * SortedList that maps each uppercased first field to an ArrayList of Info entries.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Zum schreiben Zuordnung(string name,true)
	/// zum lesen Zuordnung(string name)
	/// </summary>
	public class Zuordnung
	{
		private string Name;
		private StreamWriter schreiben;
		private StreamReader lesen;
		private StringBuilder pfad;
		/// <summary>
		/// Filled only by Lesen; the keys are uppercased, so lookups must use upper case too.
		/// </summary>
		public SortedList id;		
		private bool schreib;

		public Zuordnung(string name,bool Schreiben,bool append)
		{
			Name = name;
			schreib = Schreiben;
			pfad = new StringBuilder();
			pfad.Append("C:\\Importtemp\\");
			pfad.Append(Name);
			pfad.Append(".txt");
			if(schreib)
			{
				// append = false truncates an existing file; the writer stays open until
				// SchreibenSchließen.
				schreiben = new StreamWriter(pfad.ToString(),append,Encoding.GetEncoding(1252));
			}
		}
		public Zuordnung()
		{
		}
		public void Schreiben(string alteid,string neueid)
		{
			StringBuilder zeile = new StringBuilder();
			zeile.Append(alteid);
			zeile.Append("=");
			zeile.Append(neueid);
			schreiben.WriteLine(zeile.ToString());
			zeile.Length = 0;
		}

		public void SchreibenSchließen()
		{
			schreiben.Close();
		}

		public void LesenSchließen()
		{
			if(lesen != null)
			{
				lesen.Close();
			}
		}
		public void Lesen()
		{
			// If the file is missing, nothing is opened and id keeps its previous value.
			if(File.Exists(pfad.ToString()))
			{
				lesen = new StreamReader(pfad.ToString(),Encoding.GetEncoding(1252));
				Info i;
                i = new Info();
				id = new SortedList();
				string zeile = "";
				string[] splittnummer;
				ArrayList lArrayList = new ArrayList();

				while(zeile != null)
				{
					zeile = lesen.ReadLine();
					if(zeile != null)
					{
						// A line "a=b=c" stores key "A" with neuID "b" and Text "c"; lines with
						// fewer than three '='-separated parts, such as the two-part lines that
						// Schreiben writes, are skipped.
						splittnummer = zeile.Split(new char[] {'='});
						//wegen langtext
						if(splittnummer.Length >= 3)//falls langtextimport
						{  
							i.neuID = splittnummer[1];
							i.Text  = splittnummer[2];//nummer muss erst aus der Datei gezogen werden dann wird die nummer eingesetzt

							// Removing the key and adding it again stores the same list under the
							// same key, so entries for a repeated key accumulate in file order.
							if(id.ContainsKey(splittnummer[0].ToUpper()))
							{
								lArrayList = (ArrayList) id[splittnummer[0].ToUpper()];
								lArrayList.Add(i);
								id.Remove(splittnummer[0].ToUpper());
								id.Add(splittnummer[0].ToUpper(),lArrayList);
							}
							else
							{
								lArrayList = new ArrayList();
								lArrayList.Add(i);
								id.Add(splittnummer[0].ToUpper(),lArrayList);
							}
						}
					}
				}
				
			}
		}
	}
}
