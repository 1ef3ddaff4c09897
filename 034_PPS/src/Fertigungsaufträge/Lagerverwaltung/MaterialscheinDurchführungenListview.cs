/*
 * Lists recorded material movements, one row per EntnahmeEinlagerungZuo passed to FillListView,
 * showing the movement kind, quantity, storage place, date and the serial, batch and container
 * numbers. The sign of the quantity selects the movement kind and the icon from imageList1, which
 * InitializeComponent loads from resources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Summary description for MaterialscheinDurchführungenListview.
	/// </summary>
	public class MaterialscheinDurchführungenListview : WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ColumnHeader chBewegungsArt;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chLager;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chSeriennr;
		private System.Windows.Forms.ColumnHeader chChargennr;
        private System.Windows.Forms.ColumnHeader chGebindenr;
		/// <summary>
		/// Icon indices 0 and 1 are the withdrawal and return images used by FillListView.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;

		public MaterialscheinDurchführungenListview()
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
		}

		#region Funktionen

		/// <summary>
		/// Adds rows and keeps any that already exist; a null list throws ArgumentNullException,
		/// and an empty list adds nothing.
		/// </summary>
		public void FillListView(System.Collections.Generic.List<PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo> entnommenesMaterial)
		{
			if (entnommenesMaterial == null)
			{
				throw new ArgumentNullException();
			}

			// ListView-Items anlegen
			foreach (PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo entnahmeEinlagerungZuo in entnommenesMaterial)
			{
				// ListViewItem erstellen
				ListViewItem lvi = new ListViewItem(new string[this.Columns.Count]);
				
				//Bintmap und Bewegungsart
				int imageIndex = 0;
				string bewegungsArt  = string.Empty;
				// A positive quantity is a withdrawal with icon 0, a negative one a return with
				// icon 1; zero or a missing quantity gets no icon (-1) and is marked as unknown.
				if (entnahmeEinlagerungZuo.Menge != null && entnahmeEinlagerungZuo.Menge.Wert > 0)
				{
					imageIndex = 0;  // Entnahme
					bewegungsArt  = Sprachtools.Translate("Entnahme");
				}
				else if (entnahmeEinlagerungZuo.Menge != null && entnahmeEinlagerungZuo.Menge.Wert < 0)
				{
					imageIndex = 1; //Rückgabe
					bewegungsArt = Sprachtools.Translate("Rückgabe");
				}
				else
				{
					imageIndex = -1;
					bewegungsArt  = Sprachtools.Translate("Unbekannt");
				}
				lvi.ImageIndex = imageIndex;
				
				lvi.SubItems[chBewegungsArt.Index].Text = bewegungsArt;
				// The format is "n" plus the configured number of decimals, e.g. 3 gives "n3", so
				// 12.5 shows as 12.500 with culture separators; a missing quantity shows "0".
				lvi.SubItems[chMenge.Index].Text = (entnahmeEinlagerungZuo.Menge != null) ? entnahmeEinlagerungZuo.Menge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) : "0";							
				lvi.SubItems[chLager.Index].Text = entnahmeEinlagerungZuo.LagerPlatzBezeichnungKomplett;
				// Short date and short time joined by a space; empty when there is no Eintrag.
				lvi.SubItems[chDatum.Index].Text = (entnahmeEinlagerungZuo.Eintrag != null) ? entnahmeEinlagerungZuo.Eintrag.Date.ToShortDateString() + " " + entnahmeEinlagerungZuo.Eintrag.Date.ToShortTimeString() : "";
				lvi.SubItems[chSeriennr.Index].Text = entnahmeEinlagerungZuo.Serial;			
				lvi.SubItems[chChargennr.Index].Text = entnahmeEinlagerungZuo.Charge;
                lvi.SubItems[chGebindenr.Index].Text = entnahmeEinlagerungZuo.Gebindenummer;
				// The Tag keeps the source entry, so the selected row can be mapped back to it.
				lvi.Tag = entnahmeEinlagerungZuo;

				// und dem ListViewControl hinzufügen
				this.Items.Add(lvi);
			}
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			// components is created in InitializeComponent and holds imageList1, so disposing it
			// also releases the image list.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialscheinDurchführungenListview));
			this.chBewegungsArt = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chSeriennr = new System.Windows.Forms.ColumnHeader();
			this.chChargennr = new System.Windows.Forms.ColumnHeader();
            this.chGebindenr = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// chBewegungsArt
			// 
			this.chBewegungsArt.Text = "Art";
			this.chBewegungsArt.Width = 84;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 128;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 268;
			// 
			// chDatum
			// 
			this.chDatum.Text = "Durchführungsdatum";
			this.chDatum.Width = 131;
			// 
			// chSeriennr
			// 
			this.chSeriennr.Text = "Seriennr.";
			this.chSeriennr.Width = 120;
			// 
			// chChargennr
			// 
			this.chChargennr.Text = "Chargennr.";
			this.chChargennr.Width = 120;
            // 
            // chGebindenr
            // 
            this.chGebindenr.Text = "Gebindenr.";
            this.chGebindenr.Width = 120;
            // 
			// imageList1
			// 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "entnahme.gif");
			this.imageList1.Images.SetKeyName(1, "uebergabe.gif");
			this.imageList1.Images.SetKeyName(2, "down.gif");
			this.imageList1.Images.SetKeyName(3, "up.gif");
			// 
			// MaterialscheinDurchführungenListview
			// 
			this.BackColor = System.Drawing.Color.Beige;
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			 this.chBewegungsArt,
																			 this.chMenge,
																			 this.chLager,
																			 this.chDatum,
																			 this.chSeriennr,
																			 this.chChargennr,
                                                                             this.chGebindenr});
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "MaterialscheinDurchführungenListView";
			this.Protected = true;
			this.Size = new System.Drawing.Size(620, 124);
			this.SmallImageList = this.imageList1;
			this.UseCompatibleStateImageBehavior = false;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
