/*
 * Lets the user pick an article by number in a text box, optionally resolving the input against
 * customer catalog entries, and shows the chosen number and description. Typed or assigned input
 * flows through the ArtikelNummer setter, which loads base articles and catalog entries and opens
 * a selection dialog when several match. It then sets the article and catalog entry fields. The
 * Artikel setter refreshes the text boxes and raises the selection-changed notification, so code
 * that wants a catalog number shown must set kundenkatalog before assigning Artikel. Validation
 * goes through the number setter, and the search key goes through the Artikel setter.
 */
using WindowsControlLibrary.Misc;
using System;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary.Base;
using KundenModul;
using KundenkatalogModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	public partial class ArtikelPicker : WindowsControlLibrary.Base.BasePicker
	{
		/// <summary>
		/// Width given to the number box in the constructor, overriding the designer layout.
		/// </summary>
		public const int TextBoxStandardWidth = 87;

		/// <summary>
		/// Reads the loaded article's ID; setting a valid ID loads that article through the Artikel
		/// setter, and any other value clears the selection.
		/// </summary>
		public override int DatensatzID
		{
			get { return DatensatzToolkit.GetNullSafeID(Artikel); }
			set { Artikel = DatensatzToolkit.IsValidID(value) ? Artikel.Load(value) : null; }
		}

		#region	Felder

		/// <summary>
		/// Last accepted input, restored into the number box when the catalog selection dialog is
		/// cancelled.
		/// </summary>
		private string artikelnummer = "";
		/// <summary>
		/// When false, errors in the number setter are swallowed instead of rethrown, and the
		/// article with ID 1 is accepted.
		/// </summary>
		private bool artikelValidieren = true;
		/// <summary>
		/// True for normal input; SetArtikelNummer clears it so the number setter attaches a
		/// catalog entry to the already loaded article instead of searching.
		/// </summary>
		private bool manuelleZuordnungKundenkatalog = true;

		protected Control bezeichnungsControl;

		public ArtikelTyp FilterTyp;

		public KundenkatalogVerwenden KundenkatalogVerwenden;
		public Kunden KundeFürKatalog;

		private Artikel artikel;
		/// <summary>
		/// Active catalog entry; while it is set in catalog mode, the Artikel setter leaves the
		/// text boxes alone so the catalog number stays visible.
		/// </summary>
		protected Kundenkatalog kundenkatalog;

		public bool getFocus
		{
			get { return tbNummer.Focused; }
		}

		public void setFocus()
		{
			tbNummer.Focus();
		}

		#endregion

		public ArtikelPicker() : base(true)
		{
			InitializeComponent();
			this.tbNummer.Width = TextBoxStandardWidth;
		}

		#region	Set-Get-Funktionen
		/// <summary>
		/// With catalog use and a variant ID of 2 or more, the variant is loaded first and the
		/// number is applied in non-manual mode; IDs 0 or 1 take the plain path. The finally block
		/// restores manual mode even when the setter throws.
		/// </summary>
		public void SetArtikelNummer(string artikelNummer, int variantenID)
		{
			if (KundenkatalogVerwenden == KundenkatalogVerwenden.Nein || variantenID < 2)
				ArtikelNummer = artikelNummer;
			else
			{
				Artikel = Artikel.Load(variantenID);
				try
				{
					manuelleZuordnungKundenkatalog = false;
					ArtikelNummer = artikelNummer;
				}
				finally
				{
					manuelleZuordnungKundenkatalog = true;
				}
			}
		}
		public string ArtikelNummer
		{
			get { return tbNummer.Text; }
			set
			{
				try
				{
					if (!String.IsNullOrEmpty(value))
					{
						// Re-entering the current article's number changes nothing unless a
						// catalog entry is active and catalog numbers are allowed as input; these
						// early returns also leave artikelnummer unchanged.
						if (manuelleZuordnungKundenkatalog && Artikel != null && Artikel.Artikelnummer == value)
						{
							if (KundenkatalogVerwenden == KundenkatalogVerwenden.NurSuche || kundenkatalog == null)
								return;
						}
						if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen && kundenkatalog != null && kundenkatalog.Nummer == value)
							return;

						if (KundenkatalogVerwenden != KundenkatalogVerwenden.Nein)
						{
							if (manuelleZuordnungKundenkatalog)
							{
								System.Collections.Generic.List<KundenkatalogModul.Kundenkatalog> kundenkatalogArtikel = KundenkatalogModul.Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, null, value, false);
								Artikel basisArtikel = null;
								// A failed load leaves basisArtikel null, so a number known only
								// from the catalog still resolves.
								try
								{
									basisArtikel = Artikel.Load(value);
								}
								catch { };

								// Standardartikel \xE4ndern, wenn keine anderen Artikel f\xFCr den Kunden gefunden wurden
								if (basisArtikel != null && basisArtikel.ID == 1 && artikelValidieren)
								{
									// Example: with validation on, typing the standard article's
									// number throws when the customer has no catalog hit; with one
									// hit, the base is dropped and that entry is taken below.
									if (kundenkatalogArtikel.Count == 0)
										throw new System.InvalidOperationException(Sprachtools.Translate("Der Standardartikel darf nicht verwendet werden"));
									else
										basisArtikel = null;
								}

								// Adds the customer's catalog entries for the base article that
								// did not match the typed number, so the dialog offers them too;
								// the ID comparison keeps duplicates out.
								if (basisArtikel != null && KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen)
								{
									System.Collections.Generic.List<KundenkatalogModul.Kundenkatalog> kundenkatalogAlleArtikel =
										KundenkatalogModul.Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, basisArtikel, null, true);
									foreach (Kundenkatalog kundenkatalogItem in kundenkatalogAlleArtikel)
									{
										bool addIfNew = false;
										foreach (Kundenkatalog kundenkatalogFound in kundenkatalogArtikel)
											if (kundenkatalogFound.ID == kundenkatalogItem.ID)
											{
												addIfNew = true;
												break;
											}

										if (!addIfNew)
											kundenkatalogArtikel.Insert(0, kundenkatalogItem);  // addierte Artikel vor die Basisartikel einsetzen, damit diese bei der Eingabe bevorzugt werden
									}
								}

								// Base only gives the base article; no base and one hit gives that
								// hit; a base plus hits, or several hits, opens the dialog;
								// nothing throws not-found. kundenkatalog is set before Artikel
								// because the Artikel setter writes the boxes only while no
								// catalog entry is active.
								if (basisArtikel != null && kundenkatalogArtikel.Count == 0)
								{
									kundenkatalog = null;
									Artikel = basisArtikel;
									tbNummer.Text = basisArtikel.QualifizierteNummer;
									tbBezeichnung.Text = basisArtikel.Bezeichnung;
								}
								else if (basisArtikel == null && kundenkatalogArtikel.Count == 1)
								{
									// The catalog number and first description are shown only when
									// catalog numbers are valid input; otherwise the entry only
									// leads to its article.
									if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen)
									{
										kundenkatalog = kundenkatalogArtikel[0];
										Artikel = kundenkatalog.Artikel;
										tbNummer.Text = kundenkatalog.Nummer;
										tbBezeichnung.Text = kundenkatalog.Bezeichnung1;
									}
									else
									{
										kundenkatalog = null;
										Artikel = kundenkatalogArtikel[0].Artikel;
										tbNummer.Text = Artikel.QualifizierteNummer;
										tbBezeichnung.Text = Artikel.Bezeichnung;
									}
								}
								else if (basisArtikel != null || kundenkatalogArtikel.Count > 1)
								{
									using (KundenkatalogAuswahlDialog kundenkatalogAuswahlDialog = new KundenkatalogAuswahlDialog(kundenkatalogArtikel, basisArtikel, KundeFürKatalog == null, KundenkatalogVerwenden))
									{
										kundenkatalogAuswahlDialog.ShowDialog(ParentForm);
										if (kundenkatalogAuswahlDialog.StammartikelAusgewählt)
										{
											kundenkatalog = null;
											Artikel = basisArtikel;
											tbNummer.Text = basisArtikel.QualifizierteNummer;
											tbBezeichnung.Text = basisArtikel.Bezeichnung;
										}
										else if (kundenkatalogAuswahlDialog.KundenkatalogAusgewählt != null)
										{
											if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen)
											{
												kundenkatalog = kundenkatalogAuswahlDialog.KundenkatalogAusgewählt;
												Artikel = kundenkatalog.Artikel;
												tbNummer.Text = kundenkatalog.Nummer;
												tbBezeichnung.Text = kundenkatalog.Bezeichnung1;
											}
											else
											{
												kundenkatalog = null;
												Artikel = kundenkatalogAuswahlDialog.KundenkatalogAusgewählt.Artikel;
												tbNummer.Text = Artikel.QualifizierteNummer;
												tbBezeichnung.Text = Artikel.Bezeichnung;
											}
										}
										else
										{
											tbNummer.Text = artikelnummer; // alte Eingabe wiederherstellen
											// Returning here skips storing the cancelled input as
											// artikelnummer and keeps the previous selection.
											return;
										}
									}
								}
								else if (basisArtikel == null && kundenkatalogArtikel.Count == 0)
								{
									kundenkatalog = null;
									throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der von Ihnen gesuchte Basisartikel existiert nicht."));
								}
							}
							else
							{
								// Non-manual path: keeps the loaded article and looks for a
								// catalog entry of it with the typed number; if none exists and
								// the number differs from the article's own, an unsaved entry is
								// built from the article's texts.
								kundenkatalog = null;
								if (Artikel != null)
								{
									System.Collections.Generic.List<KundenkatalogModul.Kundenkatalog> kundenkatalogArtikel = KundenkatalogModul.Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, Artikel, value, false);
									if (kundenkatalogArtikel.Count > 0)
									{
										kundenkatalog = kundenkatalogArtikel[0];
										tbNummer.Text = value;
									}
								}

								if (kundenkatalog == null && value != Artikel.Nummer)
								{
									kundenkatalog = new KundenkatalogModul.Kundenkatalog();
									kundenkatalog.Artikel = Artikel;
									kundenkatalog.Bezeichnung1 = Artikel.Bezeichnung;
									kundenkatalog.Bezeichnung2 = Artikel.Beschreibung;
									kundenkatalog.Nummer = value;
									tbNummer.Text = value;
								}
							}
						}
						else
						{
							// Without catalog use the number must load an article directly, and
							// the article with ID 1 is refused while validating.
							Artikel newArtikel = Artikel.Load(value);
							if (newArtikel.ID == 1 && artikelValidieren)
								throw new System.InvalidOperationException(Sprachtools.Translate("Der Standardartikel darf nicht verwendet werden"));

							Artikel = newArtikel;
						}
					}
					else
					{
						// Empty input clears the catalog entry and, through the Artikel setter,
						// both text boxes.
						if (kundenkatalog != null)
							kundenkatalog = null;
						Artikel = null;
					}

					artikelnummer = value;
				}
				catch (Exception ex)
				{
					// Fields are reset directly instead of through the Artikel setter, so the
					// typed text stays in the box for correction; listeners are still notified,
					// and the error reaches the caller only while validating.
					this.artikel = null;
					this.kundenkatalog = null;
					this.tbNummer.Text = value;

					OnAuswahlGeändert();
					if (artikelValidieren)
						throw ex;
				}
			}
		}

		public WaWi.Artikel.Artikelstamm.Artikel Artikel
		{
			get { return this.artikel; }
			// Raises the change notification on every assignment, including null and the same
			// article.
			set
			{
				this.artikel = value;
				if (value != null)
				{
					if (KundenkatalogVerwenden == KundenkatalogVerwenden.Nein || kundenkatalog == null)
					{
						this.tbNummer.Text = value.QualifizierteNummer;
						this.tbBezeichnung.Text = value.Bezeichnung;
					}
				}
				else
				{
					this.tbNummer.Text = string.Empty;
					this.tbBezeichnung.Text = string.Empty;
				}

				OnAuswahlGeändert();
			}
		}

		public Kundenkatalog Kundenkatalog
		{
			get { return kundenkatalog; }
		}

		public bool ArtikelValidieren
		{
			get
			{
				return artikelValidieren;
			}
			set
			{
				artikelValidieren = value;
			}
		}
		#endregion

		#region	Events-Methoden
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);
		}

		/// <summary>
		/// Re-applies the typed text through ArtikelNummer when the picker validates; only
		/// ApplicationException-derived errors are caught here, clearing the article and rethrowing
		/// while validation is on.
		/// </summary>
		protected override void PickerValidating()
		{
			try
			{
				ArtikelNummer = tbNummer.Text;
			}
			catch (System.ApplicationException)
			{
				this.artikel = null;
				if (artikelValidieren)
					throw;
			}
		}

		/// <summary>
		/// After this, pressing the picker search key in the given control starts a search by its
		/// text.
		/// </summary>
		public void SetBezeichnungsBox(Control bezeichnungsControl)
		{
			this.bezeichnungsControl = bezeichnungsControl;
			bezeichnungsControl.KeyDown += new KeyEventHandler(bezeichnungsControl_KeyDown);
		}

		/// <summary>
		/// Searches by the description control's text when one is attached and focus is outside the
		/// picker, otherwise by the typed number; returns true only when the search form closes
		/// with OK.
		/// </summary>
		protected override bool Suchen()
		{
			string eingabe;
			bool suchen = false;
			if (this.bezeichnungsControl != null && !ContainsFocus)
			{
				eingabe = this.bezeichnungsControl.Text;
				suchen = true;
			}
			else
				eingabe = this.tbNummer.Text;

            try
            {
                // Falls back to the tbBez1 text of an ArtikelAuswahlDialog four parents up when
                // the input is empty; any failure, such as a different parent chain, is ignored
                // and keeps the input.
                BelegeModul.ArtikelAuswahlDialog dialog = this.Parent.Parent.Parent.Parent as BelegeModul.ArtikelAuswahlDialog;
                if (eingabe == "" && dialog.tbBez1.Text != "") // Wenn kein suchtext vorhanden ist, bestimme Valten aus Artikelbezeichnung
                    eingabe = dialog.tbBez1.Text;
            }
            catch { }

            // Passes 0 when nothing is selected, otherwise the base article of the current
            // selection.
            int basisArtikelID = this.Artikel == null ? 0 : this.Artikel.BasisArtikel.ID;

            using (ArtikelFormular artikelAuswahl = new ArtikelFormular(true, eingabe, String.Empty, suchen, true, basisArtikelID, FilterTyp))
			{
				// wenn als Ergebniss in der Suchmaske ein Artikel gew\xE4hlt wird.
				if (artikelAuswahl.ShowDialog(this) == DialogResult.OK)
				{
					Artikel gewählterArtikel = artikelAuswahl.GewählteVariante;
					// Offers the chosen article's first catalog entry; a yes sets kundenkatalog
					// first so the assignment below leaves the catalog number in the boxes, and a
					// no clears it so the article's own number is shown.
					if (KundenkatalogVerwenden == KundenkatalogVerwenden.AlsEingabeZulassen && gewählterArtikel != null)
					{
						System.Collections.Generic.List<KundenkatalogModul.Kundenkatalog> kundenkatalogListe = KundenkatalogModul.Kundenkatalog.LoadKundenkatalogartikel(KundeFürKatalog, gewählterArtikel, null, true);
						if (kundenkatalogListe.Count > 0 && MessageBox.Show(Sprachtools.Translate("Soll die Artikelnummer des Kundenkatalogs {0} verwendet werden?", kundenkatalogListe[0].Nummer), Sprachtools.Translate("Kundenkatalogartikel"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							kundenkatalog = kundenkatalogListe[0];
							tbNummer.Text = kundenkatalog.Nummer;
							tbBezeichnung.Text = kundenkatalog.Bezeichnung1;
						}
						else
							kundenkatalog = null;
					}

					// A null choice clears both boxes through the setter.
					Artikel = gewählterArtikel;
					return true;
				}
			}

			return false;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Setting Text runs the full number lookup, including dialogs and exceptions.
		/// </summary>
		public override string Text
		{
			get
			{
				return tbNummer.Text;
			}
			set
			{
				ArtikelNummer = value;
			}
		}

		#endregion

		private void bezeichnungsControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Compares against the configured picker-search key, so remapping that key changes
			// what triggers the search.
			if (e.KeyData == ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.PickerSuche))
				Suchen();
		}
	}
}
