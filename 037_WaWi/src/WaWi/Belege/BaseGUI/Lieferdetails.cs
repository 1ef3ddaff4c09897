/*
 * Shows a resizable dialog listing article positions that cannot currently be delivered in full,
 * or explains in a message box why no such list is needed. Both VerfügbarkeitAnzeigen overloads
 * skip positions whose AbgerufeneMenge equals Menge and pass the others to
 * Belege.LieferfähigkeitTesten, which fills the list view exposed as ActiveListView. The dialog
 * opens modally only if that list has rows afterwards. The collection overload also collects the
 * numbers of positions it cannot test and adds translated notes about them.
 */
using System;
using System.Windows.Forms;

namespace WaWi.Belege.BaseGUI
{

public class Lieferdetails : WindowsControlLibrary.Base.ZephirBaseDialog
{
    private System.ComponentModel.IContainer components;

    public Lieferdetails()
    {
        InitializeComponent();
    }

    private WindowsControlLibrary.BaseControls.ZephirLabel laHinweis;
    private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvLieferdetails;
    private WindowsControlLibrary.BaseControls.ZephirButton buOK;
    private ColumnHeader chPosition;
    private ColumnHeader chArtikelnummer;
    private ColumnHeader chBezeichnung;
    private ColumnHeader chBestand;
    private ColumnHeader chBestellt;
    private ColumnHeader chVerfügt;
    private ColumnHeader chReserviert;
    private ColumnHeader chInProduktion;
    /// <summary>
    /// LieferfähigkeitTesten receives this list and adds its rows to it; the item count afterwards
    /// decides whether the dialog is shown.
    /// </summary>
    public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
    {
        get
        {
            return lvLieferdetails;
        }
    }

    private void buOK_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    // Abbrechen-Taste
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Escape closes the dialog like the OK button, and returning true stops further handling
        // of the key.
        if (keyData == Keys.Escape)
        {
            this.Close();
            return true;
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    // Zeigt ein Lieferfähigkeitskontrollfester an, falls die AusgewählteArtikelPosition nur teilweise lieferfähig ist.
    public void VerfügbarkeitAnzeigen(IWin32Window owner, WaWi.Belege.Interfaces.IArtikelPosition AusgewählteArtikelPosition)
    {
        // Stays true only if the quantities match; it then picks the "already transferred" text,
        // otherwise the "fully deliverable" one.
        bool Lieferfähig = true;
        if (AusgewählteArtikelPosition == null)
            return;

        // Example: with Menge 10 and AbgerufeneMenge 10 nothing is tested and the message says the
        // position is already transferred. With AbgerufeneMenge 4 it is tested, and if no row is
        // added the message says it is fully deliverable.
        if (AusgewählteArtikelPosition.AbgerufeneMenge != AusgewählteArtikelPosition.Menge)
        {
            Lieferfähig = false;
            // The reference date comes from the database connection, not the local clock.
            WaWi.Belege.Base.Belege.LieferfähigkeitTesten(AusgewählteArtikelPosition, WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime(), ActiveListView);
            if (ActiveListView.Items.Count > 0)
            {
                // A null owner falls back to the main window, and the return skips the message
                // box.
                this.ShowDialog(owner ?? WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow);
                return;
            }
        }

        // Keine Positionen sind relevant geworden
        MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Lieferfähig ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Position ist bereits überführt.") : WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Position ist komplett lieferbar."), WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferdetails"));
    }

    // Zeigt ein Lieferfähigkeitskontrollfenster zu mehreren ArtikelPositionen an
    public void VerfügbarkeitAnzeigen(IWin32Window owner, Belege.Base.ArtikelPositionsCollection ArtikelPositionen)
    {
        bool Lieferfähig = true;

        string PositionenMitUnbekanntemArtikel = "";
        string PositionenOhneStammartikel = "";

        foreach (WaWi.Belege.Interfaces.IArtikelPosition AusgewählteArtikelPosition in ArtikelPositionen)
        {
            if (AusgewählteArtikelPosition.Menge != AusgewählteArtikelPosition.AbgerufeneMenge)
            {
                Lieferfähig = false;

                // Positions with neither an article nor a parts list cannot be tested, so they
                // only go into one of the two note lists.
                if (AusgewählteArtikelPosition.Artikel == null && AusgewählteArtikelPosition.Stückliste == null)
                {
                    // A supplier article without a master article counts as a catalog article.
                    // Other untested positions count as unknown articles unless their article
                    // number is "*", which gets no note.
                    if (AusgewählteArtikelPosition.Lieferantenartikel != null && AusgewählteArtikelPosition.Lieferantenartikel.Artikel == null)
                    {
                        // Builds a comma-separated list, for example "3, 7".
                        if (PositionenOhneStammartikel != "")
                            PositionenOhneStammartikel += ", ";
                        PositionenOhneStammartikel += AusgewählteArtikelPosition.BelegPositionsNummer;
                    }
                    else
                    {
                        if (!AusgewählteArtikelPosition.ArtikelNummer.Equals("*"))
                        {
                            if (PositionenMitUnbekanntemArtikel != "")
                                PositionenMitUnbekanntemArtikel += ", ";
                            PositionenMitUnbekanntemArtikel += AusgewählteArtikelPosition.BelegPositionsNummer;
                        }
                    }
                }
                else
                    WaWi.Belege.Base.Belege.LieferfähigkeitTesten(AusgewählteArtikelPosition, WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime(), ActiveListView);
            }
        }

        string zusatztext = "";
        // An empty collection also leaves Lieferfähig true, so it reports that all positions are
        // already transferred.
        if (Lieferfähig) // Alle Positionen überführt...
            zusatztext = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle Positionen sind bereits überführt.");

        else if (ActiveListView.Items.Count == 0) // nicht Lieferfähig, aber ListView leer.
            zusatztext = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle Positionen sind verfügbar.");

        else // nicht Lieferfähig, also ListView gefüllt ist.
            this.ShowDialog(owner ?? WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow);

        // If the dialog was shown, zusatztext is still empty here. Any notes then appear in a
        // separate message box after the dialog closes. Each note is separated from earlier text
        // by a blank line.
        if (PositionenMitUnbekanntemArtikel != "")
        {
            if (zusatztext != "")
                zusatztext += "\r\n\r\n";
            zusatztext += WindowsControlLibrary.Globalization.Sprachtools.Translate("Hinweis: Die Artikel auf den Positionen {0} sind im Artikelstamm nicht mehr vorhanden und werden als verfügbar angenommen.", PositionenMitUnbekanntemArtikel);
        }

        if (PositionenOhneStammartikel != "")
        {
            if (zusatztext != "")
                zusatztext += "\r\n\r\n";
            zusatztext += WindowsControlLibrary.Globalization.Sprachtools.Translate("Hinweis: Die Katalogartikel auf den Positionen {0} haben keinen Stammartikel und werden als verfügbar angenommen.", PositionenOhneStammartikel);

        }

        // No message box appears when there is no text, for example after the dialog was shown and
        // nothing needed a note.
        if (zusatztext != "")
            MessageBox.Show(owner ?? WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, zusatztext, WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferdetails"), MessageBoxButtons.OK);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The list view is anchored on all sides so it grows with the window. The OK button is
    /// anchored to the bottom edge, and MinimumSize keeps both usable.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lieferdetails));
        this.laHinweis = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.lvLieferdetails = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
        this.chPosition = new System.Windows.Forms.ColumnHeader();
        this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
        this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
        this.chBestand = new System.Windows.Forms.ColumnHeader();
        this.chBestellt = new System.Windows.Forms.ColumnHeader();
        this.chVerfügt = new System.Windows.Forms.ColumnHeader();
        this.chReserviert = new System.Windows.Forms.ColumnHeader();
        this.chInProduktion = new System.Windows.Forms.ColumnHeader();
        this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
        this.SuspendLayout();

        // laHinweis
        this.laHinweis.AutoSize = true;
        this.laHinweis.Location = new System.Drawing.Point(12, 21);
        this.laHinweis.Name = "laHinweis";
        this.laHinweis.Size = new System.Drawing.Size(310, 15);
        this.laHinweis.TabIndex = 0;
        this.laHinweis.Text = "Folgende Positionen stehen aktuell nicht zur Verfügung:";
        this.laHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        // lvLieferdetails
        this.lvLieferdetails.AllowColumnReorder = true;
        this.lvLieferdetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
    | System.Windows.Forms.AnchorStyles.Left)
    | System.Windows.Forms.AnchorStyles.Right)));
        this.lvLieferdetails.BackColor = System.Drawing.SystemColors.Window;
        this.lvLieferdetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
    this.chPosition,
    this.chArtikelnummer,
    this.chBezeichnung,
    this.chBestand,
    this.chBestellt,
    this.chVerfügt,
    this.chReserviert,
    this.chInProduktion});
        this.lvLieferdetails.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lvLieferdetails.FullRowSelect = true;
        this.lvLieferdetails.GridLines = true;
        this.lvLieferdetails.HideSelection = false;
        this.lvLieferdetails.Location = new System.Drawing.Point(15, 62);
        this.lvLieferdetails.Name = "lvLieferdetails";
        this.lvLieferdetails.Protected = false;
        this.lvLieferdetails.Size = new System.Drawing.Size(405, 164);
        this.lvLieferdetails.TabIndex = 1;
        this.lvLieferdetails.UseCompatibleStateImageBehavior = false;
        this.lvLieferdetails.View = System.Windows.Forms.View.Details;

        // chPosition
        this.chPosition.Text = "Pos";
        this.chPosition.Width = 37;
        // chArtikelnummer
        this.chArtikelnummer.Text = "Art.-Nr.";
        this.chArtikelnummer.Width = 53;
        // chBezeichnung
        this.chBezeichnung.Text = "Bezeichnung";
        this.chBezeichnung.Width = 131;
        // chBestand
        this.chBestand.Text = "Bestand";
        // chBestellt
        this.chBestellt.Text = "Bestellt";
        // chVerfügt
        this.chVerfügt.Text = "Verfügt";
        // chReserviert
        this.chReserviert.Text = "Reserviert";
        // chInProduktion
        this.chInProduktion.Text = "Produktion";

        // buOK
        this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.buOK.Location = new System.Drawing.Point(180, 232);
        this.buOK.Name = "buOK";
        this.buOK.Size = new System.Drawing.Size(76, 23);
        this.buOK.TabIndex = 2;
        this.buOK.Text = "OK";
        this.buOK.UseVisualStyleBackColor = true;
        this.buOK.Click += new System.EventHandler(this.buOK_Click);

        // Lieferdetails
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(430, 267);
        this.Controls.Add(this.buOK);
        this.Controls.Add(this.lvLieferdetails);
        this.Controls.Add(this.laHinweis);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(438, 294);
        this.Name = "Lieferdetails";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        this.Text = "Lieferdetails";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}
