/*
 * Edits fleet vehicles in a Windows Forms window: the search panel on the left lists vehicles, and
 * a four-page tab control on the right shows the selected one. The base form drives the record's
 * life through the overrides here: it loads or creates a Fahrzeug, fills each tab through the
 * loaders that Init registers, copies the controls back in DatenÜbernehmen, and then saves,
 * deletes or discards. Events and reminders bypass that cycle: they are read straight from the
 * database into two editable lists, each row's Tag holds the record ID, and the add, edit and
 * delete handlers save each change at once. Documents are keyed by the vehicle ID, or by TempID
 * while a new vehicle has no ID yet. Each constructor runs InitializeComponent, then
 * InitZephirBaseClass, then Init, and Init runs only when a user is logged in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Logistik.Tools;
using PersonalModul;
using PersonalModul.Leiharbeiter;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.Strukturen;
using Fenvito.Dal.Schema;
using CallaTia;
using Ereignis = Logistik.Fuhrpark.Ereigniss;

namespace Logistik.Fuhrpark
{
	public class FuhrparkFormular : ZephirFormular2
	{
		/// <summary>
		/// Designer container; Dispose releases it together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private FahrzeugSuchPanel fahrzeugSuchPanel1;

		private ZephirTabControl tcfuhrpark;

		private TabPage tpallgemein;

		private TabPage tpdokumente;

		private GroupBox gbDokumente;

		private TabPage tpereignisse;

		private TabPage tpdaten;

		private GroupBox gbKosten;

		private ZephirComboBox cobVorsteuerabzug;

		private ZephirLabel lbUST;

		private ZephirLabel lbVorsteuer;

		private ZephirNumericUpDown numDauerafa;

		private ZephirLabel lbDauer;

		private ZephirLabel lbSlash;

		private ZephirNumericUpDown numBeginnafaJahr;

		private ZephirLabel lbBeginnAfA;

		private ZephirNumericUpDown numBeginnafaMon;

		private ZephirLabel laProzent;

		private DecimalTextBox tbUST;

		private ZephirRadioButton rbLeasing;

		private ZephirRadioButton rbKauf;

		private ZephirLabel laWährung1;

		private DecimalTextBox tbAnschaffungspreis;

		private ZephirLabel lbAnschaffungspreis;

		private DecimalTextBox tbListenpreis;

		private ZephirLabel lbListenpreis;

		private ZephirLabel laWährung2;

		private GroupBox groupBox3;

		private BasePicker ucVersichererDummy;

		private BasePicker ucVersicherer;

		private ZephirLabel laVersicherer;

		private ZephirLabel laAnlagegut;

		private BasePicker ucAnlageDummy;

		private ZephirLabel lbLieferant;

		private BasePicker ucLieferant;

		private BasePicker ucDummy;

		private ZephirComboBox cobKraftstoff;

		private IntegerTextBox tbHubraum;

		private ZephirLabel lbKraftstoff;

		private ZephirLabel lbHubraum;

		private ZephirTextBox tbReifen;

		private ZephirLabel lbReifen;

		private ZephirTextBox tbMotornr;

		private ZephirLabel lbMotornr;

		private ZephirTextBox tbFahrgestellnr;

		private ZephirLabel lbFahrgestellnr;

		private ZephirTextBox tbKfzBriefnr;

		private ZephirLabel lbKfzBrief;

		private ZephirTextBox tbVersicherungnehmer;

		private ZephirLabel lbVersicherungsnehmer;

		private IntegerTextBox tbLeistung;

		private ZephirLabel lbLeistung;

		private BasePicker ucanlage;

		private GroupBox gbErinnerung;

		private EditableListView lvErinnerung;

		private ColumnHeader cheribez;

		private ColumnHeader cheriDatum;

		private ColumnHeader cheriKmStand;

		private ColumnHeader cheriart;

		private ZephirSplitter zephirSplitter1;

		private GroupBox groupBox1;

		private EditableListView lvEreigniss;

		private ColumnHeader chergBez;

		private ColumnHeader chergBearbeiter;

		private ColumnHeader chergKosten;

		private ColumnHeader chergdatum;

		private ColumnHeader chBeleg;

		private ColumnHeader chUST;

		private GroupBox gbStdFahrer;

		private ZephirLabel lanutzung;

		private ZephirComboBox cobNutzung;

		private ZephirLabel lbKategorie;

		private GroupBox groupBox2;

		protected ZephirCheckBox cbArchiv;

		private ZephirTextBox tbHalter;

		private TextBox tbKmStand;

		private DecimalTextBox tbanfkmstand;

		private ZephirTextBox tbKennzeichen;

		private ZephirTextBox tbTyp;

		private ZephirTextBox tbMarke;

		private ZephirTextBox tbNr;

		private ZephirLabel laHalter;

		private GroupBox groupBox4;

		private AnschriftsFeld ucHalterAnschrift;

		private PictureHolder picBild;

		private ZephirLabel lbAktKmStd;

		private ZephirLabel lbAnfangKm;

		private ZephirLabel lbKennzeichen;

		private ZephirLabel lbTyp;

		private ZephirLabel lbMarke;

		private ZephirLabel lbNr;

		private RadioButton rbLeiharbeiter;

		private RadioButton rbPersonal;

		private LeiharbeiterPicker pickerFremd;

		private PersonalPicker pickerPersonal;

		private StrukturenPicker pickkategorie;

		/// <summary>
		/// Schema objects for the tables this form queries directly; their TableName and ColumnName
		/// values build the SQL text in the readers, Löschen and Verwerfen.
		/// </summary>
		private FahrzeugTable fztab = Tables.Fahrzeug;

		private FahrzeugereignisseTable ergtab = Tables.Fahrzeugereignisse;

		private FahrtenbuchTable ftab = Tables.Fahrtenbuch;

		private FahrzeugerinnerungTable eritab = Tables.Fahrzeugerinnerung;

		private FahrzeugdokumenteTable doctab = Tables.Fahrzeugdokumente;

		private ZephirTextBox tbDokumente;

		private DocControl docControl1;

		/// <summary>
		/// Current record cast from the base class's Datensatz; it can be null before anything is
		/// loaded, which is why the tab loaders check it first.
		/// </summary>
		private Fahrzeug fz => (Fahrzeug)base.Datensatz;

		public Fahrzeug GewähltesFahrzeug => fz;

		public FuhrparkFormular()
			: base(LizenzTyp.DatProSmart, "A1")
		{
			InitializeComponent();
			// Hands the search panel and tab control to the base class; false is passed as its
			// search flag, while the bool constructor passes its own argument through.
			InitZephirBaseClass(fahrzeugSuchPanel1, tcfuhrpark, false);
			if (User.Current != null)
			{
				// Init depends on the logged-in user (pickers, document paths, database
				// connection), so without one the form keeps only its designer layout.
				Init();
			}
		}

		public FuhrparkFormular(bool Suche)
			: base(LizenzTyp.DatProSmart, "A1")
		{
			InitializeComponent();
			fahrzeugSuchPanel1.Focus();
			InitZephirBaseClass(fahrzeugSuchPanel1, tcfuhrpark, Suche);
			if (User.Current != null)
			{
				Init();
			}
		}

		public FuhrparkFormular(int FahrzeugID)
			: base(LizenzTyp.DatProSmart, "A1")
		{
			InitializeComponent();
			InitZephirBaseClass(fahrzeugSuchPanel1, tcfuhrpark, false);
			if (User.Current != null)
			{
				Init();
				// An ID of 0 means no vehicle is preselected, and the form only switches to the
				// events tab.
				if (FahrzeugID != 0)
				{
					DatensatzLaden(FahrzeugID);
					// Marks every list item whose Tag equals the requested ID as selected, so the
					// search list matches the loaded record before edit mode starts.
					for (int i = 0; i < fahrzeugSuchPanel1.ActiveListView.Items.Count; i++)
					{
						if ((int)fahrzeugSuchPanel1.ActiveListView.Items[i].Tag == FahrzeugID)
						{
							fahrzeugSuchPanel1.ActiveListView.Items[i].Selected = true;
						}
					}
					fz.QueryEditmode();
					Editiermodus(true);
					tcfuhrpark.SelectedTab = tpereignisse;
					lvErinnerung.Focus();
				}
				else
				{
					tcfuhrpark.SelectedTab = tpereignisse;
				}
			}
		}

		/// <summary>
		/// Runs when editing starts: focuses the number field on the general tab and, once the
		/// vehicle has at least one recorded trip, locks the starting kilometre reading.
		/// </summary>
		protected override void AktionenBeiBearbeiten()
		{
			if (tcfuhrpark.SelectedTab == tpallgemein)
			{
				tbNr.Focus();
				tbNr.SelectAll();
			}
			if (FBToolkit.AnzahlDerFahrten(fz.ID) > 0)
			{
				tbanfkmstand.Protected = true;
			}
		}

		protected override void AktionenBeiNeu()
		{
			tcfuhrpark.SelectedTab = tpallgemein;
			tbNr.Focus();
			tbHalter.Text = user.Mandant.Firma1;
			tbVersicherungnehmer.Text = user.Mandant.Firma1;
			ucHalterAnschrift.Anschrift = user.Mandant.Anschrift;
			// Sets SelectedIndex from an ID, which is correct only if the combo's item at that
			// index is that fuel type, that is, if KraftstoffArt.GetValues lists types ordered by
			// ID from 0.
			cobKraftstoff.SelectedIndex = KraftstoffArt.Andere.ID;
			cobVorsteuerabzug.SelectedItem = VorsteuerabzugsArt.Keine;
			// A new vehicle has no ID yet to attach events or reminders to, so both lists are
			// empty and locked until it is saved.
			lvErinnerung.Items.Clear();
			lvEreigniss.Items.Clear();
			lvErinnerung.Protected = true;
			lvEreigniss.Protected = true;
			// Both driver pickers are cleared, so a new vehicle starts with no default driver of
			// either kind.
			pickerPersonal.DatensatzID = 0;
			pickerFremd.DatensatzID = 0;
			numBeginnafaMon.Value = DateTime.Now.Month;
			numBeginnafaJahr.Value = DateTime.Now.Year;
			// 72 months equals the designer's Maximum for numDauerafa, so the default is also the
			// longest period the control allows.
			numDauerafa.Value = 72m;
			tbUST.Text = FBToolkit.StdUST.ToString();
		}

		/// <summary>
		/// Creates a reminder row sized to the column count, so every SubItems index exists before
		/// UpdateItemer writes by column Index, and keeps the reminder ID in Tag for the edit and
		/// delete handlers.
		/// </summary>
		private void CreateItemer(Erinnerung Er)
		{
			ListViewItem listViewItem = new ListViewItem(new string[lvErinnerung.Columns.Count]);
			listViewItem.Tag = Er.ID;
			UpdateItemer(listViewItem, Er);
			lvErinnerung.Items.Add(listViewItem);
		}

		/// <summary>
		/// Same as CreateItemer for event rows: one empty cell per column, event ID in Tag, then
		/// filled by UpdateItemerg.
		/// </summary>
		private void CreateItemerg(Ereignis Erg)
		{
			ListViewItem listViewItem = new ListViewItem(new string[lvEreigniss.Columns.Count]);
			listViewItem.Tag = Erg.ID;
			UpdateItemerg(listViewItem, Erg);
			lvEreigniss.Items.Add(listViewItem);
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		protected override ZephirLockableDatenklasse DatensatzErstellen()
		{
			// Refreshes both lists from the vehicle still selected in the search list before the
			// blank record is returned.
			if (fahrzeugSuchPanel1.ActiveListView.SelectedItems.Count > 0)
			{
				ErinnerungenAuslesen();
				EreignisseAuslesen();
			}
			return new Fahrzeug(user);
		}

		/// <summary>
		/// Fills both lists before building the Fahrzeug for ID; the readers take the vehicle from
		/// the search list's selected item, not from ID.
		/// </summary>
		protected override ZephirLockableDatenklasse DatensatzLaden(int ID)
		{
			EreignisseAuslesen();
			ErinnerungenAuslesen();
			return new Fahrzeug(user, ID);
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:Falsche Aufrufe von System.String.Concat", Justification = "<Ausstehend>")]
		protected override void DatenÜbernehmen()
		{
			// The only validation here: an empty number throws ZephirException, which aborts the
			// copy before any field of fz has changed.
			if (string.IsNullOrEmpty(tbNr.Text))
			{
				throw new ZephirException(Sprachtools.Translate("Die Fahrzeugnummer darf nicht leer sein."));
			}
			fz.Fahrzeugnr = tbNr.Text;
			fz.Marke = tbMarke.Text;
			fz.Typ = tbTyp.Text;
			fz.Kennzeichen = tbKennzeichen.Text;
			fz.AnfangsKm = Convert.ToDecimal(tbanfkmstand.Text);
			// Stores the combo's index, not an item ID; TabAllgemeinLaden restores it the same
			// way, so reordering NutzungsArt.GetValues changes what stored values mean.
			fz.StdNutzung = cobNutzung.SelectedIndex;
			fz.KategorieID = pickkategorie.StrukturenID;
			fz.Image.ImageData = picBild.ImageData;
			fz.Personalid = pickerPersonal.DatensatzID;
			// Both driver IDs are written; the radio handlers reset the hidden picker to 0, so at
			// most one of them normally carries a driver.
			fz.Fremdid = pickerFremd.DatensatzID;
			fz.HalterName = tbHalter.Text;
			fz.AnschriftHalter.Übernehmen(ucHalterAnschrift.Anschrift);
			fz.KfzBriefnummer = tbKfzBriefnr.Text;
			fz.Fahrgestellnummer = tbFahrgestellnr.Text;
			fz.Motornummer = tbMotornr.Text;
			fz.Reifengrösse = tbReifen.Text;
			// An empty capacity or power field is replaced with "0" in the text box itself before
			// parsing, so the user sees the value that was saved.
			if (tbHubraum.Text == "")
			{
				tbHubraum.Text = Sprachtools.Translate("0");
			}
			fz.HubraumCcm = Convert.ToInt32(tbHubraum.Text);
			if (tbLeistung.Text == "")
			{
				tbLeistung.Text = Sprachtools.Translate("0");
			}
			fz.LeistungPs = Convert.ToInt32(tbLeistung.Text);
			fz.Archiviert = cbArchiv.Checked;
			fz.Listenpreis = Convert.ToDecimal(tbListenpreis.Text);
			fz.Anschaffungspreis = Convert.ToDecimal(tbAnschaffungspreis.Text);
			fz.Kraftstoff = ((KraftstoffArt)cobKraftstoff.SelectedItem).ID;
			fz.Versicherungsnehmer = tbVersicherungnehmer.Text;
			// The pickers loaded in Init are held as BasePicker; the cast through object reaches
			// the ILieferantenPicker interface and throws InvalidCastException if the loaded type
			// lacks it.
			ILieferantenPicker lieferantenPicker = (ILieferantenPicker)(object)ucLieferant;
			fz.Lieferantenid = lieferantenPicker.LieferantID;
			ILieferantenPicker lieferantenPicker2 = (ILieferantenPicker)(object)ucVersicherer;
			fz.Versichererid = lieferantenPicker2.LieferantID;
			BasePicker basePicker = ucanlage;
			fz.Anlagegutid = basePicker.DatensatzID;
			fz.UST = tbUST.Value;
			// The stored deduction value is the selected VorsteuerabzugsArt's ID converted to
			// decimal; TabDatenLaden converts it back to Int16 for GetByID.
			fz.USTVorabzug = Convert.ToDecimal(((VorsteuerabzugsArt)cobVorsteuerabzug.SelectedItem).ID);
			// The depreciation or leasing start always falls on day 1 of the chosen month; month 3
			// with year Y becomes the first of March of Y, and the designer limits keep month in
			// 1–12 and year in 1900–2050.
			fz.BeginnAfA = new ZephirDate(new DateTime((int)numBeginnafaJahr.Value, (int)numBeginnafaMon.Value, 1));
			fz.IsLeasing = rbLeasing.Checked;
			fz.DauerAfA = (int)numDauerafa.Value;
			fz.Doctext = tbDokumente.Text;
		}

		/// <summary>
		/// Rebuilds the events list for the vehicle whose ID is in the search list's first selected
		/// item, one row per matching event row.
		/// </summary>
		public void EreignisseAuslesen()
		{
			if (User.Current != null)
			{
				// Only the FROM, JOIN and WHERE part is built here; the SELECT fe.* prefix is
				// added below, so only event columns are read.
				string text = " FROM " + ergtab.TableName + " fe  join " + fztab.TableName + " f on f." + fztab.FahrzeugID.ColumnName + " = fe." + ergtab.FahrzeugID.ColumnName + " where f." + fztab.FahrzeugID.ColumnName + " = " + fahrzeugSuchPanel1.ActiveListView.SelectedItems[0].Tag;
				lvEreigniss.Items.Clear();
				dbConn = User.Current.Datenbankverbindung;
				using (IDataReaderEx dataReaderEx = dbConn.getResultReaderEx("SELECT fe.* " + text, new Parameter[0]))
				{
					while (dataReaderEx.Read())
					{
						ListViewItem item = new ListViewItem(new string[lvEreigniss.Columns.Count]);
						item.SubItems[chergBez.Index].Text = dataReaderEx.GetString(ergtab.aBezeichnung.ColumnName);
						// Events without a date get an empty cell instead of a formatted value.
						if (dataReaderEx.GetZephirDate(ergtab.DatetimeDatum.ColumnName) == null)
						{
							item.SubItems[chergdatum.Index].Text = "";
						}
						else
						{
							item.SubItems[chergdatum.Index].Text = dataReaderEx.GetString(ergtab.DatetimeDatum.ColumnName);
						}
						string @string = dataReaderEx.GetString(ergtab.aBearbeiterName.ColumnName);
						string string2 = dataReaderEx.GetString(ergtab.aBearbeiterVorname.ColumnName);
						// "Name, Vorname" is used only when both parts exist; otherwise the two
						// are concatenated, which yields whichever part is present or an empty
						// cell.
						if (@string != "" && string2 != "")
						{
							item.SubItems[chergBearbeiter.Index].Text = Sprachtools.Translate("{0}, {1}", @string, string2);
						}
						else
						{
							item.SubItems[chergBearbeiter.Index].Text = @string + string2;
						}
						item.SubItems[chergKosten.Index].Text = dataReaderEx.GetString(ergtab.fpKosten.ColumnName) + FBToolkit.GetWährung();
						item.SubItems[chBeleg.Index].Text = dataReaderEx.GetString(ergtab.aBelegNr.ColumnName);
						// The tax rate is shown with one decimal, so a rate of 19 shows as 19.0
						// plus a percent sign in the current culture's format.
						item.SubItems[chUST.Index].Text = Sprachtools.Translate("{0}%", dataReaderEx.GetDecimal(ergtab.fpUST.ColumnName).ToString("n1"));
						// The event's primary key goes into Tag; the edit and delete handlers cast
						// it back to int to load the Ereignis.
						item.Tag = dataReaderEx.GetInt32(ergtab.FahrzeugEreignisseID.ColumnName);
						lvEreigniss.Items.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Wraps event creation and loading for the handlers below; the result is cast back to
		/// Ereignis there.
		/// </summary>
		protected ZephirDatenklasse EreignissErstellen(Fahrzeug Fz)
		{
			return new Ereignis(Fz);
		}

		protected ZephirDatenklasse EreignissLaden(Fahrzeug Fz, int Id)
		{
			return new Ereignis(Fz, Id);
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:Falsche Aufrufe von System.String.Concat", Justification = "<Ausstehend>")]
		public void ErinnerungenAuslesen()
		{
			if (User.Current != null)
			{
				string text = " FROM " + eritab.TableName + " fe  join " + fztab.TableName + " f on f." + fztab.FahrzeugID.ColumnName + " = fe." + eritab.FahrzeugID.ColumnName + " where f." + fztab.FahrzeugID.ColumnName + " = " + fahrzeugSuchPanel1.ActiveListView.SelectedItems[0].Tag;
				lvErinnerung.Items.Clear();
				dbConn = User.Current.Datenbankverbindung;
				using (IDataReaderEx dataReaderEx = dbConn.getResultReaderEx("SELECT fe.* " + text, new Parameter[0]))
				{
					while (dataReaderEx.Read())
					{
						ListViewItem item = new ListViewItem(new string[lvErinnerung.Columns.Count]);
						item.SubItems[cheribez.Index].Text = dataReaderEx.GetString(eritab.aErinnerung.ColumnName);
						// A stored reminder date that parses to DateTime.MinValue counts as unset
						// and is shown empty.
						if (Convert.ToDateTime(dataReaderEx.GetString(eritab.dateErinnerungsdatum.ColumnName)) == DateTime.MinValue)
						{
							item.SubItems[cheriDatum.Index].Text = "";
						}
						else
						{
							item.SubItems[cheriDatum.Index].Text = dataReaderEx.GetString(eritab.dateErinnerungsdatum.ColumnName);
						}
						item.SubItems[cheriKmStand.Index].Text = dataReaderEx.GetString(eritab.fpKmStand.ColumnName);
						// A kilometre reading of exactly "0" means the reminder has no kilometre
						// trigger and the cell is cleared.
						if (item.SubItems[cheriKmStand.Index].Text == "0")
						{
							item.SubItems[cheriKmStand.Index].Text = "";
						}
						// The type column shows the name of the ErinnerungsArt found by the stored
						// Int16 ID.
						item.SubItems[cheriart.Index].Text = ErinnerungsArt.GetByID(dataReaderEx.GetInt16(eritab.eArt.ColumnName)).Bezeichnung;
						item.Tag = dataReaderEx.GetInt32(eritab.FahrzeugErinnerungID.ColumnName);
						lvErinnerung.Items.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Wrappers used by the reminder handlers to create a new reminder for a vehicle or load
		/// one by ID.
		/// </summary>
		protected Erinnerung ErinnerungErstellen(Fahrzeug Fz)
		{
			return new Erinnerung(Fz);
		}

		protected Erinnerung ErinnerungLaden(Fahrzeug Fz, int ID)
		{
			return new Erinnerung(Fz, ID);
		}

		/// <summary>
		/// Registers one loader per tab, subscribes to the search list, fills the combos and loads
		/// three pickers from other modules by type name.
		/// </summary>
		private void Init()
		{
			base.TabLoader.Add(tpallgemein, TabAllgemeinLaden);
			base.TabLoader.Add(tpdokumente, TabDokumenteLaden);
			base.TabLoader.Add(tpdaten, TabDatenLaden);
			base.TabLoader.Add(tpereignisse, TabEreignisseLaden);
			// Selection changes in the search list reach the base class handler, and activating an
			// item starts editing.
			fahrzeugSuchPanel1.ActiveListView.SelectedIndexChanged += ActiveListView_SelectedIndexChanged;
			fahrzeugSuchPanel1.ActiveListView.ItemActivate += ActiveListView_ItemActivate;
			pickkategorie.StrukturTyp = StrukturTyp.Nutzungskategorien;
			pickkategorie.User = user;
			cobKraftstoff.Items.AddRange(KraftstoffArt.GetValues());
			cobNutzung.Items.AddRange(NutzungsArt.GetValues());
			DocPfad docPfad = new DocPfad(user);
			docControl1.Initialize("fahrzeugdokumente", 1, docPfad.Allgemein);
			// Preselects the first search result when the list is not empty, so a vehicle is shown
			// on open.
			if (fahrzeugSuchPanel1.ActiveListView.Items.Count > 0)
			{
				fahrzeugSuchPanel1.ActiveListView.SelectNextItem();
			}
			// The supplier picker comes from the WaWi module at runtime; if it cannot be created,
			// Init throws and the form is not usable.
			ucLieferant = (BasePicker)ObjectSupport.ObjectLoader(Dlls.WaWi, "WaWi.Geschäftspartner.LieferantenPicker");
			if (ucLieferant == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Der LieferantenPicker konnte nicht geladen werden."));
			}
			// The loaded picker takes the designer dummy's place; it starts protected, and its
			// ContentChanged marks the record modified.
			ObjectSupport.SwapControls(ucDummy, ucLieferant);
			ucLieferant.Protected = true;
			ucLieferant.ContentChanged += ucDummy_ContentChanged;
			// The asset picker is loaded from the asset-accounting module and swapped in the same
			// way.
			ucanlage = (BasePicker)ObjectSupport.ObjectLoader(Dlls.AnlagenBuchhaltung, "AnlagenBuchhaltung.AnlagenGüter.AnlagengutPicker");
			if (ucanlage == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Der AnlagegutPicker konnte nicht geladen werden."));
			}
			ObjectSupport.SwapControls(ucAnlageDummy, ucanlage);
			ucanlage.Protected = true;
			ucanlage.ContentChanged += ucDummy_ContentChanged;
			// The insurer uses a second instance of the same supplier picker type, swapped into
			// the insurer dummy's place.
			ucVersicherer = (BasePicker)ObjectSupport.ObjectLoader(Dlls.WaWi, "WaWi.Geschäftspartner.LieferantenPicker");
			if (ucVersicherer == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Der LieferantenPicker konnte nicht geladen werden."));
			}
			ObjectSupport.SwapControls(ucVersichererDummy, ucVersicherer);
			ucVersicherer.Protected = true;
			ucVersicherer.ContentChanged += ucDummy_ContentChanged;
			cobVorsteuerabzug.Items.AddRange(VorsteuerabzugsArt.GetValues());
			ucHalterAnschrift.User = user;
			lbKennzeichen.Text = Sprachtools.TranslateDom(Domain.Logistik, "Kennzeichen");
		}

		/// <summary>
		/// Before the base delete, counts documents filed under the vehicle ID; if any exist, the
		/// user must confirm with Yes, which empties the document store for that ID, while No or
		/// Cancel stops the deletion entirely.
		/// </summary>
		protected override void Löschen()
		{
			if (dbConn.gettext("select count(*) from " + doctab.TableName + " where " + doctab.DokumentenID.ColumnName + " = " + fz.ID, new Parameter[0]) != "0")
			{
				int num = Convert.ToInt32(dbConn.gettext("select count(*) from " + doctab.TableName + " where " + doctab.DokumentenID.ColumnName + " = " + fz.ID, new Parameter[0]));
				// The count only chooses the wording: more than one gets the plural text with the
				// number, exactly one the singular text.
				if (num > 1)
				{
					if (MessageBox.Show(this, Sprachtools.Translate("Es sind noch {0} Dokumente vorhanden diese werden gelöscht.\nMöchten Sie fortfahren?", num), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
					{
						docControl1.Activate(fz.ID, string.Empty);
						docControl1.KillColumn(fz.ID);
					}
					else
					{
						return;
					}
				}
				else if (MessageBox.Show(this, Sprachtools.Translate("Es ist noch 1 Dokument vorhanden dieses wird gelöscht.\nMöchten Sie fortfahren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
				{
					docControl1.Activate(fz.ID, string.Empty);
					docControl1.KillColumn(fz.ID);
				}
				else
				{
					return;
				}
			}
			base.Löschen();
		}

		/// <summary>
		/// Saves through the base class, then finishes any document work queued for a new vehicle
		/// and refreshes the search when the archive state no longer matches the search filter.
		/// </summary>
		protected override bool Speichern()
		{
			bool num = base.Speichern();
			// The flag is cleared before the control is reactivated, and only after a successful
			// save, so documents gathered under TempID are bound once.
			if (num && fz.Doccontrolländern)
			{
				fz.Doccontrolländern = false;
				docControl1.Activate(Convert.ToInt32(fz.TempID), fz.TempID);
			}
			// True exactly when the archive flag and the panel's archive-inclusion setting differ;
			// the search is rerun and edit mode ends, so the list reflects the new archive state.
			if ((fz.Archiviert && !fahrzeugSuchPanel1.ArchivEinbeziehen) || (!fz.Archiviert && fahrzeugSuchPanel1.ArchivEinbeziehen))
			{
				fahrzeugSuchPanel1.SucheBeginnen();
				Editiermodus(false);
			}
			return num;
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		private void TabAllgemeinLaden()
		{
			if (fz == null)
			{
				return;
			}
			cbArchiv.Checked = fz.Archiviert;
			tbNr.Text = fz.Fahrzeugnr;
			tbanfkmstand.Text = fz.AnfangsKm.ToString();
			tbKmStand.Text = fz.KmStandAkt.ToString();
			tbMarke.Text = fz.Marke;
			tbTyp.Text = fz.Typ;
			tbKennzeichen.Text = fz.Kennzeichen;
			tbHalter.Text = fz.HalterName;
			ucHalterAnschrift.Anschrift = fz.AnschriftHalter;
			laWährung1.Text = fz.Währung;
			laWährung2.Text = fz.Währung;
			picBild.ImageData = fz.Image.ImageData;
			pickkategorie.StrukturenID = fz.KategorieID;
			cobNutzung.SelectedIndex = fz.StdNutzung;
			// -1 means no driver of that kind. When both IDs are set, the external picker is
			// handled last, so its radio button ends up checked.
			if (fz.Personalid != -1)
			{
				pickerPersonal.PersID = fz.Personalid;
				rbPersonal.Checked = true;
			}
			if (fz.Fremdid != -1)
			{
				pickerFremd.DatensatzID = fz.Fremdid;
				rbLeiharbeiter.Checked = true;
			}
			fahrzeugSuchPanel1.ActiveListView.Focus();
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		private void TabDatenLaden()
		{
			if (fz == null)
			{
				return;
			}
			tbKfzBriefnr.Text = fz.KfzBriefnummer;
			tbFahrgestellnr.Text = fz.Fahrgestellnummer;
			tbMotornr.Text = fz.Motornummer;
			tbReifen.Text = fz.Reifengrösse;
			tbHubraum.Text = fz.HubraumCcm.ToString();
			tbLeistung.Text = fz.LeistungPs.ToString();
			tbVersicherungnehmer.Text = fz.Versicherungsnehmer;
			tbListenpreis.Text = fz.Listenpreis.ToString();
			tbAnschaffungspreis.Text = fz.Anschaffungspreis.ToString();
			cobKraftstoff.SelectedItem = KraftstoffArt.GetByID(fz.Kraftstoff);
			// The combo text is set to the selected item's text so the shown caption matches the
			// selection.
			cobKraftstoff.Text = cobKraftstoff.SelectedItem.ToString();
			tbUST.Value = fz.UST;
			cobVorsteuerabzug.SelectedItem = VorsteuerabzugsArt.GetByID(Convert.ToInt16(fz.USTVorabzug));
			cobVorsteuerabzug.Text = cobVorsteuerabzug.SelectedItem.ToString();
			numBeginnafaMon.Value = ((fz.BeginnAfA != null) ? fz.BeginnAfA.Date.Month : DateTime.Now.Month);
			numBeginnafaJahr.Value = ((fz.BeginnAfA != null) ? fz.BeginnAfA.Date.Year : DateTime.Now.Year);
			rbLeasing.Checked = fz.IsLeasing;
			rbKauf.Checked = !fz.IsLeasing;
			numDauerafa.Value = fz.DauerAfA;
			// The asset, supplier and insurer pickers are set last, through the same interface
			// casts DatenÜbernehmen uses.
			ucanlage.DatensatzID = fz.Anlagegutid;
			((ILieferantenPicker)(object)ucLieferant).LieferantID = fz.Lieferantenid;
			((ILieferantenPicker)(object)ucVersicherer).VersichererID = fz.Versichererid;
			fahrzeugSuchPanel1.ActiveListView.Focus();
		}

		/// <summary>
		/// Opens the document control for the vehicle. A new vehicle with ID 0 gets a provisional
		/// ID, stored in TempID, so documents can be attached before the first save.
		/// </summary>
		private void TabDokumenteLaden()
		{
			if (fz != null)
			{
				DocPfad docPfad = new DocPfad(User.Current);
				int num = fz.ID;
				if (num == 0 && fz.IsNew)
				{
					// This is MySQL syntax; index 10 of the returned row is the table's
					// Auto_increment value, which is taken as the ID the unsaved vehicle is
					// expected to get.
					IList singleRow = User.Current.Datenbankverbindung.getSingleRow("SHOW TABLE STATUS LIKE 'fahrzeug'", new Parameter[0]);
					if (singleRow != null && singleRow.Count > 0)
					{
						num = Convert.ToInt32(singleRow[10]);
						fz.TempID = num.ToString();
					}
				}
				// num is the real ID, the provisional ID, or 0 when the status row is missing.
				docControl1.Activate(num, num.ToString());
				tbDokumente.Text = fz.Doctext;
				fahrzeugSuchPanel1.ActiveListView.Focus();
			}
		}

		/// <summary>
		/// The events tab's lists are filled when the record is loaded, so this loader only returns
		/// focus to the search list.
		/// </summary>
		private void TabEreignisseLaden()
		{
			if (fz != null)
			{
				fahrzeugSuchPanel1.ActiveListView.Focus();
			}
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:Falsche Aufrufe von System.String.Concat", Justification = "<Ausstehend>")]
		private void UpdateItemer(ListViewItem Lvi, Erinnerung Er)
		{
			Lvi.SubItems[cheriart.Index].Text = Er.art.Bezeichnung;
			Lvi.SubItems[cheribez.Index].Text = Er.erinnerung;
			if (Er.datum != null)
			{
				Lvi.SubItems[cheriDatum.Index].Text = Er.datum.Date.ToString();
			}
			else
			{
				Lvi.SubItems[cheriDatum.Index].Text = "";
			}
			if (Er.kmStand > 0m)
			{
				Lvi.SubItems[cheriKmStand.Index].Text = Er.kmStand.ToString();
			}
			else
			{
				Lvi.SubItems[cheriKmStand.Index].Text = "";
			}
		}

		/// <summary>
		/// Refreshes an event row from the object; costs of 0 or less leave the cell empty, and the
		/// tax rate uses the decimal's default ToString.
		/// </summary>
		private void UpdateItemerg(ListViewItem Lvi, Ereignis Erg)
		{
			if (Erg.BearbeiterName != "" && Erg.BearbeiterVorname != "")
			{
				Lvi.SubItems[chergBearbeiter.Index].Text = Sprachtools.Translate("{0}, {1}", Erg.BearbeiterName, Erg.BearbeiterVorname);
			}
			else
			{
				Lvi.SubItems[chergBearbeiter.Index].Text = Erg.BearbeiterName + Erg.BearbeiterVorname;
			}
			Lvi.SubItems[chergBez.Index].Text = Erg.Bezeichnung;
			Lvi.SubItems[chBeleg.Index].Text = Erg.BelegNr;
			Lvi.SubItems[chUST.Index].Text = Sprachtools.Translate("{0}%", Erg.UST.ToString());
			if (Erg.Datum != null)
			{
				Lvi.SubItems[chergdatum.Index].Text = Erg.Datum.Date.ToString();
			}
			else
			{
				Lvi.SubItems[chergdatum.Index].Text = "";
			}
			if (Erg.Kosten > 0m)
			{
				Lvi.SubItems[chergKosten.Index].Text = Erg.Kosten.ToString() + FBToolkit.GetWährung();
			}
			else
			{
				Lvi.SubItems[chergKosten.Index].Text = "";
			}
		}

		/// <summary>
		/// Updates the search list row for the current vehicle through the panel.
		/// </summary>
		protected override void UpdateListViewItem(ListViewItem Item)
		{
			fahrzeugSuchPanel1.UpdateListView(Item, fz);
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		protected override void Verwerfen()
		{
			// The && chain makes the count query run only for new vehicles that got a TempID on
			// the documents tab.
			if (fz.IsNew && fz.TempID != null && dbConn.gettext("select count(*) from " + doctab.TableName + " where " + doctab.DokumentenID.ColumnName + " = " + fz.TempID, new Parameter[0]) != "0")
			{
				int num = Convert.ToInt32(dbConn.gettext("select count(*) from " + doctab.TableName + " where " + doctab.DokumentenID.ColumnName + " = " + fz.TempID, new Parameter[0]));
				if (num > 1)
				{
					if (MessageBox.Show(this, Sprachtools.Translate("Es sind noch {0} Dokumente vorhanden diese werden gelöscht.\nMöchten Sie fortfahren?", num), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
					{
						docControl1.Activate(Convert.ToInt32(fz.TempID), string.Empty);
						docControl1.KillColumn(Convert.ToInt32(fz.TempID));
					}
					else
					{
						return;
					}
				}
				else if (MessageBox.Show(this, Sprachtools.Translate("Es ist noch 1 Dokument vorhanden dieses wird gelöscht.\nMöchten Sie fortfahren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
				{
					docControl1.Activate(Convert.ToInt32(fz.TempID), string.Empty);
					docControl1.KillColumn(Convert.ToInt32(fz.TempID));
				}
				else
				{
					return;
				}
			}
			base.Verwerfen();
		}

		/// <summary>
		/// Activating a search-list item starts editing only while the edit button is enabled, so
		/// protected or locked states are respected.
		/// </summary>
		private void ActiveListView_ItemActivate(object sender, EventArgs e)
		{
			if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		/// <summary>
		/// Both radio buttons use this handler; for leasing, the price label means the special
		/// payment and the start label means the leasing start.
		/// </summary>
		private void LeasingKauf_CheckedChanged(object sender, EventArgs e)
		{
			if (rbKauf.Checked)
			{
				lbAnschaffungspreis.Text = Sprachtools.Translate("Anschaffungspreis inkl.");
				lbBeginnAfA.Text = Sprachtools.Translate("Beginn AfA (Monat / Jahr)");
			}
			else if (rbLeasing.Checked)
			{
				lbAnschaffungspreis.Text = Sprachtools.Translate("Sonderzahlung inkl.");
				lbBeginnAfA.Text = Sprachtools.Translate("Beginn Leasing (Monat / Jahr)");
			}
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		private void lvEreigniss_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// Stops only when the form is not in edit mode and the edit button is disabled; either
			// one alone lets the change go ahead.
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			// Loads the event fresh from the database by the row's Tag; only on OK is it saved and
			// the row rewritten, and Cancel leaves both unchanged.
			Ereignis ereignis = (Ereignis)EreignissLaden(fz, (int)e.Item.Tag);
			using (EreignisDialog ereignisDialog = new EreignisDialog(ereignis, false))
			{
				if (ereignisDialog.ShowDialog(this) == DialogResult.OK)
				{
					ereignis.Save();
					UpdateItemerg(e.Item, ereignis);
				}
			}
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		private void lvEreigniss_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			Ereignis ereignis = (Ereignis)EreignissErstellen(fz);
			// The new event is linked to the current vehicle's ID and starts with the default tax
			// rate.
			ereignis.Fahrzeugid = fz.ID;
			ereignis.UST = FBToolkit.StdUST;
			using (EreignisDialog ereignisDialog = new EreignisDialog(ereignis, true))
			{
				if (ereignisDialog.ShowDialog(this) == DialogResult.OK)
				{
					ereignis.Save();
					CreateItemerg(ereignis);
				}
			}
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		private void lvEreigniss_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			// The event is loaded before the confirmation, so a missing ID fails before the
			// question is asked.
			Ereignis ereignis = (Ereignis)EreignissLaden(fz, (int)e.Item.Tag);
			if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie dieses Ereigniss wirklich löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
			{
				return;
			}
			try
			{
				// The row is removed only after Delete succeeds; an ApplicationException keeps the
				// row and is reported through ZephirEvents.
				ereignis.Delete();
				e.Item.Remove();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		private void lvErinnerung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			// Loads the reminder by the row's Tag; on OK it is saved and the row refreshed in
			// place.
			Erinnerung erinnerung = ErinnerungLaden(fz, (int)e.Item.Tag);
			using (ErinnerungsDlg erinnerungsDlg = new ErinnerungsDlg(erinnerung, false))
			{
				if (erinnerungsDlg.ShowDialog(this) == DialogResult.OK)
				{
					erinnerung.Save();
					UpdateItemer(e.Item, erinnerung);
				}
			}
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		private void lvErinnerung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			Erinnerung erinnerung = ErinnerungErstellen(fz);
			// The new reminder is bound to the current vehicle's ID before the dialog opens.
			erinnerung.fahrzeugID = fz.ID;
			using (ErinnerungsDlg erinnerungsDlg = new ErinnerungsDlg(erinnerung, true))
			{
				if (erinnerungsDlg.ShowDialog(this) == DialogResult.OK)
				{
					erinnerung.Save();
					CreateItemer(erinnerung);
				}
			}
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Literale nicht als lokalisierte Parameter übergeben", Justification = "<Ausstehend>")]
		private void lvErinnerung_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			Erinnerung erinnerung = ErinnerungLaden(fz, (int)e.Item.Tag);
			if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie diese Erinnerung wirklich löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
			{
				return;
			}
			try
			{
				// As with events, the row disappears only after a successful delete, and an
				// ApplicationException is reported instead.
				erinnerung.Delete();
				e.Item.Remove();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Switching to an external driver hides the staff picker and resets its ID to 0, so
		/// DatenÜbernehmen does not keep an old staff driver.
		/// </summary>
		private void rbLeiharbeiter_CheckedChanged(object sender, EventArgs e)
		{
			if (rbLeiharbeiter.Checked)
			{
				pickerPersonal.Visible = false;
				pickerPersonal.DatensatzID = 0;
				pickerFremd.Visible = true;
			}
		}

		/// <summary>
		/// The mirror case: choosing staff hides the external picker and resets its ID to 0.
		/// </summary>
		private void rbPersonal_CheckedChanged(object sender, EventArgs e)
		{
			if (rbPersonal.Checked)
			{
				pickerFremd.Visible = false;
				pickerFremd.DatensatzID = 0;
				pickerPersonal.Visible = true;
			}
		}

		/// <summary>
		/// Characters between '`' and '{' are the ASCII lowercase letters a to z; each is inserted
		/// as its uppercase form, for example 'b' becomes "B", and the original key is swallowed.
		/// </summary>
		private void tbKennzeichen_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar > '`' && e.KeyChar < '{')
			{
				tbKennzeichen.SelectedText = e.KeyChar.ToString().ToUpper();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Button states depend on the visible tab, so they are recomputed after each switch.
		/// </summary>
		private void tcfuhrpark_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// A picker change marks the record modified only in edit mode and not while the base class
		/// reports loading, so filling the form does not count as an edit.
		/// </summary>
		private void ucDummy_ContentChanged(object sender, EventArgs e)
		{
			if (!base.IsLoading && editiermodus)
			{
				Datensatz.SetModified();
				UpdateButtons();
			}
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
		/// Builds the designer layout: the search panel beside a tab control with the general,
		/// data, events and documents pages, the placeholder pickers that Init replaces, and the
		/// list, radio, key and tab events wired to this form's handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Logistik.Fuhrpark.FuhrparkFormular));
			this.tcfuhrpark = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpallgemein = new System.Windows.Forms.TabPage();
			this.gbStdFahrer = new System.Windows.Forms.GroupBox();
			this.lanutzung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobNutzung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lbKategorie = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.rbLeiharbeiter = new System.Windows.Forms.RadioButton();
			this.rbPersonal = new System.Windows.Forms.RadioButton();
			this.pickerFremd = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
			this.pickerPersonal = new PersonalModul.PersonalPicker();
			this.pickkategorie = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbHalter = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbKmStand = new System.Windows.Forms.TextBox();
			this.tbanfkmstand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbKennzeichen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbTyp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbMarke = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laHalter = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.ucHalterAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
			this.picBild = new WindowsControlLibrary.SpecialControls.PictureHolder();
			this.lbAktKmStd = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbAnfangKm = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbKennzeichen = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMarke = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tpdaten = new System.Windows.Forms.TabPage();
			this.gbKosten = new System.Windows.Forms.GroupBox();
			this.cobVorsteuerabzug = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lbUST = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbVorsteuer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.numDauerafa = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.lbDauer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbSlash = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.numBeginnafaJahr = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.lbBeginnAfA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.numBeginnafaMon = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.laProzent = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbUST = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.rbLeasing = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbKauf = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.laWährung1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAnschaffungspreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lbAnschaffungspreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbListenpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lbListenpreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laWährung2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ucVersichererDummy = new WindowsControlLibrary.Base.BasePicker();
			this.ucVersicherer = new WindowsControlLibrary.Base.BasePicker();
			this.laVersicherer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAnlagegut = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAnlageDummy = new WindowsControlLibrary.Base.BasePicker();
			this.lbLieferant = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucLieferant = new WindowsControlLibrary.Base.BasePicker();
			this.ucDummy = new WindowsControlLibrary.Base.BasePicker();
			this.cobKraftstoff = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbHubraum = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.lbKraftstoff = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbHubraum = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbReifen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lbReifen = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMotornr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lbMotornr = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbFahrgestellnr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lbFahrgestellnr = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKfzBriefnr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lbKfzBrief = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVersicherungnehmer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lbVersicherungsnehmer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbLeistung = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.lbLeistung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucanlage = new WindowsControlLibrary.Base.BasePicker();
			this.tpereignisse = new System.Windows.Forms.TabPage();
			this.gbErinnerung = new System.Windows.Forms.GroupBox();
			this.lvErinnerung = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.cheribez = new System.Windows.Forms.ColumnHeader();
			this.cheriDatum = new System.Windows.Forms.ColumnHeader();
			this.cheriKmStand = new System.Windows.Forms.ColumnHeader();
			this.cheriart = new System.Windows.Forms.ColumnHeader();
			this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvEreigniss = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chergBez = new System.Windows.Forms.ColumnHeader();
			this.chergBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chergdatum = new System.Windows.Forms.ColumnHeader();
			this.chergKosten = new System.Windows.Forms.ColumnHeader();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chUST = new System.Windows.Forms.ColumnHeader();
			this.tpdokumente = new System.Windows.Forms.TabPage();
			this.gbDokumente = new System.Windows.Forms.GroupBox();
			this.docControl1 = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
			this.tbDokumente = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.fahrzeugSuchPanel1 = new Logistik.Fuhrpark.FahrzeugSuchPanel();
			this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tcfuhrpark.SuspendLayout();
			this.tpallgemein.SuspendLayout();
			this.gbStdFahrer.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tpdaten.SuspendLayout();
			this.gbKosten.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDauerafa)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBeginnafaJahr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBeginnafaMon)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.tpereignisse.SuspendLayout();
			this.gbErinnerung.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpdokumente.SuspendLayout();
			this.gbDokumente.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(320, 544);
			this.buAbbrechen.TabIndex = 3;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(componentResourceManager.GetObject("imageList.ImageStream")));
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
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(400, 544);
			this.buErweitern.TabIndex = 4;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(240, 544);
			this.buOK.TabIndex = 2;
			// 
			// tcfuhrpark
			// 
			this.tcfuhrpark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcfuhrpark.ControlGuid = new System.Guid("c99017a2-6067-40e3-9797-1c6813ff1ba0");
			this.tcfuhrpark.Controls.Add(this.tpallgemein);
			this.tcfuhrpark.Controls.Add(this.tpdaten);
			this.tcfuhrpark.Controls.Add(this.tpereignisse);
			this.tcfuhrpark.Controls.Add(this.tpdokumente);
			this.tcfuhrpark.Location = new System.Drawing.Point(440, 48);
			this.tcfuhrpark.Name = "tcfuhrpark";
			this.tcfuhrpark.SelectedIndex = 0;
			this.tcfuhrpark.Size = new System.Drawing.Size(448, 553);
			this.tcfuhrpark.TabIndex = 1;
			this.tcfuhrpark.SelectedIndexChanged += new System.EventHandler(this.tcfuhrpark_SelectedIndexChanged);
			// 
			// tpallgemein
			// 
			this.tpallgemein.Controls.Add(this.gbStdFahrer);
			this.tpallgemein.Controls.Add(this.groupBox2);
			this.tpallgemein.Location = new System.Drawing.Point(4, 24);
			this.tpallgemein.Name = "tpallgemein";
			this.tpallgemein.Size = new System.Drawing.Size(440, 525);
			this.tpallgemein.TabIndex = 1;
			this.tpallgemein.Text = "Fahrzeug";
			// 
			// gbStdFahrer
			// 
			this.gbStdFahrer.Controls.Add(this.lanutzung);
			this.gbStdFahrer.Controls.Add(this.cobNutzung);
			this.gbStdFahrer.Controls.Add(this.lbKategorie);
			this.gbStdFahrer.Controls.Add(this.rbLeiharbeiter);
			this.gbStdFahrer.Controls.Add(this.rbPersonal);
			this.gbStdFahrer.Controls.Add(this.pickerFremd);
			this.gbStdFahrer.Controls.Add(this.pickerPersonal);
			this.gbStdFahrer.Controls.Add(this.pickkategorie);
			this.gbStdFahrer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbStdFahrer.Location = new System.Drawing.Point(0, 387);
			this.gbStdFahrer.Name = "gbStdFahrer";
			this.gbStdFahrer.Size = new System.Drawing.Size(440, 138);
			this.gbStdFahrer.TabIndex = 234;
			this.gbStdFahrer.TabStop = false;
			this.toolTip.SetToolTip(this.gbStdFahrer, "Hier kann ein Fahrer gewählt werden der bei einer neuen Fahrt vorgeschlagen wird" +
					".");
			// 
			// lanutzung
			// 
			this.lanutzung.Location = new System.Drawing.Point(8, 48);
			this.lanutzung.Name = "lanutzung";
			this.lanutzung.Size = new System.Drawing.Size(120, 24);
			this.lanutzung.TabIndex = 214;
			this.lanutzung.Text = "Standard Nutzung";
			this.lanutzung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobNutzung
			// 
			this.cobNutzung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobNutzung.Location = new System.Drawing.Point(136, 48);
			this.cobNutzung.Name = "cobNutzung";
			this.cobNutzung.SelectedID = 0;
			this.cobNutzung.Size = new System.Drawing.Size(296, 23);
			this.cobNutzung.TabIndex = 213;
			// 
			// lbKategorie
			// 
			this.lbKategorie.Location = new System.Drawing.Point(8, 16);
			this.lbKategorie.Name = "lbKategorie";
			this.lbKategorie.Size = new System.Drawing.Size(120, 24);
			this.lbKategorie.TabIndex = 212;
			this.lbKategorie.Text = "Standard Kategorie";
			this.lbKategorie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rbLeiharbeiter
			// 
			this.rbLeiharbeiter.Location = new System.Drawing.Point(8, 104);
			this.rbLeiharbeiter.Name = "rbLeiharbeiter";
			this.rbLeiharbeiter.Size = new System.Drawing.Size(415, 24);
			this.rbLeiharbeiter.TabIndex = 38;
			this.rbLeiharbeiter.Text = "Fahrer ist Fremdpersonal";
			this.rbLeiharbeiter.CheckedChanged += new System.EventHandler(this.rbLeiharbeiter_CheckedChanged);
			// 
			// rbPersonal
			// 
			this.rbPersonal.Checked = true;
			this.rbPersonal.Location = new System.Drawing.Point(8, 78);
			this.rbPersonal.Name = "rbPersonal";
			this.rbPersonal.Size = new System.Drawing.Size(181, 24);
			this.rbPersonal.TabIndex = 37;
			this.rbPersonal.TabStop = true;
			this.rbPersonal.Text = "Fahrer ist Personal";
			this.rbPersonal.CheckedChanged += new System.EventHandler(this.rbPersonal_CheckedChanged);
			// 
			// pickerFremd
			// 
			this.pickerFremd.Leiharbeiter = null;
			this.pickerFremd.Location = new System.Drawing.Point(195, 81);
			this.pickerFremd.Name = "pickerFremd";
			this.pickerFremd.Size = new System.Drawing.Size(237, 21);
			this.pickerFremd.TabIndex = 39;
			this.pickerFremd.Visible = false;
			// 
			// pickerPersonal
			// 
			this.pickerPersonal.BewerberAusblenden = false;
			this.pickerPersonal.Location = new System.Drawing.Point(195, 81);
			this.pickerPersonal.Mitarbeiter = null;
			this.pickerPersonal.Name = "pickerPersonal";
			this.pickerPersonal.Size = new System.Drawing.Size(237, 21);
			this.pickerPersonal.TabIndex = 2;
			// 
			// pickkategorie
			// 
			this.pickkategorie.Location = new System.Drawing.Point(136, 18);
			this.pickkategorie.Name = "pickkategorie";
			this.pickkategorie.Protected = false;
			this.pickkategorie.Size = new System.Drawing.Size(296, 24);
			this.pickkategorie.TabIndex = 207;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbArchiv);
			this.groupBox2.Controls.Add(this.tbHalter);
			this.groupBox2.Controls.Add(this.tbKmStand);
			this.groupBox2.Controls.Add(this.tbanfkmstand);
			this.groupBox2.Controls.Add(this.tbKennzeichen);
			this.groupBox2.Controls.Add(this.tbTyp);
			this.groupBox2.Controls.Add(this.tbMarke);
			this.groupBox2.Controls.Add(this.tbNr);
			this.groupBox2.Controls.Add(this.laHalter);
			this.groupBox2.Controls.Add(this.groupBox4);
			this.groupBox2.Controls.Add(this.picBild);
			this.groupBox2.Controls.Add(this.lbAktKmStd);
			this.groupBox2.Controls.Add(this.lbAnfangKm);
			this.groupBox2.Controls.Add(this.lbKennzeichen);
			this.groupBox2.Controls.Add(this.lbTyp);
			this.groupBox2.Controls.Add(this.lbMarke);
			this.groupBox2.Controls.Add(this.lbNr);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(440, 387);
			this.groupBox2.TabIndex = 207;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Allgemein";
			// 
			// tbHalter
			// 
			this.tbHalter.BackColor = System.Drawing.Color.Beige;
			this.tbHalter.Location = new System.Drawing.Point(136, 217);
			this.tbHalter.MaxLength = 32767;
			this.tbHalter.Name = "tbHalter";
			this.tbHalter.Size = new System.Drawing.Size(296, 21);
			this.tbHalter.TabIndex = 224;
			// 
			// tbKmStand
			// 
			this.tbKmStand.BackColor = System.Drawing.Color.Beige;
			this.tbKmStand.Location = new System.Drawing.Point(136, 185);
			this.tbKmStand.Name = "tbKmStand";
			this.tbKmStand.ReadOnly = true;
			this.tbKmStand.Size = new System.Drawing.Size(104, 21);
			this.tbKmStand.TabIndex = 221;
			// 
			// tbanfkmstand
			// 
			this.tbanfkmstand.Location = new System.Drawing.Point(136, 155);
			this.tbanfkmstand.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbanfkmstand.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbanfkmstand.Name = "tbanfkmstand";
			this.tbanfkmstand.Size = new System.Drawing.Size(104, 21);
			this.tbanfkmstand.TabIndex = 218;
			this.tbanfkmstand.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.tbanfkmstand.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbKennzeichen
			// 
			this.tbKennzeichen.BackColor = System.Drawing.Color.Beige;
			this.tbKennzeichen.Location = new System.Drawing.Point(136, 125);
			this.tbKennzeichen.MaxLength = 32767;
			this.tbKennzeichen.Name = "tbKennzeichen";
			this.tbKennzeichen.Size = new System.Drawing.Size(144, 21);
			this.tbKennzeichen.TabIndex = 214;
			this.tbKennzeichen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKennzeichen_KeyPress);
			// 
			// tbTyp
			// 
			this.tbTyp.BackColor = System.Drawing.Color.Beige;
			this.tbTyp.Location = new System.Drawing.Point(136, 93);
			this.tbTyp.MaxLength = 32767;
			this.tbTyp.Name = "tbTyp";
			this.tbTyp.Size = new System.Drawing.Size(144, 21);
			this.tbTyp.TabIndex = 212;
			// 
			// tbMarke
			// 
			this.tbMarke.BackColor = System.Drawing.Color.Beige;
			this.tbMarke.Location = new System.Drawing.Point(136, 61);
			this.tbMarke.MaxLength = 32767;
			this.tbMarke.Name = "tbMarke";
			this.tbMarke.Size = new System.Drawing.Size(144, 21);
			this.tbMarke.TabIndex = 210;
			// 
			// tbNr
			// 
			this.tbNr.BackColor = System.Drawing.Color.Beige;
			this.tbNr.Location = new System.Drawing.Point(136, 29);
			this.tbNr.MaxLength = 32767;
			this.tbNr.Name = "tbNr";
			this.tbNr.Size = new System.Drawing.Size(96, 21);
			this.tbNr.TabIndex = 208;
			// 
			// laHalter
			// 
			this.laHalter.Location = new System.Drawing.Point(8, 215);
			this.laHalter.Name = "laHalter";
			this.laHalter.Size = new System.Drawing.Size(122, 24);
			this.laHalter.TabIndex = 223;
			this.laHalter.Text = "Name Halter";
			this.laHalter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.ucHalterAnschrift);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox4.Location = new System.Drawing.Point(3, 272);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(434, 112);
			this.groupBox4.TabIndex = 222;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Halter";
			// 
			// ucHalterAnschrift
			// 
			this.ucHalterAnschrift.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucHalterAnschrift.Location = new System.Drawing.Point(3, 17);
			this.ucHalterAnschrift.Name = "ucHalterAnschrift";
			this.ucHalterAnschrift.Size = new System.Drawing.Size(428, 92);
			this.ucHalterAnschrift.TabIndex = 0;
			// 
			// picBild
			// 
			this.picBild.BackColor = System.Drawing.SystemColors.Window;
			this.picBild.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBild.ForeColor = System.Drawing.SystemColors.ControlText;
			this.picBild.Größeändern = true;
			this.picBild.ImageData = null;
			this.picBild.Location = new System.Drawing.Point(296, 29);
			this.picBild.Maxbreite = 136;
			this.picBild.Maxhöhe = 160;
			this.picBild.Name = "picBild";
			this.picBild.Protected = false;
			this.picBild.Size = new System.Drawing.Size(136, 160);
			this.picBild.TabIndex = 220;
			this.picBild.Title = "Bild";
			this.picBild.Zentrieren = true;
			// 
			// lbAktKmStd
			// 
			this.lbAktKmStd.Location = new System.Drawing.Point(8, 184);
			this.lbAktKmStd.Name = "lbAktKmStd";
			this.lbAktKmStd.Size = new System.Drawing.Size(122, 24);
			this.lbAktKmStd.TabIndex = 219;
			this.lbAktKmStd.Text = "Kilometerstand";
			this.lbAktKmStd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbAnfangKm
			// 
			this.lbAnfangKm.Location = new System.Drawing.Point(8, 152);
			this.lbAnfangKm.Name = "lbAnfangKm";
			this.lbAnfangKm.Size = new System.Drawing.Size(120, 24);
			this.lbAnfangKm.TabIndex = 217;
			this.lbAnfangKm.Text = "Kilometerstand Anf.";
			this.lbAnfangKm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbKennzeichen
			// 
			this.lbKennzeichen.Location = new System.Drawing.Point(8, 122);
			this.lbKennzeichen.Name = "lbKennzeichen";
			this.lbKennzeichen.Size = new System.Drawing.Size(122, 24);
			this.lbKennzeichen.TabIndex = 213;
			this.lbKennzeichen.Text = "?";
			this.lbKennzeichen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbTyp
			// 
			this.lbTyp.Location = new System.Drawing.Point(8, 88);
			this.lbTyp.Name = "lbTyp";
			this.lbTyp.Size = new System.Drawing.Size(122, 24);
			this.lbTyp.TabIndex = 211;
			this.lbTyp.Text = "Typ";
			this.lbTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMarke
			// 
			this.lbMarke.Location = new System.Drawing.Point(8, 61);
			this.lbMarke.Name = "lbMarke";
			this.lbMarke.Size = new System.Drawing.Size(122, 21);
			this.lbMarke.TabIndex = 209;
			this.lbMarke.Text = "Marke";
			this.lbMarke.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbNr
			// 
			this.lbNr.Location = new System.Drawing.Point(8, 29);
			this.lbNr.Name = "lbNr";
			this.lbNr.Size = new System.Drawing.Size(122, 21);
			this.lbNr.TabIndex = 207;
			this.lbNr.Text = "Nummer";
			this.lbNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpdaten
			// 
			this.tpdaten.Controls.Add(this.gbKosten);
			this.tpdaten.Controls.Add(this.groupBox3);
			this.tpdaten.Location = new System.Drawing.Point(4, 24);
			this.tpdaten.Name = "tpdaten";
			this.tpdaten.Size = new System.Drawing.Size(440, 492);
			this.tpdaten.TabIndex = 5;
			this.tpdaten.Text = "Daten";
			// 
			// gbKosten
			// 
			this.gbKosten.Controls.Add(this.cobVorsteuerabzug);
			this.gbKosten.Controls.Add(this.lbUST);
			this.gbKosten.Controls.Add(this.lbVorsteuer);
			this.gbKosten.Controls.Add(this.numDauerafa);
			this.gbKosten.Controls.Add(this.lbDauer);
			this.gbKosten.Controls.Add(this.lbSlash);
			this.gbKosten.Controls.Add(this.numBeginnafaJahr);
			this.gbKosten.Controls.Add(this.lbBeginnAfA);
			this.gbKosten.Controls.Add(this.numBeginnafaMon);
			this.gbKosten.Controls.Add(this.laProzent);
			this.gbKosten.Controls.Add(this.tbUST);
			this.gbKosten.Controls.Add(this.rbLeasing);
			this.gbKosten.Controls.Add(this.rbKauf);
			this.gbKosten.Controls.Add(this.laWährung1);
			this.gbKosten.Controls.Add(this.tbAnschaffungspreis);
			this.gbKosten.Controls.Add(this.lbAnschaffungspreis);
			this.gbKosten.Controls.Add(this.tbListenpreis);
			this.gbKosten.Controls.Add(this.lbListenpreis);
			this.gbKosten.Controls.Add(this.laWährung2);
			this.gbKosten.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKosten.Location = new System.Drawing.Point(0, 268);
			this.gbKosten.Name = "gbKosten";
			this.gbKosten.Size = new System.Drawing.Size(440, 215);
			this.gbKosten.TabIndex = 234;
			this.gbKosten.TabStop = false;
			this.gbKosten.Text = "Kosten";
			// 
			// cobVorsteuerabzug
			// 
			this.cobVorsteuerabzug.Location = new System.Drawing.Point(246, 35);
			this.cobVorsteuerabzug.Name = "cobVorsteuerabzug";
			this.cobVorsteuerabzug.SelectedID = 0;
			this.cobVorsteuerabzug.Size = new System.Drawing.Size(154, 23);
			this.cobVorsteuerabzug.TabIndex = 273;
			this.cobVorsteuerabzug.Text = "Kein Abzug";
			// 
			// lbUST
			// 
			this.lbUST.Location = new System.Drawing.Point(248, 94);
			this.lbUST.Name = "lbUST";
			this.lbUST.Size = new System.Drawing.Size(96, 21);
			this.lbUST.TabIndex = 271;
			this.lbUST.Text = "...% UST";
			this.lbUST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbVorsteuer
			// 
			this.lbVorsteuer.Location = new System.Drawing.Point(248, 16);
			this.lbVorsteuer.Name = "lbVorsteuer";
			this.lbVorsteuer.Size = new System.Drawing.Size(184, 21);
			this.lbVorsteuer.TabIndex = 270;
			this.lbVorsteuer.Text = "Vorsteuerabzug";
			this.lbVorsteuer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numDauerafa
			// 
			this.numDauerafa.Location = new System.Drawing.Point(248, 176);
			this.numDauerafa.Maximum = new decimal(new int[] {
            72,
            0,
            0,
            0});
			this.numDauerafa.Name = "numDauerafa";
			this.numDauerafa.Size = new System.Drawing.Size(48, 21);
			this.numDauerafa.TabIndex = 269;
			this.numDauerafa.Value = new decimal(new int[] {
            72,
            0,
            0,
            0});
			// 
			// lbDauer
			// 
			this.lbDauer.Location = new System.Drawing.Point(248, 153);
			this.lbDauer.Name = "lbDauer";
			this.lbDauer.Size = new System.Drawing.Size(189, 20);
			this.lbDauer.TabIndex = 268;
			this.lbDauer.Text = "Dauer (Monate)";
			this.lbDauer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbSlash
			// 
			this.lbSlash.Location = new System.Drawing.Point(59, 176);
			this.lbSlash.Name = "lbSlash";
			this.lbSlash.Size = new System.Drawing.Size(8, 21);
			this.lbSlash.TabIndex = 267;
			this.lbSlash.Text = "/";
			this.lbSlash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numBeginnafaJahr
			// 
			this.numBeginnafaJahr.Location = new System.Drawing.Point(72, 176);
			this.numBeginnafaJahr.Maximum = new decimal(new int[] {
            2050,
            0,
            0,
            0});
			this.numBeginnafaJahr.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
			this.numBeginnafaJahr.Name = "numBeginnafaJahr";
			this.numBeginnafaJahr.Size = new System.Drawing.Size(64, 21);
			this.numBeginnafaJahr.TabIndex = 266;
			this.numBeginnafaJahr.Value = new decimal(new int[] {
            1900,
            0,
            0,
            0});
			// 
			// lbBeginnAfA
			// 
			this.lbBeginnAfA.Location = new System.Drawing.Point(8, 152);
			this.lbBeginnAfA.Name = "lbBeginnAfA";
			this.lbBeginnAfA.Size = new System.Drawing.Size(234, 21);
			this.lbBeginnAfA.TabIndex = 265;
			this.lbBeginnAfA.Text = "Beginn AfA (Monat / Jahr)";
			this.lbBeginnAfA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numBeginnafaMon
			// 
			this.numBeginnafaMon.Location = new System.Drawing.Point(8, 176);
			this.numBeginnafaMon.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
			this.numBeginnafaMon.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numBeginnafaMon.Name = "numBeginnafaMon";
			this.numBeginnafaMon.Size = new System.Drawing.Size(48, 21);
			this.numBeginnafaMon.TabIndex = 264;
			this.numBeginnafaMon.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// laProzent
			// 
			this.laProzent.Location = new System.Drawing.Point(297, 115);
			this.laProzent.Name = "laProzent";
			this.laProzent.Size = new System.Drawing.Size(31, 26);
			this.laProzent.TabIndex = 263;
			this.laProzent.Text = "%";
			this.laProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbUST
			// 
			this.tbUST.Format = "n1";
			this.tbUST.Location = new System.Drawing.Point(248, 118);
			this.tbUST.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbUST.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbUST.Name = "tbUST";
			this.tbUST.Size = new System.Drawing.Size(48, 21);
			this.tbUST.TabIndex = 262;
			this.tbUST.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
			// 
			// rbLeasing
			// 
			this.rbLeasing.Location = new System.Drawing.Point(249, 63);
			this.rbLeasing.Name = "rbLeasing";
			this.rbLeasing.Size = new System.Drawing.Size(183, 21);
			this.rbLeasing.TabIndex = 261;
			this.rbLeasing.Text = "Leasing";
			this.rbLeasing.CheckedChanged += new System.EventHandler(this.LeasingKauf_CheckedChanged);
			// 
			// rbKauf
			// 
			this.rbKauf.Checked = true;
			this.rbKauf.Location = new System.Drawing.Point(8, 63);
			this.rbKauf.Name = "rbKauf";
			this.rbKauf.Size = new System.Drawing.Size(216, 21);
			this.rbKauf.TabIndex = 260;
			this.rbKauf.TabStop = true;
			this.rbKauf.Text = "Kauf";
			this.rbKauf.CheckedChanged += new System.EventHandler(this.LeasingKauf_CheckedChanged);
			// 
			// laWährung1
			// 
			this.laWährung1.Location = new System.Drawing.Point(120, 118);
			this.laWährung1.Name = "laWährung1";
			this.laWährung1.Size = new System.Drawing.Size(32, 23);
			this.laWährung1.TabIndex = 256;
			this.laWährung1.Text = "?";
			this.laWährung1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAnschaffungspreis
			// 
			this.tbAnschaffungspreis.BackColor = System.Drawing.Color.Beige;
			this.tbAnschaffungspreis.Location = new System.Drawing.Point(8, 118);
			this.tbAnschaffungspreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbAnschaffungspreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbAnschaffungspreis.Name = "tbAnschaffungspreis";
			this.tbAnschaffungspreis.Size = new System.Drawing.Size(112, 21);
			this.tbAnschaffungspreis.TabIndex = 257;
			this.tbAnschaffungspreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// lbAnschaffungspreis
			// 
			this.lbAnschaffungspreis.Location = new System.Drawing.Point(8, 97);
			this.lbAnschaffungspreis.Name = "lbAnschaffungspreis";
			this.lbAnschaffungspreis.Size = new System.Drawing.Size(122, 21);
			this.lbAnschaffungspreis.TabIndex = 255;
			this.lbAnschaffungspreis.Text = "Anschaffungspreis inkl.";
			this.lbAnschaffungspreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbListenpreis
			// 
			this.tbListenpreis.BackColor = System.Drawing.Color.Beige;
			this.tbListenpreis.Location = new System.Drawing.Point(8, 36);
			this.tbListenpreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbListenpreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbListenpreis.Name = "tbListenpreis";
			this.tbListenpreis.Size = new System.Drawing.Size(112, 21);
			this.tbListenpreis.TabIndex = 258;
			this.tbListenpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// lbListenpreis
			// 
			this.lbListenpreis.Location = new System.Drawing.Point(8, 16);
			this.lbListenpreis.Name = "lbListenpreis";
			this.lbListenpreis.Size = new System.Drawing.Size(144, 21);
			this.lbListenpreis.TabIndex = 254;
			this.lbListenpreis.Text = "Listenpreis (Brutto)";
			this.lbListenpreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWährung2
			// 
			this.laWährung2.Location = new System.Drawing.Point(120, 34);
			this.laWährung2.Name = "laWährung2";
			this.laWährung2.Size = new System.Drawing.Size(32, 23);
			this.laWährung2.TabIndex = 253;
			this.laWährung2.Text = "?";
			this.laWährung2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ucVersichererDummy);
			this.groupBox3.Controls.Add(this.ucVersicherer);
			this.groupBox3.Controls.Add(this.laVersicherer);
			this.groupBox3.Controls.Add(this.laAnlagegut);
			this.groupBox3.Controls.Add(this.ucAnlageDummy);
			this.groupBox3.Controls.Add(this.lbLieferant);
			this.groupBox3.Controls.Add(this.ucLieferant);
			this.groupBox3.Controls.Add(this.ucDummy);
			this.groupBox3.Controls.Add(this.cobKraftstoff);
			this.groupBox3.Controls.Add(this.tbHubraum);
			this.groupBox3.Controls.Add(this.lbKraftstoff);
			this.groupBox3.Controls.Add(this.lbHubraum);
			this.groupBox3.Controls.Add(this.tbReifen);
			this.groupBox3.Controls.Add(this.lbReifen);
			this.groupBox3.Controls.Add(this.tbMotornr);
			this.groupBox3.Controls.Add(this.lbMotornr);
			this.groupBox3.Controls.Add(this.tbFahrgestellnr);
			this.groupBox3.Controls.Add(this.lbFahrgestellnr);
			this.groupBox3.Controls.Add(this.tbKfzBriefnr);
			this.groupBox3.Controls.Add(this.lbKfzBrief);
			this.groupBox3.Controls.Add(this.tbVersicherungnehmer);
			this.groupBox3.Controls.Add(this.lbVersicherungsnehmer);
			this.groupBox3.Controls.Add(this.tbLeistung);
			this.groupBox3.Controls.Add(this.lbLeistung);
			this.groupBox3.Controls.Add(this.ucanlage);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(440, 268);
			this.groupBox3.TabIndex = 233;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Zusätzliche Daten";
			// 
			// ucVersichererDummy
			// 
			this.ucVersichererDummy.Location = new System.Drawing.Point(149, 241);
			this.ucVersichererDummy.Name = "ucVersichererDummy";
			this.ucVersichererDummy.Size = new System.Drawing.Size(283, 21);
			this.ucVersichererDummy.TabIndex = 260;
			// 
			// ucVersicherer
			// 
			this.ucVersicherer.Enabled = false;
			this.ucVersicherer.Location = new System.Drawing.Point(150, 241);
			this.ucVersicherer.Name = "ucVersicherer";
			this.ucVersicherer.Size = new System.Drawing.Size(80, 21);
			this.ucVersicherer.TabIndex = 259;
			this.ucVersicherer.Visible = false;
			// 
			// laVersicherer
			// 
			this.laVersicherer.Location = new System.Drawing.Point(8, 241);
			this.laVersicherer.Name = "laVersicherer";
			this.laVersicherer.Size = new System.Drawing.Size(130, 21);
			this.laVersicherer.TabIndex = 258;
			this.laVersicherer.Text = "Versicherer";
			this.laVersicherer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAnlagegut
			// 
			this.laAnlagegut.Location = new System.Drawing.Point(8, 208);
			this.laAnlagegut.Name = "laAnlagegut";
			this.laAnlagegut.Size = new System.Drawing.Size(128, 21);
			this.laAnlagegut.TabIndex = 257;
			this.laAnlagegut.Text = "Anlagegut";
			this.laAnlagegut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAnlageDummy
			// 
			this.ucAnlageDummy.Location = new System.Drawing.Point(149, 208);
			this.ucAnlageDummy.Name = "ucAnlageDummy";
			this.ucAnlageDummy.Size = new System.Drawing.Size(283, 21);
			this.ucAnlageDummy.TabIndex = 235;
			// 
			// lbLieferant
			// 
			this.lbLieferant.Location = new System.Drawing.Point(8, 176);
			this.lbLieferant.Name = "lbLieferant";
			this.lbLieferant.Size = new System.Drawing.Size(128, 21);
			this.lbLieferant.TabIndex = 256;
			this.lbLieferant.Text = "Lieferant / Service";
			this.lbLieferant.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucLieferant
			// 
			this.ucLieferant.Enabled = false;
			this.ucLieferant.Location = new System.Drawing.Point(148, 176);
			this.ucLieferant.Name = "ucLieferant";
			this.ucLieferant.Size = new System.Drawing.Size(80, 21);
			this.ucLieferant.TabIndex = 255;
			this.ucLieferant.Visible = false;
			// 
			// ucDummy
			// 
			this.ucDummy.Location = new System.Drawing.Point(158, 176);
			this.ucDummy.Name = "ucDummy";
			this.ucDummy.Size = new System.Drawing.Size(274, 21);
			this.ucDummy.TabIndex = 254;
			this.ucDummy.ContentChanged += new System.EventHandler(this.ucDummy_ContentChanged);
			// 
			// cobKraftstoff
			// 
			this.cobKraftstoff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKraftstoff.Location = new System.Drawing.Point(336, 112);
			this.cobKraftstoff.Name = "cobKraftstoff";
			this.cobKraftstoff.SelectedID = 0;
			this.cobKraftstoff.Size = new System.Drawing.Size(96, 23);
			this.cobKraftstoff.TabIndex = 253;
			// 
			// tbHubraum
			// 
			this.tbHubraum.BackColor = System.Drawing.Color.Beige;
			this.tbHubraum.Location = new System.Drawing.Point(373, 144);
			this.tbHubraum.MaxLength = 11;
			this.tbHubraum.Name = "tbHubraum";
			this.tbHubraum.Size = new System.Drawing.Size(59, 21);
			this.tbHubraum.TabIndex = 248;
			// 
			// lbKraftstoff
			// 
			this.lbKraftstoff.Location = new System.Drawing.Point(248, 112);
			this.lbKraftstoff.Name = "lbKraftstoff";
			this.lbKraftstoff.Size = new System.Drawing.Size(85, 21);
			this.lbKraftstoff.TabIndex = 247;
			this.lbKraftstoff.Text = "Kraftstoff";
			this.lbKraftstoff.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbHubraum
			// 
			this.lbHubraum.Location = new System.Drawing.Point(249, 144);
			this.lbHubraum.Name = "lbHubraum";
			this.lbHubraum.Size = new System.Drawing.Size(121, 21);
			this.lbHubraum.TabIndex = 244;
			this.lbHubraum.Text = "Hubraum in cm³";
			this.lbHubraum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbReifen
			// 
			this.tbReifen.BackColor = System.Drawing.Color.Beige;
			this.tbReifen.Location = new System.Drawing.Point(149, 112);
			this.tbReifen.MaxLength = 32767;
			this.tbReifen.Name = "tbReifen";
			this.tbReifen.Size = new System.Drawing.Size(96, 21);
			this.tbReifen.TabIndex = 242;
			// 
			// lbReifen
			// 
			this.lbReifen.Location = new System.Drawing.Point(8, 112);
			this.lbReifen.Name = "lbReifen";
			this.lbReifen.Size = new System.Drawing.Size(128, 21);
			this.lbReifen.TabIndex = 240;
			this.lbReifen.Text = "Bereifung";
			this.lbReifen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMotornr
			// 
			this.tbMotornr.BackColor = System.Drawing.Color.Beige;
			this.tbMotornr.Location = new System.Drawing.Point(344, 48);
			this.tbMotornr.MaxLength = 32767;
			this.tbMotornr.Name = "tbMotornr";
			this.tbMotornr.Size = new System.Drawing.Size(88, 21);
			this.tbMotornr.TabIndex = 239;
			// 
			// lbMotornr
			// 
			this.lbMotornr.Location = new System.Drawing.Point(246, 48);
			this.lbMotornr.Name = "lbMotornr";
			this.lbMotornr.Size = new System.Drawing.Size(95, 21);
			this.lbMotornr.TabIndex = 238;
			this.lbMotornr.Text = "Motornummer";
			this.lbMotornr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbFahrgestellnr
			// 
			this.tbFahrgestellnr.BackColor = System.Drawing.Color.Beige;
			this.tbFahrgestellnr.Location = new System.Drawing.Point(149, 80);
			this.tbFahrgestellnr.MaxLength = 32767;
			this.tbFahrgestellnr.Name = "tbFahrgestellnr";
			this.tbFahrgestellnr.Size = new System.Drawing.Size(208, 21);
			this.tbFahrgestellnr.TabIndex = 241;
			// 
			// lbFahrgestellnr
			// 
			this.lbFahrgestellnr.Location = new System.Drawing.Point(8, 80);
			this.lbFahrgestellnr.Name = "lbFahrgestellnr";
			this.lbFahrgestellnr.Size = new System.Drawing.Size(128, 21);
			this.lbFahrgestellnr.TabIndex = 237;
			this.lbFahrgestellnr.Text = "Fahrgestellnummer";
			this.lbFahrgestellnr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKfzBriefnr
			// 
			this.tbKfzBriefnr.BackColor = System.Drawing.Color.Beige;
			this.tbKfzBriefnr.Location = new System.Drawing.Point(149, 48);
			this.tbKfzBriefnr.MaxLength = 14;
			this.tbKfzBriefnr.Name = "tbKfzBriefnr";
			this.tbKfzBriefnr.Size = new System.Drawing.Size(96, 21);
			this.tbKfzBriefnr.TabIndex = 236;
			// 
			// lbKfzBrief
			// 
			this.lbKfzBrief.Location = new System.Drawing.Point(8, 48);
			this.lbKfzBrief.Name = "lbKfzBrief";
			this.lbKfzBrief.Size = new System.Drawing.Size(128, 21);
			this.lbKfzBrief.TabIndex = 235;
			this.lbKfzBrief.Text = "KFZ Briefnummer";
			this.lbKfzBrief.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVersicherungnehmer
			// 
			this.tbVersicherungnehmer.BackColor = System.Drawing.Color.Beige;
			this.tbVersicherungnehmer.Location = new System.Drawing.Point(149, 16);
			this.tbVersicherungnehmer.MaxLength = 100;
			this.tbVersicherungnehmer.Name = "tbVersicherungnehmer";
			this.tbVersicherungnehmer.Size = new System.Drawing.Size(283, 21);
			this.tbVersicherungnehmer.TabIndex = 233;
			// 
			// lbVersicherungsnehmer
			// 
			this.lbVersicherungsnehmer.Location = new System.Drawing.Point(8, 17);
			this.lbVersicherungsnehmer.Name = "lbVersicherungsnehmer";
			this.lbVersicherungsnehmer.Size = new System.Drawing.Size(130, 20);
			this.lbVersicherungsnehmer.TabIndex = 234;
			this.lbVersicherungsnehmer.Text = "Versicherungsnehmer";
			this.lbVersicherungsnehmer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLeistung
			// 
			this.tbLeistung.BackColor = System.Drawing.Color.Beige;
			this.tbLeistung.Location = new System.Drawing.Point(149, 144);
			this.tbLeistung.MaxLength = 11;
			this.tbLeistung.Name = "tbLeistung";
			this.tbLeistung.Size = new System.Drawing.Size(96, 21);
			this.tbLeistung.TabIndex = 250;
			// 
			// lbLeistung
			// 
			this.lbLeistung.Location = new System.Drawing.Point(8, 144);
			this.lbLeistung.Name = "lbLeistung";
			this.lbLeistung.Size = new System.Drawing.Size(128, 21);
			this.lbLeistung.TabIndex = 243;
			this.lbLeistung.Text = "Leistung in kW";
			this.lbLeistung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucanlage
			// 
			this.ucanlage.Location = new System.Drawing.Point(184, 208);
			this.ucanlage.Name = "ucanlage";
			this.ucanlage.Size = new System.Drawing.Size(232, 21);
			this.ucanlage.TabIndex = 236;
			this.ucanlage.Visible = false;
			// 
			// tpereignisse
			// 
			this.tpereignisse.Controls.Add(this.gbErinnerung);
			this.tpereignisse.Controls.Add(this.zephirSplitter1);
			this.tpereignisse.Controls.Add(this.groupBox1);
			this.tpereignisse.Location = new System.Drawing.Point(4, 24);
			this.tpereignisse.Name = "tpereignisse";
			this.tpereignisse.Size = new System.Drawing.Size(440, 492);
			this.tpereignisse.TabIndex = 4;
			this.tpereignisse.Text = "Ereignisse";
			// 
			// gbErinnerung
			// 
			this.gbErinnerung.Controls.Add(this.lvErinnerung);
			this.gbErinnerung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbErinnerung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbErinnerung.Location = new System.Drawing.Point(0, 247);
			this.gbErinnerung.Name = "gbErinnerung";
			this.gbErinnerung.Size = new System.Drawing.Size(440, 245);
			this.gbErinnerung.TabIndex = 6;
			this.gbErinnerung.TabStop = false;
			this.gbErinnerung.Text = " Erinnerungen ";
			// 
			// lvErinnerung
			// 
			this.lvErinnerung.AllowColumnReorder = true;
			this.lvErinnerung.BackColor = System.Drawing.SystemColors.Window;
			this.lvErinnerung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cheribez,
            this.cheriDatum,
            this.cheriKmStand,
            this.cheriart});
			this.lvErinnerung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErinnerung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvErinnerung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvErinnerung.FullRowSelect = true;
			this.lvErinnerung.GridLines = true;
			this.lvErinnerung.HideSelection = false;
			this.lvErinnerung.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemBearbeiten;
			this.lvErinnerung.Location = new System.Drawing.Point(3, 17);
			this.lvErinnerung.Name = "lvErinnerung";
			this.lvErinnerung.Protected = false;
			this.lvErinnerung.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvErinnerung.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
			this.lvErinnerung.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvErinnerung.RecoverText = "";
			this.lvErinnerung.Size = new System.Drawing.Size(434, 225);
			this.lvErinnerung.SpalteAnpassen = true;
			this.lvErinnerung.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
			this.lvErinnerung.TabIndex = 0;
			this.lvErinnerung.UseCompatibleStateImageBehavior = false;
			this.lvErinnerung.View = System.Windows.Forms.View.Details;
			this.lvErinnerung.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvErinnerung_ItemLöschen);
			this.lvErinnerung.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvErinnerung_ItemBearbeiten);
			this.lvErinnerung.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvErinnerung_ItemHinzufügen);
			// 
			// cheribez
			// 
			this.cheribez.Text = "Bezeichnung";
			this.cheribez.Width = 170;
			// 
			// cheriDatum
			// 
			this.cheriDatum.Text = "Datum";
			this.cheriDatum.Width = 109;
			// 
			// cheriKmStand
			// 
			this.cheriKmStand.Text = "Km Stand";
			this.cheriKmStand.Width = 66;
			// 
			// cheriart
			// 
			this.cheriart.Text = "Erinnerungsart";
			this.cheriart.Width = 84;
			// 
			// zephirSplitter1
			// 
			this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.zephirSplitter1.Location = new System.Drawing.Point(0, 232);
			this.zephirSplitter1.MinExtra = 50;
			this.zephirSplitter1.MinSize = 50;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new System.Drawing.Size(440, 15);
			this.zephirSplitter1.TabIndex = 5;
			this.zephirSplitter1.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvEreigniss);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 232);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ereignisse";
			// 
			// lvEreigniss
			// 
			this.lvEreigniss.AllowColumnReorder = true;
			this.lvEreigniss.BackColor = System.Drawing.SystemColors.Window;
			this.lvEreigniss.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chergBez,
            this.chergBearbeiter,
            this.chergdatum,
            this.chergKosten,
            this.chBeleg,
            this.chUST});
			this.lvEreigniss.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvEreigniss.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEreigniss.FullRowSelect = true;
			this.lvEreigniss.GridLines = true;
			this.lvEreigniss.HideSelection = false;
			this.lvEreigniss.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemBearbeiten;
			this.lvEreigniss.Location = new System.Drawing.Point(3, 17);
			this.lvEreigniss.Name = "lvEreigniss";
			this.lvEreigniss.Protected = false;
			this.lvEreigniss.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvEreigniss.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
			this.lvEreigniss.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvEreigniss.RecoverText = "";
			this.lvEreigniss.Size = new System.Drawing.Size(434, 212);
			this.lvEreigniss.SpalteAnpassen = true;
			this.lvEreigniss.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0};
			this.lvEreigniss.TabIndex = 0;
			this.lvEreigniss.UseCompatibleStateImageBehavior = false;
			this.lvEreigniss.View = System.Windows.Forms.View.Details;
			this.lvEreigniss.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEreigniss_ItemLöschen);
			this.lvEreigniss.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEreigniss_ItemBearbeiten);
			this.lvEreigniss.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEreigniss_ItemHinzufügen);
			// 
			// chergBez
			// 
			this.chergBez.Text = "Bezeichnung";
			this.chergBez.Width = 113;
			// 
			// chergBearbeiter
			// 
			this.chergBearbeiter.Text = "Bearbeiter";
			this.chergBearbeiter.Width = 86;
			// 
			// chergdatum
			// 
			this.chergdatum.Text = "Datum";
			// 
			// chergKosten
			// 
			this.chergKosten.Text = "Kosten";
			this.chergKosten.Width = 77;
			// 
			// chBeleg
			// 
			this.chBeleg.Text = "Belegnr.";
			// 
			// chUST
			// 
			this.chUST.Text = "UST";
			// 
			// tpdokumente
			// 
			this.tpdokumente.Controls.Add(this.gbDokumente);
			this.tpdokumente.Location = new System.Drawing.Point(4, 24);
			this.tpdokumente.Name = "tpdokumente";
			this.tpdokumente.Size = new System.Drawing.Size(440, 492);
			this.tpdokumente.TabIndex = 3;
			this.tpdokumente.Text = "Dokumente";
			this.tpdokumente.Visible = false;
			// 
			// gbDokumente
			// 
			this.gbDokumente.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbDokumente.Controls.Add(this.docControl1);
			this.gbDokumente.Controls.Add(this.tbDokumente);
			this.gbDokumente.Location = new System.Drawing.Point(0, 0);
			this.gbDokumente.Name = "gbDokumente";
			this.gbDokumente.Size = new System.Drawing.Size(440, 478);
			this.gbDokumente.TabIndex = 0;
			this.gbDokumente.TabStop = false;
			this.gbDokumente.Text = " Dokumente ";
			// 
			// docControl1
			// 
			this.docControl1.Activated = false;
			this.docControl1.DocDataTable = null;
			this.docControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.docControl1.HalfProtected = false;
			this.docControl1.Location = new System.Drawing.Point(3, 200);
			this.docControl1.Name = "docControl1";
			this.docControl1.Protected = false;
			this.docControl1.RootName = null;
			this.docControl1.Size = new System.Drawing.Size(434, 275);
			this.docControl1.TabIndex = 3;
			this.docControl1.TableName = null;
			// 
			// tbDokumente
			// 
			this.tbDokumente.AcceptsReturn = true;
			this.tbDokumente.AcceptsTab = true;
			this.tbDokumente.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbDokumente.Location = new System.Drawing.Point(3, 17);
			this.tbDokumente.MaxLength = 65000;
			this.tbDokumente.Multiline = true;
			this.tbDokumente.Name = "tbDokumente";
			this.tbDokumente.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbDokumente.Size = new System.Drawing.Size(434, 183);
			this.tbDokumente.TabForwardHandling = false;
			this.tbDokumente.TabIndex = 2;
			// 
			// fahrzeugSuchPanel1
			// 
			this.fahrzeugSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.fahrzeugSuchPanel1.AutomatischeSuche = true;
			this.fahrzeugSuchPanel1.DisplayMax = 5000;
			this.fahrzeugSuchPanel1.Location = new System.Drawing.Point(1, 48);
			this.fahrzeugSuchPanel1.Name = "fahrzeugSuchPanel1";
			this.fahrzeugSuchPanel1.ProtectedSperre = true;
			this.fahrzeugSuchPanel1.Size = new System.Drawing.Size(432, 521);
			this.fahrzeugSuchPanel1.SucheBeimStart = true;
			this.fahrzeugSuchPanel1.TabIndex = 0;
			// 
			// cbArchiv
			// 
			this.cbArchiv.Location = new System.Drawing.Point(8, 246);
			this.cbArchiv.Name = "cbArchiv";
			this.cbArchiv.Size = new System.Drawing.Size(131, 21);
			this.cbArchiv.TabIndex = 225;
			this.cbArchiv.Text = "Archivieren";
			this.toolTip.SetToolTip(this.cbArchiv, "Archiviert das Fahrzeug");
			// 
			// FuhrparkFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(892, 606);
			this.Controls.Add(this.tcfuhrpark);
			this.Controls.Add(this.fahrzeugSuchPanel1);
			this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
			this.Name = "FuhrparkFormular";
			this.Text = "Fuhrpark";
			this.Controls.SetChildIndex(this.fahrzeugSuchPanel1, 0);
			this.Controls.SetChildIndex(this.tcfuhrpark, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.tcfuhrpark.ResumeLayout(false);
			this.tpallgemein.ResumeLayout(false);
			this.gbStdFahrer.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.tpdaten.ResumeLayout(false);
			this.gbKosten.ResumeLayout(false);
			this.gbKosten.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDauerafa)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBeginnafaJahr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBeginnafaMon)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tpereignisse.ResumeLayout(false);
			this.gbErinnerung.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tpdokumente.ResumeLayout(false);
			this.gbDokumente.ResumeLayout(false);
			this.gbDokumente.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
