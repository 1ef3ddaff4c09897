/*
 * Reconciles a storage system's CSV stock export with the warehouse database. The location
 * pre-match maps each database storage place to the file's location code. The article pre-match
 * indexes all variants under normalized keys, matches each file drawing number to one variant,
 * asks the user when several fit and saves the choices in an XML mapping table. Each pre-match
 * sets one status bit; with both bits set and a mapping present, the stock reconciliation books
 * the file quantities onto the mapped places and books out stock left elsewhere. Two transactional
 * updates move open documents and production orders to each article's default place.
 */
using System;
using WindowsControlLibrary.Belege;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Inventur;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Serials;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.BaseControls.ListViewControl;
using BelegTypen = WindowsControlLibrary.Belege.BelegTypen;
using BelegTyp = WindowsControlLibrary.Belege.BelegTyp;
using ZephirDataTable = DatabaseLibrary.ZephirDataTable;
using ZephirDate = DatabaseLibrary.ZephirDate;
using PositionsTyp = WindowsControlLibrary.Belege.PositionsTyp;
using Timer = System.Windows.Forms.Timer;

namespace Import.Module
{
	/// <summary>
	/// Most state lives in fields that one button handler fills and a later one reads. The location
	/// pre-match fills dictLagerPlatzMapper, the article pre-match fills the index dictionaries and
	/// the mapping table, and the stock reconciliation consumes both, so the handlers depend on
	/// being run in that order.
	/// </summary>
	public class RotomatImporter : Form
	{
		/// <summary>
		/// Default path of the CSV in the user's documents folder. RotomatImporter_Load replaces it
		/// with the saved path and button4_Click with the user's choice, and all three CSV readers
		/// open whatever it holds at that moment.
		/// </summary>
		string fnImportDatei = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\LagerbestandZephir.csv";

		/// <summary>
		/// Lower bound for a row's last-move date (CSV field 4), parsed from tbMLMD each time a
		/// pre-match starts and null when the text does not parse. Older rows are kept out of the
		/// unmatched lists only, not out of matching.
		/// </summary>
		ZephirDate minLastMoveDate;
		private IContainer components;
		private Button button2;
		Dictionary<int, string> dictArtIDBez1 = new Dictionary<int, string>();		// ArtikelID -> Artikelnummer1
		/// <summary>
		/// Persisted mapping from lowercase drawing number (primary key) to variant id, that
		/// variant's article number and a MultipleChoice flag. It is null until the first article
		/// pre-match creates or loads it, and it is written back to XML after each pre-match. It is
		/// the only way Bestandsabgleich finds the article for a CSV row.
		/// </summary>
		DataTable dtZNrArtikelMapping;
		/// <summary>
		/// Counts data rows over all article pre-match runs on this form; Bestandsabgleich uses it
		/// as the progress maximum.
		/// </summary>
		int countRotomat = 0;

		/// <summary>
		/// Maps a CSV location code such as LR2E05TF3 to a storage place id.
		/// buLagerplatzMapping_Click rebuilds it from the database, and Bestandsabgleich adds the
		/// places it creates, so later rows with the same code reuse them.
		/// </summary>
		Dictionary<string, int> dictLagerPlatzMapper = new Dictionary<string, int>();

		/// <summary>
		/// Maps a variant id to its five trimmed, original-case strings in query order: aBez,
		/// aBeschr, aArtikelNummer, aArtikelNummer2 and the base article's aZeichnungsnummer. These
		/// fill the rows of the choice dialog and the article columns of the OK list.
		/// </summary>
		Dictionary<int, List<string>> dictVarianten = new Dictionary<int, List<string>>();
		Dictionary<int, string> dict1 = new Dictionary<int, string>();
		List<string> misList = new List<string>();
		int full = 0;
		int dplc = 0;
		int ignore = 0;
		int total = 0;
		private TabControl tabControl1;
		private TabPage tpLagerabgleich;
		private Button button1;
		private TabPage tpArtikelabgleich;
		private ZephirListView zlvZN_OK;
		private Label label2;
		private Label label1;
		private ZephirListView zlvLagerMis;
		private ColumnHeader columnHeader1;
		private ZephirListView zlvLagerOK;
		private ColumnHeader chLager;
		private ZephirListView zlvZN_Fail;
		private Label lbAnzFail;
		private Label lbAnzOK;
		private Label lbAnzFail2;
		private Label lbAnzOK2;
		private Label label5;
		private Label label12;
		private DataColumn dcZeichnungsnummer;
		private DataColumn dcVariantenID;
		private DataColumn dcBez1;
		private DataColumn dcMultipleChoice;

		/// <summary>
		/// Path of the mapping XML. It is assigned when the article pre-match starts and when the
		/// mapping is deleted.
		/// </summary>
		string fnZNrArtIDMapping;

		/// <summary>
		/// Bit 1 is set by the location pre-match and bit 2 by the article pre-match. The stock
		/// reconciliation button is enabled only when both are set (value 3) and a mapping table
		/// exists.
		/// </summary>
		int status;
		private ColumnHeader chZNrb;
		private ColumnHeader chDaten;
		private ColumnHeader chArtNr1a;
		private ColumnHeader chArtNr2a;
		private ColumnHeader chBez1a;
		private ColumnHeader chBez2a;
		private ColumnHeader chZNra;
		private Label label3;
		private TextBox tbMLMD;
		/// <summary>
		/// The dictionaries below map a normalized lowercase string to the number of variants that
		/// carry it in aArtikelNummer2, aBez, aBeschr or the drawing number.
		/// Verarbeite_Artikelliste rebuilds them each run, and the file matcher only asks whether a
		/// string occurs in them.
		/// </summary>
		private Dictionary<string, int> dict_ArtNr2 = new Dictionary<string, int>();
		private Dictionary<string, int> dict_aBez = new Dictionary<string, int>();
		private Dictionary<string, int> aArtNr2_aBeschr = new Dictionary<string, int>();
		private Dictionary<string, int> aZNr = new Dictionary<string, int>();
		private Dictionary<string, int> aZNr_X1 = new Dictionary<string, int>();
		private Dictionary<string, int> aZNr_Num = new Dictionary<string, int>();
		SortedDictionary<string, string> dictZNr_Dups = new SortedDictionary<string, string>();
		/// <summary>
		/// These sorted result dictionaries are keyed by the file's drawing number in its original
		/// case, then '~', then the location code, and they hold raw CSV line text. Sorting by that
		/// key sets the order in which button2_Click adds list rows.
		/// </summary>
		private SortedDictionary<string, string> dictOnlyNumHits = new SortedDictionary<string, string>();
		private SortedDictionary<string, string> dictFullHits = new SortedDictionary<string, string>();
		private SortedDictionary<string, string> dictFullHitsDup = new SortedDictionary<string, string>();
		private SortedDictionary<string, int> dictFullHits2 = new SortedDictionary<string, int>();
		protected List<ListViewItem> listLVOK = new List<ListViewItem>();
		/// <summary>
		/// Holds unmatched rows keyed by the lowercase drawing number alone; lines for the same
		/// number are joined with '‡'.
		/// </summary>
		private SortedDictionary<string, string> dictFAIL = new SortedDictionary<string, string>();
		protected ArrayList liCZN = new ArrayList();
		private SortedDictionary<string, string> dictCZN = new SortedDictionary<string, string>();
		/// <summary>
		/// Map lookup keys to candidate variant ids. dictZnArtIdList holds valid patterns and raw
		/// drawing numbers, dictZnLiteArtIdList separator-stripped drawing numbers,
		/// dictBeschrArtIdList raw and normalized aArtikelNummer2, and dictArtNr2ArtIdList
		/// normalized aBeschr. Unlike the count dictionaries they are not cleared between runs; the
		/// Contains checks keep an id from being listed twice under one key.
		/// </summary>
		Dictionary<string, List<int>> dictZnArtIdList = new Dictionary<string, List<int>>();
		Dictionary<string, List<int>> dictZnLiteArtIdList = new Dictionary<string, List<int>>();
		Dictionary<string, List<int>> dictBeschrArtIdList = new Dictionary<string, List<int>>();
		Dictionary<string, List<int>> dictArtNr2ArtIdList = new Dictionary<string, List<int>>();

		Dictionary<int, LagerVarianteHelper> dictArtikel = new Dictionary<int, LagerVarianteHelper>();
		/// <summary>
		/// Pending quantity moves per article/place pair, keyed by Util.JoinUInt64 of variant id
		/// and place id. The two open-document updates fill it and then write the summed deltas to
		/// lagervariante.
		/// </summary>
		Dictionary<ulong, LagerVarianteHelper> dictLagerVarianten = new Dictionary<ulong, LagerVarianteHelper>();

		/// <summary>
		/// Set by Bestandsabgleich and read by buBestandsabgleich_Click for its summary message.
		/// </summary>
		int abgleichOK;
		int gelesenOK;
		int ignoriert;

		List<string> fullZNr_List = new List<string>();
		List<string> failZNr_List = new List<string>();


		/// <summary>
		/// Progress dialog shared by the three long operations; each one creates a new dialog and
		/// closes it on success and on failure.
		/// </summary>
		WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 progressDlg;

		private TextBox tbImportDatei;
		private Button button4;
		private Button buBestandsabgleich;
		private Label label4;
		private Panel panel1;
		private Button buClose2;
		private Button button3;
		private Button buLagerplatzMapping;
		private ColumnHeader chZNrRoto;
		private ColumnHeader chLgRoto;
		private ColumnHeader chTag;
		private Button buZuoTabLöschen;
		private TabPage tpAllgemein;
		private Button button5;
		private Label label6;
		private TabPage tpLagerAktualisierung;
		private Button buWaWiBelegeLager;
		private Label label7;
		private Button button7;
		private Label label8;

		/// <summary>
		/// A stock record plus the quantity deltas still to be written to it. Because this is a
		/// struct, dictLagerVarianten hands back a copy, so every change must be stored back into
		/// the dictionary or it is lost.
		/// </summary>
		private struct LagerVarianteHelper
		{
			public LagerVariante Lagervariante;
			public decimal Bestellt;
			public decimal Reserviert;
			public decimal Verfügt;
			public decimal InProduktion;
		}

		public RotomatImporter()
		{
			InitializeComponent();

			// Shows the default path; RotomatImporter_Load may overwrite it with the saved path
			// after construction.
			tbImportDatei.Text = fnImportDatei;

			// Without a logged-in user the form stays untranslated and the access check below does
			// not run.
			if (User.Current == null)
				return;

			Sprachtools.ControlÜbersetzen(this);

			label6.Text = Sprachtools.Translate(
				"Mehrlagerführung EIN" + Environment.NewLine +
				"Lagerplatzführung EIN" + Environment.NewLine +
				"Lagerkapazität DEAKTIVIEREN" + Environment.NewLine +
				"Exklusive Artikel / Lagerplatz -Bindung  DEAKTIVIEREN" + Environment.NewLine);

			// Only a fixed set of five user names may use the tabs. For anyone else the whole tab
			// control is disabled, which leaves just the path panel and the close button usable.
			string uname = User.Current.Username;
			if (uname != "boss" && uname != "admin" && uname != "Techniker" && uname != "Markus" && uname != "Petra")
			{
				tabControl1.Enabled = false;
			}
		}

		/// <summary>
		/// Indexes every row of the base article/variant join under several normalized keys, so
		/// that Verarbeite_RotomatListe can look up CSV drawing numbers in them.
		/// </summary>
		private void Verarbeite_Artikelliste()
		{
			char[] delim = new char[] { '\t' };


			// Only the count dictionaries and the two per-variant tables are reset here; the
			// id-list dictionaries keep their entries.
			dict_ArtNr2.Clear();
			dict_aBez.Clear();
			aArtNr2_aBeschr.Clear();
			aZNr.Clear();
			aZNr_X1.Clear();
			aZNr_Num.Clear();
			dictArtIDBez1.Clear();
			dictVarianten.Clear();

			string[] z;
			List<string> zweiterDs = new List<string>();
			ZephirDataTable zdt = new ZephirDataTable(User.Current.Datenbankverbindung,
				"SELECT v.aBez,v.aBeschr,v.aArtikelNummer,v.aArtikelNummer2,b.aZeichnungsnummer,v.VariantenID " +
				"FROM basisartikel b JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID");
			zdt.First();
			string bez, beschr, artnr1, artnr2, znr;
			while (!zdt.EOF)
			{
				z = new string[6];
				z[0] = zdt.GetString(0);
				z[1] = zdt.GetString(1);
				z[2] = zdt.GetString(2);
				z[3] = zdt.GetString(3);
				z[4] = zdt.GetString(4);
				z[5] = zdt.GetString(5);

				// Lookup keys are trimmed and lowercased so that comparisons ignore case and
				// padding; artnr1 keeps its case because it is stored for display and in the
				// mapping table.
				bez = z[0].Trim().ToLower();
				beschr = z[1].Trim().ToLower();
				artnr1 = z[2].Trim();
				artnr2 = z[3].Trim().ToLower();
				znr = z[4].Trim().ToLower();

				// VariantenID arrives as text and is converted here; text that is not an integer
				// throws, which ends the whole pre-match in button2_Click's catch.
				int id = Convert.ToInt32(z[5]);

				// A repeated variant id is reported and skipped, which also keeps
				// dictVarianten.Add below from throwing on the same key.
				if (dictArtIDBez1.ContainsKey(id))
				{
					MessageBox.Show(this, "Dup: " + id.ToString());
					zdt.Next();
					continue;
				}
				dictArtIDBez1.Add(id, artnr1);

				List<int> id_list;
				// Display copies, trimmed but not lowercased.
				List<string> varInfo = new List<string>();
				varInfo.Add(z[0].Trim());
				varInfo.Add(z[1].Trim());
				varInfo.Add(z[2].Trim());
				varInfo.Add(z[3].Trim());
				varInfo.Add(z[4].Trim());
				dictVarianten.Add(id, varInfo);

				String valid_znr_x2;

				// A. ########## Hauptzeichnungsnummer ###########
				if (bez != "")
				{
					if (dict_aBez.ContainsKey(bez))
					{
						dict_aBez[bez] = dict_aBez[bez] + 1;
					}
					else
					{
						dict_aBez.Add(bez, 1);
					}

					// Stage A: the aBez text is counted as it is. When it contains a recognizable
					// drawing-number pattern, that pattern becomes a lookup key, so an aBez of
					// "xx123456-789-12yy" adds the key "123456-789-12".
					string valid_znr = Get_Valid_ZNr(bez);
					if (valid_znr != null)
					{
						if (!dictZnArtIdList.TryGetValue(valid_znr, out id_list))
						{
							id_list = new List<int>();
							dictZnArtIdList.Add(valid_znr, id_list);
						}
						if (!id_list.Contains(id))
							id_list.Add(id);
					}
				}

				// B. ########## ZweitNr / CZN ##############
				if (beschr != "")
				{
					// Stage B: an aBeschr that starts with "czn" is normalized by Numbers_CZN_ZP
					// and indexed under that form. Other values come back as "" and get no id
					// entry.
					string czn = Numbers_CZN_ZP(beschr);
					if (czn != "")
					{
						if (!dictArtNr2ArtIdList.TryGetValue(czn, out id_list))
						{
							id_list = new List<int>();
							dictArtNr2ArtIdList.Add(czn, id_list);
						}
						if (!id_list.Contains(id))
							id_list.Add(id);

						if (czn != "" && czn.Length > 7)
							zweiterDs.Add(beschr.ToUpper() + "\t" + czn.ToUpper());

						// From here on the normalized form replaces the text, so aArtNr2_aBeschr
						// counts "czn 123-8x20al" under "czn 123 m8x20al".
						beschr = czn;
					}

					if (aArtNr2_aBeschr.ContainsKey(beschr))
					{
						aArtNr2_aBeschr[beschr] = aArtNr2_aBeschr[beschr] + 1;
					}
					else
					{
						aArtNr2_aBeschr.Add(beschr, 1);
					}
				}

				// C. ########## ArtikelNummer 2 / ArtNr2 / Beschr. ##############
				if(artnr2 != "")
				{
					// Stage C: aArtikelNummer2 is counted and then indexed raw and, for "czn"
					// values, normalized. Any drawing-number pattern inside it is also added to
					// dictZnArtIdList, as in stage A.
					if (dict_ArtNr2.ContainsKey(artnr2))
					{
						dict_ArtNr2[artnr2] = dict_ArtNr2[artnr2] + 1;
					}
					else
					{
						dict_ArtNr2.Add(artnr2, 1);
					}

					if (!dictBeschrArtIdList.TryGetValue(artnr2, out id_list))
					{
						id_list = new List<int>();
						dictBeschrArtIdList.Add(artnr2, id_list);
					}
					if (!id_list.Contains(id))
						id_list.Add(id);

					string czn = Numbers_CZN_ZP(artnr2);
					if (czn != "")
					{
						if (!dictBeschrArtIdList.TryGetValue(czn, out id_list))
						{
							id_list = new List<int>();
							dictBeschrArtIdList.Add(czn, id_list);
						}
						if (!id_list.Contains(id))
							id_list.Add(id);
					}

					valid_znr_x2 = Get_Valid_ZNr(artnr2);
					if (valid_znr_x2 != null)
					{
						if (!dictZnArtIdList.TryGetValue(valid_znr_x2, out id_list))
						{
							id_list = new List<int>();
							dictZnArtIdList.Add(valid_znr_x2, id_list);
						}
						if (!id_list.Contains(id))
							id_list.Add(id);
					}
				}

				// D. ##### Zeichnungsnummer (ZNr) ####
				if(znr != "")
				{
					// Stage D: the drawing number itself is indexed raw in dictZnArtIdList and
					// counted in aZNr.
					if (!dictZnArtIdList.TryGetValue(znr, out id_list))
					{
						id_list = new List<int>();
						dictZnArtIdList.Add(znr, id_list);
					}
					if (!id_list.Contains(id))
						id_list.Add(id);

					valid_znr_x2 = Get_Valid_ZNr(znr);

					// normale Zeichnungsnummern (je nachdem wie sie eingetragen sind...)
					if (aZNr.ContainsKey(znr))
					{
						aZNr[znr] = aZNr[znr] + 1;
					}
					else
						aZNr.Add(znr, 1);

					// NumbersOnly_Lite drops spaces and the separators . - : ( ) / but keeps
					// letters. The stripped key is therefore stored only when the number contained
					// at least one of them, so "123456-789-12" is also filed under "12345678912".
					string znr2 = NumbersOnly_Lite(znr);
					if (znr2 != znr)		// hat digits?!?
					{
						if (!dictZnLiteArtIdList.TryGetValue(znr2, out id_list))
						{
							id_list = new List<int>();
							dictZnLiteArtIdList.Add(znr2, id_list);
						}
						if (!id_list.Contains(id))
							id_list.Add(id);

						if (aZNr_Num.ContainsKey(znr2))
						{
							aZNr_Num[znr2] = aZNr_Num[znr2] + 1;
						}
						else
							aZNr_Num.Add(znr2, 1);
					}
				}
				valid_znr_x2 = Numbers_CZN_ZP(znr);
				if (valid_znr_x2 != "" && valid_znr_x2.Length > 7)
					zweiterDs.Add(znr.ToUpper() + "\t" + valid_znr_x2.ToUpper());

				zdt.Next();
			}
		}

		/// <summary>
		/// Reads the CSV and puts each data row into one bucket: exact key match,
		/// separator-stripped match, fallback text match, "czn"-normalized match, or failure.
		/// Confirmed assignments become rows of dtZNrArtikelMapping, and ArtikelauswahlDlg asks the
		/// user when several variants fit. Needs Verarbeite_Artikelliste to have filled the indexes
		/// and dtZNrArtikelMapping to exist.
		/// </summary>
		private void Verarbeite_RotomatListe()
		{
			total = 0;
			full = 0;
			int mc = 0;
			int dplc = 0;
			int hit = 0;
			int fail = 0;
			ignore = 0;
			char[] delim = new char[] { ';', '\t' };

			Dictionary<string, int> dictCntZNr = new Dictionary<string, int>();

			dictCZN.Clear();
			dictFAIL.Clear();
			dictFullHits.Clear();
			dictFullHits2.Clear();
			dictFullHitsDup.Clear();
			dictOnlyNumHits.Clear();

			List<string> czn = new List<string>();

			// A missing file ends the run after the result dictionaries were cleared, so the
			// caller goes on to show empty lists, and the mapping XML is not rewritten.
			if(!File.Exists(fnImportDatei))
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Importfdatei '{0}' konnte nicht gefunden werden.", fnImportDatei), Sprachtools.S_Fehler);
				return;
			}

			using (FileStream fs = File.Open(fnImportDatei, FileMode.Open, FileAccess.Read))
			{
				StreamReader sr = new StreamReader(fs);
				// The first line is read and discarded as the header before the loop starts.
				string ds = sr.ReadLine();

				while((ds = sr.ReadLine()) != null)
				{
					// Splits on ';' or tab into at most seven fields: 0 is the drawing number, 1
					// the location code and 4 the last-move date. Field 2, the quantity, is read
					// only by Bestandsabgleich.
					string[] d = ds.Split(delim, 7);
					// Rows with fewer than five fields, an empty drawing number or a repeated
					// "itemid" header are neither counted nor matched.
					if (d.Length < 5 || d[0] == "" || d[0].Contains("itemid"))
						continue;

					total++;
					countRotomat++;

					string zn = d[0].Trim(new char[] { '"' });
					string znlo = zn.ToLower();
					// Rows whose lowercase drawing number contains any of five fixed substrings
					// are counted as ignored and skipped; Bestandsabgleich applies the same
					// filter, so both passes see the same rows.
					if (znlo.Contains("gewdo") || znlo.Contains("greri") || znlo.Contains("gredo") || znlo.Contains("geweri") || znlo.Contains("gewri"))
					{
						ignore++;
						continue;
					}

					// Formatierung Roto-Zeichnungsnummer -> ZNr (u.a. fehlende Leerzeichen...)
					string ht = Numbers_CZN_Roto(znlo);
					if(ht != "")
						czn.Add(zn + "\t" + ht.ToUpper());

					string lgr = d[1].Trim(new char[] { '"' });
					// The same number in two locations gives two keys. A repeated number/location
					// pair overwrites the earlier line in dictFullHits and dictOnlyNumHits.
					string key = zn + "~" + lgr;
					
					if (dictCntZNr.ContainsKey(key))
						dictCntZNr[key]++;
					else
						dictCntZNr.Add(key, 1);

					// A date that does not parse throws and aborts the whole run into
					// button2_Click's message box, before the mapping is saved.
					DateTime d1 = DateTime.Parse(d[4].Trim(new char[] { '"' }));
					string result = "";	// ZB: F - */* gefunden, _ - */*

					List<int> pids;

					#region ** Checking Zeichnungsnummer + Lager (owner) + Amount + ignoring items "DPLC" **
					// Stage 1, exact key: the lowercase number is looked up among the valid
					// patterns and raw drawing numbers.
					if (dictZnArtIdList.TryGetValue(znlo, out pids))
					{
						//Artikelnummer würde gut passen...
						if (pids.Count == 1)
						{
							// One candidate: a new number gets a mapping row straight away. A
							// number already mapped to a different variant makes the user choose
							// between the stored variant and the new one.
							full++;
							bool übernehmen = true;
							DataRow r = dtZNrArtikelMapping.Rows.Find(znlo);

							if (r == null)
							{
								r = dtZNrArtikelMapping.NewRow();
								r[dcZeichnungsnummer] = znlo;
								r[dcVariantenID] = pids[0];
								r[dcBez1] = dictArtIDBez1[pids[0]];
								dtZNrArtikelMapping.Rows.Add(r);
							}
							else
							{
								int oldPID = (int)r[dcVariantenID];
								if (oldPID != pids[0])
								{
									List<int> alle_ids = new List<int>();
									alle_ids.Add(oldPID);
									alle_ids.Add(pids[0]);

									// The dialog lists both candidates with their five display
									// strings and keeps the variant id in Tag; the file's number
									// and location are shown for context.
									using (ArtikelauswahlDlg aad = new ArtikelauswahlDlg())
									{
										foreach (int toolA in alle_ids)
										{
											ListViewItem lvio = new ListViewItem(new string[5]);
											int i = 0;
											foreach (string a1 in dictVarianten[toolA])
											{
												lvio.SubItems[i++].Text = a1;
											}
											lvio.Tag = toolA;
											aad.zlvAuswahl.Items.Add(lvio);
										}
										aad.tbRotoZNr.Text = zn;
										aad.tbRotoLager.Text = lgr;
										if (aad.ShowDialog(this) == DialogResult.OK)
										{
											int tempa = (int)aad.zlvAuswahl.SelectedItems[0].Tag;

											// Choosing the stored article keeps the row as it is;
											// choosing the other one rewrites the stored article
											// id and number. Both cases mark the mapping as MultipleChoice.
											if (tempa == oldPID)
											{
												pids[0] = tempa;
											}
											else
											{
												r[dcVariantenID] = tempa;
												r[dcBez1] = dictArtIDBez1[tempa];
											}
											r[dcMultipleChoice] = true;
										}
										else
											übernehmen = false;
									}
								}
							}

							// A cancelled choice leaves übernehmen false, so the row skips the
							// continue and falls through to the failure handling at the end of the
							// loop.
							if (übernehmen)
							{
								dictFullHits[key] = ds;
								result += "ZF-";
								continue;
							}
						}
						else
						{
							// MultipleChoice
							DataRow r = dtZNrArtikelMapping.Rows.Find(znlo);
							// Several candidates and no stored choice: the user's pick is stored
							// with MultipleChoice set. The row goes to dictFullHitsDup, which is
							// not shown, and a cancelled dialog lets it fall through to failure.
							if (r == null)
							{
								dictFullHitsDup[key] = ds;
								result += "zf-";
								mc++;

								using (ArtikelauswahlDlg aad = new ArtikelauswahlDlg())
								{
									foreach (int toolA in pids)
									{
										ListViewItem lvio = new ListViewItem(new string[5]);
										int i = 0;
										foreach (string a1 in dictVarianten[toolA])
										{
											lvio.SubItems[i++].Text = a1;
										}
										lvio.Tag = toolA;
										aad.zlvAuswahl.Items.Add(lvio);
									}
									aad.tbRotoZNr.Text = zn;
									aad.tbRotoLager.Text = lgr;
									if (aad.ShowDialog(this) == DialogResult.OK)
									{
										int tempa = (int)aad.zlvAuswahl.SelectedItems[0].Tag;

										r = dtZNrArtikelMapping.NewRow();
										r[dcZeichnungsnummer] = znlo;
										r[dcVariantenID] = tempa;
										r[dcBez1] = dictArtIDBez1[tempa];
										r[dcMultipleChoice] = true;
										dtZNrArtikelMapping.Rows.Add(r);
										continue;
									}
								}
							}
							else
							{
								// A stored choice from an earlier run settles the ambiguity
								// without asking again, and the row becomes a full hit.
								dictFullHits[key] = ds;
								result += "ZF-";
								full++;
								continue;
							}
						}
					}
					#endregion
					else
					{
						#region ** Checking with removing all non-digits **
						// Stage 2 is reached only when stage 1 found no key at all. The number,
						// stripped of separators, is looked up among the stripped drawing numbers.
						string znrn = NumbersOnly_Lite(znlo);
						if (dictZnLiteArtIdList.TryGetValue(znrn, out pids))
						{
							//Artikelnummer würde gut passen...
							if (pids.Count == 1)
							{
								// A single stripped match is stored only if no mapping exists yet;
								// an existing row is kept without any conflict check. The row is
								// listed with the tag "0".
								full++;
								DataRow r = dtZNrArtikelMapping.Rows.Find(znlo);

								if (r == null)
								{
									r = dtZNrArtikelMapping.NewRow();
									r[dcZeichnungsnummer] = znlo;
									r[dcVariantenID] = pids[0];
									r[dcBez1] = dictArtIDBez1[pids[0]];
									dtZNrArtikelMapping.Rows.Add(r);
								}

								dictOnlyNumHits[key] = ds;
								result += "ZL-";
								continue;
							}
							else
							{
								// MultipleChoice
								DataRow r = dtZNrArtikelMapping.Rows.Find(znlo);
								// Same multiple-candidate handling as in stage 1, including the
								// fall-through to failure on cancel; a stored row makes it a full
								// hit tagged "*".
								if (r == null)
								{
									dictFullHitsDup[key] = ds;
									result += "zl-";
									mc++;

									using (ArtikelauswahlDlg aad = new ArtikelauswahlDlg())
									{
										foreach (int toolA in pids)
										{
											ListViewItem lvio = new ListViewItem(new string[5]);
											int i = 0;
											foreach (string a1 in dictVarianten[toolA])
											{
												lvio.SubItems[i++].Text = a1;
											}
											lvio.Tag = toolA;
											aad.zlvAuswahl.Items.Add(lvio);
										}

										aad.tbRotoZNr.Text = zn;
										aad.tbRotoLager.Text = lgr;
										if (aad.ShowDialog(this) == DialogResult.OK)
										{
											int tempa = (int)aad.zlvAuswahl.SelectedItems[0].Tag;

											r = dtZNrArtikelMapping.NewRow();
											r[dcZeichnungsnummer] = znlo;
											r[dcVariantenID] = tempa;
											r[dcBez1] = dictArtIDBez1[tempa];
											r[dcMultipleChoice] = true;
											dtZNrArtikelMapping.Rows.Add(r);
											continue;
										}
									}
								}
								else
								{
									dictFullHits[key] = ds;
									result += "ZF-";
									full++;
									continue;
								}
							}
						}
						#endregion
						else
						{
							#region ** Checking with removing all non-digits in my db **
							// Stage 3: the raw lowercase number equals some aBez, normalized
							// aBeschr or aArtikelNummer2 text. Such rows count as hits but create
							// no mapping row and appear in no list, so Bestandsabgleich books them
							// only if a mapping row exists from an earlier run.
							int cnt;
							if (dict_aBez.TryGetValue(znlo, out cnt))
							{
								if (cnt == 1)
									dplc++;
								else
									mc++;
								hit++;
								continue;
							}

							if (aArtNr2_aBeschr.TryGetValue(znlo, out cnt))
							{
								if (cnt == 1)
									dplc++;
								else
									mc++;
								hit++;
								continue;
							}

							if (dict_ArtNr2.TryGetValue(znlo, out cnt))
							{
								if (cnt == 1)
									dplc++;
								else
									mc++;
								hit++;
								continue;
							}

							// Stage 4: a "czn" number is reformatted by Numbers_CZN_Roto, for
							// example "czn123al" to "czn 123-al", and looked up in four count
							// dictionaries.
							string clzn = Numbers_CZN_Roto(znlo);
							bool foundit = false;
							if (clzn != "")
							{
								if (aZNr.ContainsKey(clzn) ||
									dict_aBez.ContainsKey(clzn) ||
									aArtNr2_aBeschr.ContainsKey(clzn) ||
									dict_ArtNr2.ContainsKey(clzn))
								{
									foundit = true;
								}
								if (!foundit)
								{
									// Second try with any "x0,5" or "x0,75" part removed, so "czn
									// 5x0,5-al" becomes "czn 5-al".
									clzn = clzn.Replace("x0,5", "").Replace("x0,75", "");

									if (aZNr.ContainsKey(clzn) ||
										dict_aBez.ContainsKey(clzn) ||
										aArtNr2_aBeschr.ContainsKey(clzn) ||
										dict_ArtNr2.ContainsKey(clzn))
									{
										foundit = true;
									}
								}
							}

							if (foundit)
							{
								// Lines for the same number/location pair are joined with '‡'
								// rather than overwritten.
								if (dictCZN.ContainsKey(key))
									dictCZN[key] = dictCZN[key] + "‡" + ds;
								else
									dictCZN.Add(key, ds);

								// Variant ids come from dictBeschrArtIdList, or else from
								// dictArtNr2ArtIdList, using the possibly shortened form. Only the
								// first id is stored, without asking, and only when the number has
								// no mapping yet; a string found in neither id list gives no
								// mapping row.
								pids = null;
								if (!dictBeschrArtIdList.TryGetValue(clzn, out pids))
									dictArtNr2ArtIdList.TryGetValue(clzn, out pids);

								if (pids != null)
								{
									DataRow r = dtZNrArtikelMapping.Rows.Find(znlo);
									if (r == null)
									{
										r = dtZNrArtikelMapping.NewRow();
										r[dcZeichnungsnummer] = znlo;
										r[dcVariantenID] = pids[0];
										r[dcBez1] = dictArtIDBez1[pids[0]];
										dtZNrArtikelMapping.Rows.Add(r);
									}
								}

								hit++;
								continue;
							}
							#endregion
						}
					}

					// Rows that reach this point matched nothing or had their choice cancelled.
					// All of them go to failZNr_List, but only rows moved on or after
					// minLastMoveDate go to dictFAIL.
					failZNr_List.Add(zn);
					if (d1 >= minLastMoveDate)
					{
						if (dictFAIL.ContainsKey(znlo))
							dictFAIL[znlo] = dictFAIL[znlo] + "‡" + ds;
						else
							dictFAIL.Add(znlo, ds);
					}
					if (d1 >= minLastMoveDate)
						fail++;
				}
			}

			string[] keys = new string[dictCntZNr.Count];
			dictCntZNr.Keys.CopyTo(keys, 0);

			foreach (string key in keys)
			{
				if (dictCntZNr[key] == 1)
				{
					dictCntZNr.Remove(key);
				}
			}

			failZNr_List.Sort();

			// Saving with the schema keeps the column types and the primary key that Rows.Find
			// needs after the next ReadXml, so choices made in the dialogs carry over to later
			// runs.
			dtZNrArtikelMapping.WriteXml(fnZNrArtIDMapping, XmlWriteMode.WriteSchema);
		}

		/// <summary>
		/// Article pre-match: prepares the mapping table and runs both readers. It then fills the
		/// OK list from the three hit dictionaries and the failure list from dictFAIL, and sets
		/// status bit 2.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			fnZNrArtIDMapping = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZEPHIR Avenue Zeichnungsnummer_ArtikelID_Mapping.xml";

			// The table is created once per form and reused; it is created or loaded again only
			// after buZuoTabLöschen_Click has set it back to null.
			if (dtZNrArtikelMapping == null)
			{
				dtZNrArtikelMapping = new DataTable("ZNrArtID");

				if (File.Exists(fnZNrArtIDMapping))
				{
					// Columns are taken by position, so a saved file must keep the order number,
					// id, article number, flag.
					dtZNrArtikelMapping.ReadXml(fnZNrArtIDMapping);
					dcZeichnungsnummer = dtZNrArtikelMapping.Columns[0];
					dcVariantenID = dtZNrArtikelMapping.Columns[1];
					dcBez1 = dtZNrArtikelMapping.Columns[2];
					dcMultipleChoice = dtZNrArtikelMapping.Columns[3];
				}
				else
				{
					dcZeichnungsnummer = dtZNrArtikelMapping.Columns.Add("Zeichnungsnummer", typeof(string));
					dcVariantenID = dtZNrArtikelMapping.Columns.Add("ArtikelID", typeof(int));
					dcBez1 = dtZNrArtikelMapping.Columns.Add("Bez1", typeof(string));
					dcMultipleChoice = dtZNrArtikelMapping.Columns.Add("MultipleChoice", typeof(bool));

					dtZNrArtikelMapping.PrimaryKey = new DataColumn[] { dcZeichnungsnummer };

					// A new empty table is written straight away, so the file exists together with
					// its schema.
					dtZNrArtikelMapping.WriteXml(fnZNrArtIDMapping, XmlWriteMode.WriteSchema);
				}
			}

			try { minLastMoveDate = (ZephirDate)DateTime.Parse(tbMLMD.Text); }
			catch { minLastMoveDate = null; }

			// The article index must be built before the file is matched against it. Any exception
			// from either step is shown with its stack trace and leaves the lists and the status
			// unchanged.
			try
			{
				Verarbeite_Artikelliste();
				Verarbeite_RotomatListe();
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message + "\r\n" + exc.StackTrace);
				return;
			}

			zlvZN_OK.Items.Clear();
			zlvZN_Fail.Items.Clear();
			List<ListViewItem> arr = new List<ListViewItem>();

			int count = 0;
			int count2 = 0;
			// Full hits get the tag "*". Column 0 is the location and column 1 the file's drawing
			// number. Column 3 is the variant's drawing number, and columns 4 to 7 are aBez,
			// aBeschr, aArtikelNummer and aArtikelNummer2 from dictVarianten.
			foreach (string s in dictFullHits.Keys)
			{
				count++;
				count2++;

				ListViewItem lvio = new ListViewItem(new string[8]);

				// Splits the key back into drawing number and location at the first '~'.
				string a1 = s.Substring(0, s.IndexOf('~'));
				lvio.Text = s.Substring(s.IndexOf('~') + 1);
				lvio.SubItems[1].Text = a1;
				lvio.SubItems[2].Text = "*";

				// Here the file number keeps its case while the mapping keys are lowercase;
				// DataTable string comparison ignores case by default, so the row is still found.
				// The variant columns stay empty when no mapping exists or its id is not among the
				// variants loaded in this run.
				DataRow r = dtZNrArtikelMapping.Rows.Find(a1);
				List<string> dd;
				if (r != null && dictVarianten.TryGetValue((int)r[dcVariantenID], out dd))
				{
					int i = 4;
					foreach (string d in dd)
					{
						lvio.SubItems[i++].Text = d;
						if (i > 7)
							break;
					}
					lvio.SubItems[3].Text = dd[4];
				}
				arr.Add(lvio);

				// Items are added in batches of 100, and the remainder is added at the last key,
				// so 250 keys give batches of 100, 100 and 50.
				if (count2 >= 100 || count == dictFullHits.Count)
				{
					zlvZN_OK.Items.AddRange(arr.ToArray());
					arr.Clear();
					count2 = 0;
				}
			}

			count = 0;
			count2 = 0;
			// Separator-stripped hits are tagged "0" and go into the same OK list.
			foreach (string s in dictOnlyNumHits.Keys)
			{
				count++;
				count2++;

				ListViewItem lvio = new ListViewItem(new string[8]);

				string a1 = s.Substring(0, s.IndexOf('~'));
				lvio.Text = s.Substring(s.IndexOf('~') + 1);
				lvio.SubItems[1].Text = a1;
				lvio.SubItems[2].Text = "0";

				DataRow r = dtZNrArtikelMapping.Rows.Find(a1);
				List<string> dd;
				if (r != null && dictVarianten.TryGetValue((int)r[dcVariantenID], out dd))
				{
					int i = 4;
					foreach (string d in dd)
					{
						lvio.SubItems[i++].Text = d;
						if (i > 7)
							break;
					}
					lvio.SubItems[3].Text = dd[4];
				}
				arr.Add(lvio);

				if (count2 >= 100 || count == dictOnlyNumHits.Count)
				{
					zlvZN_OK.Items.AddRange(arr.ToArray());
					arr.Clear();
					count2 = 0;
				}
			}

			count = 0;
			count2 = 0;
			// "czn"-normalized hits are tagged "z"; one key may stand for several joined lines.
			foreach (string s in dictCZN.Keys)
			{
				count++;
				count2++;

				ListViewItem lvio = new ListViewItem(new string[8]);

				string a1 = s.Substring(0, s.IndexOf('~'));
				lvio.Text = s.Substring(s.IndexOf('~') + 1);
				lvio.SubItems[1].Text = a1;
				lvio.SubItems[2].Text = "z";

				DataRow r = dtZNrArtikelMapping.Rows.Find(a1);
				List<string> dd;
				if (r != null && dictVarianten.TryGetValue((int)r[dcVariantenID], out dd))
				{
					int i = 4;
					foreach (string d in dd)
					{
						lvio.SubItems[i++].Text = d;
						if (i > 7)
							break;
					}
					lvio.SubItems[3].Text = dd[4];
				}
				arr.Add(lvio);

				if (count2 >= 100 || count == dictCZN.Count)
				{
					zlvZN_OK.Items.AddRange(arr.ToArray());
					arr.Clear();
					count2 = 0;
				}
			}
			count = 0;
			count2 = 0;
			// Failure rows show the lowercase number and its joined raw lines with leading '#'
			// trimmed; activating one copies the number to the clipboard.
			foreach (string s in dictFAIL.Keys)
			{
				count++;
				count2++;

				ListViewItem lvio = new ListViewItem(new string[5]);
				lvio.Text = s;
				lvio.SubItems[1].Text = dictFAIL[s].TrimStart(new char[] { '#' });
				lvio.SubItems[2].Text = "0";
				arr.Add(lvio);

				if (count2 >= 100 || count == dictFAIL.Count)
				{
					zlvZN_Fail.Items.AddRange(arr.ToArray());
					arr.Clear();
					count2 = 0;
				}
			}

			zlvZN_OK.SortBy();
			zlvZN_Fail.SortBy();

			lbAnzOK2.Text = "Anzahl: " + zlvZN_OK.Items.Count.ToString();
			lbAnzFail2.Text = "Anzahl: " + zlvZN_Fail.Items.Count.ToString();

			// Bit 2 is set whenever both readers returned without an exception, which includes a
			// missing import file.
			status |= 2;
			buBestandsabgleich.Enabled = (status == 3) && (dtZNrArtikelMapping != null);

			System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Einlesen und Vorabgleich ist nun abgeschlossen."),
						Sprachtools.Translate("Status"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Keeps only the characters '0' to '9': "AB-12 3" gives "123", and a string without digits
		/// gives "".
		/// </summary>
		private static string NumbersOnly(string value)
		{
			string out_str = "";
			foreach (char c in value.ToCharArray())
			{
				if (c >= '0' && c <= '9')
					out_str += c.ToString();
			}
			return out_str;
		}

		/// <summary>
		/// Extracts a drawing number of a fixed shape from free text, or returns null. With a '-'
		/// at index 6 or later, it needs a second '-' four or five positions on and returns the six
		/// characters before the first dash plus the rest. "xx123456-789-12yy" gives
		/// "123456-789-12" (13 characters), and "123456-7890-123" is returned whole (15).
		/// </summary>
		private static string Get_Valid_ZNr(string value)
		{
			int p = value.IndexOf('-');
			int pi;

			// A first '-' at index 6 or later commits to the dash shape: if that shape fails, the
			// colon shapes are not tried and null is returned.
			if (p >= 6)
			{
				pi = value.IndexOf('-', p + 1);
				if (pi > -1 && pi > p)
				{
					if (p + 4 == pi && value.Length >= pi + 3)
						return value.Substring(p - 6, 13);

					if (p + 5 == pi && value.Length >= pi + 4)
						return value.Substring(p - 6, 15);

				}
			}
			else
			{
				// Otherwise a ':' counts when the first '.' in the text sits exactly four
				// positions after it, with six, four or three characters before the colon. This
				// gives 13, 11 or 10 characters, as in "123456:789.12", "1234:567.89" and
				// "123:456.78".
				p = value.IndexOf(':');
				if (p >= 6)
				{
					pi = value.IndexOf('.');
					if (pi > -1 && pi > p)
					{
						if (p + 4 == pi && value.Length >= pi + 3)
							return value.Substring(p - 6, 13);
					}

				}
				else if (p >= 4)
				{
					pi = value.IndexOf('.');
					if (pi > -1 && pi > p)
					{
						if (p + 4 == pi && value.Length >= pi + 3)
							return value.Substring(p - 4, 11);
					}
				}
				else if (p >= 3)
				{
					pi = value.IndexOf('.');
					if (pi > -1 && pi > p)
					{
						if (p + 4 == pi && value.Length >= pi + 3)
							return value.Substring(p - 3, 10);
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Removes spaces and the separators . - : ( ) / while keeping letters and digits, so
		/// "123456-789-12" becomes "12345678912". Three recognized shapes cut off a trailing part
		/// first: "123456-7890-123/ab" is reduced to its first 15 characters, "123456-789-12(xy)"
		/// to 13 and "1234:567.89(ab)" to 11, before the stripping.
		/// </summary>
		private static string NumbersOnly_Lite(string Value)
		{
			// Spaces are dropped before the shape checks, so the fixed positions refer to the text
			// without spaces.
			string tstr = Value.Replace(" ", "");

			// Sonderfall 1
			if (tstr.Length >= 18 && tstr[6] == '-' && tstr[11] == '-' && tstr[15] == '/')
				return NumbersOnly_Lite(tstr.Substring(0, 15));
			// Sonderfall 2
			if (tstr.Length >= 16 && tstr[6] == '-' && tstr[10] == '-' && tstr[13] == '(')
				return NumbersOnly_Lite(tstr.Substring(0, 13));
			// Sonderfall 3
			if (tstr.Length >= 14 && tstr[4] == ':' && tstr[8] == '.' && tstr[11] == '(')
				return NumbersOnly_Lite(tstr.Substring(0, 11));

			// Each listed separator is skipped; every other character, letters included, is
			// copied.
			string out_str = "";
			foreach (char c in tstr.ToCharArray())
			{
				switch(c)
				{
					case ' ':
					case '.':
					case '-':
					case ':':
					case '(':
					case ')':
					case '/':
						continue;
				}
				out_str += c.ToString();
			}
			return out_str;
		}

		/// <summary>
		/// Reformats a lowercase "czn" number from the file into the shape used in the article
		/// data; anything else returns "". A space goes in after "czn" and a '-' before the first
		/// "al", else "st", "ms" or "pvc", with a space just before it folded in. "czn123al" gives
		/// "czn 123-al", and "czn 123 st" gives "czn 123-st".
		/// </summary>
		private static string Numbers_CZN_Roto(string value)
		{
			if (!value.StartsWith("czn"))
				return "";

			string value_org = value.ToLower();
			string value_nex = value_org;

			// die Abkürzungen
			if (value_nex[3] != ' ')
				value_nex = value_nex.Insert(3, " ");

			int p = value_nex.IndexOf("al");
			if (p == -1)
			{
				p = value_nex.IndexOf("st");
				if (p == -1)
				{
					p = value_nex.IndexOf("ms");
					if (p == -1)
					{
						p = value_nex.IndexOf("pvc");
					}
				}
			}
			if (p > -1)
				value_nex = value_nex.Insert(p, "-");

			value_nex = value_nex.Replace(" -", "-");

			return value_nex;
		}

		/// <summary>
		/// Normalizes a "czn" text from the article data toward the file's form; anything else
		/// returns "". It drops a few word parts, rewrites "-a-m" or "-b-m", makes sure a space
		/// follows "czn" and handles a dash or space at fixed positions. It then cuts the text
		/// after the first material code and applies a few fixed exceptions.
		/// </summary>
		private static string Numbers_CZN_ZP(string value)
		{
			if (!value.StartsWith("czn"))
				return "";

			string value_org = value.ToLower();
			string value_nex = value_org;

			// einige können wir hier für den direktern Match herausstreichen
			value_nex = value_nex.Replace("-scheibe", "").Replace("scheibe", "").Replace("(zweilochmutter)", "").Replace("zweilochmutter", "");

			// 2 weitere Sonderfälle
			bool hasam = false;
			// If "-a-m" occurs, "-b-m" is not looked at; hasam also keeps the x-removal block
			// below from running.
			if (value_nex.Contains("-a-m"))
			{
				value_nex = value_nex.Replace("-a-m", " am");
				hasam = true;
			}
			else if (value_nex.Contains("-b-m"))
			{
				value_nex = value_nex.Replace("-b-m", " bm");
				hasam = true;
			}

			// mehrere X enthalten
			bool frstx = false;
			// frstx is true when the text holds at least two 'x'; it decides below whether a digit
			// after a removed dash gets " " or " m".
			int firstx = value_nex.IndexOf('x');
			int ix = value_nex.LastIndexOf('x');
			if (firstx > -1 && ix > -1 && firstx != ix)
			{
				frstx = true;
			}

			// die Abkürzungen
			if (value_nex[3] != ' ')
				value_nex = value_nex.Insert(3, " ");

			// minus zwischen M und nummer, oder mit nächstem space wegstreichen
			if (value_nex.Length > 7 && value_nex[7] == '-')
			{
				// A '-' at index 7, three characters after "czn ", is removed. If a digit follows
				// it, " m" takes its place, or " " when there are several 'x', so "czn 123-8x20al"
				// becomes "czn 123 m8x20al". Without that dash, a space at index 9, or else at 10,
				// is removed instead.
				value_nex = value_nex.Remove(7, 1);
				if (value_nex[7] >= '0' && value_nex[7] <= '9')
				{
					if (frstx)
						value_nex = value_nex.Insert(7, " ");
					else
						value_nex = value_nex.Insert(7, " m");
				}
			}
			else if (value_nex.Length > 9 && value_nex[9] == ' ')
				value_nex = value_nex.Remove(9, 1);
			else if (value_nex.Length > 10 && value_nex[10] == ' ')
				value_nex = value_nex.Remove(10, 1);

			// Everything after the first "al", else "st", "ms" or "c4", is cut, so "czn 45 m6al
			// verzinkt" becomes "czn 45 m6al".
			int p = value_nex.IndexOf('x');
			int ispace = value_nex.LastIndexOf(' ');
			int ipos = value_nex.IndexOf("al");
			if (ipos == -1)
			{
				ipos = value_nex.IndexOf("st");
				if (ipos == -1)
				{
					ipos = value_nex.IndexOf("ms");
					if (ipos == -1)
					{
						ipos = value_nex.IndexOf("c4");
					}
				}
			}
			if (ipos > -1 && value_nex.Length > ipos + 2)
				value_nex = value_nex.Remove(ipos + 2);

			if (p >= 100000 && !hasam)
			{
				if (ispace >= 0 && p < ispace)
				{
					value_nex = value_nex.Remove(p, ispace - p);
				}
				else
				{
					int yy = value_nex.LastIndexOf("al");
					if (yy < 0)
						yy = value_nex.LastIndexOf("ms");
					if (yy >= 0)
					{
						try
						{
							value_nex = value_nex.Remove(p, yy - p);
							value_nex = value_nex.Insert(value_nex.Length - 2, "-");
						}
						catch { }
					}
				}
			}

			// An input equal to one fixed text gets a fixed result. When the input contains "668",
			// the "-c4" rule below is not applied.
			if (value.Contains("668") && value.Contains("16,5") && value == "czn 668 m16,5x0,5al")
			{
				value_nex = "czn668-16,5al";
			}
			if (value.Contains("668"))
			{
				if (value == "czn 668 m16,5x0,5al")
					value_nex = "czn668-16,5al";
			}
			else if (value.Contains("-c4"))
			{
				// Otherwise a "-c4" material suffix is written as "-st".
				value_nex = value_nex.Replace("-c4", "-st");
			}

			// Two more fixed cases: one exact text gets "-st" appended, and a text containing
			// "661" and "blende" loses that word and gets "-al".
			if(value_nex == "czn 790 4,2x7x0,5")
			{
				value_nex = value_nex + "-st";
			}
			else if (value_nex.Contains("661") && value_nex.Contains("blende"))
			{
				value_nex = value_nex.Replace("blende", "") + "-al";
			}

			return value_nex;
		}

		/// <summary>
		/// Counts the list entries exactly equal to SuchString, case-sensitively; a null or empty
		/// search string gives 0.
		/// </summary>
		private static int FullFind(List<string> Liste, string SuchString)
		{
			int icnt = 0;

			if (!string.IsNullOrEmpty(SuchString))
			{
				foreach (string li in Liste)
				{
					if (li == SuchString)
						icnt++;
				}
			}

			return icnt;
		}

		/// <summary>
		/// Schließt die Form
		/// </summary>
		private void buClose2_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie das Abgleichfenster schließen?"), Sprachtools.S_Frage,
				        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			Close();
		}

		/// <summary>
		/// Creates storage places for the selected unmatched location codes, then reruns the
		/// location pre-match so that they move into the OK list. A code is skipped when its third
		/// character is not '1' to '3' or the rest after it does not start with 'E'.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie mit den selektieren Daten neue Lagerplätze generieren lassen?"),
				Sprachtools.Translate("Lagerplatzgenerierung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			WarteWin w = new WarteWin(Sprachtools.Translate("Bitte warten..."), true);
			// DoEvents lets the wait window paint before the loop; inside the loop it runs once
			// every eleven items.
			Application.DoEvents();

			int delay = 0;

			// All generated places go into the store named "Artikellager", in the area chosen by
			// the code's digit.
			Lager lager = LagerManager.GetLager("Artikellager");

			foreach (ListViewItem li in zlvLagerMis.SelectedItems)
			{
				if (++delay > 10)
				{
					delay = 0;
					Application.DoEvents();
				}
				// The first two characters are dropped; the next one picks the area.
				string aname = li.Text.Substring(2);

				// Rotomat 1 / 2 / 3
				char nr = aname[0];
				switch(nr)
				{
					case '1':
					case '2':
					case '3':

						aname = aname.Substring(1);

						LagerBereich brc = LagerManager.GetLagerBereich(lager, "Rotomat " + nr);

						// A rest starting with 'E' becomes a place name: a space goes in before
						// the first 'F', and any remaining "TF" becomes '-'.
						if (aname[0] == 'E')
						{
							int ipos = aname.IndexOf('F');
							aname = aname.Insert(ipos, " ").Replace("TF", "-");

							LagerPlatz lp = LagerManager.GetLagerPlatz(brc, aname);
							if (lp == null)
							{
								// For a name ending in "-1", the name without "-1" is tried first;
								// if that place exists, nothing is created.
								if (aname.EndsWith("-1"))
								{
									lp = LagerManager.GetLagerPlatz(brc, aname.Replace("-1", ""));
									if (lp != null)
										break;
								}

								// New places get capacity 0 and are saved immediately, so the
								// mapping rerun below finds them in the database.
								lp = new LagerPlatz(brc, false) { Bezeichnung = aname, Kapazität = 0 };
								lp.Save();
							}
						}

						break;
					case 'S':
						// überhaupt nicht antasten die Spezialfälle..
						break;
				}
			}

			w.Hide();

			// Reruns the location pre-match, which rebuilds the mapper and both lists.
			buLagerplatzMapping_Click(sender, e);
		}

		/// <summary>
		/// Location pre-match: derives the file's location code for every named place in the areas
		/// whose name starts with a fixed prefix. It then sorts the codes in the file into mapped
		/// and missing, lists database places the file never mentions in blue, and sets status bit
		/// 1.
		/// </summary>
		private void buLagerplatzMapping_Click(object sender, EventArgs e)
		{
			DB_Connection conn = User.Current.Datenbankverbindung;
			dictLagerPlatzMapper.Clear();

			try { minLastMoveDate = (ZephirDate)DateTime.Parse(tbMLMD.Text); }
			catch { minLastMoveDate = null; }
			Dictionary<int, string> dict_LagerplatzID_LB = new Dictionary<int, string>();

			// Reads only places with a non-empty name in those areas; column 2 is the area name.
			ZephirDataTable sqlTable = new ZephirDataTable(conn, 
				"SELECT lp.LagerplatzID,lp.aBez,lb.aBez FROM lagerplatz lp JOIN lagerbereich lb ON lp.LagerbereichID=lb.LagerbereichID AND lb.aBez LIKE 'Rotomat%' WHERE lp.aBez<>''");
			List<string> sonderListe = new List<string>();
			List<string> MappedList = new List<string>();
			List<string> missList = new List<string>();
			List<string> collideList = new List<string>();

			char[] tc = new char[] {'-', '/'};
			sqlTable.First();
			while (!sqlTable.EOF)
			{
				LagerPlatz lp = null;
				try
				{
					lp = LagerManager.GetLagerPlatz(sqlTable.GetInt32(0));
					string zone = sqlTable.GetString(2);
					// The area's name prefix becomes "LH" when the name ends in "3" and "LR"
					// otherwise, so the prefix followed by "2" yields "LR2".
					string znam;
					if (zone.EndsWith("3"))
						znam = zone.Replace("Rotomat ", "LH");
					else
						znam = zone.Replace("Rotomat ", "LR");
					// A place name starting with 'R' only triggers a warning; the place is still
					// mapped.
					if (lp.Bezeichnung.StartsWith("R"))
					{
						MessageBox.Show(this, Sprachtools.Translate("Der Lagerplatz '{0}' enthält eine Rotomat-Kennung.", lp.FullName), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					// Spaces are removed, then the first '-' or '/' becomes "TF". A name without
					// either keeps an existing "TF" or gets "TF1" appended, so "E05-3" gives
					// LR2E05TF3 and "E07" gives LR2E07TF1.
					string lpa = lp.Bezeichnung.Replace(" ", "").Replace(" ", "");
					int i = lpa.IndexOfAny(tc);
					if (i > -1)
					{
						znam = znam + lpa.Substring(0, i) + "TF" + lpa.Substring(i + 1);
					}
					else if (lpa.Contains("TF"))
					{
						znam = znam + lpa;
					}
					else
					{
						znam = znam + lpa + "TF1";
					}

					dict_LagerplatzID_LB.Add(lp.ID, lp.FullName);

					// A code produced twice triggers a warning and its later occurrence is kept
					// out; after the loop each colliding code is removed from the mapper entirely.
					if (dictLagerPlatzMapper.ContainsKey(znam))
					{
						MessageBox.Show(this, Sprachtools.Translate("Der Lagerplatz '{0}' ist namentlich doppelt vorhanden.", lp.FullName), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						collideList.Add(znam);
					}
					else
					{
						dictLagerPlatzMapper.Add(znam, sqlTable.GetInt32(0));
						sonderListe.Add(znam);
					}
				}
				catch (Exception exc)
				{
					// Any exception while handling one place goes to the trace output, and that
					// place is skipped.
					Trace.WriteLine(exc.Message);
				}
				sqlTable.Next();
			}

			foreach (string li in collideList)
			{
				dictLagerPlatzMapper.Remove(li);
				MappedList.Remove(li);
			}


			char[] delim = new char[] { ';', '\t' };

			// Check whether the file exists
			if(!File.Exists(fnImportDatei))
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Importfdatei '{0}' konnte nicht gefunden werden.", fnImportDatei), Sprachtools.S_Fehler);
				return;
			}
			using (FileStream fs = File.Open(fnImportDatei, FileMode.Open, FileAccess.Read))
			{
				StreamReader sr = new StreamReader(fs);
				string ds = sr.ReadLine();

				while ((ds = sr.ReadLine()) != null)
				{
					// This reader splits into at most six fields and needs exactly six, so lines
					// with fewer fields are skipped; a line that fails to parse is skipped
					// silently.
					string[] d = ds.Split(delim, 6);
					if (d.Length != 6)
						continue;

					try
					{
						string znmat = d[1].Trim(new char[] { '"' });
						DateTime d1 = DateTime.Parse(d[4].Replace("\"", ""));

						// Field 1 is the location code. Each mapped code is listed once and
						// removed from sonderListe, which therefore ends up holding the database
						// places the file never mentions.
						if (dictLagerPlatzMapper.ContainsKey(znmat))
						{
							if (!MappedList.Contains(znmat))
							{
								MappedList.Add(znmat);
								sonderListe.Remove(znmat);
							}
						}
						else if (d1 >= minLastMoveDate && !missList.Contains(znmat))
						{
							// An unmapped code is listed once, and only for rows moved on or after
							// minLastMoveDate.
							missList.Add(znmat);
						}
					}
					catch
					{ }
				}

				MappedList.Sort();
				missList.Sort();

				lbAnzOK.Text = Sprachtools.Translate("Anzahl: ") + MappedList.Count;
				lbAnzFail.Text = Sprachtools.Translate("Anzahl: ") + missList.Count;

				zlvLagerOK.Items.Clear();
				zlvLagerMis.Items.Clear();

				List<ListViewItem> arr = new List<ListViewItem>();

				int count = 0;
				int count2 = 0;
				foreach (string s in MappedList)
				{
					count++;
					count2++;

					ListViewItem lvio = new ListViewItem(s);
					arr.Add(lvio);

					if (count2 >= 100 || count == MappedList.Count)
					{
						zlvLagerOK.Items.AddRange(arr.ToArray());
						arr.Clear();
						count2 = 0;
					}
				}

				count = 0;
				count2 = 0;
				// Places without any file row are appended to the OK list in blue, after the
				// mapped codes.
				foreach (string s in sonderListe)
				{
					count++;
					count2++;

					ListViewItem lvio = new ListViewItem(s);
					arr.Add(lvio);

					lvio.ForeColor = Color.Blue;

					if (count2 >= 100 || count == sonderListe.Count)
					{
						zlvLagerOK.Items.AddRange(arr.ToArray());
						arr.Clear();
						count2 = 0;
					}
				}

				arr.Clear();

				count = 0;
				count2 = 0;
				foreach (string s in missList)
				{
					count++;
					count2++;

					ListViewItem lvio = new ListViewItem(s);
					arr.Add(lvio);

					if (count2 >= 100 || count == missList.Count)
					{
						zlvLagerMis.Items.AddRange(arr.ToArray());
						arr.Clear();
						count2 = 0;
					}
				}
			}

			// A missing import file returns earlier and leaves bit 1 unset.
			status |= 1;
			buBestandsabgleich.Enabled = (status == 3) && (dtZNrArtikelMapping != null);

			System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Einlesen und Vorabgleich ist nun abgeschlossen."),
				Sprachtools.Translate("Status"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Deletes the saved mapping after a confirmation that defaults to No, drops the table and
		/// disables the stock reconciliation. The next article pre-match builds a new, empty table;
		/// File.Delete does not throw when the file is absent.
		/// </summary>
		private void buZuoTabLöschen_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie die Zuordnungstabelle (ZNr -> Artikel) wirklich löschen?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					// The path is assigned inside the call, so the field is set even if no
					// pre-match has run.
					File.Delete(fnZNrArtIDMapping = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZEPHIR Avenue Zeichnungsnummer_ArtikelID_Mapping.xml");
					dtZNrArtikelMapping = null;
					buBestandsabgleich.Enabled = false;
				}
				catch (Exception exc)
				{
					MessageBox.Show(this, Sprachtools.Translate("Beim Löschen ist ein Fehler aufgetreten:\n") + exc.Message, Sprachtools.S_Fehler);
				}
			}
		}

		/// <summary>
		/// Lets the user pick the CSV, starting in the current file's folder; cancelling keeps the
		/// old path.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.FileName = Path.GetFileName(fnImportDatei);
				ofd.DefaultExt = "csv";
				ofd.Filter = "CSV-Datei (*.csv)|*.csv";
				ofd.InitialDirectory = Path.GetDirectoryName(fnImportDatei);

				if (ofd.ShowDialog(this) == DialogResult.OK)
				{
					fnImportDatei = ofd.FileName;
					tbImportDatei.Text = fnImportDatei;
				}
			}
		}

		/// <summary>
		/// Saves the import path for the next session. FileMode.Create truncates an existing file,
		/// so the file ends up holding only this section; write errors are ignored.
		/// </summary>
		private void RotomatImporter_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				using (FileStream fs = File.Open(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZEPHIR Avenue.ini", FileMode.Create, FileAccess.Write))
				{
					StreamWriter sw = new StreamWriter(fs, Encoding.Default);
					sw.WriteLine("[Rotomatimport]");
					sw.WriteLine("Importdatei=" + fnImportDatei);
					sw.Flush();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Restores the import path from the ini file. Of several "Importdatei=" lines the last
		/// non-empty one wins, and a missing or unreadable file leaves the default in place.
		/// </summary>
		private void RotomatImporter_Load(object sender, EventArgs e)
		{
			try
			{
				using (FileStream fs = File.Open(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZEPHIR Avenue.ini", FileMode.Open, FileAccess.Read))
				{
					StreamReader sw = new StreamReader(fs, Encoding.Default);
					string ds;
					do
					{
						ds = sw.ReadLine();
						if (ds != null && ds.StartsWith("Importdatei="))
						{
							ds = ds.Substring(12);
							if (!string.IsNullOrEmpty(ds))
							{
								fnImportDatei = ds;
								tbImportDatei.Text = ds;
							}
						}
					}
					while (ds != null);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies the drawing number of the single activated unmatched row to the clipboard; with
		/// zero or several rows selected it does nothing.
		/// </summary>
		private void zlvZN_Fail_ItemActivate(object sender, EventArgs e)
		{
			if (zlvZN_Fail.SelectedItems == null || zlvZN_Fail.SelectedItems.Count != 1)
				return;

			Clipboard.Clear();
			Clipboard.SetText(zlvZN_Fail.SelectedItems[0].Text);
		}

		/// <summary>
		/// Runs the stock reconciliation only after checking that no other user is logged on and
		/// after a confirmation that defaults to No. The progress dialog is closed on success and
		/// on failure alike.
		/// </summary>
		private void buBestandsabgleich_Click(object sender, EventArgs e)
		{
			// Sperren, während der User im Rabgleich ist
			if (!Lookup.CheckThatNoOtherUserIsOn(this, Sprachtools.Translate("Die Aktion kann nicht ausgeführt werden")))
				return;

			if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Bestandsabgleich wirklich starten?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				string fnExport = null;

				try
				{
					fnExport = Bestandsabgleich();

					if (progressDlg != null)
						progressDlg.CloseDialog(true);

					// The first number adds the ignored rows to the booked rows; the second counts
					// all data rows read.
					MessageBox.Show(this, Sprachtools.Translate("Der Bestandsabgleich ist nun abgeschlossen.\n\n") +
		                string.Format(Sprachtools.Translate("Es wurden {0} von {1} Datensätzen verarbeitet,\ndavon wurden {2} ignoriert.\n\nDie Exportdatei lautet:\n{3}", abgleichOK + ignoriert, gelesenOK, ignoriert, fnExport ?? "- - -")),
						Sprachtools.S_Information, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				catch (Exception exc)
				{
					if (progressDlg != null)
						progressDlg.CloseDialog(true);

					MessageBox.Show(this, Sprachtools.Translate("Beim Bestandsabgleich ist ein Fehler aufgetreten:\n") + exc.Message,
						Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Books the file's quantities onto the mapped places and writes an annotated copy of the
		/// CSV, whose path it returns. Each row needs a mapping row and a place, which is created
		/// if unknown; the quantity on the matching stock record is corrected by a booking. Stock
		/// the same articles hold on other places is collected and, unless some row corrected it,
		/// booked to zero afterwards.
		/// </summary>
		private string Bestandsabgleich()
		{
			char[] delim = new char[] { ';', '\t' };

			// inkrementieren, wenn ein Datensatz imter geändert wird
			abgleichOK = 0;
			// Anzahl der Zeilen insgesamt in der Datei
			gelesenOK = 0;
			// Datensätze, die ignoriert wurden
			ignoriert = 0;

			int errorCount = 0;

			Dictionary<int, LagerVariante> correctedLagerVarianten = new Dictionary<int, LagerVariante>();
			Dictionary<int, LagerVariante> leftOvers = new Dictionary<int, LagerVariante>();

			// The export sits next to the import file. Its name adds "__" and the current time in
			// universal sortable format, with ':' replaced by '-' because Windows file names
			// cannot contain ':'.
			string fnExport = Path.GetDirectoryName(fnImportDatei) + "\\" +
				Path.GetFileNameWithoutExtension(fnImportDatei) + "__" + DateTime.Now.ToString("u").Replace(':', '-') + Path.GetExtension(fnImportDatei);
			using (FileStream fsExport = File.Open(fnExport, FileMode.Create, FileAccess.Write))

			using (FileStream fs = File.Open(fnImportDatei, FileMode.Open, FileAccess.Read))
			{
				// Fortschrittsdialog
				progressDlg = new ProgressDialog3();
				// Progress runs from 0 to the number of data rows counted by the article
				// pre-matches.
				progressDlg.SetMinimum(0);
				progressDlg.SetMaximum(countRotomat);
				progressDlg.SetValue(0);
				progressDlg.SetStep(1);
				progressDlg.ShowCancelButton = false;
				progressDlg.Show(this);

				// Starts at -1, so the first line shows position 0.
				int duplicateLagerMgmt_index = -1;
				StreamWriter swExport = new StreamWriter(fsExport);
				StreamReader sr = new StreamReader(fs);
				string ds;
				while ((ds = sr.ReadLine()) != null)
				{
					duplicateLagerMgmt_index++;
					progressDlg.SetText(string.Format(Sprachtools.Translate("Position {0} von {1} verarbeitet.", duplicateLagerMgmt_index, countRotomat)));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					// Uses the same split and skip rule as the article pre-match, but here the
					// header line is read inside the loop.
					string[] d = ds.Split(delim, 7);
					if (d.Length < 5 || d[0] == "" || d[0].Contains("itemid"))
					{
						// Lines with an empty first field are copied unchanged, and an "itemid"
						// header gets seven added column titles; other short lines are left out of
						// the export.
						if (d[0] == "")
						{
							swExport.WriteLine(ds);
						}
						else if (d[0].Contains("itemid"))
						{
							swExport.WriteLine(ds + "\t" + "\"Zp_Diff_Menge\"" + "\t" + "\"Zp_Lagerplatz\"" + "\t" + "\"Zeichnungsnummer\"" + "\t" +
								"\"Art.Nr.1\"" + "\t" + "\"Art.Nr.2\"" + "\t" + "\"Bez.1\"" + "\t" + "\"Bez.2\"");
						}
						continue;
					}

					// Counts every data row, including those ignored by the filter below.
					gelesenOK++;

					string znmat = d[0].Trim(new char[] { '"' });
					string ln = znmat.ToLower();
					if (ln.Contains("gewdo") || ln.Contains("greri") || ln.Contains("gredo") || ln.Contains("geweri") || ln.Contains("gewri"))
					{
						ignoriert++;
						continue;
					}

					// A date that does not parse throws, which ends the reconciliation with an
					// error message.
					DateTime d1 = DateTime.Parse(d[4].Trim(new char[] { '"' }));

					// Rows without a mapping row are skipped and not exported.
					DataRow r = dtZNrArtikelMapping.Rows.Find(ln);
					if(r == null)
						continue;
		
					string lgr = d[1].Trim(new char[] { '"' });

					LagerPlatz lp = null;

					int lp_id;
					// The place comes from the location mapper. An unknown code is turned into a
					// new place by Lagerplatz_NEU and added to the mapper, and a code it cannot
					// decode skips the row.
					if (dictLagerPlatzMapper.TryGetValue(lgr, out lp_id))
						lp = LagerManager.GetLagerPlatz(lp_id);

					if(lp == null)
					{
						lp = Lagerplatz_NEU(lgr);
						if (lp == null)
							continue;

						lp_id = lp.ID;
						dictLagerPlatzMapper.Add(lgr, lp_id);
					}

					int art_id = (int)r[dcVariantenID];

					Artikel artLine = null;

					try
					{
						// If loading the article fails, the row is skipped silently.
						artLine = Artikel.Load(art_id);
					}
					catch
					{
						continue;
					}

					if (artLine != null)
					{
						decimal old_menge;
						decimal new_menge;

						LagerVariante art_lv = null;

						bool foundLagerplatz = false;
						// First check: does the article hold nonzero stock on this very place?
						foreach (LagerVariante tlav in artLine.LagerVarianten)
						{
							if (tlav.Bestand == 0)
								continue;

							if (lp.ID == tlav.LagerPlatz.ID)
							{
								foundLagerplatz = true;
								break;
							}
						}

						// Hier kann es sein, dass der ROTO Artikel normalerweise in einem *anderen* Lagerplatz gehalten wird
						if (!foundLagerplatz)
						{
							// If not, a nonzero stock record in the same area whose place name
							// starts with this place's name is used instead; a file place "E05"
							// matches stock on "E05-1", and lp, lp_id and art_lv switch to it.
							foreach (LagerVariante tlav in artLine.LagerVarianten)
							{
								if (tlav.Bestand == 0)
									continue;

								if (lp.LagerBereich.ID == tlav.LagerBereich.ID && tlav.LagerPlatz.Bezeichnung.StartsWith(lp.Bezeichnung))
								{
									lp = tlav.LagerPlatz;
									art_lv = tlav;
									lp_id = lp.ID;
									break;
								}
							}
						}

						// Every other nonzero stock record of the article outside helper locations
						// is remembered by record id for the clean-up phase.
						foreach (LagerVariante tlav in artLine.LagerVarianten)
						{
							LagerPlatz tlp = tlav.LagerPlatz;
							if (tlav.Bestand == 0 || tlp == lp || tlp.Lager.IstHilfslagerOrt)
								continue;

							// auch beim anderen Lagerplatz in werten...
							if (!leftOvers.ContainsKey(tlav.ID))
								leftOvers.Add(tlav.ID, tlav);
						}

						if (art_lv == null)
						{
							try
							{
								// When no record was found, one is ensured in the database for the
								// article and place. An id of 0 or less makes the code construct a
								// record from article and place instead of loading one.
								int lvid = LagerVariante.EnsureLagerVarianteExist(art_id, lp_id);
								art_lv = lvid <= 0 ? new LagerVariante(artLine, lp) : new LagerVariante(User.Current, lvid);
							}
							catch(Exception ex)
							{
								MessageBox.Show(this, "LV-Error\r\n" + ex.ToString());
							}
						}

						old_menge = art_lv.Bestand;

						// Field 2 is the counted quantity, parsed with the current culture. A row
						// whose quantity does not parse is not booked, exported or counted.
						if (decimal.TryParse(d[2], out new_menge))
						{
							// When the base article's default storage id differs from this place
							// id, the variant's DefaultLagerplatzID is set to this place.
							if (artLine != null && artLine.BasisArtikel != null && artLine.BasisArtikel.DefaultLager != null && artLine.BasisArtikel.DefaultLager.ID != lp_id)
							{
								User.Current.Datenbankverbindung.nonquery(
									"UPDATE varianten SET DefaultLagerplatzID=" + lp_id.ToString() + " WHERE VariantenID=" + artLine.ID.ToString());
							}

							if (new_menge != old_menge)
							{
								Lao lao = new Lao();
								lao.Zeichnungsnummer = artLine.BasisArtikel.Zeichnungsnummer;
								lao.Version = artLine.BasisArtikel.Version;

								try
								{
									// Only a positive file quantity is booked: old 4 and new 10
									// books 6 in, old 12 and new 9 books 3 out. A file quantity of
									// zero or less books nothing, and booking errors are only
									// counted.
									if (new_menge > 0 && old_menge < new_menge)
									{
										Lagerverwaltung.Ein_lagern(artLine, lp, lao, PositionsTyp.Warenartikel_direkt, null,
											new Bewegungsobjekt("", "", 0, 0, Bewegungsbereich.Lagerkorrektur), new_menge - old_menge, null, Option.Normal, LEOTyp.Bestand);
									}
									else if (new_menge > 0 && old_menge > new_menge)
									{
										decimal rmoving;
										Lagerverwaltung.Aus_Um_lagern(artLine, lp, null, null, null, PositionsTyp.Warenartikel_direkt, 
											new Bewegungsobjekt("", "", 0, 0, Bewegungsbereich.Lagerkorrektur), old_menge - new_menge, null, Option.Normal, out rmoving, LEOTyp.Bestand);
									}
								}
								catch (Exception exc)
								{
									string error1 = exc.Message;
									errorCount++;
								}
							}

							// The export line is the raw line plus the difference (new minus old),
							// the place's full name and five article fields, separated by tabs.
							swExport.WriteLine(ds + "\t" +
								(new_menge - old_menge).ToString() + "\t" +
								lp.FullName + "\t" +
								artLine.Zeichnungsnummer + "\t" +
								artLine.Artikelnummer + "\t" +
								artLine.Artikelnummer2 + "\t" +
								artLine.Bezeichnung + "\t" +
								artLine.Beschreibung);

							// Marks this record as corrected, so the clean-up below leaves it
							// alone even if an earlier row collected it as a leftover.
							correctedLagerVarianten[art_lv.ID] = art_lv;
							abgleichOK++;
						}
					}
				}
				swExport.Flush();
				fsExport.Flush();
				fsExport.Close();

				// Bestände auf anderen Lagerplätzen, die nicht abgeglichen wurden, werden ausgebucht (außer im Materiallager)
				decimal dm;
				// Clean-up: each collected record that no row corrected, that is not in the store
				// named "Materiallager" and whose place id is not 0 is booked to zero.
				duplicateLagerMgmt_index = 0;
				int anzahl = leftOvers.Keys.Count;
				progressDlg.SetMinimum(0);
				progressDlg.SetMaximum(anzahl);
				progressDlg.SetValue(0);
				int materiallagerID = LagerManager.GetLager("Materiallager").ID;
				foreach (int lo in leftOvers.Keys)
				{
					duplicateLagerMgmt_index++;
					progressDlg.SetText(string.Format(Sprachtools.Translate("Lagerbestand {0} von {1} verarbeitet.", duplicateLagerMgmt_index, anzahl)));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					if (!correctedLagerVarianten.ContainsKey(lo))
					{
						LagerVariante lv = leftOvers[lo];
						if (lv.LagerPlatz.Lager.ID != materiallagerID && lv.LagerPlatz.ID != 0)
						{
							try
							{
								// Negative stock is booked in and positive stock booked out by its
								// own amount: -2 books 2 in, 5 books 5 out.
								if (lv.Bestand < 0)
								{
									Lagerverwaltung.Ein_lagern(lv.Artikel, lv.LagerPlatz, null, PositionsTyp.Warenartikel_direkt, null,
										new Bewegungsobjekt("", "", 0, 0, Bewegungsbereich.Lagerkorrektur), -lv.Bestand, null, Option.Normal, LEOTyp.Bestand);
								}
								else if (lv.Bestand > 0)
								{
									Lagerverwaltung.Aus_Um_lagern(lv.Artikel, lv.LagerPlatz, null, null, null, PositionsTyp.Warenartikel_direkt,
										new Bewegungsobjekt("", "", 0, 0, Bewegungsbereich.Lagerkorrektur), lv.Bestand, null, Option.Normal, out dm, LEOTyp.Bestand);
								}
							}
							catch (Exception exc)
							{
								string excstr = exc.Message;
								errorCount++;
							}
						}
					}
				}
			}

			// Failed bookings from both phases are reported as a single count.
			if (errorCount > 0)
				MessageBox.Show(this, Sprachtools.Translate("Aufgetretene DB-Fehler: ") + errorCount.ToString());

			return fnExport;
		}

		/// <summary>
		/// Decodes a file location code into a place in the store "Artikellager" and returns an
		/// existing place or a newly saved and registered one. Returns null when the store is not
		/// found or the code cannot be decoded.
		/// </summary>
		private LagerPlatz Lagerplatz_NEU(string name)
		{
			LagerPlatz rlp = null;
			Lager rv = null;
			
			try
			{
				rv = LagerManager.GetLager("Artikellager");
			}
			catch { }
			if (rv == null)
				return null;

			// The first two characters are dropped; the third must be '1', '2' or '3' to pick the
			// area, and 'S' or any other character gives null.
			name = name.Remove(0, 2);

			// Rotomat 1 / 2 / 3
			char nr = name[0];
			switch (nr)
			{
				case '1':
				case '2':
				case '3':

					name = name.Substring(1);

					LagerBereich brc = LagerManager.GetLagerBereich(rv, "Rotomat " + nr);

					// Only a rest starting with 'E' is decoded: a space goes in before the first
					// 'F', then "TF" is replaced by '-'.
					if (name[0] == 'E')
					{
						int ipos = name.IndexOf('F');
						name = name.Insert(ipos, " ").Replace("TF", "-");

						rlp = LagerManager.GetLagerPlatz(brc, name);
						if (rlp == null)
						{
							// For a name ending in "-1", an existing place without "-1" is
							// returned instead of creating a new one.
							if (name.EndsWith("-1"))
							{
								rlp = LagerManager.GetLagerPlatz(brc, name.Replace("-1", ""));
								if (rlp != null)
									return rlp;
							}

							// A new place gets capacity 0, is saved and is registered with
							// LagerManager.
							LagerPlatz lp = new LagerPlatz(brc, false) { Bezeichnung = name, Kapazität = 0 };
							lp.Save();

							rlp = lp;
							LagerManager.AddLagerPlatz(rlp);
						}
					}

					break;
				case 'S':
					// ignorieren
					break;
			}
			return rlp;
		}

		/// <summary>
		/// Applies the settings listed in label6 to the whole database with two direct updates,
		/// after the no-other-user check and a confirmation. The button stays disabled afterwards
		/// while the form is open.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			// Sperren, während der User im Rabgleich ist
			if (!Lookup.CheckThatNoOtherUserIsOn(this, Sprachtools.Translate("Die Aktion kann nicht ausgeführt werden")))
				return;

			if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Möchten sie diese Aktion wirklich durchführen lassen?"),
						Sprachtools.S_Frage, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.No)
				return;

			// Lagerkapazität und Artikelbindung der Lagerplätze zurücksetzen,
			// Mehrlager- und Lagerplatzführung für bestandsgeführte Artikel einschalten
			button5.Enabled = false;
			// Every storage place loses its capacity and its variant binding.
			User.Current.Datenbankverbindung.nonquery("UPDATE lagerplatz SET kapazitaet=0,VariantenID=NULL");
			// Every stock-managed base article gets multi-store management and place management
			// switched on.
			User.Current.Datenbankverbindung.nonquery("UPDATE basisartikel ba SET ba.bMLFuehrung=1,ba.bLagerplatzfuehrung=1 WHERE ba.bBestandfuehrung=1");

			MessageBox.Show(this, Sprachtools.Translate("Die Umstellung ist nun abgeschlossen."), Sprachtools.S_Information,
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		// <VariantenID, DefaultLagerplatzID>
		Dictionary<int, int> dictArtikelLager;

		/// <summary>
		/// Loads the mapping from variant id to default place id, but only for default places in
		/// the areas with ids 208 to 210. Variants without such a default are left alone by the
		/// updates that use it.
		/// </summary>
		private void Init_dictArtikelLager()
		{
			if (dictArtikelLager == null)
				dictArtikelLager = new Dictionary<int, int>();
			else
				dictArtikelLager.Clear();

			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT v.VariantenID,v.DefaultLagerplatzID FROM varianten v JOIN lagerplatz lp ON v.DefaultLagerplatzID=lp.LagerplatzID WHERE lp.LagerbereichID BETWEEN 208 AND 210"))
			{
				while (rd.Read())
				{
					dictArtikelLager.Add(rd.GetInt32(0), rd.GetInt32(1));
				}
			}
		}

		/// <summary>
		/// Moves open document positions to each article's default place inside one transaction.
		/// Step 1 handles positions without a planning row, step 2 those with one while shifting
		/// their open quantities between stock records, and step 3 writes the summed shifts. Any
		/// exception rolls the transaction back.
		/// </summary>
		private void buWaWiBelegeLager_Click(object sender, EventArgs e)
		{
			// Sperren, während der User im Abgleich ist
			if (!Lookup.CheckThatNoOtherUserIsOn(this, Sprachtools.Translate("Die Aktion kann nicht ausgeführt werden")))
				return;

			if (MessageBox.Show(this,
				Sprachtools.Translate("Möchten sie diese Aktion wirklich durchführen lassen?"),
				Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			progressDlg = new ProgressDialog3();
			progressDlg.SetMinimum(0);
			progressDlg.SetValue(0);
			progressDlg.SetStep(1);
			progressDlg.ShowCancelButton = false;

			DB_Connection conn = User.Current.Datenbankverbindung;
			IDbTransaction dbtra = null;
			try
			{
				dbtra = conn.BeginTransaction();

				dictArtikel.Clear();
				dictLagerVarianten.Clear();

				// The default places must be loaded before any position is compared with them.
				Init_dictArtikelLager();

				#region ** Belegpositionen **
				int art_id, lp_id, lp_id_old;

				// Nur die mit tatsächlichem Bestandslager im Artikellager
				ZephirDataTable tRotomat = new ZephirDataTable(conn,
						"SELECT\r\n\t\t\t\t\teb.BelegID,eb.BelegTyp,eb.BelegNummer,\r\n\t\t\t\t\tbap.BestellungArtikelPositionenID,bap.ArtikelID,bap.LagerplatzID AS BAP_LPID,bap.fpAbgerufeneMenge,bap.fpMenge,\r\n\t\t\t\t\tbap.bPositionReservieren,bap.ePositionsTyp,bao.LagerplatzID AS BAO_LPID,\r\n\t\t\t\t\tlpl.LagerplanungID\r\n\t\t\t\t\tFROM bestellungartikelpositionen bap\r\n\t\t\t\t\tJOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID\r\n\t\t\t\t\tLEFT JOIN lagerplanung lpl ON bap.BestellungID=lpl.WaWiBelegID AND bap.BestellungArtikelPositionenID=lpl.WaWiBelegPosID\r\n\t\t\t\t\tLEFT JOIN bestellungartikelobjekt bao ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID\r\n\t\t\t\t\tWHERE bap.ArtikelID IS NOT NULL AND bap.LagerplatzID IS NOT NULL\r\n\t\t\t\t\t AND eb.bArchiv=0 AND eb.bVorgangabgeschlossen=0\r\n\t\t\t\t\t AND bap.fpAbgerufeneMenge<>bap.fpMenge\r\n\t\t\t\t\t AND (bap.LagerplatzID<2 OR bap.LagerplatzID>4)\r\n\t\t\t\t\t AND (bap.LagerplatzID<100 OR bap.LagerplatzID>203)\r\n\t\t\t\t\t AND bap.bVerkaufKonsignation=0 AND bap.bEinkaufKonsignation=0\r\n\t\t\t\t\t AND lpl.LagerplanungID IS NULL\r\n\t\t\t\t\t");

				// Step 1 covers open, non-archived document positions that have an open quantity,
				// no consignment flag, a place id outside two fixed ranges and no planning row.
				// Each one on a place other than the article's default is moved there.
				int count = 0;
				int max = tRotomat.RowCount;
				progressDlg.SetMaximum(max);
				progressDlg.Show(this);
				tRotomat.First();
				while (!tRotomat.EOF)
				{
					count++;
					progressDlg.SetText(string.Format(Sprachtools.Translate("Schritt 1: Position {0} von {1} verarbeitet.", count, max)));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					art_id = tRotomat.GetInt32("ArtikelID");
					lp_id = tRotomat.GetInt32("BAP_LPID");
					if (dictArtikelLager.TryGetValue(art_id, out lp_id_old))
					{
						if (lp_id != lp_id_old)
						{
							conn.nonquery(
								"UPDATE bestellungartikelpositionen SET LagerplatzID=" + lp_id_old.ToString() +
								" WHERE BestellungArtikelPositionenID=" + tRotomat.GetInt32("BestellungArtikelPositionenID"));
						}
					}
					tRotomat.Next();
				}

				// Step 2 reads the same kind of positions but only those with a planning row
				// (inner join), so the two steps never handle the same position.
				tRotomat = new ZephirDataTable(conn,
					"SELECT\r\n\t\t\t\t\teb.BelegID,eb.BelegTyp,eb.BelegNummer,\r\n\t\t\t\t\tbap.BestellungArtikelPositionenID,bap.ArtikelID,bap.LagerplatzID AS BAP_LPID,bap.fpAbgerufeneMenge,bap.fpMenge,\r\n\t\t\t\t\tbap.bPositionReservieren,bap.ePositionsTyp,bao.LagerplatzID AS BAO_LPID,\r\n\t\t\t\t\tlpl.LagerplanungID\r\n\t\t\t\t\tFROM bestellungartikelpositionen bap\r\n\t\t\t\t\tJOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID\r\n\t\t\t\t\tJOIN lagerplanung lpl ON bap.BestellungID=lpl.WaWiBelegID AND bap.BestellungArtikelPositionenID=lpl.WaWiBelegPosID\r\n\t\t\t\t\tLEFT JOIN bestellungartikelobjekt bao ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID\r\n\t\t\t\t\tWHERE bap.ArtikelID IS NOT NULL AND bap.LagerplatzID IS NOT NULL\r\n\t\t\t\t\t AND eb.bArchiv=0 AND eb.bVorgangabgeschlossen=0\r\n\t\t\t\t\t AND bap.fpAbgerufeneMenge<>bap.fpMenge\r\n\t\t\t\t\t AND (bap.LagerplatzID<2 OR bap.LagerplatzID>4)\r\n\t\t\t\t\t AND (bap.LagerplatzID<100 OR bap.LagerplatzID>203)\r\n\t\t\t\t\t AND bap.bVerkaufKonsignation=0 AND bap.bEinkaufKonsignation=0\r\n\t\t\t\t\t");

				decimal dbgmenge;
				count = 0;
				max = tRotomat.RowCount;
				progressDlg.SetValue(0);
				progressDlg.SetMaximum(max);
				tRotomat.First();
				while (!tRotomat.EOF)
				{
					count++;
					progressDlg.SetText(string.Format(Sprachtools.Translate("Schritt 2: Position {0} von {1} verarbeitet.", count, max)));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					art_id = tRotomat.GetInt32("ArtikelID");
					lp_id = tRotomat.GetInt32("BAP_LPID");
					if (dictArtikelLager.TryGetValue(art_id, out lp_id_old))
					{
						if (lp_id != lp_id_old)
						{
							conn.nonquery("UPDATE bestellungartikelpositionen SET LagerplatzID=" + lp_id_old.ToString() +
								" WHERE BestellungArtikelPositionenID=" + tRotomat.GetInt32("BestellungArtikelPositionenID"));

							LagerVarianteHelper hlp_alt;
							LagerVarianteHelper hlp_neu;

							// The old place and the new place each get a helper keyed by article
							// and place. A helper is created on first use and reused by later
							// positions, so quantities add up.
							ulong cp_old = Util.JoinUInt64(art_id, lp_id);
							ulong cp_new;

							if (!dictLagerVarianten.TryGetValue(cp_old, out hlp_alt))
							{
								int lv_id;
								lv_id = Convert.ToInt32(conn.getScalar(
									"SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + art_id.ToString() + " AND LagerplatzID=" + lp_id.ToString()));
								// When the old place has no stock record, the helper gets no
								// record; its deltas are summed but never written.
								hlp_alt = new LagerVarianteHelper { Lagervariante = lv_id == 0 ? null : new LagerVariante(User.Current, lv_id) };
								dictLagerVarianten.Add(cp_old, hlp_alt);
							}

							cp_new = Util.JoinUInt64(art_id, lp_id_old);
							if (!dictLagerVarianten.TryGetValue(cp_new, out hlp_neu))
							{
								int lv_id;
								lv_id = Convert.ToInt32(conn.getScalar((
									"SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + art_id.ToString() + " AND LagerplatzID=" + lp_id_old.ToString())));
								// The new place gets a record built from article and place when
								// none exists yet.
								hlp_neu = new LagerVarianteHelper
								{
									Lagervariante = lv_id == 0 ? 
									new LagerVariante(Artikel.Load(art_id), LagerManager.GetLagerPlatz(lp_id_old)) :
									new LagerVariante(User.Current, lv_id)
								};
								dictLagerVarianten.Add(cp_new, hlp_neu);
							}

							bool bPositionReservieren = tRotomat.GetBoolean("bPositionReservieren");
							PositionsTyp ept = ((PositionsTyp)tRotomat.GetInt32("ePositionsTyp"));
							// The open quantity moves: 10 ordered with 4 already called off moves
							// 6 from the old pair to the new one.
							dbgmenge = tRotomat.GetDecimal("fpMenge") - tRotomat.GetDecimal("fpAbgerufeneMenge");
							// For the two article position types, the quantity counts as Bestellt
							// on purchase documents, else as Reserviert when the position
							// reserves, else as Verfügt. Other types move no quantity but are
							// still relocated.
							switch (ept)
							{
								case PositionsTyp.Artikel:
								case PositionsTyp.Warenartikel_direkt:
									if (BelegTypen.IsEinkaufbeleg((BelegTyp)tRotomat.GetInt32("BelegTyp")))
									{
										hlp_alt.Bestellt -= dbgmenge;
										hlp_neu.Bestellt += dbgmenge;
									}
									else if (bPositionReservieren)
									{
										hlp_alt.Reserviert -= dbgmenge;
										hlp_neu.Reserviert += dbgmenge;
									}
									else
									{
										hlp_alt.Verfügt -= dbgmenge;
										hlp_neu.Verfügt += dbgmenge;
									}
									break;
							}
							// Helpers are structs, so the changed copies must be stored back.
							dictLagerVarianten[cp_old] = hlp_alt;
							dictLagerVarianten[cp_new] = hlp_neu;

							// The planning row follows the position to the new place.
							conn.nonquery("UPDATE lagerplanung SET LagerplatzID=" + lp_id_old.ToString() +
								" WHERE LagerplanungID=" + tRotomat.GetInt32("LagerplanungID"));
						}
					}
					tRotomat.Next();
				}

				count = 0;
				// Step 3 writes, for each helper with a record, the current value plus the delta
				// for every nonzero delta, so Bestellt 20 with a delta of -6 becomes 14.
				max = dictLagerVarianten.Keys.Count;
				progressDlg.SetValue(0);
				progressDlg.SetMaximum(max);
				foreach (ulong k in dictLagerVarianten.Keys)
				{
					count++;
					progressDlg.SetText(string.Format(Sprachtools.Translate("Schritt 3: Position {0} von {1} verarbeitet.", count, max)));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					LagerVarianteHelper hlp = dictLagerVarianten[k];

					if (hlp.Lagervariante != null)
					{
						ParameterArray parrx = new ParameterArray();

						if (hlp.Bestellt != 0)
							parrx.Add(new Parameter("fpBestellt", hlp.Lagervariante.Bestellt + hlp.Bestellt));
						if (hlp.Reserviert != 0)
							parrx.Add(new Parameter("fpReserviert", hlp.Lagervariante.Reserviert + hlp.Reserviert));
						if (hlp.Verfügt != 0)
							parrx.Add(new Parameter("fpVerfuegt", hlp.Lagervariante.Verfügt + hlp.Verfügt));

						if (parrx.Count > 0)
							conn.UpdateValues("lagervariante", "LagervarianteID=" + hlp.Lagervariante.ID.ToString(), (Parameter[])parrx);
					}
				}
				#endregion

				// Commits only after all three steps have succeeded.
				dbtra.Commit();

				if (progressDlg != null)
					progressDlg.CloseDialog(true);

				MessageBox.Show(this, Sprachtools.Translate("Die Lagerplätze der offenen Belegpositionen wurden erfolgreich aktualisiert."),
					Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception exc)
			{
				if (progressDlg != null)
					progressDlg.CloseDialog(true);

				if (dbtra != null)
					dbtra.Rollback();

				MessageBox.Show(this, Sprachtools.Translate("Es ist ein Fehler aufgetreten:\n\n") + exc.Message,
					Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Moves open production-order positions, material assignments and EntnahmeVorschlag rows
		/// to each article's default place in one transaction. It shifts in-production and reserved
		/// quantities between stock records and writes the summed shifts in step 4.
		/// </summary>
		private void button7_Click(object sender, EventArgs e)
		{
			// Sperren, während der User im Abgleich ist
			if (!Lookup.CheckThatNoOtherUserIsOn(this, "Die Aktion kann nicht ausgeführt werden"))
				return;

			if (MessageBox.Show(this,
				Sprachtools.Translate("Möchten sie diese Aktion wirklich durchführen lassen?"),
				Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			progressDlg = new ProgressDialog3();
			progressDlg.SetMinimum(0);
			progressDlg.SetValue(0);
			progressDlg.SetStep(1);
			progressDlg.ShowCancelButton = false;

			DB_Connection conn = User.Current.Datenbankverbindung;
			IDbTransaction dbtra = null;
			try
			{
				dbtra = conn.BeginTransaction();

				Init_dictArtikelLager();

				#region ** Belegpositionen **
				int art_id, lp_id, lp_id_old;
				// Step 1 reads positions of type 2 on places with an id above 203, from orders
				// that are neither archived nor in status 6. The variant is found through the
				// component's technology number, and the order's type-4 planning row is joined if
				// it exists.
				ZephirDataTable tRotomat = new ZephirDataTable(conn,
					"SELECT \r\n" +
					"\t\t\t\t\tfap.positionid, fa.auftragid, v.variantenid, fap.lagerplatzid AS Lagerplatz, IFNULL(lp.lagerplanungid,0) AS LPlanung, IFNULL(lp.fpMenge, 0) AS LPMenge, fa.estatus\r\n" +
					"\t\t\t\t\tFROM Fertigungsauftragsposition fap \r\n" +
					"\t\t\t\t\tJOIN technologie tech ON fap.komponentenid=tech.technologieid\r\n" +
					"\t\t\t\t\tJOIN technologie stammtech ON stammtech.atechnologienummer=tech.atechnologienummer\r\n" +
					"\t\t\t\t\tJOIN varianten v ON v.technologieid=stammtech.technologieid\r\n" +
					"\t\t\t\t\tJOIN fertigungsauftrag fa ON fa.auftragid=fap.auftragid AND fa.estatus<>6 AND fa.barchiv=0\r\n" +
					"\t\t\t\t\tLEFT JOIN lagerplanung lp ON lp.fertigungsauftragid=fa.auftragid AND lp.eplanungstyp=4\r\n" +
					"\t\t\t\t\tWHERE fap.etyp=2 AND fap.LagerplatzID>203\r\n" +
					"\t\t\t\t\t");

				int count = 0;
				int max = tRotomat.RowCount;
				progressDlg.SetMaximum(max);
				progressDlg.Show(this);
				tRotomat.First();
				while (!tRotomat.EOF)
				{
					count++;
					progressDlg.SetText(string.Format("Schritt 1: Position {0} von {1} verarbeitet.", count, max));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					art_id = tRotomat.GetInt32("variantenid");
					lp_id = tRotomat.GetInt32("Lagerplatz");
					if (dictArtikelLager.TryGetValue(art_id, out lp_id_old))
					{
						if (lp_id != lp_id_old)
						{
							// The position moves to the default place, and so does its planning
							// row when there is one.
							conn.nonquery("UPDATE fertigungsauftragsposition SET Lagerplatzid=" + lp_id_old.ToString() + " WHERE Positionid=" + tRotomat.GetInt32("Positionid"));
							if (tRotomat.GetInt32("LPlanung") != 0)
							{
								conn.nonquery("UPDATE lagerplanung SET Lagerplatzid=" + lp_id_old.ToString() + " WHERE LagerplanungID=" + tRotomat.GetInt32("LPlanung"));
							}
							// Only for orders in status 3 is the planned quantity moved from the
							// old pair's InProduktion to the new pair's.
							if (tRotomat.GetInt16("estatus") == 3)
							{
								LagerVarianteHelper hlp_alt;
								LagerVarianteHelper hlp_neu;

								ulong cp_old = Util.JoinUInt64(art_id, lp_id);
								ulong cp_new;

								if (!dictLagerVarianten.TryGetValue(cp_old, out hlp_alt))
								{
									int lv_id;
									lv_id = Convert.ToInt32(conn.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + art_id.ToString() + " AND LagerplatzID=" + lp_id.ToString()));
									hlp_alt = new LagerVarianteHelper { Lagervariante = lv_id == 0 ? null : new LagerVariante(User.Current, lv_id) };
									dictLagerVarianten.Add(cp_old, hlp_alt);
								}

								cp_new = Util.JoinUInt64(art_id, lp_id_old);
								if (!dictLagerVarianten.TryGetValue(cp_new, out hlp_neu))
								{
									int lv_id;
									lv_id = Convert.ToInt32(conn.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + art_id.ToString() + " AND LagerplatzID=" + lp_id_old.ToString()));
									hlp_neu = new LagerVarianteHelper { Lagervariante = lv_id == 0 ? new LagerVariante(Artikel.Load(art_id), LagerManager.GetLagerPlatz(lp_id_old)) : new LagerVariante(User.Current, lv_id) };
									dictLagerVarianten.Add(cp_new, hlp_neu);
								}

								decimal rmenge = tRotomat.GetDecimal("LPMenge");
								hlp_alt.InProduktion -= rmenge;
								hlp_neu.InProduktion += rmenge;

								dictLagerVarianten[cp_old] = hlp_alt;
								dictLagerVarianten[cp_new] = hlp_neu;
							}

							// The entnahmeeinlagerungzuo rows for this position and order follow
							// it to the new place.
							conn.nonquery("UPDATE entnahmeeinlagerungzuo SET LagerplatzID =" + lp_id_old.ToString() + " WHERE PositionID=" + tRotomat.GetInt32("positionid") + " AND auftragid=" +
								tRotomat.GetInt32("auftragid"));
						}
					}
					tRotomat.Next();
				}

				// Step 2 relocates every material assignment whose bKundenbeistellung and
				// bDirektartikel flags are 0; no quantities move.
				tRotomat = new ZephirDataTable(conn,
					"SELECT t.Techposmatzuordnungid,t.Variantenid,t.Lagerplatzid AS Lagerplatz\r\n" +
					"\t\t\t\t\tFROM techposmatzuordnung t \r\n" +
					"\t\t\t\t\tWHERE t.bKundenbeistellung=0 AND t.bDirektartikel=0 AND t.Variantenid IS NOT NULL AND t.Lagerplatzid IS NOT NULL\r\n" +
					"\t\t\t\t\t");

				count = 0;
				max = tRotomat.RowCount;
				progressDlg.SetValue(0);
				progressDlg.SetMaximum(max);
				tRotomat.First();
				while (!tRotomat.EOF)
				{
					count++;
					progressDlg.SetText(string.Format(Sprachtools.Translate("Schritt 2: Position {0} von {1} verarbeitet.", count, max)));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					art_id = tRotomat.GetInt32("variantenid");
					lp_id = tRotomat.GetInt32("Lagerplatz");
					if (dictArtikelLager.TryGetValue(art_id, out lp_id_old))
					{
						if (lp_id != lp_id_old)
						{
							conn.nonquery("UPDATE techposmatzuordnung SET Lagerplatzid=" + lp_id_old.ToString() +
								" WHERE techposmatzuordnungid=" + tRotomat.GetInt32("techposmatzuordnungid"));
						}
					}
					tRotomat.Next();
				}

				// Step 3 relocates every EntnahmeVorschlag row. When the row has a planning row
				// whose place id is not 5, that planning row moves too and the remaining quantity
				// moves as a reservation.
				tRotomat = new ZephirDataTable(conn,
					"SELECT ev.entnahmevorschlagid, ev.varid, ev.lagerplatzid, IFNULL(lp.lagerplanungid,0) AS Lagerplanung, IFNULL(lp.lagerplatzid,0) AS LPLagerplatz, ev.fapid, \r\n" +
					"\t\t\t\t\tlp.matposid, ev.matposid, fap.fpistmenge, fap.fpsollmenge\r\n" +
					"\t\t\t\t\tFROM EntnahmeVorschlag ev LEFT JOIN lagerplanung lp ON lp.lagerplanungid=ev.reservid\r\n" +
					"\t\t\t\t\tLEFT JOIN fertigungsauftragsposition fap ON fap.positionid=ev.fapid");

				count = 0;
				max = tRotomat.RowCount;
				progressDlg.SetValue(0);
				progressDlg.SetMaximum(max);
				tRotomat.First();
				while (!tRotomat.EOF)
				{
					count++;
					progressDlg.SetText(string.Format(Sprachtools.Translate("Schritt 3: Position {0} von {1} verarbeitet.", count, max)));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					art_id = tRotomat.GetInt32("varid");
					lp_id = tRotomat.GetInt32("lagerplatzid");
					if (dictArtikelLager.TryGetValue(art_id, out lp_id_old))
					{
						if (lp_id != lp_id_old)
						{
							conn.nonquery("UPDATE entnahmevorschlag SET LagerplatzID=" + lp_id_old.ToString() + " WHERE EntnahmeVorschlagID=" + tRotomat.GetInt32("EntnahmeVorschlagID"));
							if (tRotomat.GetInt32("Lagerplanung") != 0 && tRotomat.GetInt32("LPLagerplatz") != 5)
							{
								conn.nonquery("UPDATE lagerplanung SET LagerplatzID=" + lp_id_old.ToString() + " WHERE lagerplanungID=" + tRotomat.GetInt32("Lagerplanung"));
								LagerVarianteHelper hlp_alt;
								LagerVarianteHelper hlp_neu;

								ulong cp_old = Util.JoinUInt64(art_id, lp_id);
								ulong cp_new;

								if (!dictLagerVarianten.TryGetValue(cp_old, out hlp_alt))
								{
									int lv_id;
									lv_id = Convert.ToInt32(conn.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + art_id.ToString() + " AND LagerplatzID=" + lp_id.ToString()));
									hlp_alt = new LagerVarianteHelper { Lagervariante = lv_id == 0 ? null : new LagerVariante(User.Current, lv_id) };
									dictLagerVarianten.Add(cp_old, hlp_alt);
								}

								cp_new = Util.JoinUInt64(art_id, lp_id_old);
								if (!dictLagerVarianten.TryGetValue(cp_new, out hlp_neu))
								{
									int lv_id;
									lv_id = Convert.ToInt32(conn.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + art_id.ToString() + " AND LagerplatzID=" + lp_id_old.ToString()));
									hlp_neu = new LagerVarianteHelper { Lagervariante = lv_id == 0 ? new LagerVariante(Artikel.Load(art_id), LagerManager.GetLagerPlatz(lp_id_old)) : new LagerVariante(User.Current, lv_id) };
									dictLagerVarianten.Add(cp_new, hlp_neu);
								}

								// The remaining quantity is target minus actual on the production
								// position: 8 minus 3 moves 5, and zero or less moves nothing.
								decimal rmenge = tRotomat.GetDecimal("fpsollmenge") - tRotomat.GetDecimal("fpistmenge");
								if (rmenge > 0)
								{
									hlp_alt.Reserviert -= rmenge;
									hlp_neu.Reserviert += rmenge;
								}

								dictLagerVarianten[cp_old] = hlp_alt;
								dictLagerVarianten[cp_new] = hlp_neu;
							}
						}
					}
					tRotomat.Next();
				}

				count = 0;
				// Step 4 writes the current value plus the delta for nonzero InProduktion and
				// Reserviert deltas.
				max = dictLagerVarianten.Keys.Count;
				progressDlg.SetValue(0);
				progressDlg.SetMaximum(max);
				foreach (ulong k in dictLagerVarianten.Keys)
				{
					count++;
					progressDlg.SetText(string.Format(Sprachtools.Translate("Schritt 4: Position {0} von {1} verarbeitet.", count, max)));
					progressDlg.PerformStep();
					System.Windows.Forms.Application.DoEvents();

					LagerVarianteHelper hlp = dictLagerVarianten[k];

					if (hlp.Lagervariante != null)
					{
						ParameterArray parrx = new ParameterArray();

						if (hlp.InProduktion != 0)
							parrx.Add(new Parameter("fpInProduktion", hlp.Lagervariante.InProduktion + hlp.InProduktion));
						if (hlp.Reserviert != 0)
							parrx.Add(new Parameter("fpReserviert", hlp.Lagervariante.Reserviert + hlp.Reserviert));

						if (parrx.Count > 0)
							conn.UpdateValues("lagervariante", "LagervarianteID=" + hlp.Lagervariante.ID.ToString(), (Parameter[])parrx);
					}
				}
				#endregion

				// Commits only after all four steps have succeeded.
				dbtra.Commit();

				if (progressDlg != null)
					progressDlg.CloseDialog(true);

				MessageBox.Show(this, Sprachtools.Translate("Die Lagerplätze in der PPS wurden erfolgreich aktualisiert."),
					Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception exc)
			{
				if (progressDlg != null)
					progressDlg.CloseDialog(true);

				if (dbtra != null)
					dbtra.Rollback();

				MessageBox.Show(this, Sprachtools.Translate("Es ist ein Fehler aufgetreten:\n\n") + exc.Message,
					Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Releases the designer's component container, if there is one, before the base form
		/// disposes itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the four tabs and the bottom path panel and hooks up the button, ItemActivate,
		/// Load and FormClosed handlers. It runs first in the constructor, so the controls exist
		/// before the path and translations are applied.
		/// </summary>
		private void InitializeComponent()
		{
			this.button2 = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpAllgemein = new System.Windows.Forms.TabPage();
			this.button5 = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.tpLagerabgleich = new System.Windows.Forms.TabPage();
			this.buLagerplatzMapping = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.lbAnzFail = new System.Windows.Forms.Label();
			this.lbAnzOK = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.zlvLagerMis = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.zlvLagerOK = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.button1 = new System.Windows.Forms.Button();
			this.tpArtikelabgleich = new System.Windows.Forms.TabPage();
			this.buBestandsabgleich = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.buZuoTabLöschen = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.tbMLMD = new System.Windows.Forms.TextBox();
			this.lbAnzFail2 = new System.Windows.Forms.Label();
			this.lbAnzOK2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.zlvZN_Fail = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chZNrb = new System.Windows.Forms.ColumnHeader();
			this.chDaten = new System.Windows.Forms.ColumnHeader();
			this.zlvZN_OK = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chLgRoto = new System.Windows.Forms.ColumnHeader();
			this.chZNrRoto = new System.Windows.Forms.ColumnHeader();
			this.chTag = new System.Windows.Forms.ColumnHeader();
			this.chZNra = new System.Windows.Forms.ColumnHeader();
			this.chArtNr1a = new System.Windows.Forms.ColumnHeader();
			this.chArtNr2a = new System.Windows.Forms.ColumnHeader();
			this.chBez1a = new System.Windows.Forms.ColumnHeader();
			this.chBez2a = new System.Windows.Forms.ColumnHeader();
			this.tpLagerAktualisierung = new System.Windows.Forms.TabPage();
			this.label8 = new System.Windows.Forms.Label();
			this.button7 = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.buWaWiBelegeLager = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buClose2 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.tbImportDatei = new System.Windows.Forms.TextBox();
			this.tabControl1.SuspendLayout();
			this.tpAllgemein.SuspendLayout();
			this.tpLagerabgleich.SuspendLayout();
			this.tpArtikelabgleich.SuspendLayout();
			this.tpLagerAktualisierung.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(11, 43);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(141, 27);
			this.button2.TabIndex = 1;
			this.button2.Text = "Vorabgleich starten";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tpAllgemein);
			this.tabControl1.Controls.Add(this.tpLagerabgleich);
			this.tabControl1.Controls.Add(this.tpArtikelabgleich);
			this.tabControl1.Controls.Add(this.tpLagerAktualisierung);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(1632, 544);
			this.tabControl1.TabIndex = 2;
			// 
			// tpAllgemein
			// 
			this.tpAllgemein.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpAllgemein.Controls.Add(this.button5);
			this.tpAllgemein.Controls.Add(this.label6);
			this.tpAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tpAllgemein.Name = "tpAllgemein";
			this.tpAllgemein.Size = new System.Drawing.Size(1624, 516);
			this.tpAllgemein.TabIndex = 2;
			this.tpAllgemein.Text = "Allgemein";
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(365, 18);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(141, 60);
			this.button5.TabIndex = 22;
			this.button5.Text = "AUSFÜHREN!";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label6.Location = new System.Drawing.Point(20, 18);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(311, 60);
			this.label6.TabIndex = 17;
			this.label6.Text = "Mehrlagerführung EIN\r\nLagerplatzführung EIN\r\nLagerkapazität DEAKTIVIEREN\r\nExklusive Artikel / Lagerplatz -Bindung  DEAKTIVIEREN\r\n";
			// 
			// tpLagerabgleich
			// 
			this.tpLagerabgleich.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpLagerabgleich.Controls.Add(this.buLagerplatzMapping);
			this.tpLagerabgleich.Controls.Add(this.button3);
			this.tpLagerabgleich.Controls.Add(this.lbAnzFail);
			this.tpLagerabgleich.Controls.Add(this.lbAnzOK);
			this.tpLagerabgleich.Controls.Add(this.label2);
			this.tpLagerabgleich.Controls.Add(this.label1);
			this.tpLagerabgleich.Controls.Add(this.zlvLagerMis);
			this.tpLagerabgleich.Controls.Add(this.zlvLagerOK);
			this.tpLagerabgleich.Controls.Add(this.button1);
			this.tpLagerabgleich.Location = new System.Drawing.Point(4, 24);
			this.tpLagerabgleich.Name = "tpLagerabgleich";
			this.tpLagerabgleich.Size = new System.Drawing.Size(1624, 516);
			this.tpLagerabgleich.TabIndex = 0;
			this.tpLagerabgleich.Text = "Lagerabgleich";
			// 
			// buLagerplatzMapping
			// 
			this.buLagerplatzMapping.Location = new System.Drawing.Point(11, 43);
			this.buLagerplatzMapping.Name = "buLagerplatzMapping";
			this.buLagerplatzMapping.Size = new System.Drawing.Size(145, 27);
			this.buLagerplatzMapping.TabIndex = 13;
			this.buLagerplatzMapping.Text = "Vorabgleich starten";
			this.buLagerplatzMapping.Click += new System.EventHandler(this.buLagerplatzMapping_Click);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(1103, 43);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(145, 27);
			this.button3.TabIndex = 12;
			this.button3.Text = "Lagerplätze generieren";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// lbAnzFail
			// 
			this.lbAnzFail.Location = new System.Drawing.Point(971, 18);
			this.lbAnzFail.Name = "lbAnzFail";
			this.lbAnzFail.Size = new System.Drawing.Size(109, 15);
			this.lbAnzFail.TabIndex = 9;
			this.lbAnzFail.Text = "Anzahl: 000";
			this.lbAnzFail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbAnzOK
			// 
			this.lbAnzOK.Location = new System.Drawing.Point(392, 18);
			this.lbAnzOK.Name = "lbAnzOK";
			this.lbAnzOK.Size = new System.Drawing.Size(109, 15);
			this.lbAnzOK.TabIndex = 8;
			this.lbAnzOK.Text = "Anzahl: 000";
			this.lbAnzOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(749, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(205, 15);
			this.label2.TabIndex = 6;
			this.label2.Text = "Lager in CSV-Datei ohne Zuordnung";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(170, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 15);
			this.label1.TabIndex = 5;
			this.label1.Text = "Lager (OK)";
			// 
			// zlvLagerMis
			// 
			this.zlvLagerMis.AllowColumnReorder = true;
			this.zlvLagerMis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.zlvLagerMis.BackColor = System.Drawing.SystemColors.Window;
			this.zlvLagerMis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			this.zlvLagerMis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlvLagerMis.FullRowSelect = true;
			this.zlvLagerMis.GridLines = true;
			this.zlvLagerMis.HideSelection = false;
			this.zlvLagerMis.Location = new System.Drawing.Point(752, 40);
			this.zlvLagerMis.MultiSelect = true;
			this.zlvLagerMis.Name = "zlvLagerMis";
			this.zlvLagerMis.Protected = false;
			this.zlvLagerMis.Size = new System.Drawing.Size(325, 470);
			this.zlvLagerMis.SpalteAnpassen = true;
			this.zlvLagerMis.SpaltenGeschützt = new int[0];
			this.zlvLagerMis.TabIndex = 4;
			this.zlvLagerMis.UseCompatibleStateImageBehavior = false;
			this.zlvLagerMis.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Lager";
			this.columnHeader1.Width = 287;
			// 
			// zlvLagerOK
			// 
			this.zlvLagerOK.AllowColumnReorder = true;
			this.zlvLagerOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.zlvLagerOK.BackColor = System.Drawing.SystemColors.Window;
			this.zlvLagerOK.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chLager});
			this.zlvLagerOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlvLagerOK.FullRowSelect = true;
			this.zlvLagerOK.GridLines = true;
			this.zlvLagerOK.HideSelection = false;
			this.zlvLagerOK.Location = new System.Drawing.Point(173, 40);
			this.zlvLagerOK.Name = "zlvLagerOK";
			this.zlvLagerOK.Protected = false;
			this.zlvLagerOK.Size = new System.Drawing.Size(325, 470);
			this.zlvLagerOK.SpalteAnpassen = true;
			this.zlvLagerOK.SpaltenGeschützt = new int[0];
			this.zlvLagerOK.TabIndex = 3;
			this.zlvLagerOK.UseCompatibleStateImageBehavior = false;
			this.zlvLagerOK.View = System.Windows.Forms.View.Details;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 293;
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(10, 288);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(145, 27);
			this.button1.TabIndex = 0;
			this.button1.Text = "Lagerplatz-CHECK ALT";
			this.button1.Visible = false;
			// 
			// tpArtikelabgleich
			// 
			this.tpArtikelabgleich.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpArtikelabgleich.Controls.Add(this.buBestandsabgleich);
			this.tpArtikelabgleich.Controls.Add(this.label4);
			this.tpArtikelabgleich.Controls.Add(this.buZuoTabLöschen);
			this.tpArtikelabgleich.Controls.Add(this.label3);
			this.tpArtikelabgleich.Controls.Add(this.tbMLMD);
			this.tpArtikelabgleich.Controls.Add(this.lbAnzFail2);
			this.tpArtikelabgleich.Controls.Add(this.lbAnzOK2);
			this.tpArtikelabgleich.Controls.Add(this.label5);
			this.tpArtikelabgleich.Controls.Add(this.label12);
			this.tpArtikelabgleich.Controls.Add(this.zlvZN_Fail);
			this.tpArtikelabgleich.Controls.Add(this.zlvZN_OK);
			this.tpArtikelabgleich.Controls.Add(this.button2);
			this.tpArtikelabgleich.Location = new System.Drawing.Point(4, 24);
			this.tpArtikelabgleich.Name = "tpArtikelabgleich";
			this.tpArtikelabgleich.Size = new System.Drawing.Size(1624, 516);
			this.tpArtikelabgleich.TabIndex = 1;
			this.tpArtikelabgleich.Text = "Artikelabgleich";
			// 
			// buBestandsabgleich
			// 
			this.buBestandsabgleich.Enabled = false;
			this.buBestandsabgleich.Location = new System.Drawing.Point(11, 253);
			this.buBestandsabgleich.Name = "buBestandsabgleich";
			this.buBestandsabgleich.Size = new System.Drawing.Size(141, 75);
			this.buBestandsabgleich.TabIndex = 21;
			this.buBestandsabgleich.Text = "Bestandsabgleich starten";
			this.buBestandsabgleich.Click += new System.EventHandler(this.buBestandsabgleich_Click);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(1216, 492);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(396, 15);
			this.label4.TabIndex = 20;
			this.label4.Text = "(Per Doppelklick kann die Z.Nr. in die Zwischenablage kopiert werden.) ";
			// 
			// buZuoTabLöschen
			// 
			this.buZuoTabLöschen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buZuoTabLöschen.Location = new System.Drawing.Point(8, 432);
			this.buZuoTabLöschen.Name = "buZuoTabLöschen";
			this.buZuoTabLöschen.Size = new System.Drawing.Size(141, 44);
			this.buZuoTabLöschen.TabIndex = 17;
			this.buZuoTabLöschen.Text = "Zuordnungstabelle löschen";
			this.buZuoTabLöschen.Click += new System.EventHandler(this.buZuoTabLöschen_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(122, 15);
			this.label3.TabIndex = 16;
			this.label3.Text = "min. \"last move date\"";
			// 
			// tbMLMD
			// 
			this.tbMLMD.Location = new System.Drawing.Point(11, 102);
			this.tbMLMD.Name = "tbMLMD";
			this.tbMLMD.Size = new System.Drawing.Size(141, 21);
			this.tbMLMD.TabIndex = 15;
			this.tbMLMD.Text = "01.01.2014";
			this.tbMLMD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lbAnzFail2
			// 
			this.lbAnzFail2.Location = new System.Drawing.Point(1517, 18);
			this.lbAnzFail2.Name = "lbAnzFail2";
			this.lbAnzFail2.Size = new System.Drawing.Size(98, 15);
			this.lbAnzFail2.TabIndex = 13;
			this.lbAnzFail2.Text = "Anzahl: 000";
			this.lbAnzFail2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbAnzOK2
			// 
			this.lbAnzOK2.Location = new System.Drawing.Point(946, 18);
			this.lbAnzOK2.Name = "lbAnzOK2";
			this.lbAnzOK2.Size = new System.Drawing.Size(98, 15);
			this.lbAnzOK2.TabIndex = 12;
			this.lbAnzOK2.Text = "Anzahl: 000";
			this.lbAnzOK2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(1051, 15);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(196, 15);
			this.label5.TabIndex = 11;
			this.label5.Text = "Z.Nr in CSV-Datei ohne Zuordnung";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(170, 15);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(100, 15);
			this.label12.TabIndex = 10;
			this.label12.Text = "Artikel / Z.Nr (OK)";
			// 
			// zlvZN_Fail
			// 
			this.zlvZN_Fail.AllowColumnReorder = true;
			this.zlvZN_Fail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.zlvZN_Fail.BackColor = System.Drawing.SystemColors.Window;
			this.zlvZN_Fail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chZNrb,
			this.chDaten});
			this.zlvZN_Fail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlvZN_Fail.FullRowSelect = true;
			this.zlvZN_Fail.GridLines = true;
			this.zlvZN_Fail.HideSelection = false;
			this.zlvZN_Fail.Location = new System.Drawing.Point(1054, 40);
			this.zlvZN_Fail.Name = "zlvZN_Fail";
			this.zlvZN_Fail.Protected = false;
			this.zlvZN_Fail.Size = new System.Drawing.Size(558, 436);
			this.zlvZN_Fail.SpalteAnpassen = true;
			this.zlvZN_Fail.SpaltenGeschützt = new int[0];
			this.zlvZN_Fail.TabIndex = 3;
			this.zlvZN_Fail.UseCompatibleStateImageBehavior = false;
			this.zlvZN_Fail.View = System.Windows.Forms.View.Details;
			this.zlvZN_Fail.ItemActivate += new System.EventHandler(this.zlvZN_Fail_ItemActivate);
			// 
			// chZNrb
			// 
			this.chZNrb.Text = "Z.Nr";
			// 
			// chDaten
			// 
			this.chDaten.Text = "Daten";
			// 
			// zlvZN_OK
			// 
			this.zlvZN_OK.AllowColumnReorder = true;
			this.zlvZN_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.zlvZN_OK.BackColor = System.Drawing.SystemColors.Window;
			this.zlvZN_OK.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chLgRoto,
			this.chZNrRoto,
			this.chTag,
			this.chZNra,
			this.chArtNr1a,
			this.chArtNr2a,
			this.chBez1a,
			this.chBez2a});
			this.zlvZN_OK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlvZN_OK.FullRowSelect = true;
			this.zlvZN_OK.GridLines = true;
			this.zlvZN_OK.HideSelection = false;
			this.zlvZN_OK.Location = new System.Drawing.Point(173, 40);
			this.zlvZN_OK.Name = "zlvZN_OK";
			this.zlvZN_OK.Protected = false;
			this.zlvZN_OK.Size = new System.Drawing.Size(868, 436);
			this.zlvZN_OK.SpalteAnpassen = true;
			this.zlvZN_OK.SpaltenGeschützt = new int[0];
			this.zlvZN_OK.TabIndex = 2;
			this.zlvZN_OK.UseCompatibleStateImageBehavior = false;
			this.zlvZN_OK.View = System.Windows.Forms.View.Details;
			// 
			// chLgRoto
			// 
			this.chLgRoto.Text = "Rotom.-Lager";
			// 
			// chZNrRoto
			// 
			this.chZNrRoto.Text = "Rotom. Z.Nr.";
			// 
			// chTag
			// 
			this.chTag.Text = "X";
			this.chTag.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chZNra
			// 
			this.chZNra.Text = "Z.Nr";
			// 
			// chArtNr1a
			// 
			this.chArtNr1a.Text = "Art.Nr.1";
			// 
			// chArtNr2a
			// 
			this.chArtNr2a.Text = "Art.Nr.2";
			// 
			// chBez1a
			// 
			this.chBez1a.Text = "Bez.1";
			// 
			// chBez2a
			// 
			this.chBez2a.Text = "Bez.2";
			// 
			// tpLagerAktualisierung
			// 
			this.tpLagerAktualisierung.Controls.Add(this.label8);
			this.tpLagerAktualisierung.Controls.Add(this.button7);
			this.tpLagerAktualisierung.Controls.Add(this.label7);
			this.tpLagerAktualisierung.Controls.Add(this.buWaWiBelegeLager);
			this.tpLagerAktualisierung.Location = new System.Drawing.Point(4, 24);
			this.tpLagerAktualisierung.Name = "tpLagerAktualisierung";
			this.tpLagerAktualisierung.Size = new System.Drawing.Size(1624, 516);
			this.tpLagerAktualisierung.TabIndex = 3;
			this.tpLagerAktualisierung.Text = "Lageraktualisierung";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(9, 213);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(665, 15);
			this.label8.TabIndex = 25;
			this.label8.Text = "Hier erfolgt eine Umstellung der Lager in offenen Fertigungsaufträgen auf die neuen Standardlager der jeweiligen Artikel.";
			// 
			// button7
			// 
			this.button7.Location = new System.Drawing.Point(12, 245);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(141, 75);
			this.button7.TabIndex = 24;
			this.button7.Text = "Offene PPS-Belege aktualisieren";
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(9, 19);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(697, 15);
			this.label7.TabIndex = 23;
			this.label7.Text = "Hier erfolgt eine Umstellung der Lager in offenen Belegen auf die neuen Standardlager der jeweiligen Artikel/Katalogartikel etc.";
			// 
			// buWaWiBelegeLager
			// 
			this.buWaWiBelegeLager.Location = new System.Drawing.Point(8, 54);
			this.buWaWiBelegeLager.Name = "buWaWiBelegeLager";
			this.buWaWiBelegeLager.Size = new System.Drawing.Size(141, 75);
			this.buWaWiBelegeLager.TabIndex = 22;
			this.buWaWiBelegeLager.Text = "Offene WaWi-Belege aktualisieren";
			this.buWaWiBelegeLager.Click += new System.EventHandler(this.buWaWiBelegeLager_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buClose2);
			this.panel1.Controls.Add(this.button4);
			this.panel1.Controls.Add(this.tbImportDatei);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 544);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1632, 49);
			this.panel1.TabIndex = 0;
			// 
			// buClose2
			// 
			this.buClose2.Location = new System.Drawing.Point(1479, 13);
			this.buClose2.Name = "buClose2";
			this.buClose2.Size = new System.Drawing.Size(141, 27);
			this.buClose2.TabIndex = 22;
			this.buClose2.Text = "Schließen";
			this.buClose2.Click += new System.EventHandler(this.buClose2_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(16, 13);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(141, 27);
			this.button4.TabIndex = 21;
			this.button4.Text = "Importdatei (CSV)";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// tbImportDatei
			// 
			this.tbImportDatei.Location = new System.Drawing.Point(181, 16);
			this.tbImportDatei.Name = "tbImportDatei";
			this.tbImportDatei.Size = new System.Drawing.Size(1280, 21);
			this.tbImportDatei.TabIndex = 20;
			this.tbImportDatei.Text = "01.01.2014";
			// 
			// RotomatImporter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1632, 593);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Name = "RotomatImporter";
			this.Text = "RotomatImporter";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RotomatImporter_FormClosed);
			this.Load += new System.EventHandler(this.RotomatImporter_Load);
			this.tabControl1.ResumeLayout(false);
			this.tpAllgemein.ResumeLayout(false);
			this.tpAllgemein.PerformLayout();
			this.tpLagerabgleich.ResumeLayout(false);
			this.tpLagerabgleich.PerformLayout();
			this.tpArtikelabgleich.ResumeLayout(false);
			this.tpArtikelabgleich.PerformLayout();
			this.tpLagerAktualisierung.ResumeLayout(false);
			this.tpLagerAktualisierung.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
