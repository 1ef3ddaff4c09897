/*
 * A dialog that edits one TableJoin of a BenutzerReport. The constructor fills the drop-downs from
 * the available tables and the report's other joins, then shows the join's current values.
 * Selection handlers refill the candidate link fields and the primary-key labels. OnClosing
 * validates the input and writes it into the join only when the dialog closes with OK. The
 * isloading flag stops the table handler from overwriting the alias while the constructor
 * preselects values, and the two field drop-downs clear each other so at most one holds a field.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary.Base;

using WindowsControlLibrary;

using WindowsControlLibrary.Globalization;

#endregion

namespace Fenvito.Berichtsgenerator
{
	/// <summary>
	/// Modal editor for a single join definition. The edited TableJoin is changed in place, so the
	/// caller reads the result from the object it passed in.
	/// </summary>
	public class JoinTabelleDialog : FenvitoDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly System.ComponentModel.Container components = null;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox gbVerknüpfenMit;
		private WindowsControlLibrary.FenvitoTextBox tbAlias;
		private WindowsControlLibrary.FenvitoComboBox cobTabelle;
		private WindowsControlLibrary.FenvitoComboBox cobJoinType;
		private WindowsControlLibrary.FenvitoComboBox cobVerknüpfenÜber;
		private WindowsControlLibrary.FenvitoComboBox cobVerknüpftesFeld;
		private WindowsControlLibrary.FenvitoComboBox cobVerknüpfteTabelle;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel3;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel4;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel5;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel6;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel7;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel8;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel9;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel10;

		/// <summary>
		/// The join being edited. OnClosing sets its JoinType, Tabelle, JoinTabelle and JoinColumn,
		/// and the table handler swaps its Tabelle only temporarily.
		/// </summary>
		private TableJoin tj;
		/// <summary>
		/// Supplies the other joins offered as link targets and the aliases checked for duplicates.
		/// </summary>
		private BenutzerReport benutzerReport;
		private System.Collections.Generic.List<string> aliasliste = new System.Collections.Generic.List<string>();

		// Initialisierung nicht fertig
		private bool isloading;		
		#region Konstruktor

		public JoinTabelleDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The alias text is set before the table is selected. Selecting the table fires
		/// cobTabelle_SelectedIndexChanged, which builds its alias copy from tbAlias, while
		/// isloading keeps that handler from replacing the text.
		/// </summary>
		public JoinTabelleDialog(BenutzerReport Voreinst, TableJoin TJ)
		{
			InitializeComponent();

			this.benutzerReport = Voreinst;
			this.tj = TJ;
			isloading = true;

			// Dropdowns füllen
			this.cobJoinType.Items.AddRange(JoinType.GetValues());
			this.cobTabelle.Items.AddRange(BenutzerlistenTabelle.ListTables(true));
			// Tables are matched by ID, so the join's current table is added to the list when
			// ListTables does not return it, and it can then be preselected.
			if (tj.Tabelle != null)
			{
				bool found = false;
				foreach (BenutzerlistenTabelle bt in this.cobTabelle.Items)
				{
					if (bt.ID == tj.Tabelle.ID)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					this.cobTabelle.Items.Add(tj.Tabelle);
				}
			}
			this.cobVerknüpfteTabelle.Items.AddRange(new ArrayList(benutzerReport.TableJoins).ToArray());
			// Removing the edited join keeps it from being offered as its own link target.
			this.cobVerknüpfteTabelle.Items.Remove(tj);

			// Werte zuweisen
			this.cobJoinType.SelectedItem = tj.JoinType;
			this.tbAlias.Text = (tj.Tabelle == null) ? "" : tj.Tabelle.Table.Alias;
			this.cobTabelle.SelectedItem = tj.Tabelle == null ? null : BenutzerlistenTabelle.GetBenutzerlistenTabelle(tj.Tabelle.Table);
			// Selecting the linked join fires its handler, which fills cobVerknüpftesFeld, so the
			// field selection below can find its item.
			this.cobVerknüpfteTabelle.SelectedItem = tj.JoinTabelle;

			// A join column that belongs to the join's own table is shown under "Verknüpfen über";
			// any other column is shown as a field of the linked table.
			if (tj.JoinColumn != null && (tj.JoinColumn.Tabelle.Equals(tj.Tabelle)))
				this.cobVerknüpfenÜber.SelectedItem = tj.JoinColumn;
			else
				this.cobVerknüpftesFeld.SelectedItem = tj.JoinColumn;

			isloading = false;
		}
		#endregion

		#region Ereignisbehandlung

		/// <summary>
		/// Returns true when any other join (different ID) uses exactly the typed alias; the string
		/// comparison is case-sensitive. Example: editing join 5 with "K" while join 3 already has
		/// alias "K" gives true.
		/// </summary>
		private bool CheckAliasDuplicates()
		{
			foreach (TableJoin tmptj in benutzerReport.TableJoins)
			{
				if (tmptj.ID != tj.ID && tmptj.Tabelle.Table.Alias == tbAlias.Text)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Validation runs only for OK. Every failure cancels the close, so the dialog stays open
		/// for correction and tj is only partly updated if a later step throws.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			if (this.DialogResult == DialogResult.OK)
			{
				try
				{
					//Eingabekontrolle
			
					if(this.cobTabelle.SelectedItem == null)
					{
						this.cobTabelle.Focus();
						throw new FenvitoIllegalOperationException(Sprachtools.Translate("Bitte eine Tabelle auswählen"));						
					}

					if(this.tbAlias.Text == "")
					{
						this.tbAlias.Focus();
						throw new FenvitoIllegalOperationException(Sprachtools.Translate("Bitte ein Kürzel festlegen"));						
					}

					// A link field is required unless the join type is Disjoint.
					if (!(this.cobVerknüpftesFeld.SelectedItem is BoundBenutzerlistenFeld) && !(this.cobVerknüpfenÜber.SelectedItem is BoundBenutzerlistenFeld) && (this.cobJoinType.SelectedItem as JoinType) != JoinType.Disjoint)
					{
						throw new FenvitoIllegalOperationException(Sprachtools.Translate("Bitte ein Feld auswählen"));
					}

					// Muss vor der Übernahme der Werte sein
					if (CheckAliasDuplicates())
					{
						FenvitoEvents.Notification("Das Kürzel wird schon verwendet.", "Eingabefehler");
						e.Cancel = true;
						return;
					}

					// Werte übernehmen
					tj.JoinType = this.cobJoinType.SelectedItem as JoinType;
					// The join gets a new aliased copy of the chosen table built from the final
					// alias text.
					tj.Tabelle = (this.cobTabelle.SelectedItem as BenutzerlistenTabelle).CreateAlias(this.tbAlias.Text);
					tj.JoinTabelle = cobVerknüpfteTabelle.SelectedItem as TableJoin;
					BoundBenutzerlistenFeld tmpJoinColumn;


					// Fields are matched by ID. If no ID matches, JoinColumn keeps its previous
					// value.
					if(this.cobVerknüpftesFeld.SelectedItem is BoundBenutzerlistenFeld)
					{
						// Des JoinColumn muss das selbe Objekt sein wie eines der BenutzerlistenFelder von tj.JoinTabelle
						foreach(BoundBenutzerlistenFeld tmp in BenutzerlistenFeld.ListBoundFields(this.tj.JoinTabelle))
						{
							tmpJoinColumn = tmp;
							if(tmpJoinColumn.ID == (this.cobVerknüpftesFeld.SelectedItem as BoundBenutzerlistenFeld).ID)
							{
								this.tj.JoinColumn = tmpJoinColumn;
								break;
							}
						}
					}
					else if(this.cobVerknüpfenÜber.SelectedItem is BoundBenutzerlistenFeld)
					{
						// Des JoinColumn muss das selbe Objekt sein wie eines der BenutzerlistenFelder von tj
						foreach(BoundBenutzerlistenFeld tmp in BenutzerlistenFeld.ListBoundFields(this.tj))
						{
							tmpJoinColumn = tmp;
							if(tmpJoinColumn.ID == (this.cobVerknüpfenÜber.SelectedItem as BoundBenutzerlistenFeld).ID)
							{
								this.tj.JoinColumn = tmpJoinColumn;
								break;
							}
						}
					}					
					else if(tj.JoinType == JoinType.Disjoint)
					{
						this.tj.JoinColumn = null;
					}
					else if (tj.JoinType != JoinType.Disjoint)
					{
						throw new FenvitoIllegalOperationException(Sprachtools.Translate("Bitte ein Feld auswählen"));
					}

				}
				catch(Exception Ex)
				{
					FenvitoEvents.Notification(Ex);
					e.Cancel = true;
				}
			}
		}
		#endregion

		private void cobTabelle_SelectedIndexChanged(object sender, EventArgs e)
		{
			BenutzerlistenTabelle bt = cobTabelle.SelectedItem as BenutzerlistenTabelle;
			if (bt != null)
			{
				if (!this.isloading)
				{
					// An empty or blank DefaultAlias falls back to a name derived from the
					// displayed table text through SafeName.
					if (string.IsNullOrEmpty(bt.DefaultAlias) || bt.DefaultAlias.Trim() == "")
					{
						this.tbAlias.Text = BoundBenutzerlistenFeld.SafeName(this.cobTabelle.Text);
					}
					else
					{
						this.tbAlias.Text = bt.DefaultAlias;
					}
				}
				// tj.Tabelle is set only while the candidate fields below are read from the newly
				// chosen table and is restored afterwards. OnClosing sets it with the final alias.
				BenutzerlistenTabelle vorherigeTabelle = tj.Tabelle;
				tj.Tabelle = bt.CreateAlias(this.tbAlias.Text);
				cobVerknüpfenÜber.Items.Clear();
				cobVerknüpfenÜber.Items.AddRange(GültigeVerknüpfungsFelder(tj, cobVerknüpfteTabelle.SelectedItem as TableJoin));
				tj.Tabelle = vorherigeTabelle;

				// Shows the friendly name of the chosen table's primary key.
				fenvitoLabel7.Text = BenutzerlistenFeld.GetFriendlyName(bt, bt.Table.PrimaryKey);
			}
			else
			{
				fenvitoLabel7.Text = "";
			}
		}

		/// <summary>
		/// Refills the field candidates from the linked join. A null selection, as set for
		/// Disjoint, only clears the label and leaves the old items in the list.
		/// </summary>
		private void cobVerknüpfteTabelle_SelectedIndexChanged(object sender, EventArgs e)
		{
			TableJoin verknüpfteTabelle = cobVerknüpfteTabelle.SelectedItem as TableJoin;
			if (verknüpfteTabelle != null)
			{
				cobVerknüpftesFeld.Items.Clear();
				cobVerknüpftesFeld.Items.AddRange(GültigeVerknüpfungsFelder(verknüpfteTabelle, tj));

				this.fenvitoLabel8.Text = BenutzerlistenFeld.GetFriendlyName(verknüpfteTabelle.Tabelle, verknüpfteTabelle.Tabelle.Table.PrimaryKey);
			}
			else
			{
				fenvitoLabel8.Text = "";
			}
		}

		/// <summary>
		/// Keeps the bound fields of child whose column name contains "ID" as an ordinal,
		/// case-sensitive match. For example, "KundenID" is kept, while "Name" and "KundenId" are
		/// dropped.
		/// </summary>
		private BenutzerlistenFeld[] GültigeVerknüpfungsFelder(TableJoin child, TableJoin parent)
		{
			ArrayList fields = new ArrayList();
			foreach (BenutzerlistenFeld blf in BenutzerlistenFeld.ListBoundFields(child))
			{
				if(blf.TableColumn.ColumnName.Contains("ID"))
					fields.Add(blf);
			}
			return (BenutzerlistenFeld[])fields.ToArray(typeof(BenutzerlistenFeld));
		}

		/// <summary>
		/// Choosing a field here clears the linked field. The nested event sees a null item, so the
		/// two handlers do not loop.
		/// </summary>
		private void cobVerknüpfenÜber_SelectedIndexChanged(object sender, EventArgs e)
		{
			BenutzerlistenFeld blf = this.cobVerknüpfenÜber.SelectedItem as BenutzerlistenFeld;
			if (blf != null)
			{
				this.cobVerknüpftesFeld.SelectedItem = null;
			}
		}

		private void cobVerknüpftesFeld_SelectedIndexChanged(object sender, EventArgs e)
		{
			BenutzerlistenFeld blf = this.cobVerknüpftesFeld.SelectedItem as BenutzerlistenFeld;
			if (blf != null)
			{
				this.cobVerknüpfenÜber.SelectedItem = null;
			}
		}

		/// <summary>
		/// Disjoint needs no link, so all link selections are cleared and the link group is made
		/// read-only. Any other type unlocks it.
		/// </summary>
		private void cobJoinType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.cobJoinType.SelectedItem == JoinType.Disjoint)
			{
				this.cobVerknüpfenÜber.SelectedItem = null;
				this.cobVerknüpftesFeld.SelectedItem = null;
				this.cobVerknüpfteTabelle.SelectedItem = null;
				FenvitoDialogHelper.SetEditable(this.gbVerknüpfenMit, false);
				cobVerknüpfenÜber.Protected = true;
			}
			else
			{
				FenvitoDialogHelper.SetEditable(this.gbVerknüpfenMit, true);
				cobVerknüpfenÜber.Protected = false;
			}
		}

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Disposes the designer container, then lets the base form release its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the layout, with the table group docked at the top and the link group filling the
		/// rest. It also wires the SelectedIndexChanged handlers, which is why the constructor's
		/// preselections run them.
		/// </summary>
		private void InitializeComponent()
		{
			this.cobTabelle = new WindowsControlLibrary.FenvitoComboBox();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.fenvitoLabel10 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAlias = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.cobJoinType = new WindowsControlLibrary.FenvitoComboBox();
			this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
			this.cobVerknüpfenÜber = new WindowsControlLibrary.FenvitoComboBox();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.gbVerknüpfenMit = new System.Windows.Forms.GroupBox();
			this.fenvitoLabel9 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel8 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
			this.cobVerknüpftesFeld = new WindowsControlLibrary.FenvitoComboBox();
			this.cobVerknüpfteTabelle = new WindowsControlLibrary.FenvitoComboBox();
			this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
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
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.Location = new System.Drawing.Point(8, 21);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(52, 23);
			this.fenvitoLabel1.TabIndex = 0;
			this.fenvitoLabel1.Text = "Tabelle";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.fenvitoLabel10);
			this.groupBox1.Controls.Add(this.fenvitoLabel7);
			this.groupBox1.Controls.Add(this.tbAlias);
			this.groupBox1.Controls.Add(this.cobTabelle);
			this.groupBox1.Controls.Add(this.fenvitoLabel1);
			this.groupBox1.Controls.Add(this.fenvitoLabel2);
			this.groupBox1.Controls.Add(this.cobJoinType);
			this.groupBox1.Controls.Add(this.fenvitoLabel6);
			this.groupBox1.Controls.Add(this.cobVerknüpfenÜber);
			this.groupBox1.Controls.Add(this.fenvitoLabel3);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(384, 186);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// fenvitoLabel10
			// 
			this.fenvitoLabel10.Location = new System.Drawing.Point(8, 157);
			this.fenvitoLabel10.Name = "fenvitoLabel10";
			this.fenvitoLabel10.Size = new System.Drawing.Size(100, 22);
			this.fenvitoLabel10.TabIndex = 9;
			this.fenvitoLabel10.Text = "Primärschlüssel";
			this.fenvitoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel7
			// 
			this.fenvitoLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.fenvitoLabel7.FixedSize = true;
			this.fenvitoLabel7.Location = new System.Drawing.Point(112, 156);
			this.fenvitoLabel7.Name = "fenvitoLabel7";
			this.fenvitoLabel7.Size = new System.Drawing.Size(254, 23);
			this.fenvitoLabel7.TabIndex = 4;
			this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.Location = new System.Drawing.Point(8, 123);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(101, 23);
			this.fenvitoLabel2.TabIndex = 7;
			this.fenvitoLabel2.Text = "Verknüpfen über";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// fenvitoLabel6
			// 
			this.fenvitoLabel6.Location = new System.Drawing.Point(8, 55);
			this.fenvitoLabel6.Name = "fenvitoLabel6";
			this.fenvitoLabel6.Size = new System.Drawing.Size(43, 21);
			this.fenvitoLabel6.TabIndex = 2;
			this.fenvitoLabel6.Text = "Kürzel";
			this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.Location = new System.Drawing.Point(8, 89);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(101, 23);
			this.fenvitoLabel3.TabIndex = 5;
			this.fenvitoLabel3.Text = "Verknüpfungsart";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbVerknüpfenMit
			// 
			this.gbVerknüpfenMit.Controls.Add(this.fenvitoLabel9);
			this.gbVerknüpfenMit.Controls.Add(this.fenvitoLabel8);
			this.gbVerknüpfenMit.Controls.Add(this.fenvitoLabel5);
			this.gbVerknüpfenMit.Controls.Add(this.cobVerknüpftesFeld);
			this.gbVerknüpfenMit.Controls.Add(this.cobVerknüpfteTabelle);
			this.gbVerknüpfenMit.Controls.Add(this.fenvitoLabel4);
			this.gbVerknüpfenMit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbVerknüpfenMit.Location = new System.Drawing.Point(0, 186);
			this.gbVerknüpfenMit.Name = "gbVerknüpfenMit";
			this.gbVerknüpfenMit.Size = new System.Drawing.Size(384, 116);
			this.gbVerknüpfenMit.TabIndex = 1;
			this.gbVerknüpfenMit.TabStop = false;
			this.gbVerknüpfenMit.Text = "Verknüpfen mit";
			// 
			// fenvitoLabel9
			// 
			this.fenvitoLabel9.Location = new System.Drawing.Point(8, 89);
			this.fenvitoLabel9.Name = "fenvitoLabel9";
			this.fenvitoLabel9.Size = new System.Drawing.Size(100, 22);
			this.fenvitoLabel9.TabIndex = 5;
			this.fenvitoLabel9.Text = "Primärschlüssel";
			this.fenvitoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel8
			// 
			this.fenvitoLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.fenvitoLabel8.FixedSize = true;
			this.fenvitoLabel8.Location = new System.Drawing.Point(112, 88);
			this.fenvitoLabel8.Name = "fenvitoLabel8";
			this.fenvitoLabel8.Size = new System.Drawing.Size(254, 23);
			this.fenvitoLabel8.TabIndex = 4;
			this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel5
			// 
			this.fenvitoLabel5.Location = new System.Drawing.Point(8, 21);
			this.fenvitoLabel5.Name = "fenvitoLabel5";
			this.fenvitoLabel5.Size = new System.Drawing.Size(66, 23);
			this.fenvitoLabel5.TabIndex = 0;
			this.fenvitoLabel5.Text = "Mit Tabelle";
			this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// fenvitoLabel4
			// 
			this.fenvitoLabel4.Location = new System.Drawing.Point(8, 55);
			this.fenvitoLabel4.Name = "fenvitoLabel4";
			this.fenvitoLabel4.Size = new System.Drawing.Size(49, 23);
			this.fenvitoLabel4.TabIndex = 2;
			this.fenvitoLabel4.Text = "Mit Feld";
			this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
}
