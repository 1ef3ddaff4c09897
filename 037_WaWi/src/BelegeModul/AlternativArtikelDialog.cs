/*
 * Shows the alternatives for an article in a dialog and lets the user pick one. The constructor
 * takes a document and follow-up processing objects and keeps only those alternatives that are
 * allowed for the current date, the document's purchase or sales side and stock situation. It
 * lists each kept alternative with its price and stock figures. After the dialog returns OK, the
 * caller reads the chosen entry through Alternativartikel; AlternativArtikelVerfügbar tells
 * whether any entry was listed at all.
 */
using WindowsControlLibrary.Misc;
using System;
using WindowsControlLibrary.Belege;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Fenvito;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;

using ArtikelModul;
using ArtikelModul.Folgeverarbeitung;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul
{
	/// <summary>
	/// Zusammenfassung für AlternativArtikelDialog.
	/// </summary>
	public class AlternativArtikelDialog : WindowsControlLibrary.FenvitoBaseDialog
	{
		#region Member
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoLabel lbMessage;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.ColumnHeader chArtikelNr;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chVerfügbar;
		private System.Windows.Forms.ColumnHeader chPreis;
		/// <summary>
		/// Each row's Tag holds the follow-up processing object it was built from, and both
		/// properties read the list from it.
		/// </summary>
		private WindowsControlLibrary.FenvitoListView lvAlternativArtikel;
		private System.Windows.Forms.ColumnHeader chIndirektVerfügbar;
		private System.Windows.Forms.ColumnHeader chVerfügbarGesamt;
		#endregion Member
		#region Properties
		/// <summary>
		/// Returns the Tag of the first selected row, so it needs a selection; with none, indexing
		/// SelectedItems throws.
		/// </summary>
		public Alternativartikel Alternativartikel
		{
			get
			{
				return (Alternativartikel) this.lvAlternativArtikel.SelectedItems[0].Tag;
			}
		}
		/// <summary>
		/// True when at least one alternative passed every filter in the constructor.
		/// </summary>
		public bool AlternativArtikelVerfügbar
		{
			get{return this.lvAlternativArtikel.Items.Count != 0;}
		}
		#endregion Properties
		#region Konstruktoren
		public AlternativArtikelDialog(IBeleg beleg, FolgeverarbeitungsObjekt[] fo, string message)
		{
			try
			{				
				InitializeComponent();

				
				foreach(FolgeverarbeitungsObjekt o in fo)
				{

					Alternativartikel a = o as Alternativartikel;

					// Objects that are not Alternativartikel, and alternatives whose base article
					// is blocked, are skipped.
					if(a!=null && !a.FolgeArtikel.BasisArtikel.ArtikelSperre)
					{
						if(o.FolgeverarbeitungsTyp == FolgeverarbeitungsTyp.AlternativArtikel)
						{
							// A null GültigAb or GültigBis means that side of the validity window
							// is open; the current date comes from the database connection, not
							// the local clock.
							if(a.FolgeArtikel.GültigAb==null || Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate() >= a.FolgeArtikel.GültigAb)
							{
								if(a.FolgeArtikel.GültigBis==null || Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate() <= a.FolgeArtikel.GültigBis)
								{
									// An alternative counts for purchase documents, sales
									// documents, or both, depending on its validity area.
									if( (a.GültigkeitsBereich==FiBuModul.Base.WaWiBereich.Einkauf && BelegeModul.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ) ||
										(a.GültigkeitsBereich==FiBuModul.Base.WaWiBereich.Verkauf && BelegeModul.BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)) ||
										a.GültigkeitsBereich == FiBuModul.Base.WaWiBereich.EinkaufUndVerkauf)
									{
										decimal mengeIndirekt = 0.0M;	// Indirekt verfügbarer Bestand
										decimal mengeDirekt = 0.0M;		// Direkt verfügbarer Bestand
										decimal mengeGesamt = 0.0M;		// Verfügbarer Bestand
										decimal mengeBestellt = 0.0M;	// Offene Menge

										// mit Ausnahme der Lagerbereiche mit den Lagertypen 
										// Normal, Konsigantionslager und Wareneingangslager
										// dürfen die anderen nicht angezeigt werden, weil die Artikel
										// nicht an den Kunden oder an Dritte verkauft werden dürfen.
										foreach(LagerVariante lv in a.FolgeArtikel.LagerVarianten)
										{
											// Only these three storage types add to the figures;
											// variants in any other storage area are ignored.
											if(lv.LagerBereich.LagerTyp == LagerModul.LagerTyp.Normal ||
												lv.LagerBereich.LagerTyp == LagerModul.LagerTyp.Konsignationslager ||
												lv.LagerBereich.LagerTyp == LagerModul.LagerTyp.Wareneingangslager)
											{
												// Adds the ordered quantity minus the allocated
												// quantity of each counted variant.
												mengeBestellt = mengeBestellt+(lv.Bestellt-lv.Verfügt);

												// Stock in the warehouse of the document's default
												// storage place counts as direct, all other stock as
												// indirect. Example: 5 units there and 3 elsewhere
												// give direct 5, indirect 3, total 8.
												if(lv.LagerPlatz.Lager.ID == beleg.DefaultLagerplatz.Lager.ID)
												{
													mengeDirekt = mengeDirekt + lv.Bestand;
												}
												else
												{
													mengeIndirekt = mengeIndirekt + lv.Bestand;
												}
											}
										}

										mengeGesamt = mengeIndirekt + mengeDirekt;

										// A row is shown only if negative stock is allowed,
										// something is still on order, stock exists, or the
										// document is a purchase document.
										if(a.FolgeArtikel.BasisArtikel.NegativbestandZulassen || // Negativbestand zulässig
											mengeBestellt > 0.0M ||								// oder offene Bestellmenge
											mengeGesamt > 0.0M ||								// oder Bestand vorhanden
											BelegeModul.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) // oder Einkaufsbeleg
											)
										{
											// Creates one empty subitem per column, so each
											// subitem can be addressed by its column's Index.
											ListViewItem lvi = new ListViewItem(new string[this.lvAlternativArtikel.Columns.Count]);

											lvi.Tag = o;
									
											lvi.SubItems[this.chArtikelNr.Index].Text = a.FolgeArtikel.QualifizierteNummer;
											lvi.SubItems[this.chBezeichnung.Index].Text = a.FolgeArtikel.Bezeichnung;

											// Purchase documents show the purchase price; other
											// documents show the price from the document's price
											// list.
											if(BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
												lvi.SubItems[this.chPreis.Index].Text=Format.NKSMinAnzeige(a.FolgeArtikel.EKP);
											else
												lvi.SubItems[this.chPreis.Index].Text=Format.NKSMinAnzeige(a.FolgeArtikel.PreisListe[beleg.PreisListe]);
											lvi.SubItems[this.chVerfügbar.Index].Text = Format.NKSMinAnzeige(mengeDirekt);
											lvi.SubItems[this.chIndirektVerfügbar.Index].Text = Format.NKSMinAnzeige(mengeIndirekt);
											lvi.SubItems[this.chVerfügbarGesamt.Index].Text = Format.NKSMinAnzeige(mengeGesamt);

											this.lvAlternativArtikel.Items.Add(lvi);
										}
									}
								}
							}
						}
					}
				}

				message += "\r\n\r\n" + 
					WindowsControlLibrary.Globalization.Sprachtools.Translate("Es stehen folgende Alternativen zur Auswahl:");

				this.lbMessage.Text = message;

				// Preselects the first row so that OK can be pressed right away.
				if(this.lvAlternativArtikel.Items.Count != 0)
				{
					this.lvAlternativArtikel.Items[0].Selected = true;
					this.lvAlternativArtikel.Focus();
				}
				
				// Called directly so the OK button's enabled state matches the selection, which
				// leaves it disabled when the list is empty.
				this.lvAlternativArtikel_SelectedIndexChanged(this, EventArgs.Empty);
			}				
			#region Fehlerbehandlung
			catch
			{
				// alle Fehler abfangen, den Dialog schließen und weitergeben
				this.Close();
				// The dialog is closed first, then the original exception is passed on to the
				// caller.
				throw;
			}
			#endregion Fehlerbehandlung
		}
		/// <summary>
		/// Uses the follow-up processing objects of the given article.
		/// </summary>
		public AlternativArtikelDialog(IBeleg beleg, Artikel artikel, string message) : this(beleg, artikel.FolgeverarbeitungsObjekte, message)
		{
		}

		#endregion Konstruktoren
		#region Events
		/// <summary>
		/// Activating a row, for example by double-click, accepts it just like the OK button.
		/// </summary>
		private void lvAlternativArtikel_ItemActivate(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
		}

		/// <summary>
		/// OK is enabled only while a row is selected, which protects the Alternativartikel
		/// property from an empty selection.
		/// </summary>
		private void lvAlternativArtikel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.buOK.Enabled = this.lvAlternativArtikel.SelectedItems.Count != 0;
		}
		#endregion Events
		#region restliche Member
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbMessage = new WindowsControlLibrary.FenvitoLabel();
			this.lvAlternativArtikel = new WindowsControlLibrary.FenvitoListView();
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
			this.lbMessage.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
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
			this.lvAlternativArtikel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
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
			this.chIndirektVerfügbar.Text = "Ind. Verf.";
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
			this.buOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(374, 208);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 23);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			//
			// buAbbrechen
			//
			this.buAbbrechen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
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
		#endregion restliche Member
	}
}
