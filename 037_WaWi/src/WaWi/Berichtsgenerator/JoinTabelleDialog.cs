using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

using DatabaseLibrary.Base;

namespace WaWi.Berichtsgenerator
{
	public class JoinTabelleDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;

		private TableJoin tj;
		private BenutzerReport benutzerReport;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAlias;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobTabelle;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobJoinType;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobVerknüpfenÜber;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobVerknüpftesFeld;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobVerknüpfteTabelle;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
		private System.Windows.Forms.GroupBox gbVerknüpfenMit;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel8;
		private List<string> aliasliste = new List<string>();
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel9;

		private bool isloading;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel10;

		public JoinTabelleDialog()
		{
			InitializeComponent();
		}

		public JoinTabelleDialog(BenutzerReport Voreinst, TableJoin TJ)
		{
			InitializeComponent();

			if (User.Current == null)
			{
				//Wenn die Programliste in der Designermodus aktiv ist
				return;
			}

			benutzerReport = Voreinst;
			tj = TJ;
			// Set before any selection is pushed into the combo boxes, so the cobTabelle handler
			// keeps the stored alias instead of overwriting it with the table's default alias.
			isloading = true;

			cobJoinType.Items.AddRange(JoinType.GetValues());
			cobTabelle.Items.AddRange(BenutzerlistenTabelle.ListTables(true));

			// add current tabel if not listed
			if (tj.Tabelle != null)
			{
				// Compared by ID, because ListTables returns new instances and the table stored in
				// the join would otherwise always look missing.
				bool exists = false;
				foreach (BenutzerlistenTabelle item in cobTabelle.Items)
				{
					if (item.ID == tj.Tabelle.ID)
					{
						exists = true;
						break;
					}
				}
				if (!exists)
				{
					cobTabelle.Items.Add(tj.Tabelle);
				}

			}

			// Copies the report's joins into an array first, so the combo box gets a snapshot
			// rather than the live collection.
			cobVerknüpfteTabelle.Items.AddRange(new ArrayList(benutzerReport.TableJoins).ToArray());
			// A join cannot link to itself, so the edited join is removed from the list of
			// linkable tables.
			cobVerknüpfteTabelle.Items.Remove(tj);

			//übernimmt die bisherigen Einstellungen
			cobJoinType.SelectedItem = tj.JoinType;
			tbAlias.Text = (tj.Tabelle == null) ? "" : tj.Tabelle.Table.Alias;
			cobTabelle.SelectedItem = (tj.Tabelle == null) ? null : BenutzerlistenTabelle.GetBenutzerlistenTabelle(tj.Tabelle.Table);
			cobVerknüpfteTabelle.SelectedItem = tj.JoinTabelle;
			// A column belonging to this join's own table goes in the "Verknüpfen über" box; any
			// other column is treated as a field of the linked table.
			if (tj.JoinColumn != null && tj.JoinColumn.Tabelle.Equals(tj.Tabelle))
			{
				cobVerknüpfenÜber.SelectedItem = tj.JoinColumn;
			}
			else
			{
				cobVerknüpftesFeld.SelectedItem = tj.JoinColumn;
			}


			// From here on, picking a table in cobTabelle replaces the alias text with the table's
			// default alias or a name derived from the table text.
			isloading = false;
		}

		/// <summary>
		/// Prüft, ob das Alias doppelt vergeben ist
		/// </summary>
		/// <returns>true, wenn doppelt</returns>
		private bool CheckAliasDuplicates()
		{
			//Prüfung, ob Alias vergeben ist
			foreach (TableJoin item in benutzerReport.TableJoins)
			{
				// The join being edited is skipped by ID, so keeping its own alias unchanged is
				// not reported as a duplicate.
				if (item.Tabelle.Table.Alias == this.tbAlias.Text && item.ID != tj.ID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Offers as link candidates only the bound fields of child whose column name contains
		/// "ID", for example "KundenID"; parent is not used for the filtering.
		/// </summary>
		private BenutzerlistenFeld[] GültigeVerknüpfungsFelder(TableJoin child, TableJoin parent)
		{

			List<BenutzerlistenFeld> ble = new List<BenutzerlistenFeld>();

			foreach (BenutzerlistenFeld field in BenutzerlistenFeld.ListBoundFields(child))
			{
				if (field.TableColumn.ColumnName.Contains("ID"))
				{
					ble.Add(field);
				}
			}

			return ble.ToArray();
		}




		private void cobJoinType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// "Nicht verknüpft" has no link, so every link selection is cleared and the link group
			// is locked; OnClosing then stores a null join column.
			if (cobJoinType.SelectedItem as JoinType == JoinType.Disjoint)
			{
				cobVerknüpfenÜber.SelectedItem = null;
				cobVerknüpftesFeld.SelectedItem = null;
				cobVerknüpfteTabelle.SelectedItem = null;
				ZephirDialogHelper.SetEditable(gbVerknüpfenMit, false);
				cobVerknüpfenÜber.Protected = true;
			}
			else
			{
				ZephirDialogHelper.SetEditable(gbVerknüpfenMit, true);
				cobVerknüpfenÜber.Protected = false;
			}
		}

		private void cobTabelle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BenutzerlistenTabelle tabelle = cobTabelle.SelectedItem as BenutzerlistenTabelle;

			//Wenn eine Tabelle gewählt wurde
			if (tabelle != null)
			{
				if (!isloading)
				{
					if (string.IsNullOrEmpty(tabelle.DefaultAlias) || tabelle.DefaultAlias.Trim() == "")
					{
						this.tbAlias.Text = BoundBenutzerlistenFeld.SafeName(cobTabelle.Text);
					}
					else
					{
						this.tbAlias.Text = tabelle.DefaultAlias;
					}
				}

				// The join's table is set only while the link-field list below is built from the
				// newly chosen table under the current alias, and restored afterwards; OnClosing
				// stores the final one.
				BenutzerlistenTabelle vorherigeTabelle = tj.Tabelle;
				tj.Tabelle = tabelle.CreateAlias(tbAlias.Text);
				this.cobVerknüpfenÜber.Items.Clear();
				this.cobVerknüpfenÜber.Items.AddRange(GültigeVerknüpfungsFelder(tj, this.cobVerknüpfteTabelle.SelectedItem as TableJoin));
				tj.Tabelle = vorherigeTabelle;

				//Update Schlüssel
				zephirLabel7.Text = BenutzerlistenFeld.GetFriendlyName(tabelle, tabelle.Table.PrimaryKey);
			}
			//Kein Eintrag gewählt
			else
			{
				zephirLabel7.Text = "";
			}
		}

		private void cobVerknüpfenÜber_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only one of the two field boxes may hold a selection, because OnClosing stores just
			// one join column; picking here clears the other box.
			if (cobVerknüpfenÜber.SelectedItem is BenutzerlistenFeld)
			{
				this.cobVerknüpftesFeld.SelectedItem = null;
			}
		}

		private void cobVerknüpftesFeld_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Counterpart of the rule above: a field of the linked table clears the own-table
			// field.
			if (cobVerknüpftesFeld.SelectedItem is BenutzerlistenFeld)
			{
				this.cobVerknüpfenÜber.SelectedItem = null;
			}
		}

		private void cobVerknüpfteTabelle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TableJoin joint = cobVerknüpfteTabelle.SelectedItem as TableJoin;
			if (joint != null)
			{
				this.cobVerknüpftesFeld.Items.Clear();
				this.cobVerknüpftesFeld.Items.AddRange(GültigeVerknüpfungsFelder(joint, tj));
				zephirLabel8.Text = BenutzerlistenFeld.GetFriendlyName(joint.Tabelle, joint.Tabelle.Table.PrimaryKey);
			}
			else
			{
				zephirLabel8.Text = "";
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// Validation runs only when the dialog closes with OK; setting e.Cancel keeps it open
			// so the user can correct the input.
			if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					if (cobTabelle.SelectedItem == null)
					{
						cobTabelle.Focus();
						throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte eine Tabelle auswählen") );
					}
					if (tbAlias.Text == "")
					{
						tbAlias.Focus();
						throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte ein Kürzel festlegen"));
					}
					if (!(cobVerknüpftesFeld.SelectedItem is BoundBenutzerlistenFeld) && !(cobVerknüpfenÜber.SelectedItem is BoundBenutzerlistenFeld) && cobJoinType.SelectedItem as JoinType != JoinType.Disjoint)
					{
						throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte ein Feld auswählen"));
					}

					// The duplicate check runs before tj is written, so a cancelled close leaves
					// tj unchanged.
					if (CheckAliasDuplicates())
					{
						ZephirEvents.Notification(Sprachtools.Translate("Das Kürzel wird schon verwendet."), Sprachtools.Translate("Eingabefehler"));
						e.Cancel = true;
						return;
					}

					tj.JoinType = cobJoinType.SelectedItem as JoinType;
					tj.Tabelle = (cobTabelle.SelectedItem as BenutzerlistenTabelle).CreateAlias(tbAlias.Text);
					tj.JoinTabelle = cobVerknüpfteTabelle.SelectedItem as TableJoin;

					// The field of the linked table is checked first; the own-table field is used
					// only when no linked field is chosen.
					if (cobVerknüpftesFeld.SelectedItem is BoundBenutzerlistenFeld)
					{
						// The selected field is looked up again by ID among the bound fields of
						// the stored join, so the column saved belongs to that join object and not
						// to the combo box list.
						foreach (BoundBenutzerlistenFeld field in BenutzerlistenFeld.ListBoundFields(tj.JoinTabelle))
						{
							if (field.ID == (cobVerknüpftesFeld.SelectedItem as BoundBenutzerlistenFeld).ID)
							{
								tj.JoinColumn = field;
								break;
							}
						}
					}
					else if (cobVerknüpfenÜber.SelectedItem is BoundBenutzerlistenFeld)
					{
						foreach (BoundBenutzerlistenFeld field in BenutzerlistenFeld.ListBoundFields(tj))
						{
							if (field.ID == (cobVerknüpfenÜber.SelectedItem as BoundBenutzerlistenFeld).ID)
							{
								tj.JoinColumn = field;
								break;
							}
						}
					}
					else if (this.tj.JoinType == JoinType.Disjoint)
					{
						tj.JoinColumn = null;
					} 
					else if (this.tj.JoinType != JoinType.Disjoint)
					{
						throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte ein Feld auswählen"));
					}
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
					e.Cancel = true;
				}
			} //if = OK
		}

		/// <summary>
		/// Die benutzten Ressourcen bereinigen.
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

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.cobTabelle = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAlias = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobJoinType = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobVerknüpfenÜber = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbVerknüpfenMit = new System.Windows.Forms.GroupBox();
			this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobVerknüpftesFeld = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobVerknüpfteTabelle = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.gbVerknüpfenMit.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobTabelle
			// 
			this.cobTabelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cobTabelle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTabelle.Location = new System.Drawing.Point(112, 20);
			this.cobTabelle.Name = "cobTabelle";
			this.cobTabelle.Size = new System.Drawing.Size(254, 23);
			this.cobTabelle.TabIndex = 1;
			this.cobTabelle.SelectedIndexChanged += new System.EventHandler(this.cobTabelle_SelectedIndexChanged);
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(8, 21);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(52, 23);
			this.zephirLabel1.TabIndex = 0;
			this.zephirLabel1.Text = "Tabelle";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.zephirLabel10);
			this.groupBox1.Controls.Add(this.zephirLabel7);
			this.groupBox1.Controls.Add(this.tbAlias);
			this.groupBox1.Controls.Add(this.cobTabelle);
			this.groupBox1.Controls.Add(this.zephirLabel1);
			this.groupBox1.Controls.Add(this.zephirLabel2);
			this.groupBox1.Controls.Add(this.cobJoinType);
			this.groupBox1.Controls.Add(this.zephirLabel6);
			this.groupBox1.Controls.Add(this.cobVerknüpfenÜber);
			this.groupBox1.Controls.Add(this.zephirLabel3);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(384, 186);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// zephirLabel10
			// 
			this.zephirLabel10.Location = new System.Drawing.Point(8, 157);
			this.zephirLabel10.Name = "zephirLabel10";
			this.zephirLabel10.Size = new System.Drawing.Size(100, 22);
			this.zephirLabel10.TabIndex = 9;
			this.zephirLabel10.Text = "Primärschlüssel";
			this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel7
			// 
			this.zephirLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.zephirLabel7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.zephirLabel7.FixedSize = true;
			this.zephirLabel7.Location = new System.Drawing.Point(112, 156);
			this.zephirLabel7.Name = "zephirLabel7";
			this.zephirLabel7.Size = new System.Drawing.Size(254, 23);
			this.zephirLabel7.TabIndex = 4;
			this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAlias
			// 
			this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAlias.Location = new System.Drawing.Point(112, 54);
			this.tbAlias.Name = "tbAlias";
			this.tbAlias.Size = new System.Drawing.Size(254, 21);
			this.tbAlias.TabIndex = 3;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(8, 123);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(101, 23);
			this.zephirLabel2.TabIndex = 7;
			this.zephirLabel2.Text = "Verknüpfen über";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobJoinType
			// 
			this.cobJoinType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cobJoinType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobJoinType.Location = new System.Drawing.Point(112, 88);
			this.cobJoinType.Name = "cobJoinType";
			this.cobJoinType.Size = new System.Drawing.Size(254, 23);
			this.cobJoinType.TabIndex = 6;
			this.cobJoinType.SelectedIndexChanged += new System.EventHandler(this.cobJoinType_SelectedIndexChanged);
			// 
			// zephirLabel6
			// 
			this.zephirLabel6.Location = new System.Drawing.Point(8, 55);
			this.zephirLabel6.Name = "zephirLabel6";
			this.zephirLabel6.Size = new System.Drawing.Size(43, 21);
			this.zephirLabel6.TabIndex = 2;
			this.zephirLabel6.Text = "Kürzel";
			this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobVerknüpfenÜber
			// 
			this.cobVerknüpfenÜber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cobVerknüpfenÜber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVerknüpfenÜber.Location = new System.Drawing.Point(112, 122);
			this.cobVerknüpfenÜber.Name = "cobVerknüpfenÜber";
			this.cobVerknüpfenÜber.Size = new System.Drawing.Size(254, 23);
			this.cobVerknüpfenÜber.TabIndex = 8;
			this.cobVerknüpfenÜber.SelectedIndexChanged += new System.EventHandler(this.cobVerknüpfenÜber_SelectedIndexChanged);
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Location = new System.Drawing.Point(8, 89);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(101, 23);
			this.zephirLabel3.TabIndex = 5;
			this.zephirLabel3.Text = "Verknüpfungsart";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbVerknüpfenMit
			// 
			this.gbVerknüpfenMit.Controls.Add(this.zephirLabel9);
			this.gbVerknüpfenMit.Controls.Add(this.zephirLabel8);
			this.gbVerknüpfenMit.Controls.Add(this.zephirLabel5);
			this.gbVerknüpfenMit.Controls.Add(this.cobVerknüpftesFeld);
			this.gbVerknüpfenMit.Controls.Add(this.cobVerknüpfteTabelle);
			this.gbVerknüpfenMit.Controls.Add(this.zephirLabel4);
			this.gbVerknüpfenMit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbVerknüpfenMit.Location = new System.Drawing.Point(0, 186);
			this.gbVerknüpfenMit.Name = "gbVerknüpfenMit";
			this.gbVerknüpfenMit.Size = new System.Drawing.Size(384, 116);
			this.gbVerknüpfenMit.TabIndex = 1;
			this.gbVerknüpfenMit.TabStop = false;
			this.gbVerknüpfenMit.Text = "Verknüpfen mit";
			// 
			// zephirLabel9
			// 
			this.zephirLabel9.Location = new System.Drawing.Point(8, 89);
			this.zephirLabel9.Name = "zephirLabel9";
			this.zephirLabel9.Size = new System.Drawing.Size(100, 22);
			this.zephirLabel9.TabIndex = 5;
			this.zephirLabel9.Text = "Primärschlüssel";
			this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel8
			// 
			this.zephirLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.zephirLabel8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.zephirLabel8.FixedSize = true;
			this.zephirLabel8.Location = new System.Drawing.Point(112, 88);
			this.zephirLabel8.Name = "zephirLabel8";
			this.zephirLabel8.Size = new System.Drawing.Size(254, 23);
			this.zephirLabel8.TabIndex = 4;
			this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel5
			// 
			this.zephirLabel5.Location = new System.Drawing.Point(8, 21);
			this.zephirLabel5.Name = "zephirLabel5";
			this.zephirLabel5.Size = new System.Drawing.Size(66, 23);
			this.zephirLabel5.TabIndex = 0;
			this.zephirLabel5.Text = "Mit Tabelle";
			this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobVerknüpftesFeld
			// 
			this.cobVerknüpftesFeld.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cobVerknüpftesFeld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVerknüpftesFeld.Location = new System.Drawing.Point(112, 54);
			this.cobVerknüpftesFeld.Name = "cobVerknüpftesFeld";
			this.cobVerknüpftesFeld.Size = new System.Drawing.Size(254, 23);
			this.cobVerknüpftesFeld.TabIndex = 3;
			this.cobVerknüpftesFeld.SelectedIndexChanged += new System.EventHandler(this.cobVerknüpftesFeld_SelectedIndexChanged);
			// 
			// cobVerknüpfteTabelle
			// 
			this.cobVerknüpfteTabelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cobVerknüpfteTabelle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVerknüpfteTabelle.Location = new System.Drawing.Point(112, 20);
			this.cobVerknüpfteTabelle.Name = "cobVerknüpfteTabelle";
			this.cobVerknüpfteTabelle.Size = new System.Drawing.Size(254, 23);
			this.cobVerknüpfteTabelle.TabIndex = 1;
			this.cobVerknüpfteTabelle.SelectedIndexChanged += new System.EventHandler(this.cobVerknüpfteTabelle_SelectedIndexChanged);
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.Location = new System.Drawing.Point(8, 55);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(49, 23);
			this.zephirLabel4.TabIndex = 2;
			this.zephirLabel4.Text = "Mit Feld";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// JoinTabelleDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(384, 342);
			this.Controls.Add(this.gbVerknüpfenMit);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximumSize = new System.Drawing.Size(1000, 380);
			this.MinimumSize = new System.Drawing.Size(400, 380);
			this.Name = "JoinTabelleDialog";
			this.Text = "Tabelle verknüpfen";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.gbVerknüpfenMit, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbVerknüpfenMit.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
#if false // JoinType: built once, in 037_WaWi/src/Fenvito/Berichtsgenerator/JoinType.cs (same values, ids and Picto)
    public class JoinType : WindowsControlLibrary.Base.EnumWrapper
    {
        public static readonly JoinType Disjoint = new JoinType(0, Sprachtools.Translate("Nicht verknüpft"));
        public static readonly JoinType InnerJoin = new JoinType(1, Sprachtools.Translate("Innere Verknüpfung"));
        public static readonly JoinType LeftJoin = new JoinType(2, Sprachtools.Translate("Linksseitige Verknüpfung"));

		private JoinType(int id, string bez) : base(id, bez) { }

		public static new JoinType GetByID(int val)
		{
			return (JoinType)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(JoinType), val);
		}

		public static JoinType [] GetValues()
		{
			return (JoinType [])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(JoinType));
		}

		/// <summary>
		/// Returns a short marker for a join type ID; IDs other than 1 and 2, Disjoint included,
		/// get blank padding of the same width.
		/// </summary>
		public static string Picto(int val)
		{
			switch (val)
			{
				case 1:
					return " ● ";
				case 2:
					return "◄ ";
				default:
					return "   ";
			}
		}
	}
#endif
}
