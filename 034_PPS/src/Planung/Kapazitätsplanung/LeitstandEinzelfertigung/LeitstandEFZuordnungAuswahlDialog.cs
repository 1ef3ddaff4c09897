/*
 * Lets the user pick one of several LEFzuordnung entries handed in by the caller. Each row shows
 * the entry's Bezeichnung, the name of the machine or storage place it is assigned to, and its
 * start and end converted from UTC to local time. To turn the IDs into names, the constructor
 * loads all machine and storage entries. The OK button is enabled or disabled on each selection
 * change. After the dialog closes, the caller reads the chosen entry from LefZuordnung.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public class LeitstandEFZuordnungAuswahlDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private IContainer components;
		private System.Windows.Forms.GroupBox groupBox;
		private ZephirLabel zephirLabel;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvLefZuordnungen;
		private System.Windows.Forms.ColumnHeader chLEFarbeitsgang;
		private System.Windows.Forms.ColumnHeader chLEFzuordnung;
		private System.Windows.Forms.ColumnHeader chLEFstart;
		private System.Windows.Forms.ColumnHeader chLEFende;
		
		
		public LeitstandEFZuordnungAuswahlDialog(IList<LEFzuordnung> list, DateTime uhrzeitLokal)
		{
			InitializeComponent();

			// Without a current user the constructor returns right after InitializeComponent, so
			// the list stays empty and the title keeps its designer text.
			if (User.Current == null) return;

			this.Text = this.Text + ", " + uhrzeitLokal.ToString();

			LEFablageCollection lefablage = new LEFablageCollection();
			lefablage.LadeEinträge();
			LEFmaschineCollection lefmaschine = new LEFmaschineCollection();
			lefmaschine.LadeEinträge();

            foreach (LEFzuordnung lz in list)
            {
				// The array is sized to the column count so that every column has a subitem, which
				// lets the cells below be addressed by column index.
				System.Windows.Forms.ListViewItem item= new System.Windows.Forms.ListViewItem(new string[this.lvLefZuordnungen.Columns.Count]);

				// The machine ID takes precedence: if both IDs are positive, only the machine name
				// is shown; if neither is positive or no entry matches, the Zuordnung cell stays
				// empty.
				if (lz.LefMaschineID > 0)
				{
					foreach (LEFmaschine lm in lefmaschine)
					{
						if(lm.ID == lz.LefMaschineID)
						{
							item.SubItems[this.chLEFzuordnung.Index].Text = lm.MaschBez;
							break;
						}
					}
				}
				else if (lz.LefAblageID > 0)
				{
					foreach (LEFablage la in lefablage)
					{
						if(la.ID == lz.LefAblageID)
						{
							item.SubItems[this.chLEFzuordnung.Index].Text = la.Bezeichnung;
							break;
						}
					}
				}

				item.SubItems[this.chLEFarbeitsgang.Index].Text = lz.Bezeichnung;
				item.SubItems[this.chLEFstart.Index].Text = lz.StartZeitUTC.ToLocalTime().ToString();
				item.SubItems[this.chLEFende.Index].Text = lz.EndeZeitUTC.ToLocalTime().ToString();

				// The original object is kept in Tag so that LefZuordnung can return it without a
				// lookup.
				item.Tag = lz;
				
				this.lvLefZuordnungen.Items.AddOptimiert(item);
            }

            // This array is indexed by column index like the subitems; the start and end columns
            // are typed DateTime because they hold formatted local times.
            ZephirColumnTypes[] lvSpaltenformat = new ZephirColumnTypes[this.lvLefZuordnungen.Columns.Count];
			lvSpaltenformat[this.chLEFarbeitsgang.Index] = ZephirColumnTypes.Other;
			lvSpaltenformat[this.chLEFzuordnung.Index] = ZephirColumnTypes.Other;
			lvSpaltenformat[this.chLEFstart.Index] = ZephirColumnTypes.DateTime;
			lvSpaltenformat[this.chLEFende.Index] = ZephirColumnTypes.DateTime;

			this.lvLefZuordnungen.SetColumnTypes(lvSpaltenformat);
			lvLefZuordnungen.Items.ShowAddedListViewItems();


			if (this.HandBuchTyp != HandBuchTyp.LeistandEFZuordnung)
			{
				this.HandBuchTyp = HandBuchTyp.LeistandEFZuordnung;
			}

		}

		public LEFzuordnung LefZuordnung
        {
            get
            {
				// Only the first selected row counts; with no selection the result is null.
				if (lvLefZuordnungen.SelectedItems.Count > 0)
				{
					return (LEFzuordnung)lvLefZuordnungen.SelectedItems[0].Tag;
				}
				else
				{
					return null;
				}
            }
        }

		private void lvLefZuordnungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			OkButton.Enabled = lvLefZuordnungen.SelectedItems.Count > 0;
		}
		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Clean up any resources being used.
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
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.lvLefZuordnungen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chLEFarbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chLEFzuordnung = new System.Windows.Forms.ColumnHeader();
			this.chLEFstart = new System.Windows.Forms.ColumnHeader();
			this.chLEFende = new System.Windows.Forms.ColumnHeader();
			this.zephirLabel = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.groupBox.Controls.Add(this.lvLefZuordnungen);
            this.groupBox.Controls.Add(this.zephirLabel);
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(444, 192);
            this.groupBox.TabIndex = 1003;
            this.groupBox.TabStop = false;
			// 
			// lvLefZuordnungen
			// 
			this.lvLefZuordnungen.AllowColumnReorder = true;
			this.lvLefZuordnungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.lvLefZuordnungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvLefZuordnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                this.chLEFarbeitsgang,
                                                                                                this.chLEFzuordnung,
                                                                                                this.chLEFstart,
                                                                                                this.chLEFende});
            this.lvLefZuordnungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLefZuordnungen.FullRowSelect = true;
            this.lvLefZuordnungen.GridLines = true;
            this.lvLefZuordnungen.HideSelection = false;
            this.lvLefZuordnungen.Location = new System.Drawing.Point(4, 52);
            this.lvLefZuordnungen.Margin = new System.Windows.Forms.Padding(0);
            this.lvLefZuordnungen.Name = "lvLefZuordnungen";
            this.lvLefZuordnungen.Protected = false;
            this.lvLefZuordnungen.Size = new System.Drawing.Size(435, 135);
            this.lvLefZuordnungen.TabIndex = 55;
            this.lvLefZuordnungen.UseCompatibleStateImageBehavior = false;
            this.lvLefZuordnungen.View = System.Windows.Forms.View.Details;
            this.lvLefZuordnungen.SelectedIndexChanged += new System.EventHandler(this.lvLefZuordnungen_SelectedIndexChanged);
            // 
            // chLEFarbeitsgang
            // 
            this.chLEFarbeitsgang.Text = "Bezeichnung";
            this.chLEFarbeitsgang.Width = 120;
            // 
            // chLEFzuordnung
            // 
            this.chLEFzuordnung.Text = "Zuordnung";
            this.chLEFzuordnung.Width = 105;
            // 
            // chLEFstart
            // 
            this.chLEFstart.Text = "Beginn";
            this.chLEFstart.Width = 102;
            // 
            // chLEFende
            // 
            this.chLEFende.Text = "Ende";
            this.chLEFende.Width = 103;
            // 
            // zephirLabel
            // 
            this.zephirLabel.Location = new System.Drawing.Point(4, 12);
            this.zephirLabel.Name = "zephirLabel";
            this.zephirLabel.Size = new System.Drawing.Size(424, 36);
            this.zephirLabel.TabIndex = 0;
            this.zephirLabel.Text = "Es wurden mehrere Zuordnungen gefunden. Wählen Sie diejenige aus, die angezeigt w" +
                "erden soll.";
            this.zephirLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LeitstandEFZuordnungAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 235);
            this.Controls.Add(this.groupBox);
            this.Name = "LeitstandEFZuordnungAuswahlDialog";
            this.Text = "Mehrere Zuordnungen gefunden";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
