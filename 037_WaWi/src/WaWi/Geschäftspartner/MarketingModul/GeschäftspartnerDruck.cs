using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using Fenvito.Mailing;
using PersonalModul;
using FormularModul;
using WindowsControlLibrary.KategorienControls;
using FiBuModul.Base;
using WaWi.Belege.Allgemein;
using WindowsControlLibrary.Base;
using System.Collections.Generic;

namespace WaWi.Geschäftspartner.MarketingModul
{
	public class GeschäftspartnerDruck
	{
		private Geschäftspartner aktuellerGeschäftspartner;

		private Kontakt aktuellerKontakt;

		private WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner aktuellerAnsprechpartner;

		private DataSet dsGeschäftspartner = new DataSet("Geschäftspartner");

		private IList geschäftspartner = new ArrayList();

		public WindowsControlLibrary.DruckEinstellungen.Zeitraum AnspKontakteZeitraum;

		public WindowsControlLibrary.DruckEinstellungen.Zeitraum BelegeZeitraum;

		public WindowsControlLibrary.DruckEinstellungen.Zeitraum KontakteZeitraum;

		public WindowsControlLibrary.DruckEinstellungen.Zeitraum TermineZeitraum;

		public DateTime AnspKontakteBis;

		public DateTime AnspKontakteVon;

		public DateTime BelegeBis;

		public DateTime BelegeVon;

		public DateTime KontakteBis;

		public DateTime KontakteVon;

		public DateTime TermineBis;

		public DateTime TermineVon;

		private Form parentForm;

		private DataTable dtAnsprechpartner;

		private DataTable dtBelege;

		private DataTable dtKontakte;

		private DataTable dtTermine;

		public bool AnsprechpartnerAnschrift;

		public bool AnsprechpartnerAnzeigen;

		public bool AnsprechpartnerArchivdrucken;

		public bool AnsprechpartnerBild;

		public bool AnsprechpartnerKategorien;

		public bool AnsprechpartnerKontakte;

		public bool AnsprechpartnerNotizen;

		public bool GeschäftspartnerAnschrift;

		public bool GeschäftspartnerAnzeigen;

		public bool GeschäftspartnerBelege;

		public bool GeschäftspartnerBild;

		public bool GeschäftspartnerFaktura;

		public bool GeschäftspartnerKategorien;

		public bool GeschäftspartnerKontakte;

		public bool GeschäftspartnerLetzteAktionen;

		public bool GeschäftspartnerNotizen;

		public bool GeschäftspartnerTermine;

		public bool NurAusgewähltenAnsprechpartnerAnzeigen;

		public bool NurAusgewähltenGeschäftspartnerAnzeigen;

		public bool NurAusgewähltenKontaktAnzeigen;

		public bool SeitenumbruchNachJedemAnsprechpartner;

		public bool SeitenumbruchNachJedemGeschäftspartner;

		public int AnsprechpartnerNotizenLimit;

		public int GeschäftspartnerNotizenLimit;

		public int KontaktdatenLimit;

		public int TermindatenLimit;

		public string BerichtsInformationen;

		public Geschäftspartner AktuellerGeschäftspartner
		{
			get
			{
				return aktuellerGeschäftspartner;
			}
			set
			{
				aktuellerGeschäftspartner = value;
			}
		}

		public Kontakt AktuellerKontakt
		{
			get
			{
				return aktuellerKontakt;
			}
			set
			{
				aktuellerKontakt = value;
			}
		}

		public WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner AktuellerAnsprechpartner
		{
			get
			{
				return aktuellerAnsprechpartner;
			}
			set
			{
				aktuellerAnsprechpartner = value;
			}
		}

		public GeschäftspartnerDruck(Form ParentForm)
		{
			parentForm = ParentForm;
			GeschäftspartnerAnzeigen = GetBool("GeschäftspartnerAnzeigen", def_val: true);
			GeschäftspartnerNotizen = GetBool("GeschäftspartnerNotizen", def_val: true);
			GeschäftspartnerAnschrift = GetBool("GeschäftspartnerAnschrift", def_val: true);
			GeschäftspartnerBild = GetBool("GeschäftspartnerBild", def_val: true);
			GeschäftspartnerFaktura = GetBool("GeschäftspartnerFaktura", def_val: false);
			GeschäftspartnerLetzteAktionen = GetBool("GeschäftspartnerLetzteAktionen", def_val: false);
			GeschäftspartnerKategorien = GetBool("GeschäftspartnerKategorien", def_val: true);
			SeitenumbruchNachJedemGeschäftspartner = GetBool("SeitenumbruchNachJedemGeschäftspartner", def_val: false);
			NurAusgewähltenGeschäftspartnerAnzeigen = GetBool("NurAusgewähltenGeschäftspartnerAnzeigen", def_val: true);
			NurAusgewähltenKontaktAnzeigen = GetBool("NurAusgewähltenKontaktAnzeigen", def_val: false);
			GeschäftspartnerTermine = GetBool("GeschäftspartnerTermine", def_val: false);
			GeschäftspartnerKontakte = GetBool("GeschäftspartnerKontakte", def_val: false);
			GeschäftspartnerBelege = GetBool("GeschäftspartnerBelege", def_val: false);
			AnsprechpartnerAnzeigen = GetBool("AnsprechpartnerAnzeigen", def_val: false);
			AnsprechpartnerAnschrift = GetBool("AnsprechpartnerAnschrift", def_val: false);
			AnsprechpartnerNotizen = GetBool("AnsprechpartnerNotizen", def_val: false);
			AnsprechpartnerBild = GetBool("AnsprechpartnerBild", def_val: false);
			AnsprechpartnerKontakte = GetBool("AnsprechpartnerKontakte", def_val: false);
			AnsprechpartnerKategorien = GetBool("AnsprechpartnerKategorien", def_val: false);
			// Archive printing comes from the search panel and not from the saved settings, and
			// Save does not store it.
			AnsprechpartnerArchivdrucken = GeschäftspartnerSuchPanel.AnsprArchivdrucken();
			SeitenumbruchNachJedemAnsprechpartner = GetBool("SeitenumbruchNachJedemAnsprechpartner", def_val: false);
			NurAusgewähltenAnsprechpartnerAnzeigen = GetBool("NurAusgewähltenAnsprechpartnerAnzeigen", def_val: false);
			GeschäftspartnerNotizenLimit = GetInt("GeschäftspartnerNotizenLimit", 0);
			AnsprechpartnerNotizenLimit = GetInt("AnsprechpartnerNotizenLimit", 0);
			KontaktdatenLimit = GetInt("KontaktdatenLimit", 0);
			TermindatenLimit = GetInt("TermindatenLimit", 0);
			TermineZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(GetInt("TermineZeitraum", 0));
			KontakteZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(GetInt("KontakteZeitraum", 0));
			BelegeZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(GetInt("BelegeZeitraum", 0));
			AnspKontakteZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(GetInt("AnspKontakteZeitraum", 0));
			// Unsaved date bounds default to the database's current date and time.
			TermineVon = GetDate("TermineVon", User.Current.Datenbankverbindung.GetDateTime());
			TermineBis = GetDate("TermineBis", User.Current.Datenbankverbindung.GetDateTime());
			KontakteVon = GetDate("KontakteVon", User.Current.Datenbankverbindung.GetDateTime());
			KontakteBis = GetDate("KontakteBis", User.Current.Datenbankverbindung.GetDateTime());
			BelegeVon = GetDate("BelegeVon", User.Current.Datenbankverbindung.GetDateTime());
			BelegeBis = GetDate("BelegeBis", User.Current.Datenbankverbindung.GetDateTime());
			AnspKontakteVon = GetDate("AnspKontakteVon", User.Current.Datenbankverbindung.GetDateTime());
			AnspKontakteBis = GetDate("AnspKontakteBis", User.Current.Datenbankverbindung.GetDateTime());
			// Without a PIM licence, contact history is always off, whatever was saved.
			if (Lizenzen.GetLicenseCount(LizenzTyp.PIM) <= 0)
			{
				AnsprechpartnerKontakte = false;
				GeschäftspartnerKontakte = false;
			}
		}

		private void AnsprechpartnerFüllen(IList Geschäftspartner)
		{
			dtAnsprechpartner = new DataTable("Ansprechpartner");
			DataColumn column = dtAnsprechpartner.Columns.Add("GeschäftspartnerID", typeof(int));
			DataColumn column2 = dtAnsprechpartner.Columns.Add("ID", typeof(int));
			DataColumn column3 = dtAnsprechpartner.Columns.Add("Name", typeof(string));
			DataColumn column4 = dtAnsprechpartner.Columns.Add("Funktion", typeof(string));
			DataColumn column5 = dtAnsprechpartner.Columns.Add("email", typeof(string));
			DataColumn column6 = dtAnsprechpartner.Columns.Add("festnetz", typeof(string));
			DataColumn column7 = dtAnsprechpartner.Columns.Add("mobil", typeof(string));
			DataColumn column8 = dtAnsprechpartner.Columns.Add("fax", typeof(string));
			DataColumn column9 = dtAnsprechpartner.Columns.Add("Firm1", typeof(string));
			DataColumn column10 = dtAnsprechpartner.Columns.Add("Firm2", typeof(string));
			DataColumn column11 = dtAnsprechpartner.Columns.Add("Firm3", typeof(string));
			DataColumn column12 = dtAnsprechpartner.Columns.Add("plz", typeof(string));
			DataColumn column13 = dtAnsprechpartner.Columns.Add("ort", typeof(string));
			DataColumn column14 = dtAnsprechpartner.Columns.Add("Straße", typeof(string));
			DataColumn column15 = dtAnsprechpartner.Columns.Add("postfach", typeof(string));
			DataColumn column16 = dtAnsprechpartner.Columns.Add("land", typeof(string));
			DataColumn column17 = dtAnsprechpartner.Columns.Add("Notizen", typeof(string));
			DataColumn column18 = dtAnsprechpartner.Columns.Add("bild", typeof(byte[]));
			DataColumn column19 = dtAnsprechpartner.Columns.Add("Kategorien", typeof(string));
			// The table and its columns are created even when the section is off, because the
			// preview reads its row count and hands it to a subreport.
			if (!AnsprechpartnerAnzeigen && !AnsprechpartnerKontakte)
			{
				return;
			}
			foreach (Geschäftspartner item in Geschäftspartner)
			{
				foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner item2 in AnspListe(item))
				{
					// Archived contact persons are left out unless archive printing is enabled.
					if (!AnsprechpartnerArchivdrucken && item2.Archiviert)
					{
						continue;
					}
					DataRow dataRow = dtAnsprechpartner.NewRow();
					dataRow[column] = item2.Firma.ID;
					dataRow[column2] = item2.ID;
					dataRow[column3] = item2.VollName;
					dataRow[column4] = item2.Funktion;
					dataRow[column11] = item2.FirmBez3;
					dataRow[column5] = item2.EMail;
					dataRow[column6] = Format.Telefonnummer(item2.Vorw, item2.Telefon);
					dataRow[column7] = Format.Telefonnummer(item2.HandyVorw, item2.Handy);
					dataRow[column8] = Format.Telefonnummer(item2.FaxVorw, item2.Fax);
					dataRow[column9] = item2.FirmBez1;
					dataRow[column10] = item2.FirmBez2;
					dataRow[column11] = item2.FirmBez3;
					dataRow[column12] = item2.Anschrift.Plz;
					dataRow[column13] = item2.Anschrift.Ort;
					dataRow[column14] = item2.Anschrift.Straße;
					dataRow[column15] = item2.Anschrift.Postfach;
					dataRow[column16] = item2.Anschrift.Landname;
					if (AnsprechpartnerBild && item2.ImageData != null)
					{
						Image img = ConvertByteArrayToImage(item2.ImageData);
						// GetBounds takes the unit by reference. The comparison below uses only
						// the ratio of width to height.
						GraphicsUnit pageUnit = GraphicsUnit.World;
						pageUnit = GraphicsUnit.Point;
						RectangleF bounds = img.GetBounds(ref pageUnit);
						Image value;
						// Landscape pictures get a 150x200 box and the others get 150x180. Either
						// way the picture is centred on white and stored as BMP bytes.
						if (bounds.Size.Width > bounds.Size.Height)
						{
							value = ResizePic(img, 150, 200, Absolut: true, Color.White, -1.0, -1.0);
							dataRow[column18] = ConvertImageToByteArray(value, ImageFormat.Bmp);
						}
						else if (bounds.Size.Height >= bounds.Size.Width)
						{
							value = ResizePic(img, 150, 180, Absolut: true, Color.White, -1.0, -1.0);
							dataRow[column18] = ConvertImageToByteArray(value, ImageFormat.Bmp);
						}
						img.Dispose();
					}
					// Notes are always written, truncated to the line limit. The report parameter
					// decides whether they show.
					dataRow[column17] = LimitString(item2.Notizen, AnsprechpartnerNotizenLimit);
					if (AnsprechpartnerKategorien)
					{
						string text = "";
						foreach (Kategorie item3 in item2.KategorienListe.Items)
						{
							text = text + item3.Bezeichnung + "\r\n";
						}
						dataRow[column19] = text;
					}
					dtAnsprechpartner.Rows.Add(dataRow);
				}
			}
		}

		private IList AnspListe(Geschäftspartner GP)
		{
			// When showing only the selected contact person, that one person is returned for its
			// own partner only.
			if (NurAusgewähltenAnsprechpartnerAnzeigen && aktuellerAnsprechpartner != null)
			{
				if (aktuellerAnsprechpartner.Firma.ID != GP.ID)
				{
					return new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner[0];
				}
				WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner[] array = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner[1];
				WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner = aktuellerAnsprechpartner;
				array[0] = ansprechpartner;
				return array;
			}
			return new ArrayList(GP.Ansprechpartner);
		}

		private void BelegeFüllen(IList Geschäftspartner)
		{
			dtBelege = new DataTable("Belege");
			DataColumn column = dtBelege.Columns.Add("GeschäftspartnerID", typeof(int));
			DataColumn column2 = dtBelege.Columns.Add("BelegTyp", typeof(string));
			DataColumn column3 = dtBelege.Columns.Add("Objekt", typeof(string));
			DataColumn column4 = dtBelege.Columns.Add("Positionen", typeof(int));
			DataColumn column5 = dtBelege.Columns.Add("Belegnummer", typeof(string));
			DataColumn column6 = dtBelege.Columns.Add("BelegDatum", typeof(DateTime));
			DataColumn column7 = dtBelege.Columns.Add("Fälligkeitsdatum", typeof(DateTime));
			DataColumn column8 = dtBelege.Columns.Add("Gesamtwert", typeof(decimal));
			if (!GeschäftspartnerBelege)
			{
				return;
			}
			foreach (Geschäftspartner item in Geschäftspartner)
			{
				// A DateTime.MinValue bound means no date limit, so null is passed for it. The
				// same rule holds for contacts and appointments.
				string sql = BelegSuche.BelegeLaden("", null, item, null, 0, (!(BelegeVon == DateTime.MinValue)) ? new ZephirDate(BelegeVon) : null, (!(BelegeBis == DateTime.MinValue)) ? new ZephirDate(BelegeBis) : null, WaWiBereich.EinkaufUndVerkauf, true, true, true, BelegeModul.Suchart.AlleFelder, 0, null, WaWi.Belege.LEFsuchmodus.KeineLEF);
				using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				{
					while (dataReaderEx.Read())
					{
						DataRow dataRow = dtBelege.NewRow();
						dataRow[column] = dataReaderEx.GetInt32("GeschaeftspartnerID");
						BelegTyp type = (BelegTyp)dataReaderEx.GetInt32("BelegTyp");
						dataRow[column2] = BelegeToolkit.BelegTypKurzzeichen(type);
						dataRow[column5] = dataReaderEx.GetString("belegnummer");
						dataRow[column4] = dataReaderEx.GetString("positionen");
						dataRow[column3] = dataReaderEx.GetString("aObjektBez");
						dataRow[column6] = dataReaderEx.GetDateTime("dateAusgang");
						dataRow[column7] = dataReaderEx.GetDateTime("dateFaellig");
						decimal @decimal = dataReaderEx.GetDecimal("fpGesamtwert");
						// Net documents show the total as it is. All others get the tax added and
						// are stored as a formatted string, which the decimal column converts
						// back.
						if (BruttoNetto.GetByID(dataReaderEx.GetInt32("eBruttoNetto")) == BruttoNetto.Netto)
						{
							dataRow[column8] = @decimal;
						}
						else
						{
							dataRow[column8] = (@decimal + dataReaderEx.GetDecimal("fpSteuerBetrag")).ToString("n2");
						}
						dtBelege.Rows.Add(dataRow);
					}
				}
			}
		}

		private Image ConvertByteArrayToImage(byte[] MyByteArray)
		{
			try
			{
				// The stream is built over the array. Image.FromStream needs the stream to stay
				// open for the image's lifetime, so it is not disposed here.
				MemoryStream stream = new MemoryStream(MyByteArray, 0, MyByteArray.Length);
				stream.Write(MyByteArray, 0, MyByteArray.Length);
				stream.Position = 0;
				return Image.FromStream(stream, useEmbeddedColorManagement: true);
			}
			catch (Exception)
			{
				throw;
			}
		}

		private byte[] ConvertImageToByteArray(Image ImageToConvert, ImageFormat FormatOfImage)
		{
			byte[] result = null;
			try
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					ImageToConvert.Save(memoryStream, FormatOfImage);
					result = memoryStream.ToArray();
				}
				// The resized image is disposed here, so callers must not use it after conversion.
				ImageToConvert.Dispose();
				return result;
			}
			catch (Exception ex)
			{
				ex.GetBaseException();
				return result;
			}
		}

		public DataSet DataSetErzeugen(string Query)
		{
			// When the option is set, only the current partner is printed and the search query is
			// not run.
			if (!NurAusgewähltenGeschäftspartnerAnzeigen)
			{
				// The select list is replaced by the partner ID alone so that the search query
				// returns one ID column. The lazy, single-line match reaches only up to the first
				// "from", even across line breaks.
				Query = Regex.Replace(Query, "select(.*?)from", "select k.kundenID from", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				ArrayList singleColumn_Raw = User.Current.Datenbankverbindung.getSingleColumn_Raw(Query);
				foreach (object item in singleColumn_Raw)
				{
					Geschäftspartner value = Geschäftspartner.GeschäftspartnerLaden((int)item);
					// This list is a field and is never cleared, so each call appends to the
					// partners of any earlier call.
					geschäftspartner.Add(value);
				}
			}
			else
			{
				geschäftspartner.Add(aktuellerGeschäftspartner);
			}
			// The partner table must be filled first. It is the only table placed in
			// dsGeschäftspartner, while the other tables go to the subreports. The order of the
			// later calls is free, but every table must exist before the preview parameters read
			// their row counts.
			GeschäftspartnerFüllen(geschäftspartner);
			AnsprechpartnerFüllen(geschäftspartner);
			KontakteFüllen(geschäftspartner);
			TermineFüllen(geschäftspartner);
			BelegeFüllen(geschäftspartner);
			return dsGeschäftspartner;
		}

		public void DruckVorschauAnsprechpartner(string Query)
		{
			DataSetErzeugen(Query);
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new FormParam("BerichtsInformationen", BerichtsInformationen));
			arrayList.Add(new FormParam("GeschäftspartnerAnzeigen", GeschäftspartnerAnzeigen));
			arrayList.Add(new FormParam("GeschäftspartnerAnschrift", GeschäftspartnerAnschrift));
			arrayList.Add(new FormParam("GeschäftspartnerNotizen", GeschäftspartnerNotizen));
			arrayList.Add(new FormParam("GeschäftspartnerBild", GeschäftspartnerBild));
			arrayList.Add(new FormParam("GeschäftspartnerFaktura", GeschäftspartnerFaktura));
			arrayList.Add(new FormParam("GeschäftspartnerLetzteAktionen", GeschäftspartnerLetzteAktionen));
			arrayList.Add(new FormParam("GeschäftspartnerKategorien", GeschäftspartnerKategorien));
			arrayList.Add(new FormParam("SeitenumbruchNachJedemGeschäftspartner", SeitenumbruchNachJedemGeschäftspartner));
			// A section is turned on only when its option is set and its table has rows, so the
			// report never shows an empty subreport heading.
			arrayList.Add(new FormParam("GeschäftspartnerKontakte", dtKontakte.Rows.Count != 0 && GeschäftspartnerKontakte));
			arrayList.Add(new FormParam("GeschäftspartnerTermine", dtTermine.Rows.Count != 0 && GeschäftspartnerTermine));
			arrayList.Add(new FormParam("GeschäftspartnerBelege", dtBelege.Rows.Count != 0 && GeschäftspartnerBelege));
			arrayList.Add(new FormParam("AnsprechpartnerAnzeigen", dtAnsprechpartner.Rows.Count != 0 && AnsprechpartnerAnzeigen));
			arrayList.Add(new FormParam("AnsprechpartnerAnschrift", AnsprechpartnerAnschrift));
			arrayList.Add(new FormParam("AnsprechpartnerNotizen", AnsprechpartnerNotizen));
			arrayList.Add(new FormParam("AnsprechpartnerKategorien", AnsprechpartnerKategorien));
			arrayList.Add(new FormParam("AnsprechpartnerBild", AnsprechpartnerBild));
			arrayList.Add(new FormParam("SeitenumbruchNachJedemAnsprechpartner", SeitenumbruchNachJedemAnsprechpartner));
			// Each DataTable can belong to only one DataSet, so each subreport gets its own
			// DataSet named after it.
			DataSet dataSet = new DataSet("Ansprechpartner");
			dataSet.Tables.Add(dtAnsprechpartner);
			DataSet dataSet2 = new DataSet("Kontakte");
			dataSet2.Tables.Add(dtKontakte);
			DataSet dataSet3 = new DataSet("Termine");
			dataSet3.Tables.Add(dtTermine);
			DataSet dataSet4 = new DataSet("Belege");
			dataSet4.Tables.Add(dtBelege);
			MdiHelper.AddChild(new PreviewForm(User.Current, ModulNummer.WaWi_Marketing, Formular.Maske.Geschäftspartner, Formular.SubMaske.Geschäftspartner_Übersicht, 0, arrayList, dsGeschäftspartner, null, null, null, -1, new SubreportDataSource[4]
			{
				new SubreportDataSource("AnsprechpartnerUnterbericht", dataSet),
				new SubreportDataSource("KontakteUnterbericht", dataSet2),
				new SubreportDataSource("TermineUnterbericht", dataSet3),
				new SubreportDataSource("BelegeUnterbericht", dataSet4)
			}), parentForm);
		}

		private void GeschäftspartnerFüllen(IList Geschäftspartner)
		{
			DataTable dataTable = new DataTable("Geschäftspartner");
			DataColumn column = dataTable.Columns.Add("ID", typeof(int));
			DataColumn column2 = dataTable.Columns.Add("nummer", typeof(int));
			DataColumn column3 = dataTable.Columns.Add("firm1", typeof(string));
			DataColumn column4 = dataTable.Columns.Add("firm2", typeof(string));
			DataColumn column5 = dataTable.Columns.Add("firm3", typeof(string));
			DataColumn column6 = dataTable.Columns.Add("email", typeof(string));
			DataColumn column7 = dataTable.Columns.Add("internet", typeof(string));
			DataColumn column8 = dataTable.Columns.Add("festnetz", typeof(string));
			DataColumn column9 = dataTable.Columns.Add("mobil", typeof(string));
			DataColumn column10 = dataTable.Columns.Add("fax", typeof(string));
			DataColumn column11 = dataTable.Columns.Add("bild", typeof(byte[]));
			DataColumn column12 = dataTable.Columns.Add("notizen", typeof(string));
			DataColumn column13 = dataTable.Columns.Add("plz", typeof(string));
			DataColumn column14 = dataTable.Columns.Add("ort", typeof(string));
			DataColumn column15 = dataTable.Columns.Add("land", typeof(string));
			DataColumn column16 = dataTable.Columns.Add("straße", typeof(string));
			DataColumn column17 = dataTable.Columns.Add("postfach", typeof(string));
			DataColumn column18 = dataTable.Columns.Add("umsatzABC", typeof(string));
			DataColumn column19 = dataTable.Columns.Add("umsatzJahr", typeof(decimal));
			DataColumn column20 = dataTable.Columns.Add("fakturanotizen", typeof(string));
			DataColumn column21 = dataTable.Columns.Add("preisliste", typeof(int));
			DataColumn column22 = dataTable.Columns.Add("kreditlimit", typeof(decimal));
			DataColumn column23 = dataTable.Columns.Add("offeneposten", typeof(decimal));
			DataColumn column24 = dataTable.Columns.Add("Bonitaetsindex", typeof(string));
			DataColumn column25 = dataTable.Columns.Add("LetzterKontakt", typeof(DateTime));
			DataColumn column26 = dataTable.Columns.Add("LetzteKontaktart", typeof(string));
			DataColumn column27 = dataTable.Columns.Add("LetztesAngebot", typeof(DateTime));
			DataColumn column28 = dataTable.Columns.Add("LetzteAngebotSumme", typeof(decimal));
			DataColumn column29 = dataTable.Columns.Add("LetzterAuftrag", typeof(DateTime));
			DataColumn column30 = dataTable.Columns.Add("LetzterAuftragSumme", typeof(decimal));
			DataColumn column31 = dataTable.Columns.Add("LetzteRechnung", typeof(DateTime));
			DataColumn column32 = dataTable.Columns.Add("LetzteRechnungSumme", typeof(decimal));
			DataColumn column33 = dataTable.Columns.Add("Kategorien", typeof(string));
			dsGeschäftspartner.Tables.Add(dataTable);
			foreach (Geschäftspartner item in Geschäftspartner)
			{
				DataRow dataRow = dataTable.NewRow();
				dataRow[column] = item.ID;
				// The ID is always written so that the subreports can be linked. The other fields
				// are filled only when partner details are enabled.
				if (GeschäftspartnerAnzeigen)
				{
					dataRow[column2] = item.Nummer;
					dataRow[column3] = item.FirmBez1;
					dataRow[column4] = item.FirmBez2;
					dataRow[column5] = item.FirmBez3;
					dataRow[column7] = item.Web;
					dataRow[column6] = item.Email;
					dataRow[column8] = Format.Telefonnummer(item.TelefonVorw, item.Telefon);
					dataRow[column9] = Format.Telefonnummer(item.MobilVorw, item.Mobil);
					dataRow[column10] = Format.Telefonnummer(item.FaxVorw, item.Fax);
					dataRow[column13] = item.Anschrift.Plz;
					dataRow[column14] = item.Anschrift.Ort;
					dataRow[column16] = item.Anschrift.Straße;
					dataRow[column17] = item.Anschrift.Postfach;
					dataRow[column15] = item.Anschrift.Landname;
					if (GeschäftspartnerBild && item.ImageData != null)
					{
						Image img = ConvertByteArrayToImage(item.ImageData);
						GraphicsUnit pageUnit = GraphicsUnit.World;
						pageUnit = GraphicsUnit.Point;
						RectangleF bounds = img.GetBounds(ref pageUnit);
						Image value;
						if (bounds.Size.Width > bounds.Size.Height)
						{
							value = ResizePic(img, 150, 200, Absolut: true, Color.White, -1.0, -1.0);
							dataRow[column11] = ConvertImageToByteArray(value, ImageFormat.Bmp);
						}
						else if (bounds.Size.Height >= bounds.Size.Width)
						{
							value = ResizePic(img, 150, 180, Absolut: true, Color.White, -1.0, -1.0);
							dataRow[column11] = ConvertImageToByteArray(value, ImageFormat.Bmp);
						}
						img.Dispose();
					}
					dataRow[column12] = LimitString(item.Notizen, GeschäftspartnerNotizenLimit);
					dataRow[column19] = item.UmsatzSollJahr;
					dataRow[column18] = item.ABC;
					dataRow[column20] = item.FakturaNotizen;
					dataRow[column21] = item.Preisliste;
					dataRow[column23] = item.OffenePosten;
					// Missing dates become DBNull because the DateTime column cannot hold null.
					// ZephirDate values are unwrapped to their DateTime.
					dataRow[column25] = NullConvert(item.KontaktDate);
					dataRow[column26] = item.Kontaktart;
					dataRow[column27] = NullConvert(item.LetzteWerte.AngebotDate);
					dataRow[column28] = item.LetzteWerte.AngebotWert;
					dataRow[column29] = NullConvert(item.LetzteWerte.AuftragDate);
					dataRow[column30] = item.LetzteWerte.AuftragWert;
					dataRow[column31] = NullConvert(item.LetzteWerte.RechnungDate);
					dataRow[column32] = item.LetzteWerte.RechnungWert;
					Bonitaet bonitaet = item.Bonitaet;
					dataRow[column22] = bonitaet.Kreditlimit;
					dataRow[column24] = bonitaet.BoniIndex;
					if (GeschäftspartnerKategorien)
					{
						string text = "";
						foreach (Kategorie item2 in item.KategorienListe.Items)
						{
							text = text + item2.Bezeichnung + "\r\n";
						}
						dataRow[column33] = text;
					}
				}
				dataTable.Rows.Add(dataRow);
			}
		}

		private bool GetBool(string Keyname, bool def_val)
		{
			return User.Current.GetBoolValue(typeof(GeschäftspartnerDruck), Keyname, def_val);
		}

		private DateTime GetDate(string Keyname, DateTime def_val)
		{
			return User.Current.GetDateValue(typeof(GeschäftspartnerDruck), Keyname, def_val);
		}

		private int GetInt(string Keyname, int def_val)
		{
			return User.Current.GetIntValue(typeof(GeschäftspartnerDruck), Keyname, def_val);
		}

		private void KontakteFüllen(IList Geschäftspartner)
		{
			dtKontakte = new DataTable("Kontakte");
			DataColumn column = dtKontakte.Columns.Add("GeschäftspartnerID", typeof(int));
			DataColumn column2 = dtKontakte.Columns.Add("AnsprechpartnerID", typeof(int));
			DataColumn column3 = dtKontakte.Columns.Add("Art", typeof(string));
			DataColumn column4 = dtKontakte.Columns.Add("Zeit", typeof(string));
			DataColumn column5 = dtKontakte.Columns.Add("Betreff", typeof(string));
			DataColumn column6 = dtKontakte.Columns.Add("Daten", typeof(string));
			foreach (Geschäftspartner item in Geschäftspartner)
			{
				// Partner contacts are loaded only when the option is on. Rows are added only
				// while NurAusgewähltenKontaktAnzeigen is set, so otherwise the table stays empty.
				if (GeschäftspartnerKontakte)
				{
					foreach (Kontakt item2 in Kontakt.GeschäftspartnerKontakte(item, (!(KontakteVon == DateTime.MinValue)) ? new ZephirDate(KontakteVon) : null, (!(KontakteBis == DateTime.MinValue)) ? new ZephirDate(KontakteBis) : null))
					{
						if (NurAusgewähltenKontaktAnzeigen)
						{
							DataRow dataRow = dtKontakte.NewRow();
							// Partner contact rows carry only the partner ID, and contact person
							// rows carry only the contact person ID. The subreport links each kind
							// by its own column.
							dataRow[column] = item.ID;
							dataRow[column4] = item2.Date.Date.ToShortDateString() + " " + item2.Uhrzeit;
							dataRow[column3] = item2.Kontaktart;
							dataRow[column5] = item2.Betreff;
							string text = Converter.IsRichText(item2.Bemerkungen) ? Converter.ConvertRtfToText(item2.Bemerkungen) : item2.Bemerkungen;
							dataRow[column6] = LimitString(text, KontaktdatenLimit);
							dtKontakte.Rows.Add(dataRow);
						}
					}
				}
				// Contact person contacts are added when AnsprechpartnerKontakte is set.
				if (!AnsprechpartnerKontakte)
				{
					continue;
				}
				foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner item3 in AnspListe(item))
				{
					if (!AnsprechpartnerArchivdrucken && item3.Archiviert)
					{
						continue;
					}
					foreach (Kontakt item4 in Kontakt.AnsprechpartnerKontakte(item3, (!(AnspKontakteVon == DateTime.MinValue)) ? new ZephirDate(AnspKontakteVon) : null, (!(AnspKontakteBis == DateTime.MinValue)) ? new ZephirDate(AnspKontakteBis) : null))
					{
						if (NurAusgewähltenKontaktAnzeigen)
						{
							DataRow dataRow2 = dtKontakte.NewRow();
							dataRow2[column2] = item3.ID;
							dataRow2[column4] = item4.Date.Date.ToShortDateString() + " " + item4.Uhrzeit;
							dataRow2[column3] = item4.Kontaktart;
							dataRow2[column5] = item4.Betreff;
							string text2 = Converter.IsRichText(item4.Bemerkungen) ? Converter.ConvertRtfToText(item4.Bemerkungen) : item4.Bemerkungen;
							dataRow2[column6] = LimitString(text2, KontaktdatenLimit);
							dtKontakte.Rows.Add(dataRow2);
						}
					}
				}
			}
		}

		private string LimitString(string S, int Limit)
		{
			S = S.Trim();
			// A limit of 0 means no line limit, so only the outer whitespace is trimmed. S must
			// not be null, because Trim is called before this check.
			if (Limit == 0)
			{
				return S;
			}
			string[] array = S.Split('\n');
			// The capacity of 80 characters per line is only a sizing hint. The real cap is the
			// 120 characters per line applied below.
			StringBuilder stringBuilder = new StringBuilder(80 * Limit);
			for (int i = 0; i < Math.Min(Limit, array.Length); i++)
			{
				stringBuilder.Append(array[i].Trim());
				stringBuilder.Append("\r\n");
			}
			// Cuts to at most Limit lines, then to Limit * 120 characters. For example, Limit 3 on
			// a 10-line note keeps the first 3 trimmed lines, each ended by CRLF, capped at 360
			// characters, with the trailing CRLF trimmed off.
			return stringBuilder.ToString().Substring(0, Math.Min(stringBuilder.ToString().Length, Limit * 120)).TrimEnd();
		}

		private object NullConvert(object Obj)
		{
			object result;
			if (Obj is ZephirDate)
			{
				result = ((ZephirDate)Obj).Date;
			}
			else if (Obj != null)
			{
				result = Obj;
			}
			else
			{
				DBNull value = DBNull.Value;
				result = value;
			}
			return result;
		}

		private Image ResizePic(Image Source, int Width, int Height, bool Absolut, Color Fill, double MaxFactorX, double MaxFactorY)
		{
			if (Source == null)
			{
				return null;
			}
			// The scale factor fits the picture inside Width by Height and keeps its aspect ratio.
			// For example, a 600x300 source into a 150x200 box gives factors 0.25 and 0.667, so
			// 0.25 is used and the picture is drawn at 150x75.
			double num = Width / (double)Source.Width;
			// A MaxFactor of -1 turns off the upscaling cap. When the cap is active and the fit
			// factor exceeds it, the target box shrinks to the capped size.
			if (num > MaxFactorX & (MaxFactorX > -1.0))
			{
				Width = (int)(Source.Width * MaxFactorX);
				num = MaxFactorX;
			}
			double num2 = Height / (double)Source.Height;
			if (num2 > MaxFactorY & (MaxFactorY > -1.0))
			{
				Height = (int)(Source.Height * MaxFactorY);
				num2 = MaxFactorY;
			}
			double num3;
			if (num < num2)
			{
				num3 = num;
			}
			else
			{
				num3 = num2;
			}
			int num4 = (int)(Source.Width * num3);
			int num5 = (int)(Source.Height * num3);
			Bitmap bitmap;
			int x;
			int y;
			// With Absolut set, the bitmap is always the full target box and the picture is
			// centred on the fill colour. In the 600x300 example that gives offsets 0 and 62.
			if (Absolut)
			{
				bitmap = new Bitmap(Width, Height);
				x = (Width - num4) / 2;
				y = (Height - num5) / 2;
			}
			else
			{
				// Without Absolut, the bitmap is exactly the scaled picture, so no fill shows.
				bitmap = new Bitmap(num4, num5);
				x = 0;
				y = 0;
			}
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				// The fill is painted first so the padding, and any transparent areas, come out in
				// the fill colour rather than transparent.
				using (SolidBrush brush = new SolidBrush(Fill))
				{
					graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
				}
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(Source, new Rectangle(x, y, num4, num5));
			}
			return bitmap;
		}

		public void Save()
		{
			SetBool("GeschäftspartnerAnzeigen", GeschäftspartnerAnzeigen);
			SetBool("GeschäftspartnerNotizen", GeschäftspartnerNotizen);
			SetBool("GeschäftspartnerAnschrift", GeschäftspartnerAnschrift);
			SetBool("GeschäftspartnerBild", GeschäftspartnerBild);
			SetBool("GeschäftspartnerFaktura", GeschäftspartnerFaktura);
			SetBool("GeschäftspartnerLetzteAktionen", GeschäftspartnerLetzteAktionen);
			SetBool("GeschäftspartnerKategorien", GeschäftspartnerKategorien);
			SetBool("SeitenumbruchNachJedemGeschäftspartner", SeitenumbruchNachJedemGeschäftspartner);
			SetBool("NurAusgewähltenGeschäftspartnerAnzeigen", NurAusgewähltenGeschäftspartnerAnzeigen);
			SetBool("NurAusgewähltenKontaktAnzeigen", NurAusgewähltenKontaktAnzeigen);
			SetBool("GeschäftspartnerTermine", GeschäftspartnerTermine);
			SetBool("GeschäftspartnerKontakte", GeschäftspartnerKontakte);
			SetBool("GeschäftspartnerBelege", GeschäftspartnerBelege);
			SetBool("AnsprechpartnerAnzeigen", AnsprechpartnerAnzeigen);
			SetBool("AnsprechpartnerAnschrift", AnsprechpartnerAnschrift);
			SetBool("AnsprechpartnerNotizen", AnsprechpartnerNotizen);
			SetBool("AnsprechpartnerBild", AnsprechpartnerBild);
			SetBool("AnsprechpartnerKontakte", AnsprechpartnerKontakte);
			SetBool("AnsprechpartnerKategorien", AnsprechpartnerKategorien);
			SetBool("SeitenumbruchNachJedemAnsprechpartner", SeitenumbruchNachJedemAnsprechpartner);
			SetBool("NurAusgewähltenAnsprechpartnerAnzeigen", NurAusgewähltenAnsprechpartnerAnzeigen);
			SetInt("GeschäftspartnerNotizenLimit", GeschäftspartnerNotizenLimit);
			SetInt("AnsprechpartnerNotizenLimit", AnsprechpartnerNotizenLimit);
			SetInt("KontaktdatenLimit", KontaktdatenLimit);
			SetInt("TermindatenLimit", TermindatenLimit);
			SetDate("TermineVon", TermineVon);
			SetDate("TermineBis", TermineBis);
			SetDate("KontakteVon", KontakteVon);
			SetDate("KontakteBis", KontakteBis);
			SetDate("BelegeVon", BelegeVon);
			SetDate("BelegeBis", BelegeBis);
			SetDate("AnspKontakteVon", AnspKontakteVon);
			SetDate("AnspKontakteBis", AnspKontakteBis);
			// The periods are stored by ID and mapped back through Zeitraum.GetByID on load.
			SetInt("BelegeZeitraum", BelegeZeitraum.ID);
			SetInt("TermineZeitraum", TermineZeitraum.ID);
			SetInt("KontakteZeitraum", KontakteZeitraum.ID);
			SetInt("AnspKontakteZeitraum", AnspKontakteZeitraum.ID);
		}

		private void SetBool(string Keyname, bool Val)
		{
			User.Current.SetBoolValue(typeof(GeschäftspartnerDruck), Keyname, Val);
		}

		private void SetDate(string Keyname, DateTime Val)
		{
			User.Current.SetDateValue(typeof(GeschäftspartnerDruck), Keyname, Val);
		}

		private void SetInt(string Keyname, int Val)
		{
			User.Current.SetIntValue(typeof(GeschäftspartnerDruck), Keyname, Val);
		}

		public void SetSuchParams(string Suchtext, Kategorie Kategorie, Personal Betreuer, bool Interessenten, bool Kunden, bool Lieferanten)
		{
			string text = Sprachtools.Translate("Kontaktbericht\r\n");
			// An empty search text or "*" means no filter, so "Alle" is added only when a real
			// search text was given.
			if (Suchtext != "" && Suchtext != "*")
			{
				text += Sprachtools.Translate("Alle ");
			}
			if (Interessenten)
			{
				text += Sprachtools.Translate("Interessenten, ");
			}
			if (Kunden)
			{
				text += Sprachtools.Translate("Kunden, ");
			}
			if (Lieferanten)
			{
				text += Sprachtools.Translate("Lieferanten, ");
			}
			// Trailing commas and spaces left by the last selected group are removed before the
			// sentence is finished.
			text = text.TrimEnd(',', ' ');
			text = text + Sprachtools.Translate(" die mit '") + Suchtext + Sprachtools.Translate("' übereinstimmen.\r\n");
			// The root category stands for no category filter and is not listed.
			if (Kategorie != null && Kategorie.ID != Kategorie.Root)
			{
				text = text + Sprachtools.Translate("Kategorie: ") + Kategorie.Bezeichnung + "\r\n";
			}
			if (Betreuer != null)
			{
				text = text + Sprachtools.Translate("Betreuer: ") + Betreuer.VollName + "\r\n";
			}
			BerichtsInformationen = text;
		}

		private void TermineFüllen(IList Geschäftspartner)
		{
			dtTermine = new DataTable("Termine");
			DataColumn column = dtTermine.Columns.Add("GeschäftspartnerID", typeof(int));
			DataColumn column2 = dtTermine.Columns.Add("Zeit", typeof(string));
			DataColumn column3 = dtTermine.Columns.Add("Betreff", typeof(string));
			DataColumn column4 = dtTermine.Columns.Add("Daten", typeof(string));
			if (!GeschäftspartnerTermine)
			{
				return;
			}
			foreach (Geschäftspartner item in Geschäftspartner)
			{
				// Appointments are loaded by reflection from the PIM module. The call expects a
				// static method that takes the ID and two nullable dates and returns ITermin[].
				ITermin[] array = (ITermin[])ObjectSupport.InvokeStaticMethod(Dlls.PimModul, "PIMModul.Termin", "GeschäftspartnerTermine", new object[3]
				{
					item.ID,
					(!(TermineVon == DateTime.MinValue)) ? new ZephirDate(TermineVon) : null,
					(!(TermineBis == DateTime.MinValue)) ? new ZephirDate(TermineBis) : null
				});
				foreach (ITermin obj in array)
				{
					DataRow dataRow = dtTermine.NewRow();
					dataRow[column] = item.ID;
					dataRow[column3] = obj.Betreff;
					string text = Converter.IsRichText(obj.Bemerkungen) ? Converter.ConvertRtfToText(obj.Bemerkungen) : obj.Bemerkungen;
					dataRow[column4] = LimitString(text, TermindatenLimit);
					// All-day appointments show only the date, and the others add the start time.
					dataRow[column2] = obj.TerminBeginn.ToShortDateString() + (obj.OhneUhrzeit ? "" : (" " + obj.TerminBeginn.ToShortTimeString()));
					dtTermine.Rows.Add(dataRow);
				}
			}
		}
	}
}
