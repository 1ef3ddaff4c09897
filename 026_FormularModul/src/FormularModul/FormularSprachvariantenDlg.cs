/*
 * Edits the language variants of a form's Bezeichnung in a MehrsprachenTextTab. The constructor
 * writes the given text into the entry of the user's base language, binds
 * formular.BezeichnungSprachText to the tab and puts Neu/Löschen into the context menus. Selecting
 * the "new" page or choosing Neu opens a language selection and adds a tab for the chosen
 * language, or jumps to that language's existing tab. Löschen removes the selected tab unless it
 * holds the Mandant language. The texts are changed on the passed Formulare object itself.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Base = WindowsControlLibrary.Base;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using BaseControls = WindowsControlLibrary.BaseControls;
using SpecialControls = WindowsControlLibrary.SpecialControls;
using Misc = WindowsControlLibrary.Misc;
using Globalization = WindowsControlLibrary.Globalization;
using Collections = System.Collections;

#endregion Using directives

namespace FormularModul
{
    /// <summary>
    /// Dialog zur Bearbeitung der Sprachvarianten einer Formularbezeichnung.
    /// </summary>
    public class FormularSprachvariantenDlg : Base.ZephirDialog
    {
        #region Private Felder
        /// <summary>
        /// The form whose BezeichnungSprachText this dialog fills and binds. A MehrsprachenText is
        /// created and assigned here if the form has none.
        /// </summary>
        private Formulare formular;
        /// <summary>
        /// The current user taken in the constructor. It is passed on when a new MehrsprachenText
        /// has to be created.
        /// </summary>
        private Benutzerverwaltung.User user;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbBezeichnung;
        #endregion

        public WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabart1;

        public FormularSprachvariantenDlg(Formulare Formular, string Bezeichnung)
        {
            InitializeComponent();

            // Without a current user the dialog keeps an unbound tab control with no handlers and
            // no custom menu.
            if (Benutzerverwaltung.User.Current == null) { return; }

            user = Benutzerverwaltung.User.Current;

            formular = Formular;

            this.tabart1.User = Benutzerverwaltung.User.Current;
            this.tabart1.MandantenspracheModus = false;
            this.tabart1.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
            this.tabart1.tabcontrolsnichtsynchronisieren = false;
            // The counter rises once per entry of Texte, so it always equals the position of the
            // current entry. Benutzerspracheintragerzeugen writes Texte[index] at that position.
            // For example, if the base-language entry is the third one, index 2 is filled.
            int sprTextID = 0; // Zähler für die Belegung der Reihenfolgeindizes der Texteinträge

            if (formular.BezeichnungSprachText != null)
            {
                formular.BezeichnungSprachText.RtfModus = false;
                foreach (SpecialControls.SprachText smt in formular.BezeichnungSprachText.Texte)
                {
                    // Only entries in the user's base language are filled. With TexteID 0 the text
                    // comes from formular.Bezeichnung via ConvertToRtfIfNot. Otherwise it comes
                    // from the constructor's Bezeichnung argument via ConvertTextToRtf.
                    if (smt.SprachID == Benutzerverwaltung.User.Current.Sprache.BasisSprachID)
                    {
                        if (smt.TexteID == 0)
                        {
                            // Belegung für den der Benutzersprache (!) des Mandanten
                            Benutzerspracheintragerzeugen(sprTextID);
                        }
                        else
                        {
                            // Belegung für den der Benutzersprache (!) des Mandanten
                            smt.Rtf = Misc.Converter.ConvertTextToRtf(Bezeichnung);
                        }
                    }

                    sprTextID++;
                }
            }
            else
            {
                // With no MehrsprachenText present, a new one is created and entry 0 is filled.
                // This requires Texte of the new object to have at least one entry, or the
                // indexing throws.
                Benutzerspracheintragerzeugen(sprTextID);
            }
            this.tabart1.MehrsprachenText = formular.BezeichnungSprachText;
            // The handlers are attached after binding, so no index change during binding opens the
            // language selection.
            this.tabart1.SelectedIndexChanged += new System.EventHandler(this.tabart1_SelectedIndexChanged);
            this.tabart1.MouseUp += new MouseEventHandler(this.MouseWasUpTabart1);

            // The tab's own menu items are dropped and replaced with Neu and Löschen, both handled
            // by this dialog.
            this.tabart1.sprachTabContextMenu.MenuItems.Clear();
            this.tabart1.sprachTabContextMenu.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Neu"), new EventHandler(this.NeueSprache)));
            this.tabart1.sprachTabContextMenu.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Löschen"), new EventHandler(this.SpracheLöschen)));
            // This runs after binding because it walks the tab pages that exist at that moment.
            AktualisiereContextmenu();
        }

        #region Contextmenu
        /// <summary>
        /// Skips tabPageNeu and gives each other page the shared tab menu. It also appends
        /// Neu/Löschen to the page's rich text box menu. Each call appends again, so running it
        /// twice on the same pages would duplicate the items.
        /// </summary>
        private void AktualisiereContextmenu()
        {
            foreach (TabPage tp in this.tabart1.TabPages)
            {
                if (tp != this.tabart1.tabPageNeu)
                {
                    if (tp.Controls[0] is BaseControls.ZephirRichTextBox)
                    {
                        AppendMenu(tp.Controls[0].ContextMenu);
                    }
                    tp.ContextMenu = this.tabart1.sprachTabContextMenu;
                }
            }
        }

        /// <summary>
        /// Adds a separator and then Neu and Löschen at the end of the given menu. cm must not be
        /// null.
        /// </summary>
        private void AppendMenu(ContextMenu cm)
        {
            cm.MenuItems.Add("-");
            cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Neu"), new EventHandler(this.NeueSprache)));
            cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Löschen"), new EventHandler(this.SpracheLöschen)));
        }
        #endregion

        /// <summary>
        /// index is the entry's position in Texte. The entry gets formular.Bezeichnung, converted
        /// to RTF where needed.
        /// </summary>
        private void Benutzerspracheintragerzeugen(int index)
        {
            if (formular.BezeichnungSprachText == null)
            {
                formular.BezeichnungSprachText = new SpecialControls.MehrsprachenText(user, 0, false);
                formular.BezeichnungSprachText.RtfModus = false;
            }

            // Belegung für den der Benutzersprache (!) des Mandanten
            formular.BezeichnungSprachText.Texte[index].Rtf = Misc.Converter.ConvertToRtfIfNot(formular.Bezeichnung);
        }


        /// <summary>
        /// A right click on a tab header other than index 0, while the tab is not protected,
        /// selects that tab. The menu is then shown at the click point, and the loop stops at the
        /// first header hit.
        /// </summary>
        private void MouseWasUpTabart1(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && !tabart1.isProtected)
            {
                Point p = new Point(e.X, e.Y);
                for (int i = 0; i < this.tabart1.TabPages.Count; i++)
                {
                    if (this.tabart1.GetTabRect(i).Contains(p) && i != 0)
                    {
                        Focus();
                        this.tabart1.SelectedIndex = i;
                        this.tabart1.sprachTabContextMenu.Show(this.tabart1, p);
                        break;
                    }
                }
            }
        }

        private void NeueSprache(object sender, System.EventArgs e)
        {
            if (Benutzerverwaltung.User.Current == null) { return; }

            // Passed to Sprachauswahl; it is true only if the text exists and is in Notsynchron
            // mode.
            bool basisspracheblockieren = formular != null && formular.BezeichnungSprachText != null && formular.BezeichnungSprachText.MehrsprachenTextModus == SpecialControls.eMehrsprachenTextModus.Notsynchron;

            using (SpecialControls.Sprachauswahl frmSA = new SpecialControls.Sprachauswahl(tabart1.User.Datenbankverbindung, basisspracheblockieren))
            {
                if (frmSA.ShowDialog(this) == DialogResult.OK)
                {
                    #region Mehrsprachenmodus für Formularbezeichnung

                    // Falls man schon da ist, abbrechen
                    foreach (TabPage tp in this.tabart1.TabPages)
                    {
                        if (tp != this.tabart1.tabPageNeu)
                        {
                            if (frmSA.SprachID == ((SpecialControls.SprachText)tp.Controls[0].Tag).SprachID)
                            {
                                this.tabart1.SelectedTab = tp;
                                return;
                            }
                        }
                    }

                    // Ansonsten neue Sprache und anlegen
                    this.tabart1.sprachtextneuSyn = new SpecialControls.SprachText(this.tabart1.mehrsprachenText, frmSA.SprachID, frmSA.Sprache);

                    // The new page starts with empty text and gets the same menus as the pages
                    // handled in AktualisiereContextmenu.
                    this.tabart1.tabpageneuSyn = this.tabart1.NeuenSprachTabErzeugen(this.tabart1.sprachtextneuSyn.Sprache, string.Empty, this.tabart1.sprachtextneuSyn);
                    if (this.tabart1.tabpageneuSyn.Controls[0] is BaseControls.ZephirRichTextBox)
                    {
                        AppendMenu(this.tabart1.tabpageneuSyn.Controls[0].ContextMenu);
                    }
                    this.tabart1.tabpageneuSyn.ContextMenu = this.tabart1.sprachTabContextMenu;

                    this.tabart1.SelectedTab = this.tabart1.tabpageneuSyn;
                    this.tabart1.SelectedTab.Controls[0].Focus();

                    // These fields only carry the new text and page while the page is created, and
                    // they are reset right afterwards.
                    this.tabart1.sprachtextneuSyn = null; // sicher ist sicher
                    this.tabart1.tabpageneuSyn = null; // sicher ist sicher

                    #endregion Mehrsprachenmodus für Formularbezeichnung
                }
                else // abbrechen
                {
                    // On cancel the selection goes back to the last page, or to page 1 if
                    // lastTabPageIndex is 0 or below. This moves it off tabPageNeu, whose
                    // selection would otherwise start NeueSprache again through
                    // tabart1_SelectedIndexChanged.
                    if (this.tabart1.lastTabPageIndex > 0)
                    {
                        this.tabart1.SelectedIndex = this.tabart1.lastTabPageIndex;
                    }
                    else
                    {
                        this.tabart1.SelectedIndex = 1;
                    }
                }
            }
        }

        private void SpracheLöschen(object sender, System.EventArgs e)
        {
            // Index 0 is never deleted, and the Mandant's language is refused with a warning.
            if (this.tabart1.SelectedIndex > 0)
            {
                if (((SpecialControls.SprachText)this.tabart1.TabPages[this.tabart1.SelectedIndex].Controls[0].Tag).SprachID == this.tabart1.User.Mandant.SprachID)
                {
                    _ = MessageBox.Show(this, Globalization.Sprachtools.Translate("Standardsprache kann nicht gelöscht werden."), Globalization.Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Both SelectedIndexChanged handlers are detached while the page is removed, so
                // the resulting index change cannot start a new language selection. They are
                // attached again after success and after an EvaluateException.
                this.tabart1.SelectedIndexChanged -= new EventHandler(this.tabart1.MehrsprachenTextTab_SelectedIndexChanged);
                this.tabart1.SelectedIndexChanged -= new EventHandler(this.tabart1_SelectedIndexChanged);

                _ = this.tabart1.SelectedTab.Text;
                try
                {
                    this.tabart1.TabPages.RemoveAt(this.tabart1.SelectedIndex);
                    // If the selection drops to index 0, that position is set to tabPageNeu. The
                    // selection moves to page 1 when another page exists.
                    if (this.tabart1.SelectedIndex == 0)
                    {
                        this.tabart1.TabPages[0] = this.tabart1.tabPageNeu;
                        if (this.tabart1.TabPages.Count > 1)
                        {
                            this.tabart1.SelectedIndex = 1;
                        }
                    }

                    this.tabart1.SelectedIndexChanged += new EventHandler(this.tabart1.MehrsprachenTextTab_SelectedIndexChanged);
                    this.tabart1.SelectedIndexChanged += new EventHandler(this.tabart1_SelectedIndexChanged);
                }
                catch (EvaluateException ex)
                {
                    this.tabart1.SelectedIndexChanged += new EventHandler(this.tabart1.MehrsprachenTextTab_SelectedIndexChanged);
                    this.tabart1.SelectedIndexChanged += new EventHandler(this.tabart1_SelectedIndexChanged);
                    Misc.ZephirEvents.Notification(ex);
                }
            }
        }

        /// <summary>
        /// Choosing the "new" page starts the language selection. NeueSprache does not use the null
        /// sender and args passed here.
        /// </summary>
        private void tabart1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.tabart1.SelectedTab == this.tabart1.tabPageNeu)
            {
                NeueSprache(null, null);
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbBezeichnung = new System.Windows.Forms.GroupBox();
            this.tabart1 = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.buttonPanel.SuspendLayout();
            this.gbBezeichnung.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(521, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(433, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 231);
            this.buttonPanel.Size = new System.Drawing.Size(607, 40);
            // 
            // gbBezeichnung
            // 
            this.gbBezeichnung.Controls.Add(this.tabart1);
            this.gbBezeichnung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBezeichnung.Location = new System.Drawing.Point(0, 0);
            this.gbBezeichnung.Name = "gbBezeichnung";
            this.gbBezeichnung.Size = new System.Drawing.Size(607, 231);
            this.gbBezeichnung.TabIndex = 1001;
            this.gbBezeichnung.TabStop = false;
            this.gbBezeichnung.Text = "Bezeichnung";
            // 
            // tabart1
            // 
            this.tabart1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabart1.ControlGuid = new System.Guid("11870335-b6f9-499e-9cae-e55055d5cd38");
            this.tabart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabart1.ItemSize = new System.Drawing.Size(52, 18);
            this.tabart1.Location = new System.Drawing.Point(3, 17);
            this.tabart1.MehrsprachenText = null;
            this.tabart1.Name = "tabart1";
            this.tabart1.PaletteMehrsprache = null;
            this.tabart1.Protected = false;
            this.tabart1.SelectedIndex = 0;
            this.tabart1.Size = new System.Drawing.Size(601, 211);
            this.tabart1.TabIndex = 0x0;
            this.tabart1.Text = "MehrsprachenTextTab";
            this.tabart1.User = null;
            // 
            // FormularSprachvariantenDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 271);
            this.Controls.Add(this.gbBezeichnung);
            this.Name = "FormularSprachvariantenDlg";
            this.Text = "Sprachvarianten";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbBezeichnung, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbBezeichnung.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
