/*
 * The dialog lists the bound fields of a set of table joins, lets the user narrow them by a search
 * text, a field type and a table join, and then pick one field. The constructor fills both combo
 * boxes from the joins and sets the search text. It then clears the init flag and loads once.
 * After that, every change of the text or of a combo selection rebuilds the list through Laden.
 * Each list item carries its field in Tag, which BenutzerlistenFeld reads back for the first
 * selected item.
 */
using WindowsControlLibrary.Berichtsgenerator;
namespace Fenvito.Berichtsgenerator
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections.Generic;

	/// <summary>
	/// Zusammenfassung für DatenbankfelderSuchDlg.
	/// </summary>
	public class DatenbankfelderSuchDlg : WindowsControlLibrary.FenvitoDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.FenvitoListView lvDatenbankfelder;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoTextBox tbSuchfeld;
		private WindowsControlLibrary.FenvitoComboBox cobFeldTypen;
		
		/// <summary>
		/// Lets one foreach walk either a whole TableJoinCollection or a single TableJoin, wrapped
		/// as a one-element list; any other object gives a null enumerator.
		/// </summary>
		private class EnumeratorWrapper
		{
			private TableJoin tj;
			private TableJoinCollection tjc;

			/// <summary>
			/// A collection is checked first, so an object matching both tests is treated as a
			/// collection.
			/// </summary>
			public EnumeratorWrapper(object O)
			{
				if (O is TableJoinCollection)
				{
					tjc = O as TableJoinCollection;
					return;
				}
				if (O is TableJoin)
				{
					tj = O as TableJoin;
				}
			}

			public IEnumerator GetEnumerator()
			{
				if (tjc != null)
				{
					return tjc.GetEnumerator();
				}
				
				if (tj != null)
				{
					List<TableJoin> l = new List<TableJoin>(1);
					l.Add(tj);
					return l.GetEnumerator();
				}
				return null;
			}
		}
		private TableJoinCollection tableJoins;
		private System.Windows.Forms.ColumnHeader chTabelle;
		private WindowsControlLibrary.FenvitoComboBox cobTabellenzuordnung;
		private System.Windows.Forms.ColumnHeader chFeldName;
		/// <summary>
		/// Reads the first selected item, so it needs a selection; with none, SelectedItems[0]
		/// throws, and OK is only enabled while an item is selected.
		/// </summary>
		public BoundBenutzerlistenFeld BenutzerlistenFeld
		{
			get
			{
				return (BoundBenutzerlistenFeld)lvDatenbankfelder.SelectedItems[0].Tag;
			}
		}

		/// <summary>
		/// Suppresses Laden while the constructor fills the controls, because setting SelectedIndex
		/// and Text fires the change handlers before the dialog is complete.
		/// </summary>
		private bool init = true;
		public DatenbankfelderSuchDlg(TableJoinCollection tableJoins, string feldbez)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Disables OK at start, since the list holds no items yet.
			lvDatenbankfelder_SelectedIndexChanged(this, EventArgs.Empty);

			this.tableJoins = tableJoins;
			cobFeldTypen.Items.Add("Alle Typen");
			foreach (TableJoin tj in tableJoins)
			{
				foreach (BenutzerlistenFeld b  in tj.Tabelle.Fields)
				{
					if (b.Typ != FeldTyp.Blob && 
						b.Typ != FeldTyp.Kein && 
						b.Typ != FeldTyp.Unbekannt)
					{
						// Type IDs 10 through 19 are excluded here and again in Laden, so the type
						// filter only offers types that can appear in the results; a field with ID
						// 12 never shows in either.
						if (b.Typ.ID < 10 || b.Typ.ID > 19)
						{
							// Skips types already present when several tables share a field type.
							if (!cobFeldTypen.Items.Contains(b.Typ))
								cobFeldTypen.Items.Add(b.Typ);
						}
					}
				}
			}
			// Entry 0 is the string "Alle Typen", so SelectedItem as FeldTyp yields null and Laden
			// applies no type filter; the same holds for "Alle Tabellen" below.
			cobFeldTypen.SelectedIndex = 0;
			cobTabellenzuordnung.Items.Add("Alle Tabellen");
			foreach (TableJoin tj in tableJoins)
			{
        
				if(!cobTabellenzuordnung.Items.Contains(tj))
				{
					cobTabellenzuordnung.Items.Add(tj);
				}
			}
			cobTabellenzuordnung.SelectedIndex=0;
			tbSuchfeld.Text = feldbez;
			init = false;
			Laden();
		}

    
		/// <summary>
		/// Tab switches focus between the list and the search box instead of the normal tab order;
		/// returning true consumes the key.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if(keyData == System.Windows.Forms.Keys.Tab)
			{
				if(lvDatenbankfelder.Focused)
				{
					tbSuchfeld.Focus();
				}
				else
				{
					lvDatenbankfelder.EnsureSelected();
				}
				return true;
			}
			return base.ProcessDialogKey (keyData);
		}

		protected override bool ProcessCmdKey(
		ref System.Windows.Forms.Message msg, 
		System.Windows.Forms.Keys keyData )
		{
			// The key mapped to InformationsFenster does the same switch but is still passed on to
			// base.
			if(keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.InformationsFenster))
			{
				if(lvDatenbankfelder.Focused)
				{
					tbSuchfeld.Focus();
				}
				else
				{
					lvDatenbankfelder.EnsureSelected();
				}
          
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		private void Laden()
		{
			if (init)
				return;
			// The search is trimmed and lower-cased and matched as a substring of the lower-cased
			// alias; an empty search matches every field, since IndexOf("") returns 0.
			Laden(tbSuchfeld.Text.Trim().ToLower(), 
				cobFeldTypen.SelectedItem as FeldTyp,
				cobTabellenzuordnung.SelectedItem as TableJoin);
			// Rebuilding drops the selection, so the OK state is refreshed.
			lvDatenbankfelder_SelectedIndexChanged(this, EventArgs.Empty);
		}

		private void Laden(string suche, FeldTyp typ, TableJoin tabellenzuordnung)
		{
			List<ListViewItem> liste = new List<ListViewItem>();
			// With no table chosen, all joins are walked; otherwise only the chosen one.
			foreach (TableJoin tj in new EnumeratorWrapper( tabellenzuordnung == null ? tableJoins : tabellenzuordnung as object))
			{
				foreach (BoundBenutzerlistenFeld b in Fenvito.Berichtsgenerator.BenutzerlistenFeld.ListBoundFields(tj))
				{
					if (typ == null || b.Typ == typ)
					{
						if (b.Typ != FeldTyp.Blob && 
							b.Typ != FeldTyp.Kein && 
							b.Typ != FeldTyp.Unbekannt)
						{
							if (b.Typ.ID < 10 || b.Typ.ID > 19)
							{
								if (tabellenzuordnung == null || tj == tabellenzuordnung)
								{
									if (b.Alias.ToLower().IndexOf(suche) != -1)
									{
										ListViewItem lvi = new ListViewItem(new string[lvDatenbankfelder.Columns.Count]);
										lvi.Tag = b;
										lvi.SubItems[chName.Index].Text = b.FriendlyName;
										lvi.SubItems[chTyp.Index].Text = b.Typ.ToString();
										// Shows the field's table name together with the alias of
										// the join's table, which tells apart joins of the same
										// table.
										lvi.SubItems[chTabelle.Index].Text = string.Format("{0} ({1})", b.Tabelle.FriendlyName, tj.Tabelle.Table.Alias);
										lvi.SubItems[chFeldName.Index].Text = b.Alias;
										liste.Add(lvi);
									}
								}
							}
						}
					}
				}
			}
			// Items are collected first and added in one AddRange after clearing the list, then
			// sorted.
			lvDatenbankfelder.Empty();
			lvDatenbankfelder.Items.AddRange(liste.ToArray());
			lvDatenbankfelder.SortBy();
		}

		private void lvDatenbankfelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OkButton.Enabled = (lvDatenbankfelder.SelectedItems.Count != 0);
		}

		/// <summary>
		/// Activation, such as a double-click, closes the dialog with OK only while an item is
		/// selected.
		/// </summary>
		private void lvDatenbankfelder_ItemActivate(object sender, System.EventArgs e)
		{
			if (lvDatenbankfelder.SelectedItems.Count != 0)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void tbSuchfeld_TextChanged(object sender, EventArgs e)
		{
			Laden();
		}

		private void cobFeldTypen_SelectedIndexChanged(object sender, EventArgs e)
		{
			Laden();
		}

		private void cobTabellenzuordnung_SelectedIndexChanged(object sender, EventArgs e)
		{
			Laden();
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Die benutzten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvDatenbankfelder = new WindowsControlLibrary.FenvitoListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chTabelle = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chFeldName = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cobFeldTypen = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuchfeld = new WindowsControlLibrary.FenvitoTextBox();
			this.cobTabellenzuordnung = new WindowsControlLibrary.FenvitoComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvDatenbankfelder
			// 
			this.lvDatenbankfelder.AllowColumnReorder = true;
			this.lvDatenbankfelder.BackColor = System.Drawing.SystemColors.Window;
			this.lvDatenbankfelder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.chName,
																								this.chTabelle,
																								this.chTyp,
																								this.chFeldName});
			this.lvDatenbankfelder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDatenbankfelder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDatenbankfelder.FullRowSelect = true;
			this.lvDatenbankfelder.GridLines = true;
			this.lvDatenbankfelder.HideSelection = false;
			this.lvDatenbankfelder.Location = new System.Drawing.Point(3, 17);
			this.lvDatenbankfelder.Name = "lvDatenbankfelder";
			this.lvDatenbankfelder.Protected = false;
			this.lvDatenbankfelder.Size = new System.Drawing.Size(742, 260);
			this.lvDatenbankfelder.TabIndex = 0;
			this.lvDatenbankfelder.UseCompatibleStateImageBehavior = false;
			this.lvDatenbankfelder.View = System.Windows.Forms.View.Details;
			this.lvDatenbankfelder.ItemActivate += new System.EventHandler(this.lvDatenbankfelder_ItemActivate);
			this.lvDatenbankfelder.SelectedIndexChanged += new System.EventHandler(this.lvDatenbankfelder_SelectedIndexChanged);
			// 
			// chName
			// 
			this.chName.Text = "Bezeichnung";
			this.chName.Width = 160;
			// 
			// chTabelle
			// 
			this.chTabelle.Text = "Tabelle";
			this.chTabelle.Width = 319;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 120;
			// 
			// chFeldName
			// 
			this.chFeldName.Text = "Feldname";
			this.chFeldName.Width = 136;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.lvDatenbankfelder);
			this.groupBox1.Location = new System.Drawing.Point(0, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(748, 280);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cobFeldTypen);
			this.groupBox2.Controls.Add(this.tbSuchfeld);
			this.groupBox2.Controls.Add(this.cobTabellenzuordnung);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(748, 56);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Suche";
			// 
			// cobFeldTypen
			// 
			this.cobFeldTypen.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cobFeldTypen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobFeldTypen.Location = new System.Drawing.Point(338, 24);
			this.cobFeldTypen.Name = "cobFeldTypen";
			this.cobFeldTypen.Size = new System.Drawing.Size(160, 23);
			this.cobFeldTypen.TabIndex = 1;
			this.cobFeldTypen.SelectedIndexChanged += new System.EventHandler(this.cobFeldTypen_SelectedIndexChanged);
			// 
			// tbSuchfeld
			// 
			this.tbSuchfeld.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.tbSuchfeld.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchfeld.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchfeld.Location = new System.Drawing.Point(16, 24);
			this.tbSuchfeld.Name = "tbSuchfeld";
			this.tbSuchfeld.Size = new System.Drawing.Size(314, 21);
			this.tbSuchfeld.TabIndex = 0;
			this.tbSuchfeld.TextChanged += new System.EventHandler(this.tbSuchfeld_TextChanged);
			// 
			// cobTabellenzuordnung
			// 
			this.cobTabellenzuordnung.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cobTabellenzuordnung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTabellenzuordnung.Location = new System.Drawing.Point(506, 24);
			this.cobTabellenzuordnung.Name = "cobTabellenzuordnung";
			this.cobTabellenzuordnung.Size = new System.Drawing.Size(232, 23);
			this.cobTabellenzuordnung.TabIndex = 1;
			this.cobTabellenzuordnung.SelectedIndexChanged += new System.EventHandler(this.cobTabellenzuordnung_SelectedIndexChanged);
			// 
			// DatenbankfelderSuchDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(748, 375);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.KeyPreview = true;
			this.Name = "DatenbankfelderSuchDlg";
			this.Text = "Feld für Sucheinschränkung wählen";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
