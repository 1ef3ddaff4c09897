/*
 * Dialog asking for the storage location (Lager) where an article position is to be put away, with
 * a translated hint naming the article number and designation. Each change in the Lager picker
 * refills the Lagerplatz combo box from the picker's current LagerBereich. Closing with OK is
 * refused, with a message, while the picker has no Lagerplatz. The picker and combo box are public
 * so callers can read the choice afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using System.Collections.Generic;



using WindowsControlLibrary.Mandanten;
using WaWi.Artikel.Artikelstamm;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
  /// <summary>
  /// Zusammenfassung für LagerauswahlDialog.
  /// </summary>
  public class LagerauswahlDialog : ZephirDialog
  {
    private System.ComponentModel.IContainer components;
    public WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;
    private WindowsControlLibrary.BaseControls.ZephirLabel lLager;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbHinweis;
    public WindowsControlLibrary.BaseControls.ZephirLabel laLagerPlatz;
    public WindowsControlLibrary.BaseControls.ZephirComboBox cobLagerplatz;

    public LagerauswahlDialog(WaWi.Artikel.Artikelstamm.Artikel Artikel)
    {
      this.InitializeComponent();

      // With no current user, the hint stays empty and the Artikel argument is not read.
      if (User.Current == null)
        return;

      tbHinweis.Text = Sprachtools.Translate("Bitte geben Sie für die Artikelposition: {0} \'{1}\' das Lager für die Einlagerung an."
                                            ,
      Artikel.Artikelnummer,
      Artikel.Bezeichnung);
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      // The base handler runs first; the check below can still cancel the close.
      base.OnClosing(e);

      // Only confirming is checked, so cancelling closes the dialog without a Lagerplatz.
      if (DialogResult == DialogResult.OK)
      {
        // The test uses the picker's Lagerplatz, not the combo box selection.
        if (ucLager.Lagerplatz == null)
        {
          MessageBox.Show(ZephirBaseForm4.MainWindow,
                          Sprachtools.Translate("Das Lager ist leer.")
                         ,
                          Sprachtools.Translate("Achtung")
                         ,
                          MessageBoxButtons.OK);
          e.Cancel = true;
        }
      }
    }

    private void ucLager_AuswahlGeändert(object sender, EventArgs e)
    {
      // The selection is saved because clearing the items drops it; it is assigned again after the
      // refill, so the same object is shown again when it is among the new entries.
      object temp = this.cobLagerplatz.SelectedItem;
      this.cobLagerplatz.Items.Clear();
      // Without a LagerBereich the list stays empty.
      if (this.ucLager.LagerBereich != null)
      {
        this.cobLagerplatz.Items.AddRange(this.ucLager.LagerBereich.Lagerplätze.ToArray());
      }
      this.cobLagerplatz.SelectedItem = temp;
    }

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows-Formular-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
      this.lLager = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbHinweis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.laLagerPlatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.buttonPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.TabIndex = 1;
      this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
      // 
      // buOK
      // 
      this.buOK.TabIndex = 0;
      this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
      // 
      // buttonPanel
      // 
      this.buttonPanel.Location = new System.Drawing.Point(0, 137);
      this.buttonPanel.Size = new System.Drawing.Size(501, 40);
      this.buttonPanel.TabIndex = 2;
      // 
      // ucLager
      // 
      this.ucLager.LagerAuswahlAusInventur = false;
      this.ucLager.Location = new System.Drawing.Point(82, 76);
      this.ucLager.Name = "ucLager";
      this.ucLager.Size = new System.Drawing.Size(413, 21);
      this.ucLager.TabIndex = 0;
      this.ucLager.AuswahlGeändert += new System.EventHandler(this.ucLager_AuswahlGeändert);
      // 
      // lLager
      // 
      this.lLager.AutoSize = true;
      this.lLager.Location = new System.Drawing.Point(12, 79);
      this.lLager.Name = "lLager";
      this.lLager.Size = new System.Drawing.Size(39, 15);
      this.lLager.TabIndex = 4;
      this.lLager.Text = "Lager";
      this.lLager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbHinweis
      // 
      this.tbHinweis.AcceptsReturn = true;
      this.tbHinweis.AcceptsTab = true;
      this.tbHinweis.BackColor = System.Drawing.Color.Beige;
      this.tbHinweis.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbHinweis.Location = new System.Drawing.Point(12, 12);
      this.tbHinweis.MaxLength = 65000;
      this.tbHinweis.Multiline = true;
      this.tbHinweis.Name = "tbHinweis";
      this.tbHinweis.Protected = true;
      this.tbHinweis.ReadOnly = true;
      this.tbHinweis.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.tbHinweis.Size = new System.Drawing.Size(483, 53);
      this.tbHinweis.TabForwardHandling = false;
      this.tbHinweis.TabIndex = 5;
      this.tbHinweis.TabStop = false;
      // 
      // laLagerPlatz
      // 
      this.laLagerPlatz.AutoSize = true;
      this.laLagerPlatz.Location = new System.Drawing.Point(12, 106);
      this.laLagerPlatz.Name = "laLagerPlatz";
      this.laLagerPlatz.Size = new System.Drawing.Size(64, 15);
      this.laLagerPlatz.TabIndex = 3;
      this.laLagerPlatz.Text = "Lagerplatz";
      this.laLagerPlatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cobLagerplatz
      // 
      this.cobLagerplatz.Location = new System.Drawing.Point(82, 103);
      this.cobLagerplatz.Name = "cobLagerplatz";
      this.cobLagerplatz.Size = new System.Drawing.Size(413, 23);
      this.cobLagerplatz.TabIndex = 1;
      // 
      // LagerauswahlDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(501, 177);
      this.Controls.Add(this.laLagerPlatz);
      this.Controls.Add(this.cobLagerplatz);
      this.Controls.Add(this.tbHinweis);
      this.Controls.Add(this.lLager);
      this.Controls.Add(this.ucLager);
      this.Name = "LagerauswahlDialog";
      this.Text = "Lagerauswahl";
      this.Controls.SetChildIndex(this.buttonPanel, 0);
      this.Controls.SetChildIndex(this.ucLager, 0);
      this.Controls.SetChildIndex(this.lLager, 0);
      this.Controls.SetChildIndex(this.tbHinweis, 0);
      this.Controls.SetChildIndex(this.cobLagerplatz, 0);
      this.Controls.SetChildIndex(this.laLagerPlatz, 0);
      this.buttonPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
