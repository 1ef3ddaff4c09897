/*
 * Lists and filters translation entries in a virtual list view by building one SQL query that
 * pairs each string key with its German row and its row in the selected language. The radio-button
 * handlers store extra WHERE fragments in the public string fields and rerun the search, while
 * text edits go to the base class's OnBenutzereingabe. Suche assembles the query, optionally
 * narrows it by source-file path through a temporary table, and hands it to lvSprachen.Init. The
 * list view then calls lvSprachen_QueryItem for each row it needs, which fills the cells and
 * re-encodes selected-language text for the languages named in its switch.
 */
using WindowsControlLibrary;
using System;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace Mehrsprachigkeit
{
    public partial class SprachSuchPanel : WindowsControlLibrary.SuchPanel
    {
        /// <summary>
        /// Windows-1252 encoding shared by all instances; QueryItem uses it to turn aTextFS back
        /// into bytes before decoding them as UTF-8.
        /// </summary>
        static System.Text.Encoding ANSI_Latin1 = System.Text.Encoding.GetEncoding(1252);

        /// <summary>
        /// Die Sprach-ID für Deutsch
        /// </summary>
        public int DeutschID;
        /// <summary>
        /// Language row joined as v in Suche to fill the selected-language column; it stays 1
        /// unless the host sets it.
        /// </summary>
        public int MandantenspracheID = 1;
        /// <summary>
        /// Used for the column header and, lowercased, matched against the German language names in
        /// the QueryItem switch, so it must use those same names for the re-encoding to apply.
        /// </summary>
        public string AusgeSprache = Sprachtools.Translate("Deutsch");
        /// <summary>
        /// These translated labels are both the combo items and the values Suche compares Auswahl
        /// against, so the two must stay identical.
        /// </summary>
        private static string sAlle = Sprachtools.Translate("Alle Felder");
        private static string sAusgeSprache = Sprachtools.Translate("Ausgewählte Sprache");
        private static string sDeutsch = Sprachtools.Translate("Deutsch");
        private static string sSchlüssel = Sprachtools.Translate("Schlüssel");

        /// <summary>
        /// WHERE fragments added by Suche: each is empty or starts with " AND ", and the radio
        /// handlers set them.
        /// </summary>
        public string leereFelder = "";
        public string nichtgeändert = "";
        public string Version = "";

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SprachSuchPanel()
        {
            // lvSprachen only exists after InitializeComponent, so it is registered afterwards.
            InitializeComponent();
            base.ListViews.Add(lvSprachen);
            
            // Without a current user the constructor stops here: DeutschID stays 0 and the combo
            // gets no items.
            if (User.Current == null)
                return;
            
            User = User.Current;
            // Finds the German language row by matching text inside aBezeichnung; a result of 0 is
            // treated as not found.
            DeutschID = Convert.ToInt32(dbConn.getScalar("SELECT MandantenspracheID FROM mandantensprache WHERE aBezeichnung LIKE '%\"ger\":\"Deutsch - Standard\"%'"));
            if(DeutschID == 0)
            {
                // Creates the missing row and uses the ID returned by the insert as DeutschID.
                DeutschID = dbConn.InsertValues_ID("Mandantensprache"
                    , new Parameter("SprachID", 17)
                    , new Parameter("aBezeichnung", SprachModul.standardSprache));
            }

            zcbSuchen.Items.Add(sAlle);
            zcbSuchen.Items.Add(sSchlüssel);
            zcbSuchen.Items.Add(sDeutsch);
            zcbSuchen.Items.Add(sAusgeSprache);

            // Setting the index can raise SelectedIndexChanged, whose handler starts a search.
            zcbSuchen.SelectedIndex = 0;

            // One type per column; the Inaktiv column keeps the enum's default value.
            ZephirColumnTypes[] ct = new ZephirColumnTypes[lvSprachen.Columns.Count];

            ct[chSchlüssel.Index] = ZephirColumnTypes.NVarChar;
            ct[chDeutsch.Index] = ZephirColumnTypes.NVarChar;
            ct[chAusgewählteSprache.Index] = ZephirColumnTypes.NVarChar;

            lvSprachen.SetColumnTypes(ct);

            // The virtual list view calls this handler for each row it displays.
            lvSprachen.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(lvSprachen_QueryItem);
        }

        /// <summary>Die Ergebnislisten des Panels (nur lvSprachen)</summary>
        public new System.Collections.Generic.List<ZephirListView> ListViews
        {
            get { return base.ListViews; }
        }

        /// <summary>Liefert die aktive Listview von diesem Panel</summary>
        public override ZephirListView ActiveListView
        {
            get { return lvSprachen; }
        }

        private void Suche(string Begriff, string Auswahl)
        {
            string sel1, sel2;
            // Only an index above 0 is restored after reloading, so a selected first row counts as
            // no selection.
            int selektiertesItem = 0;

            if (lvSprachen.SelectedIndices != null && lvSprachen.SelectedIndices.Count > 0)
                selektiertesItem = lvSprachen.SelectedIndices[0];
            
            lvSprachen.Empty();

            // sprachstring is joined twice: s is the German row and v is the selected-language
            // row, and the aliases aText and aTextFS are what QueryItem reads.
            sel1 = "SELECT k.Version,k.aKey,s.aText AS aText,v.aText AS aTextFS,k.StringKeyID,s.SprachStringID,v.SprachStringID,v.aTextupdate ";
            sel2 = " FROM stringkey k LEFT JOIN sprachstring s ON k.StringKeyID=s.StringKeyID LEFT JOIN sprachstring v ON k.StringKeyID=v.StringKeyID";

            // A blank path or "*" means no file filter.
            if (ztbDateiPfad.Text.Trim() != "" && ztbDateiPfad.Text.Trim() != "*")
            {
                // The drop lets a repeated search recreate the temporary table.
                dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmpDateiListe");
                // Builds a LIKE pattern by turning * into % and doubling backslashes, then
                // wrapping it in %; for example, src\*.cs becomes %src\\%.cs%. GROUP BY keeps one
                // row per key, so the join does not duplicate results.
                dbConn.nonquery(@"CREATE TEMPORARY TABLE tmpDateiListe
SELECT ssf.StringKeyID
FROM stringkeysourcefiles sksf
JOIN sprachstringfile ssf ON sksf.FileID=ssf.FileID
WHERE Filepath LIKE " + DbTools.ValueToDBValue("%" + ztbDateiPfad.Text.Trim().Replace('*', '%').Replace("\\", "\\\\") + "%") + @"
GROUP BY ssf.StringKeyID");

                sel2 += " JOIN tmpDateiListe tmp ON k.StringKeyID=tmp.StringKeyID";
            }

            // The WHERE conditions on both language IDs drop keys that lack either row. The
            // trailing " AND " must be followed by one of the search conditions below, which is
            // why the fallback is " 1=1 ".
            sel2 += " WHERE s.MandantenSpracheID=" + DeutschID.ToString() +
            " AND v.MandantenSpracheID=" + MandantenspracheID.ToString() +
            Version + leereFelder + nichtgeändert + " AND ";

            if (Auswahl == sSchlüssel)
                sel2 += SucheToolkit.GetSuchString(new string[] { "k.aKey" }, Begriff);
            else if (Auswahl == sDeutsch)
                sel2 += SucheToolkit.GetSuchString(new string[] { "s.aText" }, Begriff);
            else if (Auswahl == sAusgeSprache)
                sel2 += SucheToolkit.GetSuchString(new string[] { "v.aText" }, Begriff);
            else if (Auswahl == sAlle)
                sel2 += SucheToolkit.GetSuchString(new string[] { "s.aText", "k.aKey", "v.aText" }, Begriff);
            else
                sel2 += " 1=1 ";

            try
            {
                // The query is passed with SprachStringID as the key column.
                lvSprachen.Init(dbConn, sel1 + sel2, "SprachStringID", 5000);
                if (selektiertesItem > 0)
                    lvSprachen.EnsureVisible(selektiertesItem);
                // Shows the row count in lbResult.
                base.DisplayResultStatus(lbResult, lvSprachen.ItemCount);
            }
            catch (Exception ex)
            {
                // Database errors are reported and the list stays empty.
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Suche zu den Benutzereingaben (Suchbegriff, ...) starten
        /// </summary>
        public override void SucheBeginnen()
        {
            Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
        }

        /// <summary>
        /// Schnellsuche Feokussieren
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            ztbSuchen.Focus();
        }

        /// <summary>
        /// Writes edited values back into an existing row without running the query again; the
        /// selected-language cell changes only when the flag is set.
        /// </summary>
        public void UpdateListView(ListViewItem Lvi, Sprachverwaltung SP, bool Sprachvarianteändern)
        {
            Lvi.SubItems[chSchlüssel.Index].Text = SP.Schlüssel;
            Lvi.SubItems[chDeutsch.Index].Text = SP.Deutsch;

            if (Sprachvarianteändern)
                Lvi.SubItems[chAusgewählteSprache.Index].Text = SP.AusgeSprache;
        }

        public void UpdateListView(ListViewItem Lvi, string Fremdsprache, bool Sprachvarianteändern)
        {
            if (Sprachvarianteändern)
                Lvi.SubItems[chAusgewählteSprache.Index].Text = Fremdsprache;
        }

        /// <summary>
        /// Updates only the key and German cells, taking them from the helper's StringKey and
        /// Sprachstring_CUR.
        /// </summary>
        public void UpdateListView_Master(ListViewItem Lvi, SprachStringHelper2 SSH2)
        {
            Lvi.SubItems[chSchlüssel.Index].Text = SSH2.StringKey;
            Lvi.SubItems[chDeutsch.Index].Text = SSH2.Sprachstring_CUR;
        }

        private void lvSprachen_QueryItem(ListViewItem Lvi, DataRecordEx DR)
        {
            int version;

            // The row's Tag holds the StringKeyID.
            int PKID = DR.GetInt32("StringKeyID");
            // Version is read as text; if it does not parse, the row is never marked inactive.
            bool versionValid = int.TryParse(DR.GetString("Version"), out version);

            Lvi.Tag = PKID;
            // Marks the row when Version is 65535 or has bit 256 set, which is the same test that
            // rbInaktiv adds to the query. For example, 257 & 256 = 256, so 257 is marked, while 1
            // is not.
            Lvi.SubItems[chInaktiv.Index].Text = versionValid && (version == 65535 || ((version & 256) != 0)) ? " " + '\x25CF' : " ";
            Lvi.SubItems[chSchlüssel.Index].Text = DR.GetString("aKey");
            Lvi.SubItems[chDeutsch.Index].Text = DR.GetString("aText");

            //Aktualisiere Überschrift gemäß Sortierrichtung
            if (lvSprachen.SortiereSpalte > 0 && lvSprachen.Sorting != SortOrder.None && lvSprachen.Columns[lvSprachen.SortiereSpalte] == chAusgewählteSprache)
                chAusgewählteSprache.Text = (lvSprachen.Sorting == SortOrder.Ascending ? "▲ " : "▼ ") + Sprachtools.TranslateVar(AusgeSprache);
            else
                chAusgewählteSprache.Text = Sprachtools.TranslateVar(AusgeSprache);
            
            // The comparison uses the lowercased display name, so for example "Russisch" matches
            // "russisch".
            switch (AusgeSprache.ToLower())
            {
                //Diese Sprachen unterstützen keine Darstellung in UTF-8 bzw. der Text in aTextFS (Sprache != Deutsch) war in Windows-1252 und muss konvertiert werden.
                case "amharisch":
                case "arabisch":
                case "armenisch":
                case "bengali":
                case "baskisch":
                case "birmanisch":
                case "bulgarisch":
                case "chinesisch":
                case "georgisch":
                case "griechisch":
                case "gujarati":
                case "hebräisch":
                case "hindi":
                case "japanisch":
                case "jiddisch":
                case "kannada":
                case "kasachisch":
                case "khmer":
                case "kirgisisch":
                case "koreanisch":
                case "lao":
                case "laotisch":
                case "malayalam":
                case "marathi":
                case "mazedonisch":
                case "mongolisch":
                case "nepali":
                case "paschto":
                case "persisch":
                case "punjabi":
                case "russisch":
                case "serbisch":
                case "sindhi":
                case "singhalesisch":
                case "tadschikisch":
                case "tamil":
                case "telugu":
                case "thai":
                case "ukrainisch":
                case "urdu":
                case "weißrussisch":
                    {
                        // Converts the string to Windows-1252 bytes and reads those bytes as
                        // UTF-8, rebuilding text that was decoded with the wrong encoding.
                        byte[] b = ANSI_Latin1.GetBytes(DR.GetString("aTextFS"));
                        Lvi.SubItems[chAusgewählteSprache.Index].Text = Encoding.UTF8.GetString(b, 0, b.Length);
                    }
                    break;
                default:
                    Lvi.SubItems[chAusgewählteSprache.Index].Text = DR.GetString("aTextFS");
                    break;
            }

            // Set on every queried row.
            lvSprachen.ScrollpositionBeiNeuerSucheMerken = true;
        }

        private void rbAlles_CheckedChanged(object sender, EventArgs e)
        {
            // There is no Checked test here, so this also clears all three filters and searches
            // when rbAlles loses its check.
            Version = leereFelder = nichtgeändert = "";
            Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
        }

        private void rbÄnderungen_CheckedChanged(object sender, EventArgs e)
        {
            if (rbÄnderungen.Checked)
            {
                // Each filter resets the other two, so only one filter fragment is active at a
                // time.
                Version = " AND k.Version=1";
                leereFelder = nichtgeändert = "";
                Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
            }
        }

        private void rbInaktiv_CheckedChanged(object sender, EventArgs e)
        {
            if (rbInaktiv.Checked)
            {
                // Same condition as the inactive marker in QueryItem.
                Version = " AND ((k.Version & " + 256.ToString() + ")<>0 OR k.Version=65535)";
                leereFelder = nichtgeändert = "";
                Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
            }
        }

        private void rbLeer_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLeer.Checked)
            {
                Version = "";
                // Matches only an empty selected-language text.
                leereFelder = " AND v.aText=\"\"";
                nichtgeändert = "";
                Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
            }
        }

        private void rbNichtGeändert_CheckedChanged(object sender, EventArgs e)
        {
            if (rbNichtGeändert.Checked)
            {
                Version = "";
                leereFelder = "";
                nichtgeändert = " AND v.aTextupdate=1";
                Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());

            }
        }

        private void zcbSuchen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A change of search field starts a search right away.
            this.SucheBeginnen();
        }

        private void ztbDateiPfad_TextChanged(object sender, EventArgs e)
        {
            // Text edits go through the base class's OnBenutzereingabe instead of searching
            // directly.
            OnBenutzereingabe(sender, e);
        }

        private void ztbSuchen_TextChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }
    }
}
