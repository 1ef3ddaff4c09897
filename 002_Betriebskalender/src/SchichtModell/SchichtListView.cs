/*
 * Lets the user paint shifts onto weekday cells of a list view. A mouse press on a row finds the
 * weekday column under the cursor and writes the current shift ID into that row's seven-slot
 * array, kept in the item's Tag. It also sets the cell's text and colour. The form passed to
 * SetEmbeddingForm is told whenever a cell's text changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Betriebskalender.SchichtModell
{
	public class SchichtListView : ZephirListView
	{
		/// <summary>
		/// One flag per weekday slot. A left or middle click on a slot whose flag is false is
		/// refused with a notice.
		/// </summary>
		private bool[] schichtArbeitstage = new bool[7];
		private SchichtModellFormular embeddingForm;
		bool bearbeiten;
		bool mausClick;

		char schichtBezeichnung;

		/// <summary>
		/// After a click this points at the clicked row's Tag array. A value of -1 marks a cleared
		/// slot.
		/// </summary>
		int[] arraySchichtID    = new int[7];
		int aktSchichtID;

		ListViewItem schichtListViewItem;

		#region Properties
		public ListViewItem SchichtListViewItem
		{
			get {return schichtListViewItem;}
		}

		public SchichtListView AktSchichtListView
		{
			get {return this; }
		}

		public bool[] SchichtArbeitstage
		{
			get {return schichtArbeitstage; }
			set { schichtArbeitstage = value; }
		}

		public bool Bearbeiten
		{
			get {return bearbeiten;}
			set {bearbeiten = value;}
		}

		public bool MausClick
		{
			get {return mausClick;}
			set {mausClick = value;}
		}

		public char SchichtBezeichnung {
			get { return schichtBezeichnung; }
			set { schichtBezeichnung = value; }
		}

		public int[] ArraySchichtID{
			get {return arraySchichtID;}
			set {arraySchichtID = value;}
		}

		public int AktSchichtID
		{
			get {return aktSchichtID; }
			set { aktSchichtID = value; }
		}
		#endregion

		public void SetEmbeddingForm(SchichtModellFormular Form)
		{
			embeddingForm = Form;
		}

		#region Events

		/// <summary>
		/// Makierung der Schicht mit der linken Maustaste
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!Bearbeiten) {
				return;
			}

			// An ID of 0 means no shift is selected yet, so nothing may be painted.
			if (aktSchichtID == 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Legen Sie bitte zuerst einen Betriebskalender an!"));
				return;
			}

			int nCol = 0;
			mausClick = true;
			int iX = PointToClient(Cursor.Position).X;
			int iY = PointToClient(Cursor.Position).Y;

			// The fixed x of 6 finds the row under the cursor whichever column was clicked.
			var test = this.GetItemAt(6 , iY);

			if (test!=null) {

				// A row without a Tag gets a zero-filled array, which is stored into the Tag
				// below.
				arraySchichtID = (int[])(test.Tag == null ? new int[7] : test.Tag);

				foreach (ColumnHeader colHeader in this.Columns)
				{
					// Column widths are added up until the sum passes the cursor X. For example,
					// widths 100, 40, 40 with X=150 give sums 100, 140, 180, so column 2 is hit,
					// which is weekday slot 1.
					nCol = nCol + colHeader.Width;

					if (nCol > iX)
					{
						if (colHeader.Index == 0)
							break;

						if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle) {
							if (!schichtArbeitstage[colHeader.Index - 1]) {
								ZephirEvents.Notification(Sprachtools.Translate("Diese Schicht für den ausgewählten Wochentag nicht gültig!"));
								return;
							}
							arraySchichtID[colHeader.Index - 1] = aktSchichtID;
							test.SubItems[colHeader.Index].BackColor = Color.PeachPuff; //für die Hintergrundfarbe und Div ist BackColor und nicht ForeColor zuständig...
							// The form is flagged only when the cell text actually changes.
							if (embeddingForm != null && test.SubItems[colHeader.Index].Text != schichtBezeichnung.ToString())
								embeddingForm.SetSchichtmodellModified();
							test.SubItems[colHeader.Index].Text = schichtBezeichnung.ToString();



						} else {
							// Any other button clears the slot.
							arraySchichtID[colHeader.Index - 1] = -1;
							test.SubItems[colHeader.Index].BackColor = Color.White;
							if (embeddingForm != null && test.SubItems[colHeader.Index].Text != "")
								embeddingForm.SetSchichtmodellModified();
							test.SubItems[colHeader.Index].Text = "";

						}
						break;
					}
				}
				test.Tag = arraySchichtID;
				schichtListViewItem = test;
			}
			base.OnMouseDown(e);
		}


		#endregion
	}
}
