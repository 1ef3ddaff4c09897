/*
 * Provides the language maintenance window: a search list of string keys beside a tab control with
 * one page per client language, each page hosting a Sprachpanel bound to a SpracheHelper.
 * Selecting a row loads the German master text and the active language's text into a
 * SprachStringHelper2. Text or comment edits are buffered in dictÄnderungen under a key joined
 * from StringKeyID and the active language ID until update_Text writes them in one transaction.
 * The constructor builds the German page first and then the other pages, and the active tab
 * decides mandsprID, which later loads and saves use. Languages can be created empty or copied,
 * renamed, deleted, exported to bzip2-compressed XML and imported from such files; languages whose
 * key is in a fixed list are stored as UTF-8 bytes read as code page 1252 and decoded again on
 * load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using DatabaseLibrary.Misc;
using Mehrsprachigkeit;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Bzip2;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using Fenvito.Dal.Schema;
using CallaTia;

namespace Mehrsprachigkeit
{
    #region Spracheninfo

    /// <summary>
    /// Eine Helperklasse die alle Informationen der Sprache enthält
    /// </summary>
    public class SpracheHelper
    {

        /// <summary>Name der Sprache (z.B. deutsch)</summary>
        public String BasisSprache;

        /// <summary>ISO639_2B-Code (z.B. ger)</summary>
        public String ISO639_2B;

        /// <summary>Mandantensprache-ID in der Datenbank</summary>
        public Int32 MandSprachID;

        /// <summary>Landeseinstellung (z.B. de-DE)</summary>
        public String CultureName;

        /// <summary>In der Struktur enthaltene Sprachbezeichnung</summary>
        public ZJson zjSprachbezeichnung = new ZJson(User.Current.ISO639_2B);

        /// <summary>
        /// Returns the label in the current user's language from the JSON label; SpracheNeu
        /// compares tab texts with this value to find the page it copies from, so it must give the
        /// same text that Create_Sprachpanel puts on the tab.
        /// </summary>
        public override String ToString()
        {
            return zjSprachbezeichnung.GetString();
        }
    }
    #endregion

    /// <summary>
    /// Übersicht
    /// </summary>
    public class SprachModul : ZephirFormular3
    {

        /// <summary>
        /// JSON label of the default German language, keyed by three-letter codes. The constructor
        /// finds the German row by LIKE-matching its "ger" entry and inserts this exact value when
        /// no row matches, so the text must stay identical to what the database holds.
        /// </summary>
        public static readonly String standardSprache = @"{""ger"":""Deutsch - Standard"",""esp"":""Aleman - Estándar"",""eng"":""German - Standard"",""fre"":""Allemand - Norme""}";
        /// <summary>
        /// Translated German label, computed once when the class is first used; Bearbeiten compares
        /// the selected tab's text with it to keep the translate button off on the German page.
        /// </summary>
        static readonly String standardSpracheTrsl = Sprachtools.Translate("Deutsch - Standard");

        /// <summary>
        /// Pending edits, one SprachStringHelper2 per string and language, keyed by
        /// Util.JoinUInt64(StringKeyID, language ID), the same value the panel holds as KeyX.
        /// Entries are added on the first text or comment change, written by update_Text and
        /// cleared only after a successful commit.
        /// </summary>
        Dictionary<UInt64, SprachStringHelper2> dictÄnderungen = new Dictionary<UInt64, SprachStringHelper2>();

        /// <summary>
        /// Computes the CRC32 values written into export files and into sprachstring.hCRC32 on
        /// save; it is created at the end of the constructor.
        /// </summary>
        CRC32 crc32;

        /// <summary>
        /// Language object of the logged-in user; update_Text pushes saved texts into it when the
        /// edited language is the one the user runs in, so its in-memory strings follow the save.
        /// </summary>
        Sprache userSprache;
        /// <summary>
        /// Panel of the currently selected tab, set in tcSprache_SelectedIndexChanged; loading,
        /// saving, navigation and key handling go through it, including its SSH2 and KeyX.
        /// </summary>
        Sprachpanel fremdSprachPanel;

        /// <summary>
        /// Shared between Exportieren, which creates and closes it, and _Exportieren, which fills
        /// and shows it; _Exportieren therefore depends on being called from Exportieren.
        /// </summary>
        ProgressDialog3 progressDlg;

        /// <summary>
        /// Maps a key's prefix character to its domain name for the Domäne box; the domain with ID
        /// 0 is stored under a space with the text "-". Filled in the constructor.
        /// </summary>
        Dictionary<Char?, String> domains;

        /// <summary>
        /// Builds the window in a fixed order: toolbar, German row and page, pages of the other
        /// languages, first search, then domains and CRC32. When no user is logged in it returns
        /// right after InitializeComponent, which leaves all database-dependent fields unset.
        /// </summary>
        public SprachModul()
            : base(LizenzTyp.Standard, "4C")
        {
            InitializeComponent();

            if (User.Current == null)
                return;

            AutoScroll = true;
            userSprache = user.Sprache;
            ActiveControl = sprachSuchPanel.ztbSuchen;
            InitZephirBaseClass(sprachSuchPanel, tcSprache, false);

            // The New button is hidden and disabled; new languages come from the "Neu" tab page or
            // the copy button instead.
            tsNeu.Enabled = false;
            tsNeu.Available = false;
            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;

            // Key-Import nur anzeigen, wenn in der Registry freigeschaltet
            bool sprachImport = false;
            // The key-import button is shown only when the current-user registry value
            // SprachImport is "1"; a missing registry key leaves key null, the resulting exception
            // is swallowed, and the button stays hidden.
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Valnefen\ZEPHIR"))
                {
                    sprachImport = key.GetValue("SprachImport", "0").ToString() == "1";
                }
            }
            catch { }

            tsImport.Visible = sprachImport;
            // Places the module's own buttons into the inherited toolbar at indexes 0, 8, 9 and
            // 10; each insert shifts later items, so the order of these calls fixes the final
            // positions.
            toolStripBase.Items.Insert(0, tsImport);
            toolStripBase.Items.Insert(8, tsExport);
            toolStripBase.Items.Insert(9, tsImportSprachen);
            toolStripBase.Items.Insert(10, tsTranslate);

            // Here the tab control still holds only the designer pages Neu and Deutsch, so
            // deleting stays off until at least one further language page exists; SpracheLöschen
            // and tcSprache_SelectedIndexChanged apply the same page-count rule.
            tsLöschen.Enabled = (tcSprache.TabPages.Count > 2);

            // Finds the German client language by its JSON label; Convert.ToInt32 turns a missing
            // row (null) into 0, which triggers the insert below with the fixed SprachID and the
            // default label.
            DeutschID = Convert.ToInt32(dbConn.getScalar(@"SELECT MandantenspracheID FROM mandantensprache WHERE aBezeichnung LIKE '%""ger"":""Deutsch - Standard""%'"));
            if (DeutschID == 0)
            {
                DeutschID = dbConn.InsertValues_ID("mandantensprache",
                    new Parameter("SprachID", 17),
                    new Parameter("aBezeichnung", standardSprache)
                    );
            }
            sprachSuchPanel.DeutschID = DeutschID;

            // Activating a row (double-click or Enter) starts editing; a selection change loads
            // that row into the active language panel.
            sprachSuchPanel.ActiveListView.ItemActivate += ActiveListView_ItemActivate;
            sprachSuchPanel.ActiveListView.SelectedIndexChanged += ListView_SelectedIndexChanged;

            // Standardsprache (Deutsch) als eigene TabPage
            SpracheHelper SH = new SpracheHelper();
            SH.ISO639_2B = "ger";
            SH.MandSprachID = DeutschID;
            SH.BasisSprache = "Deutsch";
            SH.CultureName = "de";
            SH.zjSprachbezeichnung = new ZJson(User.Current.ISO639_2B, standardSprache);
            Sprachpanel deutschPanel = Create_Sprachpanel(SH);

            // The designer German page is replaced by the page Create_Sprachpanel just built,
            // which is renamed "tpSprache" because several handlers recognise the German page by
            // that name rather than by its ID.
            tcSprache.TabPages.Remove(tpSprache);
            tpSprache = deutschPanel.Parent as WindowsControlLibrary.BaseControls.ZephirTabPage;
            tpSprache.Name = "tpSprache";
            // Lays out the new panel once by hand; the same call is made each time a page becomes
            // active.
            deutschPanel.panel1_Resize(this, null);

            sprachSuchPanel.DeutschID = DeutschID;
            // The search panel starts on the German language.
            sprachSuchPanel.MandantenspracheID = DeutschID;

            // Adds the pages of all other languages before the first search, so the tab control is
            // complete when the selection logic runs below.
            initNeueSprache();
            sprachSuchPanel.SucheBeginnen();

            // Count of empty German texts, leaving out rows whose aTextupdate is 65535;
            // neueSprachen_Controls refreshes the same figure later.
            tbLeer.Text = dbConn.gettext("SELECT COUNT(*) FROM sprachstring WHERE MandantenspracheID=" + DeutschID.ToString() + " AND aText='' AND aTextupdate<>65535");
            tsKopieren.Enabled = true;

            tcSprache.SelectedTab = tpSprache;
            // Runs the tab selection logic explicitly so fremdSprachPanel, mandsprID and the
            // search panel's language are set before the user works with the window.
            tcSprache_SelectedIndexChanged(this, EventArgs.Empty);

            // Domänen für die Prefix-Anzeige
            domains = new Dictionary<Char?, String>();
            // Dictionary.Add throws on a repeated key, so two domains with the same prefix, or a
            // second domain with ID 0, stop the constructor here.
            foreach (Domain d in Domain.GetValues())
            {
                if (d.ID == 0)
                    domains.Add(' ', "-");
                else
                    domains.Add(d.Prefix, d.Bezeichnung);
            }

            crc32 = new CRC32();
        }

        /// <summary>
        /// Current record of the base form, typed as Sprachverwaltung; DatensatzErstellen and
        /// DatensatzLaden create exactly that type.
        /// </summary>
        private Sprachverwaltung sp { get { return (Sprachverwaltung)this.Datensatz; } }

        /// <summary>Exportiert die angegebenen Sprachen in Sprachdateien</summary>
        /// <param name="DictSprachen">Sprachbezeichnung und MandantenspracheID der zu exportierenden Sprachen</param>
        private void _Exportieren(Dictionary<string, int> DictSprachen)
        {
            // Writes one file per language: a header with version and language data, one StringKey
            // element per non-empty translated string, then the standard units, compressed with
            // bzip2 into the program folder. An existing file is replaced only after the user
            // agrees; otherwise that language is skipped.
            foreach (string Sprache in DictSprachen.Keys)
            {
                // File name pattern: "<label> (<version with dots as dashes> <yyyy-MM-dd
                // HH-mm-ss>).xml.bz2"; the sortable "s" format is altered so the name holds no 'T'
                // and no ':'.
                string fDatei = Path.Combine(Application.StartupPath, String.Format("{0} ({1} {2}).xml.bz2", Sprache, User.Current.Mandant.ZephirFullVersion.Replace('.', '-'), DateTime.Now.ToString("s").Replace('T', ' ').Replace(':', '-')));
                if (File.Exists(fDatei) && MessageBox.Show(this, Sprachtools.Translate("Die Datei '{0}' existiert bereits.\r\n\r\nMöchten Sie diese Datei überschreiben?", fDatei), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    continue;

                // XML-Ausgabe vorbereiten
                MemoryStream ms = new MemoryStream();
                XmlTextWriter xw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
                xw.Formatting = Formatting.Indented;
                xw.Indentation = 2;
                xw.IndentChar = ' ';
                xw.WriteStartDocument(true);

                int MandSpracheID = DictSprachen[Sprache];
                // Reads language name, three-letter code (empty string when NULL) and culture name
                // of the client language; the name becomes the text of aSprache and the other two
                // its attributes.
                IList aRow = dbConn.getSingleRow_Raw("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " s.aSprache,IFNULL(s.ISO639_2B,''),m.aCultureName FROM sprache s JOIN mandantensprache m ON m.SprachID=s.glSprachID WHERE m.MandantenspracheID=" + MandSpracheID.ToString());
                string SprLand = aRow[0].ToString();

                xw.WriteStartElement("ExportierteSprache");
                xw.WriteComment("Sprache aus der Datenbanktabelle Sprachstring");
                xw.WriteElementString("aVersion", User.Current.Mandant.ZephirFullVersion);
                xw.WriteElementString("KeyGenVersion", "3");

                xw.WriteStartElement("aSprache");
                if (aRow[1] != null)
                    xw.WriteAttributeString("ISO639-2B", aRow[1].ToString());
                if (aRow[2] != null)
                    xw.WriteAttributeString("CultureName", aRow[2].ToString());
                xw.WriteString(SprLand);
                xw.WriteEndElement();

                xw.WriteElementString("aBezeichnung", Sprache);

                // Looks the ID up again by matching the label in any three-letter slot of the
                // stored JSON label, each '_' matching one character; the rows below are read for
                // the ID this lookup returns, not for the one passed in.
                MandSpracheID = Convert.ToInt32(dbConn.getScalar("SELECT MandantenspracheID FROM mandantensprache WHERE aBezeichnung LIKE " + DbTools.ValueToDBValue(@"%""___"":""" + Sprache + @"""%")));

                //Vorlage aus die zu exportierende Sprache wird aus der sprachstring-Tabelle geholt
                string aQuery = @"SELECT sp1.*,sp2.aText AS aMasterText,sp2.aComment AS aMasterComment " +
                                    @"FROM sprachstring sp1 JOIN sprachstring sp2 ON sp1.StringKeyID=sp2.StringKeyID " +
                                    @"WHERE sp1.MandantenspracheID=" + MandSpracheID.ToString() + " AND sp2.MandantenspracheID=1";
                // Pairs every string of the exported language with the row of the same key in
                // language 1, whose text and comment act as the master.
                var rdr = dbConn.getResultReaderEx(aQuery);

                var rds = rdr.Rows;
                progressDlg.SetValue(0);
                progressDlg.SetMaximum(rds);
                progressDlg.Show(MainWindow);
                // c starts at -1 and is raised first, so rows 0, 10, 20 and so on update the
                // dialog: with 25 rows the text changes three times, at rows 0, 10 and 20.
                // DoEvents keeps the window painting during the long loop.
                int c = -1;
                const int inc = 10;
                string progressTitle = Sprachtools.Translate("Sprachexport") + ": " + Sprache + "\r\n";
                while (rdr.Read())
                {
                    c++;
                    if (c % inc == 0)
                    {
                        progressDlg.SetText(progressTitle + string.Format(Sprachtools.Translate("Datensatz {0} von {1} verarbeitet.", c, rds)));
                        progressDlg.PerformStep();
                        System.Windows.Forms.Application.DoEvents();
                    }

                    string aText = rdr.GetString("aText");       // Sprachstring der Fremdsprache
                    // Untranslated strings are left out of the file entirely.
                    if ((aText == null) || (aText.Trim() == ""))
                        continue;
                    string aMasterText = rdr.GetString("aMasterText");  // Sprachstring der Deutschsprache
                    // When the translation equals the German master, no MasterText is written; the
                    // element then carries MaxPixel instead, and the master comment is dropped as
                    // well.
                    if (aText == aMasterText)
                        aMasterText = null;
                    string aComment = (rdr.GetString("aComment") ?? "").Trim();
                    string aMasterComment = (rdr.GetString("aMasterComment") ?? "").Trim();
                    int StringKeyID = rdr.GetInt32("StringKeyID");

                    string aKey;  // String-Key
                    string aMaxPix; //Maximale Pixelbreite des Sprachsrings
                    int Flags;
                    // Key, maximum pixel width and flags come from stringkey; a string whose key
                    // row is missing is skipped before any element is opened, so the XML stays
                    // balanced.
                    using (var rdr2 = dbConn.getResultReaderEx("SELECT aKey,MaxPixelBreite,Version FROM stringkey WHERE StringkeyID=" + StringKeyID.ToString()))
                    {
                        if (rdr2.Read())
                        {
                            aKey = rdr2.GetString(0);
                            aMaxPix = rdr2.GetString(1);
                            Flags = rdr2.GetInt32(2);
                        }
                        else
                            continue;
                    }

                    // Each StringKey element holds aKey, CRC32 and, only when non-zero, Flags as
                    // attributes, followed by either MasterText or MaxPixel, then Text with its
                    // own CRC32, then the optional Cmnt and MstrCmnt.
                    xw.WriteStartElement("StringKey");
                    // The key is escaped with "&apos;" sequences before it is written, and the
                    // XmlTextWriter escapes the ampersand again, so an importer must undo both
                    // layers. The CRC32 is taken over the escaped key in code page 1252, not over
                    // the raw key.
                    aKey = aKey.Replace("\n", "&apos;n").Replace("\r", "&apos;r").Replace(@"""", "&apos;\"").Replace("'", "&apos;'");
                    xw.WriteAttributeString("aKey", aKey);
                    xw.WriteAttributeString("CRC32", crc32.ComputeHash_Str_1252(aKey));

                    //übertragen der Masterflags
                    if (Flags != 0)
                        xw.WriteAttributeString("Flags", Flags.ToString());

                    // Texts get the same escaping as the key, but their CRC32 is computed on the
                    // escaped text with the Unicode variant instead of code page 1252.
                    aText = aText.Replace("\n", "&apos;n").Replace("\r", "&apos;r").Replace(@"""", "&apos;\"").Replace("'", "&apos;'");
                    if (aMasterText != null)
                    {
                        aMasterText = aMasterText.Replace("\n", "&apos;n").Replace("\r", "&apos;r").Replace(@"""", "&apos;\"").Replace("'", "&apos;'");
                        xw.WriteElementString("MasterText", aMasterText);
                    }
                    else
                        xw.WriteElementString("MaxPixel", aMaxPix);

                    xw.WriteStartElement("Text");
                    xw.WriteAttributeString("CRC32", crc32.ComputeHash_Str_Uni(aText));
                    xw.WriteString(aText);
                    xw.WriteEndElement();

                    // Empty comments are omitted; both comments were trimmed when read.
                    if (aComment != "")
                    {
                        xw.WriteElementString("Cmnt", aComment);
                    }

                    if ((aMasterText != null) && (aMasterComment != ""))
                    {
                        xw.WriteElementString("MstrCmnt", aMasterComment);
                    }

                    xw.WriteEndElement();
                }

                //Standardeinheiten (für die jeweilige Sprache) hinzufügen.
                if (!string.IsNullOrWhiteSpace(aRow[1].ToString()))
                    PPSEinheit_auswerten(aRow[1].ToString(), xw);

                // The dialog is only hidden here; Exportieren closes it once after all languages.
                progressDlg.Hide();

                rdr.Close();

                xw.WriteEndElement();
                xw.WriteEndDocument();
                xw.Flush();

                try
                {
                    // Only compression and writing are guarded: an error here is shown to the user
                    // and the loop goes on with the next language.
                    byte[] b = BzipStream.Compress(ms.ToArray());

                    if (File.Exists(fDatei))
                    {
                        // Clears attributes such as read-only so the old file can be deleted and
                        // written anew.
                        File.SetAttributes(fDatei, FileAttributes.Normal);
                        File.Delete(fDatei);
                    }
                    File.WriteAllBytes(fDatei, b);
                } catch (Exception ex)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Beim Speichern ist ein Fehler aufgetreten:\r\n\r\n{0}", ex.Message), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                xw.Close();
            }
        }

        /// <summary>die PPSEinheiten werden aus der Datenbank ausgelesen und
        /// der Exportiertenspracheliste hinzugefügt (sind für jede Sprache gleich!?)</summary>
        /// <param name="isocode">globale Sprache</param>
        /// <param name="xw">die Exportierte Sprache!</param>
        private void PPSEinheit_auswerten(string isocode, XmlTextWriter xw)
        {
            // Writes one PPSEinheit element per system unit (bSystem=1), ordered by category and
            // factor, with symbol, singular and plural name in the given language. Units without a
            // symbol in that language are skipped, and any error ends the list quietly, keeping
            // the elements already written.
            try
            {
                ZJson zj;
                ISOcode ic = new ISOcode(isocode);

                //Normale Zahlenformatierung wird übernommen (im internationalen-Modus wird immer US geholt)
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
                nfi.NumberGroupSeparator = "";

                ZephirDataTable dt = new ZephirDataTable(dbConn, "SELECT * FROM ppseinheit WHERE bSystem=1 ORDER BY KategorieID,fpFaktor");

                dt.First();
                while (!dt.EOF)
                {
                    //daten holen
                    zj = new ZJson(ic, dt.GetString("aEinheitenzeichen"));
                    if (String.IsNullOrEmpty(zj.GetString(ic)))
                    {
                        dt.Next();
                        continue;
                    }
                    xw.WriteStartElement("PPSEinheit");
                    xw.WriteAttributeString("KatID", dt.GetString("KategorieID"));
                    // Twelve decimals, then trailing zeros and the dot removed: 0.5 gives
                    // "0.500000000000" and then "0.5"; 10 gives "10.000000000000", then "10." and
                    // finally "10", because the dot stops TrimEnd before the zeros of the integer
                    // part.
                    xw.WriteAttributeString("Faktor", dt.GetDecimal("fpFaktor").ToString("N12", nfi).TrimEnd('0').Trim('.'));
                    xw.WriteAttributeString("Ehz", zj.GetString(ic));

                    zj = new ZJson(ic, dt.GetString("aBez"));
                    xw.WriteElementString("Bez", zj.GetString(ic));

                    zj = new ZJson(ic, dt.GetString("aBezeichnungMZ"));
                    xw.WriteElementString("BezMz", zj.GetString(ic));

                    xw.WriteEndElement();
                    dt.Next();
                }
            }
            catch (Exception)
            { 
                //ignore
            }     
        }

        /// <summary>Daten bearbeiten</summary>
        protected override void Bearbeiten()
        {
            // Falls back to the first list view when no selection event has set sListView yet.
            if (sListView == null)
                sListView = sprachSuchPanel.ListViews[0];
            var lv = (ZephirVirtualListView)sListView;
            System.Collections.Generic.List<string> aList = new System.Collections.Generic.List<string>();
            // Collects the texts of subitems 1 to Count-2 of each selected row, leaving out the
            // first and last column: a row with four columns contributes columns 1 and 2.
            // editieren reads the first collected value as key and the second as German text.
            foreach (ListViewItem it in ((ZephirListView)lv).SelectedItems)
            {
                if (it.SubItems.Count != 0)
                {
                    for (int i = 1; i < it.SubItems.Count - 1; i++)
                    {
                        aList.Add(it.SubItems[i].Text);
                    }
                }
            }

            //Felder Editierbar
            SetEditable(panel2, true);
            // Editing is switched on for the detail panel, every page and the active language
            // panel before the collected texts are loaded and the buttons recomputed.
            SetEditable(tcSprache, true);
            if (fremdSprachPanel != null)
            {
                fremdSprachPanel.SetEditierModus(true);

                //Translate-Button nicht anzeigen wenn die Deutsch - Standard - Sprache ausgesucht ist
                if (tcSprache.SelectedTab.Text != standardSpracheTrsl)
                    tsTranslate.Enabled = true;
            }


            editieren(aList);

            UpdateButtons();
        }

        /// <summary>TabPage für eine Sprache erstellen</summary>
        /// <param name="SH"></param>
        /// <returns></returns>
        private Sprachpanel Create_Sprachpanel(SpracheHelper SH)
        {
            // Builds a panel and a page for one language and appends the page at the end of the
            // tab control. The panel is both the page's child and its Tag, and handlers find a
            // page's language through Tag.SpracheHelper; the constructor flag is true only for
            // client language 1.
            Sprachpanel sp = new Sprachpanel(SH.MandSprachID==1);
            sp.Dock = DockStyle.Fill;
            sp.dbConn = this.dbConn;
            sp.SpracheHelper = SH;

            // Navigation, text and comment events of every panel go to this form, which relies on
            // fremdSprachPanel to know which panel is active.
            sp.btnNeuVorher.Click += this.btnNeuVorher_Click;
            sp.btnNeuWeiter.Click += this.btnNeuWeiter_Click;

            sp.tbNeueSprache.TextChanged += this.tbNeueSprache_TextChanged;
            sp.tbComment.TextChanged += this.tbComment_TextChanged;
            
            //SetSprachText
            sp.SetSpracheBezeichung(SH.zjSprachbezeichnung.GetString());
            sp.UpdateLeereFelder();

            WindowsControlLibrary.BaseControls.ZephirTabPage tp = new WindowsControlLibrary.BaseControls.ZephirTabPage();
            // The page text is the label in the user's language; rename, copy and selection code
            // compare against it.
            tp.Text = SH.zjSprachbezeichnung.GetString();
            tp.Tag = sp;
            tp.Controls.Add(sp);

            tcSprache.TabPages.Add(tp);
            return sp;
        }

        protected override ZephirLockableDatenklasse DatensatzErstellen()
        {
            return new Sprachverwaltung();
        }

        protected override ZephirLockableDatenklasse DatensatzLaden(int ID)
        {
            return new Sprachverwaltung(ID);
        }

        protected override void Drucken()
        {
             
        }

        /// <summary>Einstellungen der einzelnen Sprache in die jeweilagen Tabpages schreiben</summary>
        public void editieren(System.Collections.Generic.List<string> Texte)
        {
            // A null or empty list changes nothing, so the previously loaded texts stay in place.
            if (Texte == null || Texte.Count == 0)
                return;

            //Im globalen Array merken
            aText1.Clear();
            aText1 = Texte;

            //Navigationsbuttons einschalten
            zbtnVorher.Enabled = true;
            zbtnWeiter.Enabled = true;

            // Texte[0] is the key and Texte[1] the German text, matching the column order
            // collected in Bearbeiten.
            if (Texte.Count > 1)
            {
                tbSchlüssel.Text = Texte[0];
                tbDeutsch.Text = Texte[1];
            }

            int count = 0;
            int zaehl = 1;
            System.Collections.Generic.List<String> Deutsch = new System.Collections.Generic.List<string>();
            Deutsch.Add("Deutsch");
            // The list holds one entry, so the body runs exactly once: it fills tbDeutsch from
            // Texte[1] when present and selects and focuses it on that pass.
            foreach (String a in Deutsch)
            {
                tbDeutsch.Enabled = true;

                if (zaehl < Texte.Count)
                    tbDeutsch.Text = Texte[zaehl];

                tbDeutsch.TextChanged += tb_TextChanged;
                tbDeutsch.HideSelection = false;

                if (count == 0)
                {
                    this.tbDeutsch.SelectAll();
                    this.tbDeutsch.Focus();
                }

                count++;
                zaehl++;
            }
            // Loading texts counts as no change, so saving starts disabled.
            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;
        }

        /// <summary>Sprachliste Exportieren</summary>
        private void Exportieren(Dictionary<string, int> DictSprachen)
        {
            // aborted is set only by an exception, which is rethrown after the finally block has
            // closed the dialog with that flag.
            bool aborted = false;

            try
            {
                progressDlg = new ProgressDialog3();
                progressDlg.SetMinimum(0);
                // Step size 10 matches the interval at which _Exportieren calls PerformStep, so
                // the bar's value tracks the row count set as maximum.
                progressDlg.SetStep(10);
                progressDlg.ShowCancelButton = false;

                _Exportieren(DictSprachen);
            }
            catch
            {
                aborted = true;
                throw;
            }
            finally
            {
                if (progressDlg != null)
                {
                    progressDlg.CloseDialog(aborted);
                }
            }
        }

        /// <summary>Importiert die angegebenen Sprachdateien</summary>
        /// <param name="SprachDateien">Die zu importierenden Sprachdateien</param>
        private List<string> Importieren(string[] SprachDateien)
        {
            // Prepares the database, imports each file with the shared Importieren instance,
            // refreshes empty counts and, when needed, adds a page for a newly created language.
            // Returns the language names the importer reported, leaving out null names.
            List<String> Sprachen = new List<string>();
            Boolean neueSpracheErstellt = true;

            // Each key is expected to have one sprachstring row per client language; keys with
            // fewer rows get empty rows for the missing languages. With three languages and a key
            // present for two, one row with empty text is inserted.
            List<int> aSpracheIDs = dbConn.getSingleColumn_Int32("SELECT MandantenspracheID FROM mandantensprache");
            // Zunächst alle lückenhaften DS in sprachstring auffüllen
            List<int> aLueckenhafte = dbConn.getSingleColumn_Int32("SELECT StringKeyID FROM sprachstring GROUP BY StringKeyID HAVING COUNT(StringKeyID)<" + aSpracheIDs.Count.ToString());
            if (aLueckenhafte != null)
            {
                foreach (int aKeyID in aLueckenhafte)
                {
                    // This list holds the languages that already have a row for the key; each
                    // language not in it gets an insert.
                    List<int> aFehlendeSprachIDs = dbConn.getSingleColumn_Int32("SELECT MandantenspracheID FROM sprachstring WHERE StringKeyID=" + aKeyID.ToString());
                    foreach (int aSprachID in aSpracheIDs)
                    {
                        if (!aFehlendeSprachIDs.Contains(aSprachID))
                        {
                            dbConn.nonquery("INSERT INTO sprachstring (StringKeyID,MandantenspracheID,aText) VALUES (" + aKeyID.ToString() + "," + aSprachID.ToString() + ",'')");
                        }
                    }
                }
            }

            // Recomputes stored checksums before importing: CRC32 of each key, of each non-empty
            // text, and 0 for empty texts. Exceptions are forced on for these statements and
            // switched off again in finally; any error is ignored.
            try
            {
                dbConn.EnableExceptionsPermanent = true;
                dbConn.nonquery("UPDATE stringkey SET hCRC32=CRC32(aKey)");
                dbConn.nonquery("UPDATE sprachstring SET hCRC32=CRC32(aText) WHERE aText<>''");
                dbConn.nonquery("UPDATE sprachstring SET hCRC32=0 WHERE aText=''");
            }
            catch
            { } //Fehler wegen char-cast sind unerheblich
            finally
            { dbConn.EnableExceptionsPermanent = false; }

            foreach (String Datei in SprachDateien)
            {
                String Sprache;
                // Import returns the ID of the client language it filled; the page whose panel has
                // that ID refreshes its empty-field display.
                int x = imp.Import(Datei, out Sprache);

                if (Sprache != null)
                    Sprachen.Add(Sprache);

                // im Tab auch aktualisieren!
                foreach (TabPage tab in tcSprache.TabPages)
                {
                    if (tab.Tag is Sprachpanel && (tab.Tag as Sprachpanel).SpracheHelper.MandSprachID == x)
                    {
                        (tab.Tag as Sprachpanel).UpdateLeereFelder();
                        break;
                    }
                }

                //Gibt dem nächsten Import die info das, dass der richtige Eigentümer ist.
                for (int s = 0; s < zusatzsprachen.Count; s++)
                {
                    // neueSpracheErstellt becomes false when the imported code belongs to a
                    // language already in zusatzsprachen and the importer reports a label other
                    // than empty or "Deutsch"; nothing sets it back to true within the loop.
                    if (zusatzsprachen[s].ISO639_2B == imp.ISO639_2B)
                    {
                        if (imp.Eigenesprache != "" && imp.Eigenesprache != "Deutsch")
                            neueSpracheErstellt = false;
                        break;
                    }
                }
            }

            //wenn die Sprache noch nicht vorhanden ist wird eine erstellt!
            if (neueSpracheErstellt)
            {
                // This uses the importer's state after the last file, so with several files only
                // the last one can lead to a new page, and the German default label never gets
                // one.
                if (imp.Eigenesprache != "" && imp.Eigenesprache != "Deutsch - Standard")
                {
                    SpracheHelper SM = new SpracheHelper();
                    SM.zjSprachbezeichnung.SetString(imp.Eigenesprache);
                    SM.BasisSprache = imp.Eigenesprache;
                    SM.MandSprachID = imp.MandSprachID;
                    SM.CultureName = imp.CultureName;
                    SM.ISO639_2B = imp.ISO639_2B;
                    zusatzsprachen.Add(SM);

                    Create_Sprachpanel(SM);
                    tcSprache.Refresh();
                }
            }

            neueSprachen_Controls();
            sprachSuchPanel.SucheBeginnen();

            return Sprachen;
        }

        /// <summary>Alle in der Datenbank vorhandenen Sprachen werden 
        /// mit den Zusatzsprachen TabPages versehen (außer Deutsch)</summary>
        private void initNeueSprache()
        {
            // Rebuilds the list of other languages from scratch; every client language except
            // DeutschID gets a helper and a page, while the inner join leaves out client languages
            // without a matching sprache row.
            zusatzsprachen.Clear();

            var rdr = dbConn.getResultReaderEx("SELECT * FROM mandantensprache ms JOIN sprache s ON ms.SprachID=s.glSprachID");
            ISOcode sp = User.Current.ISO639_2B;
            while (rdr.Read())
            {
                if (rdr.GetInt32("MandantenspracheID") != DeutschID)
                {
                    //auf sprachbezeichnung wird sich mehrfach bezogen (-> sparefehler);  Diese eine Instanz soll es nur geben
                    ZJson zj;

                    // The stored JSON label is read for the current user's language code.
                    zj = new ZJson(sp, rdr.GetString("aBezeichnung"));

                    int MandantenspracheID = rdr.GetInt32("MandantenspracheID");
                    SpracheHelper SM = new SpracheHelper();
                    SM.ISO639_2B = rdr.GetString("ISO639_2B");
                    SM.BasisSprache = rdr.GetString("aSprache");
                    SM.MandSprachID = MandantenspracheID;
                    SM.CultureName = rdr.GetString("aCultureName");
                    SM.zjSprachbezeichnung = zj;

                    zusatzsprachen.Add(SM);
                    Create_Sprachpanel(SM);
                    tcSprache.Refresh();
                }
            }
        }

        /// <summary>Eine Neue Sprache als Kopie einer bereits bestehenden Sprache erstellen</summary>
        protected override void Kopieren()
        {
            // Same as Neu, except that the new language's texts are copied from the language of
            // the selected tab instead of being created empty.
            bool aKopieren = true;
            using (NeueSprache NS = new NeueSprache())
            {
                if (NS.ShowDialog(this) == DialogResult.OK)
                {
                    SpracheNeu(NS.GewählteSprache, aKopieren, NS.EigeneSprache);
                }
            }
        }

        protected override void Löschen()
        {
            // Removes the language of the selected tab with all its strings, but only for two
            // fixed user names and after a confirmation dialog that names the language.
            String EigeneSprache = tcSprache.SelectedTab.Text;

            if (User.Current.Username != "boss" && User.Current.Username != "admin")
            {
                MessageBox.Show(this, Sprachtools.Translate("Nur die Benutzer 'boss' oder 'admin' dürfen einen kompletten Sprachdatensatz löschen."),
                    Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (SicherheitsabfrageFom saf = new SicherheitsabfrageFom(EigeneSprache))
            {
                if (saf.ShowDialog(this) == DialogResult.Yes)
                {

                    Sprachpanel sp = tcSprache.SelectedTab.Tag as Sprachpanel;
                    SpracheHelper SM = sp.SpracheHelper;
                    // Switches to the German page before deleting, so the page being removed is no
                    // longer the selected one.
                    tcSprache.SelectedTab = tpSprache;

                    SpracheLöschen(SM.MandSprachID);
                }
            }

            tsKopieren.Enabled = true;
        }

        public void lvFokusieren()
        {
            sprachSuchPanel.lvSprachen.Focus();
        }

        /// <summary>
        /// Daten neu Erstellen
        /// </summary>
        protected override void Neu()
        {
            // Same dialog as Kopieren, but SpracheNeu creates the language without copying texts.
            bool aKopieren = false;
            using (NeueSprache NS = new NeueSprache())
            {
                if (NS.ShowDialog(this) == DialogResult.OK)
                {
                    SpracheNeu(NS.GewählteSprache, aKopieren, NS.EigeneSprache);
                }
            }
        }

        /// <summary>
        /// Abrufen der Anzahl der leeren Datensätze für das TabPanel und Tab
        /// </summary>
        private void neueSprachen_Controls()
        {
            // Counts empty texts of the German page's language (tpSprache's panel), not of the
            // active tab, with the same aTextupdate exclusion as the constructor.
            tbLeer.Text = dbConn.gettext(@"SELECT COUNT(*) FROM sprachstring WHERE MandantenspracheID=" + (tpSprache.Tag as Sprachpanel).SpracheHelper.MandSprachID.ToString() + " AND aText='' AND aTextupdate<>65535");
        }
        
        /// <summary>Keys die im Import gelöscht wurden aus der Datenbank löschen, falls sie keine Verknüpfung mehr haben.</summary>
        private void Schlüssel_löschen()
        {
            // Löschliste aufbauen
            List<string> DelAll = new List<string>();
            var rdr = dbConn.getResultReaderEx("SELECT * FROM stringkey");
            while (rdr.Read())
            {
                bool Del = false;
                string a = rdr.GetString("aKey");
                for (int z = 0; z < keylöschen.Count; z++)
                {
                    if (a == keylöschen[z])
                    {
                        Del = true;
                    }
                }
                if (Del == false)
                {
                    a = a.Replace(@"""", @"\""");
                    DelAll.Add(a);
                }
            }
           

            for (int z = 0; z < DelAll.Count; z++)
            {
                dbConn.DeleteMultipleRows("stringkey", "aKey=" + DbTools.ValueToDBValue(DelAll[z]));
            }
        }

        /// <summary>
        /// Daten im Sofortdruck drucken
        /// </summary>
        protected override void Schnelldrucken()
        {
             
        }


        /// <summary>Speichert die Daten</summary>
        protected override bool Speichern()
        {
            // Stops and keeps the pending changes when update_Text fails; otherwise refreshes the
            // empty count, returns focus to the list and updates the active panel's empty-field
            // display.
            if (!update_Text())
                return false;

            neueSprachen_Controls();
            sprachSuchPanel.ActiveListView.Focus();
            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;

            fremdSprachPanel.UpdateLeereFelder();
            return true;
        }

        /// <summary>Prüft, ob gespeichert werden soll, falls der DS gewechselt wird.</summary>
        private void SpeichernCheck()
        {
            // Skipped while a load or programmatic navigation runs, so only user-driven record
            // changes ask to save.
            if (isLoading)
                return;

            // Asks only when both save and discard are enabled, which the text and comment
            // handlers set on a change after the last load or save.
            if ((tsSpeichern.Enabled) && (tsVerwerfen.Enabled))
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie die geänderten Daten speichern?"), Sprachtools.S_Speichern, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    // When saving fails the buttons stay enabled, so the user can try again.
                    if (!update_Text())
                        return;
                    neueSprachen_Controls();
                    sprachSuchPanel.ActiveListView.Focus();
                    tsSpeichern.Enabled = false;
                    tsVerwerfen.Enabled = false;
                    tsTranslate.Enabled = false;
                }
                else
                {
                    // Answering no drops the buffered German edits, reloads the list and locks the
                    // German editor and its navigation buttons.
                    neueSprachen_Controls();
                    NeuSpracheGeändert.Clear();
                    alstGeändert.Clear();

                    sprachSuchPanel.SucheBeginnen();

                    tbDeutsch.Enabled = false;
                    zbtnVorher.Enabled = false;
                    zbtnWeiter.Enabled = false;

                    tsSpeichern.Enabled = false;
                    tsVerwerfen.Enabled = false;
                    tsTranslate.Enabled = false;
                }
            }
        }

        /// <summary>Sprache komplett Löschen inkl. aller in den Texten gespeicherten Ersetzungen</summary>
        /// <param name="MandSpracheID">Die zu löschende MandantenSpracheID</param>
        private void SpracheLöschen(int MandSpracheID)
        {
            // Client language 1 is refused. Other IDs are deleted from sprachstring and
            // mandantensprache only when found in zusatzsprachen, and the first page whose panel
            // has that ID is removed.
            if (MandSpracheID == 1)
            {
                MessageBox.Show(this, Sprachtools.Translate("Die Sprache 'Deutsch - Standard' kann nicht gelöscht werden"));
            }
            else
            {
                for (int x = 0; x < zusatzsprachen.Count; x++)
                {
                    if ((zusatzsprachen[x].MandSprachID == MandSpracheID))
                    {
                        dbConn.DeleteMultipleRows("sprachstring", "MandantenspracheID=" + MandSpracheID.ToString());
                        dbConn.DeleteMultipleRows("mandantensprache", "MandantenspracheID=" + MandSpracheID.ToString());
                        zusatzsprachen.RemoveAt(x);
                        break;
                    }
                }

                for (int c = 0; c < tcSprache.TabPages.Count; c++)
                {
                    if ((tcSprache.TabPages[c].Tag != null) && ((tcSprache.TabPages[c].Tag as Sprachpanel).SpracheHelper.MandSprachID == MandSpracheID))
                    {
                        tcSprache.TabPages.Remove(tcSprache.TabPages[c]);
                        break;
                    }
                }
            }

            // Deleting stays possible only while more than the two fixed pages remain.
            tsLöschen.Enabled = (tcSprache.TabPages.Count > 2);
        }

        /// <summary>Neue Sprache erstellen!</summary>
        /// <param name="Sprache">Gewählte Sprache (BasisSprache, in der Tabelle)</param>
        /// <param name="Kopieren">True = Sprache aus "sprache" kopiert; False = Neue Sprache (ohne Daten)</param>
        /// <param name="EigeneSprache">Generierte Sprache unterscheidet sich von der, die das Land vorgibt</param>
        public void SpracheNeu(String Sprache, bool Kopieren, String EigeneSprache)
        {

            // Creates the client language and its strings inside one transaction with a
            // cancellable progress window; a cancelled run is rolled back and adds no page.
            // Without the New permission nothing happens.
            if (!PermSet.New)
                return;

            tsLöschen.Enabled = true;

            this.Focus();
            // MandSpracheID first holds glSprachID from the sprache table, which is stored as
            // SprachID, and is then replaced by the ID of the new mandantensprache row.
            int MandSpracheID = 0;

            String ISO639_2B = "";
            String CultureName = "";

            Boolean Aborting = false;
            TimeProgress Tprogress = null;

            //Transaktion eröffnen
            var trans = dbConn.BeginTransaction();
            try
            {
                Tprogress = new TimeProgress(true, false, true);
                Tprogress.SetDescription(Sprachtools.Translate("Erstelle neue Sprache"));
                Tprogress.SetDetailDescription(Sprachtools.Translate("Bitte warten...\r\n{0} Sprache wird erstellt", EigeneSprache));
                Tprogress.Show();

                // Only the first row with exactly the chosen name is used; if none matches, code
                // and culture stay empty and SprachID 0 is stored.
                var rdr = dbConn.getResultReaderEx("SELECT * FROM sprache WHERE aSprache=" + DbTools.ValueToDBValue(Sprache));
                bool doLoop = true;
                while (rdr.Read() && doLoop)
                {
                    string aLand = (rdr.GetString("aSprache"));
                    if (Sprache == aLand)
                    {
                        ISO639_2B = rdr.GetString("ISO639_2B");
                        MandSpracheID = rdr.GetInt32("glSprachID");
                        CultureName = rdr.GetString("csvDefaultCultureNames");
                        break;
                    }

                    if (Tprogress.IsAborting)
                    {
                        Aborting = true;
                        break;
                    }
                }
                rdr.Close();

                // The label is saved as JSON holding the chosen name under the current user's
                // language code.
                MandSpracheID = dbConn.InsertValues_ID("mandantensprache",
                    new Parameter("aBezeichnung", new ZJson(User.Current.ISO639_2B, EigeneSprache).JSON),
                    new Parameter("aCultureName", CultureName ?? ""),
                    new Parameter("ISO639_2B", ISO639_2B),
                    new Parameter("SprachID", MandSpracheID)
                    );

                if (Kopieren) //also wenn die neue Sprache kopiert wird
                {
                    int KopDsMandSprachID = 0;
                    // The German page is recognised by its name and copies from DeutschID; other
                    // pages are matched by comparing the tab text with SpracheHelper.ToString, and
                    // KopDsMandSprachID stays 0 when none matches.
                    string aTab = tcSprache.SelectedTab.Name;

                    //Wenn die Sprache die ausgewählte Bezeichnung Deutsch (MandSpracheID = 1) hat, Daten von Deutsch kopieren
                    if (aTab == "tpSprache")
                    {
                        KopDsMandSprachID = DeutschID;
                    }
                    //ansonsten Daten von den bereits vorhanden Sprachen kopieren
                    else
                    {
                        // The page of a further language carries its name as text (Create_Sprachpanel).
                        for (int x = 0; x < zusatzsprachen.Count; x++)
                        {
                            if (tcSprache.SelectedTab.Text == zusatzsprachen[x].ToString())
                            {
                                KopDsMandSprachID = zusatzsprachen[x].MandSprachID;
                            }
                            if (Tprogress.IsAborting)
                            {
                                Aborting = true;
                                break;
                            }
                        }
                    }

                    var transRdr = dbConn.getResultReaderEx("SELECT StringKeyID FROM stringkey");
                    while (transRdr.Read())
                    {
                        int StrKID = transRdr.GetInt32("StringKeyID");
                        string StrKeyTxt = dbConn.gettext("SELECT aText FROM sprachstring WHERE MandantenspracheID=" + KopDsMandSprachID.ToString() + " AND StringKeyID=" + StrKID.ToString());
                        dbConn.InsertValues("sprachstring",
                            new Parameter("MandantenspracheID", MandSpracheID),
                            new Parameter("StringKeyID", StrKID),
                            new Parameter("aText", StrKeyTxt)
                            );

                        if (Tprogress.IsAborting)
                        {
                            Aborting = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Without copying, the strings of the new language are created by
                    // Importieren.NeueSpracheErstellen.
                    Mehrsprachigkeit.Importieren.NeueSpracheErstellen(dbConn, MandSpracheID);
                }

                // Commit or rollback depends on the progress window's cancel state at this point.
                if (Tprogress != null)
                {
                    if (Tprogress.IsAborting)
                    {
                        trans.Rollback();
                    }
                    else
                    {
                        trans.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure rolls the transaction back and is rethrown as ApplicationException
                // carrying only the message.
                trans.Rollback();
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (Tprogress != null)
                {
                    Tprogress.Close();
                }
            }

            // The page is added only for a completed run; the code is read back through the join,
            // so it reflects the sprache row actually linked.
            if (!Aborting)
            {
                SpracheHelper SM = new SpracheHelper();
                SM.MandSprachID = MandSpracheID;
                SM.BasisSprache = Sprache;
                SM.CultureName = CultureName;
                SM.zjSprachbezeichnung.SetString(EigeneSprache);
                SM.ISO639_2B = dbConn.gettext("SELECT IFNULL(sp.ISO639_2B,'') FROM mandantensprache ms JOIN sprache sp ON ms.SprachID=sp.glSprachID WHERE ms.MandantenspracheID=" + MandSpracheID.ToString());
                zusatzsprachen.Add(SM);

                Create_Sprachpanel(SM);
            }
        }

        //es existiert bereits: WindowsControlLibrary.Globalization.Sprachtools.Upsert_Key
        public bool update_Text()
        {
            // Writes every pending change in one transaction and returns false when anything fails
            // or the user cancels the plausibility dialog; the pending changes stay buffered in
            // that case.
            bool success = true;

            System.Data.IDbTransaction trans = DatabaseLibrary.DummyTransaction.Instance;

            try
            {
                trans = dbConn.BeginTransaction();
                foreach (UInt64 key in dictÄnderungen.Keys)
                {
                    if (key != 0UL) //for the sake of completeness
                    {
                        SprachStringHelper2 ssh = dictÄnderungen[key];
                        // Entries whose text and comment still equal the loaded values are
                        // skipped.
                        if (ssh.Comment_CUR != ssh.Comment_ORG || ssh.Sprachstring_CUR != ssh.Sprachstring_ORG)
                        {
                            // The scanner checks the text against the German master and may adjust
                            // it through ref; when it reports a problem the user sees it, and
                            // Cancel throws, which rolls back the whole batch.
                            StringErrorHelper set = Mehrsprachigkeit.Importieren.Plausi_Scanner_POST(ssh.Sprachstring_GER, ref ssh.Sprachstring_CUR);
                            if (set != null)
                            {
                                using (FehlerForm ff = new FehlerForm())
                                {
                                    ff.lbMeldung.Text = set.Hinweis;
                                    ff.tbDeutsch.Text = set.Deutsch;
                                    ff.tbFremdsprache.Text = set.Fremdsprache;
                                    ff.TopMost = true;
                                    if (ff.ShowDialog(this) == DialogResult.Cancel)
                                        throw new ArgumentNullException();
                                }
                            }

                            //(LAND) die Abfrage auf das Feld und die Tabelle ist etwas umständlich....
                            string aLands = tcSprache.SelectedTab.Text;
                            // Finds the key of the string whose text equals the tab label; for the
                            // languages listed below by key the text is stored in encoded form.
                            string qryL = "SELECT aKey FROM stringkey JOIN sprachstring ON stringkey.StringKeyID=sprachstring.StringKeyID WHERE sprachstring.aText=" + DbTools.ValueToDBValue(aLands);
                            string aCol = dbConn.gettext(qryL) ?? "";

                            // For these languages the UTF-8 bytes are stored as code page 1252
                            // characters, one per byte: "Ж" (U+0416) gives bytes D0 96 and is
                            // saved as "Ð–". ListView_SelectedIndexChanged reverses this, so both
                            // lists must name the same languages.
                            if (aCol == "amharisch" || aCol == "arabisch" || aCol == "armenisch" || aCol == "bengali" || aCol == "baskisch" || aCol == "birmanisch" ||
                                aCol == "bulgarisch" || aCol == "chinesisch" || aCol == "georgisch" || aCol == "griechisch" || aCol == "gujarati" || aCol == "hebräisch" ||
                                aCol == "hindi" || aCol == "japanisch" || aCol == "jiddisch" || aCol == "kannada" || aCol == "kasachisch" || aCol == "khmer" ||
                                aCol == "kirgisisch" || aCol == "koreanisch" || aCol == "lao" || aCol == "lao" || aCol == "laotisch" || aCol == "malayalam" ||
                                aCol == "marathi" || aCol == "mazedonisch" || aCol == "mongolisch" || aCol == "nepali" || aCol == "paschto" || aCol == "persisch" ||
                                aCol == "punjabi" || aCol == "russisch" || aCol == "serbisch" || aCol == "sindhi" || aCol == "singhalesisch" || aCol == "tadschikisch" ||
                                aCol == "tamil" || aCol == "telugu" || aCol == "thai" || aCol == "ukrainisch" || aCol == "urdu" || aCol == "weißrussisch" || aCol == "weißrussisch")
                            {
                                //kodieren der strings in utf8, um sie im gewünschtem utf8 format zu speichern
                                //in Unicode umwandeln
                                System.Text.Encoding u8 = System.Text.Encoding.UTF8;
                                byte[] UTF8b = u8.GetBytes(ssh.Sprachstring_CUR);
                                byte[] UTF8bComment = u8.GetBytes(ssh.Comment_CUR);

                                //da die Datenbank jedoch in cp1252 codiert wird, parsen wir es nachträglich in cp1252
                                string str_in_datenbank = System.Text.Encoding.GetEncoding(1252).GetString(UTF8b);
                                string comment_in_datenbank = System.Text.Encoding.GetEncoding(1252).GetString(UTF8bComment);

                                //Die UTF-8 encodete Bytefolge wird als codiert (zeichenweise) in cp1252 in die Datenbank gespeichert.
                                //wenn der String aus der Datenbank gelesen wird, wird er erst in Unicode (cp1252 -> 169 = ©) und später in (169 -> 194IMO169 = Â©) konvertiert.
                                //die folge sind falsch gelesene Zeichen (ist iwie logisch....)
                                ssh.Sprachstring_CUR = str_in_datenbank;
                                ssh.Comment_CUR = comment_in_datenbank;
                            }
                            LandTable tbl = new LandTable("l");
                            // Finds the German text of this key when one of its source entries is
                            // the name column of the land table; only such strings lead to an
                            // update of that table.
                            string aLandname = dbConn.gettext("SELECT spstr.aText FROM sprachstringfile ssf JOIN sprachstring spstr ON ssf.StringKeyID=spstr.StringKeyID AND spstr.MandantenspracheID=1 JOIN stringkeysourcefiles sksf ON ssf.FileID=sksf.FileID WHERE ssf.StringKeyID=" + ssh.StringKeyID.ToString() + " AND sksf.Filepath=" + DbTools.ValueToDBValue(@"datenbank\" + tbl.TableName + "•" + tbl.aLandname.ColumnName));

                            //ändert den Updatewert in der Datenbank für die Sprache "Land"
                            if (!String.IsNullOrEmpty(aLandname))
                            {
                                string ISO6392B = dbConn.gettext("SELECT sp.ISO639_2B FROM mandantensprache ms JOIN sprache sp ON ms.SprachID=sp.glSprachID WHERE MandantenspracheID=" + ssh.MandantenspracheID.ToString());
                                string aLandneu = ssh.Sprachstring_CUR.Trim();

                                // For eng, fre and spa the column is aLandname plus the upper-case
                                // code, e.g. aLandnameFRE, and an empty text stores NULL; for ger
                                // an empty name is refused by an exception; other codes change
                                // nothing. Each error is shown and rethrown, so the batch rolls
                                // back.
                                switch (ISO6392B)
                                {
                                    case "eng":
                                    case "fre":
                                    case "spa":
                                        {
                                            try
                                            {
                                                dbConn.EnableExceptions();
                                                dbConn.nonquery("UPDATE land SET aLandname" + ISO6392B.ToUpper() + "=" + DbTools.ValueToDBValue(aLandneu == "" ? DBNull.Value : aLandneu) + " WHERE aLandname=" + DbTools.ValueToDBValue(aLandname));
                                            } catch (Exception ex)
                                            {
                                                MessageBox.Show(this, ex.Message);
                                                throw;
                                            }
                                            break;
                                        }
                                    case "ger":
                                        {
                                            try
                                            {
                                                if (aLandneu == "")
                                                    throw new ArgumentException();
                                                dbConn.EnableExceptions();
                                                dbConn.nonquery("UPDATE land SET aLandname=" + DbTools.ValueToDBValue(aLandneu) + " WHERE aLandname=" + DbTools.ValueToDBValue(aLandname));
                                            } catch (Exception ex)
                                            {
                                                MessageBox.Show(this, ex.Message);
                                                throw;
                                            }
                                            break;
                                        }
                                    default:
                                        break;
                                }
                            }

                            // Rows without SprachStringID are addressed by StringKeyID and
                            // language, split back out of the dictionary key.
                            string qry = " WHERE ";
                            if (ssh.SprachStringID == 0)
                            {
                                int lang;
                                int key1 = Util.SplitUInt64(key, out lang);
                                ssh.SprachStringID = key1;
                                qry += "StringKeyID=" + key1 + " AND MandantenspracheID=" + lang;
                            }
                            else
                                qry += "SprachStringID=" + ssh.SprachStringID;

                            // Blank comments are stored as NULL, and the checksum is written as a
                            // 0x-prefixed literal from the CRC32 helper's result.
                            string comment = ssh.Comment_CUR == null || ssh.Comment_CUR.Trim() == "" ? null : ssh.Comment_CUR;
                            dbConn.nonquery(
                                "UPDATE sprachstring SET aText=" + DbTools.ValueToDBValue(ssh.Sprachstring_CUR) +
                                ",aComment=" + DbTools.ValueToDBValue(comment) +
                                ",hCRC32=0x" + crc32.ComputeHash_Str_Uni(ssh.Sprachstring_CUR) +
                                qry
                                );

                            //Wenn Deutsch gespeichert wird... 
                            bool bMasterChanged = false;
                            // For German strings flagged RuntimeModifiable the key follows the
                            // text: Upsert_Key updates the key record, and on status -1, -2 or
                            // above 0 the key is regenerated from the new text and the master
                            // column in the list is updated as well.
                            if (ssh.MandantenspracheID == 1 && (ssh.Version & (int)SprachstringFlags.RuntimeModifiable) != 0)
                            {
                                int lang2;
                                int StatusKey = Sprachtools.Upsert_Key(ssh.Sprachstring_CUR, ssh.Sprachstring_ORG, null, out lang2);

                                //...und der Key wird geändert oder neu generiert...
                                if (StatusKey == -1 /* Nichts geändert, Key kommt aus UpsertCache */ ||
                                    StatusKey == -2 /* Key kommt aus Taskmon */ ||
                                    StatusKey > 0 /* Key wurde nachgeschlagen und gequoted bzw. neu generiert  */)
                                {
                                    //...wird der neu generierte Key in den SSH übernommen...
                                    ssh.StringKey = WindowsControlLibrary.Globalization.Sprachtools.KeyKonvertieren_V3(ssh.Sprachstring_CUR);
                                    
                                    //...und es muss der geänderte Master in die Liste übernommen werden
                                    bMasterChanged = true;
                                }
                            }

                            //Wenn die Deutsch - Sprache, Deutsch geändert wird müssen auch die Werte für Benutzer geändert werden
                            if (userSprache.ID == ssh.MandantenspracheID)
                            {
                                // Strings of the language the user runs in are also updated in
                                // userSprache.
                                userSprache.SetSprachString(ssh.StringKey, ssh.Sprachstring_CUR);
                            }


                            {
                                // Updates the visible row of this key with the saved text.
                                ListViewItem lvi = sprachSuchPanel.ActiveListView.FindByTag(ssh.StringKeyID);
                                if (lvi != null)
                                {
                                    sprachSuchPanel.UpdateListView(lvi, ssh.Sprachstring_CUR, true);
                                    if (bMasterChanged)
                                    {
                                        sprachSuchPanel.UpdateListView_Master(lvi, ssh);
                                        fremdSprachPanel.tbNeuDeutsch.Text = ssh.Sprachstring_CUR;
                                    }
                                }
                            }

                            // From here on the entry counts as unchanged, so a later save does not
                            // write it again.
                            ssh.Comment_ORG = ssh.Comment_CUR;
                            ssh.Sprachstring_ORG = ssh.Sprachstring_CUR;


                            //Ähnliche, d.h. mehrere, noch nicht gespeicherte Änderungen
                            //für die gleiche Sprache aktualisieren (andere Controls)
                            var tmpSSH = fremdSprachPanel.SSH2;
                            if (!tmpSSH.Equals(ssh))
                                if (tmpSSH.SprachStringID == ssh.SprachStringID)
                                {
                                    tmpSSH.Sprachstring_GER = ssh.Sprachstring_GER;
                                    tmpSSH.Sprachstring_CUR = ssh.Sprachstring_CUR;
                                    tmpSSH.Sprachstring_ORG = ssh.Sprachstring_ORG;
                                    tmpSSH.Comment_CUR = ssh.Comment_CUR;
                                    tmpSSH.Comment_ORG = ssh.Comment_ORG;
                                    tmpSSH.Version = ssh.Version;
                                }
                        }
                    }
                }

                //alle changes in der DB persistieren
                trans.Commit();
                // The buffer is emptied only after the commit succeeded.
                dictÄnderungen.Clear();
            }
            catch
            {
                trans.Rollback();
                success = false;
            }
            finally
            {
                if (!success)
                    trans.Rollback();
            }

            return success;
        }

        protected override void UpdateButtons()
        {
            if (editiermodus)
            {
                // In edit mode saving and discarding are offered only while changes are buffered.
                bool enableSaving = (dictÄnderungen.Count > 0);
                tsSpeichern.Enabled = enableSaving;
                tsVerwerfen.Enabled = enableSaving;
                tsBearbeiten.Enabled = false;
            }
            else
            {
                tsSpeichern.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsBearbeiten.Enabled = true;
            }

            base.PrepareButtons(SuchDialogModus);

            // Applied after PrepareButtons, so these four buttons stay enabled only if they
            // already were and the user has edit permission.
            tsImport.Enabled &= PermSet.Edit;
            tsExport.Enabled &= PermSet.Edit;
            tsTranslate.Enabled &= PermSet.Edit;
            tsImportSprachen.Enabled &= PermSet.Edit;
        }

        protected override void UpdateListViewItem(ListViewItem Item)
        {
            // Refreshes a row from the current Sprachverwaltung record.
            sprachSuchPanel.UpdateListView(Item, sp, true);
        }

        /// <summary>Änderungen verwerfen</summary>
        protected override void Verwerfen()
        {
            // Discards buffered German edits, locks the German editor, reloads the list and moves
            // to the next row.
            tbDeutsch.Enabled = false;
            zbtnVorher.Enabled = false;
            zbtnWeiter.Enabled = false;

            alstGeändert.Clear();
            NeuSpracheGeändert.Clear();

            neueSprachen_Controls();

            sprachSuchPanel.SucheBeginnen();
            sprachSuchPanel.ActiveListView.SelectNextItem();

            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;
        }

        public void VorherDS()
        {
            //Textänderungen für die andere n Ansichten zwischenspeichern
            bool gleich = false;
            // alstGeändert is a flat list of key/text pairs. The current text is stored only when
            // it appears nowhere in the list; if the key is present its following entry is
            // overwritten, otherwise the pair is appended. Example: [K1, T1] with key K1 and text
            // T2 becomes [K1, T2].
            int zaehl = 0;

            for (int i = 0; i < alstGeändert.Count; i++)
            {
                if (alstGeändert[i] == tbDeutsch.Text)
                {
                    gleich = true;
                }
            }

            if (!gleich)
            {
                for (int i = 0; i < alstGeändert.Count; i++)
                {
                    if (alstGeändert[i] == tbSchlüssel.Text)
                    {
                        alstGeändert[i + 1] = tbDeutsch.Text;
                        zaehl = 1;
                    }
                }

                if (zaehl == 0)
                {
                    alstGeändert.Add(tbSchlüssel.Text);
                    alstGeändert.Add(tbDeutsch.Text);
                }
            }

            //Zeile in der Listview aktualisieren
            sprachSuchPanel.ActiveListView.SelectedItems[0].SubItems[1].Text = tbDeutsch.Text;

            //zum Vorherigen DS springen
            sprachSuchPanel.ActiveListView.SelectPrevItem();

            //Fokus in die Eingabebox
            this.tbDeutsch.SelectAll();
            this.tbDeutsch.Focus();

            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;
        }

        public void WeiterDS()
        {
            //Textänderungen für die andere n Ansichten zwischenspeichern
            bool gleich = false;
            // Stores the edit the same way as VorherDS, then moves to the next row; the column
            // update is skipped when no row is selected.
            int zaehl = 0;

            for (int i = 0; i < alstGeändert.Count; i++)
            {
                if (alstGeändert[i] == tbDeutsch.Text)
                {
                    gleich = true;
                }
            }

            if (!gleich)
            {
                for (int i = 0; i < alstGeändert.Count; i++)
                {
                    if (alstGeändert[i] == tbSchlüssel.Text)
                    {
                        alstGeändert[i + 1] = tbDeutsch.Text;
                        zaehl = 1;
                    }
                }

                if (zaehl == 0)
                {
                    alstGeändert.Add(tbSchlüssel.Text);
                    alstGeändert.Add(tbDeutsch.Text);
                }
            }


            //Zeile in der Listview aktualisieren
            if (sprachSuchPanel.ActiveListView.SelectedIndices.Count != 0)
                sprachSuchPanel.ActiveListView.SelectedItems[0].SubItems[1].Text = tbDeutsch.Text;

            //zum nächsten Datensatz springen
            sprachSuchPanel.ActiveListView.SelectNextItem();

            //Fokus auf die Eingabebox
            this.tbDeutsch.SelectAll();
            this.tbDeutsch.Focus();

            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;
        }
        
        /// <summary>
        /// Flat list of key and German text pairs filled by the Vorher/Weiter navigation; cleared
        /// on discard or a declined save prompt.
        /// </summary>
        public List<string> alstGeändert = new List<string>();
        /// <summary>
        /// Texts of the row being edited, key first and German second; tb_TextChanged then appends
        /// or updates control-name/text pairs in the same list.
        /// </summary>
        public List<string> aText1 = new List<string>();
        /// <summary>
        /// Set by tb_TextChanged to the same list object as aText1.
        /// </summary>
        public List<string> bText1 = new List<string>();
        /// <summary>
        /// Only cleared, on discard and when a save prompt is declined.
        /// </summary>
        public List<string> NeuSpracheGeändert = new List<string>();


        /// <summary>
        /// Auszuführende Funktion bei Doppelklick
        /// </summary>
        public void ActiveListView_ItemActivate(object sender, EventArgs e)
        {
            // Activation starts editing only while the edit button is shown and enabled.
            if (!tsBearbeiten.Available || !tsBearbeiten.Enabled)
                return;

            Bearbeiten();
        }

        /// <summary>
        /// Zum vorherigen Datensatz wechseln, ohne den Speicherstatus zu verändern.
        /// </summary>
        private void btnNeuVorher_Click(object sender, EventArgs e)
        {
            try
            {
                // isLoading keeps the save prompt and the text handlers quiet while the list moves
                // up, and the save/discard state taken before is put back afterwards, so pending
                // edits stay pending across navigation.
                isLoading = true;

                bool tpsp = tsSpeichern.Enabled;
                bool tpsv = tsVerwerfen.Enabled;
                sprachSuchPanel.ActiveListView.SelectPrevItem();
                tsSpeichern.Enabled = tpsp;
                tsVerwerfen.Enabled = tpsv;
            }
            finally
            {
                isLoading = false;
                // Focus returns to the translation box with the caret after the last character.
                fremdSprachPanel.tbNeueSprache.Focus();
                fremdSprachPanel.tbNeueSprache.SelectionStart = fremdSprachPanel.tbNeueSprache.Text.Length;
            }
        }

        private void btnNeuWeiter_Click(object sender, EventArgs e)
        {
            // Same as btnNeuVorher_Click, moving to the next row instead.
            try
            {
                isLoading = true;

                bool tpsp = tsSpeichern.Enabled;
                bool tpsv = tsVerwerfen.Enabled;
                sprachSuchPanel.ActiveListView.SelectNextItem();
                tsSpeichern.Enabled = tpsp;
                tsVerwerfen.Enabled = tpsv;
            }
            finally
            {
                isLoading = false;
                fremdSprachPanel.tbNeueSprache.Focus();
                fremdSprachPanel.tbNeueSprache.SelectionStart = fremdSprachPanel.tbNeueSprache.Text.Length;
            }
        }

        /// <summary>Ändert die zu bearbeitenden Sprachstrings</summary>
        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Asks to save the previous row first, then loads the selected row into the active
            // language panel and fills key, German text, flags, source files and domain.
            // lvIsLoading keeps tb_TextChanged from treating loaded text as an edit.
            try
            {
                SpeichernCheck();
                this.lvIsLoading = true;

                // Damit wir sie in editieren() verwenden können und nicht mehr immer sprachSuchpanel.ActiveListView holen müssen.
                this.sListView = sender;

                tsBearbeiten.Enabled = true;

                var lv = (ZephirVirtualListView)sender;
                List<string> aList = new List<string>();
                foreach (ListViewItem it in ((ZephirListView)lv).SelectedItems)
                {
                    if (it.SubItems.Count != 0)
                    {
                        for (int i = 1; i < it.SubItems.Count - 1; i++)
                        {
                            aList.Add(it.SubItems[i].Text);
                        }
                    }
                }

                // No selection clears the key box, the flag boxes and the panel.
                if (aList.Count == 0)
                {
                    ztbDomain.Text = "";
                    tbSchlüssel.Text = "";
                    ckbIgnore.Checked = false;
                    ckbInaktiv.Checked = false;
                    ckbSpecial.Checked = false;
                    ckbProtected.Checked = false;
                    ckbBenutzerdef.Checked = false;
                    ckbFormatProtected.Checked = false;
                    fremdSprachPanel.LeereMaskeLaden();
                }
                else
                {
                    if (fremdSprachPanel != null)
                    {
                        // The row Tag holds the StringKeyID; joined with mandsprID it gives the
                        // key under which dictÄnderungen stores this string.
                        int key = (int)((ZephirListView)lv).SelectedItems[0].Tag;

                        UInt64 keyX = Util.JoinUInt64(key, mandsprID);
                        fremdSprachPanel.KeyX = keyX;
                        SprachStringHelper2 SSH2 = fremdSprachPanel.SSH2;
                        SSH2.MandantenspracheID = mandsprID;
                        SSH2.StringKey = aList[0];
                        SSH2.StringKeyID = key;
                        
                        String t4 = "";    //Sprache Deutsch
                        String t3 = "";    //Sprache Nicht-Deutsch
                        String s = tcSprache.SelectedTab.Text;  //EigeneSprache
                        // Same label lookup as in update_Text; it decides below whether the texts
                        // are decoded.
                        string qryL = "SELECT aKey FROM stringkey INNER JOIN sprachstring ON stringkey.StringKeyID=sprachstring.StringKeyID WHERE sprachstring.aText=" + DbTools.ValueToDBValue(s);
                        string aCol = (dbConn.getScalar(qryL) ?? "").ToString();


                        //Lesen aus der Datenbank in die SSH's
                        using (var mstSprachen = dbConn.getResultReaderEx("SELECT spG.aText AS aMastertext,spF.*,sk.MaxPixelBreite,sk.Version FROM stringkey sk JOIN sprachstring spG ON sk.StringKeyID=spG.StringKeyID AND spG.MandantenSpracheID=1 JOIN sprachstring spF ON sk.StringKeyID=spF.StringKeyID AND spF.MandantenSpracheID=" + mandsprID.ToString() + " WHERE sk.StringKeyID=" + key.ToString()))
                        {
                            // The query needs both the German row (language 1) and the active
                            // language's row; if either is missing nothing is read and the helper
                            // keeps its previous values.
                            while (mstSprachen.Read())
                            {
                                SSH2.SprachStringID = mstSprachen.GetInt32("SprachStringID");
                                SSH2.MaxPixelBreite = mstSprachen.GetInt32("MaxPixelBreite");
                                SSH2.Sprachstring_GER = mstSprachen.GetString("aMastertext");
                                SSH2.Version = mstSprachen.GetInt32("Version");

                                if (aCol == "amharisch" || aCol == "arabisch" || aCol == "armenisch" || aCol == "bengali" || aCol == "baskisch" || aCol == "birmanisch" ||
                                    aCol == "bulgarisch" || aCol == "chinesisch" || aCol == "georgisch" || aCol == "griechisch" || aCol == "gujarati" || aCol == "hebräisch" ||
                                    aCol == "hindi" || aCol == "japanisch" || aCol == "jiddisch" || aCol == "kannada" || aCol == "kasachisch" || aCol == "khmer" ||
                                    aCol == "kirgisisch" || aCol == "koreanisch" || aCol == "lao" || aCol == "lao" || aCol == "laotisch" || aCol == "malayalam" ||
                                    aCol == "marathi" || aCol == "mazedonisch" || aCol == "mongolisch" || aCol == "nepali" || aCol == "paschto" || aCol == "persisch" ||
                                    aCol == "punjabi" || aCol == "russisch" || aCol == "serbisch" || aCol == "sindhi" || aCol == "singhalesisch" || aCol == "tadschikisch" ||
                                    aCol == "tamil" || aCol == "telugu" || aCol == "thai" || aCol == "ukrainisch" || aCol == "urdu" || aCol == "weißrussisch")
                                {
                                    //Auslesen aus der Datenbank und dekodieren!
                                    //cp1252 to UTF8
                                    t4 = mstSprachen.GetNullsafeString("aText");
                                    // Reverses update_Text: the cp1252 characters are turned back
                                    // into bytes and read as UTF-8, so "Ð–" gives "Ж" again. Texts
                                    // of other languages are trimmed instead.
                                    if (t4 != "")
                                    {
                                        byte[] tmp = System.Text.Encoding.GetEncoding(1252).GetBytes(t4);
                                        t4 = System.Text.Encoding.UTF8.GetString(tmp);
                                    }
                                    SSH2.Sprachstring_CUR = t4;
                                    SSH2.Sprachstring_ORG = t4;

                                    t3 = mstSprachen.GetNullsafeString("aComment");
                                    if (t3 != "")
                                    {
                                        byte[] tmp = System.Text.Encoding.GetEncoding(1252).GetBytes(t3);
                                        t3 = System.Text.Encoding.UTF8.GetString(tmp);
                                    }
                                    SSH2.Comment_CUR = t3;
                                    SSH2.Comment_ORG = t3;
                                }
                                else
                                {
                                    t4 = mstSprachen.GetNullsafeString("aText").Trim();
                                    SSH2.Sprachstring_CUR = t4;
                                    SSH2.Sprachstring_ORG = t4;

                                    t3 = mstSprachen.GetNullsafeString("aComment").Trim();
                                    SSH2.Comment_CUR = t3;
                                    SSH2.Comment_ORG = t3;
                                }
                            }
                        }

                        // isLoading stays set while the panel fills its boxes, so
                        // tbNeueSprache_TextChanged does not record the load as a change.
                        isLoading = true;
                        fremdSprachPanel.SetzeFremdsprachTexte2();
                        isLoading = false;
                    }
                    tbSchlüssel.Text = aList[0];
                    tbDeutsch.Text = aList[1];

                    if (((ZephirListView)lv).SelectedItems.Count > 0)
                    {
                        int key = (int)((ZephirListView)lv).SelectedItems[0].Tag;
                        int version = fremdSprachPanel == null ? 0 : fremdSprachPanel.SSH2.Version;

                        sprachSuchPanel.lvDateien.Items.Clear();
                        // Source files of the key: the stored path gets "c:\" so Path can split
                        // it, and Substring(3) removes it again. "datenbank\land•aLandname" gives
                        // folder "datenbank" and file "land•aLandname"; a path without folder
                        // gives an empty folder.
                        using (var rdr = dbConn.getResultReaderEx("SELECT sksf.Filepath FROM sprachstringfile ssf JOIN stringkeysourcefiles sksf ON ssf.FileID=sksf.FileID WHERE ssf.StringKeyID=" + key.ToString() + " ORDER BY 1"))
                        {
                            while (rdr.Read())
                            {
                                string f = @"c:\" + rdr.GetString(0);
                                ListViewItem lvi = new ListViewItem(new string[] { Path.GetDirectoryName(f).Substring(3), Path.GetFileName(f) });
                                sprachSuchPanel.lvDateien.Items.Add(lvi);
                            }
                        }

                        // Each box mirrors one flag bit of the key's Version; the value 65535 also
                        // counts as inactive.
                        ckbIgnore.Checked = (version & (int)SprachstringFlags.DontTranslate) != 0;               // Ignorieren
                        ckbSpecial.Checked = (version & (int)SprachstringFlags.SpecialControl) != 0;               // Special
                        ckbProtected.Checked = (version & (int)SprachstringFlags.Protected) != 0;               // geschützt
                        ckbFormatProtected.Checked = (version & (int)SprachstringFlags.SprachCloneOnly) != 0;               // Format geschützt
                        ckbInaktiv.Checked = (version & (int)SprachstringFlags.Inactive) != 0 || version == 65535;               // inaktiv
                        ckbBenutzerdef.Checked = (version & (int)SprachstringFlags.RuntimeModifiable) != 0;   // benutzerdefiniert

                        //Umsetzen der Deutsch-Sprache im Programm
                        if (fremdSprachPanel.SpracheHelper.MandSprachID == 1)
                            fremdSprachPanel.Custom_German((fremdSprachPanel.SSH2.Version & 1) != 0);

                        //Häufige Strings mit Prefix Domain
                        if (aList[0].Length > 2 && aList[0][1] == Sprachtools.pilcrow)
                        {
                            string dom;
                            // Keys longer than two characters whose second character is the
                            // pilcrow carry a domain prefix in the first character; an unknown
                            // prefix shows an empty box.
                            ztbDomain.Text = domains.TryGetValue(aList[0][0], out dom) ? dom : "";
                        }
                        else
                            ztbDomain.Text = "";
                    }
                }
                //Speichern und Verwerfen Button in den Ansichten Prüfen, ob dort geändert werden soll oder nicht
                if ((!tbDeutsch.Enabled) || tbDeutsch.ReadOnly == true)
                {
                    // A locked or read-only German editor means no saving or translating from this
                    // view.
                    tsSpeichern.Enabled = false;
                    tsVerwerfen.Enabled = false;
                    tsTranslate.Enabled = false;
                }
            }
            finally
            {
                this.lvIsLoading = false;
            }
        }

        private void miUmbennen_Click(object sender, EventArgs e)
        {
            // Renames the selected language other than German: the German page is refused, the new
            // label goes into the helper and mandantensprache, and the tab's Name and Text take
            // the new label. The helper is matched in zusatzsprachen by ID.
            string EigeneSprache = tcSprache.SelectedTab.Name;

            if (EigeneSprache == "tpSprache")
            {
                MessageBox.Show(this, Sprachtools.Translate("Die Bezeichnung der Standardsprache kann nicht geändert werden."),
                    Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (EigeneSprache != "tpNeu")
            {
                String NeueSprache = "";
                String InternatSprache = "";
                SpracheHelper SM = ((tcSprache.SelectedTab.Tag as Sprachpanel).SpracheHelper);
                if (SM != null)
                    InternatSprache = SM.ISO639_2B;

                using (SpracheUmbennen SU = new SpracheUmbennen(tcSprache.SelectedTab.Text, SM.BasisSprache, SM.CultureName, InternatSprache))
                {
                    if (SU.ShowDialog(this) == DialogResult.OK)
                    {
                        NeueSprache = SU.EigeneSprache;
                        if (SM != null)
                        {
                            for (int i = 0; i < zusatzsprachen.Count; i++)
                            {
                                if (zusatzsprachen[i].MandSprachID == SM.MandSprachID)
                                {
                                    SM = zusatzsprachen[i];
                                    SM.zjSprachbezeichnung.SetString(NeueSprache);
                                    zusatzsprachen[i] = SM;
                                    dbConn.UpdateValues("mandantensprache", "MandantenspracheID=" + SM.MandSprachID.ToString(),
                                        new Parameter("aBezeichnung", SM.zjSprachbezeichnung.JSON));
                                    break;
                                }
                            }
                        }

                        // Direct child controls whose name ends with the old tab Name get the new
                        // label as suffix, e.g. "tbDeutsch" plus old becomes "tbDeutsch" plus new.
                        foreach (Control ctrl in tcSprache.SelectedTab.Controls)
                        {
                            string Controltype = ctrl.GetType().ToString();
                            if (Controltype.Equals("System.Windows.Forms.RichTextBox"))
                            {
                                string tbDeutsch = "tbDeutsch";
                                string tbSchlüssel = "tbSchlüssel";
                                string tbNeuLeer = "tbNeuLeer";
                                if (((ctrl.Name) == (tbDeutsch + EigeneSprache)))
                                {
                                    ctrl.Name = (tbDeutsch + NeueSprache);
                                }
                                else if (((ctrl.Name) == (tbSchlüssel + EigeneSprache)))
                                {
                                    ctrl.Name = (tbSchlüssel + NeueSprache);
                                }
                                else if (((ctrl.Name) == (tbNeuLeer + EigeneSprache)))
                                {
                                    ctrl.Name = (tbNeuLeer + NeueSprache);
                                }

                                string tbNeueSprache = "tbNeueSprache";
                                if (((ctrl.Name) == (tbNeueSprache + EigeneSprache)))
                                {
                                    ctrl.Name = (tbNeueSprache + NeueSprache);
                                }
                            }
                            if (Controltype.Equals("System.Windows.Forms.Button"))
                            {
                                string btnWeiter = "btnWeiter";
                                string btnVorher = "btnVorher";
                                if (((ctrl.Name) == (btnWeiter + EigeneSprache)))
                                {
                                    ctrl.Name = (btnWeiter + NeueSprache);
                                }
                                else if (((ctrl.Name) == (btnVorher + EigeneSprache)))
                                {
                                    ctrl.Name = (btnVorher + NeueSprache);
                                }
                            }
                        }
                        tcSprache.SelectedTab.Name = NeueSprache;
                        tcSprache.SelectedTab.Text = NeueSprache;
                    }
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Reads the main window's non-public dictMainMenu field from its base type by
            // reflection and translates the main menu again; any failure is ignored and closing
            // continues.
            try
            {
                var mm = (Dictionary<int, string>)MainWindow.GetType().BaseType.GetField("dictMainMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(MainWindow);
                Sprachtools.MenuÜbersetzen(MainWindow.Menu, mm, true);    // Hauptmenü
            }
            catch { }

            base.OnClosed(e);
        }

        /// <summary>Schließen-Event des Formulares (wird bereits zweimal aufgerufen)</summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is cancelled while an import runs; with pending edits the user is asked
            // whether to save, with isLoading cleared so SpeichernCheck does not skip the
            // question.
            if(importLäuft) e.Cancel=true;
            ProgressDialogAsync.DisposeProgressbar();
            if (tsSpeichern.Enabled)
            {
                isLoading = false;
                SpeichernCheck();
            }
            base.OnClosing(e);
        }

        ///<summary>
        ///Ereignismethode, die fehlende Toolstripbuttons verarbeitet.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsImport)
            {
            }
            else if (e.ClickedItem == tsExport)
            {
                // Export asks for the languages in a dialog and reports success once Exportieren
                // returns; an exception from it leaves this handler without a message.
                using (SpracheExportieren es = new SpracheExportieren())
                {
                    if (es.ShowDialog(this) == DialogResult.OK)
                    {
                        this.Exportieren(es.Exportieren);

                        MessageBox.Show(this, Sprachtools.Translate("Sprache(n) erfolgreich exportiert."),
                            Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else if (e.ClickedItem == tsImportSprachen)
            {
                try
                {
                    // Die Datensätze, die inaktiv sind, löschen, bevor der Sprachimport startet
                    if ((MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die inaktiven Datensätze vor dem Import entfernen?"), Sprachtools.S_Speichern, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                    {
                        // Optional clean-up before the import: deletes keys with a German row
                        // whose Version has the Inactive bit or equals 65535, finding German by
                        // the same label match as the constructor; a failure is only reported.
                        int MandSpracheID = Convert.ToInt32(dbConn.getScalar(@"SELECT MandantenspracheID FROM mandantensprache WHERE aBezeichnung LIKE '%""ger"":""Deutsch - Standard""%'"));
                        string qry =
                                 @"DELETE k " +
                                 @" FROM stringkey k LEFT JOIN sprachstring s ON k.StringKeyID=s.StringKeyID " +
                                 @" LEFT JOIN sprachstring v ON k.StringKeyID=v.StringKeyID " +
                                 @" WHERE s.MandantenSpracheID=" + MandSpracheID.ToString() +
                                 @" AND v.MandantenSpracheID=" + MandSpracheID.ToString() +
                                 @" AND ((k.Version & " + ((int)SprachstringFlags.Inactive).ToString() + ")<>0 " +
                                 @" OR k.Version=65535)";
                        dbConn.nonquery(qry);
                    }
                }
                catch (Exception exStKey)
                {
                    ZephirEvents.Notification(exStKey.Message);
                }

                using (var ofd = new OpenFileDialog())
                {
                    ofd.InitialDirectory = "..\\..\\.";
                    ofd.Filter = Sprachtools.Translate("Archiv-Datei(en) (*.xml.bz2)|*.xml.bz2|XML-Datei(en) (*.xml)|*.xml");
                    ofd.Multiselect = true;

                    if (ofd.ShowDialog(this) == DialogResult.OK)
                    {

                        var files = ofd.FileNames;

                        List<String> sprachen = null;
                        try
                        {
                            // importLäuft blocks closing and the toolbar is disabled while
                            // Importieren runs; both are restored in finally, and an error is
                            // reported and ends the handler without a success message.
                            importLäuft = true;
                            toolStripBase.Enabled = false;
                            sprachen = Importieren(files);
                        } catch (Exception ex)
                        {
                            ZephirEvents.Notification(ex.Message);
                            toolStripBase.Enabled = true;
                            importLäuft = false;
                            return;
                        }
                        finally
                        {
                            toolStripBase.Enabled = true;
                            importLäuft = false;
                        }

                        // One file gives a singular message with the first name in quotes; several
                        // files join the names and strip the surrounding parentheses from
                        // Tuple2String's result.
                        string msg = (files.Length == 1
                            ? Sprachtools.Translate("Die Sprache {0} wurde erfolgreich importiert.", (sprachen.Count > 0 ? "'" + sprachen[0] + "'" : ""))
                            : Sprachtools.Translate("Die Sprachen {0} wurden erfolgreich importiert.", sprachen.Count > 0 ? DbTools.Tuple2String(sprachen).TrimStart('(').TrimEnd(')') : "")
                        );
                        MessageBox.Show(this, msg,
                            Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else if (e.ClickedItem == tsTranslate)
            {
                ((Sprachpanel)tcSprache.SelectedTab.Tag).sprachpanelWebTranslate(fremdSprachPanel.tbNeuDeutsch.Text, "deutsch", fremdSprachPanel.Name);
            }
            //drucken ist hier defekt
            else if (e.ClickedItem == tsDrucken)
            {
            }
            else
                base.OnToolstripItemClick(e);
        }

        /// <summary>
        /// Behandelt Shortcuts, nur wenn formular aktiv, alle Controls
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // F2 saves and F4 starts editing when their buttons are enabled; F5 and Ctrl+F5 are
            // passed to the active panel. Handled keys return true so the focused control does not
            // receive them.
            if (keyData == System.Windows.Forms.Keys.F2)
            {
                if (tsSpeichern.Enabled)
                {
                    this.Speichern();
                    return true;
                }
            }
            else if (keyData == System.Windows.Forms.Keys.F4)
            {
                if (tsBearbeiten.Enabled)
                {
                    this.Bearbeiten();
                    return true;
                }
            }
            else if (keyData == System.Windows.Forms.Keys.F5)
            {
                if (fremdSprachPanel != null)
                {
                    if (fremdSprachPanel.PreProcessMessage(ref msg))
                        return true;
                }
            }
            else if (keyData == (System.Windows.Forms.Keys.F5 | System.Windows.Forms.Keys.Control))
            {
                if (fremdSprachPanel != null)
                {
                    if (fremdSprachPanel.PreProcessMessage(ref msg))
                        return true;
                }
            }

            //WebTranslate
            else if (keyData == System.Windows.Forms.Keys.F6)
            {
                // F6 and F7 call the selected page's panel but return false, so the key is still
                // processed further.
                if (tcSprache.SelectedTab != null)
                {
                    ((Sprachpanel)tcSprache.SelectedTab.Tag).sprachpanelWebTranslate(fremdSprachPanel.tbNeuDeutsch.Text, "deutsch", fremdSprachPanel.Name);
                }
            }

            //Übersetzungsumwegerechner
            else if (keyData == System.Windows.Forms.Keys.F7)
            {
                if (tcSprache.SelectedTab != null)
                {
                    ((Sprachpanel)tcSprache.SelectedTab.Tag).panelUmweguebersetzer();
                }
            }

            // Focus zwischen Listview und Searchbox toggeln
            else if (keyData == System.Windows.Forms.Keys.F8)
            {
                // F8 toggles focus between the result list and the search box.
                if (sprachSuchPanel.lvSprachen.Focused)
                    sprachSuchPanel.ztbSuchen.Focus();
                else
                    sprachSuchPanel.lvSprachen.Focus();
            }

            // sonst fokus direkt auf TextBox setzen
            else if (keyData == System.Windows.Forms.Keys.Return)
            {
                // Return puts the caret at the start of the translation box and swallows the key.
                if (tcSprache.SelectedTab != null)
                {
                    // Fokus in das Textfeld der Fremdsprache setzen, ohne Auswahl
                    fremdSprachPanel.tbNeueSprache.Focus();
                    fremdSprachPanel.tbNeueSprache.SelectionLength = 0;

                    //wenn Text vorhanden - Cursor am anfang des Textes absetzen
                    fremdSprachPanel.tbNeueSprache.SelectionStart = 0;

                    return true;
                }
            }

            // prev / next search result
            else if ((keyData == System.Windows.Forms.Keys.W) || (keyData == System.Windows.Forms.Keys.U))
            {
                // W/U and V/H move to the next and previous row only while the result list has
                // focus, so typing in text boxes is not affected.
                if (sprachSuchPanel.ActiveListView.Focused)
                {
                    sprachSuchPanel.ActiveListView.SelectNextItem();
                    return true;
                }
            }
            else if ((keyData == System.Windows.Forms.Keys.V) || (keyData == System.Windows.Forms.Keys.H))
            {
                if (sprachSuchPanel.ActiveListView.Focused)
                {
                    sprachSuchPanel.ActiveListView.SelectPrevItem();
                    return true;
                }
            }
            // Keys not handled above return false without calling the base implementation.
            return false;
        }

        private void SprachModul_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so F2 also reaches this handler and saves when the button is
            // enabled.
            if (e.KeyData == Keys.F2)
                if (tsSpeichern.Enabled)
                    this.Speichern();
        }

        /// <summary>Speichermodus bei der TextBox aktivieren</summary>
        private void tb_TextChanged(object sender, EventArgs e)
        {
            // Ignored during loads; otherwise enables saving and records the box's text under its
            // control Name as a name/text pair, replacing the value after an existing name.
            if (isLoading || lvIsLoading)
                return;

            tsSpeichern.Enabled = true;
            tsVerwerfen.Enabled = true;

            //Textänderung im globalen arbeitsspeicher zwischenspeichern
            var rch1 = (RichTextBox)sender;

            // bText is the same list object as aText1, so the edits land in aText1.
            System.Collections.Generic.List<string> bText = aText1;
            if (bText.Contains(rch1.Name))
            {
                int Stelle = bText.IndexOf(rch1.Name, 0, bText.Count);
                bText.RemoveAt(Stelle+1);
                bText.Insert(Stelle+1, rch1.Text);
            }
            else
            {
                bText.Add(rch1.Name);
                bText.Add(rch1.Text);
            }
            bText1.Clear();
            bText1 = bText;
        }

        private void tbComment_TextChanged(object sender, EventArgs e)
        {
            // On the first comment edit of a string a copy of the panel's helper is stored in
            // dictÄnderungen under KeyX; later edits only update its comment.
            if (isLoading || fremdSprachPanel.isLoading) return;

            tsSpeichern.Enabled = true;
            tsVerwerfen.Enabled = true;

            if (fremdSprachPanel != null)
            {
                SprachStringHelper2 SS;
                if (!this.dictÄnderungen.TryGetValue(fremdSprachPanel.KeyX, out SS))
                {
                    SprachStringHelper2 src;
                    src = fremdSprachPanel.SSH2;

                    SS = new SprachStringHelper2();
                    SS.MandantenspracheID = src.MandantenspracheID;
                    SS.MaxPixelBreite = src.MaxPixelBreite;
                    SS.SprachStringID = src.SprachStringID;
                    SS.Sprachstring_ORG = src.Sprachstring_ORG;
                    SS.Sprachstring_CUR = src.Sprachstring_CUR;
                    SS.Comment_ORG = src.Comment_ORG;
                    SS.Comment_CUR = src.Comment_CUR;
                    SS.StringKeyID = src.StringKeyID;
                    SS.StringKey = src.StringKey;
                    SS.Version = src.Version;
                    dictÄnderungen.Add(this.fremdSprachPanel.KeyX, SS);
                }
                SS.Comment_CUR = fremdSprachPanel.tbComment.Text;
            }
        }

        /// <summary>Speichermodus bei der TextBox aktivieren(Pixelanzeige)</summary>
        private void tbNeueSprache_TextChanged(object sender, EventArgs e)
        {
            // Like tbComment_TextChanged, but the copy also takes the German text, receives both
            // text and comment, and becomes the panel's SSH2, so panel and buffer share one object
            // until the next row is loaded.
            if (isLoading || fremdSprachPanel.isLoading)
                return;

            tsSpeichern.Enabled = true;
            tsVerwerfen.Enabled = true;

            SprachStringHelper2 SS;
            if (!this.dictÄnderungen.TryGetValue(fremdSprachPanel.KeyX, out SS))
            {
                var src = fremdSprachPanel.SSH2;

                SS = new SprachStringHelper2();
                SS.MandantenspracheID = src.MandantenspracheID;
                SS.MaxPixelBreite = src.MaxPixelBreite;
                SS.SprachStringID = src.SprachStringID;
                SS.Sprachstring_GER = src.Sprachstring_GER;
                SS.Sprachstring_ORG = src.Sprachstring_ORG;
                SS.Sprachstring_CUR = src.Sprachstring_CUR;
                SS.Comment_ORG = src.Comment_ORG;
                SS.Comment_CUR = src.Comment_CUR;
                SS.StringKeyID = src.StringKeyID;
                SS.StringKey = src.StringKey;
                SS.Version = src.Version;
                dictÄnderungen.Add(fremdSprachPanel.KeyX, SS);
            }
            SS.Sprachstring_CUR = fremdSprachPanel.tbNeueSprache.Text;
            SS.Comment_CUR = fremdSprachPanel.tbComment.Text;
            fremdSprachPanel.SSH2 = SS;

            // Recomputes the pixel display for the new text.
            fremdSprachPanel.UpdatePixels();                         //Update Pixelanzeigen im Panel
        }

        /// Doppelklick auf Tabpanel gilt als Umbenennungswunsch
        private void tcSprache_DoubleClick(object sender, EventArgs e)
        {
            // Same rename as miUmbennen_Click, except that helpers are found by comparing their
            // label with the tab Name, and every match is updated rather than only the first.
            string EigeneSprache = tcSprache.SelectedTab.Name;

            if (EigeneSprache == "tpSprache")
            {
                MessageBox.Show(this, Sprachtools.Translate("Die Bezeichnung der Standardsprache kann nicht geändert werden."),
                    Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (EigeneSprache != "tpNeu")
            {
                String NeueSprache = "";
                String InternatSprache = "";
                SpracheHelper SM = ((tcSprache.SelectedTab.Tag as Sprachpanel).SpracheHelper);
                if (SM != null)
                    InternatSprache = SM.ISO639_2B;

                using (SpracheUmbennen SU = new SpracheUmbennen(tcSprache.SelectedTab.Text, SM.BasisSprache, SM.CultureName, InternatSprache))
                {
                    if (SU.ShowDialog(this) == DialogResult.OK)
                    {
                        NeueSprache = SU.EigeneSprache;
                        for (int i = 0; i < zusatzsprachen.Count; i++)
                        {
                            if (zusatzsprachen[i].zjSprachbezeichnung.GetString() == EigeneSprache)
                            {
                                SM = zusatzsprachen[i];
                                SM.zjSprachbezeichnung.SetString(NeueSprache);
                                zusatzsprachen[i] = SM;
                                dbConn.UpdateValues("mandantensprache", "MandantenspracheID=" + SM.MandSprachID.ToString(),
                                    new Parameter("aBezeichnung", SM.zjSprachbezeichnung.JSON));
                            }
                        }

                        foreach (Control ctrl in tcSprache.SelectedTab.Controls)
                        {
                            string Controltype = ctrl.GetType().ToString();
                            if (Controltype.Equals("System.Windows.Forms.RichTextBox"))
                            {
                                string tbDeutsch = "tbDeutsch";
                                string tbSchlüssel = "tbSchlüssel";
                                string tbNeuLeer = "tbNeuLeer";
                                if (((ctrl.Name) == (tbDeutsch + EigeneSprache)))
                                {
                                    ctrl.Name = (tbDeutsch + NeueSprache);
                                }
                                else if (((ctrl.Name) == (tbSchlüssel + EigeneSprache)))
                                {
                                    ctrl.Name = (tbSchlüssel + NeueSprache);
                                }
                                else if (((ctrl.Name) == (tbNeuLeer + EigeneSprache)))
                                {
                                    ctrl.Name = (tbNeuLeer + NeueSprache);
                                }

                                string tbNeueSprache = "tbNeueSprache";
                                if (((ctrl.Name) == (tbNeueSprache + EigeneSprache)))
                                {
                                    ctrl.Name = (tbNeueSprache + NeueSprache);
                                }
                            }
                            else if (Controltype.Equals("System.Windows.Forms.Button"))
                            {
                                string btnWeiter = "btnWeiter";
                                string btnVorher = "btnVorher";
                                if (((ctrl.Name) == (btnWeiter + EigeneSprache)))
                                {
                                    ctrl.Name = (btnWeiter + NeueSprache);
                                }
                                else if (((ctrl.Name) == (btnVorher + EigeneSprache)))
                                {
                                    ctrl.Name = (btnVorher + NeueSprache);
                                }
                            }
                        }

                        tcSprache.SelectedTab.Name = NeueSprache;
                        tcSprache.SelectedTab.Text = NeueSprache;
                    }
                }
            }
        }

        /// <summary>
        /// ID of the active tab's language; ListView_SelectedIndexChanged uses it for its query and
        /// for the change key.
        /// </summary>
        private int mandsprID;
        /// <summary>
        /// ID of the German client language, found or created in the constructor.
        /// </summary>
        private int DeutschID;
        /// <summary>
        /// List view that raised the last selection change; Bearbeiten falls back to the first list
        /// view when unset.
        /// </summary>
        public object sListView;
        /// <summary>
        /// Label of the active language, set on each tab change.
        /// </summary>
        private String aktiveSprache;

        /// <summary>Fremdsprache u.deutsch auswählen</summary>
        private void tcSprache_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Asks to save before switching, remembers the selected key, points fremdSprachPanel
            // and the search at the new tab's language, and reselects the same key afterwards.
            SpeichernCheck();

            int laststringkeyID = 0;
            int sprID = 0;

            var tabpage = tcSprache.SelectedTab;
            var tabname = tabpage.Name;

            var lv = sprachSuchPanel.ActiveListView as ZephirVirtualListView;
            if (lv == null)
                return;

            // letzte aktive Auswahl merken
            if (lv.SelectedItems != null && lv.SelectedItems.Count > 0)
                laststringkeyID = (int)lv.SelectedItems[0].Tag;

            // The German page takes its language from its panel and shows custom German mode when
            // the current helper carries the RuntimeModifiable flag.
            if (tabname == "tpSprache")
            {
                fremdSprachPanel = tabpage.Tag as Sprachpanel;
                fremdSprachPanel.panel1_Resize(this, null);
                sprID = fremdSprachPanel.SpracheHelper.MandSprachID;
                sprachSuchPanel.AusgeSprache = Sprachtools.Translate("Deutsch");
                sprachSuchPanel.MandantenspracheID = sprID;
                sprachSuchPanel.SucheBeginnen();
                aktiveSprache = "Ausgewählte Sprache";

                fremdSprachPanel.Custom_German((fremdSprachPanel.SSH2.Version & (int)SprachstringFlags.RuntimeModifiable) != 0);
            }
            else if (tabname == "tpNeu")
            {
                // The "Neu" page is not a language: selection jumps back to the German page and
                // the dialog creates an empty language, false meaning no copy.
                bool Import = false;
                tcSprache.SelectedTab = tpSprache;
               
                using (NeueSprache NS = new NeueSprache())
                {
                    if (NS.ShowDialog(this) == DialogResult.OK)
                    {
                        SpracheNeu(NS.GewählteSprache, Import, NS.EigeneSprache);
                    }
                }

                tsKopieren.Enabled = true;
            }
            else
            {
                fremdSprachPanel = tabpage.Tag as Sprachpanel;
                fremdSprachPanel.panel1_Resize(this, null);
                tsKopieren.Enabled = true;
                var pageSprache = tabpage.Tag as Sprachpanel;
                // Pages without a panel are matched in zusatzsprachen by label against the tab
                // Name.
                if (pageSprache == null)
                {
                    for (int x = 0; x < zusatzsprachen.Count; x++)
                    {
                        if (zusatzsprachen[x].zjSprachbezeichnung.GetString() == tabname)
                        {
                            sprID = zusatzsprachen[x].MandSprachID;
                            sprachSuchPanel.AusgeSprache = tabname;
                            sprachSuchPanel.MandantenspracheID = sprID;
                            sprachSuchPanel.SucheBeginnen();
                            aktiveSprache = tabname;
                            break;
                        }
                    }
                }
                else
                {
                    var SH = pageSprache.SpracheHelper;
                    sprID = SH.MandSprachID;
                    sprachSuchPanel.AusgeSprache = SH.zjSprachbezeichnung.GetString();
                    sprachSuchPanel.MandantenspracheID = sprID;
                    sprachSuchPanel.SucheBeginnen();
                    aktiveSprache = sprachSuchPanel.AusgeSprache;
                }
                sprachSuchPanel.ActiveListView.Refresh();
            }

            // sprID stays 0 on paths that pick no language.
            mandsprID = sprID;

            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;

            if (tcSprache.TabPages.Count > 2)
            {
                tsLöschen.Enabled = true;
            }

            // Entsprechenden Lisviewitem selektieren, damit fremdSprachPanel eine Datenbasis hat.
            if (laststringkeyID != 0)
            {
                // Reselecting the remembered key gives the new panel its data; errors from the
                // selection are ignored.
                var lvi = lv.FindByTag(laststringkeyID);
                if (lvi != null)
                {
                    try
                    {
                        lv.Select();
                        lv.SelectItem(lvi.Index, true);
                        lv.EnsureVisible(lvi.Index);
                    }
                    catch { } // Wenn eine Fehler, dann ignorieren ...
                }
            }
        }

        private void zbtnVorher_Click(object sender, EventArgs e)
        {
            VorherDS();
        }

        private void zbtnWeiter_Click(object sender, EventArgs e)
        {
            WeiterDS();
        }

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( SprachModul ) );
            this.contextMenu1 = new ContextMenu();
            this.miUmbennen = new MenuItem();
            this.tsImport = new ToolStripButton();
            this.tsExport = new ToolStripButton();
            this.tsTranslate = new ToolStripButton();
            this.tsImportSprachen = new ToolStripButton();
            this.tcSprache = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpNeu = new WindowsControlLibrary.BaseControls.ZephirTabPage();
            this.tpSprache = new WindowsControlLibrary.BaseControls.ZephirTabPage();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbLeer = new TextBox();
            this.tbDeutsch = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbLeer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbDeutsch = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zbtnWeiter = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zbtnVorher = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.panel2 = new Panel();
            this.ztbDomain = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new Label();
            this.ckbBenutzerdef = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ckbSpecial = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ckbInaktiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ckbFormatProtected = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ckbProtected = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ckbIgnore = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbSchlüssel = new TextBox();
            this.lbSchlüssel = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.sprachSuchPanel = new SprachSuchPanel();
            this.panelDetails.SuspendLayout();
            this.tcSprache.SuspendLayout();
            this.tpSprache.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // panelDetails
            //
            this.panelDetails.Controls.Add( this.tcSprache );
            this.panelDetails.Controls.Add( this.panel2 );
            this.panelDetails.Location = new System.Drawing.Point( 566, 45 );
            this.panelDetails.MinimumSize = new System.Drawing.Size( 400, 400 );
            this.panelDetails.Padding = new Padding( 4, 0, 0, 0 );
            this.panelDetails.Size = new System.Drawing.Size( 418, 626 );
            this.panelDetails.TabIndex = 49;
            //
            // splitterDetails
            //
            this.splitterDetails.Location = new System.Drawing.Point( 551, 45 );
            this.splitterDetails.MinExtra = 550;
            this.splitterDetails.Size = new System.Drawing.Size( 15, 626 );
            //
            // buAbbrechen
            //
            this.buAbbrechen.Anchor = AnchorStyles.None;
            this.buAbbrechen.Location = new System.Drawing.Point( 200, 585 );
            this.buAbbrechen.Size = new System.Drawing.Size( 86, 25 );
            this.buAbbrechen.Visible = false;
            //
            // imageList
            //
            this.imageList.ImageStream = ( (ImageListStreamer)( resources.GetObject( "imageList.ImageStream" ) ) );
            this.imageList.Images.SetKeyName( 0, "" );
            this.imageList.Images.SetKeyName( 1, "" );
            this.imageList.Images.SetKeyName( 2, "" );
            this.imageList.Images.SetKeyName( 3, "" );
            this.imageList.Images.SetKeyName( 4, "" );
            this.imageList.Images.SetKeyName( 5, "" );
            this.imageList.Images.SetKeyName( 6, "" );
            this.imageList.Images.SetKeyName( 7, "" );
            this.imageList.Images.SetKeyName( 8, "" );
            this.imageList.Images.SetKeyName( 9, "" );
            this.imageList.Images.SetKeyName( 10, "" );
            this.imageList.Images.SetKeyName( 11, "" );
            this.imageList.Images.SetKeyName( 12, "" );
            this.imageList.Images.SetKeyName( 13, "" );
            this.imageList.Images.SetKeyName( 14, "" );
            this.imageList.Images.SetKeyName( 15, "" );
            this.imageList.Images.SetKeyName( 16, "" );
            this.imageList.Images.SetKeyName( 17, "" );
            this.imageList.Images.SetKeyName( 18, "" );
            this.imageList.Images.SetKeyName( 19, "" );
            this.imageList.Images.SetKeyName( 20, "" );
            //
            // buErweitern
            //
            this.buErweitern.Anchor = AnchorStyles.None;
            this.buErweitern.Location = new System.Drawing.Point( 292, 585 );
            this.buErweitern.Size = new System.Drawing.Size( 38, 25 );
            this.buErweitern.Visible = false;
            //
            // buOK
            //
            this.buOK.Anchor = AnchorStyles.None;
            this.buOK.Location = new System.Drawing.Point( 104, 585 );
            this.buOK.Size = new System.Drawing.Size( 86, 25 );
            this.buOK.Visible = false;
            //
            // contextMenu1
            //
            this.contextMenu1.MenuItems.AddRange( new MenuItem[] {
            this.miUmbennen} );
            //
            // miUmbennen
            //
            this.miUmbennen.Index = 0;
            this.miUmbennen.Text = "Umbenennen";
            this.miUmbennen.Click += new EventHandler( this.miUmbennen_Click );
            //
            // tsImport
            //
            this.tsImport.AutoSize = false;
            this.tsImport.Image = ( (System.Drawing.Image)( resources.GetObject( "tsImport.Image" ) ) );
            this.tsImport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsImport.ImageScaling = ToolStripItemImageScaling.None;
            this.tsImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsImport.Name = "tsImport";
            this.tsImport.Size = new System.Drawing.Size( 70, 36 );
            this.tsImport.Text = "Key Import";
            this.tsImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsImport.TextImageRelation = TextImageRelation.Overlay;
            this.tsImport.ToolTipText = "Aus Dateien den Schlüssel Importieren (immer gesamten Zephirordner auswählen)";
            //
            // tsExport
            //
            this.tsExport.AutoSize = false;
            this.tsExport.Image = ( (System.Drawing.Image)( resources.GetObject( "tsExport.Image" ) ) );
            this.tsExport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsExport.ImageScaling = ToolStripItemImageScaling.None;
            this.tsExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsExport.Name = "tsExport";
            this.tsExport.Size = new System.Drawing.Size( 70, 36 );
            this.tsExport.Text = "Export";
            this.tsExport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsExport.TextImageRelation = TextImageRelation.Overlay;
            this.tsExport.ToolTipText = "Eine oder mehrere Sprachen in eine Text-Datei exportieren";
            //
            // tsTranslate
            //
            this.tsTranslate.AutoSize = false;
            this.tsTranslate.Enabled = false;
            this.tsTranslate.Image = ( (System.Drawing.Image)( resources.GetObject( "tsTranslate.Image" ) ) );
            this.tsTranslate.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsTranslate.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tsTranslate.Name = "tsTranslate";
            this.tsTranslate.Size = new System.Drawing.Size( 70, 36 );
            this.tsTranslate.Text = "Übersetzen";
            this.tsTranslate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsTranslate.TextImageRelation = TextImageRelation.Overlay;
            this.tsTranslate.ToolTipText = "F6 - Übersetzungsvorschlag von Google";
            //
            // tsImportSprachen
            //
            this.tsImportSprachen.AutoSize = false;
            this.tsImportSprachen.Image = ( (System.Drawing.Image)( resources.GetObject( "tsImportSprachen.Image" ) ) );
            this.tsImportSprachen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsImportSprachen.ImageScaling = ToolStripItemImageScaling.None;
            this.tsImportSprachen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsImportSprachen.Name = "tsImportSprachen";
            this.tsImportSprachen.Size = new System.Drawing.Size( 70, 36 );
            this.tsImportSprachen.Text = "Import";
            this.tsImportSprachen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsImportSprachen.TextImageRelation = TextImageRelation.Overlay;
            this.tsImportSprachen.ToolTipText = "Eine oder mehrere Sprachen in die Datenbank Importieren";
            //
            // tcSprache
            //
            this.tcSprache.ContextMenu = this.contextMenu1;
            this.tcSprache.ControlGuid = new Guid("7110c70f-a8df-4d0c-a547-1c7740d3447a");
            this.tcSprache.Controls.Add(this.tpNeu);
            this.tcSprache.Controls.Add(this.tpSprache);
            this.tcSprache.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcSprache.Location = new System.Drawing.Point(4, 0);
            this.tcSprache.Name = "tcSprache";
            this.tcSprache.SelectedIndex = 0;
            this.tcSprache.Size = new System.Drawing.Size(414, 502);
            this.tcSprache.TabIndex = 48;
            this.tcSprache.SelectedIndexChanged += new EventHandler(this.tcSprache_SelectedIndexChanged);
            this.tcSprache.DoubleClick += new EventHandler(this.tcSprache_DoubleClick);
            //
            // tpNeu
            //
            this.tpNeu.Location = new System.Drawing.Point(4, 24);
            this.tpNeu.Name = "tpNeu";
            this.tpNeu.Size = new System.Drawing.Size(406, 474);
            this.tpNeu.TabIndex = 1;
            this.tpNeu.Text = "Neu";
            //
            // tpSprache
            //
            this.tpSprache.Controls.Add(this.label4);
            this.tpSprache.Controls.Add(this.label3);
            this.tpSprache.Controls.Add(this.tbLeer);
            this.tpSprache.Controls.Add(this.tbDeutsch);
            this.tpSprache.Controls.Add(this.label2);
            this.tpSprache.Controls.Add(this.label1);
            this.tpSprache.Controls.Add(this.lbLeer);
            this.tpSprache.Controls.Add(this.lbDeutsch);
            this.tpSprache.Controls.Add(this.zbtnWeiter);
            this.tpSprache.Controls.Add(this.zbtnVorher);
            this.tpSprache.Location = new System.Drawing.Point(4, 24);
            this.tpSprache.Name = "tpSprache";
            this.tpSprache.Size = new System.Drawing.Size(406, 248);
            this.tpSprache.TabIndex = 0;
            this.tpSprache.Text = "Deutsch";
            //
            // label4
            //
            this.label4.Location = new System.Drawing.Point(88, 280);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 16);
            this.label4.TabIndex = 16;
            this.label4.Text = "0";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(6, 280);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 16);
            this.label3.TabIndex = 15;
            this.label3.Text = "Max Pixel";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbLeer
            //
            this.tbLeer.Enabled = false;
            this.tbLeer.Location = new System.Drawing.Point(129, 249);
            this.tbLeer.Name = "tbLeer";
            this.tbLeer.Size = new System.Drawing.Size(88, 21);
            this.tbLeer.TabIndex = 11;
            this.tbLeer.Text = "kein Ergebnis";
            //
            // tbDeutsch
            //
            this.tbDeutsch.AcceptsReturn = true;
            this.tbDeutsch.AcceptsTab = true;
            this.tbDeutsch.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Left )
                        | AnchorStyles.Right ) ) );
            this.tbDeutsch.Enabled = false;
            this.tbDeutsch.Location = new System.Drawing.Point(9, 26);
            this.tbDeutsch.MaxLength = 65000;
            this.tbDeutsch.Multiline = true;
            this.tbDeutsch.Name = "tbDeutsch";
            this.tbDeutsch.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbDeutsch.Size = new System.Drawing.Size(388, 208);
            this.tbDeutsch.TabForwardHandling = false;
            this.tbDeutsch.TabIndex = 9;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(221, 280);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 13;
            this.label2.Text = "Pixel frei";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(288, 280);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 12;
            this.label1.Text = "0";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lbLeer
            //
            this.lbLeer.Location = new System.Drawing.Point(6, 251);
            this.lbLeer.Name = "lbLeer";
            this.lbLeer.Size = new System.Drawing.Size(117, 16);
            this.lbLeer.TabIndex = 10;
            this.lbLeer.Text = "Leere Datensätze";
            this.lbLeer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lbDeutsch
            //
            this.lbDeutsch.Location = new System.Drawing.Point(6, 6);
            this.lbDeutsch.Name = "lbDeutsch";
            this.lbDeutsch.Size = new System.Drawing.Size(63, 16);
            this.lbDeutsch.TabIndex = 6;
            this.lbDeutsch.Text = "Deutsch";
            this.lbDeutsch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // zbtnWeiter
            //
            this.zbtnWeiter.Anchor = ( (AnchorStyles)( ( AnchorStyles.Top | AnchorStyles.Right ) ) );
            this.zbtnWeiter.Enabled = false;
            this.zbtnWeiter.Location = new System.Drawing.Point(322, 248);
            this.zbtnWeiter.Name = "zbtnWeiter";
            this.zbtnWeiter.Size = new System.Drawing.Size(75, 23);
            this.zbtnWeiter.TabIndex = 2;
            this.zbtnWeiter.Text = "Weiter";
            this.toolTip.SetToolTip( this.zbtnWeiter, "F7 -  Weiter" );
            this.zbtnWeiter.Click += new EventHandler(this.zbtnWeiter_Click);
            //
            // zbtnVorher
            //
            this.zbtnVorher.Anchor = ( (AnchorStyles)( ( AnchorStyles.Top | AnchorStyles.Right ) ) );
            this.zbtnVorher.Enabled = false;
            this.zbtnVorher.Location = new System.Drawing.Point(241, 248);
            this.zbtnVorher.Name = "zbtnVorher";
            this.zbtnVorher.Size = new System.Drawing.Size(75, 23);
            this.zbtnVorher.TabIndex = 1;
            this.zbtnVorher.Text = "Vorher";
            this.toolTip.SetToolTip( this.zbtnVorher, "Shift+F7 - vorher" );
            this.zbtnVorher.Click += new EventHandler(this.zbtnVorher_Click);
            //
            // panel2
            //
            this.panel2.Controls.Add(this.ztbDomain);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.ckbBenutzerdef);
            this.panel2.Controls.Add(this.ckbSpecial);
            this.panel2.Controls.Add(this.ckbInaktiv);
            this.panel2.Controls.Add(this.ckbFormatProtected);
            this.panel2.Controls.Add(this.ckbProtected);
            this.panel2.Controls.Add(this.ckbIgnore);
            this.panel2.Controls.Add(this.tbSchlüssel);
            this.panel2.Controls.Add(this.lbSchlüssel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(4, 502);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(414, 124);
            this.panel2.TabIndex = 49;
            //
            // ztbDomain
            //
            this.ztbDomain.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Left )
                        | AnchorStyles.Right ) ) );
            this.ztbDomain.BackColor = System.Drawing.Color.Beige;
            this.ztbDomain.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbDomain.Location = new System.Drawing.Point(122, 92);
            this.ztbDomain.Name = "ztbDomain";
            this.ztbDomain.Protected = true;
            this.ztbDomain.ProtectedSperre = true;
            this.ztbDomain.ReadOnly = true;
            this.ztbDomain.Size = new System.Drawing.Size(280, 21);
            this.ztbDomain.TabIndex = 23;
            this.ztbDomain.TabStop = false;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 95);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 15);
            this.label5.TabIndex = 22;
            this.label5.Text = "Domäne";
            //
            // ckbBenutzerdef
            //
            this.ckbBenutzerdef.Location = new System.Drawing.Point(228, 67);
            this.ckbBenutzerdef.Name = "ckbBenutzerdef";
            this.ckbBenutzerdef.Protected = true;
            this.ckbBenutzerdef.ProtectedSperre = true;
            this.ckbBenutzerdef.Size = new System.Drawing.Size(120, 19);
            this.ckbBenutzerdef.TabIndex = 21;
            this.ckbBenutzerdef.TabStop = false;
            this.ckbBenutzerdef.Text = "Benutzerdefiniert";
            //
            // ckbSpecial
            //
            this.ckbSpecial.Location = new System.Drawing.Point(122, 42);
            this.ckbSpecial.Name = "ckbSpecial";
            this.ckbSpecial.Size = new System.Drawing.Size(100, 19);
            this.ckbSpecial.TabIndex = 20;
            this.ckbSpecial.Text = "Spezial";
            //
            // ckbInaktiv
            //
            this.ckbInaktiv.Location = new System.Drawing.Point(16, 42);
            this.ckbInaktiv.Name = "ckbInaktiv";
            this.ckbInaktiv.Protected = true;
            this.ckbInaktiv.ProtectedSperre = true;
            this.ckbInaktiv.Size = new System.Drawing.Size(100, 19);
            this.ckbInaktiv.TabIndex = 19;
            this.ckbInaktiv.TabStop = false;
            this.ckbInaktiv.Text = "Inaktiv";
            //
            // ckbFormatProtected
            //
            this.ckbFormatProtected.Location = new System.Drawing.Point(228, 42);
            this.ckbFormatProtected.Name = "ckbFormatProtected";
            this.ckbFormatProtected.Size = new System.Drawing.Size(120, 19);
            this.ckbFormatProtected.TabIndex = 18;
            this.ckbFormatProtected.Text = "Format geschützt";
            //
            // ckbProtected
            //
            this.ckbProtected.Location = new System.Drawing.Point(16, 67);
            this.ckbProtected.Name = "ckbProtected";
            this.ckbProtected.Size = new System.Drawing.Size(100, 19);
            this.ckbProtected.TabIndex = 17;
            this.ckbProtected.Text = "Geschützt";
            //
            // ckbIgnore
            //
            this.ckbIgnore.Location = new System.Drawing.Point(122, 67);
            this.ckbIgnore.Name = "ckbIgnore";
            this.ckbIgnore.Size = new System.Drawing.Size(100, 19);
            this.ckbIgnore.TabIndex = 16;
            this.ckbIgnore.Text = "Ignorieren";
            //
            // tbSchlüssel
            //
            this.tbSchlüssel.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Left )
                        | AnchorStyles.Right ) ) );
            this.tbSchlüssel.Location = new System.Drawing.Point(100, 15);
            this.tbSchlüssel.Name = "tbSchlüssel";
            this.tbSchlüssel.ReadOnly = true;
            this.tbSchlüssel.Size = new System.Drawing.Size(302, 21);
            this.tbSchlüssel.TabIndex = 15;
            //
            // lbSchlüssel
            //
            this.lbSchlüssel.Location = new System.Drawing.Point(13, 15);
            this.lbSchlüssel.Name = "lbSchlüssel";
            this.lbSchlüssel.Size = new System.Drawing.Size(75, 21);
            this.lbSchlüssel.TabIndex = 5;
            this.lbSchlüssel.Text = "Schlüssel";
            this.lbSchlüssel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // sprachSuchPanel
            //
            this.sprachSuchPanel.AutomatischeSuche = true;
            this.sprachSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprachSuchPanel.Location = new System.Drawing.Point(0, 45);
            this.sprachSuchPanel.Name = "sprachSuchPanel";
            this.sprachSuchPanel.Padding = new Padding( 0, 0, 4, 0 );
            this.sprachSuchPanel.ProtectedSperre = true;
            this.sprachSuchPanel.Size = new System.Drawing.Size(551, 626);
            this.sprachSuchPanel.SucheBeimStart = true;
            this.sprachSuchPanel.TabIndex = 47;
            //
            // SprachModul
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
            this.ClientSize = new System.Drawing.Size( 984, 671 );
            this.Controls.Add( this.sprachSuchPanel );
            this.KeyPreview = true;
            this.Name = "SprachModul";
            this.Text = "Sprachen";
            this.KeyDown += new KeyEventHandler(this.SprachModul_KeyDown);
            this.Controls.SetChildIndex( this.panelDetails, 0 );
            this.Controls.SetChildIndex( this.buErweitern, 0 );
            this.Controls.SetChildIndex( this.buOK, 0 );
            this.Controls.SetChildIndex( this.buAbbrechen, 0 );
            this.Controls.SetChildIndex( this.splitterDetails, 0 );
            this.Controls.SetChildIndex( this.sprachSuchPanel, 0 );
            this.panelDetails.ResumeLayout( false );
            this.tcSprache.ResumeLayout( false );
            this.tpSprache.ResumeLayout( false );
            this.tpSprache.PerformLayout();
            this.panel2.ResumeLayout( false );
            this.panel2.PerformLayout();
            this.ResumeLayout( false );

        }
        #endregion

        /// <summary>Import von (aus einer Sprache exportierten) Sprachdateien</summary>
        private Importieren imp = new Importieren();

        private List<String> keylöschen = new List<string>();

        /// <summary>Speichert die zur Verfügung stehendenden zusätzlichen Sprachen</summary>
        private List<SpracheHelper> zusatzsprachen = new List<SpracheHelper>();

        /// <summary>
        /// Set while Importieren runs; OnClosing cancels closing as long as it is true.
        /// </summary>
        private bool importLäuft = false;
        /// <summary>
        /// Set during ListView_SelectedIndexChanged so tb_TextChanged ignores the texts loaded
        /// there.
        /// </summary>
        private bool lvIsLoading = false;
        #region designerzeugs

        private IContainer components;
        public SprachSuchPanel sprachSuchPanel;
        public ZephirTextBox ztbDomain;
        private ZephirCheckBox ckbBenutzerdef;
        private ZephirCheckBox ckbSpecial;
        private ZephirCheckBox ckbInaktiv;
        private ZephirCheckBox ckbFormatProtected;
        private ZephirCheckBox ckbProtected;
        private ZephirCheckBox ckbIgnore;
        private Label label5;
        private TextBox tbSchlüssel;
        private ZephirLabel lbSchlüssel;
        private ContextMenu contextMenu1;
        public MenuItem miUmbennen;
        private ToolStripButton tsImport;
        private ToolStripButton tsExport;
        private ToolStripButton tsTranslate;
        private ToolStripButton tsImportSprachen;
        private Panel panel2;
        public WindowsControlLibrary.BaseControls.ZephirTabControl tcSprache;
        private WindowsControlLibrary.BaseControls.ZephirTabPage tpNeu;
        private WindowsControlLibrary.BaseControls.ZephirTabPage tpSprache;
        private ZephirLabel label4;
        private ZephirLabel label3;
        private TextBox tbLeer;
        private ZephirTextBox tbDeutsch;
        private ZephirLabel label2;
        private ZephirLabel label1;
        private ZephirLabel lbLeer;
        private ZephirLabel lbDeutsch;
        private ZephirButton zbtnWeiter;
        private ZephirButton zbtnVorher;

        #endregion
    }
}
