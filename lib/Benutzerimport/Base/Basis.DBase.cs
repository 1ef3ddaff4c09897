using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Das Auslesen einer dBase-Transferdatei (Dateiformat DBase des Skripts): die Datensätze der .DBF-Datei werden wie
	/// die Zeilen einer Textdatei in dateiInhalt gelegt (ein Datensatz eine Zeile, ein Feld eine Spalte; gelöschte
	/// Datensätze bleiben aus). Ein Memofeld nennt den Block seines Textes in der .DBT-Datei (DBT_FileReader); steht er
	/// dort, tritt der Text an die Stelle der Blocknummer.
	/// </summary>
	public partial class Basis
	{
		private void BinärDateiAuslesen()
		{
			status = ImportStatus.Auslesen;
			Encoding encoding = Encoding.GetEncoding(850);
			byte[] daten = File.ReadAllBytes(aktProfil.AktuellesSkript.TransferdateiPfad);
			int anzahlSätze = BitConverter.ToInt32(daten, 4);
			int kopfLänge = BitConverter.ToInt16(daten, 8);
			int satzLänge = BitConverter.ToInt16(daten, 10);

			// die Feldbeschreibungen (je 32 Bytes) folgen dem Kopf bis zum Endezeichen 0x0D
			ArrayList längen = new ArrayList();
			ArrayList memo = new ArrayList();
			for (int pos = 32; pos + 32 <= kopfLänge && daten[pos] != 0x0D; pos += 32)
			{
				memo.Add((char)daten[pos + 11] == 'M');
				längen.Add((int)daten[pos + 16]);
			}

			SortedList memotexte = DBT_FileReader();
			ArrayList sätze = new ArrayList();
			for (int i = 0; i < anzahlSätze; i++)
			{
				int start = kopfLänge + i * satzLänge;
				if (start + satzLänge > daten.Length)
					break;
				if (daten[start] == (byte)'*')
					continue;
				string[] felder = new string[längen.Count];
				int feldPos = start + 1;
				for (int f = 0; f < längen.Count; f++)
				{
					string inhalt = encoding.GetString(daten, feldPos, (int)längen[f]).Trim();
					int block;
					if ((bool)memo[f] && memotexte != null && int.TryParse(inhalt, out block) && memotexte.ContainsKey(block))
						inhalt = (string)memotexte[block];
					felder[f] = inhalt;
					feldPos += (int)längen[f];
				}
				sätze.Add(felder);
			}

			dateiInhalt = new string[sätze.Count, längen.Count];
			for (int z = 0; z < sätze.Count; z++)
				for (int s = 0; s < längen.Count; s++)
					dateiInhalt[z, s] = ((string[])sätze[z])[s];
			anzahlSpalten = längen.Count;
			anzahlZeilen = sätze.Count;
			Application.DoEvents();
		}
	}
}
