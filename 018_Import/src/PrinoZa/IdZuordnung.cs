/*
 * Stores and loads mappings from old IDs to new ones in a text file named from Name and MDNr under
 * C:\Importtemp, one "key=value" or "key=value=text" line per entry, in code page 1252. A writing
 * instance truncates the file in its constructor; Schreiben or Schreiben_ then add lines, and
 * SchreibenSchließen closes the file. A reading instance fills the public id list through Lesen or
 * Lesen_ and is released with LesenSchließen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PrinoZa
{
    public class IdZuordnung
    {
        string MDNr;
        string Name;
        StreamWriter schreiben;
        StreamReader lesen;
        StringBuilder pfad;
        bool schreib;

        /// <summary>
        /// The result of the last Lesen or Lesen_ call. It is null until one of them runs.
        /// </summary>
        public SortedList id;

        /// <summary>
        /// For example, name "Kunden" with mdnr "001" gives C:\Importtemp\Kunden_001.txt.
        /// </summary>
        public IdZuordnung(string mdnr, string name, bool Schreiben)
        {
            MDNr = mdnr;
            Name = name;
            schreib = Schreiben;
            pfad = new StringBuilder();
            pfad.Append(@"C:\Importtemp\");
            pfad.Append(Name);
            pfad.Append('_');
            pfad.Append(MDNr);
            pfad.Append(".txt");
            if (schreib == true)
            {
                // append is false, so any earlier content of the file is discarded.
                schreiben = new StreamWriter(pfad.ToString(), false, Encoding.GetEncoding(1252));
            }
        }

        public IdZuordnung()
        {
        }

        /// <summary>
        /// The writer exists only when the constructor received true.
        /// </summary>
        public void Schreiben(string alteid, string neueid)
        {
            StringBuilder s = new StringBuilder();
            s.Append(alteid);
            s.Append("=");
            s.Append(neueid);
            schreiben.WriteLine(s.ToString());
            s.Length = 0;
        }

        public void Schreiben_(string alteid, string neueid, string zusatz)
        {
            StringBuilder s = new StringBuilder();
            s.Append(alteid);
            s.Append("=");
            s.Append(neueid);
            s.Append("=");
            s.Append(zusatz);
            bool temp = false;
            
            // For names containing HILFSSTEUER in any letter case, each call closes any open
            // writer and reopens the file for appending. The line is then flushed and closed at
            // once, so earlier lines are kept.
            if (Name.ToUpper().Contains("HILFSSTEUER"))
            {
                temp = true;
                if (schreiben != null)
                {
                    if (schreiben.BaseStream != null && schreiben.BaseStream.CanWrite == true)
                        schreiben.Close();
                }

                schreiben = new StreamWriter(pfad.ToString(), true, Encoding.GetEncoding(1252));
            }
            schreiben.WriteLine(s.ToString());
            s.Length = 0;

            if (temp)
            {
                schreiben.Flush();
                schreiben.Close();
            }
        }

        public void SchreibenSchließen()
        {
            schreiben.Close();
        }

        public void LesenSchließen()
        {
            if (lesen != null)
                lesen.Close();
        }
        
        /// <summary>
        /// The file must exist, or the StreamReader constructor throws. The reader stays open until
        /// LesenSchließen.
        /// </summary>
        public void Lesen()
        {
            lesen = new StreamReader(pfad.ToString(), Encoding.GetEncoding(1252));

            id = new SortedList();

            string zeile = "";

            while (zeile != null)
            {
                zeile = lesen.ReadLine();
                if (zeile != null)
                {
                    string[] trenner = zeile.Split('=');
                    if (trenner.Length >= 2)
                    {
                        try
                        {
                            // A duplicate key or a non-numeric second part throws; the line is
                            // reported with both parts and skipped. Parts after the second are
                            // ignored.
                            id.Add(trenner[0], int.Parse(trenner[1]));
                        }
                        catch
                        {
                            MessageBox.Show(Sprachtools.Translate("{0} {1}", trenner[0], trenner[1]));
                        }
                    }
                }
            }
        }

        public void Lesen_()
        {
            string p = pfad.ToString();
            // A missing file leaves an empty mapping; the warning appears unless the file name
            // (name, '_', mandant) starts with "User_".
            if (!System.IO.File.Exists(p))
            {
                // For example, Name "User" yields "User_" and gets no warning.
                if ((Name + "_").IndexOf("User_") != 0)
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, "Die Datei '" + p + "' konnte nicht gefunden werden. Ohne diese Datei können keine Beleg importiert werden!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                id = new SortedList();
                return;
            }
            lesen = new StreamReader(p, Encoding.GetEncoding(1252));

            Info i = default(Info);

            id = new SortedList();

            string zeile = "";

            while (zeile != null)
            {
                zeile = lesen.ReadLine();
                if (zeile != null)
                {
                    string[] trenner = zeile.Split('=');
                    // Only the third part becomes the text, so "A=5=x=y" stores "x". Lines with
                    // fewer than three parts are skipped.
                    if (trenner.Length >= 3)
                    {
                        // Keys are upper-cased, so lookups ignore case. On duplicate keys, the
                        // first line wins.
                        if (!id.ContainsKey(trenner[0].ToUpper()))
                        {
                            i.neuID = trenner[1];
                            i.Text = trenner[2];
                            id.Add(trenner[0].ToUpper(), i);
                        }
                    }
                }
            }
        }
    }
}
