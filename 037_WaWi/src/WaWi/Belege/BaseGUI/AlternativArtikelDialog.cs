/*
 * A dialog that lists the alternative articles for a document (IBeleg) and lets the user pick one
 * of them. The constructor keeps the Alternativartikel entries among the given follow-up objects
 * that pass the lock, type, validity-date and purchase/sales checks. For each one it totals stock
 * over selected storage types, split into the document's default warehouse and all other
 * warehouses, and adds a row tagged with the follow-up object. After the dialog closes with OK,
 * the caller reads the chosen row through the Alternativartikel property.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

using WaWi.Belege.Interfaces;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Belege.BaseGUI
{
	public class AlternativArtikelDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		#region Felder
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMessage;
		private System.Windows.Forms.ColumnHeader chArtikelNr;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chVerfügbar;
		private System.Windows.Forms.ColumnHeader chPreis;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAlternativArtikel;
		private System.Windows.Forms.ColumnHeader chIndirektVerfügbar;
		private System.Windows.Forms.ColumnHeader chVerfügbarGesamt;
		#endregion



		#region Konstruktor
		/// <summary>
		/// If User.Current is null, this returns right after InitializeComponent, so the list stays
		/// empty and the label keeps its designer text. On any exception the form is closed and the
		/// exception is rethrown to the caller.
		/// </summary>
		public AlternativArtikelDialog(IBeleg Beleg, WaWi.Artikel.Artikelstamm.Folgeverarbeitung.FolgeverarbeitungsObjekt[] FO, string Message)
		{
			try
			{
				InitializeComponent();


				#region Vorbedingung
				if (User.Current == null)
					return;
				#endregion

				foreach (WaWi.Artikel.Artikelstamm.Folgeverarbeitung.FolgeverarbeitungsObjekt F in FO)
				{
					WaWi.Artikel.Artikelstamm.Folgeverarbeitung.Alternativartikel A = F as WaWi.Artikel.Artikelstamm.Folgeverarbeitung.Alternativartikel;
					if (A != null)
					{
						// A row is only considered when neither ArtikelSperreEK nor
						// ArtikelSperreVK is set.
						if (!A.FolgeArtikel.BasisArtikel.ArtikelSperreEK && !A.FolgeArtikel.BasisArtikel.ArtikelSperreVK)
						{
							if (F.FolgeverarbeitungsTyp == WaWi.Artikel.Artikelstamm.Folgeverarbeitung.FolgeverarbeitungsTyp.AlternativArtikel)
							{
								// Dates come from the database connection, not the local clock. A
								// null GültigAb or GültigBis leaves that end of the range open.
								if (A.FolgeArtikel.GültigAb == null || User.Current.Datenbankverbindung.GetDate() >= A.FolgeArtikel.GültigAb)
								{
									if (A.FolgeArtikel.GültigBis == null || User.Current.Datenbankverbindung.GetDate() <= A.FolgeArtikel.GültigBis)
									{
										// Einkauf entries match only purchase documents, Verkauf
										// entries only sales documents, and EinkaufUndVerkauf
										// entries match any document.
										if ((A.GültigkeitsBereich == FiBuModul.Base.WaWiBereich.Einkauf && WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp)) ||
											(A.GültigkeitsBereich == FiBuModul.Base.WaWiBereich.Verkauf && WindowsControlLibrary.Belege.BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp)) ||
											A.GültigkeitsBereich == FiBuModul.Base.WaWiBereich.EinkaufUndVerkauf)
										{
											decimal Verfügbar = 0, VerfügbarIndirekt = 0, VerfügbarGesamt = 0, Bereitstellungsmenge = 0;
											foreach (LagerVariante L in A.FolgeArtikel.LagerVarianten)
											{
												// Stock in storage types other than these four is
												// ignored.
												if (L.LagerBereich.LagerTyp == LagerTyp.Normal ||
													L.LagerBereich.LagerTyp == LagerTyp.Kundenkonsignationslager ||
													L.LagerBereich.LagerTyp == LagerTyp.Lieferantenkonsignationslager ||
													L.LagerBereich.LagerTyp == LagerTyp.Wareneingangslager)
												{
													// This amount is summed across all counted variants,
													// whatever their warehouse. For example, Bestellt 10
													// with Verfügt 4 adds 6.
													Bereitstellungsmenge+= L.Bestellt - L.Verfügt;
													// With a Bestand of 5 in the default warehouse and 3
													// elsewhere, Verfügbar is 5, VerfügbarIndirekt is 3
													// and VerfügbarGesamt is 8.
													if (L.LagerPlatz.Lager.ID == Beleg.DefaultLagerplatz.Lager.ID)
														Verfügbar+= L.Bestand;
													else
														VerfügbarIndirekt+= L.Bestand;
												}
											}
											VerfügbarGesamt = Verfügbar + VerfügbarIndirekt;
											// Purchase documents list every matching alternative,
											// even one with no stock.
											if (A.FolgeArtikel.BasisArtikel.NegativbestandZulassen ||
												Bereitstellungsmenge > 0 ||
												VerfügbarGesamt > 0 ||
												WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
											{
												// The array is sized to the column count so each
												// column's Index can address its subitem. Index
												// follows the AddRange order and does not change
												// when the user reorders columns.
												ListViewItem I = new ListViewItem(new string[lvAlternativArtikel.Columns.Count]);
												// The Alternativartikel property casts this Tag
												// back.
												I.Tag = F;

												I.SubItems[chArtikelNr.Index].Text      = A.FolgeArtikel.QualifizierteNummer;
												I.SubItems[chBezeichnung.Index].Text    = A.FolgeArtikel.Bezeichnung;
												// Purchase documents show EKP. Other documents show
												// the entry for the document's price list.
												if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
													I.SubItems[chPreis.Index].Text = Format.NKSMinAnzeige(A.FolgeArtikel.EKP);
												else
													I.SubItems[chPreis.Index].Text = Format.NKSMinAnzeige(A.FolgeArtikel.PreisListe[Beleg.PreisListe]);

												I.SubItems[chVerfügbar.Index].Text       = Format.NKSMinAnzeige(Verfügbar);
												I.SubItems[chIndirektVerfügbar.Index].Text = Format.NKSMinAnzeige(VerfügbarIndirekt);
												I.SubItems[chVerfügbarGesamt.Index].Text   = Format.NKSMinAnzeige(VerfügbarGesamt);

												lvAlternativArtikel.Items.Add(I);
											}
										}
									}
								}
							}
						}
					}
				}
				#region Botschaft
				Message += "\r\n\r\n" + Sprachtools.Translate("Es stehen folgende Alternativen zur Auswahl:");
				lbMessage.Text = Message;
				#endregion

				#region Item
				// The first row is preselected so that OK or Enter picks it at once.
				if (lvAlternativArtikel.Items.Count != 0)
				{
					lvAlternativArtikel.Items[0].Selected = true;
					lvAlternativArtikel.Focus();
				}
				#endregion

				// This is called directly so that buOK.Enabled matches the current selection,
				// which leaves it disabled when the list is empty.
				lvAlternativArtikel_SelectedIndexChanged(this,EventArgs.Empty);
			}
			catch
			{
				Close();
				throw;
			}
		}

		public AlternativArtikelDialog(IBeleg Beleg, WaWi.Artikel.Artikelstamm.Artikel Artikel, string Message)
			:this(Beleg, Artikel.FolgeverarbeitungsObjekte, Message)
		{
		}
		#endregion



		#region Properties
		public WaWi.Artikel.Artikelstamm.Folgeverarbeitung.Alternativartikel Alternativartikel
		{
			// This requires a selected row and throws when none is selected, so read it only after
			// an OK result.
			get{return (WaWi.Artikel.Artikelstamm.Folgeverarbeitung.Alternativartikel)lvAlternativArtikel.SelectedItems[0].Tag;}
		}
		/// <summary>
		/// Callers can check this before showing the dialog, because it is false when no
		/// alternative passed the filters.
		/// </summary>
		public bool AlternativArtikelVerfügbar
		{
			get{return lvAlternativArtikel.Items.Count != 0;}

		}
		#endregion




		#region Methoden
		#region Ereignisbehandlung
		/// <summary>
		/// Activating a row by double-click or Enter accepts it the same way as the OK button.
		/// </summary>
		private void lvAlternativArtikel_ItemActivate(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void lvAlternativArtikel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			buOK.Enabled = (lvAlternativArtikel.SelectedItems.Count > 0);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
		}
		#endregion


		#region Dispose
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

		#region Windows-Form-Designer-generierter Code

		/// <summary>
		/// The DialogResult set on buOK and buAbbrechen closes the form when either is clicked.
		/// Because CancelButton is buAbbrechen, Escape also cancels.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbMessage = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvAlternativArtikel = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtikelNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chPreis = new System.Windows.Forms.ColumnHeader();
			this.chVerfügbar = new System.Windows.Forms.ColumnHeader();
			this.chIndirektVerfügbar = new System.Windows.Forms.ColumnHeader();
			this.chVerfügbarGesamt = new System.Windows.Forms.ColumnHeader();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbMessage
			// 
			this.lbMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbMessage.Location = new System.Drawing.Point(8, 16);
			this.lbMessage.Name = "lbMessage";
			this.lbMessage.Size = new System.Drawing.Size(530, 72);
			this.lbMessage.TabIndex = 0;
			this.lbMessage.Text = "<alternativartikel>";
			this.lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvAlternativArtikel
			// 
			this.lvAlternativArtikel.AllowColumnReorder = true;
			this.lvAlternativArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvAlternativArtikel.BackColor = System.Drawing.SystemColors.Window;
			this.lvAlternativArtikel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.chArtikelNr,
																								  this.chBezeichnung,
																								  this.chPreis,
																								  this.chVerfügbar,
                                                                                                  this.chIndirektVerfügbar,
                                                                                                  this.chVerfügbarGesamt});
			this.lvAlternativArtikel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAlternativArtikel.FullRowSelect = true;
			this.lvAlternativArtikel.GridLines = true;
			this.lvAlternativArtikel.HideSelection = false;
			this.lvAlternativArtikel.Location = new System.Drawing.Point(4, 88);
			this.lvAlternativArtikel.Name = "lvAlternativArtikel";
			this.lvAlternativArtikel.Protected = false;
			this.lvAlternativArtikel.Size = new System.Drawing.Size(534, 112);
			this.lvAlternativArtikel.TabIndex = 1;
			this.lvAlternativArtikel.UseCompatibleStateImageBehavior = false;
			this.lvAlternativArtikel.View = System.Windows.Forms.View.Details;
			this.lvAlternativArtikel.ItemActivate += new System.EventHandler(this.lvAlternativArtikel_ItemActivate);
			this.lvAlternativArtikel.SelectedIndexChanged += new System.EventHandler(this.lvAlternativArtikel_SelectedIndexChanged);
			// 
			// chArtikelNr
			// 
			this.chArtikelNr.Text = "Artikel-Nr.";
			this.chArtikelNr.Width = 80;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 140;
			// 
			// chPreis
			// 
			this.chPreis.Text = "Preis";
			this.chPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPreis.Width = 70;
			// 
			// chVerfügbar
			// 
			this.chVerfügbar.Text = "Verfügbar";
			this.chVerfügbar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerfügbar.Width = 80;
			// 
			// chIndirektVerfügbar
			// 
			this.chIndirektVerfügbar.Text = "Ind. verf.";
			this.chIndirektVerfügbar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chIndirektVerfügbar.Width = 80;
			// 
			// chVerfügbarGesamt
			// 
			this.chVerfügbarGesamt.Text = "Gesamt";
			this.chVerfügbarGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerfügbarGesamt.Width = 80;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(374, 208);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 23);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(462, 208);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// AlternativArtikelDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(544, 239);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.lvAlternativArtikel);
			this.Controls.Add(this.lbMessage);
			this.Controls.Add(this.buAbbrechen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "AlternativArtikelDialog";
			this.Text = "Alternativartikel";
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
		#endregion
	}
}
