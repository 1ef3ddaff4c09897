/*
 * A Windows Forms dialog that imports a supplier catalogue (DATANORM 4, DATANORM 5, automatic
 * detection or a user-defined norm) held by the parser object DN, shown as a tree in tvDaten. The
 * constructor loads combo boxes, currency, tax and default settings, and the menu handler
 * cmNormSetzen switches the parser and the window title. ArtikelSelektierenUndZählen walks the
 * tree to count checked articles or to check those in an article-number range. Worker code can
 * call _EinheitErsetzen_ and ErsetzeKategorien, which read the unit and category mapping list
 * views by marshalling GetItems to the UI thread and then reading the shared ItemsForThread list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Geschäftspartner;

namespace WaWi.Artikel.Lieferantenkatalog
	{
		public partial class Import : System.Windows.Forms.Form
		{
			private Lieferant Lieferant;
			private User user;
			private DB_Connection dbConn;
			private BenutzerdefinierteDaten BD;
			private BasisArtikel standardartikel;
			private FiBuParameter fibuparam;
			private System.Windows.Forms.GroupBox groupBox1;
			private WindowsControlLibrary.FenvitoLabel label4;
			private WindowsControlLibrary.FenvitoLabel label3;
			private WindowsControlLibrary.FenvitoLabel label2;
			private WindowsControlLibrary.FenvitoLabel label1;
			private System.Windows.Forms.GroupBox groupBox2;
			private WindowsControlLibrary.FenvitoLabel label27;
			private System.Windows.Forms.GroupBox groupBox3;
			private WindowsControlLibrary.FenvitoLabel label29;
			private WindowsControlLibrary.FenvitoLabel label18;
			private WindowsControlLibrary.FenvitoLabel label19;
			private WindowsControlLibrary.FenvitoLabel label20;
			private WindowsControlLibrary.FenvitoLabel label23;
			private WindowsControlLibrary.FenvitoLabel label22;
			private WindowsControlLibrary.FenvitoLabel label24;
			private WindowsControlLibrary.FenvitoLabel label21;
			private WindowsControlLibrary.FenvitoLabel label15;
			private WindowsControlLibrary.FenvitoLabel label12;
			private WindowsControlLibrary.FenvitoLabel label11;
			private WindowsControlLibrary.FenvitoLabel label10;
			private WindowsControlLibrary.FenvitoLabel label9;
			private WindowsControlLibrary.FenvitoLabel label8;
			private WindowsControlLibrary.FenvitoLabel label7;
			private System.Windows.Forms.GroupBox groupBox4;
			private System.Windows.Forms.TreeView tvDaten;
			private WindowsControlLibrary.FenvitoTextBox tbDatum;
			private WindowsControlLibrary.FenvitoTextBox tbAnzahl;
			private WindowsControlLibrary.FenvitoTextBox tbWährung;
			private WindowsControlLibrary.BaseControls.FenvitoRichTextBox rtInfo;
			private WindowsControlLibrary.BaseControls.FenvitoRichTextBox rtFehler;
			private System.ComponentModel.IContainer components;
			/// <summary>
			/// Parser for the loaded catalogue, starting as a DataNorm instance; cmNormSetzen
			/// replaces it with a fresh DataNorm when leaving the user-defined norm. Code here
			/// calls DN.Index with a node's Tag before reading DN.Daten, so Daten always refers to
			/// the last indexed record.
			/// </summary>
			private LieferantenkatalogModul.NormBasisklasse DN = new DataNorm();
			private System.Windows.Forms.TreeNode ReferenzNode = new TreeNode();
			private WindowsControlLibrary.FenvitoTextBox tbArtikelnummer;
			private WindowsControlLibrary.FenvitoTextBox tbMatchcode;
			private WindowsControlLibrary.FenvitoTextBox tbKurztext1;
			private WindowsControlLibrary.FenvitoTextBox tbKurztext2;
			private WindowsControlLibrary.FenvitoTextBox tbAlternativeArtikelnummer;
			private WindowsControlLibrary.FenvitoTextBox tbEANnummer;
			private DecimalTextBox tbPreis;
			private WindowsControlLibrary.FenvitoTextBox tbKatalogSeite;
			private WindowsControlLibrary.FenvitoTextBox tbVerpackungsmenge;
			private WindowsControlLibrary.BaseControls.FenvitoRichTextBox rtLangtext;
			private WindowsControlLibrary.FenvitoTextBox tbReferenznummer;
			private WindowsControlLibrary.FenvitoTextBox tbKürzelReferenzNr;
			private WindowsControlLibrary.FenvitoTextBox tbKostenart;
			private WindowsControlLibrary.FenvitoTextBox tbPreiskennzeichen;
			private WindowsControlLibrary.FenvitoLabel label5;
			private DecimalTextBox tbPro;
			private WindowsControlLibrary.FenvitoLabel laEinheit;
			private WindowsControlLibrary.FenvitoLabel label6;
			private WindowsControlLibrary.FenvitoLabel label16;
			private WindowsControlLibrary.FenvitoTextBox tbRabattInfo;
			private DecimalTextBox tbPreisNachRabatt;
			private DecimalTextBox tbRabattFaktor;
			private WindowsControlLibrary.FenvitoTabControl tabControl1;
			private System.Windows.Forms.TabPage tabPage2;
			private System.Windows.Forms.GroupBox groupBox5;
			private System.Windows.Forms.GroupBox groupBox6;
			private WindowsControlLibrary.FenvitoLabel label14;
			private System.Windows.Forms.CheckBox cbArtikelSelektiert;
			private System.Windows.Forms.Button buAllesSelektieren;
			private System.Windows.Forms.GroupBox groupBox8;
			private WindowsControlLibrary.FenvitoLabel label17;
			private WindowsControlLibrary.FenvitoLabel label25;
			private System.Windows.Forms.Button buSelektionStart;
			private WindowsControlLibrary.FenvitoTextBox tbArtikelnummerBis;
			private WindowsControlLibrary.FenvitoTextBox tbArtikelnummerVon;
			private System.Windows.Forms.GroupBox groupBox9;
			private System.Windows.Forms.GroupBox grpUpdate;
			private System.Windows.Forms.CheckBox cbUpdateBarcode;
			private System.Windows.Forms.CheckBox cbUpdateMatchcode;
			private System.Windows.Forms.CheckBox cbUpdateBezeichnung2;
			private System.Windows.Forms.CheckBox cbUpdateBezeichnung1;
			private System.Windows.Forms.CheckBox cbUpdateEinheit;
			private System.Windows.Forms.CheckBox cbUpdateBruttopreis;
			private System.Windows.Forms.CheckBox cbUpdateNettopreis;
			private System.Windows.Forms.CheckBox cbNeuBarcode;
			private System.Windows.Forms.CheckBox cbNeuMatchcode;
			private System.Windows.Forms.CheckBox cbNeuBeschreibung;
			private System.Windows.Forms.CheckBox cbNeuBezeichnung2;
			private System.Windows.Forms.CheckBox cbNeuBezeichnung1;
			private System.Windows.Forms.CheckBox cbNeuEinheit;
			private System.Windows.Forms.CheckBox cbNeuNettopreis;
			private System.Windows.Forms.CheckBox cbNeuBruttopreis;
			private System.Windows.Forms.CheckBox cbUpdateBeschreibung;
			private System.Windows.Forms.GroupBox groupBox7;
			private ColumnHeader chImFile;
			private ColumnHeader chGeändert;
			private ProgressBar progressbar = new ProgressBar();
			private FenvitoListView lvEinheiten;
			private System.Windows.Forms.Button buÜbernehmen;
			/// <summary>
			/// Shared buffer that _EinheitErsetzen_ and ErsetzeKategorien read right after invoking
			/// GetItems for a list view, so only one such lookup may run at a time.
			/// </summary>
			private ArrayList ItemsForThread = new ArrayList();
			private SortedDictionary<string, int> währung = new SortedDictionary<string, int>();
			private GroupBox groupBox10;
			private ColumnHeader columnHeader1;
			private ColumnHeader columnHeader2;
			private FenvitoListView lvKategorien;
			private Button buWarengruppenLaden;
			private Button buÜbernehmen2;
			private FenvitoTextBox tbWarengruppen;
			/// <summary>
			/// Set to true only while ArtikelSelektierenUndZählen runs the select-all handler and
			/// marks an article-number range, and reset to false when that pass ends.
			/// </summary>
			private bool AllesCheck;
			private bool fehler;
			private int AnzSelektierteArtikel;
			/// <summary>
			/// Decides how top-level tree nodes are read: when true their Tag is a Preisobjekt
			/// carrying its own Artikelnummer, otherwise an int record index with -1 meaning no
			/// record.
			/// </summary>
			private bool preismodus;
			private bool ReferenzNodeFlag;
			private bool savemode;
			private int geprüft;
			private int schrittzähler;
			private bool selektionssperre;
			private int StandardSteuerschlüssel;
			private int variantenid;
			private uint AnzArtikelstämme;
			private int währungID;
			private WindowsControlLibrary.FenvitoComboBox cobWährung;
			private CheckBox cbPreisUmrechnen;
			private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUmrechnungsfaktor;
			private FenvitoLabel Umrechnungsfaktor;
			private FenvitoLabel label13;
			private FenvitoLabel aktuell;
			/// <summary>
			/// Upper limit for tbPaketgröße, set as its MaxValue in the constructor.
			/// </summary>
			private int obergrenze = 1000000;
			private System.Windows.Forms.ToolBar toolBar1;
			private System.Windows.Forms.ContextMenu cmNorm;
			private System.Windows.Forms.ContextMenu cmLaden;
			private System.Windows.Forms.ImageList imageList1;
			private System.Windows.Forms.Splitter splitter1;
			private System.Windows.Forms.MenuItem miArtikelDatei;
			private System.Windows.Forms.MenuItem miPreisDatei;
			private System.Windows.Forms.MenuItem miRabattDatei;
			private FenvitoLabel label26;
			private System.Windows.Forms.ToolBarButton buNorm;
			private System.Windows.Forms.ToolBarButton buLaden;
			private System.Windows.Forms.ToolBarButton buImport;
			private System.Windows.Forms.ToolBarButton buHilfe;
			private System.Windows.Forms.ToolBarButton buBeenden;
			private System.Windows.Forms.MenuItem menuItem3;
			private System.Windows.Forms.MenuItem miDatanorm4;
			private System.Windows.Forms.MenuItem miDatanorm5;
			private System.Windows.Forms.MenuItem miAutomatischeErkennung;
			private FenvitoLabel label28;
			private FenvitoLabel Version;
			private ColumnHeader columnHeader3;
			private FenvitoTextBox tbVerweis;
			private ColumnHeader chName;
			private ColumnHeader chAlias;
			private ColumnHeader columnHeader5;
			private MenuItem menuItem2;
			private MenuItem miBenutzerDef;
			private FenvitoListView lvKürzel;
			private ColumnHeader columnHeader6;
			private FenvitoLabel label30;
			private ColumnHeader columnHeader7;
			private ColumnHeader columnHeader8;
			private FenvitoListView lvSatzdefinition;
			private FenvitoTextBox tbSatzdefinition;
			private ColumnHeader columnHeader4;
			private MenuItem miBenutzerdefinierteNormNeu;
			private MenuItem menuItem4;
			private TabPage tpBenutzerdefiniert;
			private TabPage tpInfo;
			private ColumnHeader columnHeader9;
			private FenvitoComboBox cobSatzdefinition;
			private FenvitoListView lvDateinamen;
			private FenvitoListView lvSatztypen;
			private FenvitoListView lvVerweise;
			private Button buHinzufügenVerweise;
			private Button buHinzufügenSatzdefinition;
			private FenvitoTextBox tbDateiname;
			private FenvitoTextBox tbSatztypInfo;
			private FenvitoTextBox tbSatztyp;
			private Button buHinzufügenDateiname;
			private Button buHinzufügenSatztypen;
			private FenvitoRichTextBox rtSatzdefinitionError;
			private GroupBox gbSatzdefinitionError;
			private string fehlertext = "";
			/// <summary>
			/// Default batch size shown in tbPaketgröße when the form opens.
			/// </summary>
			private int Paketgröße = 1000;
			private GroupBox gbGespeicherteDefinitionen;
			private FenvitoComboBox cobTrennzeichen;
			private GroupBox gbKürzel;
			private GroupBox gbVerweise;
			private GroupBox gbSatztypen;
			private GroupBox gbSatzdefinitionen;
			private FenvitoLabel label31;
			private FenvitoComboBox cobPreisFormat;
			private FenvitoLabel label32;
			private FenvitoComboBox cobRabattFormat;
			private GroupBox groupBox11;
			private Button buTestSatzdefinition;
			private FenvitoCheckBox cbSatztypen;
			private FenvitoRadioButton rbBasisartikel;
			private FenvitoRadioButton rbBasisLieferantenartikel;
			private FenvitoRadioButton rbLieferantenartikel;
			private GroupBox gbPreis;
			private CheckBox cbPreis;
			private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVKP;
			private FenvitoTextBox tbartikelnummerpreis;
			private FenvitoLabel l2Artikelnummer;
			private FenvitoLabel lVerkaufspreis;
			private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEKP;
			private FenvitoLabel lEinkaufspreis;
			private FenvitoLabel lHerstellernummer;
			private FenvitoTextBox tbHerstellernummer;
			private CheckBox cbNeuHerstellernummer;
			private CheckBox cbUpdateHerstellernummer;
			private FenvitoLabel lHertsteller;
			private LieferantenPicker ucHersteller;
			private GroupBox groupBox12;
			private FenvitoLabel fenvitoLabel1;
			private WindowsControlLibrary.SpecialControls.IntegerTextBox tbPaketgröße;
			private System.Windows.Forms.ToolTip ToolTip;
			private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2 ucEinheit;

			/// <summary>
			/// Builds the dialog for one supplier and user; if User.Current is null it returns
			/// right after InitializeComponent, leaving the form untranslated, with empty combo
			/// boxes and no connection, parser settings or defaults. The price and discount format
			/// combos get the same two choices, and the record-definition combo gets
			/// "einfach"/"mehrfach", which match the labels AnzeigenSätze writes for
			/// DatenSatz.Vorkommen.
			/// </summary>
			public Import(Lieferant Lieferant, User User)
			{
				InitializeComponent();
				if (User.Current == null)
				{
					return;
				}
				Sprachtools.ControlÜbersetzen(this);
				lvEinheiten.MultiSelect = false;
				cobSatzdefinition.Items.AddRange(new object[]
				{
				Sprachtools.Translate("einfach"),
				Sprachtools.Translate("mehrfach") });
				cobPreisFormat.Items.AddRange(new object[]
				{
				Sprachtools.Translate("Preis/100"),
				Sprachtools.Translate("ohne Umrechnung") });
				cobRabattFormat.Items.AddRange(new object[]
				{
				Sprachtools.Translate("Preis/100"),
				Sprachtools.Translate("ohne Umrechnung") });
				// The default base article is built from User.Current with ID 1, not from the User
				// parameter.
				this.standardartikel = new WaWi.Artikel.Artikelstamm.BasisArtikel(User.Current, 1);
				// this.user is assigned before these calls so that GetFibuParameter and
				// GetStandardSchlüsselVK receive the User passed in.
				this.user = User;
				this.fibuparam = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter(this.user);
				this.Version.Text = "";
				Text = Sprachtools.Translate("Importierung - automatische DATANORM-Erkennung");
				// Stores the ID of the default sales tax key so imported articles can be given it
				// without another lookup.
				this.StandardSteuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselVK(this.user).ID;
				this.Lieferant = Lieferant;
				this.user = User;
				miAutomatischeErkennung.Checked = true;
				// The user-defined norm tab is hidden at start because automatic DATANORM
				// detection is the initial mode; the info tab is shown instead.
				tabControl1.TabPages.Remove(tpBenutzerdefiniert);
				tabControl1.SelectedTab = tpInfo;
				dbConn = user.Datenbankverbindung;
				// Fills the currency combo from the Waehrung table, showing aKuerzel and keying on
				// WaehrungID, and leaves out the row with WaehrungID 0.
				cobWährung.Laden("aKuerzel", "WaehrungID", "Waehrung", "WaehrungID<>0", false);
				ucHersteller.Typ = FiBuModul.Base.LieferantenTyp.Hersteller;
				tbPaketgröße.Value = Paketgröße;
				tbPaketgröße.MaxValue = obergrenze;
				ucEinheit.SetzeEinheit(WaWiEinheit.StandardEinheit);
			}

		/// <summary>
		/// Maps the unit text of the current catalogue record (DN.Daten.Einheit) to an Einheit. An
		/// empty text yields the standard unit. Otherwise it first looks for a row in lvEinheiten
		/// whose first column equals the text exactly and whose mapping column is not "?", and
		/// returns the WaWiEinheit kept in that column's Tag. Failing that, it looks up an existing
		/// unit by name, and as a last step creates and saves one. For example, "Stk" with a
		/// mapping of "?" skips the list and looks up a unit named "Stk".
		/// </summary>
		private Einheit _EinheitErsetzen_()
			{
				if (string.IsNullOrEmpty(DN.Daten.Einheit))
				{
					return WaWiEinheit.StandardEinheit.Einheit;
				}

				// Invoke runs GetItems on the thread that owns the form, so this method can be
				// used from a worker thread while the list view is only touched on the UI thread.
				this.Invoke(new GetItemsDelegate(GetItems), lvEinheiten);

				for (int i = 0; i < ItemsForThread.Count; i++)
				{
					if (((ListViewItem)ItemsForThread[i]).SubItems[0].Text == DN.Daten.Einheit)
					{
						if (string.IsNullOrEmpty(DN.Daten.Einheit) ||
							((ListViewItem)ItemsForThread[i]).SubItems[1].Text == "?")
						{
							// A "?" in the mapping column means the unit has no assignment yet;
							// the scan stops at the first matching row and falls through to the
							// name lookup.
							break;
						}
						return ((WaWiEinheit)((ListViewItem)ItemsForThread[i]).SubItems[1].Tag).Einheit;
					}
				}

				Einheit NeueEinheit = EinheitenTabelle.GetEinheitByBezeichnung(DN.Daten.Einheit);

				if (NeueEinheit == null)
				{
					// A new unit takes the catalogue text as both its name and its symbol and the
					// category of the standard unit. It is saved at once, so later records with
					// the same text find it through GetEinheitByBezeichnung instead of creating it
					// again.
					NeueEinheit = new Einheit(EinheitenTabelle.GetEinheiten());
					NeueEinheit.Bezeichnung = DN.Daten.Einheit;
					NeueEinheit.Einheitenzeichen=DN.Daten.Einheit;
					NeueEinheit.Kategorie = WaWiEinheit.StandardEinheit.Einheit.Kategorie;
					NeueEinheit.Save();
				}

				return NeueEinheit;
			}

			/// <summary>
			/// Refills lvDateinamen from the user-defined norm BD, keeping each Dateiname object
			/// itself in the item's Tag.
			/// </summary>
			private void AnzeigenDateinamen()
			{
				lvDateinamen.Items.Clear();
				foreach (Dateiname DND in BD.Dateinamen)
				{
					ListViewItem Item = new ListViewItem();
					Item = lvDateinamen.Items.Add(DND.Name);
					Item.Tag = DND;
				}
			}

			/// <summary>
			/// Refills lvSatzdefinition from BD.Sätze, showing Vorkommen as "mehrfach" (true) or
			/// "einfach" (false) with the definition beside it. Unlike the file-name list, the Tag
			/// holds only the record ID.
			/// </summary>
			private void AnzeigenSätze()
			{
				lvSatzdefinition.Items.Clear();
				foreach (DatenSatz Satz in BD.Sätze)
				{
					ListViewItem Item = new ListViewItem();
					if (Satz.Vorkommen)
					{
						Item.Text = Sprachtools.Translate("mehrfach");
					}
					else
					{
						Item.Text = Sprachtools.Translate("einfach");
					}

					Item.SubItems.Add(Satz.Satzdefinition);
					Item.Tag = Satz.ID;
					lvSatzdefinition.Items.Add(Item);
				}
			}

			/// <summary>
			/// Lists BD.Satztypen with the parser's record-type marker put in front of each
			/// definition, so the display shows the full type code; the Tag holds the ID.
			/// </summary>
			private void AnzeigenSatztypen()
			{
				lvSatztypen.Items.Clear();
				foreach (DatenSatztyp Satztyp in BD.Satztypen)
				{
					ListViewItem Item = lvSatztypen.Items.Add(DN.KennungSatztyp.ToString() + Satztyp.Satztypdefinition);
					Item.SubItems.Add(Satztyp.Information);
					Item.Tag = Satztyp.ID;
				}
			}

			/// <summary>
			/// Lists BD.Verweise twice per row: the second column is the same reference in lower
			/// case, both with the parser's reference marker in front.
			/// </summary>
			private void AnzeigenVerweise()
			{
				lvVerweise.Items.Clear();
				foreach (DatenVerweis Verweis in BD.Verweise)
				{
					ListViewItem Item = lvVerweise.Items.Add(DN.KennungVerweis.ToString() + Verweis.VerweisAuf);
					Item.SubItems.Add(DN.KennungVerweis.ToString() + Verweis.VerweisAuf.ToLower());
					Item.Tag = Verweis.ID;
				}
			}

			/// <summary>
			/// Walks tvDaten down to three levels. With NurZählen it counts checked nodes.
			/// Otherwise it checks every node whose article number lies in the inclusive range
			/// tbArtikelnummerVon to tbArtikelnummerBis and returns how many it checked. Marking
			/// returns 0 at once if either bound is empty. The comparison is culture-sensitive
			/// text, not numeric: with bounds "100" and "200", "1500" is inside. Marking only sets
			/// Checked to true and never clears it. With Progressbar, a progress window sized to
			/// DN.AnzahlArtikel is shown, advanced once per evaluated node and disposed at the end.
			/// </summary>
			private int ArtikelSelektierenUndZählen(bool NurZählen, bool Progressbar, string Fenstername)
			{
				if (tvDaten.Nodes.Count == 0)
				{
					return 0;
				}

				int anz = 0;
				if (!NurZählen)
				{
					if (tbArtikelnummerVon.Text == "" || tbArtikelnummerBis.Text == "")
					{
						return 0;
					}

					AllesCheck = true;
					// The select-all button handler is run with AllesCheck already set to true
					// before the range is marked.
					buAllesSelektieren_Click(null, null);
				}

				if (Progressbar)
				{
					progressbar = progress(Fenstername, DN.AnzahlArtikel);
					progressbar.Parent.Show();
				}

				TreeNode Node_Ebene1 = new TreeNode();
				TreeNode Node_Ebene2 = new TreeNode();
				TreeNode Node_Ebene3 = new TreeNode();

				Node_Ebene1 = tvDaten.Nodes[0];

				Node_Ebene2 = Node_Ebene1.FirstNode;

				while (Node_Ebene1 != null)
				{
					if (Node_Ebene2 != null)
					{
						Node_Ebene3 = Node_Ebene2.FirstNode;

						// A second-level node without children is a record itself; its Tag is an
						// int index, and -1 marks a node that stands for no record and is skipped.
						if (Node_Ebene3 == null)
						{
							if ((int)Node_Ebene2.Tag != -1)
							{
								if (NurZählen)
								{
									if (Node_Ebene2.Checked)
									{
										anz++;
									}
								}
								else
								{
									DN.Index((int)Node_Ebene2.Tag);
									if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 0 ||
										DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 1)
									{
										if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == 0 ||
											DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == -1)
										{
											Node_Ebene2.Checked = true;
											anz++;
										}
									}
								}

								if (Progressbar)
								{
									Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), 1);
								}
							}
						}
						else
							while (Node_Ebene3 != null)
							{
								if (NurZählen)
								{
									if (Node_Ebene3.Checked)
									{
										anz++;
									}
								}
								else
								{
									DN.Index((int)Node_Ebene3.Tag);
									if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 0 ||
										DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 1)
									{
										if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == 0 ||
											DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == -1)
										{
											Node_Ebene3.Checked = true;
											anz++;
										}
									}
								}

								Node_Ebene3 = Node_Ebene3.NextNode;
								if (Progressbar)
								{
									Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), 1);
								}
							}

						Node_Ebene2 = Node_Ebene2.NextNode;
					}

					// Once a top-level node's children are done, or it has none, the top-level
					// node itself is evaluated, and then the walk moves to the next top-level node
					// and its first child.
					if (Node_Ebene2 == null)
					{
						if (preismodus)
						{
							if (NurZählen)
							{
								if (Node_Ebene1.Checked)
								{
									anz++;
								}
							}
							else
							{
								// In price mode the top-level Tag is a Preisobjekt and its own
								// Artikelnummer is compared; no -1 check applies and DN is not
								// indexed.
								if (((Preisobjekt)Node_Ebene1.Tag).Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 0 ||
									((Preisobjekt)Node_Ebene1.Tag).Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 1)
								{
									if (((Preisobjekt)Node_Ebene1.Tag).Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == 0 ||
										((Preisobjekt)Node_Ebene1.Tag).Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == -1)
									{
										Node_Ebene1.Checked = true;
										anz++;
									}
								}
							}

							if (Progressbar)
							{
								Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), 1);
							}
						}
						else
						if ((int)Node_Ebene1.Tag != -1)
						{
							if (NurZählen)
							{
								if (Node_Ebene1.Checked)
								{
									anz++;
								}
							}
							else
							{
								DN.Index((int)Node_Ebene1.Tag);
								if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 0 ||
									DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 1)
								{
									if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == 0 ||
										DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == -1)
									{
										Node_Ebene1.Checked = true;
										anz++;
									}
								}
							}

							if (Progressbar)
							{
								Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), 1);
							}
						}

						Node_Ebene1 = Node_Ebene1.NextNode;

						if (Node_Ebene1 != null)
						{
							Node_Ebene2 = Node_Ebene1.FirstNode;
						}
					}
				}

				if (Progressbar)
				{
					progressbar.Parent.Visible = false;
					// Disposing the progress bar's parent removes the whole progress window, so a
					// later call with Progressbar creates a new one through progress().
					progressbar.Parent.Dispose();
				}

				if (!NurZählen)
				{
					AllesCheck = false;
				}

				return anz;
			}

			/// <summary>
			/// Switches the selected norm: 1 is the user-defined norm, 4 and 5 are DATANORM 4 and
			/// 5, and any other value means automatic detection. Leaving the user-defined norm
			/// (NormChecked returns 1, new value not 1) removes its tab and replaces DN with a
			/// fresh DataNorm. Any other switch clears all three menu checks. The title is then
			/// rebuilt as "Importierung - " plus the norm name. For 1, no menu item is checked.
			/// </summary>
			private void cmNormSetzen(byte Datanorm)
			{
				if (NormChecked() == 1 && Datanorm != 1)
				{
					tabControl1.TabPages.Remove(tpBenutzerdefiniert);
					DN = new DataNorm();
				}
				else
				{
					miDatanorm4.Checked = false;
					miDatanorm5.Checked = false;
					miAutomatischeErkennung.Checked = false;
				}

				Text = Sprachtools.Translate("Importierung - ");
				switch (Datanorm)
				{
					case 1:
						Text = Text + Sprachtools.Translate("Benutzerdefinierte Norm");
						return;
					case 4:
						miDatanorm4.Checked = true;
						Text = Text + "DATANORM 4";
						return;
					case 5:
						miDatanorm5.Checked = true;
						Text = Text + "DATANORM 5";
						return;
					default:
						miAutomatischeErkennung.Checked = true;
						Text = Text + Sprachtools.Translate("automatische DATANORM-Erkennung");
						return;
				}
			}

			/// <summary>
			/// Empties all article detail fields, unchecks and disables the selection checkbox, and
			/// clears the manufacturer, so nothing from the previous node remains when no article
			/// is shown.
			/// </summary>
			private void DeleteFelder()
			{
				tbKurztext1.Text = "";
				tbKurztext2.Text = "";
				rtLangtext.Text = "";
				tbArtikelnummer.Text = "";
				tbMatchcode.Text = "";
				tbEANnummer.Text = "";
				tbKatalogSeite.Text = "";
				tbKostenart.Text = "";
				tbReferenznummer.Text = "";
				tbKürzelReferenzNr.Text = "";
				tbVerpackungsmenge.Text = "";
				tbPreis.Text = "";
				tbPreisNachRabatt.Text = "";
				tbAlternativeArtikelnummer.Text = "";
				tbHerstellernummer.Text = "";
				tbPreiskennzeichen.Text = "";
				tbPro.Text = "";
				laEinheit.Text = "";
				tbRabattInfo.Text = "";
				tbRabattFaktor.Text = "";
				cbArtikelSelektiert.Checked = false;
				cbArtikelSelektiert.Enabled = false;
				ucHersteller.Lieferant = null;
			}

			/// <summary>
			/// Returns only the ID of the unit chosen by _EinheitErsetzen_, which may create and
			/// save a new unit in the process.
			/// </summary>
			private int EinheitErsetzen2()
			{
				return _EinheitErsetzen_().ID;
			}

			/// <summary>
			/// Maps a catalogue category to a target category. The key is Topstamm, or
			/// "Topstamm/Stamm" when Stamm is not null. If the first row of lvKategorien with that
			/// exact text has two columns and a non-blank second column, the trimmed second column
			/// is returned. Otherwise the result is Stamm, or Topstamm when Stamm is null. For
			/// example, Topstamm "A" and Stamm "B" give the key "A/B", and with no mapping the
			/// result is "B".
			/// </summary>
			private string ErsetzeKategorien(string Topstamm, string Stamm)
			{
				string b = Topstamm;
				if (Stamm != null)
				{
					b = b + "/" + Stamm;
				}

				Invoke(new GetItemsDelegate(GetItems), lvKategorien);
				for (int i = 0; i < ItemsForThread.Count; i++)
				{
					if (b == ((ListViewItem)ItemsForThread[i]).Text)
					{
						// A matching row without a filled target column ends the search, so later
						// rows with the same key are never looked at.
						if (((ListViewItem)ItemsForThread[i]).SubItems.Count != 2)
						{
							break;
						}
						string text = ((ListViewItem)ItemsForThread[i]).SubItems[1].Text.Trim();
						if (!(text != ""))
						{
							break;
						}
						return text;
					}
				}

				if (Stamm == null)
				{
					return Topstamm;
				}
				return Stamm;
			}
		}
	}
