/*
 * A search panel that lists every evaluation period from the wawiAuswertungsPeriode table in a
 * details list view and highlights closed periods and the current one. SucheBeginnen clears the
 * list, reads all rows through the current user's database connection and builds one item per row,
 * storing the period ID in the item's Tag. After the loop it finds the facility's current period
 * by that tag and overrides its status text and colour. The panel has no search field, so focusing
 * it does nothing.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;
using DatabaseLibrary;

namespace WaWi.Rechnungsbücher
{
	/// <summary>
	/// Zusammenfassende Beschreibung für AuswertungsPeriodeSuchPanel.
	/// </summary>
	public class AuswertungsPeriodeSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPerioden;
		private System.Windows.Forms.GroupBox gbPerioden;
		private System.Windows.Forms.ColumnHeader chBeginn;
		private System.Windows.Forms.ColumnHeader chEnde;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chBezeichnung;

		public AuswertungsPeriodeSuchPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Ermittelt die für den Benutzer aktuell relevante ListView
		/// </summary>
		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return lvPerioden;
			}
		}

		/// <summary>
		/// Ermittelt die Liste der vorhandenen Perioden
		/// </summary>
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView PeriodenListView
		{
			get
			{
				return this.lvPerioden;
			}
		}

		/// <summary>
		/// Leitet den Suchvorgang ein.
		/// </summary>
		public override void SucheBeginnen()
		{
			// Without a connection the list is left as it is, not cleared; the rows are then read
			// through the current user's connection.
			if (dbConn == null) return;

			string query = @"SELECT wawiAuswertungsPeriodeID AS ID,
														aBezeichnung, 
														monatAnfang,
														monatEnde,
														jahrAnfang,
														jahrEnde,
														bAbgeschlossen
									FROM	wawiAuswertungsPeriode";

			// Clearing first keeps repeated searches from adding the same periods again.
			lvPerioden.Empty();
			using (IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (reader.Read())
				{
					// One empty subitem per column, so each column's index can be addressed
					// directly, whatever order the columns are in.
					ListViewItem item = new ListViewItem(new string[lvPerioden.Columns.Count]);
					item.SubItems[chBeginn.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}/{1}", reader.GetInt32("monatAnfang"), reader.GetInt32("jahrAnfang"));
					item.SubItems[chEnde.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}/{1}", reader.GetInt32("monatEnde"), reader.GetInt32("jahrEnde"));
					item.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
					// Open periods keep an empty status text and the default colour.
					if (reader.GetBoolean("bAbgeschlossen"))
					{
						item.SubItems[chStatus.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Abgeschlossen");
						item.BackColor = WindowsControlLibrary.ZephirColors.ProtectedBackColor;
					}
					// The ID in Tag is what FindByTag matches against below.
					item.Tag = reader.GetInt32("ID");
					lvPerioden.Items.Add(item);
				}
			}
			Belege.WaWiAuswertungsPeriode periode = Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().AktAuswertungsPeriode;
			if (periode != null)
			{
				System.Windows.Forms.ListViewItem item = lvPerioden.FindByTag(periode.ID);
				// This runs after the loop, so a current period that is also closed shows as
				// current in green.
				item.SubItems[chStatus.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Aktuell");
				item.BackColor = Color.PaleGreen;
			}
		}

		/// <summary>
		/// Fokussiert das Suchfeld auf dem Suchpanel
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			// Diese Funktion macht bei diesem SuchPanel gar nichts
		}

		/// <summary>
		/// Bereinigung aller verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbPerioden = new System.Windows.Forms.GroupBox();
			this.lvPerioden = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chBeginn = new System.Windows.Forms.ColumnHeader();
			this.chEnde = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.gbPerioden.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbPerioden
			// 
			this.gbPerioden.Controls.Add(this.lvPerioden);
			this.gbPerioden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPerioden.Location = new System.Drawing.Point(0, 0);
			this.gbPerioden.Name = "gbPerioden";
			this.gbPerioden.Size = new System.Drawing.Size(240, 312);
			this.gbPerioden.TabIndex = 2;
			this.gbPerioden.TabStop = false;
			this.gbPerioden.Text = "Auswertungsperioden";
			// 
			// lvPerioden
			// 
			this.lvPerioden.AllowColumnReorder = true;
			this.lvPerioden.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvPerioden.BackColor = System.Drawing.SystemColors.Window;
			this.lvPerioden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBeginn,
            this.chEnde,
            this.chStatus,
            this.chBezeichnung});
			this.lvPerioden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPerioden.FullRowSelect = true;
			this.lvPerioden.GridLines = true;
			this.lvPerioden.HideSelection = false;
			this.lvPerioden.Location = new System.Drawing.Point(8, 25);
			this.lvPerioden.Name = "lvPerioden";
			this.lvPerioden.Protected = false;
			this.lvPerioden.Size = new System.Drawing.Size(224, 279);
			this.lvPerioden.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvPerioden.TabIndex = 0;
			this.lvPerioden.UseCompatibleStateImageBehavior = false;
			this.lvPerioden.View = System.Windows.Forms.View.Details;
			// 
			// chBeginn
			// 
			this.chBeginn.Text = "Beginn";
			// 
			// chEnde
			// 
			this.chEnde.Text = "Ende";
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			// 
			// AuswertungsPeriodeSuchPanel
			// 
			this.Controls.Add(this.gbPerioden);
			this.Name = "AuswertungsPeriodeSuchPanel";
			this.Size = new System.Drawing.Size(240, 312);
			this.gbPerioden.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
