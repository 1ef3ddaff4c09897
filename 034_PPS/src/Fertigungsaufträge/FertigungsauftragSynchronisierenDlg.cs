/*
 * Shows a dialog in which the user pairs the work-step subpositions of a production order with the
 * positions of a technology. The constructor fills the left list with the order's positions and
 * the right list with the technology's positions, both sorted by position number. It then
 * pre-assigns pairs from the front and the back whenever the base work-step IDs match. The user
 * can change a pairing by dragging a left row onto a right row, or clear one with the delete key.
 * On closing, each left position's SynchronisierenMitTechPos is reset to 0 and, only on OK, set to
 * the number of the technology position it was paired with.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Globalization = WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge
{
    public class FertigungsauftragSynchronisierenDlg : ZephirDialog
	{
		private System.Windows.Forms.Label				labelÜberschrift;
		private System.Windows.Forms.Label				labelUnter;
		private System.Windows.Forms.Label				labelAlt;
		private System.Windows.Forms.Label				labelNeu;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAlt;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvNeu;
		private System.Windows.Forms.ColumnHeader		chPosAlt;
		private System.Windows.Forms.ColumnHeader		chAGNumAlt;
		private System.Windows.Forms.ColumnHeader		chAGBezAlt;
		private System.Windows.Forms.ColumnHeader		chAttrib;
		private System.Windows.Forms.ColumnHeader		chPosNeu;
		/// <summary>
		/// The Tag of this column's subitem in each right row holds the paired
		/// FertigungsauftragPosition, or null if the row is unpaired; OnClosing reads only this
		/// Tag.
		/// </summary>
		private System.Windows.Forms.ColumnHeader		chZu;
		private System.Windows.Forms.ColumnHeader		chAGNumNeu;
		private System.Windows.Forms.ColumnHeader		chAGBezNeu;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//-----------------------------------------------------------------------------------
        public FertigungsauftragSynchronisierenDlg()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		//-----------------------------------------------------------------------------------
		public FertigungsauftragSynchronisierenDlg(Fertigungsauftrag fa, 
									  PPS.Planung.Technologien.Technologie neu)
		{
			
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Puts the order's full number into the translated window title.
			this.Text = Globalization.Sprachtools.Translate("Fertigungsauftrag {0} synchronisieren", 
															new object[] { fa.VolleNummer });
			labelNeu.Text = Globalization.Sprachtools.Translate("Arbeitsgänge aus Technologie {0}",
																  new object[] { neu.Nummer });

			// Arbeitsgänge des FAs werden in Linke Liste eingetragen
			foreach (FertigungsauftragPosition faposAlt in fa.HauptPosition.UnterPositionen)
			{
				// Subpositions of any other type are skipped and get no row.
				if (faposAlt.Typ == FAPositionsTyp.Arbeitsgang)								// "echte" FA-Positionen
				{
					// Creates one empty subitem per column so that SubItems can be indexed by each
					// column's Index.
					ListViewItem lviAlt = new ListViewItem(new string[lvAlt.Columns.Count]);
					PPS.Planung.Arbeitsgänge.Arbeitsgang ag = faposAlt.TechPosition.Arbeitsgang;

					lviAlt.SubItems[chPosAlt.Index].Text = faposAlt.PositionsNummerText;
					lviAlt.SubItems[chAGNumAlt.Index].Text = ag.Nummer;
					// The base work-step ID is stored as a boxed int, because the matching code,
					// the drop handler and the pre-assignment all unbox it with (int).
					lviAlt.SubItems[chAGNumAlt.Index].Tag =	PPS.Planung.Arbeitsgänge.Arbeitsgang.GetStammArbeitsgangID(ag.ID);
					lviAlt.SubItems[chAGBezAlt.Index].Text = ag.Bezeichnung;
					int GesamtQty = (int)(faposAlt.IstMenge + faposAlt.Mehrarbeit).Wert;
					// Builds "FL" or "EL", then ja/nein for whether History has entries, then
					// ja/nein for material withdrawal, joined by " / " to match the column header.
					string attrib = ((faposAlt.IstFremdfertigung) ? Globalization.Sprachtools.Translate("FL") : Globalization.Sprachtools.Translate("EL")) + " / ";
					attrib += ((faposAlt.History.Count > 0) ? Globalization.Sprachtools.Translate("ja") : Globalization.Sprachtools.Translate("nein")) + " / ";
					attrib += (faposAlt.MaterialEntnommen() ? Globalization.Sprachtools.Translate("ja") : Globalization.Sprachtools.Translate("nein"));
					lviAlt.SubItems[chAttrib.Index].Text = attrib;
					lviAlt.Tag = faposAlt;

					// Sorted insertion: walking from the end, the row goes right after the last
					// row whose number is less than or equal to its own. Example: with 10, 30
					// listed and 20 new, i=2 fails against 30 and i=1 succeeds against 10, giving
					// 10, 20, 30. Equal numbers keep their arrival order, and text that does not
					// parse counts as 0.
					int posAlt = 0, posAlt2 = 0;
					int.TryParse(lviAlt.SubItems[chPosAlt.Index].Text, out posAlt);
					for (int i = lvAlt.Items.Count; i >= 0; i--)
					{
						if (i > 0)
							int.TryParse(lvAlt.Items[i - 1].SubItems[chPosAlt.Index].Text, out posAlt2);
						if (i == 0 || posAlt >= posAlt2)
						{
							lvAlt.Items.Insert(i, lviAlt);
							break;
						}
					}
				}
			}
			// Marks which left indexes are already paired, so a left position is pre-assigned at
			// most once.
			bool[] zuordnung = new bool[lvAlt.Items.Count];
			for (int i = 0; i < zuordnung.Length; i++)
				zuordnung[i] = false;

			// eigentlich nur Arbeitsgänge in Technologie, da technologie nicht mehrstufig strukturiert
			foreach (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos in neu.Positioncollection)
			{
						ListViewItem lviNeu = new ListViewItem(new string[lvNeu.Columns.Count]);
						PPS.Planung.Arbeitsgänge.Arbeitsgang ag = techPos.Arbeitsgang;

						lviNeu.SubItems[chPosNeu.Index].Text = techPos.PositionsNummer.ToString();
						lviNeu.SubItems[chAGNumNeu.Index].Text = ag.Nummer;
						lviNeu.SubItems[chAGNumNeu.Index].Tag = PPS.Planung.Arbeitsgänge.Arbeitsgang.GetStammArbeitsgangID(ag.ID);
						lviNeu.SubItems[chAGBezNeu.Index].Text = ag.Bezeichnung;
						lviNeu.Tag = techPos;

						int posNeu = 0;
						// Uses the same sorted insertion as the left list, but compares the
						// numeric PositionsNummer directly.
						for (int i = lvNeu.Items.Count; i >= 0; i--)
						{
							if (i > 0)
								int.TryParse(lvNeu.Items[i - 1].SubItems[chPosNeu.Index].Text, out posNeu);
							if (i == 0 || techPos.PositionsNummer >= posNeu)
							{
								lvNeu.Items.Insert(i, lviNeu);
								break;
							}
						}
			}
			// Runs only up to the shorter list's length. Each step pairs index i from the front
			// and count-1-i from the back. Example: with 4 left and 5 right rows, i=0 tries left 0
			// with right 0, then left 3 with right 4. A pair is taken only if the IDs are equal
			// and neither side is taken yet.
			for (int i = 0;(i < lvAlt.Items.Count) && (i < lvNeu.Items.Count); i++)
			{
				// versuche gem. Nummern zu zuordnen
				if (((int) lvAlt.Items[i].SubItems[chAGNumAlt.Index].Tag == 
					(int) lvNeu.Items[i].SubItems[chAGNumNeu.Index].Tag) &&
					!(zuordnung[i]) &&
					(lvNeu.Items[i].SubItems[chZu.Index].Tag == null))
				{
					zuordnung[i] = true;
					lvNeu.Items[i].SubItems[chZu.Index].Text = lvAlt.Items[i].SubItems[chPosAlt.Index].Text;
					lvNeu.Items[i].SubItems[chZu.Index].Tag = ((FertigungsauftragPosition)lvAlt.Items[i].Tag);
				}

				// versuche von hinten gem. Nummer zuzuordnen
				if (((int) lvAlt.Items[lvAlt.Items.Count - 1 - i].SubItems[chAGNumAlt.Index].Tag == 
					(int) lvNeu.Items[lvNeu.Items.Count - 1 - i].SubItems[chAGNumNeu.Index].Tag) &&
					!(zuordnung[lvAlt.Items.Count - 1 - i]) &&
					(lvNeu.Items[lvNeu.Items.Count - 1 - i].SubItems[chZu.Index].Tag == null))
				{
					zuordnung[lvAlt.Items.Count - 1 - i] = true;
					lvNeu.Items[lvNeu.Items.Count - 1 - i].SubItems[chZu.Index].Text = lvAlt.Items[lvAlt.Items.Count - 1 - i].SubItems[chPosAlt.Index].Text;
					lvNeu.Items[lvNeu.Items.Count - 1 - i].SubItems[chZu.Index].Tag = (FertigungsauftragPosition)lvAlt.Items[lvAlt.Items.Count - 1 - i].Tag;
				}
			}
		}

		//-----------------------------------------------------------------------------------
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Resets every left position first, so a cancelled dialog or an unpaired position ends
			// at 0.
			foreach (ListViewItem lvi in lvAlt.Items)
				((FertigungsauftragPosition) lvi.Tag).SynchronisierenMitTechPos = 0;

			if (this.DialogResult == DialogResult.OK)
			{
				foreach (ListViewItem lvi in lvNeu.Items)
				{
					FertigungsauftragPosition alteFApos = (FertigungsauftragPosition) lvi.SubItems[chZu.Index].Tag;
					if (alteFApos != null)										// gefunden?
					{
						// Writes the technology position number into the paired order position;
						// right rows whose Tag is null change nothing.
						alteFApos.SynchronisierenMitTechPos = ((PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition)lvi.Tag).PositionsNummer;
					}
				}
			}
		}

		//-----------------------------------------------------------------------------------
		private void LöscheZuordnung(ListViewItem lvi)
		{
			// Clearing the Tag, and not only the text, is what makes OnClosing treat the row as
			// unpaired.
			lvi.SubItems[chZu.Index].Text = "";
			lvi.SubItems[chZu.Index].Tag = null;

		}
		//-----------------------------------------------------------------------------------
		private void lvAlt_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// Only the first selected row is dragged, offered with the Link effect.
			if (lvAlt.SelectedItems.Count == 0) return;
			DataObject data = new DataObject(DataFormats.Serializable, lvAlt.SelectedItems[0]);
			this.DoDragDrop(data, DragDropEffects.Link);
		}

		//-----------------------------------------------------------------------------------
		private void lvNeu_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Accepts every drag; the checks are made only when the row is dropped.
			e.Effect = DragDropEffects.Link;
		}

		//-----------------------------------------------------------------------------------
		private void lvNeu_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Drop coordinates come in screen space and must be converted before the row under the
			// cursor can be found.
			Point pt = ((ZephirListView)sender).PointToClient(new Point(e.X, e.Y));
			ListViewItem lvies = ((ZephirListView)sender).GetItemAt(pt.X, pt.Y);
			ListViewItem lviEquipment = e.Data.GetData(
																	DataFormats.Serializable, 
																	true) as ListViewItem;
			// The drop does nothing unless it lands on a row, comes from lvAlt and both rows have
			// the same base work-step ID.
			if ((lviEquipment != null) && (lvies != null) &&
				(lviEquipment.ListView == lvAlt) &&
				((int) lviEquipment.SubItems[chAGNumAlt.Index].Tag == (int) lvies.SubItems[chAGNumNeu.Index].Tag))
			{
				string pos = lviEquipment.SubItems[chPosAlt.Index].Text;
				FertigungsauftragPosition oldPos = (FertigungsauftragPosition) lviEquipment.Tag;

				// Removes this left position from any other right row, matching by its position
				// text, so it stays paired with at most one technology position.
				foreach (ListViewItem lviOld in lvNeu.Items)
					if (lviOld.SubItems[chZu.Index].Text == pos)
						LöscheZuordnung(lviOld);

				lvies.SubItems[chZu.Index].Text = pos;
				lvies.SubItems[chZu.Index].Tag = oldPos;
			}
		}

		//-----------------------------------------------------------------------------------
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The delete key comes from the shared key mapping. On the right list it clears the
			// selected row; on the left list it clears every right row paired with the selected
			// position. The key is consumed even if nothing was cleared.
			if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Löschen))
			{
				if (lvNeu.Focused && lvNeu.SelectedItems.Count > 0)
					LöscheZuordnung(lvNeu.SelectedItems[0]);
				else if (lvAlt.Focused && lvAlt.SelectedItems.Count > 0)
				{
					string posAlt = lvAlt.SelectedItems[0].SubItems[chPosAlt.Index].Text;
					foreach (ListViewItem lviOld in lvNeu.Items)
						if (lviOld.SubItems[chZu.Index].Text == posAlt)
							LöscheZuordnung(lviOld);
				}
				return true;
			}
			else
				return base.ProcessCmdKey (ref msg, keyData);
		}

		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// Frees the designer-created components before the base dialog disposes
					// itself.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FertigungsauftragSynchronisierenDlg));
			this.labelÜberschrift = new System.Windows.Forms.Label();
			this.labelUnter = new System.Windows.Forms.Label();
			this.labelAlt = new System.Windows.Forms.Label();
			this.labelNeu = new System.Windows.Forms.Label();
			this.lvAlt = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPosAlt = new System.Windows.Forms.ColumnHeader();
			this.chAGNumAlt = new System.Windows.Forms.ColumnHeader();
			this.chAGBezAlt = new System.Windows.Forms.ColumnHeader();
			this.chAttrib = new System.Windows.Forms.ColumnHeader();
			this.lvNeu = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPosNeu = new System.Windows.Forms.ColumnHeader();
			this.chZu = new System.Windows.Forms.ColumnHeader();
			this.chAGNumNeu = new System.Windows.Forms.ColumnHeader();
			this.chAGBezNeu = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// labelÜberschrift
			// 
			this.labelÜberschrift.Location = new System.Drawing.Point(8, 8);
			this.labelÜberschrift.Name = "labelÜberschrift";
			this.labelÜberschrift.Size = new System.Drawing.Size(816, 40);
			this.labelÜberschrift.TabIndex = 1003;
			this.labelÜberschrift.Text = "Um BDE-Meldungen, Materialentnahmen und Bestellungen für Fremdleistungen beizub" +
    "ehalten, muss eine Zuordnung zwischen den bisherigen Arbeitsgängen und den synchron" +
    "isierten hergestellt werden.";
			// 
			// labelUnter
			// 
			this.labelUnter.Location = new System.Drawing.Point(8, 304);
			this.labelUnter.Name = "labelUnter";
			this.labelUnter.Size = new System.Drawing.Size(808, 40);
			this.labelUnter.TabIndex = 1004;
			this.labelUnter.Text = resources.GetString("labelUnter.Text");
			// 
			// labelAlt
			// 
			this.labelAlt.Location = new System.Drawing.Point(8, 48);
			this.labelAlt.Name = "labelAlt";
			this.labelAlt.Size = new System.Drawing.Size(320, 16);
			this.labelAlt.TabIndex = 1005;
			this.labelAlt.Text = "alte Arbeitsgänge des Fertigungsauftrags";
			// 
			// labelNeu
			// 
			this.labelNeu.Location = new System.Drawing.Point(416, 48);
			this.labelNeu.Name = "labelNeu";
			this.labelNeu.Size = new System.Drawing.Size(320, 16);
			this.labelNeu.TabIndex = 1006;
			this.labelNeu.Text = "Arbeitsgänge aus Technologie (synchronisiert)";
			// 
			// lvAlt
			// 
			this.lvAlt.AllowColumnReorder = true;
			this.lvAlt.BackColor = System.Drawing.SystemColors.Window;
			this.lvAlt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosAlt,
            this.chAGNumAlt,
            this.chAGBezAlt,
            this.chAttrib});
			this.lvAlt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAlt.FullRowSelect = true;
			this.lvAlt.GridLines = true;
			this.lvAlt.HideSelection = false;
			this.lvAlt.Location = new System.Drawing.Point(8, 66);
			this.lvAlt.Name = "lvAlt";
			this.lvAlt.Protected = false;
			this.lvAlt.Size = new System.Drawing.Size(400, 232);
			this.lvAlt.TabIndex = 1007;
			this.lvAlt.UseCompatibleStateImageBehavior = false;
			this.lvAlt.View = System.Windows.Forms.View.Details;
			this.lvAlt.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvAlt_ItemDrag);
			// 
			// chPosAlt
			// 
			this.chPosAlt.Text = "Pos.";
			// 
			// chAGNumAlt
			// 
			this.chAGNumAlt.Text = "AG-Nummer";
			this.chAGNumAlt.Width = 120;
			// 
			// chAGBezAlt
			// 
			this.chAGBezAlt.Text = "AG-Bezeichner";
			this.chAGBezAlt.Width = 180;
			// 
			// chAttrib
			// 
			this.chAttrib.Text = "Typ / BDE / Mat.-Entnahme";
			this.chAttrib.Width = 160;
			// 
			// lvNeu
			// 
			this.lvNeu.AllowColumnReorder = true;
			this.lvNeu.AllowDrop = true;
			this.lvNeu.BackColor = System.Drawing.SystemColors.Window;
			this.lvNeu.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosNeu,
            this.chZu,
            this.chAGNumNeu,
            this.chAGBezNeu});
			this.lvNeu.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNeu.FullRowSelect = true;
			this.lvNeu.GridLines = true;
			this.lvNeu.HideSelection = false;
			this.lvNeu.Location = new System.Drawing.Point(416, 66);
			this.lvNeu.Name = "lvNeu";
			this.lvNeu.Protected = false;
			this.lvNeu.Size = new System.Drawing.Size(400, 232);
			this.lvNeu.TabIndex = 1008;
			this.lvNeu.UseCompatibleStateImageBehavior = false;
			this.lvNeu.View = System.Windows.Forms.View.Details;
			this.lvNeu.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvNeu_DragDrop);
			this.lvNeu.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvNeu_DragEnter);
			// 
			// chPosNeu
			// 
			this.chPosNeu.Text = "Pos.";
			// 
			// chZu
			// 
			this.chZu.Text = "Zuordn.";
			// 
			// chAGNumNeu
			// 
			this.chAGNumNeu.Text = "AG-Nummer";
			this.chAGNumNeu.Width = 120;
			// 
			// chAGBezNeu
			// 
			this.chAGBezNeu.Text = "AG-Bezeichner";
			this.chAGBezNeu.Width = 180;
			// 
			// FertigungsauftragSynchronisierenDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(825, 391);
			this.Controls.Add(this.lvNeu);
			this.Controls.Add(this.lvAlt);
			this.Controls.Add(this.labelNeu);
			this.Controls.Add(this.labelAlt);
			this.Controls.Add(this.labelUnter);
			this.Controls.Add(this.labelÜberschrift);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FertigungsauftragSynchronisierenDlg";
			this.Text = "Fertigungsauftrag synchronisieren";
			this.Controls.SetChildIndex(this.labelÜberschrift, 0);
			this.Controls.SetChildIndex(this.labelUnter, 0);
			this.Controls.SetChildIndex(this.labelAlt, 0);
			this.Controls.SetChildIndex(this.labelNeu, 0);
			this.Controls.SetChildIndex(this.lvAlt, 0);
			this.Controls.SetChildIndex(this.lvNeu, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
