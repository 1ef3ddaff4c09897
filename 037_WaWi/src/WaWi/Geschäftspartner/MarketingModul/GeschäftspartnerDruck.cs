/*
 * Builds the data for a printed business partner report and opens it in a preview window. The
 * constructor loads each print option from the current user's stored settings, and Save writes
 * them back under the same keys. DataSetErzeugen chooses the partners, either the current one or
 * every row of a search query. It then fills one table each for partners, contact persons,
 * contacts, appointments and documents, in that order. DruckVorschauAnsprechpartner calls it,
 * turns the options into report parameters and hands the main data set plus one data set per
 * subreport to the preview form. SetSuchParams supplies the header text that the preview passes on
 * as BerichtsInformationen.
 */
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

		/// <summary>
		/// Holds only the partner table. The detail tables stay outside it and are wrapped in their
		/// own data sets for the subreports.
		/// </summary>
		private DataSet dsGeschäftspartner = new DataSet("Geschäftspartner");

		/// <summary>
		/// Partners chosen by DataSetErzeugen. Entries are appended and never removed, and every
		/// fill method iterates this same list.
		/// </summary>
		private IList geschäftspartner = new ArrayList();

		/// <summary>
		/// The four periods are loaded and saved as their integer ID through Zeitraum.GetByID and
		/// Zeitraum.ID.
		/// </summary>
		public WindowsControlLibrary.DruckEinstellungen.Zeitraum AnspKontakteZeitraum;

		public WindowsControlLibrary.DruckEinstellungen.Zeitraum BelegeZeitraum;

		public WindowsControlLibrary.DruckEinstellungen.Zeitraum KontakteZeitraum;

		public WindowsControlLibrary.DruckEinstellungen.Zeitraum TermineZeitraum;

		/// <summary>
		/// Each Von/Bis pair bounds one detail list. DateTime.MinValue means that side is open and
		/// is passed on as null.
		/// </summary>
		public DateTime AnspKontakteBis;

		public DateTime AnspKontakteVon;

		public DateTime BelegeBis;

		public DateTime BelegeVon;

		public DateTime KontakteBis;

		public DateTime KontakteVon;

		public DateTime TermineBis;

		public DateTime TermineVon;

		private Form parentForm;

		/// <summary>
		/// The detail tables are created only by their fill methods, so they are null until
		/// DataSetErzeugen has run.
		/// </summary>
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

		/// <summary>
		/// The limits count lines of text, and 0 means no cut (see LimitString).
		/// </summary>
		public int AnsprechpartnerNotizenLimit;

		public int GeschäftspartnerNotizenLimit;

		public int KontaktdatenLimit;

		public int TermindatenLimit;

		/// <summary>
		/// Header text for the report, set by SetSuchParams and passed on unchanged as a report
		/// parameter.
		/// </summary>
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
			// Each option is read from the current user's settings under this type and the given
			// key, with def_val as the default. Save writes the same keys back.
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
			// This flag comes from the search panel instead of the stored settings, and Save does
			// not write it.
			AnsprechpartnerArchivdrucken = GeschäftspartnerSuchPanel.AnsprArchivdrucken();
			SeitenumbruchNachJedemAnsprechpartner = GetBool("SeitenumbruchNachJedemAnsprechpartner", def_val: false);
			NurAusgewähltenAnsprechpartnerAnzeigen = GetBool("NurAusgewähltenAnsprechpartnerAnzeigen", def_val: false);
			GeschäftspartnerNotizenLimit = GetInt("GeschäftspartnerNotizenLimit", 0);
			AnsprechpartnerNotizenLimit = GetInt("AnsprechpartnerNotizenLimit", 0);
			KontaktdatenLimit = GetInt("KontaktdatenLimit", 0);
			TermindatenLimit = GetInt("TermindatenLimit", 0);
			// Periods are stored as integer IDs and turned back into Zeitraum objects, with 0 as
			// the default ID.
			TermineZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(GetInt("TermineZeitraum", 0));
			KontakteZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(GetInt("KontakteZeitraum", 0));
			BelegeZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(GetInt("BelegeZeitraum", 0));
			AnspKontakteZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(GetInt("AnspKontakteZeitraum", 0));
			// Date bounds default to the value returned by the connection's GetDateTime.
			TermineVon = GetDate("TermineVon", User.Current.Datenbankverbindung.GetDateTime());
			TermineBis = GetDate("TermineBis", User.Current.Datenbankverbindung.GetDateTime());
			KontakteVon = GetDate("KontakteVon", User.Current.Datenbankverbindung.GetDateTime());
			KontakteBis = GetDate("KontakteBis", User.Current.Datenbankverbindung.GetDateTime());
			BelegeVon = GetDate("BelegeVon", User.Current.Datenbankverbindung.GetDateTime());
			BelegeBis = GetDate("BelegeBis", User.Current.Datenbankverbindung.GetDateTime());
			AnspKontakteVon = GetDate("AnspKontakteVon", User.Current.Datenbankverbindung.GetDateTime());
			AnspKontakteBis = GetDate("AnspKontakteBis", User.Current.Datenbankverbindung.GetDateTime());
			// Without a PIM license, both contact lists are switched off after loading, whatever
			// was stored. A later Save then stores false for them.
			if (Lizenzen.GetLicenseCount(LizenzTyp.PIM) <= 0)
			{
				AnsprechpartnerKontakte = false;
				GeschäftspartnerKontakte = false;
			}
		}

		/// <summary>
		/// Builds the contact person table with one row per contact person of each listed partner.
		/// Each row is linked to its partner by GeschäftspartnerID.
		/// </summary>
		private void AnsprechpartnerFüllen(IList Geschäftspartner)
		{
			dtAnsprechpartner = new DataTable("Ansprechpartner");
			DataColumn geschäftspartnerIDSpalte = dtAnsprechpartner.Columns.Add("GeschäftspartnerID", typeof(int));
			DataColumn idSpalte = dtAnsprechpartner.Columns.Add("ID", typeof(int));
			DataColumn nameSpalte = dtAnsprechpartner.Columns.Add("Name", typeof(string));
			DataColumn funktionSpalte = dtAnsprechpartner.Columns.Add("Funktion", typeof(string));
			DataColumn emailSpalte = dtAnsprechpartner.Columns.Add("email", typeof(string));
			DataColumn festnetzSpalte = dtAnsprechpartner.Columns.Add("festnetz", typeof(string));
			DataColumn mobilSpalte = dtAnsprechpartner.Columns.Add("mobil", typeof(string));
			DataColumn faxSpalte = dtAnsprechpartner.Columns.Add("fax", typeof(string));
			DataColumn firm1Spalte = dtAnsprechpartner.Columns.Add("Firm1", typeof(string));
			DataColumn firm2Spalte = dtAnsprechpartner.Columns.Add("Firm2", typeof(string));
			DataColumn firm3Spalte = dtAnsprechpartner.Columns.Add("Firm3", typeof(string));
			DataColumn plzSpalte = dtAnsprechpartner.Columns.Add("plz", typeof(string));
			DataColumn ortSpalte = dtAnsprechpartner.Columns.Add("ort", typeof(string));
			DataColumn straßeSpalte = dtAnsprechpartner.Columns.Add("Straße", typeof(string));
			DataColumn postfachSpalte = dtAnsprechpartner.Columns.Add("postfach", typeof(string));
			DataColumn landSpalte = dtAnsprechpartner.Columns.Add("land", typeof(string));
			DataColumn notizenSpalte = dtAnsprechpartner.Columns.Add("Notizen", typeof(string));
			DataColumn bildSpalte = dtAnsprechpartner.Columns.Add("bild", typeof(byte[]));
			DataColumn kategorienSpalte = dtAnsprechpartner.Columns.Add("Kategorien", typeof(string));
			// The columns are created before this check, so the table exists, empty, when both
			// flags are off. DruckVorschauAnsprechpartner reads its row count and hands it to a
			// subreport.
			if (!AnsprechpartnerAnzeigen && !AnsprechpartnerKontakte)
			{
				return;
			}
			foreach (Geschäftspartner partner in Geschäftspartner)
			{
				foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner in AnspListe(partner))
				{
					// Archived contact persons are skipped unless archive printing is on.
					if (!AnsprechpartnerArchivdrucken && ansprechpartner.Archiviert)
					{
						continue;
					}
					DataRow zeile = dtAnsprechpartner.NewRow();
					zeile[geschäftspartnerIDSpalte] = ansprechpartner.Firma.ID;
					zeile[idSpalte] = ansprechpartner.ID;
					zeile[nameSpalte] = ansprechpartner.VollName;
					zeile[funktionSpalte] = ansprechpartner.Funktion;
					zeile[firm3Spalte] = ansprechpartner.FirmBez3;
					zeile[emailSpalte] = ansprechpartner.EMail;
					zeile[festnetzSpalte] = Format.Telefonnummer(ansprechpartner.Vorw, ansprechpartner.Telefon);
					zeile[mobilSpalte] = Format.Telefonnummer(ansprechpartner.HandyVorw, ansprechpartner.Handy);
					zeile[faxSpalte] = Format.Telefonnummer(ansprechpartner.FaxVorw, ansprechpartner.Fax);
					zeile[firm1Spalte] = ansprechpartner.FirmBez1;
					zeile[firm2Spalte] = ansprechpartner.FirmBez2;
					zeile[firm3Spalte] = ansprechpartner.FirmBez3;
					zeile[plzSpalte] = ansprechpartner.Anschrift.Plz;
					zeile[ortSpalte] = ansprechpartner.Anschrift.Ort;
					zeile[straßeSpalte] = ansprechpartner.Anschrift.Straße;
					zeile[postfachSpalte] = ansprechpartner.Anschrift.Postfach;
					zeile[landSpalte] = ansprechpartner.Anschrift.Landname;
					// The picture is decoded, fitted into a white box and stored again as BMP
					// bytes. With no picture, or with the flag off, the bild column stays DBNull.
					if (AnsprechpartnerBild && ansprechpartner.ImageData != null)
					{
						Image img = ConvertByteArrayToImage(ansprechpartner.ImageData);
						GraphicsUnit pageUnit = GraphicsUnit.World;
						pageUnit = GraphicsUnit.Point;
						// GetBounds returns the image size in the unit written back into pageUnit.
						// Only the ratio of width to height is used from it.
						RectangleF bounds = img.GetBounds(ref pageUnit);
						Image skaliert;
						// Wide images go into a 150 by 200 box and all others into 150 by 180.
						// ResizePic centres the scaled image in that box.
						if (bounds.Size.Width > bounds.Size.Height)
						{
							skaliert = ResizePic(img, 150, 200, Absolut: true, Color.White, -1.0, -1.0);
							zeile[bildSpalte] = ConvertImageToByteArray(skaliert, ImageFormat.Bmp);
						}
						else if (bounds.Size.Height >= bounds.Size.Width)
						{
							skaliert = ResizePic(img, 150, 180, Absolut: true, Color.White, -1.0, -1.0);
							zeile[bildSpalte] = ConvertImageToByteArray(skaliert, ImageFormat.Bmp);
						}
						// ConvertImageToByteArray disposes the scaled copy after saving it, and
						// this line releases the decoded original.
						img.Dispose();
					}
					// Notes are trimmed and cut to AnsprechpartnerNotizenLimit lines. A null note
					// would throw in LimitString.
					zeile[notizenSpalte] = LimitString(ansprechpartner.Notizen, AnsprechpartnerNotizenLimit);
					// Category names are joined with a line break after each one, including the
					// last. The column stays DBNull when the flag is off.
					if (AnsprechpartnerKategorien)
					{
						string kategorien = "";
						foreach (Kategorie kategorie in ansprechpartner.KategorienListe.Items)
						{
							kategorien = kategorien + kategorie.Bezeichnung + "\r\n";
						}
						zeile[kategorienSpalte] = kategorien;
					}
					dtAnsprechpartner.Rows.Add(zeile);
				}
			}
		}

		/// <summary>
		/// Returns the contact persons to print for one partner, honouring the single-selection
		/// option.
		/// </summary>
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
				WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner[] auswahl = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner[1];
				WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner = aktuellerAnsprechpartner;
				auswahl[0] = ansprechpartner;
				return auswahl;
			}
			// The ArrayList constructor copies the partner's collection into a new list.
			return new ArrayList(GP.Ansprechpartner);
		}

		/// <summary>
		/// Builds the document table from one database query per partner over the
		/// BelegeVon/BelegeBis range, adding one row per record read.
		/// </summary>
		private void BelegeFüllen(IList Geschäftspartner)
		{
			dtBelege = new DataTable("Belege");
			DataColumn geschäftspartnerIDSpalte = dtBelege.Columns.Add("GeschäftspartnerID", typeof(int));
			DataColumn belegTypSpalte = dtBelege.Columns.Add("BelegTyp", typeof(string));
			DataColumn objektSpalte = dtBelege.Columns.Add("Objekt", typeof(string));
			DataColumn positionenSpalte = dtBelege.Columns.Add("Positionen", typeof(int));
			DataColumn belegnummerSpalte = dtBelege.Columns.Add("Belegnummer", typeof(string));
			DataColumn belegDatumSpalte = dtBelege.Columns.Add("BelegDatum", typeof(DateTime));
			DataColumn fälligkeitsdatumSpalte = dtBelege.Columns.Add("Fälligkeitsdatum", typeof(DateTime));
			DataColumn gesamtwertSpalte = dtBelege.Columns.Add("Gesamtwert", typeof(decimal));
			// As in the other fill methods, the empty table is still created when the option is
			// off.
			if (!GeschäftspartnerBelege)
			{
				return;
			}
			foreach (Geschäftspartner partner in Geschäftspartner)
			{
				// An unset bound (DateTime.MinValue) is passed as null, so the search has no limit
				// on that side.
				string sql = BelegSuche.BelegeLaden("", null, partner, null, 0, (!(BelegeVon == DateTime.MinValue)) ? new ZephirDate(BelegeVon) : null, (!(BelegeBis == DateTime.MinValue)) ? new ZephirDate(BelegeBis) : null, WaWiBereich.EinkaufUndVerkauf, true, true, true, BelegeModul.Suchart.AlleFelder, 0, null, WaWi.Belege.LEFsuchmodus.KeineLEF);
				using (IDataReaderEx belegLeser = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				{
					while (belegLeser.Read())
					{
						DataRow zeile = dtBelege.NewRow();
						zeile[geschäftspartnerIDSpalte] = belegLeser.GetInt32("GeschaeftspartnerID");
						// The stored type number is cast to BelegTyp and printed as its short
						// code.
						BelegTyp belegTyp = (BelegTyp)belegLeser.GetInt32("BelegTyp");
						zeile[belegTypSpalte] = BelegeToolkit.BelegTypKurzzeichen(belegTyp);
						zeile[belegnummerSpalte] = belegLeser.GetString("belegnummer");
						zeile[positionenSpalte] = belegLeser.GetString("positionen");
						zeile[objektSpalte] = belegLeser.GetString("aObjektBez");
						zeile[belegDatumSpalte] = belegLeser.GetDateTime("dateAusgang");
						zeile[fälligkeitsdatumSpalte] = belegLeser.GetDateTime("dateFaellig");
						decimal gesamtwert = belegLeser.GetDecimal("fpGesamtwert");
						// Net documents keep fpGesamtwert. Any other setting adds fpSteuerBetrag
						// and passes the sum as text in the "n2" format. For example, 100 plus 19
						// gives 119.00, written with the current culture's separators.
						if (BruttoNetto.GetByID(belegLeser.GetInt32("eBruttoNetto")) == BruttoNetto.Netto)
						{
							zeile[gesamtwertSpalte] = gesamtwert;
						}
						else
						{
							zeile[gesamtwertSpalte] = (gesamtwert + belegLeser.GetDecimal("fpSteuerBetrag")).ToString("n2");
						}
						dtBelege.Rows.Add(zeile);
					}
				}
			}
		}

		/// <summary>
		/// Decodes stored image bytes into an Image. Any decoding exception is rethrown unchanged
		/// to the caller.
		/// </summary>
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

		/// <summary>
		/// Encodes the image in the given format, returns the bytes and disposes the input image
		/// once saving succeeds. An exception is swallowed and the result reached so far is
		/// returned, which is null when saving failed.
		/// </summary>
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
				ImageToConvert.Dispose();
				return result;
			}
			catch (Exception ex)
			{
				ex.GetBaseException();
				return result;
			}
		}

		/// <summary>
		/// Fills the partner table and all detail tables and returns the partner data set. The
		/// detail tables are kept in fields for DruckVorschauAnsprechpartner.
		/// </summary>
		public DataSet DataSetErzeugen(string Query)
		{
			// With this option off, the first select list, up to the first "from" (even across
			// lines), is replaced so the query yields partner IDs only. For that, the query must
			// have a partner table aliased k with a kundenID column. For example, "SELECT k.*,
			// x.name FROM kunden k JOIN ..." becomes "select k.kundenID from kunden k JOIN ...".
			if (!NurAusgewähltenGeschäftspartnerAnzeigen)
			{
				Query = Regex.Replace(Query, "select(.*?)from", "select k.kundenID from", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				ArrayList partnerIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(Query);
				foreach (object partnerID in partnerIDs)
				{
					// Each ID is loaded as a full partner object, one load per ID. The cast needs
					// the column values to be boxed ints.
					Geschäftspartner partner = Geschäftspartner.GeschäftspartnerLaden((int)partnerID);
					geschäftspartner.Add(partner);
				}
			}
			else
			{
				// Otherwise only the current partner is printed, so AktuellerGeschäftspartner has
				// to be set beforehand.
				geschäftspartner.Add(aktuellerGeschäftspartner);
			}
			// GeschäftspartnerFüllen adds its table to dsGeschäftspartner. The later methods only
			// replace their field tables.
			GeschäftspartnerFüllen(geschäftspartner);
			AnsprechpartnerFüllen(geschäftspartner);
			KontakteFüllen(geschäftspartner);
			TermineFüllen(geschäftspartner);
			BelegeFüllen(geschäftspartner);
			return dsGeschäftspartner;
		}

		/// <summary>
		/// Builds all tables first, then opens a report preview as an MDI child of parentForm.
		/// </summary>
		public void DruckVorschauAnsprechpartner(string Query)
		{
			DataSetErzeugen(Query);
			ArrayList formParameter = new ArrayList();
			formParameter.Add(new FormParam("BerichtsInformationen", BerichtsInformationen));
			formParameter.Add(new FormParam("GeschäftspartnerAnzeigen", GeschäftspartnerAnzeigen));
			formParameter.Add(new FormParam("GeschäftspartnerAnschrift", GeschäftspartnerAnschrift));
			formParameter.Add(new FormParam("GeschäftspartnerNotizen", GeschäftspartnerNotizen));
			formParameter.Add(new FormParam("GeschäftspartnerBild", GeschäftspartnerBild));
			formParameter.Add(new FormParam("GeschäftspartnerFaktura", GeschäftspartnerFaktura));
			formParameter.Add(new FormParam("GeschäftspartnerLetzteAktionen", GeschäftspartnerLetzteAktionen));
			formParameter.Add(new FormParam("GeschäftspartnerKategorien", GeschäftspartnerKategorien));
			formParameter.Add(new FormParam("SeitenumbruchNachJedemGeschäftspartner", SeitenumbruchNachJedemGeschäftspartner));
			// Each detail section is switched on only when its option is set and its table has
			// rows, so empty subreports are hidden.
			formParameter.Add(new FormParam("GeschäftspartnerKontakte", dtKontakte.Rows.Count != 0 && GeschäftspartnerKontakte));
			formParameter.Add(new FormParam("GeschäftspartnerTermine", dtTermine.Rows.Count != 0 && GeschäftspartnerTermine));
			formParameter.Add(new FormParam("GeschäftspartnerBelege", dtBelege.Rows.Count != 0 && GeschäftspartnerBelege));
			formParameter.Add(new FormParam("AnsprechpartnerAnzeigen", dtAnsprechpartner.Rows.Count != 0 && AnsprechpartnerAnzeigen));
			// The remaining contact person options are passed as they are, without a row check.
			formParameter.Add(new FormParam("AnsprechpartnerAnschrift", AnsprechpartnerAnschrift));
			formParameter.Add(new FormParam("AnsprechpartnerNotizen", AnsprechpartnerNotizen));
			formParameter.Add(new FormParam("AnsprechpartnerKategorien", AnsprechpartnerKategorien));
			formParameter.Add(new FormParam("AnsprechpartnerBild", AnsprechpartnerBild));
			formParameter.Add(new FormParam("SeitenumbruchNachJedemAnsprechpartner", SeitenumbruchNachJedemAnsprechpartner));
			// Each detail table is wrapped in its own named data set. The matching
			// SubreportDataSource hands it to the subreport of that name.
			DataSet dsAnsprechpartner = new DataSet("Ansprechpartner");
			dsAnsprechpartner.Tables.Add(dtAnsprechpartner);
			DataSet dsKontakte = new DataSet("Kontakte");
			dsKontakte.Tables.Add(dtKontakte);
			DataSet dsTermine = new DataSet("Termine");
			dsTermine.Tables.Add(dtTermine);
			DataSet dsBelege = new DataSet("Belege");
			dsBelege.Tables.Add(dtBelege);
			MdiHelper.AddChild(new PreviewForm(User.Current, ModulNummer.WaWi_Marketing, Formular.Maske.Geschäftspartner, Formular.SubMaske.Geschäftspartner_Übersicht, 0, formParameter, dsGeschäftspartner, null, null, null, -1, new SubreportDataSource[4]
			{
				new SubreportDataSource("AnsprechpartnerUnterbericht", dsAnsprechpartner),
				new SubreportDataSource("KontakteUnterbericht", dsKontakte),
				new SubreportDataSource("TermineUnterbericht", dsTermine),
				new SubreportDataSource("BelegeUnterbericht", dsBelege)
			}), parentForm);
		}

		/// <summary>
		/// Builds the partner table with one row per listed partner, adding the table to
		/// dsGeschäftspartner before filling it.
		/// </summary>
		private void GeschäftspartnerFüllen(IList Geschäftspartner)
		{
			DataTable dtGeschäftspartner = new DataTable("Geschäftspartner");
			DataColumn idSpalte = dtGeschäftspartner.Columns.Add("ID", typeof(int));
			DataColumn nummerSpalte = dtGeschäftspartner.Columns.Add("nummer", typeof(int));
			DataColumn firm1Spalte = dtGeschäftspartner.Columns.Add("firm1", typeof(string));
			DataColumn firm2Spalte = dtGeschäftspartner.Columns.Add("firm2", typeof(string));
			DataColumn firm3Spalte = dtGeschäftspartner.Columns.Add("firm3", typeof(string));
			DataColumn emailSpalte = dtGeschäftspartner.Columns.Add("email", typeof(string));
			DataColumn internetSpalte = dtGeschäftspartner.Columns.Add("internet", typeof(string));
			DataColumn festnetzSpalte = dtGeschäftspartner.Columns.Add("festnetz", typeof(string));
			DataColumn mobilSpalte = dtGeschäftspartner.Columns.Add("mobil", typeof(string));
			DataColumn faxSpalte = dtGeschäftspartner.Columns.Add("fax", typeof(string));
			DataColumn bildSpalte = dtGeschäftspartner.Columns.Add("bild", typeof(byte[]));
			DataColumn notizenSpalte = dtGeschäftspartner.Columns.Add("notizen", typeof(string));
			DataColumn plzSpalte = dtGeschäftspartner.Columns.Add("plz", typeof(string));
			DataColumn ortSpalte = dtGeschäftspartner.Columns.Add("ort", typeof(string));
			DataColumn landSpalte = dtGeschäftspartner.Columns.Add("land", typeof(string));
			DataColumn straßeSpalte = dtGeschäftspartner.Columns.Add("straße", typeof(string));
			DataColumn postfachSpalte = dtGeschäftspartner.Columns.Add("postfach", typeof(string));
			DataColumn umsatzABCSpalte = dtGeschäftspartner.Columns.Add("umsatzABC", typeof(string));
			DataColumn umsatzJahrSpalte = dtGeschäftspartner.Columns.Add("umsatzJahr", typeof(decimal));
			DataColumn fakturanotizenSpalte = dtGeschäftspartner.Columns.Add("fakturanotizen", typeof(string));
			DataColumn preislisteSpalte = dtGeschäftspartner.Columns.Add("preisliste", typeof(int));
			DataColumn kreditlimitSpalte = dtGeschäftspartner.Columns.Add("kreditlimit", typeof(decimal));
			DataColumn offenePostenSpalte = dtGeschäftspartner.Columns.Add("offeneposten", typeof(decimal));
			DataColumn bonitaetsindexSpalte = dtGeschäftspartner.Columns.Add("Bonitaetsindex", typeof(string));
			DataColumn letzterKontaktSpalte = dtGeschäftspartner.Columns.Add("LetzterKontakt", typeof(DateTime));
			DataColumn letzteKontaktartSpalte = dtGeschäftspartner.Columns.Add("LetzteKontaktart", typeof(string));
			DataColumn letztesAngebotSpalte = dtGeschäftspartner.Columns.Add("LetztesAngebot", typeof(DateTime));
			DataColumn letzteAngebotSummeSpalte = dtGeschäftspartner.Columns.Add("LetzteAngebotSumme", typeof(decimal));
			DataColumn letzterAuftragSpalte = dtGeschäftspartner.Columns.Add("LetzterAuftrag", typeof(DateTime));
			DataColumn letzterAuftragSummeSpalte = dtGeschäftspartner.Columns.Add("LetzterAuftragSumme", typeof(decimal));
			DataColumn letzteRechnungSpalte = dtGeschäftspartner.Columns.Add("LetzteRechnung", typeof(DateTime));
			DataColumn letzteRechnungSummeSpalte = dtGeschäftspartner.Columns.Add("LetzteRechnungSumme", typeof(decimal));
			DataColumn kategorienSpalte = dtGeschäftspartner.Columns.Add("Kategorien", typeof(string));
			// This ties the table to dsGeschäftspartner under the name Geschäftspartner. ADO.NET
			// rejects a second table of the same name in one data set.
			dsGeschäftspartner.Tables.Add(dtGeschäftspartner);
			foreach (Geschäftspartner partner in Geschäftspartner)
			{
				DataRow zeile = dtGeschäftspartner.NewRow();
				zeile[idSpalte] = partner.ID;
				// With GeschäftspartnerAnzeigen off, only ID is filled. Each partner still gets a
				// row that detail rows can refer to through GeschäftspartnerID.
				if (GeschäftspartnerAnzeigen)
				{
					zeile[nummerSpalte] = partner.Nummer;
					zeile[firm1Spalte] = partner.FirmBez1;
					zeile[firm2Spalte] = partner.FirmBez2;
					zeile[firm3Spalte] = partner.FirmBez3;
					zeile[internetSpalte] = partner.Web;
					zeile[emailSpalte] = partner.Email;
					zeile[festnetzSpalte] = Format.Telefonnummer(partner.TelefonVorw, partner.Telefon);
					zeile[mobilSpalte] = Format.Telefonnummer(partner.MobilVorw, partner.Mobil);
					zeile[faxSpalte] = Format.Telefonnummer(partner.FaxVorw, partner.Fax);
					zeile[plzSpalte] = partner.Anschrift.Plz;
					zeile[ortSpalte] = partner.Anschrift.Ort;
					zeile[straßeSpalte] = partner.Anschrift.Straße;
					zeile[postfachSpalte] = partner.Anschrift.Postfach;
					zeile[landSpalte] = partner.Anschrift.Landname;
					// Same scaling as for contact persons: wide images into 150 by 200, all others
					// into 150 by 180, on white, stored as BMP.
					if (GeschäftspartnerBild && partner.ImageData != null)
					{
						Image img = ConvertByteArrayToImage(partner.ImageData);
						GraphicsUnit pageUnit = GraphicsUnit.World;
						pageUnit = GraphicsUnit.Point;
						RectangleF bounds = img.GetBounds(ref pageUnit);
						Image skaliert;
						if (bounds.Size.Width > bounds.Size.Height)
						{
							skaliert = ResizePic(img, 150, 200, Absolut: true, Color.White, -1.0, -1.0);
							zeile[bildSpalte] = ConvertImageToByteArray(skaliert, ImageFormat.Bmp);
						}
						else if (bounds.Size.Height >= bounds.Size.Width)
						{
							skaliert = ResizePic(img, 150, 180, Absolut: true, Color.White, -1.0, -1.0);
							zeile[bildSpalte] = ConvertImageToByteArray(skaliert, ImageFormat.Bmp);
						}
						img.Dispose();
					}
					zeile[notizenSpalte] = LimitString(partner.Notizen, GeschäftspartnerNotizenLimit);
					zeile[umsatzJahrSpalte] = partner.UmsatzSollJahr;
					zeile[umsatzABCSpalte] = partner.ABC;
					zeile[fakturanotizenSpalte] = partner.FakturaNotizen;
					zeile[preislisteSpalte] = partner.Preisliste;
					zeile[offenePostenSpalte] = partner.OffenePosten;
					// NullConvert turns a ZephirDate into its DateTime and null into DBNull, which
					// the DateTime columns accept.
					zeile[letzterKontaktSpalte] = NullConvert(partner.KontaktDate);
					zeile[letzteKontaktartSpalte] = partner.Kontaktart;
					zeile[letztesAngebotSpalte] = NullConvert(partner.LetzteWerte.AngebotDate);
					zeile[letzteAngebotSummeSpalte] = partner.LetzteWerte.AngebotWert;
					zeile[letzterAuftragSpalte] = NullConvert(partner.LetzteWerte.AuftragDate);
					zeile[letzterAuftragSummeSpalte] = partner.LetzteWerte.AuftragWert;
					zeile[letzteRechnungSpalte] = NullConvert(partner.LetzteWerte.RechnungDate);
					zeile[letzteRechnungSummeSpalte] = partner.LetzteWerte.RechnungWert;
					// Credit limit and index come from the partner's Bonitaet object, read once
					// into a local.
					Bonitaet bonitaet = partner.Bonitaet;
					zeile[kreditlimitSpalte] = bonitaet.Kreditlimit;
					zeile[bonitaetsindexSpalte] = bonitaet.BoniIndex;
					if (GeschäftspartnerKategorien)
					{
						string kategorien = "";
						foreach (Kategorie kategorie in partner.KategorienListe.Items)
						{
							kategorien = kategorien + kategorie.Bezeichnung + "\r\n";
						}
						zeile[kategorienSpalte] = kategorien;
					}
				}
				dtGeschäftspartner.Rows.Add(zeile);
			}
		}

		/// <summary>
		/// GetBool, GetDate and GetInt read a per-user value stored under this type and the key,
		/// with def_val as the default.
		/// </summary>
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

		/// <summary>
		/// Builds one contacts table for both partner contacts and contact person contacts. Partner
		/// rows carry only GeschäftspartnerID, and contact person rows carry only
		/// AnsprechpartnerID.
		/// </summary>
		private void KontakteFüllen(IList Geschäftspartner)
		{
			dtKontakte = new DataTable("Kontakte");
			DataColumn geschäftspartnerIDSpalte = dtKontakte.Columns.Add("GeschäftspartnerID", typeof(int));
			DataColumn ansprechpartnerIDSpalte = dtKontakte.Columns.Add("AnsprechpartnerID", typeof(int));
			DataColumn artSpalte = dtKontakte.Columns.Add("Art", typeof(string));
			DataColumn zeitSpalte = dtKontakte.Columns.Add("Zeit", typeof(string));
			DataColumn betreffSpalte = dtKontakte.Columns.Add("Betreff", typeof(string));
			DataColumn datenSpalte = dtKontakte.Columns.Add("Daten", typeof(string));
			foreach (Geschäftspartner partner in Geschäftspartner)
			{
				// Partner contacts are loaded in the KontakteVon/KontakteBis range, where an unset
				// bound is passed as null.
				if (GeschäftspartnerKontakte)
				{
					foreach (Kontakt partnerKontakt in Kontakt.GeschäftspartnerKontakte(partner, (!(KontakteVon == DateTime.MinValue)) ? new ZephirDate(KontakteVon) : null, (!(KontakteBis == DateTime.MinValue)) ? new ZephirDate(KontakteBis) : null))
					{
						// A row is added only while NurAusgewähltenKontaktAnzeigen is true. With
						// it false, the contacts are loaded but no rows are written.
						if (NurAusgewähltenKontaktAnzeigen)
						{
							DataRow partnerZeile = dtKontakte.NewRow();
							partnerZeile[geschäftspartnerIDSpalte] = partner.ID;
							// Zeit is the short date of the contact followed by a space and its
							// Uhrzeit text.
							partnerZeile[zeitSpalte] = partnerKontakt.Date.Date.ToShortDateString() + " " + partnerKontakt.Uhrzeit;
							partnerZeile[artSpalte] = partnerKontakt.Kontaktart;
							partnerZeile[betreffSpalte] = partnerKontakt.Betreff;
							// Rich text remarks are converted to plain text before LimitString
							// cuts them to KontaktdatenLimit lines.
							string bemerkungen = Converter.IsRichText(partnerKontakt.Bemerkungen) ? Converter.ConvertRtfToText(partnerKontakt.Bemerkungen) : partnerKontakt.Bemerkungen;
							partnerZeile[datenSpalte] = LimitString(bemerkungen, KontaktdatenLimit);
							dtKontakte.Rows.Add(partnerZeile);
						}
					}
				}
				// Contact person contacts are added when AnsprechpartnerKontakte is set.
				if (!AnsprechpartnerKontakte)
				{
					continue;
				}
				foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner in AnspListe(partner))
				{
					// Archived contact persons follow the same rule as in AnsprechpartnerFüllen.
					if (!AnsprechpartnerArchivdrucken && ansprechpartner.Archiviert)
					{
						continue;
					}
					// Contact person contacts use the separate AnspKontakteVon/AnspKontakteBis
					// range.
					foreach (Kontakt ansprechpartnerKontakt in Kontakt.AnsprechpartnerKontakte(ansprechpartner, (!(AnspKontakteVon == DateTime.MinValue)) ? new ZephirDate(AnspKontakteVon) : null, (!(AnspKontakteBis == DateTime.MinValue)) ? new ZephirDate(AnspKontakteBis) : null))
					{
						if (NurAusgewähltenKontaktAnzeigen)
						{
							DataRow ansprechpartnerZeile = dtKontakte.NewRow();
							ansprechpartnerZeile[ansprechpartnerIDSpalte] = ansprechpartner.ID;
							ansprechpartnerZeile[zeitSpalte] = ansprechpartnerKontakt.Date.Date.ToShortDateString() + " " + ansprechpartnerKontakt.Uhrzeit;
							ansprechpartnerZeile[artSpalte] = ansprechpartnerKontakt.Kontaktart;
							ansprechpartnerZeile[betreffSpalte] = ansprechpartnerKontakt.Betreff;
							string ansprechpartnerBemerkungen = Converter.IsRichText(ansprechpartnerKontakt.Bemerkungen) ? Converter.ConvertRtfToText(ansprechpartnerKontakt.Bemerkungen) : ansprechpartnerKontakt.Bemerkungen;
							ansprechpartnerZeile[datenSpalte] = LimitString(ansprechpartnerBemerkungen, KontaktdatenLimit);
							dtKontakte.Rows.Add(ansprechpartnerZeile);
						}
					}
				}
			}
		}

		/// <summary>
		/// Trims the text and keeps at most Limit lines, each trimmed and ended with CRLF. It then
		/// cuts the result to Limit times 120 characters and trims the end. Limit 0 returns the
		/// trimmed text uncut. For example, three lines a, b and c with Limit 2 give a and b joined
		/// by one CRLF. S must not be null, since Trim is called on it.
		/// </summary>
		private string LimitString(string S, int Limit)
		{
			S = S.Trim();
			if (Limit == 0)
			{
				return S;
			}
			// Splitting on '\n' leaves a '\r' at the end of CRLF lines, which the per-line Trim
			// removes.
			string[] zeilen = S.Split('\n');
			// The capacity of 80 characters per line is only a starting size, and the builder
			// grows as needed.
			StringBuilder gekürzt = new StringBuilder(80 * Limit);
			for (int i = 0; i < Math.Min(Limit, zeilen.Length); i++)
			{
				gekürzt.Append(zeilen[i].Trim());
				gekürzt.Append("\r\n");
			}
			// The 120 characters per line cap the total length, not each line, so a single long
			// first line can use the whole allowance.
			return gekürzt.ToString().Substring(0, Math.Min(gekürzt.ToString().Length, Limit * 120)).TrimEnd();
		}

		/// <summary>
		/// Prepares a value for a DataRow: a ZephirDate gives its Date, null gives DBNull.Value,
		/// and anything else passes through.
		/// </summary>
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
				DBNull dbNull = DBNull.Value;
				result = dbNull;
			}
			return result;
		}

		/// <summary>
		/// Scales Source by one factor so it fits into Width by Height without distortion, and
		/// returns null for a null source. A MaxFactor above -1 also caps enlargement on that axis
		/// and shrinks the box to match; -1 turns the cap off.
		/// </summary>
		private Image ResizePic(Image Source, int Width, int Height, bool Absolut, Color Fill, double MaxFactorX, double MaxFactorY)
		{
			if (Source == null)
			{
				return null;
			}
			double faktorX = Width / (double)Source.Width;
			// The cap applies only when MaxFactorX is above -1 and the needed factor exceeds it.
			// For example, with MaxFactorX 1, a 100-pixel-wide source and Width 150, faktorX 1.5
			// is capped, so Width becomes 100 and the factor 1.
			if (faktorX > MaxFactorX & (MaxFactorX > -1.0))
			{
				Width = (int)(Source.Width * MaxFactorX);
				faktorX = MaxFactorX;
			}
			double faktorY = Height / (double)Source.Height;
			if (faktorY > MaxFactorY & (MaxFactorY > -1.0))
			{
				Height = (int)(Source.Height * MaxFactorY);
				faktorY = MaxFactorY;
			}
			double faktor;
			// The smaller factor wins so that both sides fit. For example, 300 by 100 into 150 by
			// 200 gives factors 0.5 and 2, so 0.5 is used and the image becomes 150 by 50.
			if (faktorX < faktorY)
			{
				faktor = faktorX;
			}
			else
			{
				faktor = faktorY;
			}
			int bildBreite = (int)(Source.Width * faktor);
			int bildHöhe = (int)(Source.Height * faktor);
			Bitmap bitmap;
			int x;
			int y;
			// Absolut keeps the full box and centres the image, for example y = (200 - 50) / 2 =
			// 75. Otherwise the bitmap is just the scaled size at the origin.
			if (Absolut)
			{
				bitmap = new Bitmap(Width, Height);
				x = (Width - bildBreite) / 2;
				y = (Height - bildHöhe) / 2;
			}
			else
			{
				bitmap = new Bitmap(bildBreite, bildHöhe);
				x = 0;
				y = 0;
			}
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				using (SolidBrush brush = new SolidBrush(Fill))
				{
					// The whole bitmap is painted with Fill first, so the margins left by centring
					// show that colour.
					graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
				}
				// Bicubic interpolation is set before drawing so that it applies to the DrawImage
				// call that follows.
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(Source, new Rectangle(x, y, bildBreite, bildHöhe));
			}
			return bitmap;
		}

		/// <summary>
		/// Writes the options back under the same keys the constructor reads, storing periods by
		/// their ID. AnsprechpartnerArchivdrucken is not written.
		/// </summary>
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
			SetInt("BelegeZeitraum", BelegeZeitraum.ID);
			SetInt("TermineZeitraum", TermineZeitraum.ID);
			SetInt("KontakteZeitraum", KontakteZeitraum.ID);
			SetInt("AnspKontakteZeitraum", AnspKontakteZeitraum.ID);
		}

		/// <summary>
		/// SetBool, SetDate and SetInt store a per-user value under this type and the key, the
		/// counterparts of the Get helpers.
		/// </summary>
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

		/// <summary>
		/// Builds the header text from the search settings and stores it in BerichtsInformationen.
		/// For example, search text Müller with Kunden and Lieferanten gives the title line, then,
		/// before translation, "Alle Kunden, Lieferanten die mit 'Müller' übereinstimmen.".
		/// </summary>
		public void SetSuchParams(string Suchtext, Kategorie Kategorie, Personal Betreuer, bool Interessenten, bool Kunden, bool Lieferanten)
		{
			string informationen = Sprachtools.Translate("Kontaktbericht\r\n");
			// "Alle " is added only for a real search text; an empty text or "*" leaves it out.
			if (Suchtext != "" && Suchtext != "*")
			{
				informationen += Sprachtools.Translate("Alle ");
			}
			if (Interessenten)
			{
				informationen += Sprachtools.Translate("Interessenten, ");
			}
			if (Kunden)
			{
				informationen += Sprachtools.Translate("Kunden, ");
			}
			if (Lieferanten)
			{
				informationen += Sprachtools.Translate("Lieferanten, ");
			}
			// TrimEnd drops the last comma and space left by the list of partner kinds.
			informationen = informationen.TrimEnd(',', ' ');
			informationen = informationen + Sprachtools.Translate(" die mit '") + Suchtext + Sprachtools.Translate("' übereinstimmen.\r\n");
			// The root category is not printed as a category line, and neither is a null category.
			if (Kategorie != null && Kategorie.ID != Kategorie.Root)
			{
				informationen = informationen + Sprachtools.Translate("Kategorie: ") + Kategorie.Bezeichnung + "\r\n";
			}
			if (Betreuer != null)
			{
				informationen = informationen + Sprachtools.Translate("Betreuer: ") + Betreuer.VollName + "\r\n";
			}
			BerichtsInformationen = informationen;
		}

		/// <summary>
		/// Builds the appointment table. For each partner, the appointments in the
		/// TermineVon/TermineBis range are fetched from the PIM module by reflection.
		/// </summary>
		private void TermineFüllen(IList Geschäftspartner)
		{
			dtTermine = new DataTable("Termine");
			DataColumn geschäftspartnerIDSpalte = dtTermine.Columns.Add("GeschäftspartnerID", typeof(int));
			DataColumn zeitSpalte = dtTermine.Columns.Add("Zeit", typeof(string));
			DataColumn betreffSpalte = dtTermine.Columns.Add("Betreff", typeof(string));
			DataColumn datenSpalte = dtTermine.Columns.Add("Daten", typeof(string));
			if (!GeschäftspartnerTermine)
			{
				return;
			}
			foreach (Geschäftspartner partner in Geschäftspartner)
			{
				// The static method PIMModul.Termin.GeschäftspartnerTermine is invoked with the
				// partner ID and the two bounds, null for an unset one. Its result is cast to
				// ITermin[].
				ITermin[] termine = (ITermin[])ObjectSupport.InvokeStaticMethod(Dlls.PimModul, "PIMModul.Termin", "GeschäftspartnerTermine", new object[3]
				{
					partner.ID,
					(!(TermineVon == DateTime.MinValue)) ? new ZephirDate(TermineVon) : null,
					(!(TermineBis == DateTime.MinValue)) ? new ZephirDate(TermineBis) : null
				});
				foreach (ITermin termin in termine)
				{
					DataRow zeile = dtTermine.NewRow();
					zeile[geschäftspartnerIDSpalte] = partner.ID;
					zeile[betreffSpalte] = termin.Betreff;
					string bemerkungen = Converter.IsRichText(termin.Bemerkungen) ? Converter.ConvertRtfToText(termin.Bemerkungen) : termin.Bemerkungen;
					zeile[datenSpalte] = LimitString(bemerkungen, TermindatenLimit);
					// Zeit is the short start date, followed by the short start time unless the
					// appointment is marked as having no time.
					zeile[zeitSpalte] = termin.TerminBeginn.ToShortDateString() + (termin.OhneUhrzeit ? "" : (" " + termin.TerminBeginn.ToShortTimeString()));
					dtTermine.Rows.Add(zeile);
				}
			}
		}
	}
}
