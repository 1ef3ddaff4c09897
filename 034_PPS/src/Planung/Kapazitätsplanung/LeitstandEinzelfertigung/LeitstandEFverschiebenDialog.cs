/*
 * Shows a set of LEFzuordnung entries and lets the user move them together, either by a new start
 * for the first entry or a new end for the last one, or assign the selected entry to a machine or
 * an Ablage. The constructor sorts the entries into two lists, fills the list view and links each
 * row and its entry through their Tag properties. Picker leave events, radio changes and combo
 * changes all lead into BerechneZeiten, which shifts the entries, reapplies the gaps between
 * neighbouring entries and restores unchecked entries. Nothing reaches the database until the
 * dialog closes with OK; then all entries are saved inside one transaction.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Dialog zum Verschieben der EF-Aufträge
	/// </summary>
	public class LeitstandEFverschiebenDialog : ZephirDialog
	{
		private System.Windows.Forms.GroupBox groupBox;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbStart;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtEnde;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtStart;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbEnde;
		/// <summary>
		/// Erforderlicher Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Both lists hold the same entries. The start-sorted list drives the shifting and the
		/// saving, and the end-sorted list supplies the latest end and the row order.
		/// </summary>
		private IList<LEFzuordnung> listeVorwärtsNachStart;
		private ZephirListView lv;
		private System.Windows.Forms.ColumnHeader chZeitraumVon;
		private System.Windows.Forms.ColumnHeader chZeitraumBis;
		private System.Windows.Forms.ColumnHeader chPos;
		private System.Windows.Forms.ColumnHeader chArbeitsgang;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ColumnHeader chZuordnung;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobZuo;
		private IList<LEFzuordnung> listeVorwärtsNachEnde;
		/// <summary>
		/// Set to false only at the end of a complete load, so that lv_SelectedIndexChanged ignores
		/// selection changes made during setup.
		/// </summary>
		private bool isLoading = true;

		/// <summary>
		/// With no current user or an empty list, the dialog stays with OK disabled and the start
		/// picker protected. Both sorted lists then stay null, so BerechneZeiten does nothing.
		/// </summary>
		public LeitstandEFverschiebenDialog(IList<LEFzuordnung> liste)
		{
			this.InitializeComponent();
			this.OkButton.Enabled = false;
			if (User.Current == null || liste.Count == 0)
			{
				this.dtStart.Protected = true;
				return;
			}
			// The title is "Verschieben - ", then "Angebot" for type 0, then the order number or
			// else the first document reference, all taken from the first entry.
			this.Text = Sprachtools.Translate("Verschieben") + " - ";
			if (liste[0].FertigungsauftragTyp == 0)
			{
				this.Text = this.Text + Sprachtools.Translate("Angebot") + " ";
			}
			if (liste[0].FertigungsauftragID != 0)
			{
				this.Text = this.Text + liste[0].FertigungsauftragVolleNummer;
			}
			else if (liste[0].BelegZuordnungen.Count > 0)
			{
				this.Text = this.Text + liste[0].BelegZuordnungen[0].BelegName + " Pos. " + liste[0].BelegZuordnungen[0].BelegPositionsNummer;
			}
			this.listeVorwärtsNachStart = LEFzuordnung.QuickSort(liste, LEFsortierung.STARTZEIT);
			this.listeVorwärtsNachEnde = LEFzuordnung.QuickSort(liste, LEFsortierung.ENDEZEIT);
			this.dtStart.Value = listeVorwärtsNachStart[0].StartZeitUTC.ToLocalTime();
			this.dtEnde.Value = listeVorwärtsNachEnde[listeVorwärtsNachEnde.Count - 1].EndeZeitUTC.ToLocalTime();
			// Each column index gets a type so the list view can compare dates and positions as
			// values rather than as text.
			ZephirColumnTypes[] types = new ZephirColumnTypes[lv.Columns.Count];
			types[this.chZeitraumVon.Index]		=	ZephirColumnTypes.DateTime;
			types[this.chZeitraumBis.Index]		=	ZephirColumnTypes.DateTime;
			types[this.chPos.Index]				=	ZephirColumnTypes.Integer;
			types[this.chArbeitsgang.Index]		= ZephirColumnTypes.String;
			types[this.chZuordnung.Index]		= ZephirColumnTypes.String;
			this.lv.SetColumnTypes(types);
			LEFablageCollection ablagen = new LEFablageCollection();
			ablagen.LadeEinträge();
			foreach (LEFablage ablage in ablagen)
			{
				ablage.TypBeiToStringAusgeben = true;
			}
			LEFmaschineCollection maschinen = new LEFmaschineCollection();
			maschinen.LadeEinträge();
			// The combo box lists machines first and then Ablagen. The selection handlers tell the
			// two apart only by runtime type.
			this.cobZuo.Items.AddRange(maschinen.ToArray());
			this.cobZuo.Items.AddRange(ablagen.ToArray());
			foreach (LEFzuordnung z in this.listeVorwärtsNachEnde)
			{
				// Every row starts checked. The two-way Tag link lets BerechneZeiten find the row
				// of an entry and lets the handlers find the entry of a row. The sub-item Tags
				// keep the raw UTC times beside the local display text.
				ListViewItem lvi = new ListViewItem(new string[lv.Columns.Count]);
				lvi.Checked = true;
				lvi.Tag = z;
				z.Tag = lvi;
				lvi.SubItems[this.chZeitraumVon.Index].Text = z.StartZeitUTC.ToLocalTime().ToString();
				lvi.SubItems[this.chZeitraumBis.Index].Text = z.EndeZeitUTC.ToLocalTime().ToString();
				lvi.SubItems[this.chZeitraumVon.Index].Tag = z.StartZeitUTC;
				lvi.SubItems[this.chZeitraumBis.Index].Tag = z.EndeZeitUTC;
				lvi.SubItems[this.chPos.Index].Text = z.PositionAGinFA;
				lvi.SubItems[this.chArbeitsgang.Index].Text = z.BezeichnungArbeitsgang;
				this.lv.Items.AddOptimiert(lvi);
				// A positive machine ID takes precedence. Otherwise the row is matched to an
				// Ablage by ID, and if nothing matches, the assignment cell stays empty.
				if (z.LefMaschineID > 0)
				{
					foreach (LEFmaschine maschine in maschinen)
					{
						if (maschine.ID == z.LefMaschineID)
						{
							lvi.SubItems[this.chZuordnung.Index].Text = maschine.MaschBez;
							break;
						}
					}
				}
				else
				{
					foreach (LEFablage ablage in ablagen)
					{
						if (ablage.ID == z.LefAblageID)
						{
							lvi.SubItems[this.chZuordnung.Index].Text = ablage.Bezeichnung;
							// Only Lager rows keep the Ablage object in the assignment cell's Tag;
							// the other types only colour the row.
							if (ablage.LEFablageTyp == LEFablageTyp.FREMDLEISTER)
							{
								lvi.BackColor = ZeichenObjektCollection.colorEvenFL;
							}
							else if (ablage.LEFablageTyp == LEFablageTyp.SPEDITION)
							{
								lvi.BackColor = ZeichenObjektCollection.colorEvenSped;
							}
							else if (ablage.LEFablageTyp == LEFablageTyp.LAGER)
							{
								lvi.BackColor = ZeichenObjektCollection.colorEvenLager;
								lvi.SubItems[this.chZuordnung.Index].Tag = ablage;
							}
							break;
						}
					}
				}
			}
			this.lv.Items.ShowAddedListViewItems();
			this.lv.ContextMenu.MenuItems.Add(new MenuItem("alle markieren", new EventHandler(this.buAlle_Click)));
			this.lv.ContextMenu.MenuItems.Add(new MenuItem("Markierung umkehren", new EventHandler(this.buUmkehren_Click)));
			// OK is enabled only after the rows, the combo box and the context menu are fully set
			// up.
			this.OkButton.Enabled = true;
			if (this.HandBuchTyp != HandBuchTyp.Meldungsbox)
			{
				this.HandBuchTyp = HandBuchTyp.Meldungsbox;
			}
			this.isLoading = false;
		}

		/// <summary>
		/// Context menu action that checks every row, so every entry takes part in the next shift.
		/// </summary>
		private void buAlle_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < this.lv.Items.Count; i++)
			{
				this.lv.Items[i].Checked = true;
			}
		}

		/// <summary>
		/// Context menu action that flips the checked state of every row.
		/// </summary>
		private void buUmkehren_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < this.lv.Items.Count; i++)
			{
				this.lv.Items[i].Checked = !this.lv.Items[i].Checked;
			}
		}

		/// <summary>
		/// Moves all entries and recalculates their times. With erzwingen false, the method returns
		/// when the active picker matches the current first start or last end to the minute. Each
		/// entry is paired with a neighbour and an offset, then all new times are set. Unchecked
		/// entries then get their old time back, and only checked rows get new text.
		/// </summary>
		private void BerechneZeiten(bool erzwingen)
		{
			if (this.listeVorwärtsNachStart == null || this.listeVorwärtsNachEnde == null) return;
			List<LEFzuordnungBeziehung> werdeGebraucht = new List<LEFzuordnungBeziehung>();
			LEFzuordnung vorhergehendeZ = null;
			int listencount, diffMinuten, x, y;
			// Start mode example: A runs 8–10, B 10–12 and C 13–14, and the new start is 9:00, so
			// the shift is 60. A has no predecessor and moves by 60. B is tied to A with gap 0,
			// and C to B with gap 60. So B starts at A's new end, and C starts one hour after B's
			// new end.
			if (this.rbStart.Checked)
			{
				listencount = listeVorwärtsNachStart.Count;
				// The int cast truncates, so a difference of less than a minute counts as no
				// change.
				diffMinuten = (int)this.dtStart.Value.ToUniversalTime().Subtract(this.listeVorwärtsNachStart[0].StartZeitUTC).TotalMinutes;
				if (diffMinuten == 0 && !erzwingen) return;
				x = 0;
				y = 0;
				while (y < listencount)
				{
					// x only moves forward. It stops at the first entry whose end lies after entry
					// y's start, or at the last entry. The entry before it is the nearest one that
					// has already ended.
					while (x < listencount-1 && this.listeVorwärtsNachStart[x].EndeZeitUTC <= this.listeVorwärtsNachStart[y].StartZeitUTC)
					{
						x++;
					}
					// Because x never decreases, x is 0 only while no gap has been computed yet,
					// so diffMinuten here still holds the overall shift.
					if (x == 0 || y == 0)
					{
						vorhergehendeZ = null;
					}
					else
					{
						vorhergehendeZ = listeVorwärtsNachStart[x-1];
						// This is the gap between the predecessor's old end and this entry's old
						// start. It is added to the predecessor's new end further down.
						diffMinuten = (int)this.listeVorwärtsNachStart[y].StartZeitUTC.Subtract(vorhergehendeZ.EndeZeitUTC).TotalMinutes;
					}
					werdeGebraucht.Add(new LEFzuordnungBeziehung(listeVorwärtsNachStart[y], vorhergehendeZ, diffMinuten));
					y++;
				}
				// Entries are applied in start order, so a predecessor that comes earlier in the
				// list already carries its new end when its follower is placed.
				foreach (LEFzuordnungBeziehung entry in werdeGebraucht)
				{
					// AlteZeit keeps the old start so the next loop can restore unchecked entries.
					entry.LefZuordnung.AlteZeit = entry.LefZuordnung.StartZeitUTC;
					if (entry.LefZBeziehung == null)
					{
						entry.LefZuordnung.SetStartZeitUTC(entry.LefZuordnung.StartZeitUTC.AddMinutes(entry.Minuten), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
					}
					else
					{
						entry.LefZuordnung.SetStartZeitUTC(entry.LefZBeziehung.EndeZeitUTC.AddMinutes(entry.Minuten), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
					}
				}
				foreach (LEFzuordnungBeziehung entry in werdeGebraucht)
				{
					ListViewItem lvi = (ListViewItem)entry.LefZuordnung.Tag;
					if (lvi.Checked)
					{
						lvi.SubItems[this.chZeitraumVon.Index].Text = entry.LefZuordnung.StartZeitUTC.ToLocalTime().ToString();
						lvi.SubItems[this.chZeitraumBis.Index].Text = entry.LefZuordnung.EndeZeitUTC.ToLocalTime().ToString();
						lvi.SubItems[this.chZeitraumVon.Index].Tag = entry.LefZuordnung.StartZeitUTC;
						lvi.SubItems[this.chZeitraumBis.Index].Tag = entry.LefZuordnung.EndeZeitUTC;
					}
					else
					{
						entry.LefZuordnung.SetStartZeitUTC(entry.LefZuordnung.AlteZeit, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
					}
				}
			}
			else
			{
				// End mode mirrors start mode from the back. The shift is the new last end minus
				// the current latest end. x moves down to the nearest entry that starts after
				// entry y ends. Each entry's end is then set to that follower's new start plus the
				// offset.
				listencount = listeVorwärtsNachEnde.Count;
				diffMinuten = (int)this.dtEnde.Value.ToUniversalTime().Subtract(this.listeVorwärtsNachEnde[listencount-1].EndeZeitUTC).TotalMinutes;
				if (diffMinuten == 0 && !erzwingen) return;
				x = listencount-1;
				y = listencount-1;
				while (y >= 0)
				{
					// The start-sorted list is indexed here as well; listencount comes from the
					// end-sorted list, which holds the same entries.
					while (x > 0 && this.listeVorwärtsNachStart[y].EndeZeitUTC <= this.listeVorwärtsNachStart[x].StartZeitUTC)
					{
						x--;
					}
					// x only decreases, so it is still the last index only while no offset has
					// been computed; diffMinuten is then still the overall shift.
					if (x == listencount-1 || y == listencount-1)
					{
						vorhergehendeZ = null;
					}
					else
					{
						vorhergehendeZ = listeVorwärtsNachStart[x+1];
						diffMinuten = (int)this.listeVorwärtsNachStart[y].EndeZeitUTC.Subtract(vorhergehendeZ.StartZeitUTC).TotalMinutes;
					}
					werdeGebraucht.Add(new LEFzuordnungBeziehung(listeVorwärtsNachStart[y], vorhergehendeZ, diffMinuten));
					y--;
				}
				// Entries are applied from the latest start backwards, so a follower later in the
				// list has already moved when its predecessor is placed. Here AlteZeit keeps the
				// old end.
				foreach (LEFzuordnungBeziehung entry in werdeGebraucht)
				{
					entry.LefZuordnung.AlteZeit = entry.LefZuordnung.EndeZeitUTC;
					if (entry.LefZBeziehung == null)
					{
						entry.LefZuordnung.SetEndeZeitUTC(entry.LefZuordnung.EndeZeitUTC.AddMinutes(entry.Minuten), LEFzeitberechnung.ÄNDERE_STARTZEIT);
					}
					else
					{
						entry.LefZuordnung.SetEndeZeitUTC(entry.LefZBeziehung.StartZeitUTC.AddMinutes(entry.Minuten), LEFzeitberechnung.ÄNDERE_STARTZEIT);
					}
				}
				foreach (LEFzuordnungBeziehung entry in werdeGebraucht)
				{
					ListViewItem lvi = (ListViewItem)entry.LefZuordnung.Tag;
					if (lvi.Checked)
					{
						lvi.SubItems[this.chZeitraumVon.Index].Text = entry.LefZuordnung.StartZeitUTC.ToLocalTime().ToString();
						lvi.SubItems[this.chZeitraumBis.Index].Text = entry.LefZuordnung.EndeZeitUTC.ToLocalTime().ToString();
						lvi.SubItems[this.chZeitraumVon.Index].Tag = entry.LefZuordnung.StartZeitUTC;
						lvi.SubItems[this.chZeitraumBis.Index].Tag = entry.LefZuordnung.EndeZeitUTC;
					}
					else
					{
						entry.LefZuordnung.SetEndeZeitUTC(entry.LefZuordnung.AlteZeit, LEFzeitberechnung.ÄNDERE_STARTZEIT);
					}
				}
			}
			// Re-sorting after every shift keeps index 0 of the start list and the last index of
			// the end list on the current first start and last end. The pickers and the next call
			// rely on this.
			this.listeVorwärtsNachStart = LEFzuordnung.QuickSort(listeVorwärtsNachStart, LEFsortierung.STARTZEIT);
			this.listeVorwärtsNachEnde = LEFzuordnung.QuickSort(listeVorwärtsNachEnde, LEFsortierung.ENDEZEIT);
			this.dtStart.Value = listeVorwärtsNachStart[0].StartZeitUTC.ToLocalTime();
			this.dtEnde.Value = listeVorwärtsNachEnde[listeVorwärtsNachEnde.Count - 1].EndeZeitUTC.ToLocalTime();
			lv.SortBy();
		}

		/// <summary>
		/// Only the picker of the chosen mode can be edited. Switching mode recalculates without
		/// forcing, which does nothing while that picker still matches the current times.
		/// </summary>
		private void rbStart_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbStart.Checked)
			{
				this.dtStart.Protected = false;
				this.dtEnde.Protected = true;
				BerechneZeiten(false);
			}
		}

		private void rbEnde_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbEnde.Checked)
			{
				this.dtStart.Protected = true;
				this.dtEnde.Protected = false;
				BerechneZeiten(false);
			}
		}

		/// <summary>
		/// Runs when focus leaves the picker. An empty value is reset to the current earliest
		/// start, and the date is clamped to LeitstandEF.MINDATE to MAXDATE before recalculating.
		/// </summary>
		private void dtStart_Leave(object sender, System.EventArgs e)
		{
			if (this.dtStart.Protected) return;
			if (this.dtStart.ZephirValue == null)
			{
				this.dtStart.Value = this.listeVorwärtsNachStart[0].StartZeitUTC.ToLocalTime();
			}
			if (this.dtStart.ZephirValue.Date < LeitstandEF.MINDATE)
			{
				this.dtStart.ZephirValue = (ZephirDate)LeitstandEF.MINDATE;
			}
			else if (this.dtStart.ZephirValue.Date > LeitstandEF.MAXDATE)
			{
				this.dtStart.ZephirValue = (ZephirDate)LeitstandEF.MAXDATE;
			}
			BerechneZeiten(false);
		}

		/// <summary>
		/// Same steps as dtStart_Leave for the end picker; an empty value is reset to the current
		/// latest end.
		/// </summary>
		private void dtEnde_Leave(object sender, System.EventArgs e)
		{
			if (this.dtEnde.Protected) return;
			if (this.dtEnde.ZephirValue == null)
			{
				this.dtEnde.Value = this.listeVorwärtsNachEnde[listeVorwärtsNachEnde.Count - 1].EndeZeitUTC.ToLocalTime();
			}
			if (this.dtEnde.ZephirValue.Date < LeitstandEF.MINDATE)
			{
				this.dtEnde.ZephirValue = (ZephirDate)LeitstandEF.MINDATE;
			}
			else if (this.dtEnde.ZephirValue.Date > LeitstandEF.MAXDATE)
			{
				this.dtEnde.ZephirValue = (ZephirDate)LeitstandEF.MAXDATE;
			}
			BerechneZeiten(false);
		}

		#region Vom Windows Form-Designer generierter Code

		#region Dispose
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
		#endregion 


		/// <summary>
		/// Beim OnClosing werden die Änderungen in die DB(CommitTransaction) geschrieben
		/// oder durch einen Rollback verworfen
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// With OK, every entry of the start-sorted list is saved, including unchecked ones
			// with their restored times, inside a single transaction.
			if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				try
				{
					// Änderung auf der Datenbank speichern
					foreach (LEFzuordnung z in this.listeVorwärtsNachStart)
					{
						z.SaveWithoutChecking();
					}
					User.Current.Datenbankverbindung.Commit();
				}
				catch
				{
					// Any exception rolls back all saves and only shows a warning. Closing is not
					// cancelled.
					User.Current.Datenbankverbindung.Rollback();
					MessageBox.Show(Sprachtools.Translate("Es ist ein Fehler aufgetreten. Die neuen Zeiten konnten nicht gespeichert werden."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cobZuo = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chZeitraumVon = new System.Windows.Forms.ColumnHeader();
			this.chZeitraumBis = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chZuordnung = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.dtEnde = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.dtStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.rbEnde = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbStart = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.label2);
			this.groupBox.Controls.Add(this.cobZuo);
			this.groupBox.Controls.Add(this.lv);
			this.groupBox.Controls.Add(this.label1);
			this.groupBox.Controls.Add(this.dtEnde);
			this.groupBox.Controls.Add(this.dtStart);
			this.groupBox.Controls.Add(this.rbEnde);
			this.groupBox.Controls.Add(this.rbStart);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(550, 234);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 15);
			this.label2.TabIndex = 7;
			this.label2.Text = "Zuordnung";
			// 
			// cobZuo
			// 
			this.cobZuo.FormattingEnabled = true;
			this.cobZuo.Location = new System.Drawing.Point(224, 72);
			this.cobZuo.Name = "cobZuo";
			this.cobZuo.Size = new System.Drawing.Size(316, 23);
			this.cobZuo.TabIndex = 6;
			this.cobZuo.SelectedIndexChanged += new System.EventHandler(this.cobZuo_SelectedIndexChanged);
			// 
			// lv
			// 
			this.lv.AllowColumnReorder = true;
			this.lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lv.BackColor = System.Drawing.SystemColors.Window;
			this.lv.CheckBoxes = true;
			this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chZeitraumVon,
            this.chZeitraumBis,
            this.chArbeitsgang,
            this.chZuordnung});
			this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lv.FullRowSelect = true;
			this.lv.GridLines = true;
			this.lv.HideSelection = false;
			this.lv.Location = new System.Drawing.Point(4, 120);
			this.lv.Name = "lv";
			this.lv.Protected = false;
			this.lv.Size = new System.Drawing.Size(542, 110);
			this.lv.TabIndex = 4;
			this.lv.UseCompatibleStateImageBehavior = false;
			this.lv.View = System.Windows.Forms.View.Details;
			this.lv.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
			// 
			// chPos
			// 
			this.chPos.Text = "Pos.";
			this.chPos.Width = 61;
			// 
			// chZeitraumVon
			// 
			this.chZeitraumVon.Text = "von";
			this.chZeitraumVon.Width = 96;
			// 
			// chZeitraumBis
			// 
			this.chZeitraumBis.Text = "bis";
			this.chZeitraumBis.Width = 96;
			// 
			// chArbeitsgang
			// 
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 166;
			// 
			// chZuordnung
			// 
			this.chZuordnung.Text = "Zuordnung";
			this.chZuordnung.Width = 198;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 103);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 15);
			this.label1.TabIndex = 5;
			this.label1.Text = "zu berücksichtigende Zuordnungen";
			// 
			// dtEnde
			// 
			this.dtEnde.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
			this.dtEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtEnde.LeftAllign = false;
			this.dtEnde.Location = new System.Drawing.Point(224, 44);
			this.dtEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtEnde.Name = "dtEnde";
			this.dtEnde.Protected = true;
			this.dtEnde.Size = new System.Drawing.Size(159, 21);
			this.dtEnde.TabIndex = 3;
			this.dtEnde.TabStop = false;
			this.dtEnde.TopAllign = false;
			this.dtEnde.Leave += new System.EventHandler(this.dtEnde_Leave);
			// 
			// dtStart
			// 
			this.dtStart.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
			this.dtStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtStart.LeftAllign = false;
			this.dtStart.Location = new System.Drawing.Point(224, 16);
			this.dtStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtStart.Name = "dtStart";
			this.dtStart.Protected = false;
			this.dtStart.Size = new System.Drawing.Size(159, 21);
			this.dtStart.TabIndex = 2;
			this.dtStart.TopAllign = false;
			this.dtStart.Leave += new System.EventHandler(this.dtStart_Leave);
			// 
			// rbEnde
			// 
			this.rbEnde.AutoSize = true;
			this.rbEnde.Location = new System.Drawing.Point(8, 44);
			this.rbEnde.Name = "rbEnde";
			this.rbEnde.Size = new System.Drawing.Size(148, 19);
			this.rbEnde.TabIndex = 1;
			this.rbEnde.Text = "Ende letzte Zuordnung";
			this.rbEnde.UseVisualStyleBackColor = true;
			this.rbEnde.CheckedChanged += new System.EventHandler(this.rbEnde_CheckedChanged);
			// 
			// rbStart
			// 
			this.rbStart.AutoSize = true;
			this.rbStart.Checked = true;
			this.rbStart.Location = new System.Drawing.Point(8, 16);
			this.rbStart.Name = "rbStart";
			this.rbStart.Size = new System.Drawing.Size(158, 19);
			this.rbStart.TabIndex = 0;
			this.rbStart.TabStop = true;
			this.rbStart.Text = "Beginn erste Zuordnung";
			this.rbStart.UseVisualStyleBackColor = true;
			this.rbStart.CheckedChanged += new System.EventHandler(this.rbStart_CheckedChanged);
			// 
			// LeitstandEFverschiebenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(554, 275);
			this.Controls.Add(this.groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximumSize = new System.Drawing.Size(1000, 700);
			this.MinimumSize = new System.Drawing.Size(560, 300);
			this.Name = "LeitstandEFverschiebenDialog";
			this.Text = "LeitstandEFverschiebenDialog";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Blocks combo changes made by code. It starts false and is first set to true by
		/// lv_SelectedIndexChanged, so combo changes before any list selection are ignored.
		/// </summary>
		private bool cobZuo_SelectedIndexChanged_Active = false;
		private void cobZuo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//wenn keine FA ausgewählt wurde und das control noch nicht geladen wurde
			//muss die Abfrage gemacht werden, ansonsten kommt ein Aufruf ohne FA
			if (!this.cobZuo_SelectedIndexChanged_Active || this.lv.SelectedItems.Count == 0 || this.cobZuo.SelectedIndex < 0)
			{
				return;
			}
			// Cleared while the entry is being changed, so a re-entrant SelectedIndexChanged
			// returns at the guard.
			this.cobZuo_SelectedIndexChanged_Active = false;
			LEFzuordnung z = (LEFzuordnung)this.lv.SelectedItems[0].Tag;
			ListViewItem lvi = this.lv.SelectedItems[0];
			// Choosing a machine clears the Ablage ID, resets the row colour and drops any Lager
			// Tag.
			if (this.cobZuo.SelectedItem is LEFmaschine)
			{
				z.LefMaschineID = ((LEFmaschine)this.cobZuo.SelectedItem).ID;
				z.LefAblageID = 0;
				z.LEFzuordnungTyp = LEFzuordnungTyp.MASCHINE;
				lvi.SubItems[this.chZuordnung.Index].Text = ((LEFmaschine)this.cobZuo.SelectedItem).MaschBez;
				lvi.BackColor = System.Drawing.SystemColors.Window;
				lvi.SubItems[this.chZuordnung.Index].Tag = null;
				// Forced, because the picker value usually has not changed and a call without
				// forcing would return at once.
				BerechneZeiten(true);
			}
			else if (this.cobZuo.SelectedItem is LEFablage)
			{
				lvi.SubItems[this.chZuordnung.Index].Tag = null;
				LEFablage la = (LEFablage)this.cobZuo.SelectedItem;
				z.LefMaschineID = 0;
				z.LefAblageID = la.ID;
				lvi.SubItems[this.chZuordnung.Index].Text = la.Bezeichnung;
				// Ablage types other than Spedition and Fremdleister are treated as Lager, and
				// only Lager keeps the Ablage in the cell Tag.
				if (la.LEFablageTyp == LEFablageTyp.SPEDITION)
				{
					z.LEFzuordnungTyp = LEFzuordnungTyp.SPEDITION;
					lvi.BackColor = ZeichenObjektCollection.colorEvenSped;
				}
				else if (la.LEFablageTyp == LEFablageTyp.FREMDLEISTER)
				{
					z.LEFzuordnungTyp = LEFzuordnungTyp.FREMDLEISTER;
					lvi.BackColor = ZeichenObjektCollection.colorEvenFL;
				}
				else
				{
					z.LEFzuordnungTyp = LEFzuordnungTyp.LAGER;
					lvi.BackColor = ZeichenObjektCollection.colorEvenLager;
					lvi.SubItems[this.chZuordnung.Index].Tag = la;
				}
				BerechneZeiten(true);
			}
			this.cobZuo_SelectedIndexChanged_Active = true;
		}

		private void lv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.isLoading) return;
			// The flag is off while code sets the combo, so cobZuo_SelectedIndexChanged does not
			// write the shown value back to the entry.
			this.cobZuo_SelectedIndexChanged_Active = false;
			if (this.lv.SelectedItems.Count == 0)
			{
				this.cobZuo.SelectedIndex = -1;
			}
			else
			{
				LEFzuordnung z = (LEFzuordnung)this.lv.SelectedItems[0].Tag;
				// A combo item is selected only when its object type, the entry's LEFzuordnungTyp
				// and the ID all agree. If none matches, the previous combo selection remains.
				foreach (object o in this.cobZuo.Items)
				{
					if (o is LEFmaschine && z.LEFzuordnungTyp == LEFzuordnungTyp.MASCHINE && ((LEFmaschine)o).ID == z.LefMaschineID)
					{
						this.cobZuo.SelectedItem = o;
						break;
					}
					else if (o is LEFablage && (z.LEFzuordnungTyp == LEFzuordnungTyp.LAGER || z.LEFzuordnungTyp == LEFzuordnungTyp.SPEDITION ||
						z.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER) && ((LEFablage)o).ID == z.LefAblageID)
					{
						this.cobZuo.SelectedItem = o;
						break;
					}
				}
			}
			this.cobZuo_SelectedIndexChanged_Active = true;
		}
	}
}
