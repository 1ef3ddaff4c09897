/*
 * A Windows Forms window for correcting shop-floor data of production orders. Picking an order in
 * the picker drives the flow: an order whose status is not Eingesteuert is rejected and the picker
 * is cleared, otherwise the list is filled with the order's positions of the types held in typen.
 * The edit button or its configured key calls Erfassen, which holds the selected position in edit
 * mode while a BDKDialog is open and then refreshes its row. The refresh button reloads the order
 * by its ID and reruns the selection handler.
 */
using DatabaseLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.Windows.Forms;

using WindowsControlLibrary;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WaWi;
using PPS.Planung;
using PPS.Planung.Technologien;
using WindowsControlLibrary.SpecialControls.TreeListView;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.BDE;
namespace PPS.Fertigungsaufträge.BDE
{
	public class BDEKorrekturFormular : ZephirBaseForm
	{
		#region Konstruktoren
		public BDEKorrekturFormular() : base(LizenzTyp.PPSFertigungsaufträge, "41")
		{
			InitializeComponent();

			// dbConn is assigned only when a current user exists.
			user = Benutzerverwaltung.User.Current;
			if (user != null)
				dbConn = user.Datenbankverbindung;

			InitZephirBaseClass(null, tcFormular, false);

			buBearbeiten.ToolTipText = "Die Betriebsdaten für den gewählten Arbeitsgang bearbeiten (F12)";
			buBearbeiten.ImageIndex = AddImageToImageList(ilIcons.Images[0]);

			buAktualisieren = new ToolBarButton("Auffrischen");
			buAktualisieren.ToolTipText = "Die Betriebsdaten für den gewählten Arbeitsgang aktualisieren";
			buAktualisieren.ImageIndex = AddImageToImageList(ilIcons.Images[1]);
			// Insert at index 3 places the button among the base form's toolbar buttons and needs
			// at least three buttons before it, or it throws ArgumentOutOfRangeException.
			toolBar.Buttons.Insert(3, buAktualisieren);

			// typen is passed to FertigungsauftragAnzeigen and holds only Arbeitsgang, so the list
			// shows work steps only.
			typen = new ArrayList();
			typen.Add(PositionsTyp.Arbeitsgang);

			// This overrides the false value set for NurBDE in InitializeComponent.
			lvPositionen.NurBDE = true;
			
			// This must follow the creation of buAktualisieren, because UpdateButtons reads and
			// sets its Enabled.
			UpdateButtons();

			// Setzen des initialen Fokus
			ActiveControl = ucAuftrag;
		}
		#endregion

		#region  Dispose
		protected override void Dispose(bool disposing)
		{
			// The license is closed before the components are disposed, and the field is nulled so
			// a second Dispose does not close it again.
			if (lizenz != null)
			{
				Lizenzen.CloseLicense(lizenz);
				lizenz = null;
			}
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Event-Handler

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			TreeListViewItemCollection.TreeListViewItemCollectionComparer listViewComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BDEKorrekturFormular));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tbErfassung = new System.Windows.Forms.TabPage();
			this.lvPositionen = new FertigungsauftragListView(components);
			this.laAuftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAuftrag = new FertigungsauftragPicker();
			this.ilIcons = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular.SuspendLayout();
			this.tbErfassung.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(728, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(88, 424);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(8, 424);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(168, 424);
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.tcFormular.ControlGuid = new System.Guid("5206a4a0-2ecf-48b2-af51-0c4c9a37eba6");
			this.tcFormular.Controls.Add(this.tbErfassung);
			this.tcFormular.Location = new System.Drawing.Point(0, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(728, 400);
			this.tcFormular.TabIndex = 46;
			// 
			// tbErfassung
			// 
			this.tbErfassung.Controls.Add(this.lvPositionen);
			this.tbErfassung.Controls.Add(this.laAuftrag);
			this.tbErfassung.Controls.Add(this.ucAuftrag);
			this.tbErfassung.Location = new System.Drawing.Point(4, 24);
			this.tbErfassung.Name = "tbErfassung";
			this.tbErfassung.Size = new System.Drawing.Size(720, 372);
			this.tbErfassung.TabIndex = 0;
			this.tbErfassung.Text = "Schnellerfassung";
			// 
			// lvPositionen
			// 
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
			listViewComparer1.Column = 0;
			listViewComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.lvPositionen.Comparer = listViewComparer1;
			this.lvPositionen.EditForm = null;
			this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.IsSortable = true;
			this.lvPositionen.KontextmenüAnzeigen = true;
			this.lvPositionen.Location = new System.Drawing.Point(8, 40);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.NurBDE = false;
			this.lvPositionen.Protected = false;
			this.lvPositionen.Size = new System.Drawing.Size(704, 328);
			this.lvPositionen.SucheErmöglichen = false;
			this.lvPositionen.TabIndex = 2;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.SelectedIndexChanged += new System.EventHandler(this.lvPositionen_SelectedIndexChanged);
			// 
			// laAuftrag
			// 
			this.laAuftrag.Location = new System.Drawing.Point(8, 8);
			this.laAuftrag.Name = "laAuftrag";
			this.laAuftrag.Size = new System.Drawing.Size(45, 21);
			this.laAuftrag.TabIndex = 1;
			this.laAuftrag.Text = "Auftrag";
			this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAuftrag
			// 
			this.ucAuftrag.Fertigungsauftrag = null;
			this.ucAuftrag.Location = new System.Drawing.Point(64, 8);
			this.ucAuftrag.Name = "ucAuftrag";
			this.ucAuftrag.Size = new System.Drawing.Size(280, 21);
			this.ucAuftrag.TabIndex = 0;
			this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
			// 
			// ilIcons
			// 
			this.ilIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIcons.ImageStream")));
			this.ilIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.ilIcons.Images.SetKeyName(0, "stift.gif");
			this.ilIcons.Images.SetKeyName(1, "reload.gif");
			// 
			// BDEKorrekturFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(728, 453);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BDEKorrekturFormular";
			this.Text = "Betriebsdaten-Korrektur";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tbErfassung.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private void ucAuftrag_AuswahlGeändert(object sender, EventArgs e)
		{
			if (ucAuftrag.Fertigungsauftrag != null)
			{
				if(ucAuftrag.Fertigungsauftrag.Status != FertigungsauftragStatus.Eingesteuert)
				{
					MessageBox.Show(Sprachtools.Translate("Für diesen Auftrag können keine Daten erfasst werden da er noch nicht eingesteuert wurde."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					ucAuftrag.Fertigungsauftrag = null;
				}
				else
				{
					lvPositionen.BeginUpdate();

					lvPositionen.FertigungsauftragAnzeigen(ucAuftrag.Fertigungsauftrag, typen);

					lvPositionen.EndUpdate();
				}
			}
			else
			{
				lvPositionen.Empty();
			}
			// This runs in every branch so the edit and refresh buttons match the new list
			// contents.
			UpdateButtons();
		}
		private void lvPositionen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no selection the edit button keeps its state here; UpdateButtons disables it
			// when the list changes.
			if (lvPositionen.SelectedItems.Count == 0) return;

			FertigungsauftragPosition position = (FertigungsauftragPosition)lvPositionen.SelectedItems[0].Tag;

			// Only work steps with a MengeEF value above zero can be edited. For example, a value
			// of 0 disables the button. Erfassen checks the same rule again.
			buBearbeiten.Enabled = position.Typ == PositionsTyp.Arbeitsgang && position.MengeEF.Wert >0.0M;
		}
		#endregion

		#region Funktionalität

		protected override void UpdateButtons()
		{
			buAbbrechen.Enabled = false;
			// This enables the button for any selection; the selection handler then narrows it by
			// type and quantity.
			buBearbeiten.Enabled = lvPositionen.SelectedItems.Count == 0 ? false : true;
			buDrucken.Enabled = false;
			buErweitern.Enabled = false;
			buKopieren.Enabled = false;
			buLöschen.Enabled = false;
			buOK.Enabled = false;
			buSpeichern.Enabled = false;
			buVerwerfen.Enabled = false;
			buAktualisieren.Enabled = lvPositionen.Items.Count > 0;
			PrepareButtons(SuchDialogModus);
		}
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buBearbeiten)
				Erfassen();
			else if (e.Button == buAktualisieren)
				Aktualisieren();
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Returning true stops the key that is mapped to Fertigungsbeginn from being handled
			// further.
			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Fertigungsbeginn))
			{
				Erfassen();
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		protected override void Neu()
		{
			LeereMaskeLaden(tcFormular);
		}
		private void Erfassen()
		{
			// The key shortcut obeys the same enabled state as the toolbar button.
			if (!buBearbeiten.Enabled) return;

			if (lvPositionen.SelectedItems.Count == 0)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie eine Position aus!"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			FertigungsauftragPosition position = (FertigungsauftragPosition)lvPositionen.SelectedItems[0].Tag;
			if (position.Typ == PositionsTyp.Arbeitsgang && position.MengeEF.Wert > 0.0M)
			{
				// Den Datensatz wieder in den Editmodus bringen
				try
				{
					// An ApplicationException from any step in this block is shown under the title
					// that the position is already being edited. LeaveEditmode is reached only
					// when every step before it succeeds.
					position.QueryEditmode();
					using (BDKDialog dialog = new BDKDialog(position))
						dialog.ShowDialog();
					// The row is refreshed after the dialog closes, whatever the dialog's result.
					lvPositionen.PositionAktualisieren(lvPositionen.SelectedItems[0], false);
					position.LeaveEditmode();
				}
				catch(ApplicationException e)
				{
					MessageBox.Show(e.Message, Sprachtools.Translate("Position wird bereits bearbeitet"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
		private void Aktualisieren()
		{
			int id = ucAuftrag.Fertigungsauftrag.ID;
			// A new Fertigungsauftrag is built from the same ID so the data is read again. The
			// handler is then called directly to refill the list and the buttons.
			ucAuftrag.Fertigungsauftrag = new Fertigungsauftrag(id);
			ucAuftrag_AuswahlGeändert(lvPositionen, new EventArgs());
		}
		#endregion

		#region Felder
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private System.Windows.Forms.TabPage tbErfassung;
		private FertigungsauftragPicker ucAuftrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAuftrag;
		private FertigungsauftragListView lvPositionen;
		private System.Windows.Forms.ImageList ilIcons;
		private System.ComponentModel.IContainer components;
		private ToolBarButton buAktualisieren = null;
		private ArrayList typen;
		private Lizenz lizenz;

		#endregion

		#region Properties
		protected override IDatensatz Datensatz
		{
			// The form has no record of its own, so this always returns null.
			get { return null; }
		}
		#endregion
	}
}
