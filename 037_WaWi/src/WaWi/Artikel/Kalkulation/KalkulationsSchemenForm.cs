/*
 * Shows the stored calculation schemes in an editable list, lets the user add, edit and delete
 * them, and hands the selected scheme back to the caller. The constructor loads the price list
 * names and a fresh KalkulationsschemenCollection, then builds one row per scheme with the scheme
 * object kept in the row's Tag. When an article is given, it also shows a one-row preview of that
 * article's prices. Each add, edit or delete made here is followed by schemen.Save once the list
 * is updated. Selection changes recompute the preview from the selected scheme's calculation type
 * and set whether OK is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Artikel.Kalkulation;

public class KalkulationsSchemenForm : FenvitoDialog
{
    /// <summary>
    /// Article whose prices are previewed. It is null when the form is opened without one, which
    /// hides the preview and makes the selection handler return at once.
    /// </summary>
    private BasisArtikel basisartikel;

    private KalkulationsschemenCollection schemen;

    private IContainer components;

    private ColumnHeader columnHeader1;

    private ColumnHeader columnHeader2;

    private ColumnHeader columnHeader3;

    private ColumnHeader columnHeader4;

    private ColumnHeader columnHeader5;

    private ColumnHeader columnHeader6;

    private FenvitoListView lvPreview;

    private EditableListView lvKalkulationsschemen;

    private ColumnHeader chBez;

    private ColumnHeader chKalkulationsart;

    private ColumnHeader chPL1;

    private ColumnHeader chPL2;

    private ColumnHeader chPL3;

    private ColumnHeader chPL4;

    private ColumnHeader chPL5;

    private ColumnHeader chPL6;

    private FenvitoLabel laPreview;

    private FenvitoLabel laGewinnUndRisiko;

    private GroupBox groupBox1;

    private Panel panel1;

    private FenvitoSplitter fenvitoSplitter1;

    private Panel panel2;

    /// <summary>
    /// Scheme stored in the Tag of the first selected row, or null when nothing is selected.
    /// </summary>
    public Kalkulationsschema Kalkulationsschema
    {
        get
        {
            if (lvKalkulationsschemen.SelectedItems.Count == 0)
            {
                return null;
            }
            return (Kalkulationsschema)lvKalkulationsschemen.SelectedItems[0].Tag;
        }
    }

    /// <summary>
    /// Turns the dialog into a view-only list: the cancel button becomes a close button and OK is
    /// hidden.
    /// </summary>
    public void KeinÜbernehmenModus()
    {
        AbbrechenButton.Text = Sprachtools.Translate("Schließen");
        OkButton.Hide();
    }

    public KalkulationsSchemenForm(BasisArtikel basisartikel)
    {
        InitializeComponent();
        // The stock settings are reloaded only when a user is set. Otherwise the price list names
        // come from GetEinrichtung without a reload.
        if (User.Current != null)
        {
            LagerEinrichtung.GetEinrichtung().Reload();
        }
        string[] preislisten = LagerEinrichtung.GetEinrichtung().Preislisten;
        if (basisartikel == null)
        {
            laPreview.Visible = false;
            lvPreview.Visible = false;
            // Gives the scheme list the room the hidden preview would have taken.
            panel1.Height += 128;
        }
        else
        {
            this.basisartikel = basisartikel;
            // Created with one string per preview column so that SubItems[i] exists before it is
            // filled. Column i and sub-item i both stand for price list i.
            ListViewItem listViewItem = new ListViewItem(new string[lvPreview.Columns.Count]);
            for (int i = 0; i < preislisten.Length; i++)
            {
                lvPreview.Columns[i].Text = preislisten[i];
                listViewItem.SubItems[i].Text = basisartikel.DefaultVariante.PreisListe[i].ToString("n2");
            }
            lvPreview.Items.Add(listViewItem);
        }
        for (int j = 0; j < preislisten.Length; j++)
        {
            // Price list columns follow the name and calculation type columns, so price list j
            // goes to column chPL1.Index + j; for example, j = 0 lands at index 2.
            lvKalkulationsschemen.Columns[j + chPL1.Index].Text = preislisten[j];
        }
        schemen = new KalkulationsschemenCollection();
        List<ListViewItem> list = new List<ListViewItem>();
        foreach (Kalkulationsschema schema in schemen)
        {
            ListViewItem listViewItem2 = new ListViewItem(new string[lvKalkulationsschemen.Columns.Count]);
            listViewItem2.Tag = schema;
            UpdateListViewItem(listViewItem2);
            list.Add(listViewItem2);
        }
        lvKalkulationsschemen.Empty();
        lvKalkulationsschemen.Items.AddRange(list.ToArray());
        // Runs the selection logic once so the OK state and the preview match the initial
        // selection.
        lvKalkulationsschemen_SelectedIndexChanged(this, EventArgs.Empty);
        laGewinnUndRisiko.Text = Sprachtools.Translate("Gewinn- und Risikozuschlag: ") + LagerEinrichtung.GetEinrichtung().GewinnUndRisikoZuschlag.ToString("n2");
    }

    private void lvKalkulationsschemen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
    {
        if (lvKalkulationsschemen.SelectedItems.Count != 0)
        {
            using KalkulationsschemaDlg kalkulationsschemaDlg = new KalkulationsschemaDlg((Kalkulationsschema)lvKalkulationsschemen.SelectedItems[0].Tag);
            // The row is refreshed from the same scheme object that was passed to the dialog, so
            // changes made on that instance show up. Nothing is saved on cancel.
            if (kalkulationsschemaDlg.ShowDialog(this) == DialogResult.OK)
            {
                UpdateListViewItem(lvKalkulationsschemen.SelectedItems[0]);
                schemen.Save();
                lvKalkulationsschemen_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Writes the name, the calculation type and Werte[0] to Werte[5] into the row. Sub-items are
    /// addressed by ColumnHeader.Index, which is the position in the Columns collection and does
    /// not change when the user reorders columns on screen.
    /// </summary>
    private void UpdateListViewItem(ListViewItem lvi)
    {
        Kalkulationsschema kalkulationsschema = (Kalkulationsschema)lvi.Tag;
        lvi.SubItems[chBez.Index].Text = kalkulationsschema.Bezeichnung;
        lvi.SubItems[chKalkulationsart.Index].Text = kalkulationsschema.KalkulationsArt.ToString();
        lvi.SubItems[chPL1.Index].Text = Format.NKSMinAnzeige(kalkulationsschema.Werte[0]);
        lvi.SubItems[chPL2.Index].Text = Format.NKSMinAnzeige(kalkulationsschema.Werte[1]);
        lvi.SubItems[chPL3.Index].Text = Format.NKSMinAnzeige(kalkulationsschema.Werte[2]);
        lvi.SubItems[chPL4.Index].Text = Format.NKSMinAnzeige(kalkulationsschema.Werte[3]);
        lvi.SubItems[chPL5.Index].Text = Format.NKSMinAnzeige(kalkulationsschema.Werte[4]);
        lvi.SubItems[chPL6.Index].Text = Format.NKSMinAnzeige(kalkulationsschema.Werte[5]);
    }

    private ListViewItem InsertListViewItem(Kalkulationsschema schema)
    {
        ListViewItem listViewItem = new ListViewItem(new string[lvKalkulationsschemen.Columns.Count]);
        listViewItem.Tag = schema;
        UpdateListViewItem(listViewItem);
        lvKalkulationsschemen.Items.Add(listViewItem);
        return listViewItem;
    }

    private void lvKalkulationsschemen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
    {
        // The new scheme is built against the shared collection before the dialog opens. If the
        // dialog is not confirmed, Delete is called on it and no Save follows.
        Kalkulationsschema kalkulationsschema = new Kalkulationsschema(schemen);
        using KalkulationsschemaDlg kalkulationsschemaDlg = new KalkulationsschemaDlg(kalkulationsschema);
        if (kalkulationsschemaDlg.ShowDialog(this) == DialogResult.OK)
        {
            InsertListViewItem(kalkulationsschema);
            schemen.Save();
        }
        else
        {
            kalkulationsschema.Delete();
        }
    }

    private void lvKalkulationsschemen_ItemLöschen(object sender, ListViewEditEventArgs e)
    {
        if (lvKalkulationsschemen.SelectedItems.Count != 0 && MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie dieses Kalkulationsschema löschen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel) == DialogResult.OK)
        {
            Kalkulationsschema kalkulationsschema = (Kalkulationsschema)lvKalkulationsschemen.SelectedItems[0].Tag;
            kalkulationsschema.Delete();
            // The row is found by its Tag, removed, and only then is the collection saved.
            lvKalkulationsschemen.FindByTag(kalkulationsschema).Remove();
            schemen.Save();
        }
    }

    private void lvKalkulationsschemen_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (basisartikel == null)
        {
            return;
        }
        // The editable list's NeuItem row is excluded, so selecting it disables OK and leaves the
        // preview unchanged.
        if (lvKalkulationsschemen.SelectedItems.Count != 0 && lvKalkulationsschemen.SelectedItems[0] != lvKalkulationsschemen.NeuItem)
        {
            OkButton.Enabled = true;
            // Copies the six values into a new array, so Anwenden receives its own array rather
            // than Werte. Its result supplies one price per preview column.
            decimal[] array = new decimal[6];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = Kalkulationsschema.Werte[i];
            }
            decimal[] array2 = Kalkulationsschema.KalkulationsArt.Anwenden(basisartikel, array);
            for (int j = 0; j < array2.Length; j++)
            {
                lvPreview.Items[0].SubItems[j].Text = array2[j].ToString("n2");
            }
        }
        else
        {
            OkButton.Enabled = false;
        }
    }

    public Kalkulationsschema PreferredKalkulationsSchema
    {
        set
        {
            // Selects, focuses and scrolls to the first row whose scheme has the same ID as value.
            // Rows with a null Tag are skipped, and without a match the selection stays as it was.
            foreach (ListViewItem item in lvKalkulationsschemen.Items)
            {
                if (item.Tag != null && (item.Tag as Kalkulationsschema).ID == value.ID)
                {
                    item.Focused = true;
                    item.Selected = true;
                    lvKalkulationsschemen.EnsureVisible(item.Index);
                    break;
                }
            }
        }
    }

    //Form-Designer-Methoden

    protected override void Dispose(bool disposing) {
        if( disposing ) {
            if(components != null) {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region Vom Windows Form-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
        this.lvPreview = new WindowsControlLibrary.FenvitoListView();
        this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
        this.laPreview = new WindowsControlLibrary.FenvitoLabel();
        this.lvKalkulationsschemen = new WindowsControlLibrary.SpecialControls.EditableListView();
        this.chBez = new System.Windows.Forms.ColumnHeader();
        this.chKalkulationsart = new System.Windows.Forms.ColumnHeader();
        this.chPL1 = new System.Windows.Forms.ColumnHeader();
        this.chPL2 = new System.Windows.Forms.ColumnHeader();
        this.chPL3 = new System.Windows.Forms.ColumnHeader();
        this.chPL4 = new System.Windows.Forms.ColumnHeader();
        this.chPL5 = new System.Windows.Forms.ColumnHeader();
        this.chPL6 = new System.Windows.Forms.ColumnHeader();
        this.laGewinnUndRisiko = new WindowsControlLibrary.FenvitoLabel();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.panel2 = new System.Windows.Forms.Panel();
        this.fenvitoSplitter1 = new WindowsControlLibrary.BaseControls.FenvitoSplitter();
        this.panel1 = new System.Windows.Forms.Panel();
        this.buttonPanel.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // buAbbrechen
        // 
        this.buAbbrechen.Location = new System.Drawing.Point(498, 8);
        // 
        // buOK
        // 
        this.buOK.Location = new System.Drawing.Point(410, 8);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 272);
        this.buttonPanel.Size = new System.Drawing.Size(584, 40);
        // 
        // lvPreview
        // 
        this.lvPreview.AllowColumnReorder = true;
        this.lvPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lvPreview.BackColor = System.Drawing.SystemColors.Window;
        this.lvPreview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
        this.lvPreview.EnableColorListView = true;
        this.lvPreview.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lvPreview.FullRowSelect = true;
        this.lvPreview.GridLines = true;
        this.lvPreview.Location = new System.Drawing.Point(0, 31);
        this.lvPreview.Name = "lvPreview";
        this.lvPreview.Protected = false;
        this.lvPreview.Size = new System.Drawing.Size(571, 107);
        this.lvPreview.SpalteAnpassen = true;
        this.lvPreview.SpaltenGeschützt = new int[6];
        this.lvPreview.TabIndex = 3;
        this.lvPreview.UseCompatibleStateImageBehavior = false;
        this.lvPreview.View = System.Windows.Forms.View.Details;
        // 
        // columnHeader1
        // 
        this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.columnHeader1.Width = 116;
        // 
        // columnHeader2
        // 
        this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.columnHeader2.Width = 115;
        // 
        // columnHeader3
        // 
        this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.columnHeader3.Width = 117;
        // 
        // columnHeader4
        // 
        this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.columnHeader4.Width = 116;
        // 
        // columnHeader5
        // 
        this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.columnHeader5.Width = 123;
        // 
        // columnHeader6
        // 
        this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.columnHeader6.Width = 118;
        // 
        // laPreview
        // 
        this.laPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.laPreview.Location = new System.Drawing.Point(3, 3);
        this.laPreview.Name = "laPreview";
        this.laPreview.Size = new System.Drawing.Size(204, 26);
        this.laPreview.TabIndex = 4;
        this.laPreview.Text = "Preisvorschau";
        this.laPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lvKalkulationsschemen
        // 
        this.lvKalkulationsschemen.AllowColumnReorder = true;
        this.lvKalkulationsschemen.BackColor = System.Drawing.SystemColors.Window;
        this.lvKalkulationsschemen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBez,
            this.chKalkulationsart,
            this.chPL1,
            this.chPL2,
            this.chPL3,
            this.chPL4,
            this.chPL5,
            this.chPL6});
        this.lvKalkulationsschemen.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvKalkulationsschemen.EnableColorListView = true;
        this.lvKalkulationsschemen.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lvKalkulationsschemen.FullRowSelect = true;
        this.lvKalkulationsschemen.GridLines = true;
        this.lvKalkulationsschemen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.EditieroMode;
        this.lvKalkulationsschemen.Location = new System.Drawing.Point(0, 0);
        this.lvKalkulationsschemen.Name = "lvKalkulationsschemen";
        this.lvKalkulationsschemen.Protected = false;
        this.lvKalkulationsschemen.Size = new System.Drawing.Size(574, 96);
        this.lvKalkulationsschemen.SpalteAnpassen = true;
        this.lvKalkulationsschemen.SpaltenGeschützt = new int[8];
        this.lvKalkulationsschemen.TabIndex = 5;
        this.lvKalkulationsschemen.UseCompatibleStateImageBehavior = false;
        this.lvKalkulationsschemen.View = System.Windows.Forms.View.Details;
        this.lvKalkulationsschemen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKalkulationsschemen_ItemLöschen);
        this.lvKalkulationsschemen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKalkulationsschemen_ItemBearbeiten);
        this.lvKalkulationsschemen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKalkulationsschemen_ItemHinzufügen);
        this.lvKalkulationsschemen.SelectedIndexChanged += new System.EventHandler(this.lvKalkulationsschemen_SelectedIndexChanged);
        // 
        // chBez
        // 
        this.chBez.Text = "Bezeichnung";
        this.chBez.Width = 123;
        // 
        // chKalkulationsart
        // 
        this.chKalkulationsart.Text = "Kalkulationsart";
        this.chKalkulationsart.Width = 125;
        // 
        // chPL1
        // 
        this.chPL1.Text = "PL1";
        this.chPL1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.chPL1.Width = 74;
        // 
        // chPL2
        // 
        this.chPL2.Text = "PL2";
        this.chPL2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.chPL2.Width = 75;
        // 
        // chPL3
        // 
        this.chPL3.Text = "PL3";
        this.chPL3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.chPL3.Width = 80;
        // 
        // chPL4
        // 
        this.chPL4.Text = "PL4";
        this.chPL4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.chPL4.Width = 77;
        // 
        // chPL5
        // 
        this.chPL5.Text = "PL5";
        this.chPL5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.chPL5.Width = 77;
        // 
        // chPL6
        // 
        this.chPL6.Text = "PL6";
        this.chPL6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.chPL6.Width = 74;
        // 
        // laGewinnUndRisiko
        // 
        this.laGewinnUndRisiko.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.laGewinnUndRisiko.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.laGewinnUndRisiko.Location = new System.Drawing.Point(375, 3);
        this.laGewinnUndRisiko.Name = "laGewinnUndRisiko";
        this.laGewinnUndRisiko.Size = new System.Drawing.Size(192, 25);
        this.laGewinnUndRisiko.TabIndex = 1008;
        this.laGewinnUndRisiko.Text = "Gewinn- und Risikozuschlag: ";
        this.laGewinnUndRisiko.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // groupBox1
        // 
        this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.groupBox1.Controls.Add(this.panel2);
        this.groupBox1.Controls.Add(this.fenvitoSplitter1);
        this.groupBox1.Controls.Add(this.panel1);
        this.groupBox1.Location = new System.Drawing.Point(2, 0);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(580, 272);
        this.groupBox1.TabIndex = 1009;
        this.groupBox1.TabStop = false;
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.laGewinnUndRisiko);
        this.panel2.Controls.Add(this.lvPreview);
        this.panel2.Controls.Add(this.laPreview);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel2.Location = new System.Drawing.Point(3, 128);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(574, 141);
        this.panel2.TabIndex = 1011;
        // 
        // fenvitoSplitter1
        // 
        this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
        this.fenvitoSplitter1.Location = new System.Drawing.Point(3, 113);
        this.fenvitoSplitter1.MinExtra = 50;
        this.fenvitoSplitter1.MinSize = 50;
        this.fenvitoSplitter1.Name = "fenvitoSplitter1";
        this.fenvitoSplitter1.Size = new System.Drawing.Size(574, 15);
        this.fenvitoSplitter1.TabIndex = 1010;
        this.fenvitoSplitter1.TabStop = false;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.lvKalkulationsschemen);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel1.Location = new System.Drawing.Point(3, 17);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(574, 96);
        this.panel1.TabIndex = 1009;
        // 
        // KalkulationsSchemenForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
        this.ClientSize = new System.Drawing.Size(584, 312);
        this.Controls.Add(this.groupBox1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
        this.MinimumSize = new System.Drawing.Size(600, 350);
        this.Name = "KalkulationsSchemenForm";
        this.Text = "Kalkulationsschemen";
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.groupBox1, 0);
        this.buttonPanel.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
}
