/*
 * Provides a Windows Forms editor for one Arbeitsgang record, built on ZephirBaseForm3, with tabs
 * for master data, own production, outsourcing, supplied parts, documents, history and the
 * technologies that use the record. Every constructor wraps Initialize in isLoading, and
 * ArbeitsgangLaden builds the record from an ID before MaskenLaden and UpdateButtons run. The Fill
 * methods then copy the shared arbeitsgang field into the controls. Bearbeiten enters edit mode
 * after QueryEditmode, and two flags, tabDocloaded and beistellungenInitialisiert, keep some tabs
 * from reloading. New materials go through EigenleistungMaterialZuMaterialpositionUmwandeln, which
 * saves them and then offers their follow-up articles through AddFolgeartikel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PPS.Planung.Technologien;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Organisationseinheiten;
using CallaTia;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

namespace PPS.Planung.Arbeitsgänge
{
	public partial class ArbeitsgangFormular: ZephirBaseForm3
	{
		private MenuItem miStückliste;
		/// <summary>
		/// The record shown or edited. It stays null until a constructor or ArbeitsgangLaden sets
		/// it, and almost every Fill method reads it.
		/// </summary>
		private Arbeitsgang arbeitsgang;
		private bool automatischeSuche=false;
		/// <summary>
		/// Set to true when Bearbeiten switches into edit mode.
		/// </summary>
		private bool bearbeiten=false;
		/// <summary>
		/// Guard for InitBeistellungen. ArbeitsgangLaden clears it, so the supplied parts are read
		/// again for each newly loaded record.
		/// </summary>
		private bool beistellungenInitialisiert=false;
		private System.ComponentModel.IContainer components;

		private ArbeitsgangSuchPanel ucSuchPanel;
		private WaWi.Artikel.Rabatte.Ansichten.EinkaufArtikelStaffelpreiseControl ucFremdleistungsanbieterliste;

		/// <summary>
		/// Cache behind aktEinrichtung. It is fetched once on first access and then reused.
		/// </summary>
		ZephirEinrichtung einrichtung;
		WindowsControlLibrary.Strukturen.Struktur tmpUntertyp;
		private AusschussControl ucAusschuss;
		private BeistellListView lvBeistellungen;
		private BeistellListView lvHalbzeug;
		private ColumnHeader bsBezeichnung;
		private ColumnHeader bsEmpty;
		private ColumnHeader bsMengeFix;
		private ColumnHeader bsMengeVar;
		private ColumnHeader bsNummer;
		private ColumnHeader bsPosition;
		private ColumnHeader chbmBemerkung;
		private ColumnHeader chbmBezeichnung;
		private ColumnHeader chbmBezeichnung2;
		private ColumnHeader chbmKBS;
		private ColumnHeader chbmMengeFix;
		private ColumnHeader chbmMengeVar;
		private ColumnHeader chbmNummer;
		private ColumnHeader chbmOptional;
		private ColumnHeader chPfad;
		private ColumnHeader chPosition;
		private ColumnHeader chTechBez;
		private ColumnHeader chTechNr;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbFixeKosten;
		private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl1;
		private PPS.Planung.Technologien.Controls.MaterialienListview lvMaterial;
		private PPS.Planung.Technologien.Controls.EditableTechnologieTreeView lvBaugruppen;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBearbeitungsmenge;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox3;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox4;
		private WindowsControlLibrary.FocusableGroupBox gbDokumente;
		private GroupBox arbeitsgangMainBox;
		private GroupBox beschreibungBox;
		private GroupBox fakturaBox;
		private GroupBox gbTechnologien;
		private GroupBox gpFL;
		private GroupBox groupBox1;
		private GroupBox groupBox3;
		private GroupBox groupBox4;
		private GroupBox groupBox5;
		private GroupBox groupBox6;
		private GroupBox groupBox7;
		private GroupBox groupBox8;
		private GroupBox historyBox;
		private GroupBox triggerBox;
		private ImageList imageList1;
		private LogControl logControl1;
		private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabSprachenLangtext;
		private PPS.Organisationseinheiten.OrganisationseinheitPicker ucWerkbereich;
		private ProduktionZeitEingabeControl ucDurchlaufzeit;
		private RessourcenControl ucRessourcen;
		private TabPage tabArbeitsgang;
		private TabPage tabDokumente;
		private TabPage tabEigen;
		private TabPage tabFremd;
		private TabPage tabHistory;
		private TabPage tabTechnologien;
		private TabPage tbBeistellungen;
		private TabPage tbHalbzeug;
		private TabPage tpBaugruppen;
		private TabPage tpMaterial;
		private TabPage tpRessourcen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBerücksichtigen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox checkEigen;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox checkFremd;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox checkTeilbar;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox freigeschaltetBox;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobEinheitkategorie;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelKategorie;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelNummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laErstSpeichernDannRessourcen;
		private WindowsControlLibrary.BaseControls.ZephirLabel laWert;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbfixeKostenPro;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbWerkbereich;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvTechnologien;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox beschreibungBox2;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox beschreibungRTFBox;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBaugruppen;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbMaterial;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter2;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControlFL;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcEigenfertigung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox bezeichnungBox;
		private WindowsControlLibrary.BaseControls.ZephirTextBox nummerBox;
		private WaWi.Artikel.Artikelstamm.ArtikelPicker ucFremdleistungArtikel;
		private WindowsControlLibrary.Strukturen.StrukturenPicker ucUnterTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private ToolStripSplitButton tsSync;
		private ToolStripMenuItem miRessourcenSynch;
		private ToolStripMenuItem miKategorieSynch;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucDurchschnittDauer;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobKonzept;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKonzept;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobVerwendungsart;
		private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDurchf;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobDurchführungen;

		public ArbeitsgangFormular(): base(LizenzTyp.PPSArbeitsgang, "53"){
		
			this.isLoading = true;
			Initialize(false, null, null, false);
		
			this.isLoading = false;
		}

		/// <summary>
		/// Assigns the record only after Initialize has run. It also hands the record to lvMaterial
		/// and then calls Bearbeiten, which opens edit mode unless tsBearbeiten is disabled.
		/// </summary>
		public ArbeitsgangFormular(Arbeitsgang AktArbeitsgang):base(LizenzTyp.PPSArbeitsgang, "53")
		{
			this.isLoading = true;
			Initialize(false, null, null, false);
			arbeitsgang=AktArbeitsgang;
			this.lvMaterial.Arbeitsgang = AktArbeitsgang;
			Bearbeiten();
			this.isLoading = false;
		}

		public ArbeitsgangFormular(List<Arbeitsgang> Arbeitsgänge): base(LizenzTyp.PPSArbeitsgang, "53")
		{
			this.isLoading = true;
			// Passes the list of records with the first and last flags set to true.
			Initialize(true, null, Arbeitsgänge, true);
			this.isLoading = false;
		}

		public ArbeitsgangFormular(bool Suche, string Nummer): base(LizenzTyp.PPSArbeitsgang, "53")
		{
			this.isLoading = true;
			Initialize(Suche, Nummer, null, false);
			this.isLoading = false;
		}

		public ArbeitsgangFormular(bool Suche, string Nummer, bool FLArbeitsgang) : base(LizenzTyp.PPSArbeitsgang, "53")
		{
			this.isLoading = true;
			// Uses the five-argument Initialize overload with true as the fifth argument.
			Initialize(Suche, Nummer, null, false, true);
			this.isLoading = false;
		}

		public Arbeitsgang AktArbeitsgang
		{
			get
			{
				return this.arbeitsgang;
			}
		}

		ZephirEinrichtung aktEinrichtung
		{
			get
			{
				if (einrichtung == null) einrichtung = ZephirEinrichtung.GetEinrichtung();
				return einrichtung;
			}
		}
		/// <summary>
		/// Delegates to the search panel. The getter returns null and the setter does nothing when
		/// no panel exists.
		/// </summary>
		public List<Arbeitsgang> GewaehlteArbeitsgänge
		{
			get
			{
				if (ucSuchPanel != null) return ucSuchPanel.GewaehlteArbeitsgänge;
				else return null;
			}
			set
			{
				if (ucSuchPanel != null) ucSuchPanel.GewaehlteArbeitsgänge = value;
			}
		}
		private bool suche = false;
		private bool sucheBeimStart=false;
		private bool tabDocloaded=false;

		public override ZephirListView ActiveListView
		{
			get { return this.ucSuchPanel.ActiveListView; }
		}

		/// <summary>
		/// Returns the arbeitsgang field, so the base form's record operations act on the current
		/// record.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return arbeitsgang;
			}
		}

		bool tmpEign = false;
		bool tmpFB = false;
		bool tmpFremd = false;
		string tmpBezeichnung;
		string tmpNummer;

		Werkbereich tmpWerkbereich = null;

		/// <summary>
		/// Builds a .NET numeric format string from the configured decimal places. A setting of 3,
		/// for example, gives "n3", which shows three decimals.
		/// </summary>
		string anzahlNachkomma { get { return "n" + aktEinrichtung.MengenAngabenNKS_PPS.ToString(); } }

		protected override void ÄnderungsHistorie()
		{
			// The history dialog opens only when a record is loaded.
			if (arbeitsgang != null) using (PPSHistoryAnzeigeDialog form = new PPSHistoryAnzeigeDialog(HistoryTables.Arbeitsgang, arbeitsgang.ID)) form.ShowDialog(this);
		}

		protected override void ÄnderungsÜbersicht()
		{
			using (PPSÄnderungsübersichtFormular form = new PPSÄnderungsübersichtFormular(HistoryTables.Arbeitsgang)) form.ShowDialog(this);
		}

		/// <summary>
		/// Walks the follow-up articles of the given assignment and skips those marked
		/// AlsErzeugnis. An article marked ImmerVerwenden is added without a prompt; any other
		/// needs a Yes in the message box. Each accepted article goes through
		/// EigenleistungMaterialZuMaterialpositionUmwandeln, which calls this method again, so
		/// follow-ups of follow-ups are offered too. The method returns true if at least one
		/// material was added.
		/// </summary>
		private bool AddFolgeartikel(Interface.IFolgeartikelZuordnung Zuo)
		{
			bool artikelWurdenHinzugefügt = false;
			// When the article's ID equals 1, the method returns false without looking at any
			// follow-ups.
			if (Zuo.Artikel.ID == 1) return artikelWurdenHinzugefügt;

			foreach (WaWi.Artikel.Artikelstamm.Folgeverarbeitung.Folgeartikel fa in EigenleistungMaterial.FolgeArtikel(Zuo))
			{
				if (fa.FolgeartikelAnwendung != WaWi.Artikel.Artikelstamm.Folgeverarbeitung.FolgeartikelAnwendung.AlsErzeugnis)
				{
					string message =
						Sprachtools.Translate("Soll der Folgeartikel '{0}' als Material mit in die Technologie übernommen werden?",
						fa.FolgeArtikel.Artikelnummer + " - " + fa.FolgeArtikel.Bezeichnung);
					string title = Sprachtools.Translate("Folgeartikel für {0}", Zuo.Artikel.Artikelnummer + " - " + Zuo.Artikel.Bezeichnung);

					if ((fa.FolgeartikelAnwendung == WaWi.Artikel.Artikelstamm.Folgeverarbeitung.FolgeartikelAnwendung.ImmerVerwenden)
						||
						(MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
					{
						EigenleistungMaterial folgeartikelMaterial = EigenleistungMaterial.CreateFolgeartikelEigenleistungMaterial(Zuo, fa);
						// Passing true for Rekursiv stops the nested call from refreshing the
						// material list. Only the outermost call refreshes it, once.
						EigenleistungMaterialZuMaterialpositionUmwandeln(folgeartikelMaterial, true);
						artikelWurdenHinzugefügt = true;
					}
				}
			}
			return artikelWurdenHinzugefügt;
		}

		/// <summary>
		/// Discards the supplied-parts state, leaves edit mode and turns off edit mode on the time,
		/// scrap and resource controls. Then it constructs the record from the ID and refills the
		/// masks.
		/// </summary>
		void ArbeitsgangLaden(int ID)
		{
			this.beistellungenInitialisiert = false;
			try
			{
				this.BearbeitenVerlassen(false);
				this.ucDurchlaufzeit.EditMode = false;
                this.ucAusschuss.EditMode = false;
				this.ucRessourcen.EditMode = false;

				arbeitsgang = new Arbeitsgang(ID);

				this.MaskenLaden();
				this.UpdateButtons();

				// If pageflag is set, QueryEditmode is called on the new record and its result is
				// ignored.
				if (pageflag) arbeitsgang.QueryEditmode();

			}
			catch(System.ApplicationException e)
			{
				// When the record can't be loaded, the form and the three sub-controls are forced
				// out of edit mode before the error is reported.
				Editiermodus(false);
				this.ucDurchlaufzeit.EditMode = false;
				this.ucAusschuss.EditMode = false;
				this.ucRessourcen.EditMode = false;
				ZephirEvents.Notification(e);
			}
			// pageflag is cleared whether the load succeeded or failed.
			pageflag = false;
		}
		/// <summary>
		/// Does nothing without a record, with tsBearbeiten disabled, or when already in edit mode.
		/// Otherwise it calls MaskenLaden once after a successful QueryEditmode and again after
		/// Editiermodus(true), so the masks are rebuilt in the editable state.
		/// </summary>
		protected override void Bearbeiten()
		{
			try
			{
				if (arbeitsgang == null) return;
				if (!this.tsBearbeiten.Enabled) return;
				if (!this.editiermodus)
				{
					if (this.arbeitsgang.QueryEditmode()) this.MaskenLaden();
					bearbeiten = true;
					Editiermodus(true);
					this.MaskenLaden();
					this.ucDurchlaufzeit.EditMode = true;
					this.ucAusschuss.EditMode = true;
					this.ucRessourcen.EditMode = true;
                    #region Bei Updates nichts ändern, sonst Progress!!!
                    // The number box and the two rich text boxes stay protected even in edit mode.
                    if (this.nummerBox != null)
                        this.nummerBox.Protected = true;
                    if (rtbBaugruppen != null)
                        this.rtbBaugruppen.Protected = true;
                    if (rtbMaterial != null)
                        this.rtbMaterial.Protected = true;
					#endregion
                    UpdateButtons();
				}
			}
			catch(Exception e)
			{
				ZephirEvents.Notification(e);
			}
			// The early returns exit the method, so these lines run only when a record exists and
			// the button is enabled: after entering edit mode, while already editing, or after an
			// exception. They override what Editiermodus set for cobDurchführungen.
			cobVerwendungsart.Protected = true;
			cobKonzept.Protected = false;
			cobDurchführungen.Protected = false;
		}

		protected override void BenutzereinstellungenLaden()
		{
			base.BenutzereinstellungenLaden ();
			// Both settings default to true when the user has no stored value.
			this.automatischeSuche = user.GetBoolValue(this.GetType(), "AGFormularAutoSuche", true);
			this.sucheBeimStart = user.GetBoolValue(this.GetType(), "AGFormularSucheBeimStart", true);
		}

		protected override void BenutzereinstellungenSpeichern()
		{
			base.BenutzereinstellungenSpeichern ();
			// The values are read from the search panel, not from the fields, and are saved only
			// when the panel exists.
			if (this.ucSuchPanel != null)
			{
				user.SetBoolValue(this.GetType(), "AGFormularSucheBeimStart", this.ucSuchPanel.SucheBeimStart);
				user.SetBoolValue(this.GetType(), "AGFormularAutoSuche", this.ucSuchPanel.AutomatischeSuche);
			}
		}

		/// <summary>
		/// Finds the first item equal to Art. If it is already selected, nothing happens; otherwise
		/// the method selects it and calls the change handler directly with null arguments. If no
		/// item matches, the selection stays unchanged.
		/// </summary>
		public void cobDurchführungenSetzen(DurchführungenArt Art)
		{
			for (int i = 0; i < cobDurchführungen.Items.Count; ++i)
			{
				if (cobDurchführungen.Items[i] as DurchführungenArt == Art)
				{
					if (cobDurchführungen.SelectedIndex == i) break;
					cobDurchführungen.SelectedIndex = i;
					cobDurchführungen_SelectedIndexChanged(null, null);
					break;
				}
			}
		}

		protected override void Editiermodus(bool Editable)
		{
			base.Editiermodus (Editable);
			// The combo is protected whenever the form is not editable.
			this.cobDurchführungen.Protected = !Editable;
		}

		/// <summary>
		/// For a material that is not a direct article, another material with the same article ID
		/// cancels the addition with a notice, before anything is saved. Otherwise the material is
		/// saved, added to the production data, and its follow-up articles are offered. The list is
		/// refreshed only when Rekursiv is false.
		/// </summary>
		void EigenleistungMaterialZuMaterialpositionUmwandeln(EigenleistungMaterial Elm, bool Rekursiv)
		{
			try
			{
				if (Elm != null)
				{
					if (!Elm.IsDirektArtikel) foreach (EigenleistungMaterial m in arbeitsgang.Eigenleistung.Materialien)
								if (m.Artikel != null && Elm.Artikel != null && m.Artikel.ID == Elm.Artikel.ID)
								{
									MessageBox.Show(this, Sprachtools.Translate("Das Material {0} ist bereits in der Materialliste vorhanden.", Elm.DirektArtikelBezeichnung), Sprachtools.S_Hinweis);
									return;
								}
					// Saving comes first. An ApplicationException thrown later, for example while
					// follow-ups are added, leaves this material saved and reports only the
					// message.
					Elm.Save();
					arbeitsgang.Eigenleistung.AddEigenleistungMaterial(Elm);
					AddFolgeartikel(Elm);
					if (!Rekursiv) lvMaterial.FillMaterialListView();
				}
			}
			catch(System.ApplicationException e)
			{
				ZephirEvents.Notification(e.Message);
			}
		}

		void FillBaugruppenListView()
		{
			// The tree is emptied first, so stale entries disappear even when there are no
			// assemblies.
			lvBaugruppen.Empty();
			if(arbeitsgang.Eigenleistung.Baugruppen != null)
			{
				lvBaugruppen.BeginUpdate();
				lvBaugruppen.Refresh(arbeitsgang.Eigenleistung.Baugruppen);
				lvBaugruppen.EndUpdate();
			}
		}
		void FillDocControl()
		{
			if (arbeitsgang != null)
			{
				// The language text and the document control are loaded only on the first call
				// with a record. Later calls skip them while tabDocloaded stays true.
				if (!tabDocloaded)
				{
					this.tabSprachenLangtext.MehrsprachenText = arbeitsgang.Langtext;
					WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad pfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
					this.docControl1.TreeViewVisible = true;
					this.docControl1.Activate(arbeitsgang.ID, arbeitsgang.ArbeitsgangNummer, pfad.PPS_AG, (int)DocModule.PPSArbeitsgang);
					this.tabDocloaded=true;
				}
			}
		}
		void FillEigenleistung()
		{
			if (arbeitsgang != null)
			{
				// The material list gets the current record before it fills itself, because it
				// reads its materials from that record.
				lvMaterial.Arbeitsgang = arbeitsgang;
				lvMaterial.FillMaterialListView();
				FillBaugruppenListView();
				ucDurchlaufzeit.Init(arbeitsgang.Eigenleistung.Zeitobjekt);
                ucAusschuss.Init(arbeitsgang.Eigenleistung.AusschussObjekt);

				ucRessourcen.Init(arbeitsgang);
			}
		}
		void FillFremdleistung()
		{
			// The picker is reassigned only when it holds a different article object.
			if (ucFremdleistungArtikel.Artikel != arbeitsgang.FremdleistungArtikel)
			{
				ucFremdleistungArtikel.Artikel = arbeitsgang.FremdleistungArtikel;
			}
			// The provider list can be edited only while in edit mode and with an outsourcing
			// article set.
			ucFremdleistungsanbieterliste.Protected = (arbeitsgang.FremdleistungArtikel == null || !editiermodus);
		}
		void FillHistory()
		{
			if(arbeitsgang != null)
			{
				logControl1.Init(arbeitsgang.ID, HistoryTables.Arbeitsgang, null);
			}
		}
		/// <summary>
		/// Fills the rows by column header index, so the row layout follows the header positions.
		/// For materials that are not direct articles, it loads the article by VariantenID and
		/// writes delivery time, supplier and last purchase price back onto the material object
		/// while filling.
		/// </summary>
		void FillMaterialListView()
		{
			lvMaterial.Empty();
			if(arbeitsgang.Eigenleistung.Materialien != null)
			{
				lvMaterial.BeginUpdate();
				foreach(EigenleistungMaterial m in arbeitsgang.Eigenleistung.Materialien)
				{
					ListViewItem item = new ListViewItem(new string[lvMaterial.Columns.Count]);

					item.SubItems[chbmNummer.Index].Text = m.Nummer;
					item.SubItems[chbmBezeichnung.Index].Text = m.Bezeichnung;
					if(!m.IsDirektArtikel)
					{
						Artikel artikel = Artikel.Load(m.VariantenID);
						if(artikel!=null)
						{
							item.SubItems[chbmBezeichnung2.Index].Text = artikel.Beschreibung;
							m.Lieferzeit = artikel.VorlaufBestellung;
							m.Lieferant = artikel.BasisArtikel.Lieferant;
							m.EKP = artikel.LetzterEKPHauptlief;
						}
					}
					// Quantities appear only when they are set. An unset quantity leaves its cell
					// empty.
					if(m.MengeVar != null) item.SubItems[chbmMengeVar.Index].Text = Format.NKSMinAnzeige(m.MengeVar.Wert);
					if(m.MengeFix != null) item.SubItems[chbmMengeFix.Index].Text = Format.NKSMinAnzeige(m.MengeFix.Wert);
					if(m.IsOptional)
					{
						item.SubItems[chbmOptional.Index].Text = Sprachtools.Translate("optional");
					}
					else
					{
						item.SubItems[chbmOptional.Index].Text = Sprachtools.Translate("nicht optional");
					}
					if(m.IsKundenbeistellung)
					{
						item.SubItems[chbmKBS.Index].Text = Sprachtools.S_Ja;
					}
					else
					{
						item.SubItems[chbmKBS.Index].Text = Sprachtools.S_Nein;
					}
					item.SubItems[chbmBemerkung.Index].Text = m.Bemerkung;

					// The row's Tag holds the material object so handlers can reach it from the
					// selection.
					item.Tag = m;
					
					lvMaterial.Items.Add(item);
				}
				lvMaterial.SortBy(0,true);
				lvMaterial.EndUpdate();
			}
		}
		void FillStamm()
		{
			// The execution combo is set first, and its change handler may run before the
			// remaining fields are filled.
			this.cobDurchführungenSetzen(this.arbeitsgang.DurchführungenArt);
			
			nummerBox.Text = arbeitsgang.ArbeitsgangNummer;
			bezeichnungBox.Text = arbeitsgang.Bezeichnung;
			freigeschaltetBox.Checked = arbeitsgang.Status;
			checkEigen.Checked = arbeitsgang.CanEigen;
			checkFremd.Checked = arbeitsgang.CanFremd;
			checkTeilbar.Checked = arbeitsgang.CanSplit;
			tabEigen.Enabled = arbeitsgang.CanEigen;
			// The outsourcing tab is enabled only if the record allows outsourcing and at least
			// one PPSProjektwirtschaft license exists.
			tabFremd.Enabled = (arbeitsgang.CanFremd && Lizenzen.GetLicenseCount(LizenzTyp.PPSProjektwirtschaft) > 0);
			beschreibungRTFBox.Rtf = Converter.ConvertToRtfIfNot(arbeitsgang.BeschreibungRTF);
            tbFixeKosten.Value = arbeitsgang.FixeKosten;
            // A new record shows the standard work area instead of its own value.
            ucWerkbereich.Organisationseinheit = arbeitsgang.IsNew ? Werkbereich.GetStandardwerkbereich() : arbeitsgang.Werkbereich;
            // A missing average duration is replaced by an empty value in the fixed production
            // time unit.
            ucDurchschnittDauer.WertEinheit = arbeitsgang.DurchschnittDauer != null ? arbeitsgang.DurchschnittDauer : new WertEinheit(EinheitenTabelle.GetEinheitByID((int)Festeinheiten.Produktionszeit));
			cobKonzept.SelectedItem = arbeitsgang.Fertigungskonzept;
			cobVerwendungsart.SelectedItem = arbeitsgang.Verwendungsart;
			// Without a subtype the picker keeps whatever value it held before.
			if (arbeitsgang.UnterTyp != null) ucUnterTyp.StrukturenID = arbeitsgang.UnterTyp.StrukturID;
			cobEinheitkategorie.SelectedItem = WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.GetByID(arbeitsgang.EinheitKategorie);
			ucBearbeitungsmenge.WertEinheit = arbeitsgang.Bearbeitungsmenge;
		}
		/// <summary>
		/// Collects the technologies that use this record and keeps an entry only when
		/// Technologie.GetPfad returns false, storing the returned path on it. An entry whose
		/// lookup throws an ApplicationException is dropped. Aborting the progress dialog stops the
		/// scan, so with 5 entries and an abort after 2, at most 2 are listed.
		/// </summary>
		void FillTechnologieListview()
		{
			this.lvTechnologien.Items.Clear();
			if(arbeitsgang == null)
			{
				this.gbTechnologien.Text = Sprachtools.Translate("kein Arbeitsgang ausgewählt");
				return;
			}
			List<VerwendetInTechnologieEntry> TechnologieIDs = arbeitsgang.VerwendetInTechnologieEntries();

			WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress progress = new WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress(true, true, false);
			progress.SetDescription(Sprachtools.Translate("Bitte warten..."));
			progress.SetDetailDescription(Sprachtools.Translate("suche Technologien..."));
			// The progress range is the number of entries, and each processed entry advances it by
			// one.
			progress.SetRange(0, TechnologieIDs.Count);
			progress.Show();

			List<VerwendetInTechnologieEntry> TechnologienOhneRechteEntfernt = new List<VerwendetInTechnologieEntry>();
			foreach (VerwendetInTechnologieEntry VerwendetIn in TechnologieIDs)
			{
				try
				{
					string pfad = "";
					if (!Technologie.GetPfad(VerwendetIn.TechnologieID, ref pfad))
					{
						VerwendetIn.Baugruppenpfad = pfad;
						TechnologienOhneRechteEntfernt.Add(VerwendetIn);
					}
				}
				catch (ApplicationException)
				{
				}
				try
				{
					// A failing progress update is ignored so the scan can continue.
					progress.Increment(1);
				}
				catch { }
				if (progress.IsAborting) break;
			}

			TechnologieIDs = TechnologienOhneRechteEntfernt;
			progress.Close();

            lvTechnologien.Items.Clear();
			foreach(VerwendetInTechnologieEntry verwendetIn in TechnologieIDs)
			{
				ListViewItem item = new ListViewItem(verwendetIn.ToStringArray());
                // Each row's Tag holds the technology ID, and the list's Tag holds the record ID.
                item.Tag = verwendetIn.TechnologieID;
				lvTechnologien.Items.AddOptimiert(item);
			}
			lvTechnologien.Items.ShowAddedListViewItems();
			this.gbTechnologien.Text = Sprachtools.Translate("Technologien, die Arbeitsgang '{0}' verwenden", arbeitsgang.ArbeitsgangNummer);
			lvTechnologien.SortBy();

			lvTechnologien.Tag = arbeitsgang.ID;
		}
		/// <summary>
		/// Returns the current record, or null when the cast from Datensatz throws.
		/// </summary>
		public Arbeitsgang GewaehlterArbeitsgang()
		{
			Arbeitsgang a;
			try
			{
				a = (Arbeitsgang)Datensatz;
			}
			catch(System.Exception)
			{
				return null;
			}
			return a;
		}

		void InitBeistellungen()
		{
			// Runs only once per loaded record. Both lists are cleared before reloading.
			if (arbeitsgang == null || this.beistellungenInitialisiert) return;
			if (lvBeistellungen.Beistellungen != null) lvBeistellungen.Beistellungen.Clear();
			if (lvHalbzeug.Beistellungen != null) lvHalbzeug.Beistellungen.Clear();
			// Supplied parts load only for outsourced steps with a value above -1; a value of
			// exactly 0 leaves the total label empty.
			laWert.Text = "";
			if (arbeitsgang.CanFremd && arbeitsgang.Beistellwert > -1)
			{
				// The total is rounded to two places with decimal.Round's default banker's
				// rounding, so 12.345 shows as 12.34, followed by the client's currency code.
				if (arbeitsgang.Beistellwert != 0) laWert.Text = Sprachtools.Translate("Gesamtwert: ") + decimal.Round(arbeitsgang.Beistellwert, 2).ToString() + " " + User.Current.Mandant.Währung.WKZ;
				cbBerücksichtigen.Checked = arbeitsgang.LBSBerechnen;
				// Both list views are loaded from the same Beistellungen collection.
				lvBeistellungen.Laden(arbeitsgang.Beistellungen);
				lvHalbzeug.Laden(arbeitsgang.Beistellungen);
			}
			// The flag is set even when nothing was loaded, so a step that isn't outsourced isn't
			// checked again until the next load.
			this.beistellungenInitialisiert = true;
		}
	}
}
