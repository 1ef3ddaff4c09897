/*
 * Shows the recorded changes of one record from a given history table and lets the user narrow the
 * list to one kind of change. Each constructor stores the table, the record id and an optional
 * full number, adapts the base dialog's buttons and title, fills the filter combo box through Init
 * and then loads the full history into logControl1. When the selection changes, the handler
 * branches on the table's Bezeichnung and either reloads everything for "Alle" or calls Filtern
 * with the selected item's text. Item texts added in Init only take effect if the handler compares
 * against the same strings.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



using PPS.Konstanten;

using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Logging
{
	public class PPSHistoryAnzeigeDialog : ZephirDialog
	{

		/// <summary>
		/// History table whose entries are shown; it picks the filter items in Init and the branch
		/// taken in the selection handler.
		/// </summary>
		private HistoryTables his;
		/// <summary>
		/// Id of the record whose history is shown; it is passed unchanged to every logControl1
		/// call.
		/// </summary>
		private int ID;
		/// <summary>
		/// Full number passed to logControl1 only for Fertigungsauftrag; it is null when the
		/// two-argument constructor is used.
		/// </summary>
		private string volleFAnr;

		private System.ComponentModel.IContainer components;
		private ZephirComboBox cobAnzeigeFilter;
		private System.Windows.Forms.Label label1;
		private LogControl logControl1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;

		/// <summary>
		/// Wraps the his field; the constructors write the field directly while Init and the
		/// handler read it through this property.
		/// </summary>
		private HistoryTables HistoryEnumTable
		{
			get { return his; }
			set { his = value; } 
		}

		/// <summary>
		/// Wraps the ID field; the selection handler reads the record id through it.
		/// </summary>
		private int DatensatzID
		{
			get { return ID; }
			set { ID = value; }
		}

		/// <summary>
		/// Used when there is no full number. It runs the same steps as the other constructor but
		/// passes null for the number.
		/// </summary>
		public PPSHistoryAnzeigeDialog(HistoryTables histable, int dsID)
		{
			// Must run first: it creates the controls and wires the selection handler that Init
			// triggers.
			this.InitializeComponent();
			// The fields are assigned before Init because selecting index 0 there raises the
			// selection handler, which reads them.
			this.ID = dsID;
			this.his = histable;
			this.volleFAnr = null;

			// With OK hidden, the cancel button, relabelled below, is the dialog's only button for
			// closing.
			this.OkButton.Visible = false;

			this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");

			// The table's Bezeichnung is passed as the argument for the {0} placeholder in the
			// translated title.
			this.Text = Sprachtools.Translate("Änderungen verfolgen {0}", histable.Bezeichnung);

			this.Init();
			// Loads the unfiltered history. The same load already ran once through the selection
			// handler when Init selected "Alle".
			this.logControl1.Init(dsID, histable, null);
		}

		/// <summary>
		/// Same as the other constructor, except that the given full number is kept and passed to
		/// logControl1, which matters for the Fertigungsauftrag filters.
		/// </summary>
		public PPSHistoryAnzeigeDialog(HistoryTables histable, int dsID, string volleNummer)
		{
			this.InitializeComponent();
			this.ID = dsID;
			this.his = histable;
			this.volleFAnr = volleNummer;

			this.OkButton.Visible = false;

			this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");

			this.Text = Sprachtools.Translate("Änderungen verfolgen {0}", histable.Bezeichnung);

			this.Init();
			this.logControl1.Init(dsID, histable, volleNummer);
		}

		#region INIT
		/// <summary>
		/// Fills the filter combo box. "Alle" always comes first, followed by items that depend on
		/// the table, compared by Bezeichnung. A table that matches no branch gets only "Alle".
		/// </summary>
		private void Init()
		{
			//gemeinsamer Anzeigefilter
			this.cobAnzeigeFilter.Items.Add("Alle");
			// This changes the index from -1 to 0 and so raises SelectedIndexChanged right away,
			// before any other item exists. Because "Alle" is selected, the handler loads the full
			// history.
			this.cobAnzeigeFilter.SelectedIndex = 0;

			// Tables are told apart by their Bezeichnung string, so two tables with equal
			// Bezeichnung take the same branch. The Fertigungsauftrag items are fixed literals
			// that the handler must repeat exactly.
			if (HistoryEnumTable.Bezeichnung == HistoryTables.Fertigungsauftrag.Bezeichnung)
			{
				this.cobAnzeigeFilter.Items.Add("Fertigungsauftrag erstellt");
				this.cobAnzeigeFilter.Items.Add("Status");
				this.cobAnzeigeFilter.Items.Add("Sollmenge");
				this.cobAnzeigeFilter.Items.Add("Zusatzmenge");
				this.cobAnzeigeFilter.Items.Add("Fertigungsauftrag-Start");
				this.cobAnzeigeFilter.Items.Add("Fertigungsauftrag-Ende");
				this.cobAnzeigeFilter.Items.Add("Fertigungsauftrag Einsteurn Bis");
				this.cobAnzeigeFilter.Items.Add("Ausschuss");

				this.cobAnzeigeFilter.Items.Add("Arbeitsgang");
				this.cobAnzeigeFilter.Items.Add("Eigenleistung");
				this.cobAnzeigeFilter.Items.Add("Ressource");
				this.cobAnzeigeFilter.Items.Add("Material");
				this.cobAnzeigeFilter.Items.Add("Baugruppe");
			}
					///////////////////////////////////////////
					//			Technologie					//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Technologie.Bezeichnung)
			{
				// Fixed items for Technologie. Each one has a matching literal comparison in the
				// handler.
				this.cobAnzeigeFilter.Items.Add("Technologienummer");
				this.cobAnzeigeFilter.Items.Add("Bezeichnung");
				this.cobAnzeigeFilter.Items.Add("Beschreibung");
				this.cobAnzeigeFilter.Items.Add("Baugruppennummer");
				this.cobAnzeigeFilter.Items.Add("Technologiestatus");
				this.cobAnzeigeFilter.Items.Add("Losgröße");
			}
					///////////////////////////////////////////
					//			Maschine					//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Maschine.Bezeichnung)
			{
				// Array.Sort reorders the shared static array in place, so the combo shows the
				// items alphabetically. Every later reader of MaschinenKonstanten.konstArray sees
				// the sorted order. The handler matches by string, so it does not depend on this
				// order.
				System.Array.Sort(MaschinenKonstanten.konstArray);
				foreach (string s in MaschinenKonstanten.konstArray)
					this.cobAnzeigeFilter.Items.Add(s);

			}
					///////////////////////////////////////////
					//			MaschinenPool				//
					/////////////////////////////////////////
            // Maschinenpool, Arbeitskraftpool
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.MaschinenPool.Bezeichnung
                || HistoryEnumTable.Bezeichnung == HistoryTables.ArbeitskraftPool.Bezeichnung)
			{
				// MaschinenPool and ArbeitskraftPool share one branch and one list, so both offer
				// the same filter items.
				System.Array.Sort(PoolKonstanten.konstArray);
                foreach (string s in PoolKonstanten.konstArray)
                    this.cobAnzeigeFilter.Items.Add(s);
			}
					///////////////////////////////////////////
					//			Werkbereich					//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Werkbereich.Bezeichnung)
			{
				System.Array.Sort(WerkbereichKonstanten.konstArray);
                foreach (string s in WerkbereichKonstanten.konstArray)
                    this.cobAnzeigeFilter.Items.Add(s);
			}
					///////////////////////////////////////////
					//			ArbeitskraftGruppe			//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.ArbeitskraftGruppe.Bezeichnung)
			{
				System.Array.Sort(ArbeitskraftGruppeKonstanten.konstArray);
                foreach (string s in ArbeitskraftGruppeKonstanten.konstArray)
                    this.cobAnzeigeFilter.Items.Add(s);
			}
					///////////////////////////////////////////
					//			Werkzeug					//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Werkzeug.Bezeichnung)
			{
				System.Array.Sort(WerkzeugKonstanten.konstArray);
                foreach (string s in WerkzeugKonstanten.konstArray)
                    this.cobAnzeigeFilter.Items.Add(s);
			}
					///////////////////////////////////////////
					//			Arbeitskraft				//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Arbeitskraft.Bezeichnung)
			{
				System.Array.Sort(ArbeitskraftKonstanten.konstArray);
                foreach (string s in ArbeitskraftKonstanten.konstArray)
                    this.cobAnzeigeFilter.Items.Add(s);
			}

                    
		}
		#endregion

		/// <summary>
		/// Reacts to a filter selection. "Alle" reloads the whole history through Init; any other
		/// matching text is handed to Filtern as the filter name. A text with no matching
		/// comparison changes nothing. The combo is a DropDownList, so the user can only pick items
		/// Init added.
		/// </summary>
		private void cobAnzeigeFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only this branch passes volleFAnr; the other tables pass an empty string instead.
			if (HistoryEnumTable.Bezeichnung == HistoryTables.Fertigungsauftrag.Bezeichnung)
			{
				if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Arbeitsgang")
					this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Arbeitsgang", this.volleFAnr);
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Alle")
					this.logControl1.Init(DatensatzID, HistoryEnumTable, volleFAnr);
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Eigenleistung")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Eigenleistung", this.volleFAnr);
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Ressource")
					this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Ressource", this.volleFAnr);
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Material")
					this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Material", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Baugruppe")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Baugruppe", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Fertigungsauftrag erstellt")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Fertigungsauftrag erstellt", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Fertigungsauftrag-Start")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Fertigungsauftrag-Start", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Fertigungsauftrag-Ende")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Fertigungsauftrag-Ende", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Fertigungsauftrag Einsteurn Bis")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Fertigungsauftrag Einsteurn Bis", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Ausschuss")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Ausschuss", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Sollmenge")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Sollmenge", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Zusatzmenge")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Zusatzmenge", this.volleFAnr);
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Status")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Status", this.volleFAnr);

			}
					///////////////////////////////////////////
					//			Technologie					//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Technologie.Bezeichnung)
			{
				// Technologie passes an empty string where Fertigungsauftrag passes the stored
				// full number.
				if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Alle")
					this.logControl1.Init(DatensatzID, HistoryEnumTable, "");
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Technologienummer")
					this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Technologienummer", "");
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Bezeichnung")
					this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Bezeichnung", "");
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Beschreibung")
					this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Beschreibung", "");
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Baugruppennummer")
					this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Baugruppennummer", "");
				else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Technologiestatus")
					this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Technologiestatus", "");
                else if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Losgröße")
                    this.logControl1.Filtern(DatensatzID, HistoryEnumTable, "Losgröße", "");
			}
					///////////////////////////////////////////
					//			Maschine					//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Maschine.Bezeichnung)
			{
				// Unlike the Fertigungsauftrag branch, this check is not chained to the loop, so
				// the loop still runs after "Alle". It calls Filtern only if the array holds the
				// same text.
				if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Alle")
					this.logControl1.Init(DatensatzID, HistoryEnumTable, "");
				// Filtern runs once for each array entry equal to the selected text. A text that
				// appears twice in the array would therefore filter twice.
				foreach (string s in MaschinenKonstanten.konstArray)
				{
					if (this.cobAnzeigeFilter.SelectedItem.ToString() == s)
						this.logControl1.Filtern(DatensatzID, HistoryEnumTable, s, "");
				}
			}
					///////////////////////////////////////////
					//			Maschinenpool				//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.MaschinenPool.Bezeichnung
                || HistoryEnumTable.Bezeichnung == HistoryTables.ArbeitskraftPool.Bezeichnung)
			{
				// Covers both pool tables with the shared PoolKonstanten list, matching the branch
				// that filled the combo.
				if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Alle")
					this.logControl1.Init(DatensatzID, HistoryEnumTable, "");
				// Compares against the array that Init sorted. Matching is by string equality, so
				// the sort has no effect here.
				foreach (string s in PoolKonstanten.konstArray)
				{
					if (this.cobAnzeigeFilter.SelectedItem.ToString() == s)
						this.logControl1.Filtern(DatensatzID, HistoryEnumTable, s, "");
				}
			}
					///////////////////////////////////////////
					//			Werkbereich					//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Werkbereich.Bezeichnung)
			{
				// Same pattern as the Maschine branch, using the Werkbereich list.
				if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Alle")
					this.logControl1.Init(DatensatzID, HistoryEnumTable, "");
				// Filtern receives the matching array entry itself as the filter name.
				foreach (string s in WerkbereichKonstanten.konstArray)
				{
					if (this.cobAnzeigeFilter.SelectedItem.ToString() == s)
						this.logControl1.Filtern(DatensatzID, HistoryEnumTable, s, "");
				}
			}
					///////////////////////////////////////////
					//			ArbeitskraftGruppe			//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.ArbeitskraftGruppe.Bezeichnung)
			{
				// Same pattern, using the ArbeitskraftGruppe list.
				if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Alle")
					this.logControl1.Init(DatensatzID, HistoryEnumTable, "");
				// Each entry equal to the selected text leads to one Filtern call.
				foreach (string s in ArbeitskraftGruppeKonstanten.konstArray)
				{
					if (this.cobAnzeigeFilter.SelectedItem.ToString() == s)
						this.logControl1.Filtern(DatensatzID, HistoryEnumTable, s, "");
				}
			}
					///////////////////////////////////////////
					//			Werkzeug					//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Werkzeug.Bezeichnung)
			{
				// Same pattern, using the Werkzeug list.
				if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Alle")
					this.logControl1.Init(DatensatzID, HistoryEnumTable, "");
				// Each entry equal to the selected text leads to one Filtern call.
				foreach (string s in WerkzeugKonstanten.konstArray)
				{
					if (this.cobAnzeigeFilter.SelectedItem.ToString() == s)
						this.logControl1.Filtern(DatensatzID, HistoryEnumTable, s, "");
				}
			}
					///////////////////////////////////////////
					//			Arbeitskraft				//
					/////////////////////////////////////////
			else if (HistoryEnumTable.Bezeichnung == HistoryTables.Arbeitskraft.Bezeichnung)
			{
				// Same pattern, using the Arbeitskraft list.
				if (this.cobAnzeigeFilter.SelectedItem.ToString() == "Alle")
					this.logControl1.Init(DatensatzID, HistoryEnumTable, "");
				// Each entry equal to the selected text leads to one Filtern call.
				foreach (string s in ArbeitskraftKonstanten.konstArray)
				{
					if (this.cobAnzeigeFilter.SelectedItem.ToString() == s)
						this.logControl1.Filtern(DatensatzID, HistoryEnumTable, s, "");
				}
			}

		}

		/// <summary>
		/// The null check lets disposal proceed when no component container was created. The base
		/// class then disposes the dialog and its child controls.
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
		/// Builds the layout: groupBox1, docked at the top, holds the label and the filter combo,
		/// and groupBox2 fills the rest with logControl1. It also subscribes the selection handler,
		/// so any index change made after this call reaches it.
		/// </summary>
		private void InitializeComponent()
		{
			this.cobAnzeigeFilter = new ZephirComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.logControl1 = new LogControl();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobAnzeigeFilter
			// 
			this.cobAnzeigeFilter.BackColor = System.Drawing.SystemColors.Window;
			this.cobAnzeigeFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAnzeigeFilter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAnzeigeFilter.Location = new System.Drawing.Point(80, 24);
			this.cobAnzeigeFilter.Name = "cobAnzeigeFilter";
			this.cobAnzeigeFilter.Size = new System.Drawing.Size(248, 23);
			this.cobAnzeigeFilter.TabIndex = 1001;
			this.cobAnzeigeFilter.SelectedIndexChanged += new System.EventHandler(this.cobAnzeigeFilter_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 15);
			this.label1.TabIndex = 1002;
			this.label1.Text = "Anzeigefilter";
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.cobAnzeigeFilter);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(693, 56);
			this.groupBox1.TabIndex = 1004;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.logControl1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 56);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(693, 416);
			this.groupBox2.TabIndex = 1005;
			this.groupBox2.TabStop = false;
			// 
			// logControl1
			// 
			this.logControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logControl1.Location = new System.Drawing.Point(3, 17);
			this.logControl1.Name = "logControl1";
			this.logControl1.Size = new System.Drawing.Size(687, 396);
			this.logControl1.TabIndex = 1003;
			// 
			// PPSHistoryAnzeigeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(693, 512);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "PPSHistoryAnzeigeDialog";
			this.Text = "PPSHistoryAnzeigeDialog";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
