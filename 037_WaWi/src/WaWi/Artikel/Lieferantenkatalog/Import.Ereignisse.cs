/*
 * Handles the events of the supplier catalogue import form: list selections fill edit fields and
 * switch the add, change and delete buttons, menu items choose a norm and load article, price or
 * discount files through DN, and the toolbar and tree view drive loading, importing and checking.
 * Loading an article file checks the record definitions, lets DN parse the file, shows its header
 * data and errors, then builds the article tree grouped by TopBaum and Baum. The add buttons of
 * the definition lists share one Tag convention: 0 means add, 1 means change after a row is
 * activated, 2 means delete while a row is selected. The norm menu items and toolbar reload call
 * GeladeneDatenZurücksetzen first, and preismodus records whether the tree holds articles or price
 * positions.
 */
using ProjektModul;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls;


namespace WaWi.Artikel.Lieferantenkatalog
{
    public partial class Import : Form
    {
        #region -> Listview Event-Handeler <-

        /// <summary>
        /// Reagiert auf die Änderung der selektierten Mengeneinheit
        /// </summary>
        private void lvEinheiten_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a single selection whose unit column exists and is not "?" is passed on; its
            // subitem Tag is cast to WaWiEinheit, so rows marked "?" or with only one column leave
            // ucEinheit unchanged.
            if (lvEinheiten.SelectedItems.Count == 1 && lvEinheiten.SelectedItems[0].SubItems.Count == 2 && lvEinheiten.SelectedItems[0].SubItems[1].Text != "?")
            {
                ucEinheit.SetzeEinheit((WaWiEinheit)lvEinheiten.SelectedItems[0].SubItems[1].Tag);
            }
        }

        private void lvKategorien_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The take-over button is usable only with exactly one category selected; a second
            // column, when present, holds the product group shown in tbWarengruppen, otherwise the
            // field is emptied.
            if (lvKategorien.SelectedItems.Count == 1)
            {
                buÜbernehmen2.Enabled = true;
                if (lvKategorien.SelectedItems[0].SubItems.Count == 2)
                {
                    tbWarengruppen.Text = lvKategorien.SelectedItems[0].SubItems[1].Text;
                    return;
                }
                tbWarengruppen.Text = "";
            }
            else
            {
                buÜbernehmen2.Enabled = false;
                tbWarengruppen.Text = "";
            }
        }

        private void lvSatzdefinition_ItemActivate(object sender, EventArgs e)
        {
            // Activating a row copies it into the edit fields and turns the button into change
            // mode (Tag 1); SubItems[1] is read unguarded, so every row is expected to have a
            // second column.
            if (lvSatzdefinition.SelectedItems.Count == 1)
            {
                cobSatzdefinition.Text = lvSatzdefinition.SelectedItems[0].Text;
                tbSatzdefinition.Text = lvSatzdefinition.SelectedItems[0].SubItems[1].Text;
                buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Ändern");
                buHinzufügenSatzdefinition.Tag = 1;
            }
        }

        private void lvSatzdefinition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The field is cleared first because its TextChanged handler resets the button to
            // disabled add mode when the text is empty; the lines below then override that with
            // the state for the current selection.
            tbSatzdefinition.Text = "";
            // A plain selection offers delete (Tag 2); a later activation of the same row turns
            // this into change mode, and no selection returns to disabled add mode (Tag 0).
            if (lvSatzdefinition.SelectedItems.Count == 1)
            {
                buHinzufügenSatzdefinition.Enabled = true;
                buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Löschen");
                buHinzufügenSatzdefinition.Tag = 2;
            }
            else
            {
                buHinzufügenSatzdefinition.Enabled = false;
                buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenSatzdefinition.Tag = 0;
            }
        }

        private void lvSatztypen_ItemActivate(object sender, EventArgs e)
        {
            // Same change-mode switch as for record definitions: name and info column go into the
            // two fields and Tag becomes 1.
            if (lvSatztypen.SelectedItems.Count == 1)
            {
                tbSatztyp.Text = lvSatztypen.SelectedItems[0].Text;
                tbSatztypInfo.Text = lvSatztypen.SelectedItems[0].SubItems[1].Text;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Ändern");
                buHinzufügenSatztypen.Tag = 1;
            }
        }

        private void lvSatztypen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both fields are cleared before the button state is set, so their TextChanged
            // handlers cannot override it afterwards.
            tbSatztyp.Text = "";
            tbSatztypInfo.Text = "";
            if (lvSatztypen.SelectedItems.Count == 1)
            {
                buHinzufügenSatztypen.Enabled = true;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Löschen");
                buHinzufügenSatztypen.Tag = 2;
            }
            else
            {
                buHinzufügenSatztypen.Enabled = false;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenSatztypen.Tag = 0;
            }
        }

        private void lvVerweise_ItemActivate(object sender, EventArgs e)
        {
            // Only the row text is copied, since references have a single editable field.
            if (lvVerweise.SelectedItems.Count == 1)
            {
                tbVerweis.Text = lvVerweise.SelectedItems[0].Text;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Ändern");
                buHinzufügenVerweise.Tag = 1;
            }
        }

        private void lvVerweise_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the field first lets its TextChanged reset run before the selection state
            // below is applied.
            tbVerweis.Text = "";
            if (lvVerweise.SelectedItems.Count == 1)
            {
                buHinzufügenVerweise.Enabled = true;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Löschen");
                buHinzufügenVerweise.Tag = 2;
            }
            else
            {
                buHinzufügenVerweise.Enabled = false;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenVerweise.Tag = 0;
            }
        }

        #endregion

        #region -> Menue Event-Handeler <-

        private void miArtikelDatei_Click(object sender, EventArgs e)
        {
            try
            {
                // With norm 1 the record definitions are checked before the file dialog opens, so
                // an invalid set stops the load early; an exception from the check is reported and
                // also ends the handler.
                if (NormChecked() == 1 && !TestSatzdefinitionen(true))
                    return;
            }
            catch (Exception exc)
            {
                FenvitoEvents.Notification(exc);
                return;
            }
            using (OpenFileDialog o = new OpenFileDialog())
            {
                o.Filter = "Alle Datein (*.*)|*.*";
                if (o.ShowDialog(this) != DialogResult.OK)
                    return;
                // A missing file is only traced, no message is shown to the user.
                if (!File.Exists(o.FileName))
                {
                    System.Diagnostics.Trace.WriteLine("FILE not exist. " + o.FileName);
                    return;
                }
                // With norm 1 the check is repeated and a row in lvDateinamen must be selected,
                // because its Dateiname Tag supplies the price and discount formats handed to
                // DN.setAllListen.
                if (NormChecked() == 1)
                {
                    if (lvDateinamen.SelectedItems.Count == 1)
                    {
                        if (!TestSatzdefinitionen(true))
                            return;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Es wurde keine Satzdefinition ausgewählt!"), WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    // Builds two parallel arrays, one entry per definition row: the flag is false
                    // when the row text equals the translated "einfach" and true for every other
                    // text, and the string is the row's second column. Example: rows "einfach" and
                    // another type give flags {false, true}.
                    bool[] tmpTrennzeichen = new bool[lvSatzdefinition.Items.Count];
                    string[] tmpTrennzeichenZeichen = new string[lvSatzdefinition.Items.Count];
                    for (int x = 0; x < lvSatzdefinition.Items.Count; x++)
                    {
                        if (lvSatzdefinition.Items[x].Text == Sprachtools.Translate("einfach"))
                            tmpTrennzeichen[x] = false;
                        else
                            tmpTrennzeichen[x] = true;
                        tmpTrennzeichenZeichen[x] = lvSatzdefinition.Items[x].SubItems[1].Text;
                    }
                    // Only the first character of the separator combo box is used as separator.
                    DN.Trennzeichen = cobTrennzeichen.Text[0];
                    DN.SatztypenVerwenden = cbSatztypen.Checked;
                    Dateiname curDn = (Dateiname)lvDateinamen.SelectedItems[0].Tag;
                    tabControl1.SelectedTab = tpInfo;
                    DN.setAllListen(tmpTrennzeichen, tmpTrennzeichenZeichen, curDn.Preisformat, curDn.Rabattformat);
                }
                Refresh();
                // DN.Version receives the selected norm before FileName parses the file, so
                // parsing follows the chosen norm.
                DN.T_DatenWarnung = true;
                DN.Version = NormChecked();
                try
                {
                    // FileName returns false when no valid version is found; an exception instead
                    // resets all loaded data before the handler returns.
                    if (!DN.FileName(o.FileName))
                    {
                        System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Keine gültige DATANORM-Version gefunden!"), WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                catch (Exception exc)
                {
                    FenvitoEvents.Notification(exc);
                    GeladeneDatenZurücksetzen();
                    return;
                }
            }
            // If discount data is already present the discount menu is switched off.
            if (DN.R_Daten_vorhanden)
                miRabattDatei.Enabled = false;
            // An empty result returns before any menu item or the import button is changed, so
            // another file can still be chosen.
            if (DN.AnzahlArtikel == 0)
                return;
            tbDatum.Text = DN.Datum;
            tbAnzahl.Text = DN.AnzahlArtikel.ToString();
            tbWährung.Text = DN.Währung;
            aktuell.Text = DN.Währung;
            rtInfo.Text = DN.Info;
            this.Version.Text = DN.Version.ToString();
            // EUR uses factor 1 and DEM the fixed factor 1.95583, both selecting currency entry 8
            // and enabling conversion; any other currency disables the conversion controls and
            // leaves prices unconverted.
            switch (DN.Währung)
            {
                case "EUR":
                    tbUmrechnungsfaktor.Value = 1;
                    cobWährung.SelectedID = 8;
                    cbPreisUmrechnen.Checked = true;
                    break;
                case "DEM":
                    tbUmrechnungsfaktor.Value = 1.95583m;
                    cobWährung.SelectedID = 8;
                    cbPreisUmrechnen.Checked = true;
                    break;
                default:
                    Umrechnungsfaktor.Enabled = false;
                    tbUmrechnungsfaktor.Enabled = false;
                    cobWährung.Enabled = false;
                    cbPreisUmrechnen.Checked = false;
                    break;
            }
            // After a successful load all three load menus are off, so a new load has to go
            // through the toolbar, which asks and resets first.
            miPreisDatei.Enabled = false;
            miRabattDatei.Enabled = false;
            miArtikelDatei.Enabled = false;
            buImport.Enabled = true;
            rtFehler.Clear();
            // The limit is checked after appending, so indices 0 to 100 are written before the
            // note: 250 errors give 101 lines plus the note.
            for (int _i = 0; _i < DN.Error.Count; _i++)
            {
                rtFehler.Text += Sprachtools.Translate("{0}\n", DN.Error[_i].ToString());
                if (_i >= 100)
                {
                    rtFehler.Text += Sprachtools.Translate("\r\n\r\n -> Fehlerausgabe nach 100 Fehlern abgebrochen.");
                    break;
                }
            }
            Refresh();
            // Repainting is suspended until EndUpdate below, after units, categories and product
            // groups have also been processed.
            tvDaten.BeginUpdate();
            progressbar = progress(Sprachtools.Translate("Artikelbaum wird erzeugt..."), DN.AnzahlArtikel);
            progressbar.Parent.Show();
            // aTopBaum keeps one merker_top per distinct TopBaum name, aBaum one merker_unter per
            // sub group, and aTreeNodeTop the top nodes in creation order; top nodes stay outside
            // the tree until the loop ends.
            ArrayList aTopBaum = new ArrayList();
            ArrayList aBaum = new ArrayList();
            ArrayList aTreeNodeTop = new ArrayList();
            TreeNode tmpTnTop = new TreeNode();
            merker_top tmpTopStamm = new merker_top();
            merker_unter tmpUnterStamm = new merker_unter();
            for (int _Index = 0; _Index < DN.AnzahlArtikel; _Index++)
            {
                // DN.Index moves to the record at _Index, and every read of DN.Daten below depends
                // on this call.
                DN.Index(_Index);
                // Articles without TopBaum go straight to the root during the loop, so they come
                // before all group nodes, which are attached afterwards; article nodes carry their
                // record index as Tag.
                if (DN.Daten.TopBaum == null)
                {
                    TreeNode tmp = tvDaten.Nodes.Add(DN.Daten.Artikelnummer + "_" + DN.Daten.Kurztext1);
                    tmp.Tag = _Index;
                }
                else
                {
                    bool gefunden = false;
                    // Groups are found by a linear search over all known top groups, so the cost
                    // grows with the number of distinct groups.
                    foreach (merker_top curTopTmp in aTopBaum)//freistehende Artikelstämme
                    {
                        if (curTopTmp.Topstamm == DN.Daten.TopBaum)
                        {
                            tmpTopStamm = curTopTmp;
                            gefunden = true;
                            break;
                        }
                    }
                    if (!gefunden)
                    {
                        merker_top curTopstamm = new merker_top();
                        curTopstamm.Topstamm = DN.Daten.TopBaum;
                        curTopstamm.Node = new TreeNode();
                        curTopstamm.Node.Text = DN.Daten.TopBaum;
                        // Group nodes carry -1 as Tag, which tells them apart from article nodes
                        // holding an index of zero or more.
                        curTopstamm.Node.Tag = -1;
                        aTreeNodeTop.Add(curTopstamm.Node);
                        tmpTopStamm = curTopstamm;
                        aTopBaum.Add(curTopstamm);
                    }

                    // An article with TopBaum but no Baum hangs directly under its top node.
                    if (DN.Daten.Baum == null)
                    {
                        TreeNode tmp = tmpTopStamm.Node.Nodes.Add(DN.Daten.Artikelnummer + "_" + DN.Daten.Kurztext1);
                        tmp.Tag = _Index;
                    }
                    else
                    {
                        gefunden = false;
                        // The sub-group lookup searches the sub-groups under the current top group,
                        // so the same Baum name under another top group gets its own node.
                        foreach (merker_unter curUnterTmp in aBaum)
                        {
                            if (curUnterTmp.Unterstamm == DN.Daten.Baum && curUnterTmp.Node.Parent == tmpTopStamm.Node)
                            {
                                tmpUnterStamm = curUnterTmp;
                                gefunden = true;
                                break;
                            }
                        }
                        if (!gefunden)
                        {
                            merker_unter curUnterStamm = new merker_unter();
                            curUnterStamm.Unterstamm = DN.Daten.Baum;
                            curUnterStamm.Node = new TreeNode();
                            // The sub group node is added at once to the top node, which itself is
                            // still detached from tvDaten.
                            curUnterStamm.Node = tmpTopStamm.Node.Nodes.Add(DN.Daten.Baum);
                            curUnterStamm.Node.Tag = -1;
                            tmpUnterStamm = curUnterStamm;
                            aBaum.Add(curUnterStamm);
                        }
                        // Example: articles A (X, Y), B (X, Y) and C (Z, Y) as (TopBaum, Baum)
                        // create X and X/Y for A, reuse both for B, and create Z with its own Z/Y
                        // for C.
                        TreeNode tmp = tmpUnterStamm.Node.Nodes.Add(DN.Daten.Artikelnummer + "_" + DN.Daten.Kurztext1);
                        tmp.Tag = _Index;
                    }
                }
                // Invoke runs IncrementProgressbar on the form's thread, one step per article,
                // matching the maximum of DN.AnzahlArtikel given to progress.
                Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[] { 1 });
            }
            progressbar.Parent.Text = Sprachtools.Translate("Artikelstamm wird übertragen...");
            // Top nodes are attached in the order their group was first met.
            for (int i = 0; i < aTreeNodeTop.Count; i++)
                tvDaten.Nodes.Add((TreeNode)aTreeNodeTop[i]);
            // Counts distinct TopBaum values, not articles.
            AnzArtikelstämme = (uint)aTopBaum.Count;
            SucheEinheiten();
            SucheKategorien();
            WarengruppenErsetzen();
            tvDaten.EndUpdate();
            progressbar.Parent.Visible = false;
            progressbar.Parent.Dispose();
            // Unless norm 0 is selected, the norm menu is set again to the version DN holds after
            // parsing.
            if (NormChecked() != 0)
                cmNormSetzen(DN.Version);
            // Article mode calls steuerelementesetzen with false; the price list path uses true.
            steuerelementesetzen(false);
        }

        private void miAutomatischeErkennung_Click(object sender, EventArgs e)
        {
            // Every norm choice discards loaded data first, so nothing parsed under a different
            // norm is kept.
            GeladeneDatenZurücksetzen();
            cmNormSetzen(0);
        }

        private void miBenutzerdefinierteNormNeu_Click(object sender, EventArgs e)
        {
            GeladeneDatenZurücksetzen();
            SetBenutzerNorm();
            // A new user-defined norm opens on its definition tab right away.
            tabControl1.SelectedTab = tpBenutzerdefiniert;
        }

        private void miDatanorm4_Click(object sender, EventArgs e)
        {
            GeladeneDatenZurücksetzen();
            cmNormSetzen(4);
        }

        private void miDatanorm5_Click(object sender, EventArgs e)
        {
            GeladeneDatenZurücksetzen();
            cmNormSetzen(5);
        }

        private void miPreisDatei_Click(object sender, EventArgs e)
        {
            // Price files are not handled with norm 1; the click does nothing then.
            if (NormChecked() == 1)
                return;
            using (OpenFileDialog o = new OpenFileDialog())
            {
                o.Filter = "Alle Datein (*.*)|*.*";
                if (o.ShowDialog(this) != DialogResult.OK)
                    return;
                DN.Version = NormChecked();
                try
                {
                    if (!DN.FileName(o.FileName))
                    {
                        string tmp;
                        // DN is cast through object to DataNorm to read preisfehler; the message
                        // is shown and cleared, so a later failure without a new message falls
                        // back to the generic text.
                        if (!string.IsNullOrEmpty(((DataNorm)(object)DN).preisfehler))
                        {
                            tmp = ((DataNorm)(object)DN).preisfehler;
                            ((DataNorm)(object)DN).preisfehler = "";
                        }
                        else
                            tmp = Sprachtools.Translate("Keine gültige DATANORM-Version gefunden!");

                        System.Windows.Forms.MessageBox.Show(this, tmp, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    else
                        DN.Rabattdatum = DN.Datum;
                }
                catch (Exception exc)
                {
                    FenvitoEvents.Notification(exc);
                    GeladeneDatenZurücksetzen();
                    return;
                }
            }
            // selektionssperre stays true while the form is filled and is reset at the end of the
            // handler.
            selektionssperre = true;
            tbDatum.Text = DN.Datum;
            tbAnzahl.Text = DN.AnzahlArtikel.ToString();
            tbWährung.Text = DN.Währung;
            aktuell.Text = DN.Währung;
            rtInfo.Text = DN.Info;
            this.Version.Text = DN.Version.ToString();
            switch (DN.Währung)
            {
                case "EUR":
                    tbUmrechnungsfaktor.Value = 1;
                    cobWährung.SelectedID = 8;
                    cbPreisUmrechnen.Checked = true;
                    break;
                case "DEM":
                    tbUmrechnungsfaktor.Value = 1.95583m;
                    cobWährung.SelectedID = 8;
                    cbPreisUmrechnen.Checked = true;
                    break;
                default:
                    Umrechnungsfaktor.Enabled = false;
                    tbUmrechnungsfaktor.Enabled = false;
                    cobWährung.Enabled = false;
                    cbPreisUmrechnen.Checked = false;
                    break;
            }
            miPreisDatei.Enabled = false;
            miRabattDatei.Enabled = false;
            miArtikelDatei.Enabled = false;
            buImport.Enabled = true;
            rtFehler.Clear();
            for (int i = 0; i < DN.Error.Count; i++)
            {
                rtFehler.Text += Sprachtools.Translate("{0}\n", DN.Error[i].ToString());
                if (i >= 100)
                {
                    rtFehler.Text += Sprachtools.Translate("\r\n\r\n -> Fehlerausgabe nach 100 Fehlern abgebrochen.");
                    break;
                }
            }
            Refresh();
            tvDaten.BeginUpdate();
            progressbar = progress(Sprachtools.Translate("Artikelbaum wird erzeugt..."), DN.AnzahlArtikel);
            progressbar.Parent.Show();
            // Price positions form a flat list: each node shows the article number with the
            // purchase price when Iseinkaufpreis is set, otherwise the sales price, and its Tag
            // holds the position object itself rather than an index as in article mode.
            for (int _i = 0; _i < ((DataNorm)(object)DN).positionen.Count; _i++)
            {
                TreeNode tmp = new TreeNode();
                tmp.Text =
                    ((DataNorm)(object)DN).positionen[_i].Artikelnummer +
                        (((DataNorm)(object)DN).positionen[_i].Iseinkaufpreis ? Sprachtools.Translate(" EK-Preis: ") + ((DataNorm)(object)DN).positionen[_i].Einkaufspreis.ToString() : Sprachtools.Translate(" VK-Preis: ") + ((DataNorm)(object)DN).positionen[_i].Verkaufspreis.ToString());
                tmp.Tag = ((DataNorm)(object)DN).positionen[_i];

                tvDaten.Nodes.Add(tmp);
                Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[] { 1 });
            }
            progressbar.Parent.Text = Sprachtools.Translate("Preisliste wird übertragen...");
            tvDaten.EndUpdate();
            progressbar.Parent.Visible = false;
            progressbar.Parent.Dispose();
            if (NormChecked() != 0)
                cmNormSetzen(DN.Version);
            // The menu items and import button are set after steuerelementesetzen, so these values
            // hold once the handler ends.
            steuerelementesetzen(true);
            miRabattDatei.Enabled = false;
            miArtikelDatei.Enabled = false;
            miPreisDatei.Enabled = false;
            buImport.Enabled = true;
            // preismodus makes tvDaten_AfterCheck mirror the reference node into cbPreis instead
            // of cbArtikelSelektiert.
            preismodus = true;
            selektionssperre = false;
        }

        private void miRabattDatei_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog o = new OpenFileDialog())
            {
                o.Filter = "Rabatt File (*.RAB)|*.RAB|Alle Datein (*.*)|*.*";
                if (o.ShowDialog(this) != DialogResult.OK)
                    return;
                if (!File.Exists(o.FileName))
                {
                    System.Diagnostics.Trace.WriteLine("FILE not exist. " + o.FileName);
                    return;
                }
                try
                {
                    // The progress dialog is shown before loading and closed in finally, whether
                    // laden_R_Daten succeeds or throws.
                    ProgressDialogAsyncNew.Instance.StartProgressbar(null, Sprachtools.Translate("Lade Rabatte..."));
                    DN.laden_R_Daten(o.FileName);
                }
                catch (Exception exc)
                {
                    FenvitoEvents.Notification(exc);
                }
                finally
                {
                    ProgressDialogAsyncNew.Instance.DisposeProgressbar();
                }
            }
            // Runs after a failed load as well, but not when the dialog is cancelled or the file
            // is missing, since those paths return earlier.
            steuerelementesetzen(false);
        }

        #endregion

        #region -> Textbox und Scrooldown-Menüs Event-Handeler <-

        private void tbDateiname_Enter(object sender, EventArgs e)
        {
            // The button is enabled only for non-blank text; a button still in delete mode (Tag 2)
            // switches back to add, so editing after a selection no longer offers delete.
            if (tbDateiname.Text.TrimStart() == "")
                buHinzufügenDateiname.Enabled = false;
            else
                buHinzufügenDateiname.Enabled = true;
            if ((int)buHinzufügenDateiname.Tag == 2)
            {
                buHinzufügenDateiname.Tag = 0;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Hinzufügen");
            }
        }

        private void tbDateiname_TextChanged(object sender, EventArgs e)
        {
            // Reassigning the trimmed text raises TextChanged again when leading blanks were
            // removed; that second pass finds nothing to trim. Empty text puts the button into
            // disabled add mode.
            tbDateiname.Text = tbDateiname.Text.TrimStart();
            if (tbDateiname.Text == "")
            {
                buHinzufügenDateiname.Enabled = false;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenDateiname.Tag = 0;
            }
            else
                buHinzufügenDateiname.Enabled = true;
        }

        private void tbSatzdefinition_Enter(object sender, EventArgs e)
        {
            // Same rule as for the file name field: blank text disables the button and delete mode
            // falls back to add.
            if (tbSatzdefinition.Text.TrimStart() == "")
                buHinzufügenSatzdefinition.Enabled = false;
            else
                buHinzufügenSatzdefinition.Enabled = true;
            if ((int)buHinzufügenSatzdefinition.Tag == 2)
            {
                buHinzufügenSatzdefinition.Tag = 0;
                buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Hinzufügen");
            }
        }

        private void tbSatzdefinition_TextChanged(object sender, EventArgs e)
        {
            // Leading blanks are removed on every change; an empty field resets the button to add
            // mode with Tag 0.
            tbSatzdefinition.Text = tbSatzdefinition.Text.TrimStart();
            if (tbSatzdefinition.Text == "")
            {
                buHinzufügenSatzdefinition.Enabled = false;
                buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenSatzdefinition.Tag = 0;
            }
            else
                buHinzufügenSatzdefinition.Enabled = true;
        }

        private void tbSatztyp_Enter(object sender, EventArgs e)
        {
            // Blank text disables the button, and a pending delete (Tag 2) becomes add again.
            if (tbSatztyp.Text.TrimStart() == "")
                buHinzufügenSatztypen.Enabled = false;
            else
                buHinzufügenSatztypen.Enabled = true;
            if ((int)buHinzufügenSatztypen.Tag == 2)
            {
                buHinzufügenSatztypen.Tag = 0;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Hinzufügen");
            }
        }

        private void tbSatztyp_TextChanged(object sender, EventArgs e)
        {
            // Trims leading blanks; an empty field resets the button to disabled add mode.
            tbSatztyp.Text = tbSatztyp.Text.TrimStart();
            if (tbSatztyp.Text == "")
            {
                buHinzufügenSatztypen.Enabled = false;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenSatztypen.Tag = 0;
            }
            else
                buHinzufügenSatztypen.Enabled = true;
        }

        private void tbSatztypInfo_TextChanged(object sender, EventArgs e)
        {
            // Only trimming applies here; the info field does not affect the button state.
            tbSatztypInfo.Text = tbSatztypInfo.Text.TrimStart();
        }

        private void tbVerweis_Enter(object sender, EventArgs e)
        {
            // Blank text disables the button, and a pending delete (Tag 2) becomes add again.
            if (tbVerweis.Text.TrimStart() == "")
                buHinzufügenVerweise.Enabled = false;
            else
                buHinzufügenVerweise.Enabled = true;
            if ((int)buHinzufügenVerweise.Tag == 2)
            {
                buHinzufügenVerweise.Tag = 0;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Hinzufügen");
            }
        }

        private void tbVerweis_TextChanged(object sender, EventArgs e)
        {
            // Trims leading blanks; an empty field resets the button to disabled add mode.
            tbVerweis.Text = tbVerweis.Text.TrimStart();
            if (tbVerweis.Text == "")
            {
                buHinzufügenVerweise.Enabled = false;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenVerweise.Tag = 0;
            }
            else
                buHinzufügenVerweise.Enabled = true;
        }
        #endregion

        #region -> Toolbar Event-Handeler <-

        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The norm menu opens just below the toolbar, at its height minus 4 pixels.
            if (e.Button == buNorm)
                cmNorm.Show(this, new Point(0, toolBar1.Height - 4));
            else if (e.Button == buImport)
            {
                Importieren();
            }
            else if (e.Button == buLaden)
            {
                // While the article menu is still enabled nothing is loaded yet and the file opens
                // directly; otherwise the user must agree to discard the current data, which is
                // reset before the new load.
                if (miArtikelDatei.Enabled)
                    miArtikelDatei_Click(sender, e);
                else
                {
                    if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Soll eine neue Datei geöffnet und die alte verworfen werden?"), WindowsControlLibrary.Globalization.Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return;
                    GeladeneDatenZurücksetzen();
                    miArtikelDatei_Click(sender, e);
                }
            }
            else if (e.Button == buBeenden)
                DialogResult = DialogResult.OK;
        }
        #endregion

        #region -> TreeView Event-Handeler <-

        private void tvDaten_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Every direct child takes the parent's check state; each child whose state changes
            // raises AfterCheck itself, so the change spreads through the whole subtree.
            TreeNode x = e.Node.FirstNode;
            while (x != null)
            {
                x.Checked = e.Node.Checked;
                x = x.NextNode;
            }
            // When cbArtikelSelektiert is enabled, the summary checkbox (cbPreis in price mode)
            // takes ReferenzNode's state; ReferenzNodeFlag is true only during that assignment.
            if (x == null && cbArtikelSelektiert.Enabled == true)
            {
                ReferenzNodeFlag = true;
                if (!preismodus)
                    cbArtikelSelektiert.Checked = ReferenzNode.Checked;
                else
                    cbPreis.Checked = ReferenzNode.Checked;
                ReferenzNodeFlag = false;
            }
        }
        #endregion
    }
}
