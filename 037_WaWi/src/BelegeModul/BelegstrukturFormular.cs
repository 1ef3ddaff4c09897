/*
 * Shows, for each article position of a given document, its predecessor positions in the left list
 * and its follow-up positions in the right list. Both lists are padded with empty rows so that
 * related rows line up. Each filled row stores the referenced document's ID in its Tag.
 * Double-clicking a row loads that document and opens it in a purchase or sales edit form as an
 * MDI child.
 */
using System;
using WindowsControlLibrary.Belege;
using System.Windows.Forms;



namespace BelegeModul
{

	public class BelegstrukturFormular : WindowsControlLibrary.Base.ZephirDialog
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chPosition;
		private System.Windows.Forms.ColumnHeader chArtNr;
		private System.Windows.Forms.ColumnHeader chBez1;
		private System.Windows.Forms.ColumnHeader chQuellbeleg;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvQuellbelege;
		private System.Windows.Forms.GroupBox gbVorbelege;
		private System.Windows.Forms.GroupBox gbFolgebelege;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvFolgebelege;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;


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

#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Both list views get the same four columns and share the double-click handler ZeigeBeleg,
		/// which tells them apart by sender.
		/// </summary>
		private void InitializeComponent()
		{
            this.lvQuellbelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chArtNr = new System.Windows.Forms.ColumnHeader();
            this.chBez1 = new System.Windows.Forms.ColumnHeader();
            this.chQuellbeleg = new System.Windows.Forms.ColumnHeader();
            this.gbVorbelege = new System.Windows.Forms.GroupBox();
            this.gbFolgebelege = new System.Windows.Forms.GroupBox();
            this.lvFolgebelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.gbVorbelege.SuspendLayout();
            this.gbFolgebelege.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvQuellbelege
            // 
            this.lvQuellbelege.AllowColumnReorder = true;
            this.lvQuellbelege.BackColor = System.Drawing.Color.Beige;
            this.lvQuellbelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chArtNr,
            this.chBez1,
            this.chQuellbeleg});
            this.lvQuellbelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvQuellbelege.FullRowSelect = true;
            this.lvQuellbelege.GridLines = true;
            this.lvQuellbelege.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvQuellbelege.HideSelection = false;
            this.lvQuellbelege.Location = new System.Drawing.Point(12, 20);
            this.lvQuellbelege.Name = "lvQuellbelege";
            this.lvQuellbelege.Protected = true;
            this.lvQuellbelege.Size = new System.Drawing.Size(696, 392);
            this.lvQuellbelege.TabIndex = 1001;
            this.lvQuellbelege.UseCompatibleStateImageBehavior = false;
            this.lvQuellbelege.View = System.Windows.Forms.View.Details;
            this.lvQuellbelege.DoubleClick += new System.EventHandler(this.ZeigeBeleg);
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 69;
            // 
            // chArtNr
            // 
            this.chArtNr.Text = "Artikelnummer";
            this.chArtNr.Width = 109;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bezeichnung 1";
            this.chBez1.Width = 182;
            // 
            // chQuellbeleg
            // 
            this.chQuellbeleg.Text = "Quellbeleg";
            this.chQuellbeleg.Width = 350;
            // 
            // gbVorbelege
            // 
            this.gbVorbelege.Controls.Add(this.lvQuellbelege);
            this.gbVorbelege.Location = new System.Drawing.Point(8, 8);
            this.gbVorbelege.Name = "gbVorbelege";
            this.gbVorbelege.Size = new System.Drawing.Size(716, 420);
            this.gbVorbelege.TabIndex = 1002;
            this.gbVorbelege.TabStop = false;
            this.gbVorbelege.Text = "Vorbelege";
            // 
            // gbFolgebelege
            // 
            this.gbFolgebelege.Controls.Add(this.lvFolgebelege);
            this.gbFolgebelege.Location = new System.Drawing.Point(732, 8);
            this.gbFolgebelege.Name = "gbFolgebelege";
            this.gbFolgebelege.Size = new System.Drawing.Size(716, 420);
            this.gbFolgebelege.TabIndex = 1003;
            this.gbFolgebelege.TabStop = false;
            this.gbFolgebelege.Text = "Folgebelege";
            // 
            // lvFolgebelege
            // 
            this.lvFolgebelege.AllowColumnReorder = true;
            this.lvFolgebelege.BackColor = System.Drawing.Color.Beige;
            this.lvFolgebelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvFolgebelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFolgebelege.FullRowSelect = true;
            this.lvFolgebelege.GridLines = true;
            this.lvFolgebelege.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFolgebelege.HideSelection = false;
            this.lvFolgebelege.Location = new System.Drawing.Point(12, 20);
            this.lvFolgebelege.Name = "lvFolgebelege";
            this.lvFolgebelege.Protected = true;
            this.lvFolgebelege.Size = new System.Drawing.Size(696, 392);
            this.lvFolgebelege.TabIndex = 1001;
            this.lvFolgebelege.UseCompatibleStateImageBehavior = false;
            this.lvFolgebelege.View = System.Windows.Forms.View.Details;
            this.lvFolgebelege.DoubleClick += new System.EventHandler(this.ZeigeBeleg);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Position";
            this.columnHeader1.Width = 69;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Artikelnummer";
            this.columnHeader2.Width = 109;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Bezeichnung 1";
            this.columnHeader3.Width = 182;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Quellbeleg";
            this.columnHeader4.Width = 350;
            // 
            // BelegstrukturFormular
            // 
            this.ClientSize = new System.Drawing.Size(1454, 472);
            this.Controls.Add(this.gbFolgebelege);
            this.Controls.Add(this.gbVorbelege);
            this.Name = "BelegstrukturFormular";
            this.Text = "Belegstruktur";
            this.Controls.SetChildIndex(this.gbVorbelege, 0);
            this.Controls.SetChildIndex(this.gbFolgebelege, 0);
            this.gbVorbelege.ResumeLayout(false);
            this.gbFolgebelege.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

#region Konstruktion

		public BelegstrukturFormular(IBeleg beleg)
		{
			InitializeComponent();

			string[] vorbelegstruktur = new string[5];
			string[,] folgebelegstruktur;

			int i;
			int j;
			int k;
			int l;

			foreach (IArtikelPosition artikelPosition in beleg.ArtikelPositionen)
			{
				if (artikelPosition.VorgängerPosition != null)
				{
					// Fields used from the returned array: index 1 gives the position column, 3
					// the description, 0 the source document text and 4 the numeric document ID.
					vorbelegstruktur = artikelPosition.VorgängerBelegPosInfo();

					// Before a predecessor row is added, the source list is padded up to the
					// follow-up list's row count. For example, if the previous position added 2
					// follow-up rows and no predecessor, two empty rows come first, so this
					// predecessor sits at row 2 beside the follow-ups added next.
					for (i = lvFolgebelege.Items.Count, j = lvQuellbelege.Items.Count; j < i; ++j)
					{
						lvQuellbelege.Items.Add(new ListViewItem(new string[] {"", "", "", ""}));
					}

					// Pads the follow-up list likewise up to the source list's row count.
					for (i = lvQuellbelege.Items.Count, j = lvFolgebelege.Items.Count; j < i; ++j)
					{
						lvFolgebelege.Items.Add(new ListViewItem(new string[] {"", "", "", ""}));
					}

					lvQuellbelege.Items.Add(new ListViewItem(new string[] {
																																	vorbelegstruktur[1],
																																	artikelPosition.ArtikelNummer,
																																	vorbelegstruktur[3],
																																	vorbelegstruktur[0]}));

					// The ID is stored as a boxed int because ZeigeBeleg unboxes the Tag with an
					// (int) cast; padding rows keep a null Tag.
					lvQuellbelege.Items[lvQuellbelege.Items.Count - 1].Tag = Convert.ToInt32(vorbelegstruktur[4]);
				}
			    
				// A null result means the position has no follow-up documents. Otherwise each row
				// of the 2D array becomes one list row, read through the same column indices as
				// the predecessor data.
				if (artikelPosition.FolgeBelegPosInfo(artikelPosition.ID, ((IPosition) artikelPosition).Beleg.BelegTyp) != null)
				{
					folgebelegstruktur = artikelPosition.FolgeBelegPosInfo(artikelPosition.ID, ((IPosition) artikelPosition).Beleg.BelegTyp);

					for (k = folgebelegstruktur.GetLength(0), l = 0; l < k; ++l)
					{
						lvFolgebelege.Items.Add(new ListViewItem(new string[] {
																																		folgebelegstruktur[l, 1],
																																		artikelPosition.ArtikelNummer,
																																		folgebelegstruktur[l, 3],
																																		folgebelegstruktur[l, 0]}));

						lvFolgebelege.Items[lvFolgebelege.Items.Count - 1].Tag = Convert.ToInt32(folgebelegstruktur[l, 4]);
					}
				}
			}

			// The dialog is read-only, so only the cancel button stays visible, relabelled as a
			// close button.
			OkButton.Visible = false;
			AbbrechenButton.Text = "Schließen";
		}
#endregion


		private void ZeigeBeleg(object sender, EventArgs e)
		{
			// Any sender other than the source list is handled as the follow-up list.
			if (sender == lvQuellbelege)
			{
				if (lvQuellbelege.Focused && lvQuellbelege.FocusedItem != null)
				{
					// Empty padding rows have no Tag and lead to the warning instead of opening a
					// document.
					if (lvQuellbelege.Items[lvQuellbelege.FocusedItem.Index].Tag != null)
					{
						ÖffneBeleg((int) lvQuellbelege.Items[lvQuellbelege.FocusedItem.Index].Tag);
					}
					else
					{
						MessageBox.Show("Es wurde kein gültiger Beleg ausgewählt.",
														"Warnung",
														MessageBoxButtons.OK,
														MessageBoxIcon.Asterisk);
					}
				}
			}
			else
			{
				if (lvFolgebelege.Focused)
				{
					if (lvFolgebelege.Items[lvFolgebelege.FocusedItem.Index].Tag != null)
					{
						ÖffneBeleg((int) lvFolgebelege.Items[lvFolgebelege.FocusedItem.Index].Tag);
					}
					else
					{
						MessageBox.Show("Es wurde kein gültiger Beleg ausgewählt.",
														"Warnung",
														MessageBoxButtons.OK,
														MessageBoxIcon.Asterisk);
					}
				}
			}
		}


		private void ÖffneBeleg(int id)
		{
			IBeleg beleg = Belege.BelegLaden(id);

		  // Purchase documents open in the purchase edit form; every other document type falls
		  // through to the sales edit form.
		  if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
		  {
		    EinkaufsBelegEditFormular einkaufEditFormular = new EinkaufsBelegEditFormular(beleg);
		    WindowsControlLibrary.Base.MdiHelper.AddChild(einkaufEditFormular, this);
        
        return;
      }

		  VerkaufsBelegEditFormular editFormular = new VerkaufsBelegEditFormular(beleg);
		  WindowsControlLibrary.Base.MdiHelper.AddChild(editFormular, this);
    }
	}
}
