/*
 * Browses EDIFACT transactions, edits their message list, and builds and exports the EDIFACT
 * interchange text. The search panel on the left selects a transaction, the base form loads it
 * through DatensatzLaden, and the tab loaders fill the Allgemein, Vorschau and Protokoll tabs. In
 * edit mode the Vorschau tab runs StrukturErzeugen, WerteBerechnen and NachrichtErzeugen in that
 * order: it builds the segment tree from the profile, resolves and checks every value in place,
 * and then turns the tree into text. Saving stores the tree as XML in the transaction and one
 * Nachricht per list row, and Exportieren writes the text to the chosen file and records the
 * outcome as the transaction status. The flags speichern, geändert and aktualisieren decide when
 * the preview is rebuilt.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using Fenvito.Dal;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using BelegeModul;
using WaWi.Belege.Interfaces;
using System.Xml;
using System.IO;
using WindowsControlLibrary.Globalization;
using GeschäftspartnerModul;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace EDIFACT
{
	public partial class EdifactExportDialog : WindowsControlLibrary.Base.ZephirFormular
	{
		/// <summary>
		/// Column mapping used for every read and write of the structure tree (struktur, Nummer,
		/// Zuordnung, Typ, Min, Max and so on). The same instance goes to every EdifactParser call,
		/// so building, cleaning, reading and saving the tree all agree on column positions.
		/// </summary>
		private TreeListViewColumnIndex tlvColInd = new TreeListViewColumnIndex(0, 3, 4, 5, 6, 7, 8, 2, 1);
		/// <summary>
		/// Set when the user answers Yes in the invalid-character prompt, so later findings in the
		/// same run are converted without asking. WerteBerechnen resets it at its start.
		/// </summary>
		private bool zeichenfehlerErsetzen = false;
		/// <summary>
		/// Space-separated list of invalid strings that ZeichenKonvertierung could not change. Each
		/// string is added only once, and a non-empty list triggers the red summary at the end of
		/// WerteBerechnen.
		/// </summary>
		private string FehlerZeichen = "";
		/// <summary>
		/// Business object resolved from the mapping of the current UNH message. It stays in use
		/// for all following rows until the next UNH row replaces it.
		/// </summary>
		private object objekt;
		/// <summary>
		///  Nachricht
		/// </summary>
		private Nachricht[] nachricht;

		#region Konstruktoren

		/// <summary>
		/// Both constructors build the same form. This one also sets HandBuchTyp, and the two
		/// differ in the licence type passed to the base. The user argument is not read in either
		/// body, and the second one's beleg argument is not read either.
		/// </summary>
		public EdifactExportDialog(Benutzerverwaltung.User user)
			: base(LizenzTyp.Statistik, "43")
		{
			// Diese(r/s) Aufruf(e) ist/sind für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// Must run after InitializeComponent, because ButtonHinzufügen inserts the
			// designer-created buExport and buAktualisieren into the inherited toolbar.
			this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Einkauf;
			this.ButtonHinzufügen();

			profilPicker1.ProfilTyp = "rahmen";

			// Hands the search panel and tab control to the base form, which then drives record
			// loading through DatensatzLaden and the TabLoader entries below.
			this.InitZephirBaseClass(transaktionenSuchPanel1, tabControl1, false);
			transaktionenSuchPanel1.LvTransaktion.SelectedIndexChanged += new EventHandler(this.ActiveListView_SelectedIndexChanged);

			// Each tab gets its own loader, so the Allgemein, Vorschau and Protokoll views are
			// filled by TabAllgemeinLaden, TabEdifactLaden and TabProtokollLaden.
			TabLoader.Add(tabTransaktion, new System.Windows.Forms.MethodInvoker(TabAllgemeinLaden));
			TabLoader.Add(tabEdifact, new System.Windows.Forms.MethodInvoker(TabEdifactLaden));
			TabLoader.Add(tabFehler, new System.Windows.Forms.MethodInvoker(TabProtokollLaden));
		}

		public EdifactExportDialog(Benutzerverwaltung.User user, IBeleg beleg)
			: base(LizenzTyp.Beleg, "43")
		{
			// Diese(r/s) Aufruf(e) ist/sind für den Windows Form-Designer erforderlich.
			InitializeComponent();

			this.ButtonHinzufügen();

			profilPicker1.ProfilTyp = "rahmen";

			this.InitZephirBaseClass(transaktionenSuchPanel1, tabControl1, false);
			transaktionenSuchPanel1.LvTransaktion.SelectedIndexChanged += new EventHandler(this.ActiveListView_SelectedIndexChanged);

			TabLoader.Add(tabTransaktion, new System.Windows.Forms.MethodInvoker(TabAllgemeinLaden));
			TabLoader.Add(tabEdifact, new System.Windows.Forms.MethodInvoker(TabEdifactLaden));
			TabLoader.Add(tabFehler, new System.Windows.Forms.MethodInvoker(TabProtokollLaden));
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// The transaction list of the search panel is the list the base form treats as active for
		/// selection and updates.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				return transaktionenSuchPanel1.LvTransaktion;
			}
		}

		/// <summary>
		/// Cast of the base form's current record. It is null while no record is loaded, which
		/// tabControl1_SelectedIndexChanged checks before calling any loader.
		/// </summary>
		public Transaktion TA
		{
			get
			{
				return (Transaktion)this.Datensatz;
			}
		}

		/// <summary>
		/// Message records kept in the same order as the rows of lvProfildaten.
		/// ProfilDatenAktualisieren, WerteBerechnen and Speichern all index this array by row
		/// number.
		/// </summary>
		public Nachricht[] Nachricht
		{
			get
			{
				return nachricht;
			}
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Instead of updating the single row, the whole search is run again, which refreshes every
		/// row of the transaction list.
		/// </summary>
		protected override void UpdateListViewItem(ListViewItem item)
		{
			transaktionenSuchPanel1.SucheBeginnen();
		}

		/// <summary>
		/// Loads the transaction and then one Nachricht per message ID stored for it, in the order
		/// EdifactParser.GetNachrichtenIDs returns them. That order later has to match the row
		/// order built by ProfilDatenAktualisieren.
		/// </summary>
		protected override ZephirLockableDatenklasse DatensatzLaden(System.Int32 id)
		{
			Transaktion ta = new Transaktion(id);

			int[] nachrichtenIDs = EdifactParser.GetNachrichtenIDs(dbConn, ta.TransaktionenID);
			nachricht = new Nachricht[nachrichtenIDs.Length];
			for (int i = 0; i < nachrichtenIDs.Length; i++)
			{
				nachricht[i] = new Nachricht(ta, nachrichtenIDs[i]);
			}
			return ta;
		}

		/// <summary>
		/// Lädt einen leeren Datensatz
		/// </summary>
		protected override void Neu()
		{
			try
			{
				// While editing with the message list focused, "Neu" edits the message mapping
				// instead of starting a new transaction.
				if (lvProfildaten.ContainsFocus && editiermodus)
				{
					// The rows are cloned, so the dialog works on copies; with any result other
					// than OK the list keeps its rows unchanged.
					ListViewItem[] lvTemp = new ListViewItem[lvProfildaten.Items.Count];
					int i = 0;
					foreach (ListViewItem lvi in this.lvProfildaten.Items)
					{
						lvTemp[i] = (ListViewItem)lvi.Clone();
						i++;
					}

					using (EDIFACT.Dialoge.BelegZuordnungDialog btaDialog = new EDIFACT.Dialoge.BelegZuordnungDialog(user, lvTemp,
                            profilPicker1.ProfilID.ToString(), profilPicker1.Bezeichnung, lvProfildaten.Items.Count.ToString()))
					{
						if (btaDialog.ShowDialog() == DialogResult.OK)
						{
							lvProfildaten.Items.Clear();
							lvProfildaten.Items.AddRange(btaDialog.LvNachrichten);
						}
					}
				}
				else
				{
					// Clearing the array makes the next Speichern take the branch that creates
					// fresh Nachricht records with new running numbers.
					this.nachricht = null;
					base.Neu();
				}
			}
			catch (CallaTia.LicenseException) { }
			finally
			{
				UpdateButtons();
			}

			// Marks the preview as outdated, so the next TabEdifactLaden clears and rebuilds the
			// structure tree.
			geändert = true;
		}

		/// <summary>
		/// Starts with everything but Neu disabled and then enables buttons step by step. A focused
		/// transaction allows Bearbeiten, deleting needs the list itself to have focus, edit mode
		/// adds Speichern, Verwerfen and Export, and Aktualisieren also needs the Vorschau tab.
		/// With no focused transaction, edit mode still allows Speichern and Verwerfen.
		/// </summary>
		protected override void UpdateButtons()
		{
			this.buNeu.Enabled = true;
			this.buBearbeiten.Enabled = false;
			this.buLöschen.Enabled = false;
			this.buSpeichern.Enabled = false;
			this.buVerwerfen.Enabled = false;
			this.buExport.Enabled = false;
			this.buAktualisieren.Enabled = false;

			if (this.transaktionenSuchPanel1.LvTransaktion.FocusedItem != null)
			{
				this.buBearbeiten.Enabled = true;
				if (transaktionenSuchPanel1.LvTransaktion.ContainsFocus)
				{
					this.buLöschen.Enabled = true;
				}
				if (editiermodus)
				{
					this.buSpeichern.Enabled = true;
					this.buVerwerfen.Enabled = true;
					this.buExport.Enabled = true;
					if (this.tabControl1.SelectedTab == tabEdifact)
					{
						this.buAktualisieren.Enabled = true;
					}
				}
			}
			else if (editiermodus)
			{
				this.buSpeichern.Enabled = true;
				this.buVerwerfen.Enabled = true;
			}
		}

		/// <summary>
		/// Erstellt ein Datensatz-Objekt
		/// </summary>
		protected override ZephirLockableDatenklasse DatensatzErstellen()
		{
			return new Transaktion();
		}

		/// <summary>
		/// Übernimmt die Formulardaten in den aktuellen Datensatz.
		/// </summary>
		protected override void DatenÜbernehmen()
		{
			// Reads every value back from the read-only text boxes filled by TabAllgemeinLaden, so
			// those boxes must hold parseable text.
			TA.Nummer = tbTaID.Text;
			// DateTime.Parse uses the current culture, matching the ToShortDateString and ToString
			// output written into the box.
			TA.ErstellDatum = new ZephirDate(DateTime.Parse(tbTaErstelldatum.Text));
			// An empty export date leaves the stored ExportDatum as it was.
			if (!tbTaExportDatum.Text.Equals(""))
				TA.ExportDatum = new ZephirDate(DateTime.Parse(tbTaExportDatum.Text));
			// The status box holds the enum name, for example "Entwurf". It is parsed back to the
			// enum, and its numeric value is stored as a char.
			TA.Status = (char)(int)Enum.Parse(typeof(EdifactEnums.TransaktionsStatus), tbTaStatus.Text.Trim());
			TA.DateiName = tbTaDateiname.Text;

			#region KundenID holen
			string kundenID = "";
			// An empty receiver number stores an empty KundenID. Otherwise the business partner is
			// looked up by that number and its ID is stored as text.
			if (!tbTaEmpfängerNummer.Text.Equals(""))
			{
				WaWi.Geschäftspartner.Geschäftspartner kunde = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(this.tbTaEmpfängerNummer.Text);
				kundenID = kunde.ID.ToString();
			}
			TA.KundenID = kundenID;
			#endregion

			#region Interchange speichern

			// Only the first tree row, the "Transaktion" root built by StrukturErzeugen or
			// TabEdifactLaden, is turned into XML. With no tree, a single blank byte is stored,
			// which TabEdifactLaden treats as no saved interchange.
			if (tlvEdifactStruktur.ItemsCount > 0)
				TA.Interchange = EdifactParser.XMLProfilErzeugen(dbConn, "transaktion", tlvEdifactStruktur.Items[0], tlvColInd);
			else
				TA.Interchange = new byte[] { (byte)' ' };

			#endregion

			// The profile picker's Nummer has to be an integer string.
			TA.ProfilID = int.Parse(profilPicker1.Nummer);
			TA.Log = tbFehler.Text;
			TA.Bezeichnung = tbTaBezeichnung.Text;

		}

		/// <summary>
		/// Speichert
		/// </summary>
		/// <returns></returns>
		protected override bool Speichern()
		{
			// While this flag is set, TabEdifactLaden returns early and TabAllgemeinLaden skips
			// ProfilDatenAktualisieren, so the reloads triggered by the base save do not rebuild
			// the list or preview.
			speichern = true;
			if (base.Speichern())
			{
				// No array means a new transaction or a reset by Neu. Each list row becomes a new
				// Nachricht with a freshly reserved running number, which is also written back
				// into the row's Nr column.
				if (this.Nachricht == null)
				{
					nachricht = new Nachricht[lvProfildaten.Items.Count];
					for (int i = 0; i < lvProfildaten.Items.Count; i++)
					{
						Nachricht[i] = new Nachricht(this.Datensatz);
						Nachricht[i].TransaktionenID = ((IDatabaseRow)Datensatz).ID;
						// The Zuordnung column text and the row Tag (the message ID) come from
						// ProfilDatenAktualisieren or the mapping dialog. The Tag must parse as an
						// integer.
						Nachricht[i].Objekt = lvProfildaten.Items[i].SubItems[colNachrichtenZuordnung.Index].Text;
						Nachricht[i].ProfilID = System.Int32.Parse(lvProfildaten.Items[i].Tag.ToString());

						// Creating the LaufendeNummer and calling Save reserves the next number
						// for the Nummer column of the message table. Every pass through this loop
						// uses up one number.
						WindowsControlLibrary.LaufendeNummern.LaufendeNummer ln = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(dbConn, true, Fenvito.Dal.Schema.Tables.Edifactnachrichten.TableName, Fenvito.Dal.Schema.Tables.Edifactnachrichten.TableName + "." + Fenvito.Dal.Schema.Tables.Edifactnachrichten.Nummer.ColumnName, "1");
						ln.Save();
						nachricht[i].Nummer = ln.Nummer;
						lvProfildaten.Items[i].SubItems[colPDNachrichtenNr.Index].Text = ln.Nummer;

						// Edit mode is switched on only around each Save call. After the loop
						// editiermodus is false, whatever it was before.
						editiermodus = true;
						Nachricht[i].Save();
						editiermodus = false;

					}
				}
				else
				{
					// An empty array, as loaded for a transaction with no stored messages, is
					// treated like a new one: every row gets a new Nachricht and number. Here the
					// number is not copied back into the list.
					if (nachricht.Length == 0)
					{
						nachricht = new Nachricht[lvProfildaten.Items.Count];
						for (int i = 0; i < lvProfildaten.Items.Count; i++)
						{
							nachricht[i] = new Nachricht(this.Datensatz);
							nachricht[i].TransaktionenID = ((IDatabaseRow)Datensatz).ID;
							nachricht[i].Objekt = lvProfildaten.Items[i].SubItems[colNachrichtenZuordnung.Index].Text;
							nachricht[i].ProfilID = System.Int32.Parse(lvProfildaten.Items[i].Tag.ToString());

							WindowsControlLibrary.LaufendeNummern.LaufendeNummer ln = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(dbConn, true, Fenvito.Dal.Schema.Tables.Edifactnachrichten.TableName, Fenvito.Dal.Schema.Tables.Edifactnachrichten.TableName + "." + Fenvito.Dal.Schema.Tables.Edifactnachrichten.Nummer.ColumnName, "1");
							ln.Save();
							nachricht[i].Nummer = ln.Nummer;

							editiermodus = true;
							nachricht[i].Save();
							editiermodus = false;
						}
					}
					else
					{
						// Array hat mehr/weniger Nachrichten als tatsächlich im Profil enthalten sind
						if (nachricht.Length < lvProfildaten.Items.Count)
						{
							// Growing case, for example 3 stored messages and 5 rows: the old
							// entries are copied into a new array of 5, and slots 3 and 4 stay
							// null until the loop below creates them.
							Nachricht[] temp = (Nachricht[])this.Nachricht.Clone();
							nachricht = new Nachricht[lvProfildaten.Items.Count];
							for (int i = 0; i < temp.Length; i++)
							{
								this.Nachricht[i] = temp[i];
							}

						}
						else if (this.Nachricht.Length > lvProfildaten.Items.Count)
						{
							// Überflüssige Nachrichten im Array löschen
							for (int i = this.Nachricht.Length - 1; i >= lvProfildaten.Items.Count; i--)
							{
								// Shrinking case, for example 5 stored messages and 3 rows:
								// entries 4 and then 3 are deleted. The array keeps its length,
								// but the loop below only touches indices 0 to 2.
								Nachricht[i].Delete();
							}
						}
						// Existing messages keep the number shown in the list's Nr column, so the
						// list must still match the array row by row.
						for (int i = 0; i < lvProfildaten.Items.Count; i++)
						{
							if (Nachricht[i] == null)
							{
								Nachricht[i] = new Nachricht(Datensatz);
							}
							Nachricht[i].TransaktionenID = ((IDatabaseRow)Datensatz).ID;
							Nachricht[i].Objekt = lvProfildaten.Items[i].SubItems[colNachrichtenZuordnung.Index].Text;
							Nachricht[i].ProfilID = System.Int32.Parse(lvProfildaten.Items[i].Tag.ToString());
							Nachricht[i].Nummer = lvProfildaten.Items[i].SubItems[colPDNachrichtenNr.Index].Text;

							editiermodus = true;
							Nachricht[i].Save();
							editiermodus = false;
						}
					}
				}
				// Both outcomes clear the save flag and end edit mode on the transaction.
				speichern = false;
				TA.LeaveEditmode();
				return true;
			}

			speichern = false;
			TA.LeaveEditmode();
			return false;
		}

		/// <summary>
		/// Editing starts in the message list, which is where Neu opens the mapping dialog.
		/// </summary>
		protected override void AktionenBeiBearbeiten()
		{
			lvProfildaten.Focus();
			geändert = true;
		}

		/// <summary>
		/// Clears the profile selection, so a new transaction starts without messages until a
		/// profile is picked.
		/// </summary>
		protected override void AktionenBeiNeu()
		{
			profilPicker1.Focus();
			profilPicker1.EintragLöschen();
			geändert = true;
		}

		/// <summary>
		/// Dependent transaction data is deleted first. The base deletion of the record runs only
		/// if that succeeds, and otherwise an error message is shown.
		/// </summary>
		protected override void Löschen()
		{
			if (EdifactParser.LöscheTransaktionsDaten(dbConn, TA.TransaktionenID))
			{
				base.Löschen();
			}
			else
				MessageBox.Show(Sprachtools.Translate("Das Löschen der Transaktion ist fehlgeschlagen. \nVon der Transaktion abhängige Daten konnten nicht gelöscht werden."), Sprachtools.Translate("Fehler beim Löschen"));

			// Set in both outcomes, so the next preview load starts from a cleared tree.
			geändert = true;
		}

		#endregion

		#region Ereignisbehandlung

		/// <summary>
		/// The base handler runs first for the inherited buttons. Aktualisieren then forces a full
		/// rebuild of the preview through the aktualisieren flag.
		/// </summary>
		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick(e);

			if (e.Button == buAktualisieren)
			{
				aktualisieren = true;
				TabEdifactLaden();
				aktualisieren = false;
				return;
			}

			if (e.Button == buExport)
			{
				Exportieren();
			}
		}

		private void buVerzeichnisImport_Click(object sender, System.EventArgs e)
		{
			using (EDIFACT.Tools.VerzeichnisseEintragenDialog temp = new EDIFACT.Tools.VerzeichnisseEintragenDialog(user))
			{
				temp.ShowDialog();
			}
		}

		/// <summary>
		/// OK in the confirmation box opens EdifactSchnittstellenDialog, and any other answer opens
		/// the SchnittstellenEditor.
		/// </summary>
		private void buSchnittstellenDef_Click(object sender, EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Edifact?"), Sprachtools.Translate(""),MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				using (var Neu = new EdifactSchnittstellenDialog())
				{
					Neu.ShowDialog();
				}
			}
			else
				using (SchnittstellenEditor myEditor = new SchnittstellenEditor(this.user))
				{
					myEditor.ShowDialog();
				}
		}

		/// <summary>
		/// A new profile selection rebuilds the message rows only in edit mode. The preview is
		/// always marked as outdated.
		/// </summary>
		private void profilPicker1_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (editiermodus)
			{
				ProfilDatenAktualisieren();
			}
			geändert = true;
		}

		private void buTest_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Only picks the target path. The file is created later, when Exportieren runs.
		/// </summary>
		private void buDatei_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog open = new SaveFileDialog())
			{
				if (open.ShowDialog() == DialogResult.OK)
				{
					tbTaDateiname.Text = open.FileName;
				}
			}
		}

		/// <summary>
		/// After the base discards the changes, the transaction's edit mode is released explicitly.
		/// </summary>
		protected override void Verwerfen()
		{
			base.Verwerfen();
			TA.LeaveEditmode();
		}

		private void profilPicker1_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Stores the search panel's transaction ID as the interchange reference number, then
		/// reloads the Allgemein tab.
		/// </summary>
		private void LvTransaktion_SelectedIndexChanged(object Sender, System.EventArgs e)
		{
			EdifactFunktionen.interchangeReferenceNumber = transaktionenSuchPanel1.TAID;
			TabAllgemeinLaden();
		}

		/// <summary>
		/// Each branch returns at once when no record is loaded, and then UpdateButtons is not
		/// reached.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControl1.SelectedTab == tabTransaktion)
			{
				if ((TA == null))
					return;

				TabAllgemeinLaden();
			}
			else if (tabControl1.SelectedTab == tabEdifact)
			{
				if ((TA == null))
					return;

				// A transaction without a stored interchange forces a full rebuild. Otherwise the
				// loader can reuse the existing tree or rebuild it from the saved XML.
				if (TA.Interchange == null || TA.Interchange.Length == 0)
				{
					aktualisieren = true;
					TabEdifactLaden();
					aktualisieren = false;
				}
				else
					TabEdifactLaden();
			}
			else if (tabControl1.SelectedTab == tabFehler)
			{
				if ((TA == null))
					return;

				TabProtokollLaden();
			}
			UpdateButtons();
		}

		/// <summary>
		/// Highlighting only makes sense once interchange text exists and a tree row is focused.
		/// </summary>
		private void tlvEdifactStruktur_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!tbEdifactNachricht.Text.Equals("") && this.tlvEdifactStruktur.FocusedItem != null)
			{
				EdifactElementSelektieren();
			}
		}

		private void button2_Click(object sender, EventArgs e)
		{
			using (Dialoge.EdifactMappingEditor mapping = new Dialoge.EdifactMappingEditor(user, EdifactEnums.Bearbeitungstyp.nachricht))
			{
				if (mapping.DialogResult != DialogResult.Cancel)
					mapping.ShowDialog();
			}
		}


		#endregion

		#region private Methoden

		/// <summary>
		/// The buttons go in at toolbar positions 4 and 5, so they sit between the inherited
		/// buttons. Their image indices refer to the inherited image list.
		/// </summary>
		private void ButtonHinzufügen()
		{
			toolBar.Buttons.Insert(4, buExport);
			buExport.ImageIndex = 11;
			toolBar.Buttons.Insert(5, buAktualisieren);
			buAktualisieren.ImageIndex = 7;
		}

		#region Tabs Loader
		/// <summary>
		/// A new transaction reserves its number here. Each call for a new record saves the running
		/// number again, and the number gives both the reference number and the default name
		/// "Transaktion&lt;number&gt;".
		/// </summary>
		private void TabAllgemeinLaden()
		{
			if ((this.TA.IsNew))
			{
				this.tbTaErstelldatum.Text = new ZephirDate(DateTime.Now).Date.ToShortDateString();
				this.tbTaStatus.Text = EdifactEnums.TransaktionsStatus.Entwurf.ToString();
				LaufendeNummer ln = new LaufendeNummer(dbConn, true, Fenvito.Dal.Schema.Tables.Edifacttransaktionen.TableName,
					Fenvito.Dal.Schema.Tables.Edifacttransaktionen.TableName + "." + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.aNummer.ColumnName, "1");
				ln.Save();
				tbTaID.Text = ln.Nummer;
				tbTaBezeichnung.Text = Sprachtools.Translate("Transaktion{0}", ln.Nummer);
			}
			else
			{
				tbTaErstelldatum.Text = TA.ErstellDatum.ToString();
				tbTaStatus.Text = Enum.GetName(typeof(EdifactEnums.TransaktionsStatus), (int)TA.Status);
				tbTaID.Text = TA.Nummer;
				tbTaBezeichnung.Text = TA.Bezeichnung;
				// The profile shown comes from the selected row of the search panel. Without a
				// selection the picker keeps its current profile.
				if ((transaktionenSuchPanel1.LvTransaktion.SelectedItems.Count > 0))
				{
					profilPicker1.DatensatzID = Int32.Parse(transaktionenSuchPanel1.ProfilID);
					profilPicker1.Bezeichnung = transaktionenSuchPanel1.ProfilName;
				}

				// With no export date the text box keeps whatever it showed before.
				if (TA.ExportDatum != null)
					this.tbTaExportDatum.Text = TA.ExportDatum.ToString();
				this.tbTaDateiname.Text = TA.DateiName;
				if (!speichern)
					ProfilDatenAktualisieren();

			}
		}

		/// <summary>
		/// Returns in every branch without changing tbFehler, which keeps the log text
		/// WerteBerechnen appended.
		/// </summary>
		private void TabProtokollLaden()
		{
			if (TA == null)
				return;

			if (TA.IsNew)
				return;
		}
		#endregion

		private void ProfilDatenAktualisieren()
		{
			// Builds one row per message and per object mapping. For example, a profile message
			// with two mappings of the current transaction gives two rows with Pos 0 and 1 and the
			// same Tag, which is the message ID.
			lvProfildaten.Items.Clear();
			ZephirListView lvTemp = EdifactParser.GetNachrichtenImProfil(dbConn, this.profilPicker1.Nummer);

			if (lvTemp != null)
			{
				foreach (System.Windows.Forms.ListViewItem lvItem in lvTemp.Items)
				{
					string[] objectTypen = EdifactParser.GetObjectZuordnung(dbConn, lvItem.Tag.ToString(), this.transaktionenSuchPanel1.TAID);
					for (int i = 0; i < objectTypen.Length; i++)
					{
						System.Windows.Forms.ListViewItem neu = new ListViewItem(new string[lvProfildaten.Columns.Count]);
						// Pos restarts at 0 for each message of the profile.
						neu.SubItems[colPDNachrichtenPos.Index].Text = i.ToString();
						// The message array follows the rows of the list, so the row about to be
						// added gives the index.
						if (Nachricht != null && lvProfildaten.Items.Count < Nachricht.Length)
							neu.SubItems[colPDNachrichtenNr.Index].Text = Nachricht[lvProfildaten.Items.Count].Nummer;
						else
							neu.SubItems[colPDNachrichtenNr.Index].Text = Sprachtools.Translate("0");
						// Type, version and profile come from sub-items 2, 3 and 4 of the rows
						// returned by GetNachrichtenImProfil.
						neu.SubItems[colPDNachrichtenTyp.Index].Text = lvItem.SubItems[2].Text;
						neu.SubItems[colPDNachrichtenVersion.Index].Text = lvItem.SubItems[3].Text;
						neu.SubItems[colPDNachrichtenProfil.Index].Text = lvItem.SubItems[4].Text;
						neu.Tag = lvItem.Tag;
						neu.SubItems[colNachrichtenZuordnung.Index].Text = objectTypen[i];
						lvProfildaten.Items.Add(neu);
					}
				}
				lvProfildaten.SelectNextItem();
			}

			// The receiver comes from the selected search row if there is one. Otherwise it comes
			// from the profile's receiver identification, and it is left blank when the profile
			// has none.
			if ((transaktionenSuchPanel1.LvTransaktion.SelectedItems.Count > 0))
			{
				tbTaEmpfängerNummer.Text = transaktionenSuchPanel1.KundenNummer;
				tbTaEmpfängerName.Text = transaktionenSuchPanel1.KundenName;
			}
			else
			{
				string[] identifikation = EdifactParser.GetEmpfängerIdentifikation(this.dbConn, profilPicker1.Nummer);
				if (identifikation != null)
				{
					tbTaEmpfängerNummer.Text = identifikation[0];
					tbTaEmpfängerName.Text = identifikation[1];
				}
				else
				{
					tbTaEmpfängerNummer.Text = Sprachtools.Translate("");
					tbTaEmpfängerName.Text = Sprachtools.Translate("");
				}
			}
		}

		/// <summary>
		/// Requires at least one row in lvProfildaten. Only the first row of each run of equal Tags
		/// keeps its ID and the others get "". For example, Tags 5,5,7,5 give "5","","7","5", so a
		/// message ID that appears in separate runs shows up more than once.
		/// </summary>
		private string[] GetNachrichtenIDs()
		{
			string[] IDs = new string[lvProfildaten.Items.Count];
			//Entsprechend der Anzahl der verschiedenen Nachrichten zählen
			IDs[0] = lvProfildaten.Items[0].Tag.ToString();
			for (int i = 1; i < lvProfildaten.Items.Count; i++)
			{
				if (lvProfildaten.Items[i].Tag.ToString() != lvProfildaten.Items[i - 1].Tag.ToString())
				{
					IDs[i] = lvProfildaten.Items[i].Tag.ToString();
				}
				else
				{
					IDs[i] = "";
				}
			}
			return IDs;
		}

		/// <summary>
		/// Counts every row with this Tag, not just one run. For Tags 5,5,7,5 and ID "5" the result
		/// is 3.
		/// </summary>
		private int GetNachrichtenZahlProID(string nachrichtenID)
		{
			int count = 0;
			for (int i = 0; i < lvProfildaten.Items.Count; i++)
			{
				if (lvProfildaten.Items[i].Tag.ToString() == nachrichtenID)
				{
					count++;
				}
			}
			return count;
		}

		#region Conversion
		/// <summary>
		/// Loads the profile XML, adds messages for each non-empty ID from GetNachrichtenIDs, and
		/// builds the tree under a new "Transaktion" root that carries TA.ID in the Zuordnung
		/// column. Application.DoEvents lets the progress label repaint between steps.
		/// </summary>
		private void StrukturErzeugen()
		{
			labelFortschritt.Text = Sprachtools.Translate("Struktur wird erzeugt...");
			Application.DoEvents();
			EdifactParser parser = new EdifactParser();
			XmlDocument xDoc = EdifactParser.ProfilLaden(dbConn, profilPicker1.Nummer);
			string[] nachrichtenIDs = GetNachrichtenIDs();
			// Profil in XML Array übertragen
			// die Nachricht mit den jeweiligen IDs aus dem Array in das Profil einfügen
			foreach (string id in nachrichtenIDs)
			{
				if (!"".Equals(id))
				{
					// The last argument is the row count for that ID minus one. For example, three
					// rows with ID "5" pass 2.
					xDoc = EdifactParser.InsertNachrichtenInProfil(xDoc, id,
						GetNachrichtenZahlProID(id) - 1, tlvColInd);
				}
			}
			TreeListViewItem item = EdifactParser.EdifactStrukturAusProfil(dbConn, xDoc, tlvColInd, true, "0");
			item.Items.Sortable = false;

			Application.DoEvents();
			Console.Out.WriteLine(xDoc.OuterXml.ToString());
			tlvEdifactStruktur.Items.Clear();
			tlvEdifactStruktur.Items.Sortable = false;
			TreeListViewItem node = new TreeListViewItem(new string[tlvEdifactStruktur.Columns.Count]);
			node.SubItems[tlvColInd.struktur].Text = Sprachtools.Translate("Transaktion");
			node.SubItems[tlvColInd.Zuordnung].Text = TA.ID.ToString();
			node.Items.Sortable = false;
			node.Items.AddRange(item.Items);
			tlvEdifactStruktur.Items.Add(node);
			// The tree is hidden while CleanEdifactStruktur removes rows, and shown again
			// afterwards.
			tlvEdifactStruktur.Visible = false;
			labelFortschritt.Text = Sprachtools.Translate("Überflüssige Elemente werden entfernt...");
			progressBar.Value = 10;
			Application.DoEvents();
			EdifactParser.CleanEdifactStruktur(tlvEdifactStruktur, tlvColInd);
			tlvEdifactStruktur.Visible = true;
		}

		private void NachrichtErzeugen()
		{
			labelFortschritt.Text = Sprachtools.Translate("Nachricht wird erzeugt...");
			Application.DoEvents();
			TreeListViewItem lvc = new TreeListViewItem(new string[tlvEdifactStruktur.Columns.Count]);
			lvc.Items.Sortable = false;
			// The items are not handed to lvc: a tree item taken into another collection leaves the structure tree, which the
			// line below reads (lvc itself is not read).
			tbEdifactNachricht.Text = EdifactParser.EdifactNachrichtErzeugen("", tlvEdifactStruktur.Items[0], tlvColInd,
							EdifactParser.Trennzeichen);
		}

		/// <summary>
		/// Walks every row of the expanded tree once, top to bottom, and replaces mapping
		/// expressions in the Zuordnung column with resolved values. It checks characters and
		/// lengths along the way and appends each finding to tbFehler.
		/// </summary>
		private void WerteBerechnen()
		{
			labelFortschritt.Text = Sprachtools.Translate("Konvertierung der Daten...");
			Application.DoEvents();
			zeichenfehlerErsetzen = false;
			EdifactFunktionen.interchangeReferenceNumber = TA.Nummer;

			if (tlvEdifactStruktur.Items.Count > 0)
			{
				FehlerZeichen = "";
				tbFehler.Text += NeuerProtokollAbschnitt();
				bool sgmtError = false;
				// The counters in EdifactFunktionen are shared static state. They are reset per
				// run so the functions called through Zuordnung_Funktion see counts for this run
				// only.
				EdifactFunktionen.anzahlGruppen = 0;
				EdifactFunktionen.anzahlNachrichten = 0;
				string[] identifikation = EdifactParser.GetInterchangeIdentifikation(dbConn, profilPicker1.Nummer);

				// Selects the top item and steps back to a row without a parent. ExpandAll then
				// makes every nested row reachable for SelectNextItem.
				tlvEdifactStruktur.TopItem.Selected = true;
				tlvEdifactStruktur.TopItem.Focused = true;
				while (tlvEdifactStruktur.SelectedItems[0].Parent != null)
				{
					tlvEdifactStruktur.SelectPrevItem();
				}
				tlvEdifactStruktur.Select();
				tlvEdifactStruktur.ExpandAll();

				// SelectNextItem returns false after the last row, which ends the walk. The root
				// itself is never processed.
				while (tlvEdifactStruktur.SelectNextItem())
				{
					// A UNA row sets the separators used later by NachrichtErzeugen. The extra
					// step moves on, so the checks below run on the row after UNA and not on UNA
					// itself.
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.struktur].Text.IndexOf("UNA") != -1)
					{
						EdifactParser.TrennzeichenSetzen(tlvEdifactStruktur, tlvColInd);
						tlvEdifactStruktur.SelectNextItem();
					}

					// sgmtError stays false within this method, so each UNH row counts as a
					// message. The segment counter starts at -1, so if the UNH row is itself
					// tagged "segment" the increment below brings it to 0.
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.struktur].Text.IndexOf("UNH") != -1)
					{
						if (sgmtError == false)
						{
							EdifactFunktionen.anzahlNachrichten++;
						}
						EdifactFunktionen.anzahlSegmenteInNachricht = -1;

						// The Nummer column of the UNH row is used as a row index into
						// lvProfildaten and into the Nachricht array, so it must be a valid index
						// for both.
						string nummer = tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Nummer].Text;
						objekt = EdifactParser.GetObjektFromCode(user,
							lvProfildaten.Items[int.Parse(nummer)].SubItems[colNachrichtenZuordnung.Index].Text);

						// Before the messages are saved, the number shown in the list is used.
						if (Nachricht != null)
							EdifactFunktionen.nachrichtenReferenceNumber = Nachricht[int.Parse(nummer)].Nummer;
						else
							EdifactFunktionen.nachrichtenReferenceNumber = lvProfildaten.Items[int.Parse(nummer)].SubItems[colPDNachrichtenNr.Index].Text;
					}
					if (tlvEdifactStruktur.FocusedItem.Tag.Equals("segment"))
					{
						EdifactFunktionen.anzahlSegmenteInNachricht++;
					}
					string temp = "";
					// A "#LS" expression is handed to Zuordnung_Liste along with the tree itself,
					// so that call can work on the tree directly.
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.IndexOf("#LS") != -1)
					{
						EdifactParser.Zuordnung_Liste(this.dbConn,
							tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text, objekt, tlvEdifactStruktur, tlvColInd);
					}
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.IndexOf("#PS") != -1)
					{
						temp = EdifactParser.Zuordnung_Pfad(dbConn,
							tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text, objekt);
						// An unchanged result means the path could not be resolved. The expression
						// stays in the row and the row is logged with its tree path.
						if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Equals(temp))
						{
							tbFehler.Text +=
								"Zuordnungsfehler: " + temp + "   (" + FullPath(tlvEdifactStruktur.FocusedItem) + ")\n";
						}
						else
						{
							tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text = temp;
						}
					}
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.IndexOf("#FS") != -1)
					{
						temp = EdifactParser.Zuordnung_Funktion(this.dbConn,
							tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text,
							objekt, tlvEdifactStruktur);
						if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Equals(temp))
						{
							tbFehler.Text +=
								"Zuordnungsfehler: " + temp + "   (" + FullPath(tlvEdifactStruktur.FocusedItem) + ")\n";
						}
						else
						{
							tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text = temp;
						}
					}
					// Rows other than fields get an empty type with 0 and 0 as bounds. Fields take
					// type, minimum and maximum from their columns, which must hold integers.
					EdifactDataTyp dataTyp = new EdifactDataTyp("", 0, 0);
					if (tlvEdifactStruktur.FocusedItem.Tag.Equals("field"))
					{
						dataTyp = new EdifactDataTyp(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Typ].Text,
							int.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Min].Text),
							int.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Max].Text));
					}
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Length > 0)
					{
						// SyntaxTest returns the invalid strings found in the value, or null when
						// there are none.
						string[] customs = EdifactParser.SyntaxTest(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text,
							identifikation[0], dataTyp);
						if (customs != null)
						{
							bool konvertieren = false;
							if (zeichenfehlerErsetzen == false)
							{
								string s = "";
								foreach (string sz in customs)
								{
									if (sz.Length > 0 && s.IndexOf(sz) == -1)
										s += " " + sz;
								}
								// Yes converts this finding and all later ones without asking
								// again, No converts only this one, and Cancel leaves it as it is.
								DialogResult result =
									System.Windows.Forms.MessageBox.Show(
										Sprachtools.Translate("Während der Konvertierung wurden ungültige Zeichen gefunden: {0}\n Alle Fehler korrigieren = Ja\n Nur diesenFehler korrigieren = Nein\n Fehler nicht korrigieren = Abbrechen", s),
										Sprachtools.Translate("Konvertierungsfehler"), MessageBoxButtons.YesNoCancel);
								if (result == DialogResult.Yes)
								{
									konvertieren = true;
									zeichenfehlerErsetzen = true;
								}
								else if (result == DialogResult.No)
								{
									konvertieren = true;
								}
							}
							else
							{
								konvertieren = true;
							}
							if (konvertieren)
							{
								foreach (string s in customs)
								{
									if (s.Length > 0)
									{
										string newSX = EdifactParser.ZeichenKonvertierung(s, identifikation[0], dataTyp);
										// A conversion that changes nothing leaves the string in
										// FehlerZeichen for the summary at the end.
										if (!newSX.Equals(s))
										{
											tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text =
												tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Replace(s, newSX);
											tbFehler.Text += "Ersetzung: " + s + "-->" + newSX + "   (" + FullPath(tlvEdifactStruktur.FocusedItem) + ")\n";
										}
										else
										{
											if (FehlerZeichen.IndexOf(s) == -1)
												FehlerZeichen += s + " ";
										}
									}
								}
								konvertieren = false;
							}
						}

						if (tlvEdifactStruktur.FocusedItem.Tag.Equals("field"))
						{
							// The length test runs on the value after any conversion. Negative
							// results are error codes: -1 too short, -2 too long, -3 not numeric.
							// Any other negative value logs an empty message.
							int lengthTest = EdifactParser.DatentypTest(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text, dataTyp);
							if (lengthTest < 0)
							{
								string fehler = "";
								switch (lengthTest)
								{
									case -1:
										fehler = "Fehler: Min-Länge (" + dataTyp.minLength.ToString() + ") unterschritten!";
										break;
									case -2:
										fehler = "Fehler: Max-Länge (" + dataTyp.maxLength.ToString() + ") überschritten! ";
										break;
									case -3:
										fehler = "Fehler: Numerischer Wert erwartet!";
										break;
								}
								tbFehler.Text += NeuerProtokollAbschnitt();
								tbFehler.Text += fehler + "   (" + FullPath(tlvEdifactStruktur.FocusedItem) + ")\n";
							}
						}
					}
					// Advances the progress bar by progressValue for every visited row, whether or
					// not it held a mapping.
					IncrementProgressBar();
				}
				if (FehlerZeichen.Length > 0)
				{
					int startV = tbFehler.TextLength;
					tbFehler.Text += NeuerProtokollAbschnitt();
					tbFehler.Text +=
						"Fehler: Es konnten nicht alle illegalen Zeichen ersetzt werden!\n";
					// Reassigning Text rebuilds the whole log, so the red colour is applied only
					// after this step.
					tbFehler.Text = Sprachtools.Translate("{0}   Zeichen: {1}", tbFehler.Text, FehlerZeichen);
					// Colours the summary block red.
					tbFehler.Select(startV, tbFehler.TextLength - 1);
					tbFehler.SelectionColor = Color.Red;
					tbFehler.Select(0,0);
				}
			}
		}

		/// <summary>
		/// The time parts are not zero-padded, so 09:05:07 appears as "9:5:7".
		/// </summary>
		string NeuerProtokollAbschnitt()
		{
			return "==========\n" + new ZephirDate(DateTime.Now).ToString() + " " + DateTime.Now.TimeOfDay.Hours + ":" + DateTime.Now.TimeOfDay.Minutes + ":" + DateTime.Now.TimeOfDay.Seconds + "\n----------\n";
		}

		#endregion
		
		#region Progressbar

		#region Variablen
		private int progressValue;
		#endregion

		/// <summary>
		/// The maximum is the number of tree rows, and each row in WerteBerechnen adds 1. The start
		/// value of 20 is a head start, and ProgressBar.Increment stops at Maximum.
		/// </summary>
		private void ProgressBarAktivieren()
		{
			progressValue = 1;
			progressBar.Minimum = 0;
			progressBar.Maximum = tlvEdifactStruktur.ItemsCount;
			progressBar.Value = 20;
		}

		private void IncrementProgressBar()
		{
			progressBar.Increment(progressValue);
			Application.DoEvents();
		}

		#endregion

		#region XML Erzeugung, Speicherung, Anzeige, Nachrichtenerzeugung
				
		#region variablen
		/// <summary>
		/// speichern blocks preview and list reloads during Speichern. geändert makes the next
		/// preview load clear the tree. aktualisieren forces a rebuild even when a tree exists.
		/// </summary>
		bool speichern = false;
		bool geändert = false;
		bool aktualisieren = false;
		#endregion

		/// <summary>
		/// Decides between three cases. In the first it only shows the "no mapping" text, when no
		/// mapping exists and the saved interchange is empty. In the second it rebuilds from the
		/// profile, when in edit mode and either aktualisieren is set or the tree is empty. In the
		/// third it rebuilds the tree from the saved XML. Outside edit mode with an empty tree, the
		/// saved XML is used.
		/// </summary>
		private void TabEdifactLaden()
		{
			tbEdifactNachricht.Text = Sprachtools.Translate("Es existiert noch keine Zuordnung.");
			// lvProfildaten Prüfen
			if (TA.Interchange != null &&
								(lvProfildaten.Items.Count == 0 ||
								lvProfildaten.Items[0].SubItems[colNachrichtenZuordnung.Index].Text.Equals(""))
								)
			{
				// Leer?
				if (TA.Interchange.Length == 0)
				{
					tbEdifactNachricht.Text = Sprachtools.Translate("Es existiert noch keine Zuordnung.");
					return;
				}

			}
			if (speichern)
				return;
			// Clearing the tree here makes ItemsCount zero, so in edit mode the rebuild below
			// always runs after a change.
			if (geändert)
				tlvEdifactStruktur.Items.Clear();
			if ((aktualisieren || tlvEdifactStruktur.ItemsCount == 0))
			{
				if (editiermodus)
				{
					// The result panes are hidden while only the progress panel shows. They are
					// made visible again after NachrichtErzeugen.
					this.gbInterchange.Visible = false;
					this.gbStruktur.Visible = false;
					this.zephirSplitter1.Visible = false;
					panelFortschritt.Visible = true;
					progressBar.Visible = true;
					progressBar.Value = 1;
					tbEdifactNachricht.Text = Sprachtools.Translate("");
					// The order matters: the tree must exist before the progress maximum is taken
					// from its row count, and values must be resolved before the text is built
					// from them.
					StrukturErzeugen();
					ProgressBarAktivieren();

					EdifactFunktionen.interchangeReferenceNumber = TA.Nummer;

					WerteBerechnen();
					NachrichtErzeugen();

					progressBar.Visible = false;
					panelFortschritt.Visible = false;
					geändert = false;
					this.gbInterchange.Visible = true;
					this.gbStruktur.Visible = true;
					this.zephirSplitter1.Visible = true;
					return;
				}
			}
			// A record with no structure saves a single blank byte; it is treated as empty.
			if (TA.Interchange.Length > 0 && !(TA.Interchange.Length == 1 && TA.Interchange[0] == (byte)' '))
			{
				// The stored bytes are the XML written by DatenÜbernehmen. Setting XmlResolver to
				// null keeps XmlDocument.Load from fetching external resources.
				MemoryStream stream = new MemoryStream(TA.Interchange);
				stream.Position = 0;
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(stream);
				TreeListViewItem item = EdifactParser.EdifactStrukturAusProfil(dbConn, doc, tlvColInd, true, "0");
				item.Items.Sortable = false;
				tlvEdifactStruktur.Items.Clear();
				tlvEdifactStruktur.Items.Sortable = false;
				TreeListViewItem node = new TreeListViewItem(new string[tlvEdifactStruktur.Columns.Count]);
				node.SubItems[tlvColInd.struktur].Text = Sprachtools.Translate("Transaktion");
				// Here the root carries the search panel's TAID, whereas StrukturErzeugen uses
				// TA.ID.
				node.SubItems[tlvColInd.Zuordnung].Text = this.transaktionenSuchPanel1.TAID;
				node.Items.Sortable = false;
				node.Items.AddRange(item.Items);
				tlvEdifactStruktur.Items.Add(node);
				tlvEdifactStruktur.Items[0].Expand();
				NachrichtErzeugen();
			}
		}

		/// <summary>
		/// Finds the focused row's text in tbEdifactNachricht and selects it. Segments are matched
		/// by their tag name up to the next segment separator, and other rows by their value with
		/// its own length.
		/// </summary>
		private void EdifactElementSelektieren()
		{
			int startV = 0;
			int zahl = -1;
			string temp = tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.struktur].Text;
			// The root node has no index and is not highlighted.
			if (temp.IndexOf("_") == -1)
				return;
			// The part after "_" tells which occurrence to select. For example, "NAD_2" searches
			// for "NAD" three times, each search starting one character after the last match, and
			// selects the third occurrence.
			int segNR = int.Parse(temp.Substring(temp.IndexOf("_") + 1));
			if (tlvEdifactStruktur.FocusedItem.Tag.Equals("segment"))
			{
				temp = temp.Substring(0, temp.IndexOf("_"));
			}
			else
			{
				temp = tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text;
				zahl = temp.Length;
			}
			// Each pass searches on after the previous match, so segNR selects the occurrence.
			for (int i = 0; i <= segNR; i++)
			{
				startV = tbEdifactNachricht.Text.IndexOf(temp, i == 0 ? 0 : startV + 1);
			}
			if (zahl == -1)
			{
				// For a segment, the selection runs from its start to the next segment separator,
				// not including it.
				zahl = tbEdifactNachricht.Text.IndexOf(EdifactParser.Trennzeichen[tzPos.SEG], startV) - startV;
			}
			tbEdifactNachricht.SelectionStart = startV;
			tbEdifactNachricht.SelectionLength = zahl;
		}

		#endregion
		
		/// <summary>
		/// Saves the transaction right away with the new status and refreshes the selected row of
		/// the search list, so a row must be selected.
		/// </summary>
		private void StatusÄndern(EdifactEnums.TransaktionsStatus neuerStatus)
		{
			TA.Status = (Char)(int)neuerStatus;
			this.TA.Save();
			int myIndex = transaktionenSuchPanel1.LvTransaktion.SelectedItems[0].Index;
			transaktionenSuchPanel1.UpdateListViewItem(transaktionenSuchPanel1.LvTransaktion.SelectedItems[0], TA);
		}

		private void Exportieren()
		{
			try
			{
				// The writer is closed on success and on error.
				using (StreamWriter myWriter = File.CreateText(this.tbTaDateiname.Text))
				{
					// The lines are written with no line breaks between them. For example, the
					// lines "UNB+...'" and "UNH+...'" end up directly joined in the file.
					foreach(string zeile in tbEdifactNachricht.Lines)
						myWriter.Write(zeile);
					myWriter.Close();
				}
				StatusÄndern(EdifactEnums.TransaktionsStatus.exportiert);
				ZephirEvents.Notification(Sprachtools.Translate("Der Exportvorgang war erfolgreich."), Sprachtools.Translate("Exportvorgang"));
			}
			catch (Exception ex)
			{
				// Any exception from creating or writing the file, or from the success path, marks
				// the transaction as failed and shows the message.
				StatusÄndern(EdifactEnums.TransaktionsStatus.fehlgeschlagen);
				MessageBox.Show(Sprachtools.Translate("Der Exportvorgang war nicht erfolgreich.\nFehler: {0}",ex.Message), Sprachtools.Translate("Exportvorgang"));
			}
		}

		/// <summary>
		/// Pfad einer Zeile des Strukturbaums: die Texte der Zeile und ihrer Oberzeilen, von oben durch "\" getrennt
		/// (wie TreeNode.FullPath).
		/// </summary>
		private static string FullPath(TreeListViewItem item)
		{
			string pfad = item.Text;
			// For example, a row "DTM_0" under "SG1_0" under "Transaktion" gives
			// "Transaktion\SG1_0\DTM_0".
			for (TreeListViewItem p = item.Parent; p != null; p = p.Parent)
				pfad = p.Text + "\\" + pfad;
			return pfad;
		}

		#endregion
	}
}
