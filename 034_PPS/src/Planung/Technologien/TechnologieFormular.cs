/*
 * Lists technologies in a search panel and shows the selected one read-only on six tabs: master
 * data with the position tree, variant, calculation, documents with long text, responsibility
 * areas and copies. Nothing is edited in place: Bearbeiten, Neu and Kopieren open a
 * TechnologieEditForm as an MDI child and record it in formList under a running ID. When that
 * window closes, EditForm_Closed releases its lock, takes its record back if it is the current
 * one, and reloads the mask. A selection change runs ChangeTechnologie, then MaskenLaden, which
 * fills only the visible tab. The fields technologie, inserting and the tab load flags are the
 * state that all these handlers share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Organisationseinheiten;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.Kalkulation.Controls;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.Verantwortungsbereich;
using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Artikelsuche;
using WaWi.Artikel.Optionen;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Änderungsverfolgung;
using CallaTia;

namespace PPS.Planung.Technologien;

public partial class TechnologieFormular : ZephirBaseForm3
{
	/// <summary>
	/// The record on display. It is set by a selection, Neu, Kopieren and EditForm_Closed; when it
	/// is null the mask is empty and UpdateButtons leaves only Neu, Hilfe and Beenden enabled.
	/// </summary>
	private Technologie technologie;

	/// <summary>
	/// Starts as the default variant of the selected record and is replaced when a row in the
	/// variant list is picked.
	/// </summary>
	private Artikel variante;

	/// <summary>
	/// Open edit windows keyed by their EditFormID. The list is created on the first
	/// ShowTechEditForm call and set to null when this form closes.
	/// </summary>
	private SortedList<int, TechnologieEditForm> formList;

	/// <summary>
	/// Read from the user settings with true as the fallback, then handed to the search panel in
	/// Initialize.
	/// </summary>
	private bool automatischeSuche;

	private bool dokumentegeladen;

	/// <summary>
	/// True only while a new row is inserted into the search list, so the selection handler and Neu
	/// return at once instead of reacting to that insertion.
	/// </summary>
	private bool inserting;

	/// <summary>
	/// The constructor's Suche flag, passed to the base setup and to PrepareButtons.
	/// </summary>
	private bool suche;

	private bool sucheBeimStart;

	/// <summary>
	/// Set once the responsibility tab has been filled. It is cleared on every new selection and
	/// after an edit window closes, so the tab is rebuilt from the current record.
	/// </summary>
	private bool verantwortungsbereicheLoad;

	/// <summary>
	/// Only grows, so each edit window opened during this form's life gets a distinct key in
	/// formList.
	/// </summary>
	private int editFormCounter;

	private System.ComponentModel.IContainer components;

	private GroupBox groupBox2;

	private GroupBox gbBeschreibung;

	private ZephirSplitter zephirSplitter1;

	private GroupBox gbBaugruppe;

	private TechnologieTreeView technologieTreeView1;

	private TabPage tabKalkulation;

	private UserPicker ucBearbeiterKalk;

	private ZephirLabel label9;

	private ZephirDatePicker dateKalkAm;

	private ZephirLabel label10;

	private ZephirLabel label11;

	private ZephirDatePicker dateInWaWiAm;

	private ZephirCheckBox ucTeilbar;

	private ImageList imageList1;

	private GroupBox groupBox1;

	private MehrsprachenTextTab tabSprachenLangText;

	private GroupBox dokumentBox;

	private DocControl docControl1;

	private TabPage tabVerantwortungsbereiche;

	private TechVerantwortungBereich controlTechVerantwortungBereich;

	private ZephirEinrichtung einrichtung;

	private GroupBox groupBox3;

	private ZephirLabel label4;

	private ZephirLabel label12;

	private ZephirLabel label6;

	private DecimalTextBox tbKalkRess;

	private ZephirLabel label8;

	private ZephirLabel label7;

	private DecimalTextBox tbKalkLohn;

	private ZephirLabel label13;

	private ZephirLabel label14;

	private DecimalTextBox tbKalkFremd;

	private ZephirLabel label15;

	private ZephirLabel label25;

	private DecimalTextBox tbKalkBetriebsm;

	private KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;

	private ZephirLabel label16;

	private ZephirTextBox tbZeichnungsNummer;

	private ZephirLabel label17;

	private ZephirInfoButton buHistoryInfo;

	private ZephirTextBox tbZeichnNrVersion;

	private ZephirLabel labelBezeichnung2;

	private ZephirTextBox tbBezeichnung2;

	private TabPage tabPage1;

	private TabPage tabPage2;

	private TabPage tabPage3;

	private TabPage tabPage4;

	private ZephirDatePicker zdpGeändertAm;

	private ZephirDatePicker zdpAngelegtAm;

	private ZephirLabel laGeändertAm;

	private ZephirLabel laAngelegtAm;

	private TabPage tabKopien;

	private GroupBox gbKopien;

	private TechnologieKopienListview lvKopien;

	private TechnologieSuchPanel technologieSuchPanel;

	private TabPage technologiePage;

	private TabPage dokumentPage;

	private ZephirLabel labelSuchbegriff;

	private ZephirLabel labelNummer;

	private ZephirLabel labelBezeichnung;

	private ZephirTabControl tabControl;

	private GroupBox gbStammdaten;

	private ZephirTextBox tbBezeichnung;

	private ZephirTextBox tbMatchcode;

	private ZephirTextBox tbNummer;

	private EinheitenControl ucLosgröße;

	private ZephirLabel label5;

	private IntegerTextBox tbVersion;

	private ZephirLabel label1;

	private ZephirLabel label2;

	private ZephirLabel label3;

	private ZephirComboBox cobStatus;

	private UserPicker ucBearbeiter;

	private MehrsprachenTextTab tabSprachenKurztext;

	private ToolStripButton tsWawi;

	private TabPage tabVariante;

	private GroupBox groupBox4;

	private VariantenEditor ucVarianten;

	private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;

	private ZephirLabel laAusschuss;

	private ZephirLabel zephirLabel1;

	/// <summary>
	/// All three constructors pass the same license type and key to the base and defer to
	/// Initialize. Nummer preselects an entry in the search panel; NurZertifizierte hides
	/// non-certified technologies.
	/// </summary>
	public TechnologieFormular()
		: base((LizenzTyp)50856136, "53")
	{
		Initialize(Suche: false, null, NurZertifizierte: false);
	}

	public TechnologieFormular(bool Suche, string Nummer)
		: base((LizenzTyp)50856136, "53")
	{
		Initialize(Suche, Nummer, NurZertifizierte: false);
	}

	public TechnologieFormular(bool Suche, string Nummer, bool NurZertifizierte)
		: base((LizenzTyp)50856136, "53")
	{
		Initialize(Suche, Nummer, NurZertifizierte);
	}

	protected override IDatensatz Datensatz => technologie;

	/// <summary>
	/// Fetches the setup on first access and reuses the cached instance afterwards.
	/// </summary>
	private ZephirEinrichtung aktEinrichtung
	{
		get
		{
			if (einrichtung == null)
			{
				return einrichtung = ZephirEinrichtung.GetEinrichtung();
			}
			return einrichtung;
		}
	}

	public Technologie GewaehlteTechnologie => technologie;

	/// <summary>
	/// Hides the base property. Switching on requires a record; a stored record must first pass
	/// QueryEditmode, so if that throws the mask stays protected, while a new record skips the
	/// lock. Switching off releases the lock and protects the mask again. Setting the value it
	/// already has does nothing.
	/// </summary>
	public new bool Editiermodus
	{
		get
		{
			return editiermodus;
		}
		set
		{
			if (value && !editiermodus)
			{
				if (technologie == null)
				{
					throw new InvalidOperationException(Sprachtools.Translate("Es ist keine Technologie aktiv die bearbeitet werden könnte."));
				}
				if (technologie.IsNew)
				{
					MakeProtected(yes: false);
					editiermodus = true;
				}
				else
				{
					technologie.QueryEditmode();
					MakeProtected(yes: false);
					editiermodus = true;
				}
			}
			else if (!value && editiermodus)
			{
				if (technologie == null)
				{
					throw new InvalidOperationException(Sprachtools.Translate("Schwerer Fehler: Sie haben den Editiermodus für einen nicht vorhandenen Datensatz. Bitte melden Sie diesen Anwendungsfehler dem Hersteller."));
				}
				technologie.LeaveEditmode();
				MakeProtected(yes: true);
				editiermodus = false;
			}
		}
	}

	/// <summary>
	/// The history dialog is opened by record ID and only when a record is shown.
	/// </summary>
	protected override void ÄnderungsHistorie()
	{
		if (technologie != null)
		{
			using PPSHistoryAnzeigeDialog pPSHistoryAnzeigeDialog = new PPSHistoryAnzeigeDialog(HistoryTables.Technologie, technologie.ID);
			pPSHistoryAnzeigeDialog.ShowDialog(this);
		}
	}

	protected override void ÄnderungsÜbersicht()
	{
		using PPSÄnderungsübersichtFormular pPSÄnderungsübersichtFormular = new PPSÄnderungsübersichtFormular(HistoryTables.Technologie);
		pPSÄnderungsübersichtFormular.ShowDialog(this);
	}

	/// <summary>
	/// Returns when there is no record or it is already being edited. When the lock is granted the
	/// mask is reloaded. In either case the record is marked as stored, its responsibility areas
	/// and positions are set to null, and it is passed to a new edit window, which is brought to
	/// the front and focused. If something fails the lock is released again and the user is
	/// notified.
	/// </summary>
	protected override void Bearbeiten()
	{
		if (technologie == null || technologie.Editiermodus)
		{
			return;
		}
		try
		{
			if (technologie.QueryEditmode())
			{
				MaskenLaden();
			}
			if (technologie != null)
			{
				technologie.IsNew = false;
				technologie.VerantwortBereiche = null;
				technologie.Positioncollection = null;
				TechnologieEditForm technologieEditForm = ShowTechEditForm(technologie);
				if (technologieEditForm != null)
				{
					technologieEditForm.Activate();
					technologieEditForm.FokussiereEditForm();
				}
			}
		}
		catch (ApplicationException ex)
		{
			technologie.LeaveEditmode();
			ZephirEvents.Notification(ex);
		}
		catch (Exception)
		{
			technologie.LeaveEditmode();
			ZephirEvents.Notification(Sprachtools.Translate("#PPS001 Es ist ein Fehler während des Öffnens der Technologie aufgetreten!"));
		}
	}

	protected override void BenutzereinstellungenLaden()
	{
		base.BenutzereinstellungenLaden();
		// true is passed as the fallback, so both search options start switched on when nothing
		// has been stored yet.
		automatischeSuche = User.Current.GetBoolValue(GetType(), "TechFormularAutoSuche", true);
		sucheBeimStart = User.Current.GetBoolValue(GetType(), "TechFormularSucheBeimStart", true);
	}

	protected override void BenutzereinstellungenSpeichern()
	{
		base.BenutzereinstellungenSpeichern();
		// Saves the panel's current state, so changes the user made in the search panel persist.
		// Nothing is written if the panel was never built.
		if (technologieSuchPanel != null)
		{
			User.Current.SetBoolValue(GetType(), "TechFormularSucheBeimStart", technologieSuchPanel.SucheBeimStart);
			User.Current.SetBoolValue(GetType(), "TechFormularAutoSuche", technologieSuchPanel.AutomatischeSuche);
		}
	}

	/// <summary>
	/// Replaces the current record, even with null. It collects the positions that have no
	/// Arbeitsgang and removes them. If the record is in edit mode they are only removed from the
	/// collection. Otherwise the record is locked, cleaned, saved and released in finally, and
	/// errors are ignored. Example: positions A (no Arbeitsgang), B and C (no Arbeitsgang) give the
	/// list [A, C]; C and then A are removed, and B remains.
	/// </summary>
	private void ChangeTechnologie(Technologie T)
	{
		technologie = T;
		if (technologie == null)
		{
			return;
		}
		// Reads through BasisArtikel, so a selected record needs a base article at this point.
		variante = T.BasisArtikel.DefaultVariante;
		List<TechnologiePosition> list = new List<TechnologiePosition>();
		foreach (TechnologiePosition item in technologie.Positioncollection)
		{
			if (item.Arbeitsgang == null)
			{
				list.Add(item);
			}
		}
		if (list.Count <= 0)
		{
			return;
		}
		if (technologie.Editiermodus)
		{
			for (int num = list.Count - 1; num >= 0; num--)
			{
				technologie.Positioncollection.Remove(list[num]);
			}
			return;
		}
		try
		{
			technologie.QueryEditmode();
			for (int num2 = list.Count - 1; num2 >= 0; num2--)
			{
				technologie.Positioncollection.Remove(list[num2]);
			}
			technologie.Save();
		}
		catch
		{
		}
		finally
		{
			technologie.LeaveEditmode();
		}
	}

	/// <summary>
	/// Printing errors are reported as a notification and do not reach the caller.
	/// </summary>
	protected override void Drucken()
	{
		try
		{
			if (technologie != null)
			{
				TechnologieDruck.TechDrucken(technologie, this);
			}
		}
		catch (Exception notification)
		{
			ZephirEvents.Notification(notification);
		}
	}

	/// <summary>
	/// InitializeComponent must run first because every later step uses the controls. Without a
	/// logged-in user only the controls and short-text tab are set up, and nothing is loaded.
	/// </summary>
	private void Initialize(bool Suche, string Nummer, bool NurZertifizierte)
	{
		editiermodus = false;
		technologie = null;
		suche = Suche;
		InitializeComponent();
		InitializeSchriftartRTB();
		InitZephirBaseClass(technologieSuchPanel, tabControl, suche);
		tabSprachenKurztext.User = User.Current;
		if (User.Current == null)
		{
			return;
		}
		label3.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");
		technologieSuchPanel.AutomatischeSuche = automatischeSuche;
		technologieSuchPanel.SucheBeimStart = sucheBeimStart;
		technologieSuchPanel.NichtZertifizierteAusblenden(NurZertifizierte);
		technologieSuchPanel.VorauswahlSetzen(Nummer);
		technologieSuchPanel.SucheBeginnenBeimStart();
		technologieSuchPanel.SuchfeldFokussieren();
		tsKopieren.Visible = true;
		tsDrucken.Visible = true;
		tsÄnderungen.Visible = true;
		tsWawi.Image = WindowsControlLibrary.Properties.Resources.Artikeldaten;
		ucLosgröße.MaxNachkommaStellen = 4;
		ucLosgröße.MaxValue = 999999999999m;
		ucLosgröße.MinValue = 0m;
		ucLosgröße.EinheitKategorie = EinheitKategorie.Menge;
		ucLosgröße.User = User.Current;
		technologieSuchPanel.LvTechnologie.SelectedIndexChanged += technologieSuchPanel_SelectedIndexChanged;
		technologieSuchPanel.LvTechnologie.ItemActivate += technologieSuchPanel_ItemActivate;
		technologieSuchPanel.LvVarianten.SelectedIndexChanged += lvVarianten_SelectedIndexChanged;
		// Save and discard are removed from the toolbar because this form saves nothing itself
		// (Speichern returns false). The article button then takes index 3.
		toolStripBase.Items.Remove(tsSpeichern);
		toolStripBase.Items.Remove(tsVerwerfen);
		toolStripBase.Items.Insert(3, tsWawi);
		UpdateButtons();
		if (technologie != null)
		{
			DocPfad docPfad = new DocPfad(user);
			docControl1.TreeViewVisible = true;
			docControl1.Empty();
			BasisArtikel basisArtikel = technologie.BasisArtikel;
			Artikel artikel = basisArtikel?.DefaultVariante;
			string artikelZusatz = " (" + Sprachtools.Translate("Artikel") + ")";
			string technologieZusatz = " (" + Sprachtools.Translate("Technologie") + ")";
			docControl1.Initialize("TechnologieDokumente");
			docControl1.Activate(technologie.ID, technologie.Nummer.ToString() + " " + technologieZusatz, docPfad.Artikel, 1, Vollansicht: false);
			if (basisArtikel != null && artikel != null)
			{
				docControl1.Initialize("ArtikelDokumente");
				docControl1.Activate(basisArtikel.ArtikelID, artikel.Artikelnummer.ToString() + " " + artikelZusatz, docPfad.Artikel, 1, Vollansicht: true);
			}
		}
		lvKopien.Init();
		// The setup's decimal places for quantities replace the value of 4 set above.
		ucLosgröße.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
		tabSprachenLangText.User = User.Current;
		// Initialization ends with an empty, protected mask. Buttons are refreshed for the null
		// record, and the history button stays locked until a record is loaded.
		LeereMaskeLaden();
		MakeProtected(yes: true);
		UpdateButtons();
		buHistoryInfo.Protected = true;
		editFormCounter = 0;
	}

	private void InitializeSchriftartRTB()
	{
		tabSprachenKurztext.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
		tabSprachenLangText.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
	}

	/// <summary>
	/// The staffel list is cleared first. The factor fields, dates and editor are then filled from
	/// the current calculation. A failure here reaches TabPageLaden, which reports that no
	/// calculation exists.
	/// </summary>
	private void KalkulationLaden()
	{
		ucKalkStaffelErgebnis.ActiveListView.Empty();
		if (technologie.AktKalkulation != null)
		{
			tbKalkBetriebsm.Value = technologie.AktKalkulation.FaktorMaterial;
			tbKalkFremd.Value = technologie.AktKalkulation.FaktorFremdleistung;
			tbKalkLohn.Value = technologie.AktKalkulation.FaktorPersonal;
			tbKalkRess.Value = technologie.AktKalkulation.FaktorRessourcen;
			dateKalkAm.ZephirValue = technologie.AktKalkulation.ZuletztKalkAm;
			ucBearbeiterKalk.Mitarbeiter = technologie.AktKalkulation.Bearbeiter;
			dateInWaWiAm.ZephirValue = technologie.AktKalkulation.ZuletztInWawiÜbernommen;
			// The label reads "abzügl." when waste is counted from the production quantity and
			// "zuzügl." otherwise.
			if (technologie.AktKalkulation.AusschussNachProduktionsmenge)
			{
				laAusschuss.Text = Sprachtools.Translate("abzügl.");
			}
			else
			{
				laAusschuss.Text = Sprachtools.Translate("zuzügl.");
			}
			ucKalkStaffelErgebnis.Init(technologie.AktKalkulation);
		}
	}

	private void KopienListViewLaden()
	{
		lvKopien.FillListview(technologie);
	}

	/// <summary>
	/// Stops in the demo limit case and when no search row is selected. The numbering dialog yields
	/// the target record; a nonzero ID means it is already stored, so IsNew is cleared. The new row
	/// is inserted under the inserting guard. If opening the edit window throws, the copy is
	/// deleted, its row is removed, and the error is rethrown to the outer handlers, which report
	/// it.
	/// </summary>
	protected override void Kopieren()
	{
		if (Technologie.CheckDemoConstraints(null))
		{
			return;
		}
		if (technologieSuchPanel.LvTechnologie.SelectedItems.Count <= 0)
		{
			return;
		}
		try
		{
			using (NummernVergabeDlg nummernVergabeDlg = new NummernVergabeDlg(technologie))
			{
				if (nummernVergabeDlg.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				technologie = nummernVergabeDlg.ZielTechnologie;
			}
			if (technologie.ID != 0)
			{
				technologie.IsNew = false;
			}
			inserting = true;
			_ = new ListViewItem(new string[technologieSuchPanel.LvTechnologie.Columns.Count]);
			ListViewItem listViewItem = technologieSuchPanel.LvTechnologie.InsertNewItem(technologie.ID);
			technologieSuchPanel.UpdateSuchPanel(listViewItem, technologie);
			inserting = false;
			UpdateButtons();
			try
			{
				ShowTechEditForm(technologie);
			}
			catch (Exception)
			{
				if (!technologie.IsDeleted)
				{
					technologie.Delete();
				}
				technologieSuchPanel.LvTechnologie.DeleteItem(technologieSuchPanel.LvTechnologie.SelectedItems[0].Tag);
				throw;
			}
		}
		catch (ApplicationException ex)
		{
			ZephirEvents.Notification(ex.Message);
		}
		catch (Exception)
		{
			ZephirEvents.Notification(Sprachtools.Translate("Es ist ein Fehler beim Kopieren der Technologie aufgetreten!"));
		}
	}

	protected override void Löschen()
	{
		// Runs only outside edit mode, with the delete button enabled, a row selected, and the
		// user confirming a dialog that defaults to No.
		if (!editiermodus && tsLöschen.Enabled && technologieSuchPanel.LvTechnologie.SelectedItems.Count > 0 && MessageBox.Show(this, Sprachtools.Translate("Diese Technologie wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
		{
			try
			{
				// The long text is bound before deleting so that the same text object can be
				// deleted afterwards.
				tabSprachenLangText.MehrsprachenText = technologie.LangBeschreibung;
				// The article is read first, because deleting the record can delete it too.
				BasisArtikel basisArtikel = technologie.BasisArtikel;
				Artikel artikel = basisArtikel?.DefaultVariante;
				// Edit mode is taken before deleting; the document columns and the long text are
				// removed after the record, then the list row is removed.
				technologie.QueryEditmode();
				technologie.Delete();
				if (technologie != null)
				{
					DocPfad docPfad = new DocPfad(user);
					docControl1.TreeViewVisible = true;
					docControl1.Empty();
					string artikelZusatz = " (" + Sprachtools.Translate("Artikel") + ")";
					string technologieZusatz = " (" + Sprachtools.Translate("Technologie") + ")";
					docControl1.Initialize("TechnologieDokumente");
					docControl1.Activate(technologie.ID, technologie.Nummer.ToString() + " " + technologieZusatz, docPfad.Artikel, 1, Vollansicht: false);
					// The document columns of the record and of its article are removed after the
					// record itself is deleted.
					docControl1.KillColumn(technologie.ID);
					if (basisArtikel != null && artikel != null)
					{
						docControl1.Initialize("ArtikelDokumente");
						docControl1.Activate(basisArtikel.ArtikelID, artikel.Artikelnummer.ToString() + " " + artikelZusatz, docPfad.Artikel, 1, Vollansicht: true);
						docControl1.KillColumn(basisArtikel.ArtikelID);
					}
				}
				tabSprachenLangText.MehrsprachenText.Delete();
				technologieSuchPanel.LvTechnologie.DeleteItem(technologieSuchPanel.LvTechnologie.SelectedItems[0].Tag);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
			catch (Exception ex2)
			{
				MessageBox.Show(this, Sprachtools.Translate("Fehler beim Löschen der Technologie aufgetreten!\nDetails:{0}", ex2.ToString()));
			}
			finally
			{
				// Releases the lock on success and on failure. UpdateButtons below also runs when
				// the user declined.
				technologie?.LeaveEditmode();
			}
		}
		UpdateButtons();
	}

	/// <summary>
	/// Clears every field of this form through the base overload.
	/// </summary>
	protected new void LeereMaskeLaden()
	{
		LeereMaskeLaden(this);
	}

	private void MakeChanged()
	{
		UpdateButtons();
	}

	/// <summary>
	/// yes = true makes the whole tab control read-only; false makes it editable.
	/// </summary>
	private void MakeProtected(bool yes)
	{
		SetEditable(tabControl, !yes);
	}

	/// <summary>
	/// With a record only the visible tab is filled and the history button is enabled; without one
	/// the mask is emptied. On the variant tab focus moves to the variant list.
	/// </summary>
	protected override void MaskenLaden()
	{
		if (technologie != null)
		{
			TabPageLaden();
			buHistoryInfo.Protected = false;
		}
		else
		{
			LeereMaskeLaden();
			buHistoryInfo.Protected = true;
		}
		if (tabControl.SelectedTab == tabVariante)
		{
			technologieSuchPanel.LvVarianten.Focus();
		}
	}

	/// <summary>
	/// Ignored while a row is being inserted. A new record with no number assigned ends the call.
	/// Otherwise its number goes into the field and into the first column of a new search row,
	/// under the inserting guard. The record is then marked new and opened in an edit window.
	/// </summary>
	protected override void Neu()
	{
		if (inserting)
		{
			return;
		}
		if (Speicherabfrage())
		{
			technologie = new Technologie(true);
			if (technologie.Nummer == "")
			{
				return;
			}
			tbNummer.Text = technologie.TechnologieNummer;
			inserting = true;
			_ = new ListViewItem();
			technologieSuchPanel.LvTechnologie.InsertNewItem(technologie.ID).SubItems[0].Text = technologie.TechnologieNummer;
			inserting = false;
			UpdateButtons();
		}
		technologie.IsNew = true;
		TechnologieEditForm technologieEditForm = ShowTechEditForm(technologie);
		if (technologieEditForm != null)
		{
			technologieEditForm.Activate();
			technologieEditForm.FokussiereEditForm();
		}
	}

	/// <summary>
	/// Empty override, so this form does nothing when the base triggers an automatic leave of edit
	/// mode.
	/// </summary>
	protected override void OnAutoLeaveEditmode()
	{
	}

	/// <summary>
	/// Subscribes to Closed before the window is shown, so closing always reaches EditForm_Closed.
	/// IDs are assigned after the increment and start at 1. Example: with windows 1 to 3 opened and
	/// window 2 closed, the next window gets ID 4. Any error is reported and null is returned, and
	/// the callers check for null.
	/// </summary>
	private TechnologieEditForm ShowTechEditForm(Technologie Techn)
	{
		try
		{
			TechnologieEditForm technologieEditForm = new TechnologieEditForm(Techn);
			technologieEditForm.Closed += EditForm_Closed;
			if (formList == null)
			{
				formList = new SortedList<int, TechnologieEditForm>();
			}
			MdiHelper.AddChild(technologieEditForm, this);
			editFormCounter++;
			technologieEditForm.EditFormID = editFormCounter;
			formList.Add(technologieEditForm.EditFormID, technologieEditForm);
			return technologieEditForm;
		}
		catch (Exception ex)
		{
			ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Öffnen des Formulars: {0}", ex));
			return null;
		}
	}

	/// <summary>
	/// This form never saves, and Speicherabfrage always allows the action, so selection changes
	/// and Neu never prompt the user.
	/// </summary>
	protected override bool Speichern()
	{
		return false;
	}

	protected override bool Speicherabfrage()
	{
		return true;
	}

	/// <summary>
	/// Fills only the tab that is selected; the other tabs load when they are chosen. The method
	/// returns at once when there is no record.
	/// </summary>
	private void TabPageLaden()
	{
		if (technologie == null)
		{
			return;
		}
		if (tabControl.SelectedTab == technologiePage)
		{
			tbNummer.Text = technologie.TechnologieNummer;
			tbMatchcode.Text = technologie.Suchbegriff;
			tbBezeichnung.Text = technologie.Bezeichnung;
			if (technologie.BasisArtikel != null && technologie.BasisArtikel.DefaultVariante != null && technologie.BasisArtikel.DefaultVariante.Beschreibung != null)
			{
				tbBezeichnung2.Text = technologie.BasisArtikel.DefaultVariante.Beschreibung;
			}
			tbVersion.Text = technologie.Version.ToString();
			ucLosgröße.WertEinheit = technologie.Losgröße;
			cobStatus.Text = technologie.Status.Bezeichnung;
			// Shows the later of the two stamps. When the change stamp is not after the creation
			// stamp, the creation stamp appears in both date fields.
			if (technologie.GeändertAm.CompareTo(technologie.AngelegtAm) > 0)
			{
				zdpGeändertAm.ZephirValue = technologie.GeändertAm;
			}
			else
			{
				zdpGeändertAm.ZephirValue = technologie.AngelegtAm;
			}
			zdpAngelegtAm.ZephirValue = technologie.AngelegtAm;
			ucBearbeiter.Mitarbeiter = technologie.Bearbeiter;
			tabSprachenKurztext.MehrsprachenText = technologie.KurzBeschreibung;
			ucTeilbar.Checked = technologie.MengeTeilbar;
			tbZeichnungsNummer.Text = technologie.BasisArtikel.Zeichnungsnummer;
			tbZeichnNrVersion.Text = technologie.BasisArtikel.Version;
			// The five cache switches are turned on only while the tree is filled. They are
			// restored to their earlier values in finally, so other code keeps its own settings
			// even if filling throws.
			bool cacheDataFromDB_Ressourcen = RessourcenFactory.CacheDataFromDB;
			bool cacheDataFromDB_Lieferanten = Lieferant.CacheDataFromDB_Lieferanten;
			bool cacheDataFromDB = Maschine.CacheDataFromDB;
			bool cacheDataFromDB2 = Arbeitskraft.CacheDataFromDB;
			bool cacheDataFromDB3 = Werkbereich.CacheDataFromDB;
			RessourcenFactory.CacheDataFromDB = true;
			Lieferant.CacheDataFromDB_Lieferanten = true;
			Maschine.CacheDataFromDB = true;
			Arbeitskraft.CacheDataFromDB = true;
			Werkbereich.CacheDataFromDB = true;
			try
			{
				technologieTreeView1.BeginUpdate();
				technologieTreeView1.Items.Clear();
				foreach (TechnologiePosition item in technologie.Positioncollection)
				{
					technologieTreeView1.PositionAnfügen(item, technologie);
				}
			}
			finally
			{
				technologieTreeView1.EndUpdate();
				RessourcenFactory.CacheDataFromDB = cacheDataFromDB_Ressourcen;
				Lieferant.CacheDataFromDB_Lieferanten = cacheDataFromDB_Lieferanten;
				Maschine.CacheDataFromDB = cacheDataFromDB;
				Arbeitskraft.CacheDataFromDB = cacheDataFromDB2;
				Werkbereich.CacheDataFromDB = cacheDataFromDB3;
			}
		}
		// Documents are shown in two steps: first the technology's own documents, then those of
		// the base article when it has a default variant.
		if (tabControl.SelectedTab == dokumentPage && !dokumentegeladen)
		{
			tabSprachenLangText.MehrsprachenText = technologie.LangBeschreibung;
			if (technologie != null)
			{
				DocPfad docPfad = new DocPfad(user);
				docControl1.TreeViewVisible = true;
				docControl1.Empty();
				BasisArtikel basisArtikel = technologie.BasisArtikel;
				Artikel artikel = basisArtikel?.DefaultVariante;
				string artikelZusatz = " (" + Sprachtools.Translate("Artikel") + ")";
				string technologieZusatz = " (" + Sprachtools.Translate("Technologie") + ")";
				docControl1.Initialize("TechnologieDokumente");
				docControl1.Activate(technologie.ID, technologie.Nummer.ToString() + " " + technologieZusatz, docPfad.Artikel, 1, Vollansicht: false);
				if (basisArtikel != null && artikel != null)
				{
					docControl1.Initialize("ArtikelDokumente");
					docControl1.Activate(basisArtikel.ArtikelID, artikel.Artikelnummer.ToString() + " " + artikelZusatz, docPfad.Artikel, 1, Vollansicht: true);
				}
			}
		}
		if (tabControl.SelectedTab == tabKalkulation)
		{
			try
			{
				KalkulationLaden();
			}
			catch (Exception)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Zu dieser Technologie existiert keine Kalkulation. Öffnen Sie die Technologie und speichern Sie sie erneut."));
			}
		}
		// Filled once per selection and reset by the selection and close handlers.
		if (!verantwortungsbereicheLoad && tabControl.SelectedTab == tabVerantwortungsbereiche)
		{
			controlTechVerantwortungBereich.InitTechnologie(technologie.VerantwortBereiche);
			verantwortungsbereicheLoad = true;
		}
		if (tabControl.SelectedTab == tabKopien)
		{
			KopienListViewLaden();
		}
		// Focus always returns to the search list, which is why the selection handler reads the
		// focus state before loading.
		technologieSuchPanel.ActiveListView.Focus();
	}

	/// <summary>
	/// Without a record only Neu, Hilfe and Beenden are enabled; with one, every button is enabled.
	/// PrepareButtons then applies the search-mode settings on top.
	/// </summary>
	protected override void UpdateButtons()
	{
		if (technologie == null)
		{
			tsNeu.Enabled = true;
			tsBearbeiten.Enabled = false;
			tsKopieren.Enabled = false;
			tsLöschen.Enabled = false;
			tsDrucken.Enabled = false;
			tsWawi.Enabled = false;
			tsHilfe.Enabled = true;
			tsBeenden.Enabled = true;
			miDatensatzÄnderungen.Enabled = false;
		}
		else
		{
			tsNeu.Enabled = true;
			tsBearbeiten.Enabled = true;
			tsKopieren.Enabled = true;
			tsLöschen.Enabled = true;
			tsDrucken.Enabled = true;
			tsHilfe.Enabled = true;
			tsWawi.Enabled = true;
			tsBeenden.Enabled = true;
			miDatensatzÄnderungen.Enabled = true;
		}
		PrepareButtons(suche);
		// The Details tree's items store at once (Neu nummerieren): outside the edit mode only where Bearbeiten is on.
		technologieTreeView1.ReadOnly = !editiermodus && !tsBearbeiten.Enabled;
		// The base protects no list: without the right the tree takes no row either (no "Neu" row, Einfg, menu).
		technologieTreeView1.Protected = !editiermodus && !HatRecht(RoleAccess.Edit);
	}

	/// <summary>
	/// Loads the variants of the record's base article that have a non-empty addon. Each row shows
	/// addon, article number, description and manufacturer number in the first four columns, with
	/// the variant ID as an int in Tag. Rows are queued with AddOptimiert and shown together at the
	/// end. A record with a base article is required.
	/// </summary>
	public void VariantenLaden()
	{
		technologieSuchPanel.LvVarianten.Items.Clear();
		string cmd = "SELECT v.variantenid, v.aaddon, v.aArtikelNummer , v.aBez, v.aHerstellernummer FROM basisartikel b JOIN varianten v ON b.basisartikelid = v.basisartikelid AND v.aaddon != '' WHERE b.basisartikelid =" + technologie.BasisArtikel.ID;
		using IDataReaderEx idataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(cmd);
		while (idataReaderEx.Read())
		{
			ListViewItem listViewItem = new ListViewItem(new string[technologieSuchPanel.LvVarianten.Columns.Count]);
			listViewItem.SubItems[0].Text = idataReaderEx.GetString("aaddon");
			listViewItem.SubItems[1].Text = idataReaderEx.GetString("aArtikelNummer");
			listViewItem.SubItems[2].Text = idataReaderEx.GetString("aBez");
			listViewItem.SubItems[3].Text = idataReaderEx.GetString("aHerstellernummer");
			listViewItem.Tag = idataReaderEx.GetInt32("variantenid");
			technologieSuchPanel.LvVarianten.Items.AddOptimiert(listViewItem);
		}
		technologieSuchPanel.LvVarianten.Items.ShowAddedListViewItems();
	}

	/// <summary>
	/// Only acts in edit mode. Changes are rejected and edit mode is left through the property,
	/// which also protects the mask. A new record is dropped entirely, and the search is run again
	/// so the list matches the database.
	/// </summary>
	protected override void Verwerfen()
	{
		if (technologie == null || !technologie.Editiermodus)
		{
			return;
		}
		try
		{
			technologie.Reject();
			Editiermodus = false;
			if (technologie.IsNew)
			{
				technologie = null;
			}
			MaskenLaden();
			UpdateButtons();
			technologieSuchPanel.SucheBeginnen();
		}
		catch (Exception notification)
		{
			ZephirEvents.Notification(notification);
		}
	}

	/// <summary>
	/// Shows the history of the base article's default variant, not of the technology.
	/// </summary>
	private void buHistoryInfo_Click(object sender, EventArgs e)
	{
		if (technologie != null)
		{
			using HistoryAnzeigeDialog historyAnzeigeDialog = new HistoryAnzeigeDialog(technologie.BasisArtikel.DefaultVariante.History);
			historyAnzeigeDialog.ShowDialog(this);
		}
	}

	/// <summary>
	/// The handler is detached first, and the closed window's record is always released, even when
	/// this form is hidden. When this form is no longer visible the method stops there.
	/// </summary>
	private void EditForm_Closed(object sender, EventArgs e)
	{
		TechnologieEditForm technologieEditForm = (TechnologieEditForm)sender;
		technologieEditForm.Closed -= EditForm_Closed;
		Technologie geschlossen = technologieEditForm.AktuelleTechnologie;
		if (geschlossen != null)
		{
			geschlossen.LeaveEditmode();
		}
		if (!Visible)
		{
			return;
		}
		_ = ActiveListView;
		// The record from the edit window is taken over when it is the current one or none is
		// selected; if it was deleted there, the fields are cleared.
		if (geschlossen != null && geschlossen.IsDeleted)
		{
			if (technologie == null || technologie.ID == geschlossen.ID)
			{
				technologie = null;
				LeereMaskeLaden();
			}
		}
		else if (technologie == null || (geschlossen != null && technologie.ID == geschlossen.ID))
		{
			technologie = geschlossen;
		}
		try
		{
			formList.Remove(technologieEditForm.EditFormID);
			technologieEditForm.Dispose();
		}
		catch (Exception inner)
		{
			// A failure while removing or disposing the window is rethrown with a translated
			// message.
			throw new Exception(Sprachtools.Translate("Fehler bei der Speicherbereinigung: {0}", inner.Message));
		}
		MaskenLaden();
		// The selected search row is refreshed with the record that came back from the edit
		// window.
		if (technologie != null && technologieSuchPanel.ActiveListView.SelectedItems.Count != 0)
		{
			technologieSuchPanel.UpdateSuchPanel(technologieSuchPanel.ActiveListView.SelectedItems[0], technologie);
		}
		verantwortungsbereicheLoad = false;
		UpdateButtons();
	}

	/// <summary>
	/// Empties the variant editor when nothing is selected or the variant license count is zero.
	/// Otherwise the variant is built from the int ID in the row's Tag, its addon is copied to the
	/// record's Kürzel, and the variant tab is brought up and filled.
	/// </summary>
	public void lvVarianten_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (technologieSuchPanel.LvVarianten.SelectedItems.Count == 0 || Lizenzen.GetLicenseCount((LizenzTyp)17003831) == 0)
		{
			ucVarianten.Empty();
		}
		else if (technologie != null)
		{
			variante = new Artikel(technologie.BasisArtikel, (int)technologieSuchPanel.LvVarianten.SelectedItems[0].Tag);
			technologie.Kürzel = variante.Addon;
			if (tabControl.SelectedTab != tabVariante)
			{
				tabControl.SelectedTab = tabVariante;
			}
			ucVarianten.VarianteLaden(variante);
		}
	}

	/// <summary>
	/// Opens the article form modally for the current technology number. The base handler still
	/// runs for every click, including this one.
	/// </summary>
	protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
	{
		if (e.ClickedItem == tsWawi && GewaehlteTechnologie != null)
		{
			using ArtikelFormular artikelFormular = new ArtikelFormular(SuchePPSinWaWi.nurTechnologie, false, GewaehlteTechnologie.Nummer);
			artikelFormular.ShowDialog(this);
		}
		base.OnToolstripItemClick(e);
	}

	/// <summary>
	/// The SetFocus key toggles focus between two controls on the technology, calculation and
	/// document tabs. For example, with the tree focused on the technology page it moves focus to
	/// the number field. The key counts as handled on every tab, even where nothing moves.
	/// </summary>
	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SetFocus))
		{
			if (tabControl.SelectedTab == technologiePage)
			{
				if (technologieTreeView1.Focused)
				{
					tbNummer.Focus();
				}
				else
				{
					technologieTreeView1.Focus();
				}
			}
			else if (tabControl.SelectedTab == tabKalkulation)
			{
				if (ucKalkStaffelErgebnis.ActiveListView != null && ucKalkStaffelErgebnis.ActiveListView.Focused)
				{
					dateKalkAm.Focus();
				}
				else
				{
					ucKalkStaffelErgebnis.Focus();
				}
			}
			else if (tabControl.SelectedTab == dokumentPage)
			{
				if (docControl1.Focused)
				{
					tabSprachenLangText.Focus();
				}
				else
				{
					docControl1.Focus();
				}
			}
			return true;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	/// <summary>
	/// Once the details box has shrunk below 96 px, the short-text box gives height back. Example:
	/// page 580, master data 184, splitter 15 gives 580 − 184 − 96 − 15 = 285, so the short text
	/// gets 285 and the filled details box keeps 96.
	/// </summary>
	private void tabControl_Resize(object sender, EventArgs e)
	{
		if (gbBaugruppe.Height < 96)
		{
			gbBeschreibung.Height = Math.Max(96, technologiePage.Height - gbStammdaten.Height - 96 - zephirSplitter1.Height);
		}
	}

	/// <summary>
	/// Marks the matching list group in the search panel as active, then reloads the mask for the
	/// new tab. Nothing happens without a logged-in user.
	/// </summary>
	private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (User.Current != null)
		{
			if (tabControl.SelectedTab == tabVariante)
			{
				VariantenGroupBoxGetFocused(null, null);
			}
			else
			{
				TechnologienGroupBoxGetFocused(null, null);
			}
			MaskenLaden();
		}
	}

	/// <summary>
	/// Detaches the close handler from every open edit window, so closing them later no longer runs
	/// EditForm_Closed against this form.
	/// </summary>
	private void TechnologieFormular_Closed(object sender, EventArgs e)
	{
		if (formList != null)
		{
			foreach (TechnologieEditForm value in formList.Values)
			{
				value.Closed -= EditForm_Closed;
			}
			formList = null;
		}
	}

	/// <summary>
	/// Makes the technology list the active group and leaves the variant tab, because that tab
	/// belongs to the variant list.
	/// </summary>
	private void TechnologienGroupBoxGetFocused(object sender, EventArgs e)
	{
		technologieSuchPanel.TechnologienGroupBox.Activated = true;
		technologieSuchPanel.VariantenGroupBox.Activated = false;
		if (tabControl.SelectedTab == tabVariante)
		{
			tabControl.SelectedTab = technologiePage;
		}
		UpdateButtons();
	}

	/// <summary>
	/// Double-click or Enter on a row loads the mask and opens the record for editing when the
	/// Bearbeiten button is enabled, which requires a record.
	/// </summary>
	public void technologieSuchPanel_ItemActivate(object sender, EventArgs e)
	{
		if (Editiermodus && !Speicherabfrage())
		{
			return;
		}
		Editiermodus = false;
		MaskenLaden();
		UpdateButtons();
		if (tsBearbeiten.Enabled)
			Bearbeiten();
	}

	public void technologieSuchPanel_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Ignored while a row is being inserted.
		if (inserting || (Editiermodus && !Speicherabfrage()))
		{
			return;
		}
		Editiermodus = false;
		// Read before loading, because TabPageLaden moves focus to the search list.
		bool focused = technologieSuchPanel.LvTechnologie.Focused;
		ChangeTechnologie(technologieSuchPanel.AktuelleTechnologie);
		verantwortungsbereicheLoad = false;
		MaskenLaden();
		// Variants are listed only with a record and a nonzero variant license count.
		if (technologie != null && Lizenzen.GetLicenseCount((LizenzTyp)17003831) != 0)
		{
			VariantenLaden();
		}
		UpdateButtons();
		if (focused)
		{
			TechnologienGroupBoxGetFocused(null, null);
		}
	}

	/// <summary>
	/// Makes the variant list the active group and always shows the variant tab.
	/// </summary>
	private void VariantenGroupBoxGetFocused(object sender, EventArgs e)
	{
		technologieSuchPanel.TechnologienGroupBox.Activated = false;
		technologieSuchPanel.VariantenGroupBox.Activated = true;
		tabControl.SelectedTab = tabVariante;
		UpdateButtons();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds all controls. The tab order is technology, variant, calculation, documents,
	/// responsibility areas, copies. It also wires the tab change and resize handlers, the history
	/// button and the form's Closed event.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPS.Planung.Technologien.TechnologieFormular));
		this.treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
		this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
		this.technologiePage = new System.Windows.Forms.TabPage();
		this.gbBaugruppe = new System.Windows.Forms.GroupBox();
		this.technologieTreeView1 = new PPS.Planung.Technologien.Controls.TechnologieTreeView();
		this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
		this.gbStammdaten = new System.Windows.Forms.GroupBox();
		this.laGeändertAm = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.laAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.zdpGeändertAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
		this.zdpAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
		this.tbBezeichnung2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.labelBezeichnung2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.buHistoryInfo = new WindowsControlLibrary.SpecialControls.ZephirInfoButton();
		this.tbZeichnNrVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbZeichnungsNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.ucTeilbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
		this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
		this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
		this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbVersion = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
		this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.ucLosgröße = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
		this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.labelBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.labelNummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbMatchcode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.labelSuchbegriff = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.gbBeschreibung = new System.Windows.Forms.GroupBox();
		this.tabSprachenKurztext = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
		this.tabVariante = new System.Windows.Forms.TabPage();
		this.groupBox4 = new System.Windows.Forms.GroupBox();
		this.ucVarianten = new WaWi.Artikel.Optionen.VariantenEditor();
		this.tabKalkulation = new System.Windows.Forms.TabPage();
		this.ucKalkStaffelErgebnis = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationStaffelErgebnisControl();
		this.groupBox3 = new System.Windows.Forms.GroupBox();
		this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbKalkRess = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
		this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbKalkLohn = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
		this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbKalkFremd = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
		this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbKalkBetriebsm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
		this.groupBox2 = new System.Windows.Forms.GroupBox();
		this.laAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.dateInWaWiAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
		this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.dateKalkAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
		this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.ucBearbeiterKalk = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
		this.dokumentPage = new System.Windows.Forms.TabPage();
		this.dokumentBox = new System.Windows.Forms.GroupBox();
		this.docControl1 = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.tabSprachenLangText = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
		this.tabVerantwortungsbereiche = new System.Windows.Forms.TabPage();
		this.controlTechVerantwortungBereich = new PPS.Planung.Technologien.Verantwortungsbereich.TechVerantwortungBereich();
		this.tabKopien = new System.Windows.Forms.TabPage();
		this.gbKopien = new System.Windows.Forms.GroupBox();
		this.lvKopien = new PPS.Planung.Technologien.TechnologieKopienListview();
		this.tabPage3 = new System.Windows.Forms.TabPage();
		this.tabPage4 = new System.Windows.Forms.TabPage();
		this.tabPage1 = new System.Windows.Forms.TabPage();
		this.tabPage2 = new System.Windows.Forms.TabPage();
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.tsWawi = new System.Windows.Forms.ToolStripButton();
		this.technologieSuchPanel = new PPS.Planung.Technologien.TechnologieSuchPanel();
		this.panelDetails.SuspendLayout();
		this.splitterDetails.SuspendLayout();
		this.buttonpanel.SuspendLayout();
		this.tabControl.SuspendLayout();
		this.technologiePage.SuspendLayout();
		this.gbBaugruppe.SuspendLayout();
		this.gbStammdaten.SuspendLayout();
		this.gbBeschreibung.SuspendLayout();
		this.tabVariante.SuspendLayout();
		this.groupBox4.SuspendLayout();
		this.tabKalkulation.SuspendLayout();
		this.groupBox3.SuspendLayout();
		this.groupBox2.SuspendLayout();
		this.dokumentPage.SuspendLayout();
		this.dokumentBox.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.tabVerantwortungsbereiche.SuspendLayout();
		this.tabKopien.SuspendLayout();
		this.gbKopien.SuspendLayout();
		base.SuspendLayout();
		this.panelDetails.Controls.Add(this.tabControl);
		this.panelDetails.Location = new System.Drawing.Point(410, 45);
		this.panelDetails.Size = new System.Drawing.Size(604, 608);
		this.splitterDetails.Location = new System.Drawing.Point(389, 45);
		this.splitterDetails.MinExtra = 389;
		this.splitterDetails.MinSize = 604;
		this.splitterDetails.Size = new System.Drawing.Size(21, 608);
		this.buttonD.Location = new System.Drawing.Point(0, 576);
		this.imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
		this.imageList.Images.SetKeyName(0, "");
		this.imageList.Images.SetKeyName(1, "");
		this.imageList.Images.SetKeyName(2, "");
		this.imageList.Images.SetKeyName(3, "");
		this.imageList.Images.SetKeyName(4, "");
		this.imageList.Images.SetKeyName(5, "");
		this.imageList.Images.SetKeyName(6, "");
		this.imageList.Images.SetKeyName(7, "");
		this.imageList.Images.SetKeyName(8, "");
		this.imageList.Images.SetKeyName(9, "");
		this.imageList.Images.SetKeyName(10, "");
		this.imageList.Images.SetKeyName(11, "");
		this.imageList.Images.SetKeyName(12, "");
		this.imageList.Images.SetKeyName(13, "");
		this.imageList.Images.SetKeyName(14, "");
		this.imageList.Images.SetKeyName(15, "");
		this.imageList.Images.SetKeyName(16, "");
		this.imageList.Images.SetKeyName(17, "");
		this.imageList.Images.SetKeyName(18, "");
		this.imageList.Images.SetKeyName(19, "");
		this.imageList.Images.SetKeyName(20, "");
		this.buErweitern.Size = new System.Drawing.Size(38, 26);
		this.buttonpanel.Location = new System.Drawing.Point(0, 616);
		this.buttonpanel.Size = new System.Drawing.Size(389, 37);
		this.treeListViewItemCollectionComparer1.Column = 0;
		this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
		this.tabControl.ControlGuid = new System.Guid("23a942f9-9274-4086-8065-77c31ede80ac");
		this.tabControl.Controls.Add(this.technologiePage);
		this.tabControl.Controls.Add(this.tabVariante);
		this.tabControl.Controls.Add(this.tabKalkulation);
		this.tabControl.Controls.Add(this.dokumentPage);
		this.tabControl.Controls.Add(this.tabVerantwortungsbereiche);
		this.tabControl.Controls.Add(this.tabKopien);
		this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl.Location = new System.Drawing.Point(0, 0);
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(604, 608);
		this.tabControl.TabIndex = 47;
		this.tabControl.SelectedIndexChanged += new System.EventHandler(tabControl_SelectedIndexChanged);
		this.tabControl.Resize += new System.EventHandler(tabControl_Resize);
		this.technologiePage.Controls.Add(this.gbBaugruppe);
		this.technologiePage.Controls.Add(this.zephirSplitter1);
		this.technologiePage.Controls.Add(this.gbStammdaten);
		this.technologiePage.Controls.Add(this.gbBeschreibung);
		this.technologiePage.Location = new System.Drawing.Point(4, 24);
		this.technologiePage.Name = "technologiePage";
		this.technologiePage.Size = new System.Drawing.Size(596, 580);
		this.technologiePage.TabIndex = 0;
		this.technologiePage.Text = "Technologie";
		this.gbBaugruppe.Controls.Add(this.technologieTreeView1);
		this.gbBaugruppe.Dock = System.Windows.Forms.DockStyle.Fill;
		this.gbBaugruppe.Location = new System.Drawing.Point(0, 184);
		this.gbBaugruppe.Name = "gbBaugruppe";
		this.gbBaugruppe.Size = new System.Drawing.Size(596, 285);
		this.gbBaugruppe.TabIndex = 5;
		this.gbBaugruppe.TabStop = false;
		this.gbBaugruppe.Text = "Details";
		this.technologieTreeView1.AllowColumnReorder = true;
		this.technologieTreeView1.BackColor = System.Drawing.SystemColors.Window;
		this.technologieTreeView1.CollapseOnDblClick = false;
		this.technologieTreeView1.Comparer = this.treeListViewItemCollectionComparer1;
		this.technologieTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.technologieTreeView1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.technologieTreeView1.GridLines = true;
		this.technologieTreeView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.technologieTreeView1.HideSelection = false;
		this.technologieTreeView1.IsSortable = false;
		this.technologieTreeView1.Location = new System.Drawing.Point(3, 17);
		this.technologieTreeView1.MultiSelect = true;
		this.technologieTreeView1.Name = "technologieTreeView1";
		this.technologieTreeView1.NeuItemActivated = true;
		this.technologieTreeView1.Protected = false;
		this.technologieTreeView1.RecoverBackgroundColor = System.Drawing.Color.Empty;
		this.technologieTreeView1.RecoverConditions = new bool[5];
		this.technologieTreeView1.RecoverIndexes = new int[2]
		{
			-1,
			-1
		};
		this.technologieTreeView1.RecoverText = "";
		this.technologieTreeView1.Size = new System.Drawing.Size(590, 265);
		this.technologieTreeView1.SpalteAnpassen = true;
		this.technologieTreeView1.SpaltenGeschützt = new int[20];
		this.technologieTreeView1.SucheErmöglichen = false;
		this.technologieTreeView1.TabIndex = 0;
		this.technologieTreeView1.UseCompatibleStateImageBehavior = false;
		this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.zephirSplitter1.Location = new System.Drawing.Point(0, 469);
		this.zephirSplitter1.MinExtra = 96;
		this.zephirSplitter1.MinSize = 96;
		this.zephirSplitter1.Name = "zephirSplitter1";
		this.zephirSplitter1.Size = new System.Drawing.Size(596, 15);
		this.zephirSplitter1.TabIndex = 4;
		this.zephirSplitter1.TabStop = false;
		this.gbStammdaten.Controls.Add(this.laGeändertAm);
		this.gbStammdaten.Controls.Add(this.laAngelegtAm);
		this.gbStammdaten.Controls.Add(this.zdpGeändertAm);
		this.gbStammdaten.Controls.Add(this.zdpAngelegtAm);
		this.gbStammdaten.Controls.Add(this.tbBezeichnung2);
		this.gbStammdaten.Controls.Add(this.labelBezeichnung2);
		this.gbStammdaten.Controls.Add(this.buHistoryInfo);
		this.gbStammdaten.Controls.Add(this.tbZeichnNrVersion);
		this.gbStammdaten.Controls.Add(this.label17);
		this.gbStammdaten.Controls.Add(this.tbZeichnungsNummer);
		this.gbStammdaten.Controls.Add(this.label16);
		this.gbStammdaten.Controls.Add(this.ucTeilbar);
		this.gbStammdaten.Controls.Add(this.ucBearbeiter);
		this.gbStammdaten.Controls.Add(this.label3);
		this.gbStammdaten.Controls.Add(this.label2);
		this.gbStammdaten.Controls.Add(this.cobStatus);
		this.gbStammdaten.Controls.Add(this.label1);
		this.gbStammdaten.Controls.Add(this.tbVersion);
		this.gbStammdaten.Controls.Add(this.label5);
		this.gbStammdaten.Controls.Add(this.ucLosgröße);
		this.gbStammdaten.Controls.Add(this.tbBezeichnung);
		this.gbStammdaten.Controls.Add(this.labelBezeichnung);
		this.gbStammdaten.Controls.Add(this.tbNummer);
		this.gbStammdaten.Controls.Add(this.labelNummer);
		this.gbStammdaten.Controls.Add(this.tbMatchcode);
		this.gbStammdaten.Controls.Add(this.labelSuchbegriff);
		this.gbStammdaten.Dock = System.Windows.Forms.DockStyle.Top;
		this.gbStammdaten.Location = new System.Drawing.Point(0, 0);
		this.gbStammdaten.Name = "gbStammdaten";
		this.gbStammdaten.Size = new System.Drawing.Size(596, 184);
		this.gbStammdaten.TabIndex = 1;
		this.gbStammdaten.TabStop = false;
		this.gbStammdaten.Text = "Stammdaten";
		this.laGeändertAm.Location = new System.Drawing.Point(392, 102);
		this.laGeändertAm.Name = "laGeändertAm";
		this.laGeändertAm.Size = new System.Drawing.Size(104, 24);
		this.laGeändertAm.TabIndex = 70;
		this.laGeändertAm.Text = "geändert am";
		this.laGeändertAm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.laAngelegtAm.Location = new System.Drawing.Point(392, 76);
		this.laAngelegtAm.Name = "laAngelegtAm";
		this.laAngelegtAm.Size = new System.Drawing.Size(104, 24);
		this.laAngelegtAm.TabIndex = 69;
		this.laAngelegtAm.Text = "angelegt am";
		this.laAngelegtAm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.zdpGeändertAm.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.zdpGeändertAm.Location = new System.Drawing.Point(504, 102);
		this.zdpGeändertAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.zdpGeändertAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
		this.zdpGeändertAm.Name = "zdpGeändertAm";
		this.zdpGeändertAm.Protected = true;
		this.zdpGeändertAm.Size = new System.Drawing.Size(88, 21);
		this.zdpGeändertAm.TabIndex = 68;
		this.zdpGeändertAm.TabStop = false;
		this.zdpGeändertAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
		this.zdpGeändertAm.Uhrzeitmöglich = false;
		this.zdpAngelegtAm.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.zdpAngelegtAm.Location = new System.Drawing.Point(504, 78);
		this.zdpAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.zdpAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
		this.zdpAngelegtAm.Name = "zdpAngelegtAm";
		this.zdpAngelegtAm.Protected = true;
		this.zdpAngelegtAm.Size = new System.Drawing.Size(88, 21);
		this.zdpAngelegtAm.TabIndex = 67;
		this.zdpAngelegtAm.TabStop = false;
		this.zdpAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
		this.zdpAngelegtAm.Uhrzeitmöglich = false;
		this.tbBezeichnung2.BackColor = System.Drawing.SystemColors.Window;
		this.tbBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbBezeichnung2.Location = new System.Drawing.Point(105, 76);
		this.tbBezeichnung2.MaxLength = 32767;
		this.tbBezeichnung2.Name = "tbBezeichnung2";
		this.tbBezeichnung2.Size = new System.Drawing.Size(279, 21);
		this.tbBezeichnung2.TabIndex = 2;
		this.labelBezeichnung2.Location = new System.Drawing.Point(8, 76);
		this.labelBezeichnung2.Name = "labelBezeichnung2";
		this.labelBezeichnung2.Size = new System.Drawing.Size(88, 24);
		this.labelBezeichnung2.TabIndex = 66;
		this.labelBezeichnung2.Text = "Bezeichnung 2";
		this.labelBezeichnung2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.buHistoryInfo.Location = new System.Drawing.Point(568, 153);
		this.buHistoryInfo.Name = "buHistoryInfo";
		this.buHistoryInfo.Size = new System.Drawing.Size(24, 23);
		this.buHistoryInfo.TabIndex = 11;
		this.toolTip.SetToolTip(this.buHistoryInfo, "Klicken Sie hier, um die Änderungen dieses Artikel anzuzeigen");
		this.buHistoryInfo.Click += new System.EventHandler(buHistoryInfo_Click);
		this.tbZeichnNrVersion.BackColor = System.Drawing.SystemColors.Window;
		this.tbZeichnNrVersion.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbZeichnNrVersion.Location = new System.Drawing.Point(504, 154);
		this.tbZeichnNrVersion.MaxLength = 32767;
		this.tbZeichnNrVersion.Name = "tbZeichnNrVersion";
		this.tbZeichnNrVersion.Size = new System.Drawing.Size(64, 21);
		this.tbZeichnNrVersion.TabIndex = 10;
		this.toolTip.SetToolTip(this.tbZeichnNrVersion, "Die Version dieses Artikels");
		this.label17.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.label17.Location = new System.Drawing.Point(392, 154);
		this.label17.Name = "label17";
		this.label17.Size = new System.Drawing.Size(112, 24);
		this.label17.TabIndex = 29;
		this.label17.Text = "Zeichn. Nr. Version";
		this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.tbZeichnungsNummer.BackColor = System.Drawing.SystemColors.Window;
		this.tbZeichnungsNummer.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbZeichnungsNummer.Location = new System.Drawing.Point(105, 154);
		this.tbZeichnungsNummer.MaxLength = 32767;
		this.tbZeichnungsNummer.Name = "tbZeichnungsNummer";
		this.tbZeichnungsNummer.Size = new System.Drawing.Size(279, 21);
		this.tbZeichnungsNummer.TabIndex = 5;
		this.label16.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.label16.Location = new System.Drawing.Point(8, 154);
		this.label16.Name = "label16";
		this.label16.Size = new System.Drawing.Size(91, 24);
		this.label16.TabIndex = 27;
		this.label16.Text = "Zeichn. Nr.";
		this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.ucTeilbar.Location = new System.Drawing.Point(488, 88);
		this.ucTeilbar.Name = "ucTeilbar";
		this.ucTeilbar.Size = new System.Drawing.Size(64, 24);
		this.ucTeilbar.TabIndex = 8;
		this.ucTeilbar.Text = "Teilbar";
		this.ucTeilbar.Visible = false;
		this.ucBearbeiter.Location = new System.Drawing.Point(105, 128);
		this.ucBearbeiter.Name = "ucBearbeiter";
		this.ucBearbeiter.Size = new System.Drawing.Size(279, 24);
		this.ucBearbeiter.TabIndex = 4;
		this.label3.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.label3.Location = new System.Drawing.Point(8, 128);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(91, 24);
		this.label3.TabIndex = 26;
		this.label3.Text = "?";
		this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label2.Location = new System.Drawing.Point(392, 50);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(56, 24);
		this.label2.TabIndex = 25;
		this.label2.Text = "Status";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.cobStatus.Location = new System.Drawing.Point(472, 50);
		this.cobStatus.Name = "cobStatus";
		this.cobStatus.SelectedID = 0;
		this.cobStatus.Size = new System.Drawing.Size(120, 23);
		this.cobStatus.TabIndex = 7;
		this.label1.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.label1.Location = new System.Drawing.Point(392, 128);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(88, 24);
		this.label1.TabIndex = 23;
		this.label1.Text = "Tech. Version";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
		this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbVersion.Location = new System.Drawing.Point(504, 128);
		this.tbVersion.MaxLength = 11;
		this.tbVersion.Name = "tbVersion";
		this.tbVersion.Size = new System.Drawing.Size(88, 21);
		this.tbVersion.TabIndex = 9;
		this.label5.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.label5.Location = new System.Drawing.Point(8, 102);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(91, 24);
		this.label5.TabIndex = 19;
		this.label5.Text = "Losgröße";
		this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.ucLosgröße.CausesValidation = false;
		this.ucLosgröße.ComboboxProtected = false;
		this.ucLosgröße.EinheitenListe = null;
		this.ucLosgröße.Location = new System.Drawing.Point(106, 100);
		this.ucLosgröße.Name = "ucLosgröße";
		this.ucLosgröße.Protected = false;
		this.ucLosgröße.Size = new System.Drawing.Size(279, 24);
		this.ucLosgröße.TabIndex = 3;
		this.ucLosgröße.TbWertForeColor = System.Drawing.SystemColors.ControlText;
		this.ucLosgröße.TextboxProtected = false;
		this.ucLosgröße.TextboxProtectedSperre = false;
		this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
		this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbBezeichnung.Location = new System.Drawing.Point(105, 50);
		this.tbBezeichnung.MaxLength = 32767;
		this.tbBezeichnung.Name = "tbBezeichnung";
		this.tbBezeichnung.Size = new System.Drawing.Size(279, 21);
		this.tbBezeichnung.TabIndex = 1;
		this.labelBezeichnung.Location = new System.Drawing.Point(8, 50);
		this.labelBezeichnung.Name = "labelBezeichnung";
		this.labelBezeichnung.Size = new System.Drawing.Size(88, 24);
		this.labelBezeichnung.TabIndex = 20;
		this.labelBezeichnung.Text = "Bezeichnung 1";
		this.labelBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
		this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbNummer.Location = new System.Drawing.Point(105, 24);
		this.tbNummer.MaxLength = 32767;
		this.tbNummer.Name = "tbNummer";
		this.tbNummer.Size = new System.Drawing.Size(279, 21);
		this.tbNummer.TabIndex = 0;
		this.labelNummer.Location = new System.Drawing.Point(8, 24);
		this.labelNummer.Name = "labelNummer";
		this.labelNummer.Size = new System.Drawing.Size(88, 24);
		this.labelNummer.TabIndex = 17;
		this.labelNummer.Text = "Artikel-Nr.";
		this.labelNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.tbMatchcode.BackColor = System.Drawing.SystemColors.Window;
		this.tbMatchcode.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbMatchcode.Location = new System.Drawing.Point(472, 24);
		this.tbMatchcode.MaxLength = 32767;
		this.tbMatchcode.Name = "tbMatchcode";
		this.tbMatchcode.Size = new System.Drawing.Size(120, 21);
		this.tbMatchcode.TabIndex = 6;
		this.labelSuchbegriff.Location = new System.Drawing.Point(392, 24);
		this.labelSuchbegriff.Name = "labelSuchbegriff";
		this.labelSuchbegriff.Size = new System.Drawing.Size(72, 24);
		this.labelSuchbegriff.TabIndex = 20;
		this.labelSuchbegriff.Text = "Matchcode";
		this.labelSuchbegriff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.gbBeschreibung.Controls.Add(this.tabSprachenKurztext);
		this.gbBeschreibung.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.gbBeschreibung.Location = new System.Drawing.Point(0, 484);
		this.gbBeschreibung.Name = "gbBeschreibung";
		this.gbBeschreibung.Size = new System.Drawing.Size(596, 96);
		this.gbBeschreibung.TabIndex = 3;
		this.gbBeschreibung.TabStop = false;
		this.gbBeschreibung.Text = "Kurztext";
		this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
		this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
		this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);
		this.tabSprachenKurztext.MehrsprachenText = null;
		this.tabSprachenKurztext.Name = "tabSprachenKurztext";
		this.tabSprachenKurztext.PaletteMehrsprache = null;
		this.tabSprachenKurztext.Protected = true;
		this.tabSprachenKurztext.SelectedIndex = 0;
		this.tabSprachenKurztext.Size = new System.Drawing.Size(590, 76);
		this.tabSprachenKurztext.TabIndex = 4;
		this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
		this.tabSprachenKurztext.User = null;
		this.tabVariante.Controls.Add(this.groupBox4);
		this.tabVariante.Location = new System.Drawing.Point(4, 24);
		this.tabVariante.Name = "tabVariante";
		this.tabVariante.Size = new System.Drawing.Size(596, 580);
		this.tabVariante.TabIndex = 7;
		this.tabVariante.Text = "Variante";
		this.groupBox4.Controls.Add(this.ucVarianten);
		this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox4.Location = new System.Drawing.Point(0, 0);
		this.groupBox4.Name = "groupBox4";
		this.groupBox4.Size = new System.Drawing.Size(596, 580);
		this.groupBox4.TabIndex = 0;
		this.groupBox4.TabStop = false;
		this.groupBox4.Text = "Variantendaten";
		this.ucVarianten.Dock = System.Windows.Forms.DockStyle.Top;
		this.ucVarianten.Location = new System.Drawing.Point(3, 17);
		this.ucVarianten.Name = "ucVarianten";
		this.ucVarianten.Protected = true;
		this.ucVarianten.Size = new System.Drawing.Size(590, 290);
		this.ucVarianten.TabIndex = 0;
		this.tabKalkulation.Controls.Add(this.ucKalkStaffelErgebnis);
		this.tabKalkulation.Controls.Add(this.groupBox3);
		this.tabKalkulation.Controls.Add(this.groupBox2);
		this.tabKalkulation.Location = new System.Drawing.Point(4, 24);
		this.tabKalkulation.Name = "tabKalkulation";
		this.tabKalkulation.Size = new System.Drawing.Size(596, 580);
		this.tabKalkulation.TabIndex = 4;
		this.tabKalkulation.Text = "Kalkulation";
		this.ucKalkStaffelErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ucKalkStaffelErgebnis.Location = new System.Drawing.Point(0, 128);
		this.ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
		this.ucKalkStaffelErgebnis.Size = new System.Drawing.Size(596, 452);
		this.ucKalkStaffelErgebnis.TabIndex = 11;
		this.groupBox3.Controls.Add(this.label4);
		this.groupBox3.Controls.Add(this.label12);
		this.groupBox3.Controls.Add(this.label6);
		this.groupBox3.Controls.Add(this.tbKalkRess);
		this.groupBox3.Controls.Add(this.label8);
		this.groupBox3.Controls.Add(this.label7);
		this.groupBox3.Controls.Add(this.tbKalkLohn);
		this.groupBox3.Controls.Add(this.label13);
		this.groupBox3.Controls.Add(this.label14);
		this.groupBox3.Controls.Add(this.tbKalkFremd);
		this.groupBox3.Controls.Add(this.label15);
		this.groupBox3.Controls.Add(this.label25);
		this.groupBox3.Controls.Add(this.tbKalkBetriebsm);
		this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
		this.groupBox3.Location = new System.Drawing.Point(0, 80);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Size = new System.Drawing.Size(596, 48);
		this.groupBox3.TabIndex = 10;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "Zuschlagfaktoren auf";
		this.label4.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label4.Location = new System.Drawing.Point(8, 16);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(66, 23);
		this.label4.TabIndex = 89;
		this.label4.Text = "Maschine";
		this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label12.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label12.Location = new System.Drawing.Point(440, 16);
		this.label12.Name = "label12";
		this.label12.Size = new System.Drawing.Size(16, 24);
		this.label12.TabIndex = 88;
		this.label12.Text = "%";
		this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label6.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label6.Location = new System.Drawing.Point(-108, 28);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(78, 23);
		this.label6.TabIndex = 77;
		this.label6.Text = "Maschinen";
		this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.tbKalkRess.BackColor = System.Drawing.Color.Beige;
		this.tbKalkRess.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.tbKalkRess.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbKalkRess.Format = "";
		this.tbKalkRess.Location = new System.Drawing.Point(117, 16);
		this.tbKalkRess.MaxValue = new decimal(new int[4]
		{
			1316134902,
			2328,
			0,
			65536
		});
		this.tbKalkRess.MinValue = new decimal(new int[4]
		{
			1316134902,
			2328,
			0,
			-2147418112
		});
		this.tbKalkRess.Name = "tbKalkRess";
		this.tbKalkRess.Protected = true;
		this.tbKalkRess.ReadOnly = true;
		this.tbKalkRess.Size = new System.Drawing.Size(59, 21);
		this.tbKalkRess.TabIndex = 81;
		this.tbKalkRess.TabStop = false;
		this.tbKalkRess.Value = new decimal(new int[4]);
		this.label8.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label8.Location = new System.Drawing.Point(174, 16);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(16, 24);
		this.label8.TabIndex = 86;
		this.label8.Text = "%";
		this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label7.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label7.Location = new System.Drawing.Point(462, 16);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(45, 23);
		this.label7.TabIndex = 79;
		this.label7.Text = "Lohn";
		this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.tbKalkLohn.BackColor = System.Drawing.Color.Beige;
		this.tbKalkLohn.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.tbKalkLohn.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbKalkLohn.Format = "";
		this.tbKalkLohn.Location = new System.Drawing.Point(514, 16);
		this.tbKalkLohn.MaxValue = new decimal(new int[4]
		{
			1316134902,
			2328,
			0,
			65536
		});
		this.tbKalkLohn.MinValue = new decimal(new int[4]
		{
			1316134902,
			2328,
			0,
			-2147418112
		});
		this.tbKalkLohn.Name = "tbKalkLohn";
		this.tbKalkLohn.Protected = true;
		this.tbKalkLohn.ReadOnly = true;
		this.tbKalkLohn.Size = new System.Drawing.Size(59, 21);
		this.tbKalkLohn.TabIndex = 83;
		this.tbKalkLohn.TabStop = false;
		this.tbKalkLohn.Value = new decimal(new int[4]);
		this.label13.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label13.Location = new System.Drawing.Point(576, 16);
		this.label13.Name = "label13";
		this.label13.Size = new System.Drawing.Size(16, 24);
		this.label13.TabIndex = 87;
		this.label13.Text = "%";
		this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label14.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label14.Location = new System.Drawing.Point(186, 16);
		this.label14.Name = "label14";
		this.label14.Size = new System.Drawing.Size(39, 23);
		this.label14.TabIndex = 78;
		this.label14.Text = "FL";
		this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.tbKalkFremd.BackColor = System.Drawing.Color.Beige;
		this.tbKalkFremd.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.tbKalkFremd.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbKalkFremd.Format = "";
		this.tbKalkFremd.Location = new System.Drawing.Point(229, 16);
		this.tbKalkFremd.MaxValue = new decimal(new int[4]
		{
			1316134902,
			2328,
			0,
			65536
		});
		this.tbKalkFremd.MinValue = new decimal(new int[4]
		{
			1316134902,
			2328,
			0,
			-2147418112
		});
		this.tbKalkFremd.Name = "tbKalkFremd";
		this.tbKalkFremd.Protected = true;
		this.tbKalkFremd.ReadOnly = true;
		this.tbKalkFremd.Size = new System.Drawing.Size(59, 21);
		this.tbKalkFremd.TabIndex = 82;
		this.tbKalkFremd.TabStop = false;
		this.tbKalkFremd.Value = new decimal(new int[4]);
		this.label15.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label15.Location = new System.Drawing.Point(288, 16);
		this.label15.Name = "label15";
		this.label15.Size = new System.Drawing.Size(16, 24);
		this.label15.TabIndex = 85;
		this.label15.Text = "%";
		this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label25.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.label25.Location = new System.Drawing.Point(310, 16);
		this.label25.Name = "label25";
		this.label25.Size = new System.Drawing.Size(65, 23);
		this.label25.TabIndex = 80;
		this.label25.Text = "Material";
		this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.tbKalkBetriebsm.BackColor = System.Drawing.Color.Beige;
		this.tbKalkBetriebsm.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.tbKalkBetriebsm.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbKalkBetriebsm.Format = "";
		this.tbKalkBetriebsm.Location = new System.Drawing.Point(379, 16);
		this.tbKalkBetriebsm.MaxValue = new decimal(new int[4]
		{
			1316134902,
			2328,
			0,
			65536
		});
		this.tbKalkBetriebsm.MinValue = new decimal(new int[4]
		{
			1316134902,
			2328,
			0,
			-2147418112
		});
		this.tbKalkBetriebsm.Name = "tbKalkBetriebsm";
		this.tbKalkBetriebsm.Protected = true;
		this.tbKalkBetriebsm.ReadOnly = true;
		this.tbKalkBetriebsm.Size = new System.Drawing.Size(59, 21);
		this.tbKalkBetriebsm.TabIndex = 84;
		this.tbKalkBetriebsm.TabStop = false;
		this.tbKalkBetriebsm.Value = new decimal(new int[4]);
		this.groupBox2.Controls.Add(this.laAusschuss);
		this.groupBox2.Controls.Add(this.zephirLabel1);
		this.groupBox2.Controls.Add(this.label11);
		this.groupBox2.Controls.Add(this.dateInWaWiAm);
		this.groupBox2.Controls.Add(this.label10);
		this.groupBox2.Controls.Add(this.dateKalkAm);
		this.groupBox2.Controls.Add(this.label9);
		this.groupBox2.Controls.Add(this.ucBearbeiterKalk);
		this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
		this.groupBox2.Location = new System.Drawing.Point(0, 0);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new System.Drawing.Size(596, 80);
		this.groupBox2.TabIndex = 6;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = "Stamm";
		this.laAusschuss.Location = new System.Drawing.Point(444, 47);
		this.laAusschuss.Name = "laAusschuss";
		this.laAusschuss.Size = new System.Drawing.Size(98, 24);
		this.laAusschuss.TabIndex = 31;
		this.laAusschuss.Text = "Unbekannt";
		this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.zephirLabel1.Location = new System.Drawing.Point(360, 47);
		this.zephirLabel1.Name = "zephirLabel1";
		this.zephirLabel1.Size = new System.Drawing.Size(78, 24);
		this.zephirLabel1.TabIndex = 30;
		this.zephirLabel1.Text = "Ausschuss:";
		this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.label11.Location = new System.Drawing.Point(213, 15);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(227, 24);
		this.label11.TabIndex = 29;
		this.label11.Text = "zuletzt in WaWi übernommen";
		this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.dateInWaWiAm.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.dateInWaWiAm.Location = new System.Drawing.Point(443, 16);
		this.dateInWaWiAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.dateInWaWiAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
		this.dateInWaWiAm.Name = "dateInWaWiAm";
		this.dateInWaWiAm.Size = new System.Drawing.Size(88, 21);
		this.dateInWaWiAm.TabIndex = 28;
		this.dateInWaWiAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
		this.dateInWaWiAm.Uhrzeitmöglich = false;
		this.label10.Location = new System.Drawing.Point(8, 16);
		this.label10.Name = "label10";
		this.label10.Size = new System.Drawing.Size(103, 23);
		this.label10.TabIndex = 27;
		this.label10.Text = "kalkuliert am";
		this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.dateKalkAm.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.dateKalkAm.Location = new System.Drawing.Point(117, 16);
		this.dateKalkAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.dateKalkAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
		this.dateKalkAm.Name = "dateKalkAm";
		this.dateKalkAm.Size = new System.Drawing.Size(88, 21);
		this.dateKalkAm.TabIndex = 26;
		this.dateKalkAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
		this.dateKalkAm.Uhrzeitmöglich = false;
		this.label9.Location = new System.Drawing.Point(8, 48);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(103, 23);
		this.label9.TabIndex = 25;
		this.label9.Text = "durch";
		this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.ucBearbeiterKalk.Location = new System.Drawing.Point(117, 48);
		this.ucBearbeiterKalk.Name = "ucBearbeiterKalk";
		this.ucBearbeiterKalk.Size = new System.Drawing.Size(207, 21);
		this.ucBearbeiterKalk.TabIndex = 24;
		this.dokumentPage.Controls.Add(this.dokumentBox);
		this.dokumentPage.Controls.Add(this.groupBox1);
		this.dokumentPage.Location = new System.Drawing.Point(4, 24);
		this.dokumentPage.Name = "dokumentPage";
		this.dokumentPage.Size = new System.Drawing.Size(596, 580);
		this.dokumentPage.TabIndex = 2;
		this.dokumentPage.Text = "Dokumente";
		this.dokumentBox.Controls.Add(this.docControl1);
		this.dokumentBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.dokumentBox.Location = new System.Drawing.Point(0, 168);
		this.dokumentBox.Name = "dokumentBox";
		this.dokumentBox.Size = new System.Drawing.Size(596, 412);
		this.dokumentBox.TabIndex = 3;
		this.dokumentBox.TabStop = false;
		this.docControl1.Activated = false;
		this.docControl1.DocDataTable = null;
		this.docControl1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.docControl1.HalfProtected = false;
		this.docControl1.Location = new System.Drawing.Point(3, 17);
		this.docControl1.Name = "docControl1";
		this.docControl1.Protected = false;
		this.docControl1.RootName = null;
		this.docControl1.Size = new System.Drawing.Size(590, 392);
		this.docControl1.TabIndex = 0;
		this.docControl1.TableName = null;
		this.groupBox1.Controls.Add(this.tabSprachenLangText);
		this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
		this.groupBox1.Location = new System.Drawing.Point(0, 0);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(596, 168);
		this.groupBox1.TabIndex = 2;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Langtext";
		this.tabSprachenLangText.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.tabSprachenLangText.ControlGuid = new System.Guid("ee70a9e1-4a96-4209-a564-e670334d5552");
		this.tabSprachenLangText.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabSprachenLangText.ItemSize = new System.Drawing.Size(52, 18);
		this.tabSprachenLangText.Location = new System.Drawing.Point(3, 17);
		this.tabSprachenLangText.MehrsprachenText = null;
		this.tabSprachenLangText.Name = "tabSprachenLangText";
		this.tabSprachenLangText.PaletteMehrsprache = null;
		this.tabSprachenLangText.Protected = false;
		this.tabSprachenLangText.SelectedIndex = 0;
		this.tabSprachenLangText.Size = new System.Drawing.Size(590, 148);
		this.tabSprachenLangText.TabIndex = 0;
		this.tabSprachenLangText.Text = "MehrsprachenTextTab";
		this.tabSprachenLangText.User = null;
		this.tabVerantwortungsbereiche.Controls.Add(this.controlTechVerantwortungBereich);
		this.tabVerantwortungsbereiche.Location = new System.Drawing.Point(4, 24);
		this.tabVerantwortungsbereiche.Name = "tabVerantwortungsbereiche";
		this.tabVerantwortungsbereiche.Size = new System.Drawing.Size(596, 580);
		this.tabVerantwortungsbereiche.TabIndex = 5;
		this.tabVerantwortungsbereiche.Text = "Verantwortungsbereiche";
		this.controlTechVerantwortungBereich.Dock = System.Windows.Forms.DockStyle.Fill;
		this.controlTechVerantwortungBereich.Location = new System.Drawing.Point(0, 0);
		this.controlTechVerantwortungBereich.Name = "controlTechVerantwortungBereich";
		this.controlTechVerantwortungBereich.Protected = false;
		this.controlTechVerantwortungBereich.Size = new System.Drawing.Size(596, 580);
		this.controlTechVerantwortungBereich.TabIndex = 0;
		this.tabKopien.Controls.Add(this.gbKopien);
		this.tabKopien.Location = new System.Drawing.Point(4, 24);
		this.tabKopien.Name = "tabKopien";
		this.tabKopien.Size = new System.Drawing.Size(596, 580);
		this.tabKopien.TabIndex = 6;
		this.tabKopien.Text = "Kopien";
		this.gbKopien.Controls.Add(this.lvKopien);
		this.gbKopien.Dock = System.Windows.Forms.DockStyle.Fill;
		this.gbKopien.Location = new System.Drawing.Point(0, 0);
		this.gbKopien.Name = "gbKopien";
		this.gbKopien.Size = new System.Drawing.Size(596, 580);
		this.gbKopien.TabIndex = 0;
		this.gbKopien.TabStop = false;
		this.lvKopien.AllowColumnReorder = true;
		this.lvKopien.BackColor = System.Drawing.SystemColors.Window;
		this.lvKopien.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lvKopien.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lvKopien.FullRowSelect = true;
		this.lvKopien.GridLines = true;
		this.lvKopien.HideSelection = false;
		this.lvKopien.Location = new System.Drawing.Point(3, 17);
		this.lvKopien.Name = "lvKopien";
		this.lvKopien.Protected = false;
		this.lvKopien.RecoverBackgroundColor = System.Drawing.Color.Empty;
		this.lvKopien.RecoverConditions = new bool[5];
		this.lvKopien.RecoverIndexes = new int[2]
		{
			-1,
			-1
		};
		this.lvKopien.RecoverText = "";
		this.lvKopien.ShowStammTechnologie = true;
		this.lvKopien.Size = new System.Drawing.Size(590, 560);
		this.lvKopien.SpalteAnpassen = true;
		this.lvKopien.SpaltenGeschützt = new int[0];
		this.lvKopien.TabIndex = 0;
		this.lvKopien.UseCompatibleStateImageBehavior = false;
		this.lvKopien.View = System.Windows.Forms.View.Details;
		this.tabPage3.ImageIndex = 0;
		this.tabPage3.Location = new System.Drawing.Point(4, 22);
		this.tabPage3.Name = "tabPage3";
		this.tabPage3.Size = new System.Drawing.Size(588, 50);
		this.tabPage3.TabIndex = 0;
		this.tabPage3.Text = "Neu";
		this.tabPage3.Visible = false;
		this.tabPage4.ImageIndex = 0;
		this.tabPage4.Location = new System.Drawing.Point(4, 22);
		this.tabPage4.Name = "tabPage4";
		this.tabPage4.Size = new System.Drawing.Size(292, 274);
		this.tabPage4.TabIndex = 0;
		this.tabPage4.Text = "Neu";
		this.tabPage4.Visible = false;
		this.tabPage1.ImageIndex = 0;
		this.tabPage1.Location = new System.Drawing.Point(4, 22);
		this.tabPage1.Name = "tabPage1";
		this.tabPage1.Size = new System.Drawing.Size(292, 274);
		this.tabPage1.TabIndex = 0;
		this.tabPage1.Text = "Neu";
		this.tabPage1.Visible = false;
		this.tabPage2.ImageIndex = 0;
		this.tabPage2.Location = new System.Drawing.Point(4, 22);
		this.tabPage2.Name = "tabPage2";
		this.tabPage2.Size = new System.Drawing.Size(292, 274);
		this.tabPage2.TabIndex = 0;
		this.tabPage2.Text = "Neu";
		this.tabPage2.Visible = false;
		this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList1.Images.SetKeyName(0, "pps.gif");
		this.tsWawi.AutoSize = false;
		this.tsWawi.Image = (System.Drawing.Image)resources.GetObject("tsWawi.Image");
		this.tsWawi.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
		this.tsWawi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.tsWawi.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tsWawi.Name = "tsWawi";
		this.tsWawi.Size = new System.Drawing.Size(70, 36);
		this.tsWawi.Text = "Artikeldaten";
		this.tsWawi.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.tsWawi.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
		this.tsWawi.ToolTipText = "Zur Technologie gehörenden Produktionsartikel bearbeiten";
		this.technologieSuchPanel.AktuelleTechnologie = null;
		this.technologieSuchPanel.AutomatischeSuche = true;
		this.technologieSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.technologieSuchPanel.Location = new System.Drawing.Point(0, 45);
		this.technologieSuchPanel.Name = "technologieSuchPanel";
		this.technologieSuchPanel.ProtectedSperre = true;
		this.technologieSuchPanel.Size = new System.Drawing.Size(389, 571);
		this.technologieSuchPanel.SucheBeimStart = true;
		this.technologieSuchPanel.TabIndex = 46;
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
		base.ClientSize = new System.Drawing.Size(1014, 653);
		base.Controls.Add(this.technologieSuchPanel);
		base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		base.MinimumSize = new System.Drawing.Size(1011, 691);
		base.Name = "TechnologieFormular";
		base.Text = "Technologien";
		base.Closed += new System.EventHandler(TechnologieFormular_Closed);
		base.Controls.SetChildIndex(this.panelDetails, 0);
		base.Controls.SetChildIndex(this.splitterDetails, 0);
		base.Controls.SetChildIndex(this.buttonpanel, 0);
		base.Controls.SetChildIndex(this.technologieSuchPanel, 0);
		this.panelDetails.ResumeLayout(false);
		this.splitterDetails.ResumeLayout(false);
		this.buttonpanel.ResumeLayout(false);
		this.tabControl.ResumeLayout(false);
		this.technologiePage.ResumeLayout(false);
		this.gbBaugruppe.ResumeLayout(false);
		this.gbStammdaten.ResumeLayout(false);
		this.gbStammdaten.PerformLayout();
		this.gbBeschreibung.ResumeLayout(false);
		this.tabVariante.ResumeLayout(false);
		this.groupBox4.ResumeLayout(false);
		this.tabKalkulation.ResumeLayout(false);
		this.groupBox3.ResumeLayout(false);
		this.groupBox3.PerformLayout();
		this.groupBox2.ResumeLayout(false);
		this.dokumentPage.ResumeLayout(false);
		this.dokumentBox.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.tabVerantwortungsbereiche.ResumeLayout(false);
		this.tabKopien.ResumeLayout(false);
		this.gbKopien.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
