/*
 * Lets the user edit the language variants of an article's two texts, the Bezeichnung list in
 * tabart1 and the Beschreibung list in tabart2, working on the first variant of the article passed
 * in. The constructor fills the Rtf of the client-language entry from the article's plain text. It
 * then builds SprachText entries so each list gets the languages only the other holds, binds both
 * lists to the tab controls and installs Neu and Löschen menus. tabart1 leads: selecting one of
 * its pages selects the tabart2 page of the same language, and selecting tabPageNeu opens the
 * language picker. Adding or deleting a language acts on both controls, and tabart2's headers are
 * shrunk so it is steered only from tabart1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;
using static WindowsControlLibrary.Globalization.Sprachtools;

namespace WaWi.Artikel.Artikelstamm
{
    /// <summary>
    /// Dialog zum Öffnen und anlegen der Bezeichnungen in unterschiedlichen Sprachen.
    /// </summary>
    public class SprachvariantenDialog : ZephirDialog
    {
        /// <summary>
        /// First variant of the article passed in; its two Sprachvarianten lists are edited in
        /// place, and the constructor replaces a null list with a new MehrsprachenText.
        /// </summary>
        private readonly Artikel artikel;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SprachvariantenDialog"/> Klasse.
        /// </summary>
        public SprachvariantenDialog(BasisArtikel Artikel)
        {
            InitializeComponent();
            // Without a current user the dialog stays as InitializeComponent built it: artikel
            // stays null and no lists, handlers or menus are set up.
            if (User.Current == null) return;
            artikel = Artikel.Varianten[0];

            tabart1.User = User.Current;
            tabart2.User = User.Current;
            tabart1.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
            tabart2.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
            tabart1.tabcontrolsnichtsynchronisieren = false;
            tabart2.tabcontrolsnichtsynchronisieren = false;

            // Index follows the position of st in Texte so Mandantenspracheintragerzeugen writes
            // to that same entry. Only entries in the client language (Mandant.SprachID) are
            // touched: an unsaved one (TexteID 0) gets its Rtf from Bezeichnung via
            // ConvertToRtfIfNot, a saved one via ConvertTextToRtf. With no list, the else branch
            // creates one and writes to Texte[0].
            var Index = 0;
            if (artikel.ArtikelbezeichnungSprachvarianten != null)
            {
                foreach (var st in artikel.ArtikelbezeichnungSprachvarianten.Texte)
                {
                    if (st.SprachID == User.Current.Mandant.SprachID)
                    {
                        if (st.TexteID == 0) //noch nicht gespeichert werden, da noch nicht im Dialog geöffnet
                        {
                            Mandantenspracheintragerzeugen(true, Index);
                        }
                        else
                        {
                            st.Rtf = Converter.ConvertTextToRtf(artikel.Bezeichnung);
                        }
                    }

                    Index++;
                }
            }
            else
                Mandantenspracheintragerzeugen(true, Index);

            // Index is reset so the same pass runs over the Beschreibung list with its own
            // positions.
            Index = 0;
            if (artikel.Artikelbezeichnung2Sprachvarianten != null)
            {
                foreach (var st in artikel.Artikelbezeichnung2Sprachvarianten.Texte)
                {
                    if (st.SprachID == User.Current.Mandant.SprachID)
                    {
                        if (st.TexteID == 0) //noch nicht gespeichert werden, da noch nicht im Dialog geöffnet
                        {
                            Mandantenspracheintragerzeugen(false, Index);
                        }
                        else
                        {
                            st.Rtf = Converter.ConvertTextToRtf(artikel.Beschreibung);
                        }
                    }

                    Index++;
                }
            }
            else
                Mandantenspracheintragerzeugen(false, Index);

            // Both lists are null-safe here; a count is compared only when both lists exist, and
            // with equal counts the lists are aligned only if list two holds each language of list one.
            var i1 = artikel.ArtikelbezeichnungSprachvarianten?.Texte?.Count;
            var i2 = artikel.Artikelbezeichnung2Sprachvarianten?.Texte?.Count;
            if (i1 != null && i2 != null)
                if (i1.Value != i2.Value || !artikel.ArtikelbezeichnungSprachvarianten.Texte.TrueForAll(st => artikel.Artikelbezeichnung2Sprachvarianten.Texte.Exists(st2 => st2.SprachID == st.SprachID)))
                {
                    // Worked example: list one holds ids {1,2} and list two {1,3}. Removing list
                    // two's ids leaves l1 = {2}, so a SprachText for 2 is built on list two and 2
                    // joins l2, giving {1,3,2}. Removing list one's ids then leaves {3}, so a
                    // SprachText for 3 is built on list one.
                    var l1 = new List<int>();
                    foreach (var st in artikel.ArtikelbezeichnungSprachvarianten.Texte) l1.Add(st.SprachID);
                    var l2 = new List<int>();
                    foreach (var st in artikel.Artikelbezeichnung2Sprachvarianten.Texte) l2.Add(st.SprachID);
                    // List.Remove drops only the first match, so an id that occurs twice in list
                    // one and once in list two stays in l1 once.
                    foreach (var st in artikel.Artikelbezeichnung2Sprachvarianten.Texte)
                        if (l1.Contains(st.SprachID))
                            l1.Remove(st.SprachID);
                    foreach (var i in l1)
                    {
                        // The object is not kept here, so any effect on the list comes from the
                        // SprachText constructor.
                        new SprachText(artikel.Artikelbezeichnung2Sprachvarianten, i);
                        l2.Add(i);
                    }

                    foreach (var st in artikel.ArtikelbezeichnungSprachvarianten.Texte)
                        if (l2.Contains(st.SprachID))
                            l2.Remove(st.SprachID);
                    foreach (var i in l2)
                        new SprachText(artikel.ArtikelbezeichnungSprachvarianten, i);
                }

            // Binding comes after seeding and alignment, so each tab control receives the final
            // lists.
            tabart1.MehrsprachenText = artikel.ArtikelbezeichnungSprachvarianten;
            tabart2.MehrsprachenText = artikel.Artikelbezeichnung2Sprachvarianten;

            // Only tabart1 gets these handlers; tabart2 follows through
            // tabart1_SelectedIndexChanged.
            tabart1.SelectedIndexChanged += tabart1_SelectedIndexChanged;
            tabart1.MouseUp += MouseWasUpTabart1;

            // Both tab menus hold just Neu and Löschen from this dialog, and both items act on
            // tabart1's selection, whichever control shows the menu.
            tabart1.sprachTabContextMenu.MenuItems.Clear();
            tabart1.sprachTabContextMenu.MenuItems.Add(new MenuItem(Translate("Neu"), NeueSprache));
            tabart1.sprachTabContextMenu.MenuItems.Add(new MenuItem(Translate("Löschen"), SpracheLöschen));

            tabart2.sprachTabContextMenu.MenuItems.Clear();
            tabart2.sprachTabContextMenu.MenuItems.Add(new MenuItem(Translate("Neu"), NeueSprache));
            tabart2.sprachTabContextMenu.MenuItems.Add(new MenuItem(Translate("Löschen"), SpracheLöschen));

            // These calls walk the TabPages present at this point; pages created later by
            // NeueSprache get their menus there.
            AktualisiereContextmenu(true);
            AktualisiereContextmenu(false);

            // A fixed item size of (0,1) keeps tabart2's headers minimal, so its page is chosen
            // only through tabart1.
            tabart2.SizeMode = TabSizeMode.Fixed;
            tabart2.ItemSize = new Size(0, 1);
        }

        /// <summary>
        /// In tabart1, each page except tabPageNeu has its rich text box menu extended and takes
        /// sprachTabContextMenu as its own menu. In tabart2 only the rich text box menus are
        /// extended. Controls[0] is read for each page, so every page needs at least one child
        /// control.
        /// </summary>
        private void AktualisiereContextmenu(bool TabArt1)
        {
            if (TabArt1) //beim editieren ist der Contextmenu vom Control vorhanden und muss nur um Neu und Löschen erweitert werden
                foreach (TabPage tp in tabart1.TabPages)
                    if (tp != tabart1.tabPageNeu)
                    {
                        if (tp.Controls[0] is ZephirRichTextBox)
                            AppendMenu(tp.Controls[0].ContextMenu);
                        tp.ContextMenu = tabart1.sprachTabContextMenu;
                    }

            if (!TabArt1) //beim editieren ist der Contextmenu vom Control vorhanden und muss nur um Neu und Löschen erweitert werden
                  foreach (TabPage tp in tabart2.TabPages)
                      if (tp != tabart2.tabPageNeu)
                          if (tp.Controls[0] is ZephirRichTextBox)
                              AppendMenu(tp.Controls[0].ContextMenu);
        }

        /// <summary>
        /// Adds a separator plus Neu and Löschen to the given menu; calling it twice on the same
        /// menu adds the items twice.
        /// </summary>
        private void AppendMenu(ContextMenu CM)
        {
            CM.MenuItems.Add("-");
            CM.MenuItems.Add(new MenuItem(Translate("Neu"), NeueSprache));
            CM.MenuItems.Add(new MenuItem(Translate("Löschen"), SpracheLöschen));
        }

        /// <summary>
        /// Writes the article's plain text as Rtf into entry Index of the chosen list: Bezeichnung
        /// for list one, Beschreibung for list two. A null list is first replaced by
        /// MehrsprachenText(0), and the write through Texte[Index] needs that entry to exist.
        /// </summary>
        private void Mandantenspracheintragerzeugen(bool Artikelbezeichnung1, int Index)
        {
            if (Artikelbezeichnung1)
            {
                if (artikel.ArtikelbezeichnungSprachvarianten == null)
                    artikel.ArtikelbezeichnungSprachvarianten = new MehrsprachenText(0);
                artikel.ArtikelbezeichnungSprachvarianten.Texte[Index].Rtf = Converter.ConvertToRtfIfNot(artikel.Bezeichnung);
            }
            else
            {
                if (artikel.Artikelbezeichnung2Sprachvarianten == null)
                    artikel.Artikelbezeichnung2Sprachvarianten = new MehrsprachenText(0);
                artikel.Artikelbezeichnung2Sprachvarianten.Texte[Index].Rtf = Converter.ConvertToRtfIfNot(artikel.Beschreibung);
            }
        }

        /// <summary>
        /// A right click on a header of an unprotected tabart1 selects that tab and shows the
        /// language menu at the click point. Index 0 is skipped, the position where SpracheLöschen
        /// keeps tabPageNeu, and the first header hit wins.
        /// </summary>
        private void MouseWasUpTabart1(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && !tabart1.isProtected)
            {
                var p = new Point(e.X, e.Y);
                for (var i = 0; i < tabart1.TabPages.Count; i++)
                    if (tabart1.GetTabRect(i).Contains(p) && i != 0)
                    {
                        Focus();
                        tabart1.SelectedIndex = i;
                        tabart1.sprachTabContextMenu.Show(tabart1, p);
                        return;
                    }
            }
        }

        /// <summary>
        /// Opens Sprachauswahl on the user's connection. On OK it either selects the tabart1 page
        /// already showing that SprachID, or creates a SprachText and a page in tabart1. It then
        /// does the same check-or-create in tabart2 and finally selects and focuses the new tabart1
        /// page. The sprachtextneuSyn and tabpageneuSyn fields serve only as scratch during
        /// creation and are reset to null at the end.
        /// </summary>
        private void NeueSprache(object sender, EventArgs e)
        {
            if (DesignMode) return;

            var neu = false;
            using (var S = new Sprachauswahl(tabart1.User.Datenbankverbindung, neu))
            {
                if (S.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    // When the language already exists, the early return skips the tabart2 block;
                    // if the selection actually changes, tabart1_SelectedIndexChanged moves
                    // tabart2 to the matching page.
                    foreach (TabPage tp in tabart1.TabPages)
                        if (tp != tabart1.tabPageNeu && S.SprachID == ((SprachText)tp.Controls[0].Tag) .SprachID)
                        {
                            tabart1.SelectedTab = tp;
                            return;
                        }

                    tabart1.sprachtextneuSyn = new SprachText(tabart1.mehrsprachenText, S.SprachID, S.Sprache);
                    tabart1.tabpageneuSyn = tabart1.NeuenSprachTabErzeugen(tabart1.sprachtextneuSyn.Sprache, "", tabart1.sprachtextneuSyn);
                    if (tabart1.tabpageneuSyn.Controls[0] is ZephirRichTextBox)
                        AppendMenu(tabart1.tabpageneuSyn.Controls[0].ContextMenu);
                    tabart1.tabpageneuSyn.ContextMenu = tabart1.sprachTabContextMenu;

                    //TabArt2
                    {
                        var schononvorhanden = false;
                        foreach (TabPage tp in tabart2.TabPages)
                            if (tp != tabart2.tabPageNeu && S.SprachID == ((SprachText)tp.Controls[0].Tag).SprachID)
                            {
                                tabart2.SelectedTab = tp;
                                schononvorhanden = true;
                                break;
                            }

                        if (!schononvorhanden)
                        {
                            tabart2.sprachtextneuSyn = new SprachText(tabart2.mehrsprachenText, S.SprachID, S.Sprache);
                            tabart2.tabpageneuSyn = tabart2.NeuenSprachTabErzeugen(tabart2.sprachtextneuSyn.Sprache, "", tabart2.sprachtextneuSyn);
                            if (tabart2.tabpageneuSyn.Controls[0] is ZephirRichTextBox)
                                AppendMenu(tabart2.tabpageneuSyn.Controls[0].ContextMenu);
                            tabart2.tabpageneuSyn.ContextMenu = tabart2.sprachTabContextMenu;
                        }
                    }

                    // Selecting the new page also raises tabart1_SelectedIndexChanged, which moves
                    // tabart2 to the page of the same language.
                    tabart1.SelectedTab = tabart1.tabpageneuSyn;
                    tabart1.SelectedTab.Controls[0].Focus();

                    tabart1.sprachtextneuSyn = null;
                    tabart1.tabpageneuSyn = null;
                    tabart2.sprachtextneuSyn = null;
                    tabart2.tabpageneuSyn = null;
                }
                else
                {
                    // On cancel the selection moves off tabPageNeu, to lastTabPageIndex or, when
                    // that is 0 or less, to page 1; with lastTabPageIndex 0, page 1 is chosen.
                    tabart1.SelectedIndex = tabart1.lastTabPageIndex > 0 ? tabart1.lastTabPageIndex : 1;
                }
            }
        }

        /// <summary>
        /// Deletes the selected tabart1 language page, plus the selected tabart2 page when its
        /// header text matches. Page 0 is never deleted, and the client language is refused with a
        /// warning.
        /// </summary>
        private void SpracheLöschen(object sender, EventArgs e)
        {
            if (tabart1.SelectedIndex > 0)
            {
                if (((SprachText)tabart1.TabPages[tabart1.SelectedIndex].Controls[0].Tag).SprachID == tabart1.User.Mandant.SprachID)
                {
                    MessageBox.Show(FindForm(), Translate("Standardsprache kann nicht gelöscht werden."), S_Warnung, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                // The handlers are detached so the selection changes caused by removal don't run
                // tab logic, such as NeueSprache when tabPageNeu becomes selected. They are
                // reattached on success and in the EvaluateException handler.
                tabart1.SelectedIndexChanged -= tabart1.MehrsprachenTextTab_SelectedIndexChanged;
                tabart1.SelectedIndexChanged -= tabart1_SelectedIndexChanged;
                tabart2.SelectedIndexChanged -= tabart2.MehrsprachenTextTab_SelectedIndexChanged;
                var s1 = tabart1.SelectedTab.Text;
                try
                {
                    tabart1.TabPages.RemoveAt(tabart1.SelectedIndex);
                    // If removal leaves page 0 selected, page 0 is set again to tabPageNeu and
                    // page 1 is selected when it exists.
                    if (tabart1.SelectedIndex == 0)
                    {
                        tabart1.TabPages[0] = tabart1.tabPageNeu;
                        if (tabart1.TabPages.Count > 1)
                            tabart1.SelectedIndex = 1;
                    }

                    // The header text is compared rather than SprachID; this relies on tabart2
                    // showing the same language as tabart1, which tabart1_SelectedIndexChanged
                    // maintains.
                    if (s1 == tabart2.SelectedTab.Text)
                    {
                        tabart2.TabPages.RemoveAt(tabart2.SelectedIndex);
                        if (tabart2.SelectedIndex == 0)
                        {
                            tabart2.TabPages[0] = tabart2.tabPageNeu;
                            if (tabart2.TabPages.Count > 1)
                                tabart2.SelectedIndex = 1;
                        }
                    }

                    tabart1.SelectedIndexChanged += tabart1.MehrsprachenTextTab_SelectedIndexChanged;
                    tabart1.SelectedIndexChanged += tabart1_SelectedIndexChanged;
                    tabart2.SelectedIndexChanged += tabart2.MehrsprachenTextTab_SelectedIndexChanged;
                }
                catch (EvaluateException ex)
                {
                    tabart1.SelectedIndexChanged += tabart1.MehrsprachenTextTab_SelectedIndexChanged;
                    tabart1.SelectedIndexChanged += tabart1_SelectedIndexChanged;
                    tabart2.SelectedIndexChanged += tabart2.MehrsprachenTextTab_SelectedIndexChanged;
                    ZephirEvents.Notification(ex);
                }
            }
        }

        /// <summary>
        /// Selecting tabPageNeu starts NeueSprache; any other page makes tabart2 select its page
        /// with the same SprachID, and tabart2 stays unchanged when none matches.
        /// </summary>
        private void tabart1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabart1.SelectedTab == tabart1.tabPageNeu)
            {
                NeueSprache(null,null);
            }
            else
                    foreach (TabPage tp in tabart2.TabPages)
                        if (tp != tabart2.tabPageNeu && ((SprachText)tabart1.SelectedTab.Controls[0].Tag).SprachID == ((SprachText)tp.Controls[0].Tag).SprachID)
                        {
                            tabart2.SelectedTab = tp;
                            break;
                        }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components;

        private GroupBox gbArtikelbezeichnung1;
        public MehrsprachenTextTab tabart1;

        /// <summary>
        /// Shows the Beschreibung list under Artikelbezeichnung 2 and is steered by tabart1.
        /// </summary>
        public MehrsprachenTextTab tabart2;
        private GroupBox gbArtikelbezeichnung2;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            gbArtikelbezeichnung1 = new GroupBox();
            tabart1 = new MehrsprachenTextTab();
            gbArtikelbezeichnung2 = new GroupBox();
            tabart2 = new MehrsprachenTextTab();
            buttonPanel.SuspendLayout();
            gbArtikelbezeichnung1.SuspendLayout();
            gbArtikelbezeichnung2.SuspendLayout();
            SuspendLayout();
            // 
            // buAbbrechen
            // 
            buAbbrechen.Location = new Point(521, 8);
            // 
            // buOK
            // 
            buOK.Location = new Point(433, 8);
            // 
            // buttonPanel
            // 
            buttonPanel.Location = new Point(0, 365);
            buttonPanel.Size = new Size(607, 40);
            // 
            // gbArtikelbezeichnung1
            // 
            gbArtikelbezeichnung1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbArtikelbezeichnung1.Controls.Add(tabart1);
            gbArtikelbezeichnung1.Location = new Point(0, 12);
            gbArtikelbezeichnung1.Name = "gbArtikelbezeichnung1";
            gbArtikelbezeichnung1.Size = new Size(600, 167);
            gbArtikelbezeichnung1.TabIndex = 1001;
            gbArtikelbezeichnung1.TabStop = false;
            gbArtikelbezeichnung1.Text = "Artikelbezeichnung 1";
            // 
            // tabart1
            // 
            tabart1.Appearance = TabAppearance.FlatButtons;
            tabart1.ControlGuid = new Guid("11870335-b6f9-499e-9cae-e55055d5cd38");
            tabart1.Dock = DockStyle.Fill;
            tabart1.ItemSize = new Size(52, 18);
            tabart1.Location = new Point(3, 17);
            tabart1.MehrsprachenText = null;
            tabart1.Name = "tabart1";
            tabart1.PaletteMehrsprache = null;
            tabart1.Protected = false;
            tabart1.SelectedIndex = 0;
            tabart1.Size = new Size(594, 147);
            tabart1.TabIndex = 0;
            tabart1.Text = "MehrsprachenTextTab";
            tabart1.User = null;
            // 
            // gbArtikelbezeichnung2
            // 
            gbArtikelbezeichnung2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbArtikelbezeichnung2.Controls.Add(tabart2);
            gbArtikelbezeichnung2.Location = new Point(0, 176);
            gbArtikelbezeichnung2.Name = "gbArtikelbezeichnung2";
            gbArtikelbezeichnung2.Size = new Size(600, 183);
            gbArtikelbezeichnung2.TabIndex = 1002;
            gbArtikelbezeichnung2.TabStop = false;
            gbArtikelbezeichnung2.Text = "Artikelbezeichnung 2";
            // 
            // tabart2
            // 
            tabart2.Appearance = TabAppearance.FlatButtons;
            tabart2.ControlGuid = new Guid("11870335-b6f9-499e-9cae-e55055d5cd38");
            tabart2.Dock = DockStyle.Fill;
            tabart2.ItemSize = new Size(52, 18);
            tabart2.Location = new Point(3, 17);
            tabart2.MehrsprachenText = null;
            tabart2.Name = "tabart2";
            tabart2.PaletteMehrsprache = null;
            tabart2.Protected = false;
            tabart2.SelectedIndex = 0;
            tabart2.Size = new Size(594, 163);
            tabart2.TabIndex = 1;
            tabart2.Text = "MehrsprachenTextTab";
            tabart2.User = null;
            // 
            // SprachvariantenDialog
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(607, 405);
            Controls.Add(gbArtikelbezeichnung2);
            Controls.Add(gbArtikelbezeichnung1);
            Name = "SprachvariantenDialog";
            Text = "Sprachvarianten";
            Controls.SetChildIndex(buttonPanel, 0);
            Controls.SetChildIndex(gbArtikelbezeichnung1, 0);
            Controls.SetChildIndex(gbArtikelbezeichnung2, 0);
            buttonPanel.ResumeLayout(false);
            gbArtikelbezeichnung1.ResumeLayout(false);
            gbArtikelbezeichnung2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
