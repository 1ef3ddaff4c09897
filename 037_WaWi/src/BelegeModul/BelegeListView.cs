/*
 * Shows document rows from a database query in a virtual list and fills each row only when the
 * base list asks for it through the QueryItem event. FillListView stores a configuration value and
 * the server date in fields, sets the initial sort once, and then calls Init with the select, the
 * key column "BelegID" and 500. After that, BelegeListView_QueryItem writes each row's subitems
 * and picks a status icon from the BelegStatus flags that Belege.GetBelegStatus computes from the
 * row's dates and booleans. Eigenbestellung and Angebot rows then get a separate due-date check
 * that can replace that icon. Because currentDate and LiefererinnerungVorFrist are only set in
 * FillListView, it must run before rows are queried or GetBelegStatus is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls;
using BelegeModul.Verträge;

namespace BelegeModul
{
	/// <summary>
	/// Summary description for BelegListView.
	/// </summary>
	[System.ComponentModel.DesignerCategory("Form")]
	public class BelegeListView : FenvitoVirtualListView
	{
	/// <summary>
	/// Indexes into imageList, which InitializeComponent sets as SmallImageList with eight images
	/// at keys 0 to 7. QueryItem also assigns -1, which shows no image.
	/// </summary>
	public const int ImageIndexGW =0;	//bestellig+ware erhalten= gruen
	public const int ImageIndexYW = 1;	//bestellt(rechnung nicht erhalten Y)
	public const int ImageIndexGR = 2;	//ware=g
	public const int ImageIndexYR= 3;	//bestellt
	public const int ImageIndexWR = 4;   //bestellig
	public const int ImageIndexGG = 5;
	public const int ImageIndexWG = 6;
	public const int ImageIndexYG = 7;

		/// <summary>
		/// Only changes two header texts, which InitializeComponent leaves as placeholders. Set it
		/// before the view is shown.
		/// </summary>
		private bool isVerkauf;
		/// <summary>
		/// Reread from WaWiEinrichtung on each FillListView and passed unchanged to every
		/// GetBelegStatus call.
		/// </summary>
		private int LiefererinnerungVorFrist;
		/// <summary>
		/// Server date taken once per fill, so every row of one fill is judged against the same
		/// day. The equality checks against dateFaellig.Date only match when both values carry the
		/// same time of day.
		/// </summary>
		private DateTime currentDate;
		
		/// <summary>
		/// Starts false. The first FillListView sets the passed sorting column and flips it, so
		/// later fills keep whatever sort is current.
		/// </summary>
		private bool ersterAufruf;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ColumnHeader chBelegTyp;
    	public System.Windows.Forms.ColumnHeader chBelegDatum;
    	public System.Windows.Forms.ColumnHeader chBearbeiter;
		public System.Windows.Forms.ColumnHeader chPositionen;
		public System.Windows.Forms.ColumnHeader chGesamtWert;
		public System.Windows.Forms.ColumnHeader chProjekt;
		public System.Windows.Forms.ColumnHeader chObjektbezeichnung;
		public System.Windows.Forms.ColumnHeader chBeschr;
		public System.Windows.Forms.ColumnHeader chNummer;
		public System.Windows.Forms.ColumnHeader chBezug;
		public System.Windows.Forms.ColumnHeader chFirma;
		public System.Windows.Forms.ColumnHeader chZahlungsBed;
		public System.Windows.Forms.ColumnHeader chFälligkeitsdatum;
		public System.Windows.Forms.ColumnHeader chKundennummer;
		public System.Windows.Forms.ColumnHeader chBelegnummer2;
		public System.Windows.Forms.ColumnHeader chVertrag;
		public System.Windows.Forms.ColumnHeader chBestaetigtZum;
		public System.Windows.Forms.ColumnHeader chWiedervorlage;
		public System.Windows.Forms.ColumnHeader chAngebotsstatus;
		public System.Windows.Forms.ColumnHeader chAuftragschance;
		private System.Windows.Forms.ImageList imageList;

		public bool IsVerkauf
		{
			get { return isVerkauf; }
			set
			{
				isVerkauf = value;
				if (isVerkauf)
				{
					chFirma.Text = "Kunde";
					chKundennummer.Text = "Kundennr.";
				}
				else
				{
					chFirma.Text = "Lieferant";
					chKundennummer.Text = "Lieferantennr.";
				}
			}
		}

		/// <summary>
		/// A null or empty name falls back to the translated default header. Any other text is used
		/// as given.
		/// </summary>
		public void SetBelegnummer2Bezeichnung(string bez)
		{
			if ((bez == null)||(bez == ""))
			{
				chBelegnummer2.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Belegnummer 2");
				return;
			}
			chBelegnummer2.Text = bez;
		}

		/// <summary>
		/// Looked up by eTypSchluessel for Buchung rows. For example, a key of 2 gives "SRE".
		/// </summary>
		private string[] reKürzel = new string[] {"RE", "TSR", "SRE", "ABR"};


		public BelegeListView() : base()
		{
			InitializeComponent();
			// Sized by Columns.Count and indexed by each column's position, so InitializeComponent
			// must have added the columns first. Columns not set here keep the enum's default
			// value.
			FenvitoColumnTypes[] types = new FenvitoColumnTypes[this.Columns.Count];
			types[chNummer.Index] = FenvitoColumnTypes.Text;
			types[chGesamtWert.Index] = FenvitoColumnTypes.Currency;
			types[chBelegDatum.Index] = FenvitoColumnTypes.Date;
			types[chFälligkeitsdatum.Index] = FenvitoColumnTypes.Date;
			types[chBestaetigtZum.Index] = FenvitoColumnTypes.Date;
			types[chPositionen.Index] = FenvitoColumnTypes.Integer;
			types[chWiedervorlage.Index] = FenvitoColumnTypes.Date;
			types[chAngebotsstatus.Index] = FenvitoColumnTypes.String;
			types[chAuftragschance.Index] = FenvitoColumnTypes.Integer;
			SetColumnTypes(types);
			QueryItem += new QueryItemHandler(BelegeListView_QueryItem);
		}

		/// <summary>
		/// Call this for every reload. It refreshes the shared fields before Init, so the rows that
		/// Init causes to be queried already see the new date and setting.
		/// </summary>
		public void FillListView(string select, string sortingcolumn, User user)
		{
			this.LiefererinnerungVorFrist = WaWiEinrichtung.GetEinrichtung().LiefererinnerungVorFrist;

			if (!ersterAufruf)
			{
				this.SetSortingColumn(sortingcolumn, curr_sortDirection);
				ersterAufruf = true;
			}
			this.currentDate = User.Current.Datenbankverbindung.GetDate();
			this.Init(user.Datenbankverbindung, select, "BelegID", 500);
		}

		/// <summary>
		/// Runs once per row the list needs. Every subitem is addressed by its column's Index, so
		/// the order in Columns.AddRange decides where each value lands.
		/// </summary>
		private void BelegeListView_QueryItem(ListViewItem lvi, DataRecordEx rd)
		{
			lvi.SubItems[chBearbeiter.Index].Text = rd.GetString("Bearbeiter");
			// Belegtyp
			BelegTyp bt = (BelegTyp) rd.GetInt32("BelegTyp");

			// Buchung
			if (bt == BelegTyp.Buchung)
			{
				// Kürzel abhängig von der Buchung
				int typ = rd.GetInt32("eTypSchluessel");
				// Keys outside 0 to 3 show "??" instead of reading past the array.
				lvi.SubItems[chBelegTyp.Index].Text = (typ >= 0) && (typ <= 3) ? reKürzel[typ] : "??";
			}
			// Sonstiger Beleg (kein Buchung)
			else
			{
				lvi.SubItems[chBelegTyp.Index].Text = BelegeToolkit.BelegTypKurzzeichen( bt );
			}
			
			lvi.SubItems[chNummer.Index].Text= rd.GetString("BelegNummer");

			FenvitoDate dateFaellig = rd.GetFenvitoDate("dateFaellig");
			FenvitoDate dateAusgang = rd.GetFenvitoDate("dateAusgang");
			FenvitoDate dateFaellig2 = rd.GetFenvitoDate("dateFaellig2");
			FenvitoDate dateBestFaellig = rd.GetFenvitoDate("dateBestFaellig");
			bool bBestaetigt = rd.GetBoolean("bBestaetigt");
			bool bRechnungErhalten = rd.GetBoolean("bRechnungErhalten");
			bool bWareErhalten = rd.GetBoolean("bWareErhalten");
			bool bVorgangAbgeschlossen = rd.GetBoolean("bVorgangAbgeschlossen");
			
			// A confirmed date (dateBestFaellig) takes priority over the plain due date as the
			// deadline passed to the status calculation.
			FenvitoDate termin = dateBestFaellig == null ? dateFaellig : dateBestFaellig;

			BelegStatus status = Belege.GetBelegStatus(
				currentDate, 
				bt, 
				LiefererinnerungVorFrist, 
				termin, 
				dateFaellig2, 
				bVorgangAbgeschlossen, 
				bBestaetigt, 
				bWareErhalten,
				rd.GetBoolean("bLieferfertig"),
				rd.GetBoolean("bLieferfertigIndirekt"));

			// Icon choice splits first by delivery flag: indirectly deliverable, directly
			// deliverable, or neither. Within each branch the flags are tested in a fixed order,
			// so the first matching condition wins.
			if ((status & BelegStatus.IndirektLieferbar) != 0)
			{
				if ( ((status & BelegStatus.Fällig) != 0) || ((status & BelegStatus.Auftragsbestätigung) != 0) || ((status & BelegStatus.Bestellbestätigung) != 0) || ((status & BelegStatus.Angebotswiedervorlage) != 0) )
				{
					if ((bt.Equals((BelegTyp.Lieferantenrechnung)))&&(bRechnungErhalten != false))
					{
						lvi.ImageIndex = BelegeListView.ImageIndexYW;
					}
					else
					{
						lvi.ImageIndex = BelegeListView.ImageIndexYR;
					}
				}
				else if ( ((status & BelegStatus.AngebotGültig) != 0) || ((status & BelegStatus.PreisanfrageGültig) != 0) )
				{
					lvi.ImageIndex = BelegeListView.ImageIndexYG;
				}
				else if ((status & BelegStatus.Liefererinnerung) != 0)
				{
					lvi.ImageIndex = BelegeListView.ImageIndexYG;
				}
				else
				{
					lvi.ImageIndex = BelegeListView.ImageIndexYW;	//bestellt
				}
			}
			else
			{
				// When neither delivery flag is set, Liefererinnerung is checked before Fällig. A
				// row with both flags therefore gets ImageIndexWG.
				if ((status & BelegStatus.DirektLieferbar) != 0)
				{
					if ( ((status & BelegStatus.Fällig) != 0) || ((status & BelegStatus.Auftragsbestätigung) != 0) || ((status & BelegStatus.Bestellbestätigung) != 0) || ((status & BelegStatus.Angebotswiedervorlage) != 0) )
					{
						if ((bt.Equals((BelegTyp.Lieferantenrechnung)))&&(bRechnungErhalten != false))
						{
							lvi.ImageIndex = BelegeListView.ImageIndexGW;	//bestellig+ware erhalten
						}
						else
						{
							lvi.ImageIndex = BelegeListView.ImageIndexGR;	//ware
						}
					}
					else if ( ((status & BelegStatus.AngebotGültig) != 0) || ((status & BelegStatus.PreisanfrageGültig) != 0) )
					{
						lvi.ImageIndex = BelegeListView.ImageIndexGG;
					}
					else if ((status & BelegStatus.Liefererinnerung) != 0)
					{
						lvi.ImageIndex = BelegeListView.ImageIndexGG;
					}
					else
					{
						lvi.ImageIndex = BelegeListView.ImageIndexGW;
					}
				}
				else
				{
					if ((status & BelegStatus.Liefererinnerung) != 0)
					{
						lvi.ImageIndex = BelegeListView.ImageIndexWG;
					}
					else if ((status & BelegStatus.Fällig) != 0)
					{
						if ((bt.Equals((BelegTyp.Lieferantenrechnung)))&&(bRechnungErhalten != false))
						{
							// A received supplier invoice shows no icon even when it is due.
							lvi.ImageIndex = -1;
						}
						else if ((bt.Equals(BelegTyp.KundenbestellungDispo))||(bt.Equals(BelegTyp.LieferantenbestellungDispo)))
						{
							if ((status & BelegStatus.AblaufterminÜberschritten) != 0)
							{
								lvi.ImageIndex = lvi.ImageIndex = BelegeListView.ImageIndexWR;	//bestellig
							}
							else
							{
								lvi.ImageIndex = BelegeListView.ImageIndexYW;	//nicht mehr
							}
						}
						else
						{
							lvi.ImageIndex = BelegeListView.ImageIndexWR;	//bestellig
						}
					}
					else if ( ((status & BelegStatus.Auftragsbestätigung) != 0) || ((status & BelegStatus.Bestellbestätigung) != 0) )
					{
						if ((bt.Equals((BelegTyp.Lieferantenrechnung)))&&(bRechnungErhalten != false))
						{
							lvi.ImageIndex = -1;
						}
						else
						{
							lvi.ImageIndex = BelegeListView.ImageIndexWR;	//bestellig
						}
					}
					else if ( ((status & BelegStatus.AngebotGültig) != 0) || ((status & BelegStatus.PreisanfrageGültig) != 0) )
					{
						lvi.ImageIndex = BelegeListView.ImageIndexWG;
					}
					else if ((status & BelegStatus.Angebotswiedervorlage) != 0)
					{
						if ((bt.Equals((BelegTyp.Lieferantenrechnung)))&&(bRechnungErhalten != false))
						{
							lvi.ImageIndex = -1;
						}
						else
						{
							lvi.ImageIndex = BelegeListView.ImageIndexWR;	//bestellig
						}
					}
					else if ((status & BelegStatus.AblaufterminÜberschritten) != 0)
					{
						if ((bt.Equals((BelegTyp.Lieferantenrechnung)))&&(bRechnungErhalten != false))
						{
							lvi.ImageIndex = -1;
						}
						else
						{
							lvi.ImageIndex = BelegeListView.ImageIndexWR;	//bestellig
						}
					}
					else  
					{
						lvi.ImageIndex = -1;
					}
				}
			}

			// Applies only to unconfirmed rows that have a due date, and it overrides the icon
			// chosen above. Due today or on the next working day gives index 1, and overdue gives
			// index 4. Example: today is Friday the 10th and the due date is Monday the 13th;
			// AddDays(1) misses, the Friday rule with AddDays(3) matches, so the index is 1. Any
			// other date keeps the earlier icon.
			if (bt.Equals(BelegTyp.Eigenbestellung))
			{
				if (dateFaellig != null)
				{
					if (bBestaetigt == false)
					{
						if (currentDate.AddDays(1) == dateFaellig.Date)
						{
							lvi.ImageIndex = 1;
						}
						else if ((currentDate.DayOfWeek == System.DayOfWeek.Friday) && (dateFaellig.Date.DayOfWeek == System.DayOfWeek.Monday) && (currentDate.AddDays(3) == dateFaellig.Date))
						{
							lvi.ImageIndex = 1;
						}
						else if ((currentDate.DayOfWeek == System.DayOfWeek.Saturday) && (dateFaellig.Date.DayOfWeek == System.DayOfWeek.Monday) && (currentDate.AddDays(2) == dateFaellig.Date))
						{
							lvi.ImageIndex = 1;
						}
						else if (currentDate == dateFaellig.Date)
						{
							lvi.ImageIndex = 1;
						}
						else if (currentDate > dateFaellig.Date)
						{
							lvi.ImageIndex = 4;
						}
					}
				}
			}
			else if (bt.Equals(BelegTyp.Angebot))
			{
				if (dateFaellig != null)
				{
					if (bBestaetigt == false)
					{
						if (currentDate.AddDays(1) == dateFaellig.Date)
						{
							lvi.ImageIndex = 1;
						}
						else if ((currentDate.DayOfWeek == System.DayOfWeek.Friday) && (dateFaellig.Date.DayOfWeek == System.DayOfWeek.Monday) && (currentDate.AddDays(3) == dateFaellig.Date))
						{
							lvi.ImageIndex = 1;
						}
						else if ((currentDate.DayOfWeek == System.DayOfWeek.Saturday) && (dateFaellig.Date.DayOfWeek == System.DayOfWeek.Monday) && (currentDate.AddDays(2) == dateFaellig.Date))
						{
							lvi.ImageIndex = 1;
						}
						else if (currentDate == dateFaellig.Date)
						{
							lvi.ImageIndex = 1;
						}
						else if (currentDate > dateFaellig.Date)
						{
							lvi.ImageIndex = 4;
						}
					}
				}
			}
			// A column's Index is -1 once it is no longer in the list, so both columns are filled
			// only when both are present. The chance value always gets "%" appended.
			if (bt.Equals(BelegTyp.Angebot))
			{
				if ((chAngebotsstatus.Index != -1)&&(chAuftragschance.Index != -1))
				{
					lvi.SubItems[chAngebotsstatus.Index].Text = rd.GetString("AngebotAblehnungsgrund");
					lvi.SubItems[chAuftragschance.Index].Text = rd.GetString("Chance")+"%";
				}
			}


			// A missing date shows as an empty cell instead of throwing on .Date.
			lvi.SubItems[chFälligkeitsdatum.Index].Text = (dateFaellig == null) ? "" : dateFaellig.Date.ToShortDateString();
			lvi.SubItems[chBelegDatum.Index].Text = (dateAusgang == null) ? "" : dateAusgang.Date.ToShortDateString();
			lvi.SubItems[chBestaetigtZum.Index].Text= (dateBestFaellig == null) ? "" : dateBestFaellig.Date.ToShortDateString();
			
			lvi.SubItems[chFirma.Index].Text= rd.GetString("aLieferantenBez");
			lvi.SubItems[chKundennummer.Index].Text= rd.GetString("kundennummer");

			// Netto rows show fpGesamtwert as it is. Any other setting adds fpSteuerBetrag, so
			// 100.00 with a tax amount of 19.00 shows as 119.00.
			BruttoNetto bn = BruttoNetto.GetByID(rd.GetInt32("eBruttoNetto"));
			if (bn==BruttoNetto.Netto)
			{
				lvi.SubItems[chGesamtWert.Index].Text= Fenvito.Format.Währung(rd.GetDecimal("fpGesamtwert"));
			}
			else
			{
				lvi.SubItems[chGesamtWert.Index].Text= (Fenvito.Format.Währung(rd.GetDecimal("fpGesamtwert") + rd.GetDecimal("fpSteuerBetrag")));
			}
			// The Bezug column shows the BruttoNetto value's own text form.
			lvi.SubItems[chBezug.Index].Text = bn.ToString();
			lvi.SubItems[chBeschr.Index].Text= rd.GetString("aNotizen");
			lvi.SubItems[chObjektbezeichnung.Index].Text= rd.GetString("aObjektBez");
			lvi.SubItems[chPositionen.Index].Text = rd.GetString("positionen");
			lvi.SubItems[chZahlungsBed.Index].Text = rd.GetString("zahlungsbedingung");
			lvi.SubItems[chProjekt.Index].Text = rd.GetString("projektbezeichnung");
			lvi.SubItems[chBelegnummer2.Index].Text = rd.GetString("Belegnummer2");
			string vertrag = rd.GetString("VertragNummer");
			// When the row has no contract number, the code builds a query for the distinct order
			// IDs whose positions are linked to this document's purchase positions, and Vertrag
			// resolves a number from it. This runs once for each such row that is displayed.
			if (vertrag == null)
			{
				string query = "SELECT DISTINCT bap.BestellungID "
					+ "FROM bestellungartikelpositionen bap "
					+ "JOIN einkaufartikelpositionen eap "
					+ "ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID "
					+ "AND eap.BelegID=" + rd.GetString("BelegID");
				lvi.SubItems[chVertrag.Index].Text = Vertrag.GetVertragNummerFromHauptBeleg(query);
			}
			else
			{
				lvi.SubItems[chVertrag.Index].Text = vertrag;
			}
			// If the column is missing or there is no follow-up date, this subitem is left as it
			// is.
			if (chWiedervorlage.Index != -1)
			{
				if (dateFaellig2 != null)
				{
					lvi.SubItems[chWiedervorlage.Index].Text = dateFaellig2.Date.ToShortDateString();
				}
			}
			
		}

		/// <summary>
		/// Uses the same calculation as QueryItem, but it passes dateFaellig directly as the
		/// deadline instead of preferring dateBestFaellig. It depends on the field values set by
		/// the last FillListView.
		/// </summary>
		public BelegStatus GetBelegStatus(IDataReaderEx rd)
		{
			return Belege.GetBelegStatus(
				currentDate,
				(BelegTyp) rd.GetInt32("belegTyp"),
				LiefererinnerungVorFrist,
				rd.GetFenvitoDate("dateFaellig"),
				rd.GetFenvitoDate("dateFaellig2"),
				rd.GetBoolean("bVorgangAbgeschlossen"),
				rd.GetBoolean("bBestaetigt"),
				rd.GetBoolean("bWareErhalten"),
				rd.GetBoolean("bLieferfertig"),
				rd.GetBoolean("bLieferfertigIndirekt"));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is released only on explicit disposal, and the base class is always
			// called afterwards.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegeListView));
			this.chBelegTyp = new System.Windows.Forms.ColumnHeader();
			this.chFirma = new System.Windows.Forms.ColumnHeader();
			this.chBelegDatum = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chPositionen = new System.Windows.Forms.ColumnHeader();
			this.chGesamtWert = new System.Windows.Forms.ColumnHeader();
			this.chProjekt = new System.Windows.Forms.ColumnHeader();
			this.chObjektbezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chBeschr = new System.Windows.Forms.ColumnHeader();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezug = new System.Windows.Forms.ColumnHeader();
			this.chZahlungsBed = new System.Windows.Forms.ColumnHeader();
			this.chFälligkeitsdatum = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.chBelegnummer2 = new System.Windows.Forms.ColumnHeader();
			this.chKundennummer = new System.Windows.Forms.ColumnHeader();
			this.chVertrag = new System.Windows.Forms.ColumnHeader();
			this.chBestaetigtZum = new System.Windows.Forms.ColumnHeader();
			this.chWiedervorlage = new System.Windows.Forms.ColumnHeader();
			this.chAngebotsstatus = new System.Windows.Forms.ColumnHeader();
			this.chAuftragschance = new System.Windows.Forms.ColumnHeader();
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
			this.chPositionen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// chGesamtWert
			//
			this.chGesamtWert.Text = "Wert";
			this.chGesamtWert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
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
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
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
			this.chAngebotsstatus.Text = "Angeboststatus";
			//
			// chAuftragschance
			//
			this.chAuftragschance.Text = "Auftragschance";
			//
			// BelegeListView
			//
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			  this.chBelegTyp,
																			  this.chNummer,
																			  this.chBelegDatum,
																			  this.chFirma,
																			  this.chKundennummer,
																			  this.chBelegnummer2,
																			  this.chGesamtWert,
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
																			  this.chWiedervorlage,
																			  this.chAuftragschance,
																			  this.chAngebotsstatus});
			this.SmallImageList = this.imageList;
			this.ResumeLayout(false);

		}
		#endregion

	}
}
