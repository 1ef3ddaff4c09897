/*
 * Shows the rows of a document query in a virtual list: each row is turned into cells and a status
 * image by the QueryItem handler. Callers set IsVerkauf first, then call FillListView with a
 * select statement. FillListView stores the setup lead time and the database date, then hands the
 * query to the base Init. The row handler and GetBelegStatus read those two fields to get a status
 * from Belege.GetBelegStatus, and the handler maps that status to one of the eight images.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Belege.BaseGUI
{
	[System.ComponentModel.DesignerCategory("Form")]
	public class BelegeListView : ZephirVirtualListView
	{
		/// <summary>
		/// Positions in imageList, which is loaded with eight images numbered 0 to 7; QueryItem
		/// assigns these to ImageIndex, and -1 means no image.
		/// </summary>
		public const int ImageIndexGW = 0;
		public const int ImageIndexYW = 1;
		public const int ImageIndexGR = 2;
		public const int ImageIndexYR = 3;
		public const int ImageIndexWR = 4;
		public const int ImageIndexGG = 5;
		public const int ImageIndexWG = 6;
		public const int ImageIndexYG = 7;

		/// <summary>
		/// Date read from the database in FillListView; status calculation and the due-date checks
		/// for offers compare against it.
		/// </summary>
		private DateTime currentDate;
		private bool ersterAufruf;
		private bool isVerkauf;
		/// <summary>
		/// Lead time from the setup, chosen by IsVerkauf for sales or purchasing on each
		/// FillListView call.
		/// </summary>
		private int LiefererinnerungVorFrist;
		/// <summary>
		/// Indexed by the eTypSchluessel value of invoices; only 0 to 3 are valid indices.
		/// </summary>
		private readonly string[] reKürzel = new string[] { Sprachtools.Translate("RE") , Sprachtools.Translate("TSR"), Sprachtools.Translate("SRE"), Sprachtools.Translate("ABR") };

		private System.ComponentModel.IContainer components;
		public ColumnHeader chBelegTyp;
		public ColumnHeader chBelegDatum;
		public ColumnHeader chBearbeiter;
		public ColumnHeader chPositionen;
		public ColumnHeader chGesamtWertNetto;
		public ColumnHeader chGesamtWertBrutto;
		public ColumnHeader chProjekt;
		public ColumnHeader chObjektbezeichnung;
		public ColumnHeader chBeschr;
		public ColumnHeader chNummer;
		public ColumnHeader chBezug;
		public ColumnHeader chFirma;
		public ColumnHeader chZahlungsBed;
		public ColumnHeader chFälligkeitsdatum;
		public ColumnHeader chKundennummer;
		public ColumnHeader chBelegnummer2;
		public ColumnHeader chVertrag;
		public ColumnHeader chBestaetigtZum;
		public ColumnHeader chWiedervorlage;
		public ColumnHeader chAngebotsstatus;
		public ColumnHeader chExportiert;
		public ColumnHeader chBezahlt;
		public ColumnHeader chZahlbetrag;
		public ColumnHeader chAuftragschance;
		private ImageList imageList;
		private ColumnHeader chVertreter1;
		private ColumnHeader chVertreter2;
		private ColumnHeader chBetreuer;

		public BelegeListView()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			this.InitializeComponent();
			// With no current user the column types, the row handler and the value mappings are
			// not set up, so rows would not be filled.
			if (User.Current == null) return;

			// Sized from Columns.Count, so InitializeComponent must already have added all
			// columns; columns not set here keep the enum's default value.
			ZephirColumnTypes[] sc = new ZephirColumnTypes[Columns.Count];
			sc[this.chNummer.Index] = ZephirColumnTypes.ZephirString;
			sc[this.chGesamtWertNetto.Index] = ZephirColumnTypes.ZephirPrice;
			sc[this.chGesamtWertBrutto.Index] = ZephirColumnTypes.ZephirPrice;
			sc[this.chBelegDatum.Index] = ZephirColumnTypes.ZephirData_yyyyMMdd;
			sc[this.chFälligkeitsdatum.Index] = ZephirColumnTypes.ZephirData_yyyyMMdd;
			sc[this.chBestaetigtZum.Index] = ZephirColumnTypes.ZephirData_yyyyMMdd;
			sc[this.chPositionen.Index] = ZephirColumnTypes.ZephirNumber;
			sc[this.chWiedervorlage.Index] = ZephirColumnTypes.ZephirData_yyyyMMdd;
			sc[this.chAngebotsstatus.Index] = ZephirColumnTypes.ZephirText;
			sc[this.chExportiert.Index] = ZephirColumnTypes.ZephirText;
			sc[this.chBezahlt.Index] = ZephirColumnTypes.ZephirText;
			sc[this.chZahlbetrag.Index] = ZephirColumnTypes.ZephirPrice;
			sc[this.chAuftragschance.Index] = ZephirColumnTypes.ZephirNumber;
			SetColumnTypes(sc);
			// Each row the base list asks for is filled by BelegeListView_QueryItem.
			QueryItem += this.BelegeListView_QueryItem;

			// Registers value mappings for the Bezug and Typ columns, whose cells show enum texts.
			MappingerstellenEnumwrapper(chBezug.Index, BruttoNetto.GetValues());
			MappingerstellenBelegtypen(chBelegTyp.Index, BelegTypenEnum.GetValues());

			this.ShowGroups = false;
		}

		public bool IsVerkauf
		{
			get { return isVerkauf; }
			set
			{
				isVerkauf = value;
				// Both headers start as placeholders from InitializeComponent and get their real
				// labels here, so set this before showing the list.
				chFirma.Text = isVerkauf ? Sprachtools.Translate("Kunde") : Sprachtools.Translate("Lieferant");
				chKundennummer.Text = isVerkauf ? Sprachtools.Translate("Kundennr.") : Sprachtools.Translate("Lieferantennr.");
			}
		}

		public void FillListView(string Select, string Sortingcolumn, User User)
		{
			// Read again on every fill, so setup changes apply to the next fill.
			LiefererinnerungVorFrist = IsVerkauf ? WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().LiefererinnerungVorFristVerkauf : WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().LiefererinnerungVorFristEinkauf;

			if (ersterAufruf)
			{
				SetSortingColumn(Sortingcolumn, curr_sortDirection >= 0);

				ersterAufruf = true;
			}

			// Both fields are set before Init, so rows rendered through QueryItem use this fill's
			// lead time and date.
			currentDate = User.Current.Datenbankverbindung.GetDate();

			Init(User.Datenbankverbindung, Select, "BelegID", 500);
		}

		/// <summary>
		/// Gibt den Belegstatus zum Datensatz zurück.
		/// </summary>
		/// <param name="RD"></param>
		/// <returns></returns>
		public BelegStatus GetBelegStatus(IDataReaderEx RD)
		{
			// A confirmation due date takes precedence; only when it is null is dateFaellig used
			// as the deadline, the same rule QueryItem applies.
			ZephirDate bestätigungsfrist = RD.GetZephirDate("dateBestFaellig");

			ZephirDate frist = bestätigungsfrist == null ? RD.GetZephirDate("dateFaellig") : bestätigungsfrist;
			return Belege.Base.Belege.GetBelegStatus(currentDate,
				(BelegTyp)RD.GetInt32("belegTyp"),
				LiefererinnerungVorFrist,
				frist,
				RD.GetZephirDate("dateFaellig2"),
				RD.GetBoolean("bVorgangAbgeschlossen"),
				RD.GetBoolean("bBestaetigt"),
				RD.GetBoolean("bWareErhalten"),
				RD.GetBoolean("bLieferfertig"),
				RD.GetBoolean("bLieferfertigIndirekt"));
		}

		/// <summary>
		/// Ändert die Bezeichnung der Spalte "Belegnummer 2" um.
		/// </summary>
		/// <param name="Bez"></param>
		public void SetBelegnummer2Bezeichnung(string Bez)
		{
			// Null or empty restores the translated default label.
			if (Bez == null || Bez == "")
			{
				chBelegnummer2.Text = Sprachtools.Translate("Belegnummer 2");

				return;
			}

			chBelegnummer2.Text = Bez;
		}

		/// <summary>
		/// Writes every cell through the column's Index, so the result does not depend on the order
		/// of columns in AddRange.
		/// </summary>
		private void BelegeListView_QueryItem(ListViewItem Lvi, DataRecordEx RD)
		{
			Lvi.SubItems[this.chBearbeiter.Index].Text = RD.GetString("Bearbeiter");


			//--Belegtyp und Nummer
			BelegTyp belegTyp = (BelegTyp)RD.GetInt32("BelegTyp");
			if (belegTyp == BelegTyp.Rechnung)
			{
				// For example t = 2 gives the translated "SRE", while -1 or 7 falls back to "RE".
				int t = RD.GetInt32("eTypSchluessel");
				Lvi.SubItems[this.chBelegTyp.Index].Text = t >= 0 && t <= 3 ? reKürzel[t] : Sprachtools.Translate("RE");
			}
			else
				Lvi.SubItems[this.chBelegTyp.Index].Text = BelegeToolkit.BelegTypKurzzeichen(belegTyp);

			Lvi.SubItems[this.chNummer.Index].Text = RD.GetString("BelegNummer");

			//--Status
			ZephirDate dateAusgang = RD.GetZephirDate("dateAusgang");
			ZephirDate dateFaellig = RD.GetZephirDate("dateFaellig");
			ZephirDate dateFaellig2 = RD.GetZephirDate("dateFaellig2");
			ZephirDate dateBestFaellig = RD.GetZephirDate("dateBestFaellig");
			bool bestätigt = RD.GetBoolean("bBestaetigt");
			bool rechnungErhalten = RD.GetBoolean("bRechnungErhalten");
			bool wareErhalten = RD.GetBoolean("bWareErhalten");
			bool vorgangAbgeschlossen = RD.GetBoolean("bVorgangAbgeschlossen");
			// Same deadline rule as GetBelegStatus: the confirmation due date if present, else
			// dateFaellig.
			ZephirDate frist = dateBestFaellig == null ? dateFaellig : dateBestFaellig;
			BelegStatus status = Belege.Base.Belege.GetBelegStatus(currentDate, belegTyp, LiefererinnerungVorFrist, frist, dateFaellig2,
																				     vorgangAbgeschlossen, bestätigt,
																					 wareErhalten, RD.GetBoolean("bLieferfertig"), RD.GetBoolean("bLieferfertigIndirekt"));

			// An order whose invoice has been received gets a different image, or none, in the
			// branches below.
			bool auftragMitRechnung = belegTyp == BelegTyp.Auftrag && rechnungErhalten;
			bool fälligOderBestätigung = (status & (BelegStatus.Fällig | BelegStatus.Auftragsbestätigung | BelegStatus.Bestellbestätigung | BelegStatus.Angebotswiedervorlage)) != 0;
			bool gültig = (status & (BelegStatus.AngebotGültig | BelegStatus.PreisanfrageGültig)) != 0;

			// The checks run in priority order: indirectly deliverable, directly deliverable, due,
			// delivery reminder, confirmation, valid, then resubmission or expiry. For example, a
			// status with DirektLieferbar and Fällig on an order with an invoice received gives
			// ImageIndexGW; without the invoice it gives ImageIndexGR.
			if ((status & BelegStatus.IndirektLieferbar) != 0)
			{
				if (fälligOderBestätigung)
					Lvi.ImageIndex = auftragMitRechnung ? ImageIndexYW : ImageIndexYR;
				else if (gültig || (status & BelegStatus.Liefererinnerung) != 0)
					Lvi.ImageIndex = ImageIndexYG;
				else
					Lvi.ImageIndex = ImageIndexYW;
			}
			else if ((status & BelegStatus.DirektLieferbar) != 0)
			{
				if (fälligOderBestätigung)
					Lvi.ImageIndex = auftragMitRechnung ? ImageIndexGW : ImageIndexGR;
				else if (gültig || (status & BelegStatus.Liefererinnerung) != 0)
					Lvi.ImageIndex = ImageIndexGG;
				else
					Lvi.ImageIndex = ImageIndexGW;
			}
			else if ((status & BelegStatus.Fällig) != 0)
			{
				// Due orders with an invoice get no image; framework orders and framework purchase
				// orders get ImageIndexWR only once the expiry date is passed, else ImageIndexYW.
				if (auftragMitRechnung)
					Lvi.ImageIndex = -1;
				else if (belegTyp == BelegTyp.Rahmenauftrag || belegTyp == BelegTyp.Rahmenbestellung)
					Lvi.ImageIndex = (status & BelegStatus.AblaufterminÜberschritten) != 0 ? ImageIndexWR : ImageIndexYW;
				else
					Lvi.ImageIndex = ImageIndexWR;
			}
			else if ((status & BelegStatus.Liefererinnerung) != 0)
			{
				Lvi.ImageIndex = ImageIndexWG;
			}
			else if ((status & (BelegStatus.Auftragsbestätigung | BelegStatus.Bestellbestätigung)) != 0)
			{
				Lvi.ImageIndex = auftragMitRechnung ? -1 : ImageIndexWR;
			}
			else if (gültig)
			{
				Lvi.ImageIndex = ImageIndexWG;
			}
			else if ((status & (BelegStatus.Angebotswiedervorlage | BelegStatus.AblaufterminÜberschritten)) != 0)
			{
				Lvi.ImageIndex = auftragMitRechnung ? -1 : ImageIndexWR;
			}
			else
			{
				Lvi.ImageIndex = -1;
			}

			// Overrides the image chosen above for unconfirmed offers and price requests that have
			// a due date. Due today, tomorrow, or next Monday when today is Friday (three days) or
			// Saturday (two days) gives ImageIndexYW; a due date already past gives ImageIndexWR.
			// Any other due date keeps the earlier image.
			if ((belegTyp == BelegTyp.Angebot || belegTyp == BelegTyp.Preisanfrage) && dateFaellig != null && !bestätigt)
			{
				DateTime fälligAm = dateFaellig.Date;
				if (currentDate.AddDays(1) == fälligAm
					|| (currentDate.DayOfWeek == DayOfWeek.Friday && fälligAm.DayOfWeek == DayOfWeek.Monday && currentDate.AddDays(3) == fälligAm)
					|| (currentDate.DayOfWeek == DayOfWeek.Saturday && fälligAm.DayOfWeek == DayOfWeek.Monday && currentDate.AddDays(2) == fälligAm)
					|| currentDate == fälligAm)
				{
					Lvi.ImageIndex = ImageIndexYW;
				}
				else if (currentDate > fälligAm)
				{
					Lvi.ImageIndex = ImageIndexWR;
				}
			}

			// Offer status and chance are written only when SpaltenGeschützt holds 0 for both
			// columns; a chance of "40" is shown as "40%".
			if (belegTyp == BelegTyp.Angebot && SpaltenGeschützt[chAngebotsstatus.Index] == 0 && SpaltenGeschützt[chAuftragschance.Index] == 0)
			{
				Lvi.SubItems[this.chAngebotsstatus.Index].Text = RD.GetString("AngebotAblehnungsgrund");
				Lvi.SubItems[this.chAuftragschance.Index].Text = RD.GetString("Chance") + "%";
			}

			// A null date leaves the cell empty.
			Lvi.SubItems[this.chFälligkeitsdatum.Index].Text = dateFaellig != null ? dateFaellig.Date.ToShortDateString() : "";
			Lvi.SubItems[this.chBelegDatum.Index].Text = dateAusgang != null ? dateAusgang.Date.ToShortDateString() : "";
			Lvi.SubItems[this.chBestaetigtZum.Index].Text = dateBestFaellig != null ? dateBestFaellig.Date.ToShortDateString() : "";
			
			Lvi.SubItems[this.chFirma.Index].Text = RD.GetString("aLieferantenBez");
			Lvi.SubItems[this.chKundennummer.Index].Text = RD.GetString("kundennummer");
			// Flags are shown as the translated yes or no texts.
			Lvi.SubItems[this.chExportiert.Index].Text = RD.GetBoolean("eUBLXMLExportstatus") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
			Lvi.SubItems[this.chBezahlt.Index].Text = RD.GetBoolean("bBezahlt") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
			Lvi.SubItems[this.chZahlbetrag.Index].Text = Format.Währung(RD.GetNullsafeDecimal("fpBezahlt"));


			// The stored ID is turned into a BruttoNetto value, and its ToString text goes into
			// the Bezug cell.
			BruttoNetto bez = BruttoNetto.GetByID(RD.GetInt32("eBruttoNetto"));
			
			Lvi.SubItems[this.chGesamtWertNetto.Index].Text = Format.Währung(RD.GetDecimal("fpGesamtwert"));
			Lvi.SubItems[this.chGesamtWertBrutto.Index].Text = Format.Währung(RD.GetDecimal("BetragBrutto"));
			Lvi.SubItems[this.chBezug.Index].Text = bez.ToString();
			Lvi.SubItems[this.chBeschr.Index].Text = RD.GetString("aNotizen");
			Lvi.SubItems[this.chObjektbezeichnung.Index].Text = RD.GetString("aObjektBez");
			Lvi.SubItems[this.chPositionen.Index].Text = RD.GetString("positionen");
			string zahlungsbedingung = RD.GetString("zahlungsbedingung");
			// Payment terms stored as RTF are converted to plain text, since the cell shows the
			// raw string.
			if (Converter.IsRichText(zahlungsbedingung))
			{
				zahlungsbedingung = Converter.ConvertRtfToText(zahlungsbedingung);
			}
			Lvi.SubItems[this.chZahlungsBed.Index].Text = zahlungsbedingung;
			Lvi.SubItems[this.chProjekt.Index].Text = RD.GetString("projektbezeichnung");
			Lvi.SubItems[this.chBelegnummer2.Index].Text = RD.GetString("Belegnummer2");

			string vertNr = RD.GetString("VertragNummer");
			// A null contract number leaves the cell untouched.
			if (vertNr != null)
			{
				Lvi.SubItems[this.chVertrag.Index].Text = vertNr;
			}

			// The resubmission date is shown only when its column's SpaltenGeschützt entry is 0
			// and the date is set.
			if (this.SpaltenGeschützt[this.chWiedervorlage.Index] == 0 && dateFaellig2 != null)
			{
				Lvi.SubItems[this.chWiedervorlage.Index].Text = dateFaellig2.Date.ToShortDateString();
			}

			Lvi.SubItems[this.chVertreter1.Index].Text = RD.GetString("Vertreter1");
			Lvi.SubItems[this.chVertreter2.Index].Text = RD.GetString("Vertreter2");
			Lvi.SubItems[this.chBetreuer.Index].Text = RD.GetString("Betreuer");
		}

		protected override void Dispose(bool disposing)
		{
			// The components container is the owner of imageList, because the image list was
			// created with it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The AddRange order at the end fixes each column's Index, which the constructor and
		/// QueryItem use. The "&lt;Firma&gt;" and "&lt;Kundennummer&gt;" texts are replaced by the
		/// IsVerkauf setter. The image list is read from the resource stream and becomes
		/// SmallImageList, which the ImageIndex constants refer to.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegeListView));
			this.chBelegTyp = new ColumnHeader();
			this.chFirma = new ColumnHeader();
			this.chBelegDatum = new ColumnHeader();
			this.chBearbeiter = new ColumnHeader();
			this.chPositionen = new ColumnHeader();
			this.chGesamtWertNetto = new ColumnHeader();
			this.chGesamtWertBrutto = new ColumnHeader();
			this.chProjekt = new ColumnHeader();
			this.chObjektbezeichnung = new ColumnHeader();
			this.chBeschr = new ColumnHeader();
			this.chNummer = new ColumnHeader();
			this.chBezug = new ColumnHeader();
			this.chZahlungsBed = new ColumnHeader();
			this.chFälligkeitsdatum = new ColumnHeader();
			this.imageList = new ImageList(this.components);
			this.chBelegnummer2 = new ColumnHeader();
			this.chKundennummer = new ColumnHeader();
			this.chVertrag = new ColumnHeader();
			this.chBestaetigtZum = new ColumnHeader();
			this.chWiedervorlage = new ColumnHeader();
			this.chAngebotsstatus = new ColumnHeader();
			this.chExportiert = new ColumnHeader();
			this.chBezahlt = new ColumnHeader();
			this.chZahlbetrag = new ColumnHeader();
			this.chAuftragschance = new ColumnHeader();
			this.chVertreter1 = new ColumnHeader();
			this.chVertreter2 = new ColumnHeader();
			this.chBetreuer = new ColumnHeader();
			this.SuspendLayout();
			//
			// chBelegTyp
			//
			this.chBelegTyp.Text = "Typ";
			this.chBelegTyp.Width = 45;
			//
			// chFirma
			//
			this.chFirma.Text = "<Firma>";
			this.chFirma.Width = 100;
			//
			// chBelegDatum
			//
			this.chBelegDatum.Text = "Datum";
			this.chBelegDatum.Width = 80;
			//
			// chBearbeiter
			//
			this.chBearbeiter.Text = "Bearbeiter";
			//
			// chPositionen
			//
			this.chPositionen.Text = "Positionen";
			this.chPositionen.TextAlign = HorizontalAlignment.Right;
			//
			// chGesamtWertNetto
			//
			this.chGesamtWertNetto.Text = "Nettobetrag";
			this.chGesamtWertNetto.TextAlign = HorizontalAlignment.Right;
			//
			// chGesamtWertBrutto
			//
			this.chGesamtWertBrutto.Text = "Bruttobetrag";
			this.chGesamtWertBrutto.TextAlign = HorizontalAlignment.Right;
			//
			// chProjekt
			//
			this.chProjekt.Text = "Projekt";
			this.chProjekt.Width = 100;
			//
			// chObjektbezeichnung
			//
			this.chObjektbezeichnung.Text = "Objektbez.";
			this.chObjektbezeichnung.Width = 100;
			//
			// chBeschr
			//
			this.chBeschr.Text = "Bemerkungen";
			this.chBeschr.Width = 200;
			//
			// chNummer
			//
			this.chNummer.Text = "Belegnummer";
			this.chNummer.Width = 70;
			//
			// chBezug
			//
			this.chBezug.Text = "Bezug";
			//
			// chZahlungsBed
			//
			this.chZahlungsBed.Text = "Zahlungsbed.";
			this.chZahlungsBed.Width = 100;
			//
			// chFälligkeitsdatum
			//
			this.chFälligkeitsdatum.Text = "Liefertermin";
			this.chFälligkeitsdatum.Width = 80;
			//
			// imageList
			//
			this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			//
			// chBelegnummer2
			//
			this.chBelegnummer2.Text = "Belegnummer 2";
			this.chBelegnummer2.Width = 80;
			//
			// chKundennummer
			//
			this.chKundennummer.Text = "<Kundennummer>";
			this.chKundennummer.Width = 80;
			//
			// chVertrag
			//
			this.chVertrag.Text = "Vertrag";
			//
			// chBestaetigtZum
			//
			this.chBestaetigtZum.Text = "bestätigt zum";
			//
			// chWiedervorlage
			//
			this.chWiedervorlage.Text = "Wiedervorlagetermin";
			//
			// chAngebotsstatus
			//
			this.chAngebotsstatus.Text = "Angebotsstatus";
			//
			// chExportiert
			//
			this.chExportiert.Text = "Exportiert (XML)";
			//
			// chBezahlt
			//
			this.chBezahlt.Text = "Bezahlt";
			//
			// chZahlbetrag
			//
			this.chZahlbetrag.Text = "Zahlbetrag";
			//
			// chAuftragschance
			//
			this.chAuftragschance.Text = "Auftragschance";
			//
			// chVertreter1
			//
			this.chVertreter1.Text = "Vertreter 1";
			//
			// chVertreter2
			//
			this.chVertreter2.Text = "Vertreter 2";
			//
			// chBetreuer
			//
			this.chBetreuer.Text = "Betreuer";
			//
			// BelegeListView
			//
			this.Columns.AddRange(new ColumnHeader[] {
				this.chBelegTyp,
				this.chNummer,
				this.chBelegDatum,
				this.chFirma,
				this.chKundennummer,
				this.chBelegnummer2,
				this.chGesamtWertNetto,
				this.chBezug,
				this.chBearbeiter,
				this.chPositionen,
				this.chProjekt,
				this.chObjektbezeichnung,
				this.chBeschr,
				this.chZahlungsBed,
				this.chFälligkeitsdatum,
				this.chBestaetigtZum,
				this.chVertrag,
				this.chExportiert,
				this.chBezahlt,
				this.chZahlbetrag,
				this.chGesamtWertBrutto,
				this.chWiedervorlage,
				this.chAuftragschance,
				this.chAngebotsstatus,
				this.chVertreter1,
				this.chVertreter2,
				this.chBetreuer});
			this.SmallImageList = this.imageList;
			this.ResumeLayout(false);
		}
	}
}
