/*
 * Lists technology responsibility areas that are still open and lets a permitted user open the
 * selected technology for editing. Each load calls
 * VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht, passing the current user when the
 * checkbox is ticked and null otherwise. FillListView then rebuilds the list view with one row per
 * result, and each row's Tag holds its technology ID. Editing, whether from the toolbar, the list
 * or the base form, goes through BearbeitenTechnologie, which reloads the whole list after the
 * dialog closes. The toolbar drops the save, delete, new and discard items and adds a refresh
 * button that repeats the load.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using PPS.Planung.Technologien.Controls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Properties;
using CallaTia;

#endregion

namespace PPS.Planung.Technologien.Verantwortungsbereich;

public class VerantwortungsBereichÜbersicht : ZephirBaseForm2
{
    /// <summary>
    /// Result of the last load, replaced on every Init. FillListView casts each element to
    /// VerantwortBereicheÜbersicht.
    /// </summary>
    private ArrayList verantBereiche;
    private ColumnHeader chBearbeiterBereich;

    private ColumnHeader chLetzterBearbeiter;

    private ColumnHeader chTechnologieBezeichnung;

    private ColumnHeader chTechnologieNummer;

    private ColumnHeader chTätigkeit;

    private ColumnHeader chletzteAenderung;
    private IContainer components;

    private ImageList imageList1;

    private GroupBox groupBox2;

    private GroupBox groupBox1;

    /// <summary>
    /// Set only in the constructor, after Initialize. Init passes it as the filter when the
    /// checkbox is ticked.
    /// </summary>
    private User user;
    private ZephirListView lvVerantwortBereiche;
    private ZephirCheckBox ucAuswahlAlle;

    private ToolStripButton tsAktualisieren;

    public VerantwortungsBereichÜbersicht()
        : base(User.Current, LizenzTyp.Technologie, "53")
    {
        InitializeComponent();

        // Without a current user the toolbar setup and loading are skipped, so the form stays
        // empty and user stays null.
        if (User.Current == null)
        {
            return;
        }

        // Initialize first rearranges the toolbar and resets the checkbox. Init then runs the
        // first load once user is set.
        Initialize();
        user = User.Current;

        Init();
    }

    /// <summary>
    /// Returning null means the base form has no record of its own for this overview.
    /// </summary>
    protected override IDatensatz Datensatz
    {
        get { return null; }
    }

    private void AddListViewItem(VerantwortBereicheÜbersicht VB)
    {
        // Sub-items are pre-sized to the column count so each value can be placed by its column's
        // Index, which keeps working when columns are reordered.
        var item = new ListViewItem(new string[lvVerantwortBereiche.Columns.Count]);
        item.SubItems[chTechnologieNummer.Index].Text = VB.TechnologieNummer;
        item.SubItems[chTechnologieBezeichnung.Index].Text = VB.TechnologieBezeichnung;
        item.SubItems[chLetzterBearbeiter.Index].Text =
            Sprachtools.Translate("{0} {1}", VB.VNameLetzterBearbeiter, VB.NameLetzterBearbeiter);
        // Only the date part is shown, in the current culture's short date format, so the time of
        // day is dropped.
        item.SubItems[chletzteAenderung.Index].Text = VB.TechAngelegtDatum.Date.ToShortDateString();
        item.SubItems[chTätigkeit.Index].Text = VB.VerantwortbereichTätigkeit;

        // Assignee and area are joined with a slash only when both are non-empty; if both are
        // empty the cell stays blank.
        if (VB.BearbeiterVollname != null && VB.BearbeiterVollname != "" && VB.BereichBezeichnung != null &&
            VB.BereichBezeichnung != "")
        {
            item.SubItems[chBearbeiterBereich.Index].Text =
                Sprachtools.Translate("{0} / {1}", VB.BearbeiterVollname, VB.BereichBezeichnung);
        }
        else if (VB.BearbeiterVollname != null && VB.BearbeiterVollname != "")
        {
            item.SubItems[chBearbeiterBereich.Index].Text = VB.BearbeiterVollname;
        }
        else if (VB.BereichBezeichnung != null && VB.BereichBezeichnung != "")
        {
            item.SubItems[chBearbeiterBereich.Index].Text = VB.BereichBezeichnung;
        }

        item.Tag = VB.TechnologieID;

        // Each row gets its own update block, so filling n rows runs n BeginUpdate/EndUpdate
        // pairs.
        lvVerantwortBereiche.BeginUpdate();
        lvVerantwortBereiche.Items.Add(item);
        lvVerantwortBereiche.EndUpdate();
    }

    /// <summary>
    /// Refresh simply repeats Init, which reads the checkbox's current state again.
    /// </summary>
    private void Aktualisieren()
    {
        Init();
    }

    protected override void Bearbeiten()
    {
        BearbeitenTechnologie();
    }

    private void BearbeitenTechnologie()
    {
        // only where Technologien' Bearbeiten would be on (the same role and licence)
        if (lvVerantwortBereiche.SelectedItems.Count > 0 && PermSet.Edit)
        {
            // The row tag holds the technology ID, so the cast relies on every row being added by
            // AddListViewItem.
            var tech = new Technologie((int)lvVerantwortBereiche.SelectedItems[0].Tag);

            try
            {
                // Edit mode is taken before the dialog opens; on any exception it is left again so
                // the technology stays unlocked.
                tech.QueryEditmode();

                using (var f = new TechnologieEditForm(tech))
                {
                    f.ShowDialog(this);
                }

                // Reloads the whole list after the dialog closes, because the edited technology
                // may now have a different editor, task or closed area.
                Aktualisieren();
            }
            catch (ApplicationException exc)
            {
                tech.LeaveEditmode();
                ZephirEvents.Notification(exc);
            }
            catch (Exception)
            {
                tech.LeaveEditmode();
                ZephirEvents.Notification(Sprachtools.Translate(
                    "#PPS001 Es ist ein Fehler während des Öffnens der Technologie aufgetreten!"));
            }
        }
    }

    /// <summary>
    /// Empty runs before the loop, so a reload replaces the rows instead of adding to them. An
    /// empty result leaves the list blank.
    /// </summary>
    private void FillListView()
    {
        lvVerantwortBereiche.Empty();

        foreach (VerantwortBereicheÜbersicht vb in verantBereiche)
        {
            AddListViewItem(vb);
        }
    }

    private void Init()
    {
        tsBearbeiten.ToolTipText = Sprachtools.Translate("F4 - Öffnet die ausgewählte Technologie");

        // Checked means only the current user's areas: the user is passed as the filter, while
        // null asks for all open areas.
        if (ucAuswahlAlle.Checked)
        {
            // For example, with the box ticked only entries filtered by this user are fetched.
            // Unticking it reloads the list with null and shows all of them.
            verantBereiche = VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(user);
        }
        else
        {
            verantBereiche = VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(null);
        }

        FillListView();
        UpdateButtons();
    }

    private void Initialize()
    {
        // The base form is set up without any record data, which fits Datensatz returning null.
        InitZephirBaseClass(null, null, false);

        //nicht benötigte Toolbaritems entfernen
        toolStripBase.Items.Remove(tsSpeichern);
        toolStripBase.Items.Remove(tsLöschen);
        toolStripBase.Items.Remove(tsNeu);
        toolStripBase.Items.Remove(tsVerwerfen);

        //benötigte Toolbaritems einfügen
        toolStripBase.Items.Insert(2, tsAktualisieren);

        // Initialize runs before user is assigned, and Init is called explicitly afterwards, so
        // the first load never depends on this change event.
        ucAuswahlAlle.Checked = false;
    }

    protected override void Neu()
    {
    }

    /// <summary>
    /// Edit is enabled only when a row is selected and the permission set allows editing. Without a
    /// selection the permission is not checked at all.
    /// </summary>
    protected override void UpdateButtons()
    {
        if (lvVerantwortBereiche.SelectedItems.Count > 0)
        {
            tsBearbeiten.Enabled = PermSet.Edit;
        }
        else
        {
            tsBearbeiten.Enabled = false;
        }
    }

    /// <summary>
    /// Activating a row (double-click or Enter) opens the same edit path as the toolbar button.
    /// </summary>
    private void lvVerantwortBereiche_ItemActivate(object sender, EventArgs e)
    {
        BearbeitenTechnologie();
    }

    private void lvVerantwortBereiche_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateButtons();
    }

    protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
    {
        // The base form does not know the refresh button, so it is handled here. Every other
        // toolbar item goes on to the base handler.
        if (e.ClickedItem == tsAktualisieren)
        {
            Aktualisieren();
        }
        else
        {
            base.OnToolstripItemClick(e);
        }
    }

    private void ucAuswahlAlle_CheckedChanged(object sender, EventArgs e)
    {
        // Every toggle fetches the data again at once, and nothing is cached between the two
        // filter states.
        Init();
    }

    #region Starthilfe

    [System.Diagnostics.DebuggerStepThrough]
    protected override void Dispose(bool disposing)
    {
        // components owns imageList1, so disposing it releases the image list as well.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and adds the six columns in display order. The last SetChildIndex calls
    /// move toolStripBase to the top of the z-order, above the group boxes and base buttons.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(VerantwortungsBereichÜbersicht));
        lvVerantwortBereiche = new ZephirListView();
        chTechnologieNummer = new ColumnHeader();
        chTechnologieBezeichnung = new ColumnHeader();
        chLetzterBearbeiter = new ColumnHeader();
        chletzteAenderung = new ColumnHeader();
        chTätigkeit = new ColumnHeader();
        chBearbeiterBereich = new ColumnHeader();
        imageList1 = new ImageList(components);
        groupBox2 = new GroupBox();
        groupBox1 = new GroupBox();
        ucAuswahlAlle = new ZephirCheckBox();
        tsAktualisieren = new ToolStripButton();
        groupBox2.SuspendLayout();
        groupBox1.SuspendLayout();
        SuspendLayout();
        
        // 
        // tsAktualisieren
        // 
        tsAktualisieren.AutoSize = false;
        tsAktualisieren.Image = Resources.reload;
        tsAktualisieren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
        tsAktualisieren.ImageScaling = ToolStripItemImageScaling.None;
        tsAktualisieren.ImageTransparentColor = System.Drawing.Color.Magenta;
        tsAktualisieren.Name = "tsAktualisieren";
        tsAktualisieren.Size = new System.Drawing.Size(70, 36);
        tsAktualisieren.Text = "Auswerten";
        tsAktualisieren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        tsAktualisieren.TextImageRelation = TextImageRelation.Overlay;
        tsAktualisieren.ToolTipText = "Aktualisiert die angezeigten Daten";
        // 
        // lvVerantwortBereiche
        // 
        lvVerantwortBereiche.AllowColumnReorder = true;
        lvVerantwortBereiche.BackColor = System.Drawing.SystemColors.Window;
        lvVerantwortBereiche.Columns.AddRange(new[]
        {
            chTechnologieNummer,
            chTechnologieBezeichnung,
            chLetzterBearbeiter,
            chletzteAenderung,
            chTätigkeit,
            chBearbeiterBereich
        });
        lvVerantwortBereiche.Dock = DockStyle.Fill;
        lvVerantwortBereiche.ForeColor = System.Drawing.SystemColors.ControlText;
        lvVerantwortBereiche.FullRowSelect = true;
        lvVerantwortBereiche.GridLines = true;
        lvVerantwortBereiche.HideSelection = false;
        lvVerantwortBereiche.Location = new System.Drawing.Point(3, 17);
        lvVerantwortBereiche.MultiSelect = true;
        lvVerantwortBereiche.Name = "lvVerantwortBereiche";
        lvVerantwortBereiche.Protected = false;
        lvVerantwortBereiche.Size = new System.Drawing.Size(986, 444);
        lvVerantwortBereiche.TabIndex = 0;
        lvVerantwortBereiche.UseCompatibleStateImageBehavior = false;
        lvVerantwortBereiche.View = View.Details;
        lvVerantwortBereiche.ItemActivate += lvVerantwortBereiche_ItemActivate;
        lvVerantwortBereiche.SelectedIndexChanged += lvVerantwortBereiche_SelectedIndexChanged;
        // 
        // chTechnologieNummer
        // 
        chTechnologieNummer.Text = "Nummer";
        chTechnologieNummer.Width = 63;
        // 
        // chTechnologieBezeichnung
        // 
        chTechnologieBezeichnung.Text = "Bezeichnung";
        chTechnologieBezeichnung.Width = 113;
        // 
        // chLetzterBearbeiter
        // 
        chLetzterBearbeiter.Text = "letzter Bearbeiter";
        chLetzterBearbeiter.Width = 147;
        // 
        // chletzteAenderung
        // 
        chletzteAenderung.Text = "letzte Änderung";
        chletzteAenderung.Width = 115;
        // 
        // chTätigkeit
        // 
        chTätigkeit.Text = "Tätigkeit";
        chTätigkeit.Width = 192;
        // 
        // chBearbeiterBereich
        // 
        chBearbeiterBereich.Text = "Bearbeiter/Bereich";
        chBearbeiterBereich.Width = 279;
        // 
        // imageList1
        // 
        imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
        imageList1.TransparentColor = System.Drawing.Color.Transparent;
        imageList1.Images.SetKeyName(0, "aktu.gif");
        // 
        // groupBox2
        // 
        groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        groupBox2.Controls.Add(lvVerantwortBereiche);
        groupBox2.Location = new System.Drawing.Point(0, 104);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new System.Drawing.Size(992, 464);
        groupBox2.TabIndex = 48;
        groupBox2.TabStop = false;
        // 
        // groupBox1
        // 
        groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        groupBox1.Controls.Add(ucAuswahlAlle);
        groupBox1.Location = new System.Drawing.Point(0, 48);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(992, 56);
        groupBox1.TabIndex = 49;
        groupBox1.TabStop = false;
        // 
        // ucAuswahlAlle
        // 
        ucAuswahlAlle.AutoSize = true;
        ucAuswahlAlle.Location = new System.Drawing.Point(16, 24);
        ucAuswahlAlle.Name = "ucAuswahlAlle";
        ucAuswahlAlle.Size = new System.Drawing.Size(389, 19);
        ucAuswahlAlle.TabIndex = 0;
        ucAuswahlAlle.Text = "nur dem aktuellen Nutzer zugeordnete Aufgabenbereiche anzeigen";
        ucAuswahlAlle.CheckedChanged += ucAuswahlAlle_CheckedChanged;
        // 
        // VerantwortungsBereichÜbersicht
        // 
        AutoScaleBaseSize = new System.Drawing.Size(6, 14);
        ClientSize = new System.Drawing.Size(992, 573);
        Controls.Add(groupBox1);
        Controls.Add(groupBox2);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        Name = "VerantwortungsBereichÜbersicht";
        Text = "Übersicht nicht abgeschlossene Verantwortungsbereiche";

        Controls.SetChildIndex(groupBox2, 0);
        Controls.SetChildIndex(groupBox1, 0);
        Controls.SetChildIndex(buErweitern, 0);
        Controls.SetChildIndex(buOK, 0);
        Controls.SetChildIndex(buAbbrechen, 0);
        Controls.SetChildIndex(toolStripBase, 0);
        groupBox2.ResumeLayout(false);
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
