/*
 * A user control that lists the responsibility areas of the collection handed to InitTechnologie,
 * one row per area showing a status icon, the activity, and the assignee and/or company area. The
 * editable list view raises add, edit and delete events. The handlers open
 * TechVerantwortungsBereichAddDialog or flag the entry, update the stored collection, raise
 * VerantwortungsBereicheGeändert and then add, refresh or remove the row. InitTechnologie must run
 * before an add, since the add handler writes into the stored collection.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien.Verantwortungsbereich;

public class TechVerantwortungBereich : ZephirUserControl, IProtectableControl
{
	/// <summary>
	/// Indexes into iconList: 0 for a completed entry, 1 for any other status, including a null
	/// one.
	/// </summary>
	private const int iconAbgeschlossen = 0;
	private const int iconNichtAbgeschlossen = 1;

	/// <summary>
	/// Set by InitTechnologie and changed in place by the add and delete handlers.
	/// </summary>
	private VerantwortungsBereichCollection verantBereiche;
	private IContainer components;
	private FocusableGroupBox gbTätigkeiten;
	private EditableListView lvBereichszuweisung;
	private ColumnHeader chBearbeiter;
	private ColumnHeader chTaetigkeit;
	private ColumnHeader chStatus;
	private ImageList iconList;

	public bool Protected
	{
		get => lvBereichszuweisung.Protected;
		set => lvBereichszuweisung.Protected = value;
	}

	public event EventHandler VerantwortungsBereicheGeändert;

	public TechVerantwortungBereich()
	{
		InitializeComponent();
		Init();
	}

	public void InitTechnologie(VerantwortungsBereichCollection verantBereiche)
	{
		this.verantBereiche = verantBereiche;

		lvBereichszuweisung.Empty();

		foreach (VerantwortungsBereich vb in verantBereiche)
		{
			InsertListViewItem(vb);
		}
	}

	private void Init()
	{
		lvBereichszuweisung.SmallImageList = iconList;
	}

	#region "ZUWEISUNGEN"

	private void lvBereichszuweisung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
	{
		// Passing null takes the dialog's new-entry path, where VerantwortBereich is only filled
		// once the dialog closes with OK and its input check passes.
		using (var vbDlg = new TechVerantwortungsBereichAddDialog(null!))
		{
			vbDlg.ShowDialog(FindForm());

			if (vbDlg.DialogResult == DialogResult.OK)
			{
				var vb = vbDlg.VerantwortBereich;

				verantBereiche.Add(vb);

				// Raised with null EventArgs, so subscribers must not read e.
				VerantwortungsBereicheGeändert?.Invoke(this, null!);

				InsertListViewItem(vb);
			}
		}
	}

	private void lvBereichszuweisung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
	{
		// Although MultiSelect is on, only the first selected row is edited.
		if (lvBereichszuweisung.SelectedItems.Count > 0)
		{
			var lvi = lvBereichszuweisung.SelectedItems[0];

			var vb = (VerantwortungsBereich)lvi.Tag;

			using (var vbDlg = new TechVerantwortungsBereichAddDialog(vb))
			{
				vbDlg.ShowDialog(this);

				// On OK the dialog has already written the inputs into vb, so the event and the
				// row refresh depend only on vb reporting Modified.
				if (vbDlg.DialogResult == DialogResult.OK && vb.Modified)
				{
					VerantwortungsBereicheGeändert?.Invoke(this, null!);

					UpdateListViewItem(lvi);
				}
			}
		}
	}

	private void lvBereichszuweisung_ItemLöschen(object sender, ListViewEditEventArgs e)
	{
		if (lvBereichszuweisung.SelectedItems.Count > 0)
		{
			var lvi = lvBereichszuweisung.SelectedItems[0];

			var vb = (VerantwortungsBereich)lvi.Tag;

			// An entry that was never stored is dropped from the collection. A stored one stays in
			// it, flagged NotedDelete. In both cases its row leaves the list.
			if (vb.IsNew)
			{
				verantBereiche.Remove(vb);
			}
			else
			{
				vb.NotedDelete = true;
			}

			VerantwortungsBereicheGeändert?.Invoke(this, null!);

			lvi.Remove();
		}
	}

	public void InsertListViewItem(VerantwortungsBereich vb)
	{
		// One empty sub-item per column lets the cells be set by column index below. The status
		// column gets no text and shows only the icon.
		var lvi = new ListViewItem(new string[lvBereichszuweisung.Columns.Count]);

		lvi.SubItems[chTaetigkeit.Index].Text = vb.Tätigkeit;

		if (vb.Status == StatusVerantwortungsBereich.Abgeschlossen)
		{
			lvi.ImageIndex = iconAbgeschlossen;
		}
		else
		{
			lvi.ImageIndex = iconNichtAbgeschlossen;
		}

		// Both set gives for example "Name / Area", otherwise whichever one is set. If neither is
		// set, the cell keeps its empty text from construction.
		if (vb.Bearbeiter != null && vb.UnternehmensBereich != null)
		{
			lvi.SubItems[chBearbeiter.Index].Text = $"{vb.Bearbeiter.VollName} / {vb.UnternehmensBereich.Bezeichnung}";
		}
		else if (vb.Bearbeiter != null)
		{
			lvi.SubItems[chBearbeiter.Index].Text = vb.Bearbeiter.VollName;
		}
		else if (vb.UnternehmensBereich != null)
		{
			lvi.SubItems[chBearbeiter.Index].Text = vb.UnternehmensBereich.Bezeichnung;
		}

		lvi.Tag = vb;

		lvBereichszuweisung.BeginUpdate();
		lvBereichszuweisung.Items.Add(lvi);
		lvBereichszuweisung.EndUpdate();
	}

	public void UpdateListViewItem(ListViewItem lvi)
	{
		var vb = (VerantwortungsBereich)lvi.Tag;

		lvBereichszuweisung.BeginUpdate();

		lvi.SubItems[chTaetigkeit.Index].Text = vb.Tätigkeit;

		if (vb.Status == StatusVerantwortungsBereich.Abgeschlossen)
		{
			lvi.ImageIndex = iconAbgeschlossen;
		}
		else
		{
			lvi.ImageIndex = iconNichtAbgeschlossen;
		}

		if (vb.Bearbeiter != null && vb.UnternehmensBereich != null)
		{
			lvi.SubItems[chBearbeiter.Index].Text = $"{vb.Bearbeiter.VollName} / {vb.UnternehmensBereich.Bezeichnung}";
		}
		else if (vb.Bearbeiter != null)
		{
			lvi.SubItems[chBearbeiter.Index].Text = vb.Bearbeiter.VollName;
		}
		else if (vb.UnternehmensBereich != null)
		{
			lvi.SubItems[chBearbeiter.Index].Text = vb.UnternehmensBereich.Bezeichnung;
		}
		else
		{
			// Unlike InsertListViewItem, an existing row may still hold the old assignee text, so
			// it is cleared here.
			lvi.SubItems[chBearbeiter.Index].Text = string.Empty;
		}

		lvBereichszuweisung.EndUpdate();
	}
	#endregion

	#region Vom Komponentendesigner generierter Code

	/// <summary> 
	/// Die verwendeten Ressourcen bereinigen.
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
	/// The column order Status, Tätigkeit, Bearbeiter fixes the sub-item indexes used above. Here
	/// the list view's add, edit and delete events are wired to the handlers.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		var resources = new ComponentResourceManager(typeof(TechVerantwortungBereich));
		gbTätigkeiten = new FocusableGroupBox();
		lvBereichszuweisung = new EditableListView();
		chStatus = new ColumnHeader();
		chTaetigkeit = new ColumnHeader();
		chBearbeiter = new ColumnHeader();
		iconList = new ImageList(components);
		gbTätigkeiten.SuspendLayout();
		SuspendLayout();
		// 
		// gbTätigkeiten
		// 
		gbTätigkeiten.Controls.Add(lvBereichszuweisung);
		gbTätigkeiten.Dock = DockStyle.Fill;
		gbTätigkeiten.ForeColor = Color.Black;
		gbTätigkeiten.Location = new Point(0, 0);
		gbTätigkeiten.Name = "gbTätigkeiten";
		gbTätigkeiten.Size = new Size(584, 216);
		gbTätigkeiten.TabIndex = 0;
		gbTätigkeiten.TabStop = false;
		gbTätigkeiten.Text = "Verantwortungsbereiche";
		// 
		// lvBereichszuweisung
		// 
		lvBereichszuweisung.AllowColumnReorder = true;
		lvBereichszuweisung.BackColor = SystemColors.Window;
		lvBereichszuweisung.Columns.AddRange(new[] { chStatus, chTaetigkeit, chBearbeiter });
		lvBereichszuweisung.Dock = DockStyle.Fill;
		lvBereichszuweisung.ForeColor = SystemColors.ControlText;
		lvBereichszuweisung.FullRowSelect = true;
		lvBereichszuweisung.GridLines = true;
		lvBereichszuweisung.HideSelection = false;
		lvBereichszuweisung.ItemActivateAktion = ItemActivateAktion.BearbeitenDialogÖffnen;
		lvBereichszuweisung.Location = new Point(3, 17);
		lvBereichszuweisung.MultiSelect = true;
		lvBereichszuweisung.Name = "lvBereichszuweisung";
		lvBereichszuweisung.Protected = false;
		lvBereichszuweisung.Size = new Size(578, 196);
		lvBereichszuweisung.SpalteAnpassen = true;
		lvBereichszuweisung.TabIndex = 0;
		lvBereichszuweisung.UseCompatibleStateImageBehavior = false;
		lvBereichszuweisung.View = View.Details;
		lvBereichszuweisung.ItemBearbeiten += lvBereichszuweisung_ItemBearbeiten;
		lvBereichszuweisung.ItemHinzufügen += lvBereichszuweisung_ItemHinzufügen;
		lvBereichszuweisung.ItemLöschen += lvBereichszuweisung_ItemLöschen;
		// 
		// chStatus
		// 
		chStatus.Text = "Status";
		chStatus.Width = 59;
		// 
		// chTaetigkeit
		// 
		chTaetigkeit.Text = "Tätigkeit";
		chTaetigkeit.Width = 205;
		// 
		// chBearbeiter
		// 
		chBearbeiter.Text = "Bearbeiter / Bereich";
		chBearbeiter.Width = 150;
		// 
		// iconList
		// 
		iconList.ImageStream = (ImageListStreamer)resources.GetObject("iconList.ImageStream")!;
		iconList.TransparentColor = Color.Transparent;
		iconList.Images.SetKeyName(0, "");
		iconList.Images.SetKeyName(1, "");
		// 
		// TechVerantwortungBereich
		// 
		Controls.Add(gbTätigkeiten);
		Name = "TechVerantwortungBereich";
		Size = new Size(584, 216);
		gbTätigkeiten.ResumeLayout(false);
		ResumeLayout(false);
	}
	#endregion
}
