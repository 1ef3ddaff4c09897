/*
 * Edits one individual object of a document line in a modal dialog: serial number, batch, drawing
 * number, quantity, storage place and purchase data. The constructor copies the object's values
 * into the controls. It then enables, hides or locks fields according to the position's serial,
 * batch and drawing-number handling, and according to whether the case is a purchase or a
 * provision. The search button opens a serial search form and copies the chosen stock objects back
 * into the fields. Only when the dialog closes with OK does OnClosing check the entered numbers
 * through PositionsObjekteControl.CheckOK, write every field back to the object and validate the
 * position's object collection; a failed check keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WaWi.Belege.Serials
{
	/// <summary>
	/// zeigt ein EinkaufObjekt an bzw. bietet die Möglichkeit, sowas anzuzeigen
	/// </summary>
	public class EinkaufObjektDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private IPositionsEinzelObjekt obj; // das EinkaufObjekt
		private Belege.Interfaces.IArtikelPosition pos; // die Position
		/// <summary>
		/// Article whose storage places are offered in cobLagerplatz; set only in the constructor
		/// and may stay null when the position yields no article.
		/// </summary>
		private Artikel.Artikelstamm.Artikel artikel;
		/// <summary>
		/// Copied from the base article; InitLagerplätze fills the place list only while this is
		/// true.
		/// </summary>
		private bool lagerPlatzFührung;
		/// <summary>
		/// Holds the proposed batch number; ChargennummerAusgeben builds it and OnClosing saves it
		/// only if the batch field still contains exactly this number.
		/// </summary>
		private WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha aktuellecharge;
		/// <summary>
		/// True when an existing object is edited; it suppresses the batch number proposal both
		/// here and in OnClosing.
		/// </summary>
		private bool bearbeiten;
		private WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung einrichtung;
		private bool istEinkauf;
		private bool istBeistellung;

		#region Konstruktoren und Destruktoren

		/// <summary>
		/// richtet ein EinkaufObjektDialog-Fenster ein
		/// </summary>
		public EinkaufObjektDialog(Belege.Interfaces.IArtikelPosition Pos, IPositionsEinzelObjekt Obj, bool IstEinkauf, bool IstBeistellung, bool Bearbeiten)
			: base()
		{
			InitializeComponent();

			pos = Pos;
			obj = Obj;
			tbSeriennummer.Text = obj.Serial;
			bearbeiten = Bearbeiten;
			
			// The flag passed by the caller is widened: a purchase document type makes this true
			// even when IstEinkauf is false.
			istEinkauf = IstEinkauf || WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp);
			istBeistellung = IstBeistellung;
			aktuellecharge = new WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha(WindowsControlLibrary.LaufendeNummern.NummerTyp.Chargennummer, "", "", false);
			// Must be loaded before the batch proposal below, which reads ChargenNrVorschlag from
			// it.
			einrichtung = Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
			// Chargennummer ist default BasisArtikel.Chargenverwaltung, aber ein default auf 'keine Chargennummer' ist für die Anzeige wenig sinnvoll
			// evtl. kam bei Ersterfassung aber auch eine aus dem Artikel
			tbChargennummer.Text = (!bearbeiten && Pos.ChargenNrVerw != Artikel.Artikelstamm.ChargenNrVerw.Keine && einrichtung.ChargenNrVorschlag &&
				(istEinkauf || Pos.Artikel.BasisArtikel.NegativbestandZulassen)) ?
				ChargennummerAusgeben() : obj.Charge;

			// A stored count of zero is shown as 1; the count is forced back to 0 further down
			// when the position has no batch handling.
			tbEtikettCharge.Value = obj.EtikettenProCharge == 0 ? 1 : obj.EtikettenProCharge;
			tbZeichnungsnummer.Text = obj.Zeichnungsnummer;
			tbVersion.Text = obj.Version;
			tbBemerkungen.Text = obj.Bemerkungen;
			tbBezeichnung.Text = obj.Bezeichnung;
			tbEK.Value = obj.EKP;
			dateEinkauf.ZephirValue = obj.EinkaufsDatum;
			dateHerstellung.ZephirValue = obj.HerstellungsDatum;
			dateVerfall.ZephirValue = obj.VerfallsDatum;
			ucLieferant.Typ = FiBuModul.Base.LieferantenTyp.Lieferant;
			ucLieferant.Lieferant = obj.Lieferant;
			ucHersteller.Typ = FiBuModul.Base.LieferantenTyp.Hersteller;
			ucHersteller.Lieferant = obj.Hersteller;
			// The number format gets the configured count of decimal places appended, so a setting
			// of 3 gives "n3".
			tbMenge.Format = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
			// In purchase cases the price shown is the position's net purchase price and is
			// locked, replacing the object's own price set just above.
			if (istEinkauf)
			{
				tbEK.Protected = true;
				tbEK.Value = pos.EinzelNettoEKP;
				lblPreis.Text = "Einkaufspreis";
			}
			// Provisions hide price and purchase date, but OnClosing still writes both control
			// values back to the object.
			if (istBeistellung)
			{
				tbEK.Visible = false;
				label1.Visible = false;
                lblPreis.Visible = false;
                dateEinkauf.Visible = false;
			}

			// Records whether an earlier field has already taken focus; later sections move focus
			// and the search button only while this is still false.
			bool wichtigesFeldNichtGesperrt = false;

			if (pos.SerialBehandlung == SerialBehandlung.Keine)
			{
				decimal posMenge = pos.GetMaximaleObjektMengeUmrechnung();
				// Example: a maximum of 10, objects totalling 7 and this object holding 3 give a
				// rest of 3. For a base position or a follow-up object the object's own 3 is added
				// back, so the allowed range becomes 0 to 6. A negative rest such as -2 gives the
				// range -2 to 0.
				decimal restmenge = posMenge - pos.EinzelObjekte.GesamtMenge;
				if (pos is Belege.Base.BasisArtikelPosition || obj is FolgePositionsObjekt) // bei Folgebelegen: Folgebelege können auch serielle Einzelobjekte haben, aber auch Einzelobjekte, die bearbeitet werden, dürfen diese enthalten... und dann macht deren Übergabe von Folgebeleg an Basisbeleg und wieder zurück Probleme
				{
					restmenge += obj.Menge;
				}
				tbMenge.MinValue = Math.Min(0, restmenge);
				tbMenge.MaxValue = Math.Max(0, restmenge);
				tbMenge.Value = obj.Menge;
				laSeriennummer.Enabled = false;
				tbSeriennummer.Protected = true;
				laSeriennummer.Visible = false;
				tbSeriennummer.Visible = false;
				// The serial row is hidden here, so the search button moves up to the batch row.
				buSuchen.Location = new Point(buSuchen.Location.X, tbChargennummer.Location.Y);

				if (pos is Belege.Base.BasisArtikelPosition)
				{
					artikel = (pos as Belege.Base.BasisArtikelPosition).Artikel;
					lagerPlatzFührung = artikel.BasisArtikel.LagerplatzFührung;
					cobLagerplatz.Protected = !lagerPlatzFührung;
				}
				else
				{
                    this.cobLagerplatz.Protected = true;
                }
            }
			else
			{
				// With serial handling each object counts as one unit: quantity, minimum and
				// maximum all become the sign of the position quantity, that is 1, -1 or 0.
				tbMenge.MinValue = tbMenge.MaxValue = tbMenge.Value = Math.Sign(pos.Menge);
				// A supplier article with a linked master article takes precedence over the
				// position's own article.
				if (pos.LieferantenartikelID > 0 && pos.Lieferantenartikel.Artikel != null)
				{
					artikel = pos.Lieferantenartikel.Artikel;
				}
				else if (pos.Artikel != null)
				{
					artikel = pos.Artikel;
				}

				if (artikel != null && artikel.BasisArtikel != null)
				{
					Artikel.Artikelstamm.BasisArtikel ba = artikel.BasisArtikel;
					this.labelEinheit.Text = ba.VKEinheit;
					if (pos.LieferantenartikelID > 0 && pos.Lieferantenartikel.Artikel != null)
					{
						this.labelEinheit.Text += " (" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Stammartikel") + " " + artikel.Artikelnummer + ")";
					}
					else if (ba.VKEinheit == ba.EKEinheit && ba.FaktorEkZuVK != 1)
					{
						// The sales marker is appended only when sales and purchase units share a
						// name but the conversion factor is not 1, where the unit name alone would
						// be ambiguous.
						this.labelEinheit.Text += " (" + WindowsControlLibrary.Globalization.Sprachtools.Translate("VK") + ")";
					}
					
					lagerPlatzFührung = ba.LagerplatzFührung;
					cobLagerplatz.Protected = !lagerPlatzFührung;
				}
				else
				{
					cobLagerplatz.Protected = true;
				}
				// The serial field gets focus, and the flag stops the batch and drawing-number
				// sections from taking it.
				ActiveControl = tbSeriennummer;
				wichtigesFeldNichtGesperrt = true;
			}

			// When the quantity is not to be shown, its value is still forced to the sign of the
			// position quantity, because OnClosing writes tbMenge back to the object.
			if (!Belege.Base.PositionsToolkit.ObjektMengeAnzeigen(pos))
			{
				tbMenge.Value = Math.Sign(pos.Menge);
				laMenge.Enabled = false;
				tbMenge.Protected = true;
				laMenge.Visible = false;
				tbMenge.Visible = false;
				labelEinheit.Visible = false;
				// The search button moves to the batch row only if the serial row is hidden as
				// well.
				if (!wichtigesFeldNichtGesperrt) buSuchen.Location = new Point(buSuchen.Location.X, tbChargennummer.Location.Y);
			}
			else
			{
				wichtigesFeldNichtGesperrt = true;
				// The quantity field takes focus even over the serial field chosen earlier.
				ActiveControl = tbMenge;
			}

			//je nach Chargenbehandlung Chargenmerkmale (Chargennummer, Etiketten pro Charge) deaktivieren
			if (pos.ChargenBehandlung == ChargenBehandlung.Keine)
			{
				this.laChargennummer.Enabled = false;
				this.tbChargennummer.Protected = true;
				this.laEtikettCharge.Enabled = false;
				this.tbEtikettCharge.Protected = true;
				// This zero is what OnClosing stores as labels per batch for positions without
				// batch handling.
				tbEtikettCharge.Value = 0;
				// Without a batch row, the search button moves to the drawing-number row, unless a
				// serial or quantity row already holds it.
				if (!wichtigesFeldNichtGesperrt) buSuchen.Location = new Point(buSuchen.Location.X, tbZeichnungsnummer.Location.Y);
			}
			else if (!wichtigesFeldNichtGesperrt)
			{
				wichtigesFeldNichtGesperrt = true;
				ActiveControl = tbChargennummer;
			}

			//je nach Zeichnungsnummernbehandlung Zeichnungsnummern deaktivieren
			if (pos.ZeichnungsnummerBehandlung == ZeichnungsnummerBehandlung.Keine)
			{
				this.laZeichnungsnummer.Enabled = false;
				this.tbZeichnungsnummer.Protected = true;
				this.laVersion.Visible = false;
				this.tbVersion.Visible = false;
				this.laVersion.Enabled = false;
				this.tbVersion.Protected = true;
			}
			else if (!wichtigesFeldNichtGesperrt)
			{
				ActiveControl = tbZeichnungsnummer;
			}

			if (pos is Belege.Base.FolgeArtikelPosition)
			{
				// Follow-up positions are shown read-only.
				SetEditable(this, false);
			}
			else if(obj.RechnungsrestMenge != obj.Menge || obj.RestMenge != obj.Menge)
			{
				// An object whose remaining quantity or remaining invoice quantity differs from
				// its quantity has already been partly used further on, so it is also read-only.
				SetEditable(this, false);
			}

			buSuchen.SetCompanion(nummernsuchpanel);

			//Lagerplatz
			if (istBeistellung) //Beistellung
			{
				// A provision allows exactly one storage type: the supplier provision store in
				// purchase cases, the customer provision store otherwise.
				ucLagerPicker.ZulässigeLagerTypen.Clear();
				ucLagerPicker.ZulässigeLagerTypen.Add(istEinkauf ? WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenbeistelllager : WaWi.Artikel.Lagerverwaltung.LagerTyp.Kundenbeistelllager);
			}



			// Without a stored place the area is cleared and the place list stays empty, because
			// InitLagerplätze is not called on this branch.
			if (obj.Lagerplatz == null)
			{
				ucLagerPicker.LagerBereich = null;
			}
			else
			{
				Artikel.Lagerverwaltung.LagerBereich bereich = obj.Lagerplatz.LagerBereich;
				ucLagerPicker.LagerBereich = bereich;
				//wenn EK auf und ein Hilfslager, dann true
				ucLagerPicker.Protected = Artikel.Lagerverwaltung.LagerBereich.IstHilfslager(bereich);
				// Must run after the area is set, since InitLagerplätze reads
				// ucLagerPicker.LagerBereich.
				InitLagerplätze();
				// A default place is shown as no selection; OnClosing then falls back to the
				// picker's own place.
				if (obj.Lagerplatz.IsDefault)
				{
					cobLagerplatz.SelectedIndex = -1;
				}
				else if (cobLagerplatz.Items.Contains(obj.Lagerplatz))
				{
					cobLagerplatz.SelectedItem = obj.Lagerplatz;
				}
				else
				{
					// A place that is not among those offered for the article is added, so that it
					// can still be shown as selected.
					cobLagerplatz.SelectedIndex = cobLagerplatz.Items.Add(obj.Lagerplatz);
				}
			}
		}

		/// <summary>
		/// Rebuilds the place list from the current area and the article, then sets the selection
		/// back to the item chosen before. Without place management or without an area, the list
		/// stays empty.
		/// </summary>
		private void InitLagerplätze()
		{
			object tempItem = cobLagerplatz.SelectedItem;
			cobLagerplatz.Items.Clear();
			if (lagerPlatzFührung && ucLagerPicker.LagerBereich != null)
			{
				cobLagerplatz.Items.AddRange(ucLagerPicker.LagerBereich.LagerplätzeFürArtikel(artikel).ToArray());
			}
			cobLagerplatz.SelectedItem = tempItem;
		}

		/// <summary>
		/// gibt die jeweils nächste verfügbare Chargennummer aus
		/// wird nur einmal beim ersten Öffnen bei Einkauf angewendet
		/// bei Rücksprung von Belegzeile ohne Speichern (=Verwerfung) sollte ein einmaliges Neuausgeben möglich sein
		/// </summary>
		private string ChargennummerAusgeben()
		{
			// The date comes from the database connection, not from the local clock.
			DatabaseLibrary.ZephirDate datum = new DatabaseLibrary.ZephirDate(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate());

			string Tag;
			string Monat;
			string Jahr;
			string aktDatum;
			int Folgenr;

			Tag = datum.Date.Day.ToString();
			Monat = datum.Date.Month.ToString();
			Jahr = datum.Date.Year.ToString();
			aktDatum = "";

			if (Tag.Length == 1)
			{
				Tag = "0" + Tag;
			}

			if (Monat.Length == 1)
			{
				Monat = "0" + Monat;
			}

			// This branch and the end of the method start a new series with sequence 001. Example:
			// day 5 and month 3 give "05", "03" and then 0503YYYY001 for a four-digit year YYYY.
			if (aktuellecharge.Nummer.Length == 1)
			{
				aktuellecharge.Nummer = Tag + Monat + Jahr + "001";
				return aktuellecharge.Nummer;
			}

			// The first eight characters hold the date part, DDMMYYYY. If they differ from today,
			// the series restarts at 001 below.
			aktDatum = aktuellecharge.Nummer.Substring(0, 8);
			if (aktDatum == Tag + Monat + Jahr)
			{
				// Characters 8 to 10 hold the sequence. For example, 009 becomes 10 and is padded
				// to "010". From 999 on, the number is appended unpadded, so 1000 makes the batch
				// number 12 characters long.
				Folgenr = Convert.ToInt32(aktuellecharge.Nummer.Substring(8, 3));
				Folgenr++;
				if (Folgenr.ToString().Length == 1)
				{
					aktuellecharge.Nummer = Tag + Monat + Jahr + "00" + Folgenr;
				}
				else if (Folgenr.ToString().Length == 2)
				{
					aktuellecharge.Nummer = Tag + Monat + Jahr + "0" + Folgenr;
				}
				else
				{
					aktuellecharge.Nummer = Tag + Monat + Jahr + Folgenr;
				}
				return aktuellecharge.Nummer;
			}

			aktuellecharge.Nummer = Tag + Monat + Jahr + "001";
			return aktuellecharge.Nummer;
		}

		#region Form-Eventhandler

		private void buSuchen_Click(object sender, System.EventArgs e)
		{
			// Opens the search form for the current user; the form is disposed when this block
			// ends.
			using (WaWi.Artikel.Serials.SerialSuchFormular suche = new WaWi.Artikel.Serials.SerialSuchFormular(WindowsControlLibrary.Benutzerverwaltung.User.Current, true, false))
			{
                // Only with an article on the position is the stock search preset with the current
                // serial and batch text.
                if (obj.Position.ArtikelID != 0)
                {
                    Artikel.Artikelstamm.Artikel art = Artikel.Artikelstamm.Artikel.Load(obj.Position.ArtikelID);
                    suche.LagerSuche(art, this.tbSeriennummer.Text, this.tbChargennummer.Text);
                }

				//Suchmaske anzeigen
				if (suche.ShowDialog(this.FindForm()) == DialogResult.OK)
				{
					// When any result kind is present, the serial field is cleared once before
					// the results are appended.
					if (suche.SuchergebnisObjekt != null || suche.LagereinzelObjekt != null)
					{
						tbSeriennummer.Text = "";
					}

					if (suche.SuchergebnisObjekt != null)
					{
						// Serial numbers of all results are joined with ";", for example "A;B;C".
						// Batch, drawing number, version and the stock data are overwritten by
						// each result, so the last result wins. Quantity is set to its maximum.
						for (int i = 0; i < suche.SuchergebnisObjektListe.Count; i++)
						{
							if (i == suche.SuchergebnisObjektListe.Count - 1)
							{
								tbSeriennummer.Text += suche.SuchergebnisObjektListe[i].Serial;
							}
							else
							{
								tbSeriennummer.Text += suche.SuchergebnisObjektListe[i].Serial + ";";
							}

							tbChargennummer.Text = suche.SuchergebnisObjektListe[i].Charge;
							tbZeichnungsnummer.Text = suche.SuchergebnisObjektListe[i].Zeichnungsnummer;
							tbVersion.Text = suche.SuchergebnisObjektListe[i].Version;
							tbMenge.Value = tbMenge.MaxValue;
							
							if (suche.SuchergebnisObjektListe[i] is Artikel.Serials.LagerObjekt)
							{
								// Stock results are reloaded by their ID to take over remarks,
								// price, dates, supplier and manufacturer.
								Artikel.Lagerverwaltung.LagerEinzelobjekt lagerobj = new Artikel.Lagerverwaltung.LagerEinzelobjekt(((Artikel.Serials.LagerObjekt)suche.SuchergebnisObjektListe[i]).LagerObjektID);

								tbBemerkungen.Text = lagerobj.Bemerkungen;
								tbBezeichnung.Text = lagerobj.Bezeichnung;
								tbEK.Value = lagerobj.EKP;
								dateEinkauf.ZephirValue = lagerobj.EinkaufsDatum;
								dateHerstellung.ZephirValue = lagerobj.HerstellungsDatum;
								dateVerfall.ZephirValue = lagerobj.VerfallsDatum;
								ucLieferant.Lieferant = lagerobj.Lieferant;
								ucHersteller.Lieferant = lagerobj.Hersteller;




								Artikel.Lagerverwaltung.LagerPlatz platz = Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lagerobj.LagerplatzID);
								// The storage place is taken over only in purchase cases or
								// outside provisions, and never from an auxiliary store.
								if (istEinkauf || !istBeistellung)
								{
									if (platz != null && !Artikel.Lagerverwaltung.LagerBereich.IstHilfslager(platz.LagerBereich))
									{
										ucLagerPicker.LagerBereich = platz.LagerBereich;
										if (!cobLagerplatz.Items.Contains(platz)) cobLagerplatz.Items.Add(platz);
										if (platz.IsDefault)
										{
											cobLagerplatz.SelectedIndex = -1;
										}
										else if (cobLagerplatz.Items.Contains(platz))
										{
											cobLagerplatz.SelectedItem = platz;
										}
										else
										{
											cobLagerplatz.SelectedIndex = cobLagerplatz.Items.Add(platz);
										}
									}
								}
							}

						}
					}

					// This result kind replaces serial, batch and drawing number. Each is joined
					// with ";", skipping empty entries except the last. For example, serials "A",
					// "" and "C" give "A;C".
					if (suche.LagereinzelObjekt != null)
					{
						tbSeriennummer.Text = "";
						tbChargennummer.Text = "";
						tbZeichnungsnummer.Text = "";
						
						for (int i = 0; i < suche.LagereinzelObjektListe.Count; i++)
						{
							if (i == suche.LagereinzelObjektListe.Count - 1)
							{
								tbSeriennummer.Text += suche.LagereinzelObjektListe[i].Serial;
							}
							else if (!string.IsNullOrEmpty(suche.LagereinzelObjektListe[i].Serial))
							{
								tbSeriennummer.Text += suche.LagereinzelObjektListe[i].Serial + ";";
							}

							if (i == suche.LagereinzelObjektListe.Count - 1)
							{
								tbChargennummer.Text += suche.LagereinzelObjektListe[i].Charge;
							}
							else if (!string.IsNullOrEmpty(suche.LagereinzelObjektListe[i].Charge))
							{
								tbChargennummer.Text += suche.LagereinzelObjektListe[i].Charge + ";";
							}

							if (i == suche.LagereinzelObjektListe.Count - 1)
							{
								tbZeichnungsnummer.Text += suche.LagereinzelObjektListe[i].Zeichnungsnummer;
							}
							else if (!string.IsNullOrEmpty(suche.LagereinzelObjektListe[i].Zeichnungsnummer))
							{
								tbZeichnungsnummer.Text += suche.LagereinzelObjektListe[i].Zeichnungsnummer + ";";
							}

							tbVersion.Text = suche.LagereinzelObjektListe[i].Version;
							tbMenge.Value = tbMenge.MaxValue;
							tbBemerkungen.Text = suche.LagereinzelObjektListe[i].Bemerkungen;
							tbBezeichnung.Text = suche.LagereinzelObjektListe[i].Bezeichnung;
							tbEK.Value = suche.LagereinzelObjektListe[i].EKP;
							dateEinkauf.ZephirValue = suche.LagereinzelObjektListe[i].EinkaufsDatum;
							dateHerstellung.ZephirValue = suche.LagereinzelObjektListe[i].HerstellungsDatum;
							dateVerfall.ZephirValue = suche.LagereinzelObjektListe[i].VerfallsDatum;
							ucLieferant.Lieferant = suche.LagereinzelObjektListe[i].Lieferant;
							ucHersteller.Lieferant = suche.LagereinzelObjektListe[i].Hersteller;

							// The same rule as for the other result kind decides whether the
							// object's storage place is taken over.
							if ((istEinkauf || !istBeistellung) && !Artikel.Lagerverwaltung.LagerBereich.IstHilfslager(suche.LagereinzelObjektListe[i].Lagerplatz.LagerBereich))
							{
								ucLagerPicker.LagerBereich = suche.LagereinzelObjektListe[i].Lagerplatz.LagerBereich;
								if (!cobLagerplatz.Items.Contains(suche.LagereinzelObjektListe[i].Lagerplatz)) cobLagerplatz.Items.Add(suche.LagereinzelObjektListe[i].Lagerplatz);
								if (suche.LagereinzelObjektListe[i].Lagerplatz.IsDefault)
								{
									cobLagerplatz.SelectedIndex = -1;
								}
								else if (cobLagerplatz.Items.Contains(suche.LagereinzelObjektListe[i].Lagerplatz))
								{
									cobLagerplatz.SelectedItem = suche.LagereinzelObjektListe[i].Lagerplatz;
								}
								else
								{
									cobLagerplatz.SelectedIndex = cobLagerplatz.Items.Add(suche.LagereinzelObjektListe[i].Lagerplatz);
								}
							}
						}
					}
				}
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Only OK triggers checks and write-back; any other result closes without touching the
			// object.
			if (DialogResult == DialogResult.OK)
			{
				try
				{

					// The proposed batch number is saved only if it is still unchanged in the
					// field, so the sequence advances only for proposals actually used.
					if (!bearbeiten && pos.ChargenNrVerw != Artikel.Artikelstamm.ChargenNrVerw.Keine && einrichtung.ChargenNrVorschlag && tbChargennummer.Text == aktuellecharge.Nummer)
					{
						if (istEinkauf || pos.Artikel.BasisArtikel.NegativbestandZulassen)
						{
							aktuellecharge.Save();
						}
					}

					// The place is null when no area is chosen. Otherwise it is the selected list
					// entry, or the picker's own place when nothing is selected, as in the
					// default-place case.
					Artikel.Lagerverwaltung.LagerPlatz platz = ucLagerPicker.LagerBereich == null ? null : cobLagerplatz.SelectedItem != null ? (Artikel.Lagerverwaltung.LagerPlatz)cobLagerplatz.SelectedItem : ucLagerPicker.Lagerplatz;

					string fehlermeldung;
					// The check returns an error code and message; the code picks which of the
					// serial, batch or drawing-number fields receives focus.
					SCNFehlercode bestätigt = PositionsObjekteControl.CheckOK(pos, obj, platz,
						this.tbSeriennummer.Text, this.tbChargennummer.Text, this.tbZeichnungsnummer.Text, out fehlermeldung);
					if (bestätigt != SCNFehlercode.Keine)
					{
						WindowsControlLibrary.Misc.ZephirEvents.Notification(fehlermeldung);
						if (bestätigt == SCNFehlercode.SN)
						{
							tbSeriennummer.Focus();
						}
						else if (bestätigt == SCNFehlercode.CN)
						{
							tbChargennummer.Focus();
						}
						else if (bestätigt == SCNFehlercode.ZN)
						{
							tbZeichnungsnummer.Focus();
						}
						// Cancelling keeps the dialog open so the user can correct the input.
						e.Cancel = true;
					}
					else
					{
						//Lagerplatz
						obj.Lagerplatz = platz;
						// The object is changed only after the check has passed, field by field
						// from the controls.
						obj.Menge = tbMenge.Value;
						obj.Bemerkungen = tbBemerkungen.Text;
						obj.Bezeichnung = tbBezeichnung.Text;
						obj.EKP = tbEK.Value;
						obj.EinkaufsDatum = dateEinkauf.ZephirValue;
						obj.HerstellungsDatum = dateHerstellung.ZephirValue;
						obj.VerfallsDatum = dateVerfall.ZephirValue;
						obj.Lieferant = ucLieferant.Lieferant;
						obj.Hersteller = ucHersteller.Lieferant;
						obj.Zeichnungsnummer = tbZeichnungsnummer.Text;
						obj.Version = tbVersion.Text;
						obj.Serial = tbSeriennummer.Text;
						obj.Charge = tbChargennummer.Text;
						obj.EtikettenProCharge = tbEtikettCharge.Value;
						// Validation across all objects of the position can throw an
						// ApplicationException, which is shown below and also keeps the dialog
						// open.
						pos.EinzelObjekte.Validate();
					}
				}
				catch (ApplicationException ex)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
					e.Cancel = true;
				}
			}
			base.OnClosing(e);
		}

		private void ucLagerPicker_ContentChanged(object sender, EventArgs e)
		{
			// A change of area rebuilds the list of places offered for it.
			InitLagerplätze();
		}

		#endregion

		/// <summary>
		/// Releases the resources used by the Form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}
		#endregion // Konstruktoren und Destruktoren

		#region Vom Komponenten-Designer generierter Code

		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblPreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEK;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateEinkauf;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVerfall;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateHerstellung;
		private Geschäftspartner.LieferantenPicker ucLieferant;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbChargennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private Geschäftspartner.LieferantenPicker ucHersteller;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMenge;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbZeichnungsnummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeichnungsnummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVersion;
		private WindowsControlLibrary.BaseControls.ZephirLabel laVersion;
		private System.Windows.Forms.Panel nummernsuchpanel;
		private WindowsControlLibrary.SpecialControls.ZephirSuchButton buSuchen;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Declared protected, unlike the other controls, so that derived dialogs can reach the
		/// place list and the area picker.
		/// </summary>
		protected WindowsControlLibrary.BaseControls.ZephirComboBox cobLagerplatz;
		protected WaWi.Artikel.Lagerverwaltung.LagerPicker ucLagerPicker;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLager;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLagerPlatz;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelEinheit;
		private WindowsControlLibrary.BaseControls.ZephirLabel laChargennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEtikettCharge;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbEtikettCharge;

		/// <summary>
		/// Initializes the UI-components.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.tbEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.dateEinkauf = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateVerfall = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateHerstellung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lblPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSeriennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbChargennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laChargennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nummernsuchpanel = new System.Windows.Forms.Panel();
            this.buSuchen = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
            this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVersion = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.labelEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.laLagerPlatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laLager = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laEtikettCharge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbEtikettCharge = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.ucLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
            this.ucHersteller = new WaWi.Geschäftspartner.LieferantenPicker();
            this.ucLagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.nummernsuchpanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(464, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(376, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 514);
            this.buttonPanel.Size = new System.Drawing.Size(546, 40);
            // 
            // tbEK
            // 
            this.tbEK.BackColor = System.Drawing.SystemColors.Window;
            this.tbEK.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEK.Location = new System.Drawing.Point(128, 280);
            this.tbEK.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbEK.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbEK.Name = "tbEK";
            this.tbEK.Size = new System.Drawing.Size(86, 21);
            this.tbEK.TabIndex = 7;
            this.tbEK.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.AcceptsReturn = true;
            this.tbBemerkungen.AcceptsTab = true;
            this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(128, 377);
            this.tbBemerkungen.MaxLength = 255;
            this.tbBemerkungen.Multiline = true;
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkungen.Size = new System.Drawing.Size(400, 117);
            this.tbBemerkungen.TabForwardHandling = false;
            this.tbBemerkungen.TabIndex = 17;
            // 
            // dateEinkauf
            // 
            this.dateEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEinkauf.Location = new System.Drawing.Point(442, 216);
            this.dateEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEinkauf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateEinkauf.Name = "dateEinkauf";
            this.dateEinkauf.Size = new System.Drawing.Size(87, 21);
            this.dateEinkauf.TabIndex = 11;
            // 
            // dateVerfall
            // 
            this.dateVerfall.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVerfall.Location = new System.Drawing.Point(285, 216);
            this.dateVerfall.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVerfall.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateVerfall.Name = "dateVerfall";
            this.dateVerfall.Size = new System.Drawing.Size(87, 21);
            this.dateVerfall.TabIndex = 3;
            // 
            // dateHerstellung
            // 
            this.dateHerstellung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateHerstellung.Location = new System.Drawing.Point(128, 216);
            this.dateHerstellung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateHerstellung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateHerstellung.Name = "dateHerstellung";
            this.dateHerstellung.Size = new System.Drawing.Size(87, 21);
            this.dateHerstellung.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(388, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 21);
            this.label1.TabIndex = 10;
            this.label1.Text = "Einkauf";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(238, 216);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = "Verfall";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 216);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 21);
            this.label3.TabIndex = 0;
            this.label3.Text = "Herstellung";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 381);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 21);
            this.label4.TabIndex = 16;
            this.label4.Text = "Bemerkungen";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPreis
            // 
            this.lblPreis.Location = new System.Drawing.Point(8, 280);
            this.lblPreis.Name = "lblPreis";
            this.lblPreis.Size = new System.Drawing.Size(120, 21);
            this.lblPreis.TabIndex = 6;
            this.lblPreis.Text = "Selbstkostenpreis";
            this.lblPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(128, 250);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(400, 21);
            this.tbBezeichnung.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 250);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 21);
            this.label7.TabIndex = 4;
            this.label7.Text = "Bezeichnung";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 314);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(120, 21);
            this.label8.TabIndex = 12;
            this.label8.Text = "Lieferant";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laSeriennummer
            // 
            this.laSeriennummer.Location = new System.Drawing.Point(0, 0);
            this.laSeriennummer.Name = "laSeriennummer";
            this.laSeriennummer.Size = new System.Drawing.Size(120, 21);
            this.laSeriennummer.TabIndex = 6;
            this.laSeriennummer.Text = "Seriennummer";
            this.laSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSeriennummer
            // 
            this.tbSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSeriennummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbSeriennummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSeriennummer.Location = new System.Drawing.Point(120, 0);
            this.tbSeriennummer.MaxLength = 40;
            this.tbSeriennummer.Name = "tbSeriennummer";
            this.tbSeriennummer.Size = new System.Drawing.Size(380, 21);
            this.tbSeriennummer.TabIndex = 7;
            // 
            // tbChargennummer
            // 
            this.tbChargennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbChargennummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbChargennummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbChargennummer.Location = new System.Drawing.Point(120, 32);
            this.tbChargennummer.MaxLength = 40;
            this.tbChargennummer.Name = "tbChargennummer";
            this.tbChargennummer.Size = new System.Drawing.Size(380, 21);
            this.tbChargennummer.TabIndex = 10;
            // 
            // laChargennummer
            // 
            this.laChargennummer.Location = new System.Drawing.Point(0, 32);
            this.laChargennummer.Name = "laChargennummer";
            this.laChargennummer.Size = new System.Drawing.Size(120, 21);
            this.laChargennummer.TabIndex = 10;
            this.laChargennummer.Text = "Chargennummer";
            this.laChargennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 344);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(120, 21);
            this.label11.TabIndex = 14;
            this.label11.Text = "Hersteller";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tbEtikettCharge);
            this.groupBox1.Controls.Add(this.laEtikettCharge);
            this.groupBox1.Controls.Add(this.nummernsuchpanel);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.ucLieferant);
            this.groupBox1.Controls.Add(this.tbBemerkungen);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbEK);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.lblPreis);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dateHerstellung);
            this.groupBox1.Controls.Add(this.dateVerfall);
            this.groupBox1.Controls.Add(this.dateEinkauf);
            this.groupBox1.Controls.Add(this.ucHersteller);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.ucLagerPicker);
            this.groupBox1.Controls.Add(this.cobLagerplatz);
            this.groupBox1.Controls.Add(this.laLagerPlatz);
            this.groupBox1.Controls.Add(this.laLager);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(543, 516);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // nummernsuchpanel
            // 
            this.nummernsuchpanel.Controls.Add(this.buSuchen);
            this.nummernsuchpanel.Controls.Add(this.laSeriennummer);
            this.nummernsuchpanel.Controls.Add(this.tbSeriennummer);
            this.nummernsuchpanel.Controls.Add(this.laMenge);
            this.nummernsuchpanel.Controls.Add(this.laVersion);
            this.nummernsuchpanel.Controls.Add(this.tbMenge);
            this.nummernsuchpanel.Controls.Add(this.tbZeichnungsnummer);
            this.nummernsuchpanel.Controls.Add(this.tbChargennummer);
            this.nummernsuchpanel.Controls.Add(this.laZeichnungsnummer);
            this.nummernsuchpanel.Controls.Add(this.tbVersion);
            this.nummernsuchpanel.Controls.Add(this.laChargennummer);
            this.nummernsuchpanel.Controls.Add(this.labelEinheit);
            this.nummernsuchpanel.Location = new System.Drawing.Point(8, 24);
            this.nummernsuchpanel.Name = "nummernsuchpanel";
            this.nummernsuchpanel.Size = new System.Drawing.Size(520, 88);
            this.nummernsuchpanel.TabIndex = 24;
            // 
            // buSuchen
            // 
            this.buSuchen.Location = new System.Drawing.Point(500, 0);
            this.buSuchen.Name = "buSuchen";
            this.buSuchen.Size = new System.Drawing.Size(19, 21);
            this.buSuchen.TabIndex = 9;
            this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
            // 
            // laMenge
            // 
            this.laMenge.Location = new System.Drawing.Point(0, 0);
            this.laMenge.Name = "laMenge";
            this.laMenge.Size = new System.Drawing.Size(120, 24);
            this.laMenge.TabIndex = 4;
            this.laMenge.Text = "Menge";
            this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laVersion
            // 
            this.laVersion.Location = new System.Drawing.Point(322, 64);
            this.laVersion.Name = "laVersion";
            this.laVersion.Size = new System.Drawing.Size(52, 21);
            this.laVersion.TabIndex = 3;
            this.laVersion.Text = "Version";
            this.laVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMenge
            // 
            this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
            this.tbMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMenge.Location = new System.Drawing.Point(120, 0);
            this.tbMenge.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.tbMenge.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new System.Drawing.Size(96, 21);
            this.tbMenge.TabIndex = 8;
            this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZeichnungsnummer
            // 
            this.tbZeichnungsnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZeichnungsnummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbZeichnungsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeichnungsnummer.Location = new System.Drawing.Point(120, 64);
            this.tbZeichnungsnummer.MaxLength = 40;
            this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
            this.tbZeichnungsnummer.Size = new System.Drawing.Size(192, 21);
            this.tbZeichnungsnummer.TabIndex = 11;
            // 
            // laZeichnungsnummer
            // 
            this.laZeichnungsnummer.Location = new System.Drawing.Point(0, 64);
            this.laZeichnungsnummer.Name = "laZeichnungsnummer";
            this.laZeichnungsnummer.Size = new System.Drawing.Size(120, 21);
            this.laZeichnungsnummer.TabIndex = 1;
            this.laZeichnungsnummer.Text = "Zeichnungsnummer";
            this.laZeichnungsnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVersion
            // 
            this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(376, 64);
            this.tbVersion.MaxLength = 40;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Size = new System.Drawing.Size(144, 21);
            this.tbVersion.TabIndex = 12;
            // 
            // labelEinheit
            // 
            this.labelEinheit.Location = new System.Drawing.Point(220, 0);
            this.labelEinheit.Name = "labelEinheit";
            this.labelEinheit.Size = new System.Drawing.Size(276, 21);
            this.labelEinheit.TabIndex = 13;
            this.labelEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobLagerplatz
            // 
            this.cobLagerplatz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobLagerplatz.Location = new System.Drawing.Point(128, 184);
            this.cobLagerplatz.Name = "cobLagerplatz";
            this.cobLagerplatz.Size = new System.Drawing.Size(400, 23);
            this.cobLagerplatz.TabIndex = 1004;
            // 
            // laLagerPlatz
            // 
            this.laLagerPlatz.Location = new System.Drawing.Point(8, 184);
            this.laLagerPlatz.Name = "laLagerPlatz";
            this.laLagerPlatz.Size = new System.Drawing.Size(67, 21);
            this.laLagerPlatz.TabIndex = 1003;
            this.laLagerPlatz.Text = "Lagerplatz";
            this.laLagerPlatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laLager
            // 
            this.laLager.Location = new System.Drawing.Point(8, 152);
            this.laLager.Name = "laLager";
            this.laLager.Size = new System.Drawing.Size(42, 21);
            this.laLager.TabIndex = 1001;
            this.laLager.Text = "Lager";
            this.laLager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laEtikettCharge
            // 
            this.laEtikettCharge.Location = new System.Drawing.Point(8, 121);
            this.laEtikettCharge.Name = "laEtikettCharge";
            this.laEtikettCharge.Size = new System.Drawing.Size(120, 21);
            this.laEtikettCharge.TabIndex = 1005;
            this.laEtikettCharge.Text = "Etiketten pro Charge";
            this.laEtikettCharge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEtikettCharge
            // 
            this.tbEtikettCharge.Location = new System.Drawing.Point(128, 121);
            this.tbEtikettCharge.MaxLength = 10;
            this.tbEtikettCharge.MinValue = 0;
            this.tbEtikettCharge.Name = "tbEtikettCharge";
            this.tbEtikettCharge.Size = new System.Drawing.Size(121, 21);
            this.tbEtikettCharge.TabIndex = 1006;
            this.tbEtikettCharge.Value = 1;
            // 
            // ucLieferant
            // 
            this.ucLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucLieferant.InStaffelpreiseRabatte = false;
            this.ucLieferant.Location = new System.Drawing.Point(128, 314);
            this.ucLieferant.Name = "ucLieferant";
            this.ucLieferant.Size = new System.Drawing.Size(400, 21);
            this.ucLieferant.TabIndex = 13;
            // 
            // ucHersteller
            // 
            this.ucHersteller.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucHersteller.InStaffelpreiseRabatte = false;
            this.ucHersteller.Location = new System.Drawing.Point(128, 346);
            this.ucHersteller.Name = "ucHersteller";
            this.ucHersteller.Size = new System.Drawing.Size(400, 21);
            this.ucHersteller.TabIndex = 15;
            // 
            // ucLagerPicker
            // 
            this.ucLagerPicker.AllowEmpty = false;
            this.ucLagerPicker.LagerAuswahlAusInventur = false;
            this.ucLagerPicker.Location = new System.Drawing.Point(128, 152);
            this.ucLagerPicker.Name = "ucLagerPicker";
            this.ucLagerPicker.Size = new System.Drawing.Size(400, 21);
            this.ucLagerPicker.TabIndex = 1002;
            this.ucLagerPicker.ContentChanged += new System.EventHandler(this.ucLagerPicker_ContentChanged);
            // 
            // EinkaufObjektDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(546, 554);
            this.Controls.Add(this.groupBox1);
            this.Name = "EinkaufObjektDialog";
            this.Text = "Serien/Chargen-Objekt";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.nummernsuchpanel.ResumeLayout(false);
            this.nummernsuchpanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
