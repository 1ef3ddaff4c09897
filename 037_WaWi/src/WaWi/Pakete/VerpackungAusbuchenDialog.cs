/*
 * Lists the packaging positions of a shipment whose quantity differs from the quantity already
 * taken from stock, and books that difference when the dialog closes with OK. The constructor
 * works out each difference, picks a storage location and builds a checked row whose Tags hold the
 * position, the location and the signed difference. When the dialog closes with OK, OnClosing
 * calls LagerBewegungenAusführen, which reads those Tags for every checked row and either takes
 * stock out or returns it. Each result line goes into messages, which callers read through
 * Meldungen, while MustShow tells them whether any row exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	/// <summary>
	/// Summary description for VerpackungAusbuchenDialog.
	/// </summary>
	public class VerpackungAusbuchenDialog : ZephirDialog
	{
		/// <summary>
		/// Numeric format string built from the configured number of decimal places, e.g. "n2" if
		/// that setting is 2, used for every quantity shown or written to messages.
		/// </summary>
		private string nks;
		/// <summary>
		/// Collects one line per booking or error, and is cleared in OnClosing before bookings
		/// start.
		/// </summary>
		private string messages = "";

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBox;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lv;
		private System.Windows.Forms.ColumnHeader chPos;
		private System.Windows.Forms.ColumnHeader chArtikel;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chLager;
		private System.Windows.Forms.ColumnHeader chEinAus;
		private Label label1;

		public VerpackungAusbuchenDialog(List<Sendung3Position> listeVerpackungen) : base()
		{
			InitializeComponent();

			// Without a current user no rows are added, so MustShow is false and closing books
			// nothing.
			if (User.Current == null)
				return;

            nks = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
			
			string strEinlagern = Sprachtools.Translate("Einlagerung");
			string strAuslagern = Sprachtools.Translate("Ausbuchung");

			foreach (Sendung3Position dPosition in listeVerpackungen)
			{
				decimal entnommen = PackmittelLagerverwaltung.GetEntnommeneMenge(dPosition);

				// Positions whose quantity already matches the quantity taken get no row.
				if (dPosition.MengeInSendungPosition != entnommen)
				{
					// The location falls back from the position to the article's default location
					// and then to the standard store.
					LagerPlatz lagerPlatz = dPosition.Lagerplatz;
					if (lagerPlatz == null)
						lagerPlatz = dPosition.Artikel.DefaultLager;
					if (lagerPlatz == null)
						lagerPlatz = LagerEinrichtung.GetEinrichtung().Standardlager;

					ListViewItem item = new ListViewItem(new string[lv.Columns.Count]);
					item.Tag = dPosition;
					item.Checked = true;
					item.SubItems[chPos.Index].Text = dPosition.VollePositionsnummer;
					item.SubItems[chArtikel.Index].Text = dPosition.Artikel.Artikelnummer;
					item.SubItems[chLager.Index].Text = lagerPlatz.Bezeichnung;
					item.SubItems[chLager.Index].Tag = lagerPlatz;
					// The signed difference is stored, while the text shows its absolute value,
					// e.g. 5 in the shipment and 3 taken gives Tag 2 with Ausbuchung, and 3 in the
					// shipment and 5 taken gives Tag -2 with Einlagerung.
					item.SubItems[chMenge.Index].Tag = dPosition.MengeInSendungPosition-entnommen;
					if (dPosition.MengeInSendungPosition > entnommen)
					{
						item.SubItems[chMenge.Index].Text = (dPosition.MengeInSendungPosition-entnommen).ToString(nks);
						item.SubItems[chEinAus.Index].Text = strAuslagern;
					}
					else
					{
						item.SubItems[chMenge.Index].Text = (entnommen-dPosition.MengeInSendungPosition).ToString(nks);
						item.SubItems[chEinAus.Index].Text = strEinlagern;
					}
					lv.Items.AddOptimiert(item);
				}
			}
			lv.Items.ShowAddedListViewItems();
		}

		public void LagerBewegungenAusführen()
		{
			foreach (ListViewItem item in lv.Items)
			{
				if (item.Checked)
				{
					Sendung3Position position = (Sendung3Position)item.Tag;
					// The sign of this value decides the direction, and it is never zero because
					// equal quantities were skipped.
					decimal menge = (decimal)item.SubItems[chMenge.Index].Tag;

					string pos = "Pos. " + position.VollePositionsnummer + ", " + Sprachtools.Translate("Artikel") + " " + position.Artikel.Nummer;
					try
					{
						// Articles without number management are booked in one step with the
						// quantity and location stored in the row.
						if (!position.Artikel.NummernverwaltungInLager)
						{
							if (menge > decimal.Zero)
							{
								PackmittelLagerverwaltung.ErzeugeLagerentnahme(position, null,  menge, position.Artikel, (LagerPlatz)(item.SubItems[chLager.Index].Tag));
								messages += pos + "  " + Sprachtools.Translate("{0} entnommen", menge.ToString(nks) + " " + position.Artikel.BasisArtikel.VKEinheit) + "\r\n";
							}
							else if (menge < decimal.Zero)
							{
								// The return call gets the quantity as a positive number.
								menge = -menge;
								PackmittelLagerverwaltung.ErzeugeLagerrückgabe(position, (ILagerObjekt)null,  menge, decimal.Zero, false, position.Artikel, (LagerPlatz)(item.SubItems[chLager.Index].Tag));
								messages += pos + "  " + Sprachtools.Translate("{0} eingelagert", menge.ToString(nks) + " " + position.Artikel.BasisArtikel.VKEinheit) + "\r\n";
							}
						}
						else
						{
							// For number-managed articles the selections made in the dialog supply
							// the quantities and locations, and the stored difference only picks
							// which dialog mode is used.
							if (menge > decimal.Zero)
							{
								using (NummernAuswahlDialog dlg = new NummernAuswahlDialog(position, true))
								{
									// If the user cancels the selection, nothing is booked for
									// this row and no message is added.
									if (dlg.ShowDialog(this.ParentForm) == DialogResult.OK)
									{
										foreach (Sendung3Position2Nummer zuweisung in dlg.Auswahl)
										{
											// The row is labelled by serial number if one is set,
											// otherwise by batch number.
											string zusatz = zuweisung.SerienNr.Trim() == "" ? " CN: " + zuweisung.ChargenNr : " SN: " + zuweisung.SerienNr;

											// Each assignment has its own try, so one failure is
											// logged and the remaining assignments are still
											// booked.
											try
											{
												PackmittelLagerverwaltung.ErzeugeLagerentnahme(position, zuweisung.Leo, zuweisung.Menge, position.Artikel, zuweisung.Lagerplatz);
												messages += pos + zusatz + "  " + Sprachtools.Translate("{0} entnommen", zuweisung.Menge.ToString(nks) + " " + position.Artikel.BasisArtikel.VKEinheit) + "\r\n";
											}
											catch (ApplicationException exc)
											{
												messages += pos + zusatz + "  " + exc.Message + "\r\n";
											}
										}
									}
								}
							}
							else // noch einzulagernde Mengen/Nummern ermitteln
							{
								using (NummernAuswahlDialog dlg = new NummernAuswahlDialog(position, false))
								{
									if (dlg.ShowDialog(this.ParentForm) == DialogResult.OK)
									{
										foreach (Sendung3Position2Nummer zuweisung in dlg.Auswahl)
										{
											string zusatz = zuweisung.SerienNr.Trim() == "" ? " CN: " + zuweisung.ChargenNr : " SN: " + zuweisung.SerienNr;

											try
											{
												PackmittelLagerverwaltung.ErzeugeLagerrückgabe(position, zuweisung);
												messages += pos + zusatz + "  " + Sprachtools.Translate("{0} eingelagert", zuweisung.Menge.ToString(nks) + " " + position.Artikel.BasisArtikel.VKEinheit) + "\r\n";
											} 
											catch (ApplicationException exc)
											{
												messages += pos + zusatz + "  " + exc.Message + "\r\n";
											}
										}
									}
								}
							}
						}
					} 
					catch (ApplicationException exc)
					{
						// A failure for a whole row is logged, and the loop goes on with the next
						// row.
						messages += pos + "  " + exc.Message + "\r\n";
					}
				}
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// The base handler runs first so that it can set Cancel, and bookings run only when
			// the result is OK and closing was not cancelled.
			base.OnClosing (e);
			messages = "";
			if (this.DialogResult == DialogResult.OK && !e.Cancel)
			{
				this.LagerBewegungenAusführen();
			}
		}

		public string Meldungen { get {return messages;}}

		public bool MustShow
		{
			// True when at least one position needs a booking.
			get {return lv.Items.Count > 0;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chArtikel = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chEinAus = new System.Windows.Forms.ColumnHeader();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.label1);
			this.groupBox.Controls.Add(this.lv);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(632, 304);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(401, 15);
			this.label1.TabIndex = 103;
			this.label1.Text = "Wählen Sie die Positionen aus, für die Lagerbuchungen erfolgen sollen.";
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
            this.chArtikel,
            this.chMenge,
            this.chLager,
            this.chEinAus});
			this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lv.FullRowSelect = true;
			this.lv.GridLines = true;
			this.lv.HideSelection = false;
			this.lv.Location = new System.Drawing.Point(4, 48);
			this.lv.Name = "lv";
			this.lv.Protected = false;
			this.lv.Size = new System.Drawing.Size(623, 251);
			this.lv.TabIndex = 102;
			this.lv.UseCompatibleStateImageBehavior = false;
			this.lv.View = System.Windows.Forms.View.Details;
			// 
			// chPos
			// 
			this.chPos.Text = "Position";
			this.chPos.Width = 130;
			// 
			// chArtikel
			// 
			this.chArtikel.Text = "Artikel";
			this.chArtikel.Width = 130;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 118;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 100;
			// 
			// chEinAus
			// 
			this.chEinAus.Text = "Art";
			this.chEinAus.Width = 110;
			// 
			// VerpackungAusbuchenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(636, 351);
			this.Controls.Add(this.groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(642, 376);
			this.Name = "VerpackungAusbuchenDialog";
			this.Text = "Lagerbuchungen Packmittel";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
