/*
 * Lets the user attach one resource (worker, group, pool, machine or tool) to a work step, or swap
 * one already attached, and edit its costs, count, text and role flags. The constructor fills the
 * type list and loads the passed assignment through MaskenLaden. A type change decides which cost
 * fields are editable. A pick in ucRessource creates or replaces elr, checks for shut-down or
 * departed resources, and copies the resource's costs and description into the fields. OnClosing
 * with OK validates the input, writes it back into elr and saves it; for tools with an output
 * quantity it also updates the work step. The inserting flag keeps the picker's change handler
 * from reacting while fields are filled by code.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Ressourcen;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Pool;
using WindowsControlLibrary.SpecialControls;
using PPS.Betriebsmittel;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Werkzeug;
using PPS.Enumerations;
using DatabaseLibrary;

namespace PPS.Planung.Arbeitsgänge
{
	public class AGRessourcenDialog : ZephirDialog
	{
		// Konstruktion und Initialisierung 
		private bool inserting; // Für das verhindern von "Änderungen"
		private bool hinzufügen; // False, solange nur blätternd durch die Ressourcen gegangen wird.
		/// <summary>
		/// The assignment being edited or created; it is null until a resource is picked or passed
		/// in, and OnClosing refuses OK while it is null.
		/// </summary>
		private EigenleistungRessourcen elr;
		/// <summary>
		/// The assignment that was shown when the user switched to a different resource; OnClosing
		/// removes it from the Eigenleistung before the new one is saved.
		/// </summary>
		private EigenleistungRessourcen oldElr;
		private Arbeitsgang arbeitsgang;
		private User user;
		ZephirEinrichtung einrichtung;
		/// <summary>
		/// Decides how a shut-down or departed resource is handled in ucRessource_AuswahlGeändert:
		/// 1 or less only shows a hint, higher values open RessourcenFADialog and act on its
		/// result.
		/// </summary>
		public int herkunft;

		public EigenleistungRessourcen EigenleistungRessource
		{
			get
			{
				return elr;			
			}
			set 
			{
				elr = value;
			}
		}

		private string anzahlNachkomma
		{
			// Builds a .NET numeric format string from the configured number of quantity decimals,
			// e.g. a setting of 2 gives "N2".
			get { return "N" + aktEinrichtung.MengenAngabenNKS_PPS; }
		}

		private ZephirEinrichtung aktEinrichtung
		{
			get
			{
				if (einrichtung != null)
					return einrichtung;

				// Loads the settings on first use and caches them in the field, so later calls
				// skip the lookup.
				return einrichtung = ZephirEinrichtung.GetEinrichtung();
			}
		}

		public AGRessourcenDialog(EigenleistungRessourcen res, Arbeitsgang arbeitsgang, bool isnew, int Herkunft)
		{
			
			InitializeComponent();
			oldElr = null;
			// Runs after InitializeComponent so the four-decimal formats replace the designer
			// values.
			Einrichten();

			// Without a logged-in user nothing else is set up: the lists stay empty and
			// arbeitsgang stays null.
			if (User.Current == null)
				return;

			hinzufügen = isnew;

			user = User.Current;
			ucRessource.User = user;
			// Must be set before MaskenLaden and the default type selection below, because
			// cobTyp_SelectedIndexChanged reads arbeitsgang.WerteAusStamm.
			this.arbeitsgang = arbeitsgang;

			//Here comes some little translation...
			cbBearbeiter.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");

			cobTyp.Items.AddRange(new object[] {
													StrukturTyp.Arbeitskraft,
													StrukturTyp.Arbeitskraftgruppe,
													StrukturTyp.Arbeitskraftpool,
													StrukturTyp.Maschine,
													StrukturTyp.Maschinenpool,
													StrukturTyp.Werkzeuge});

			cobVerwendungsart.Items.Clear();
			// The usage list is filled in enum order, so elsewhere a SelectedIndex is treated as
			// the integer value of a Verwendungsart.
			cobVerwendungsart.Items.AddRange(Verwendungsart.GetValues());

			MaskenLaden(res, arbeitsgang);

			// A new assignment gets "Weiter" on the OK button, an existing one plain "OK".
			base.OkButton.Text = isnew ? Sprachtools.Translate("Weiter") : "OK";

			cobTyp.Focus();
			// Nothing is selected when no assignment or no resource was passed in; choosing
			// Arbeitskraft then runs the type handler, which sets the cost field locks.
			if (cobTyp.SelectedIndex == -1)
			{
				cobTyp.SelectedItem = StrukturTyp.Arbeitskraft;
			}
			// Adds to the lock state set by MaskenLaden and the type change: a tool with usage
			// type Ohne always has a fixed count.
			tbAnzahlMember.Protected = tbAnzahlMember.Protected || (elr != null && elr.Ressource is Werkzeug && elr.Verwendungsart == Verwendungsart.Ohne);

			// Defaults for a new assignment; for an existing one MaskenLaden already set these
			// boxes from elr.
			if (isnew)
			{
				cbEinrichter.Checked = true;
				cbBearbeiter.Checked = true;
				cbTerminieren.Checked = true;
			}

			herkunft = Herkunft;
		}

		private void Einrichten()
		{
			//Diese Formateinstellungen müssen vorgenommen werden, da im
			//Designer die Steuerelemente mit der Endung 4 sonst nicht
			//richtig auf 4 Stellen nach dem Komma formatiert werden.
			tbKostenTA.Format = "n4";
			tbKostenTS.Format = "n4";
			tbKostenMasch.Format = "n4";
			tbKostenFix.Format = "n4";
		}
		// Abbruch

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Cancel)) //für Abbruch
			{
				Close();
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		// Formularhandling

		private void MaskenLaden(EigenleistungRessourcen eigenleistungRessource, Arbeitsgang ag)
		{
			// Setting cobTyp, the usage list and ucRessource below raises their change events;
			// inserting makes the picker handler ignore them.
			inserting = true;
			elr = eigenleistungRessource;

			if (elr != null)
			{
				if (elr.Ressource != null)
				{
					// Selecting the type first matters: its handler clears ucRessource.Ressource,
					// which is then set again below.
					cobTyp.SelectedItem = elr.Ressource.StrukturTyp;
					if (elr.Ressource is Werkzeug)
					{
						// Relies on the usage list holding the enum values in order, so the
						// integer value equals the index.
						cobVerwendungsart.SelectedIndex = ((int)elr.Verwendungsart);
					}
				}

				tbAnzahlMember.Value = elr.AnzahlRessourcen;
				ucRessource.Ressource = elr.Ressource;

				tbkurztext.Rtf = elr.KurzText;

				tbKostenFix.Value = elr.KostenFix;
				tbKostenTA.Value = elr.KostenTAmin;
				tbKostenTS.Value = elr.KostenTSminLohn;
				tbKostenMasch.Value = elr.KostenTSminMasch;

				cbBearbeiter.Checked = elr.Bearbeiter;
				cbEinrichter.Checked = elr.Einrichter;
				cbTerminieren.Checked = elr.BeimTerminierenBerücksichtigen;
			}
			inserting = false;

			// Runs after the type handler and overrides its lock: the count is editable only for
			// tools and pools, and locked when nothing was loaded.
			tbAnzahlMember.Protected = (elr == null || !(elr.Ressource is Werkzeug) && !(elr.Ressource is PoolBase));
		}

		/// <summary>
		/// Recursively resets every control under container: emptyable controls via Empty, text
		/// boxes and combos get empty text (drop-down lists also lose their selection), check boxes
		/// are unchecked and trees cleared. DataGrid and SuchPanel children are not walked.
		/// </summary>
		private void DialogLeeren(Control container)
		{
			foreach (Control ctl in container.Controls)
			{
				// Set in every pass because the recursive call for a child container resets
				// inserting to false when it returns.
				inserting = true;

				if (ctl is IEmptyableControl)
					((IEmptyableControl)ctl).Empty();
				else if (ctl is ComboBox || ctl is TextBox || ctl is RichTextBox)
				{
					ctl.Text = string.Empty;
					if (ctl is ComboBox && ((ComboBox)ctl).DropDownStyle == ComboBoxStyle.DropDownList)
						((ComboBox)ctl).SelectedIndex = -1;
				}
				else if (ctl is CheckBox)
					((CheckBox)ctl).Checked = false;
				else if (ctl is TreeView)
					((TreeView)ctl).Nodes.Clear();

				if (!(ctl is DataGrid) && !(ctl is SuchPanel))
					DialogLeeren(ctl);
			}

			inserting = false;

			// After clearing, Einrichter and Bearbeiter are checked again as the default roles.
			cbEinrichter.Checked = true;
			cbBearbeiter.Checked = true;
		}

		// Validation

		private void AGRessourcenDialog_Validating(object sender, CancelEventArgs e)
		{
			// Blocks validation while no resource is picked, except while fields are being filled
			// by code.
			if (!inserting && ucRessource.Ressource == null)
				e.Cancel = true;
		}
		// Eingabefelder
		private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An empty selection leaves the fields as they are.
			if (cobTyp.SelectedIndex == -1)
				return;

			ucRessource.Typ = (StrukturTyp)cobTyp.SelectedItem;
			// A new type invalidates the picked resource, so the picker is cleared.
			ucRessource.Ressource = null;

			// When the work step takes its values from master data, every cost field is locked
			// whatever the type; otherwise workers lock the machine cost and machines and tools
			// lock the labour cost.
			if (arbeitsgang.WerteAusStamm)
			{
				tbKostenTA.Protected = true;
				tbKostenTS.Protected = true;
				tbKostenMasch.Protected = true;
				tbKostenFix.Protected = true;
			}
			else if ((StrukturTyp)cobTyp.SelectedItem == StrukturTyp.Arbeitskraft
				 || (StrukturTyp)cobTyp.SelectedItem == StrukturTyp.Arbeitskraftgruppe
				 || (StrukturTyp)cobTyp.SelectedItem == StrukturTyp.Arbeitskraftpool)
			{
				tbKostenTA.Protected = false;
				tbKostenTS.Protected = false;
				tbKostenMasch.Protected = true;
				tbKostenFix.Protected = false;
			}
			else if ((StrukturTyp)cobTyp.SelectedItem == StrukturTyp.Maschine
				 || (StrukturTyp)cobTyp.SelectedItem == StrukturTyp.Maschinenpool
				 || (StrukturTyp)cobTyp.SelectedItem == StrukturTyp.Werkzeuge)
			{
				tbKostenTA.Protected = false;
				tbKostenTS.Protected = true;
				tbKostenMasch.Protected = false;
				tbKostenFix.Protected = false;
			}

			// Only a pool gets an editable count here; MaskenLaden and the picker handler may
			// change this lock afterwards.
			tbAnzahlMember.Protected = (elr == null || !(elr.Ressource is PoolBase));

			tAnzahl.Text = (StrukturTyp)cobTyp.SelectedItem == StrukturTyp.Werkzeuge ? Sprachtools.Translate("Ausbringmenge") : Sprachtools.Translate("Anzahl");
			// Tools show the usage list and "Ausbringmenge" as label; for them scheduling is
			// unchecked and locked, for all other types it is checked again.
			bool werkzeug = ((StrukturTyp)cobTyp.SelectedItem == StrukturTyp.Werkzeuge);
			cobVerwendungsart.Visible = werkzeug;
			laVerwendungsart.Visible = werkzeug;
			cbTerminieren.Checked = !werkzeug;
			cbTerminieren.Protected = werkzeug; // im Moment gibt es noch kein Einzelterminieren für Werkzeuge
		}

		private void ucRessource_AuswahlGeändert(object sender, EventArgs e)
		{
			// Ignores picks made by MaskenLaden or DialogLeeren.
			if (inserting)
				return;

			// The description is cleared first and filled again from the new resource further
			// down.
			tbkurztext.Empty();

			if (ucRessource.Ressource == null)
				elr = null;
			else
			{
				// The first pick while editing an existing assignment switches into add mode: the
				// old assignment goes to oldElr and a fresh one is built. E.g. editing machine A
				// and picking machine B makes OnClosing remove A's entry and add B's. Later picks
				// reuse the new elr.
				if (!hinzufügen)
				{	// Wechsel von Typ R über Typ-W zu anderer Ressource
					hinzufügen = true;
					
					if (elr != null)
						oldElr = elr;
					elr = null;
				}

				if (elr == null)
					elr = new EigenleistungRessourcen(arbeitsgang, arbeitsgang.Eigenleistung.EigenleistungID);

				elr.Ressource = ucRessource.Ressource;

				if (elr.Ressource is PoolBase)
				{
					// Clamps the count to the pool size, e.g. a count of 5 with a pool of 3
					// members becomes 3.
					if (((PoolBase)elr.Ressource).AnzahlMember < tbAnzahlMember.Value)
						tbAnzahlMember.Value = ((PoolBase)elr.Ressource).AnzahlMember;

					if (elr.Ressource is Maschinenpool && ((Maschinenpool)elr.Ressource).EnthaeltStillglMaschinen().Count != 0)
						MessageBox.Show(this, Sprachtools.Translate("In dem Pool befindet sich mindestens eine stillgelegte Maschine."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

					if (elr.Ressource is Lohnpool && ((Lohnpool)elr.Ressource).EnthaeltInaktiveArbeitskräfte().Count != 0)
						MessageBox.Show(this, Sprachtools.Translate("In dem Pool befindet sich mindestens eine ausgeschiedene Arbeitskraft."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

					tbAnzahlMember.Protected = false;
				}
				else
				{
					if (elr.Ressource is ArbeitskraftGruppe)
					{
						if (((ArbeitskraftGruppe)elr.Ressource).EnthaeltInaktiveArbeitskräfte().Count != 0)
						{
							// For herkunft 1 or less only a hint is shown and the pick stays.
							// Otherwise RessourcenFADialog decides: 0 clears the pick and reopens
							// the search, 2 only clears it, any other result keeps it.
							if (herkunft <= 1)
							{
								MessageBox.Show(this, Sprachtools.Translate("In der Arbeitskraftgruppe befindet sich mindestens eine ausgeschiedene Arbeitskraft."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
							}
							else
							{
								using (RessourcenFADialog Ufb = new RessourcenFADialog())
								{
									Ufb.ShowDialog(base.FindForm() ?? ZephirBaseForm4.MainWindow);
									switch (Ufb.ergebnis)
									{
										case 0:
											ucRessource.Ressource = null;
											ucRessource.Nummer = "";
											ucRessource.SucheStarten();
											return;
										case 2:
											ucRessource.Ressource = null;
											ucRessource.Nummer = "";
											return;
										default:
											break;
									}
								}
							}
						}
						// A worker group keeps an editable count, unlike the single resources
						// handled below.
						tbAnzahlMember.Protected = false;
					}
					else
					{
						if (elr.Ressource is Maschine)
						{
							if (((Maschine)elr.Ressource).MaschineStillgelegt)
							{
								if (herkunft <= 1)
								{
									MessageBox.Show(this, Sprachtools.Translate("Die ausgewählte Maschine ist bereits stillgelegt."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
								}
								else
								{
									using (RessourcenFADialog Ufb = new RessourcenFADialog())
									{
										Ufb.ShowDialog(base.FindForm() ?? ZephirBaseForm4.MainWindow);
										switch (Ufb.ergebnis)
										{
											case 0:
												ucRessource.Ressource = null;
												ucRessource.Nummer = "";
												ucRessource.SucheStarten();
												return;
											case 2:
												ucRessource.Ressource = null;
												ucRessource.Nummer = "";
												return;
											default:
												break;
										}
									}
								}
							}
						}
						else if (elr.Ressource is Werkzeug)
						{
							if (((Werkzeug)elr.Ressource).Stillgelegt)
							{
								if (herkunft <= 1)
								{
									MessageBox.Show(this, Sprachtools.Translate("Das ausgewählte Werkzeug ist bereits stillgelegt."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
								}
								else
								{
									using (RessourcenFADialog Ufb = new RessourcenFADialog())
									{
										Ufb.ShowDialog(base.FindForm() ?? ZephirBaseForm4.MainWindow);
										switch (Ufb.ergebnis)
										{
											case 0:
												ucRessource.Ressource = null;
												ucRessource.Nummer = "";
												ucRessource.SucheStarten();
												return;
											// Result 1 takes the tool's usage type and Fachzahl;
											// the same values are set again after the duplicate
											// check below.
											case 1:
												cobVerwendungsart.SelectedIndex = (int)((Werkzeug)elr.Ressource).Verwendungsart;
												tbAnzahlMember.Value = ((Werkzeug)elr.Ressource).Fachzahl;
												tbAnzahlMember.Protected = (cobVerwendungsart.SelectedItem as Verwendungsart) == Verwendungsart.Ohne;
												break;
											case 2:
												ucRessource.Ressource = null;
												ucRessource.Nummer = "";
												return;
											default:
												break;
										}
									}
								}
							}
							// A step may hold only one tool with an output quantity: another tool
							// with a different ID whose usage type is not Ohne rejects this pick,
							// unless this tool's own type is Ohne.
							foreach (EigenleistungRessourcen alteRessourcePos in arbeitsgang.Eigenleistung.Ressourcen)
							{
								if ((alteRessourcePos.Ressource is Werkzeug) && (((IDatabaseRow)elr.Ressource).ID != ((IDatabaseRow)alteRessourcePos.Ressource).ID) && ((Werkzeug)elr.Ressource).Verwendungsart != Verwendungsart.Ohne && ((Werkzeug)alteRessourcePos.Ressource).Verwendungsart != Verwendungsart.Ohne)
								{
									MessageBox.Show(this, Sprachtools.Translate("In diesem Arbeitsgang gibt es bereits ein Werkzeug mit Ausbringmenge."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
									ucRessource.Ressource = null;
									ucRessource.Nummer = "";
									return;
								}
							}

							cobVerwendungsart.SelectedIndex = (int)((Werkzeug)elr.Ressource).Verwendungsart;
							tbAnzahlMember.Value = ((Werkzeug)elr.Ressource).Fachzahl;
							// A tool with usage type Ohne has no output quantity, so its count is
							// locked.
							tbAnzahlMember.Protected = (cobVerwendungsart.SelectedItem as Verwendungsart) == Verwendungsart.Ohne;
						}
						else if (elr.Ressource is Arbeitskraft)
						{
							// Activity is checked against the database server's date, with the
							// time dropped.
							if (!((Arbeitskraft)elr.Ressource).NochAktivNach(User.Current.Datenbankverbindung.GetDate().Date))
							{
								if (herkunft <= 1)
								{
									MessageBox.Show(this, Sprachtools.Translate("Die ausgewählte Arbeitskraft ist bereits ausgeschieden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
								}
								else
								{
									using (RessourcenFADialog Ufb = new RessourcenFADialog())
									{
										Ufb.ShowDialog(base.FindForm() ?? ZephirBaseForm4.MainWindow);
										switch (Ufb.ergebnis)
										{
											case 0:
												ucRessource.Ressource = null;
												ucRessource.Nummer = "";
												ucRessource.SucheStarten();
												return;
											case 2:
												ucRessource.Ressource = null;
												ucRessource.Nummer = "";
												return;
											default:
												break;
										}
									}
								}
							}
						}
						// Single machines, single workers and other non-tool resources always
						// count as exactly one.
						if (!(elr.Ressource is Werkzeug))
						{
							tbAnzahlMember.Value = 1;
							tbAnzahlMember.Protected = true;
						}
					}
				}

				if( elr.Ressource is AbstractDetaildatensatz)
					tbkurztext.Rtf = ((AbstractDetaildatensatz)elr.Ressource).BeschreibungRTF;

				// The resource's cost values go into the fields in this pairing: KostenTS to
				// tbKostenTA, KostenTPLohn to tbKostenTS, KostenTPMasch to tbKostenMasch.
				tbKostenFix.Value = elr.Ressource.Kostenobjekt.KostenFix;
				tbKostenTA.Value = elr.Ressource.Kostenobjekt.KostenTS;
				tbKostenTS.Value = elr.Ressource.Kostenobjekt.KostenTPLohn;
				tbKostenMasch.Value = elr.Ressource.Kostenobjekt.KostenTPMasch;

				// A fresh pick is marked as both setter and operator.
				cbBearbeiter.Checked = true;
				cbEinrichter.Checked = true;
			}
		}

		private void cobTyp_Validating(object sender, CancelEventArgs e)
		{
			// Keeps focus on the type list until a type is chosen.
			if (cobTyp.SelectedIndex < 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen StrukturTyp aus!"));
				cobTyp.Focus();
				e.Cancel = true;
				return;
			}
		}
		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancel or the cancel key close without any checks or saving.
			if (DialogResult != DialogResult.OK)
				return;

			if (elr == null || (elr != null && ucRessource.Ressource == null))
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Ressource aus!"));
				e.Cancel = true;
				return;
			}

			// At least one of setter and operator must be checked.
			if (elr != null && !cbBearbeiter.Checked && !cbEinrichter.Checked)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie für die Ressource an ob es sich um einen Einrichter oder Bearbeiter handelt."));
				e.Cancel = true;
				return;
			}

			if (elr != null && elr.Ressource is PoolBase)
			{
				if (tbAnzahlMember.Value < 0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie für die Anzahl einen Wert größer als '0' ein!"));
					e.Cancel = true;
					return;
				}
				// Rejects a count above the pool size, puts the pool size into the field and keeps
				// the dialog open.
				if (((PoolBase)elr.Ressource).AnzahlMember < tbAnzahlMember.Value)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Im gewählten Pool sind weniger Mitglieder als die von ihnen vorgegebene Anzahl der zu wählenden Mitglieder!"));
					tbAnzahlMember.Value = ((PoolBase)elr.Ressource).AnzahlMember;
					e.Cancel = true;
					return;
				}
			}

			try
			{
				// The replaced assignment is removed before the new one is validated, so it does
				// not count as a duplicate.
				if ( oldElr != null) 
					arbeitsgang.Eigenleistung.RemoveEigenleistungRessource( oldElr);
				// Whether elr is new and its stored count and usage type are captured before the
				// fields overwrite them, so a tool change can be detected after saving.
				bool elr_new = elr.isnew;
				int oldanzahl = elr.AnzahlRessourcen;
				int oldverw = (int)elr.Verwendungsart;

				elr.KostenFix = tbKostenFix.Value;
				elr.KostenTAmin = tbKostenTA.Value;
				elr.KostenTSminLohn = tbKostenTS.Value;
				elr.KostenTSminMasch = tbKostenMasch.Value;
				elr.Ressource = ucRessource.Ressource;
				elr.KurzText = tbkurztext.Rtf;
				elr.EigenleistungID = arbeitsgang.Eigenleistung.EigenleistungID;
				
				elr.Bearbeiter = cbBearbeiter.Checked;
				elr.Einrichter = cbEinrichter.Checked;

				elr.AnzahlRessourcen = tbAnzahlMember.Value;
				elr.BeimTerminierenBerücksichtigen = cbTerminieren.Checked;
				// Without the usage list, i.e. for every non-tool type, the usage type is stored
				// as Ohne.
				elr.Verwendungsart = cobVerwendungsart.Visible ? (Verwendungsart)cobVerwendungsart.SelectedItem : Verwendungsart.Ohne;

				// Can throw the exceptions caught below; they are shown to the user and keep the
				// dialog open.
				arbeitsgang.ArbeitsgangValidateRessource(elr, hinzufügen);

				elr.Save();

				if (elr.Ressource.StrukturTyp == StrukturTyp.Werkzeuge)
				{
					// The old usage type is compared with the list index, which works because the
					// index equals the enum value.
					bool zweitchanged = (oldanzahl != tbAnzahlMember.Value || oldverw != cobVerwendungsart.SelectedIndex);
					// For a new or changed tool with an output quantity, that quantity becomes the
					// step's processing quantity. Fachzahl sets the concept to Restriktiv and
					// Gestellzahl to Flexibel; e.g. Fachzahl with 4 sets Bearbeitungsmenge 4 and
					// Restriktiv. The step is saved inside its edit mode.
					if ((elr_new || zweitchanged) && elr.Verwendungsart != Verwendungsart.Ohne)
					{
						arbeitsgang.QueryEditmode();
						arbeitsgang.Bearbeitungsmenge.Wert = tbAnzahlMember.Value;
						// Konzept auf Restriktiv (Fachzahl) bzw Flexibel (Gestellzahl)
						if (cobVerwendungsart.SelectedIndex == (int)Verwendungsart.Fachzahl)
							arbeitsgang.Fertigungskonzept = Fertigungskonzept.Restriktiv;
						else if (cobVerwendungsart.SelectedIndex == (int)Verwendungsart.Gestellzahl)
							arbeitsgang.Fertigungskonzept = Fertigungskonzept.Flexibel;
						arbeitsgang.SetModified();
						arbeitsgang.Save(); 
						arbeitsgang.LeaveEditmode();
					}
				}
				// Only in add mode does the step get the assignment; an edited one is already in
				// its list.
				if (hinzufügen)
					arbeitsgang.AddEigenleistungRessource(elr);
			}
			catch (ArbeitsgangRessourceExistException ex)
			{
				ZephirEvents.Notification(ex.Message);
				e.Cancel = true;
				return;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex.Message);
				e.Cancel = true;
				return;
			}
		}

		// Verändern der Verwendungsart

		private void cobVerwendungsart_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ohne fixes the count at 1 and locks it; any other usage type restores the stored
			// count of elr, or 1 when there is none, and unlocks it.
			if ((cobVerwendungsart.SelectedItem as Verwendungsart) == Verwendungsart.Ohne)
			{
				tbAnzahlMember.Value = 1;
				tbAnzahlMember.Protected = true;
			}
			else
			{
				tbAnzahlMember.Value = (elr != null ? elr.AnzahlRessourcen : 1);
				tbAnzahlMember.Protected = false;
			}
		}

		#region Vom Designer generierter Code
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel tAnzahl;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Resource picker; its type is set by cobTyp and its AuswahlGeändert event drives
		/// ucRessource_AuswahlGeändert.
		/// </summary>
		private PPS.Ressourcen.RessourcenPicker ucRessource;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTS;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTA;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenFix;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox tbkurztext;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenMasch;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEinrichter;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBearbeiter;
		private WindowsControlLibrary.BaseControls.ZephirLabel lKostenMasch;
		private WindowsControlLibrary.BaseControls.ZephirLabel lKostenTA;
		private WindowsControlLibrary.BaseControls.ZephirLabel lKostenTS;
		/// <summary>
		/// Count field, locked in the designer; its lock is recomputed by the type, picker and
		/// usage handlers and by MaskenLaden.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAnzahlMember;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbTerminieren;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobVerwendungsart;
		private WindowsControlLibrary.BaseControls.ZephirLabel laVerwendungsart;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
                if (components != null)
                {
                    components .Dispose();
                }
            }
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cobVerwendungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laVerwendungsart = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbTerminieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbAnzahlMember = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tAnzahl = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbBearbeiter = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbEinrichter = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.lKostenMasch = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenMasch = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenFix = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lKostenTA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenTA = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lKostenTS = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenTS = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbkurztext = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucRessource = new PPS.Ressourcen.RessourcenPicker();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(384, 6);
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(296, 6);
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 297);
			this.buttonPanel.Size = new System.Drawing.Size(470, 40);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cobVerwendungsart);
			this.groupBox1.Controls.Add(this.laVerwendungsart);
			this.groupBox1.Controls.Add(this.cbTerminieren);
			this.groupBox1.Controls.Add(this.tbAnzahlMember);
			this.groupBox1.Controls.Add(this.tAnzahl);
			this.groupBox1.Controls.Add(this.cbBearbeiter);
			this.groupBox1.Controls.Add(this.cbEinrichter);
			this.groupBox1.Controls.Add(this.lKostenMasch);
			this.groupBox1.Controls.Add(this.tbKostenMasch);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.tbKostenFix);
			this.groupBox1.Controls.Add(this.lKostenTA);
			this.groupBox1.Controls.Add(this.tbKostenTA);
			this.groupBox1.Controls.Add(this.lKostenTS);
			this.groupBox1.Controls.Add(this.tbKostenTS);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbkurztext);
			this.groupBox1.Controls.Add(this.cobTyp);
			this.groupBox1.Controls.Add(this.ucRessource);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(470, 297);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// cobVerwendungsart
			// 
			this.cobVerwendungsart.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.cobVerwendungsart.BackColor = System.Drawing.SystemColors.Window;
			this.cobVerwendungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVerwendungsart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobVerwendungsart.FormattingEnabled = true;
			this.cobVerwendungsart.Location = new System.Drawing.Point(337, 77);
			this.cobVerwendungsart.Name = "cobVerwendungsart";
			this.cobVerwendungsart.SelectedID = 0;
			this.cobVerwendungsart.Size = new System.Drawing.Size(121, 23);
			this.cobVerwendungsart.TabIndex = 32;
			this.cobVerwendungsart.SelectedIndexChanged += new System.EventHandler(this.cobVerwendungsart_SelectedIndexChanged);
			// 
			// laVerwendungsart
			// 
			this.laVerwendungsart.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.laVerwendungsart.Location = new System.Drawing.Point(216, 79);
			this.laVerwendungsart.Name = "laVerwendungsart";
			this.laVerwendungsart.Size = new System.Drawing.Size(115, 23);
			this.laVerwendungsart.TabIndex = 31;
			this.laVerwendungsart.Text = "Verwendungsart";
			this.laVerwendungsart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.laVerwendungsart, "Geben Sie an, ob genau (Fachzahl) oder bis zur (Gestellzahl) Ausbringmenge herge" +
					"stellt werden soll");
			// 
			// cbTerminieren
			// 
			this.cbTerminieren.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.cbTerminieren.Checked = true;
			this.cbTerminieren.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbTerminieren.Location = new System.Drawing.Point(103, 268);
			this.cbTerminieren.Name = "cbTerminieren";
			this.cbTerminieren.Size = new System.Drawing.Size(364, 24);
			this.cbTerminieren.TabIndex = 30;
			this.cbTerminieren.Text = "Bei Kapazitätsplanung (Terminierung) berücksichtigen";
			// 
			// tbAnzahlMember
			// 
			this.tbAnzahlMember.BackColor = System.Drawing.Color.Beige;
			this.tbAnzahlMember.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzahlMember.Format = "n0";
			this.tbAnzahlMember.Location = new System.Drawing.Point(104, 79);
			this.tbAnzahlMember.MaxLength = 10;
			this.tbAnzahlMember.MinValue = 1;
			this.tbAnzahlMember.Name = "tbAnzahlMember";
			this.tbAnzahlMember.Protected = true;
			this.tbAnzahlMember.ReadOnly = true;
			this.tbAnzahlMember.Size = new System.Drawing.Size(88, 21);
			this.tbAnzahlMember.TabIndex = 2;
			this.tbAnzahlMember.TabStop = false;
			this.tbAnzahlMember.Value = 1;
			// 
			// tAnzahl
			// 
			this.tAnzahl.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tAnzahl.Location = new System.Drawing.Point(8, 79);
			this.tAnzahl.Name = "tAnzahl";
			this.tAnzahl.Size = new System.Drawing.Size(90, 21);
			this.tAnzahl.TabIndex = 29;
			this.tAnzahl.Text = "Anzahl";
			this.tAnzahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBearbeiter
			// 
			this.cbBearbeiter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.cbBearbeiter.Location = new System.Drawing.Point(216, 107);
			this.cbBearbeiter.Name = "cbBearbeiter";
			this.cbBearbeiter.Size = new System.Drawing.Size(88, 24);
			this.cbBearbeiter.TabIndex = 12;
			this.cbBearbeiter.Text = "?";
			// 
			// cbEinrichter
			// 
			this.cbEinrichter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.cbEinrichter.Location = new System.Drawing.Point(109, 107);
			this.cbEinrichter.Name = "cbEinrichter";
			this.cbEinrichter.Size = new System.Drawing.Size(80, 24);
			this.cbEinrichter.TabIndex = 11;
			this.cbEinrichter.Text = "Einrichter";
			// 
			// lKostenMasch
			// 
			this.lKostenMasch.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lKostenMasch.Location = new System.Drawing.Point(213, 170);
			this.lKostenMasch.Name = "lKostenMasch";
			this.lKostenMasch.Size = new System.Drawing.Size(152, 21);
			this.lKostenMasch.TabIndex = 23;
			this.lKostenMasch.Text = "Kosten TMP (Masch/ min)";
			this.lKostenMasch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenMasch
			// 
			this.tbKostenMasch.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.tbKostenMasch.BackColor = System.Drawing.Color.Beige;
			this.tbKostenMasch.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbKostenMasch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenMasch.Format = "n4";
			this.tbKostenMasch.Location = new System.Drawing.Point(371, 170);
			this.tbKostenMasch.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbKostenMasch.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbKostenMasch.Name = "tbKostenMasch";
			this.tbKostenMasch.Protected = true;
			this.tbKostenMasch.ReadOnly = true;
			this.tbKostenMasch.Size = new System.Drawing.Size(88, 21);
			this.tbKostenMasch.TabIndex = 9;
			this.tbKostenMasch.TabStop = false;
			this.tbKostenMasch.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(7, 170);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 21);
			this.label9.TabIndex = 17;
			this.label9.Text = "fixe Kosten";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenFix
			// 
			this.tbKostenFix.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenFix.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbKostenFix.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenFix.Format = "n4";
			this.tbKostenFix.Location = new System.Drawing.Point(104, 170);
			this.tbKostenFix.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbKostenFix.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbKostenFix.Name = "tbKostenFix";
			this.tbKostenFix.Size = new System.Drawing.Size(88, 21);
			this.tbKostenFix.TabIndex = 10;
			this.tbKostenFix.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			// 
			// lKostenTA
			// 
			this.lKostenTA.Location = new System.Drawing.Point(8, 138);
			this.lKostenTA.Name = "lKostenTA";
			this.lKostenTA.Size = new System.Drawing.Size(96, 21);
			this.lKostenTA.TabIndex = 13;
			this.lKostenTA.Text = "Kosten TS / min";
			this.lKostenTA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenTA
			// 
			this.tbKostenTA.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenTA.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbKostenTA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTA.Format = "n4";
			this.tbKostenTA.Location = new System.Drawing.Point(104, 138);
			this.tbKostenTA.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbKostenTA.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbKostenTA.Name = "tbKostenTA";
			this.tbKostenTA.Size = new System.Drawing.Size(88, 21);
			this.tbKostenTA.TabIndex = 5;
			this.tbKostenTA.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			// 
			// lKostenTS
			// 
			this.lKostenTS.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lKostenTS.Location = new System.Drawing.Point(213, 138);
			this.lKostenTS.Name = "lKostenTS";
			this.lKostenTS.Size = new System.Drawing.Size(152, 21);
			this.lKostenTS.TabIndex = 11;
			this.lKostenTS.Text = "Kosten TWP (Lohn/ min)";
			this.lKostenTS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenTS
			// 
			this.tbKostenTS.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.tbKostenTS.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenTS.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbKostenTS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTS.Format = "n4";
			this.tbKostenTS.Location = new System.Drawing.Point(371, 138);
			this.tbKostenTS.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbKostenTS.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbKostenTS.Name = "tbKostenTS";
			this.tbKostenTS.Size = new System.Drawing.Size(88, 21);
			this.tbKostenTS.TabIndex = 7;
			this.tbKostenTS.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(7, 201);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 19);
			this.label3.TabIndex = 5;
			this.label3.Text = "Kurztext";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(94, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "Ressource";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Typ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbkurztext
			// 
			this.tbkurztext.AcceptsTab = true;
			this.tbkurztext.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.tbkurztext.BilderNichtMöglich = true;
			this.tbkurztext.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkurztext.HideSelection = false;
			this.tbkurztext.IsBeschreibung = true;
			this.tbkurztext.Location = new System.Drawing.Point(104, 202);
			this.tbkurztext.MaxLength = 65000;
			this.tbkurztext.Name = "tbkurztext";
			this.tbkurztext.Palette = null;
			this.tbkurztext.Protected = false;
			this.tbkurztext.Size = new System.Drawing.Size(356, 60);
			this.tbkurztext.TabIndex = 13;
			this.tbkurztext.TabStop = false;
			this.tbkurztext.Text = "";
			// 
			// cobTyp
			// 
			this.cobTyp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTyp.Location = new System.Drawing.Point(104, 17);
			this.cobTyp.Name = "cobTyp";
			this.cobTyp.SelectedID = 0;
			this.cobTyp.Size = new System.Drawing.Size(356, 23);
			this.cobTyp.TabIndex = 0;
			this.cobTyp.SelectedIndexChanged += new System.EventHandler(this.cobTyp_SelectedIndexChanged);
			this.cobTyp.Validating += new System.ComponentModel.CancelEventHandler(this.cobTyp_Validating);
			// 
			// ucRessource
			// 
			this.ucRessource.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.ucRessource.Location = new System.Drawing.Point(104, 48);
			this.ucRessource.Name = "ucRessource";
			this.ucRessource.Ressource = null;
			this.ucRessource.RessourcenNummer = "";
			this.ucRessource.Size = new System.Drawing.Size(356, 23);
			this.ucRessource.TabIndex = 1;
			this.ucRessource.Typ = null;
			this.ucRessource.AuswahlGeändert += new System.EventHandler(this.ucRessource_AuswahlGeändert);
			// 
			// AGRessourcenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(470, 337);
			this.Controls.Add(this.groupBox1);
			this.Name = "AGRessourcenDialog";
			this.Text = "Ressourcen hinzufügen";
			this.Validating += new System.ComponentModel.CancelEventHandler(this.AGRessourcenDialog_Validating);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
