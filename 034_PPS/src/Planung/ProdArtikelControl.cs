/*
 * Shows and edits the technology data of a production article: the assigned technology, its last
 * calculation date and editor, its positions as a tree, its responsibility areas, and where the
 * article's demand is managed. LadenProdArtDaten is the main entry point: it stores the
 * BasisArtikel, runs Init when the article type changes and then lets MaskeLaden fill every
 * control from the default variant. Other public methods take a BasisArtikel and work on its
 * technology directly: they create one, copy the short text into it, copy its work step names into
 * the long text, or run a simulated order calculation. The fields ba and tech are shared by all of
 * these, and isloading keeps the picker's change handler from reacting while MaskeLaden fills the
 * controls. Öffnen raises TechnologieÖffnen before opening the edit form, and the form's Closed
 * event is passed on as TechnologieFormGeschlossen.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using ArtikelModul;
using PPS.Planung.Technologien;
using System.Drawing;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using WaWi.Artikel.Artikelstamm;
namespace PPS.Planung
{
	/// <summary>
	/// Zeigt die Technologiedaten eines Produktionsartikels an.
	/// </summary>
	public class ProdArtikelControl : ZephirUserControl, WindowsControlLibrary.SpecialControls.IPPSControl, IContentchangeableControl, IProtectableControl
	{
		#region Membervariable
		#region BasisArtikel
		/// <summary>
		/// Backing field of BasisArtikel. LadenMitTaste and AgDatenInLangtext also assign it
		/// directly, so it holds whichever article was set last by any of these paths.
		/// </summary>
		WaWi.Artikel.Artikelstamm.BasisArtikel ba; 
		/// <summary>
		/// der BasisArtikel der nicht nur die Daten für den Artikel selbst zur Verfügung stellt 
		/// sondern auch Datenbankverbindunsinformationen etc.
		/// </summary>
		public WaWi.Artikel.Artikelstamm.BasisArtikel BasisArtikel
		{
			get {return ba;}
			set {ba = value;}
		}

		private IMaterialInterface material;
		/// <summary>
		/// Created from the default variant of BasisArtikel on the first read and cached after
		/// that, so a later change of BasisArtikel does not replace an instance that already
		/// exists.
		/// </summary>
		private IMaterialInterface Material
		{
			get
			{
				if (this.material != null)
				{
					return this.material;
				}
				else
				{
					this.material = new Stammdaten.Material(BasisArtikel.DefaultVariante);
					return this.material;
				}
			}
		}
		#endregion BasisArtikel
		/// <summary>
		/// Is false until Init has run for the current artikelTyp; LadenProdArtDaten recomputes it
		/// on each load.
		/// </summary>
		private bool isinited = false;
		private WaWi.Artikel.Artikelstamm.ArtikelTyp artikelTyp;
		#endregion Membervariable
		
		#region Ereignisse
		/// <summary>
		/// tritt ein, wenn die Technologie aufgerufen werden soll, ist ein Cancel vorhanden, so wird die Technologie nicht geöffnet
		/// </summary>
		public event CancelEventHandler TechnologieÖffnen;
		/// <summary>
		/// tritt auf, wenn eine Zeile der Langtextbezeichnung geändert worden ist
		/// </summary>
		public event EventHandler LangbeschreibungGeändert;
		#endregion Ereignisse

		#region Felder

		/// <summary>
		/// Is true only while MaskeLaden fills the controls, so that ucTechnologie_AuswahlGeändert
		/// ignores the selection changes that loading causes.
		/// </summary>
		private bool isloading;
		private ArtikelFormular artikelFormular = null;
		/// <summary>
		/// Technology last loaded by MaskeLaden or GetDateLastKalk; the responsibility area handler
		/// saves through it. Several methods declare a local tech of their own, and those leave
		/// this field untouched.
		/// </summary>
		private Technologien.Technologie tech;
		/// <summary>
		/// Edit form opened last by Öffnen, kept so that FocusTechForm can bring it to the front.
		/// </summary>
		private TechnologieEditForm techEditForm = null;

		private bool isProtected = false;
		#endregion Felder
		#region Konstruktor and Init

		/// <summary>
		/// Konstruktor
		/// </summary>
		public ProdArtikelControl()
		{
			InitializeComponent();

			// Without a logged-in user, no change handlers are installed, so ContentChanged is
			// never raised.
			if (User.Current == null) { return; }

            // Hooks the controls inside groupBox1 so that user edits there reach OnContentChanged
            // and from there ContentChanged.
            ZephirDialogHelper.ChangedHandlerInstallieren(this.groupBox1, OnContentChanged);
		}

		/// <summary>
		/// Initialisiert die Klasse
		/// </summary>
		/// <param name="artikelTyp"></param>
		private void Init(WaWi.Artikel.Artikelstamm.ArtikelTyp artikelTyp)
		{
			this.lvTechnologie.BeforeExpand += new TreeListViewCancelEventHandler(lvTechnologie_BeforeExpand);
			this.artikelTyp = artikelTyp;
			this.isinited = true;
			
			// These controls only display data; MaskeLaden sets the same locks again after each
			// fill.
			lvTechnologie.Protected = true;
			ucBearbeiter2.Protected = true;
			dateKalkAM.Protected = true;
			ucTechnologie.Protected = true;
		}

		#endregion Konstruktor and Init
		#region Technologie

		/// <summary>
		/// berechnet die Sollmengen eines simulierten Fertigungsauftrags aus der Technologie des Artikels
		/// </summary>
		public void DurchlaufzeitErmitteln(WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel)
		{
			try
			{
				Technologie technologie = new Technologie(basisartikel.DefaultVariante.TechnologieID, basisartikel);
				// A technology that is not certified only produces a warning; the calculation
				// still goes on.
				if (technologie.Status != Enumerations.TechnologieStatus.Zertifiziert)
				{
					MessageBox.Show(
						Sprachtools.Translate("Die Technologie \"{0}\" ist nicht zertifiziert.", technologie.Nummer),
						Sprachtools.Translate("Achtung"),
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning);
				}
				Hashtable arbeitsgänge2DF = new Hashtable();
				Hashtable arbeitsgänge2WE = new Hashtable();
				// The dialog fills both hashtables through the out parameters; if it returns
				// false, nothing is calculated.
				if (TechnologieChoozerDialog.ErmittleOptionenFürSimuliertenFA(technologie, out arbeitsgänge2DF, out arbeitsgänge2WE))
				{
					// Converts the technology into a list of order positions, builds the matrix
					// from it and calculates the target quantities backwards from the lot size
					// without writing them to the database.
					ArrayList faMatrixList = FertigungsauftragsMatrix.Technologie2MatrixFAPlist(technologie, arbeitsgänge2DF, arbeitsgänge2WE);

					FertigungsauftragsMatrix faMatrix = FertigungsauftragsMatrix.MatrixFAPlist2Matrix(faMatrixList);
					faMatrix.BerechneSollMengenRückwärtsOhneSpeichern(technologie.Losgröße, true, technologie.AusschussNachProduktionsmenge);
				}
			}
			catch
			{
				MessageBox.Show("", Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Method to transfer the artikel text to the Kurztext of the technology
		/// </summary>
		/// <param name="basisartikel">BasisArtikel which contains the neccessary Artikel</param>
		/// <param name="mehrsprachenText">MehrsprachenText value which is to concat with the shorttext of the technology</param>
		/// <param name="append">boolean value ture when the mehrsprachenText should be concated with the string of the technology</param>
		public void UpdateTechnologieKurztext(WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel, MehrsprachenText mehrsprachenText, bool append)
		{
			// The technology has to be in edit mode before its short text can change; if loading
			// it or entering edit mode fails, the method stops before changing anything.
			Technologie tech;
			try
			{
				tech = new Technologie(basisartikel.DefaultVariante.TechnologieID, basisartikel);
				tech.QueryEditmode();
			}
			catch  //vermutlich keine Technologie vorhanden
			{
                MessageBox.Show(Sprachtools.Translate("Der Kurztext konnte nicht übertragen werden.\nMöglicherweise befindet sich die Technologie gerade in Bearbeitung."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try
			{
				// In append mode each language of the new text is merged into the existing short
				// text; otherwise, or when there is no short text yet, the text is replaced by a
				// copy.
				if (append && tech.KurzBeschreibung != null)
				{
					MehrsprachenText oldKurztext = tech.KurzBeschreibung;
					foreach (SprachText newText in mehrsprachenText.Texte)
					{
						bool exists = false;
						// Searches the existing text for an entry in the same language as the new
						// one.
						foreach (SprachText oldText in oldKurztext.Texte)
						{
							if (oldText.SprachID == newText.SprachID)
							{
								exists = true;
								break;
							}
						}

						if (!exists)
						{
							// Creates the missing language on oldKurztext so that the indexer
							// below has an entry to write into.
							new SprachText(oldKurztext, newText.SprachID);
						}
						// Appends the new RTF to the existing RTF of that language, and saves
						// after each language.
						oldKurztext[newText.SprachID] = ZephirRichTextBox.AppendRichText(oldKurztext[newText.SprachID], newText.Rtf);
						oldKurztext.Save();
					}
				}
				else
				{
					tech.KurzBeschreibung = new MehrsprachenText(mehrsprachenText);
				}
				// Name and number of the technology are also overwritten with those of the default
				// variant on every transfer.
				tech.Bezeichnung = basisartikel.DefaultVariante.Bezeichnung;
				tech.Nummer = basisartikel.DefaultVariante.Artikelnummer;
				tech.SaveKurztext();
			}
			catch
			{
                MessageBox.Show(Sprachtools.Translate("Der Kurztext konnte nicht übertragen werden.\n"), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			try
			{
				// Edit mode is left even if saving failed, so that the technology does not stay
				// locked.
				tech.LeaveEditmode(false);
			}
			catch
			{
				//keine weitere Aktion möglich
			}
		}
		/// <summary>
		/// Ermittelt das Datum der letzten Kalkulation
		/// </summary>
		/// <param name="artikel"></param>
		/// <returns></returns>
		public string GetDateLastKalk(Artikel artikel)
		{
			// A TechnologieID of 0 means that no technology is assigned, and the result is an
			// empty string.
			if (artikel.BasisArtikel.DefaultVariante.TechnologieID == 0)
			{
				return "";
			}
			// Assigns the field tech, so this call also changes which technology the
			// responsibility area handler saves to.
			tech = new Technologie(artikel.BasisArtikel.DefaultVariante.TechnologieID, artikel.BasisArtikel);
			if (tech != null && tech.AktKalkulation != null && tech.AktKalkulation.ZuletztInWawiÜbernommen != null)
			{
				var date = tech.AktKalkulation.ZuletztInWawiÜbernommen.Date;
				return date.ToShortDateString();
			}
			else
			{
				return "";
			}
		}


		/// <summary>
		/// Füllt die Felder mit den Phyikdaten des Artikels
		/// </summary>
		/// <param name="basisartikel">zu ladende Artikel</param>
		public void LadenProdArtDaten(WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel)
		{
			this.BasisArtikel = basisartikel;

			if (artikelTyp != null)
			{
				// Example: on the first load artikelTyp is unset and isinited is false, so Init
				// runs. A second article of the same type sets isinited to true and skips Init. An
				// article of a different type sets it to false, so Init runs again.
				isinited = artikelTyp == basisartikel.ArtikelTyp;
			}
			artikelTyp = basisartikel.ArtikelTyp;
			if (!isinited)
			{
				Init(artikelTyp);
			}
			MaskeLaden();
		}
        /// <summary>
        /// Setzt den Artikel und öffnet die Technologie für diesen Artikel.
        /// </summary>
        /// <param name="basisartikel"></param>
        public void LadenMitTaste(WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel)
        {
            // Sets only the article and opens its technology; the mask is not reloaded.
            this.ba = basisartikel;
            Öffnen();
        }

		/// <summary>
		/// Lädt die Maske neu
		/// </summary>
		private void MaskeLaden()
		{
			isloading = true;
            User actUser = User.Current;

			// The value 0 means purchasing and 1 means production list; any other value counts as
			// not set and falls back to the PPS setup.
			int zuordnungID = ba.DefaultVariante.GetZuordnung();
			if (zuordnungID == 0)
			{
				tbBedarf.Text = "Einkauf";
			}
			else if (zuordnungID == 1)
			{
				tbBedarf.Text = "Produktionsliste";
			}
			else
			{   //nicht gesetzt
				tbBedarf.Text = "verwende PPS-Standard: ";
				if (Artikel.PPSEinrichtungProduktionsartikelInProduktionsliste())
				{
					tbBedarf.Text += "Produktionsliste";
				}
				else
				{
					tbBedarf.Text += "Einkauf";
				}
			}

            // Delegating needs change permission on role "06" or "50" and at least one
            // ProduktionslisteMultiuser licence.
            buDelegieren.Enabled = (actUser.RolePermission("06", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.aendern) || actUser.RolePermission("50", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.aendern)) && CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.ProduktionslisteMultiuser) > 0;

			// Cleared before loading, so positions of the previous article do not stay visible
			// when no technology is loaded.
			this.lvTechnologie.Items.Clear();

			//wenn vorhanden die Technologie laden
			if (artikelTyp == ArtikelModul.ArtikelTyp.Produktionsartikel && ba.DefaultVariante.TechnologieID != 0)
			{
				tech = new Technologie(ba.DefaultVariante.TechnologieID, ba);
				if (tech != null)
				{
					ucTechnologie.Technologie = tech;
					dateKalkAM.ZephirValue = tech.AktKalkulation.ZuletztKalkAm;
					ucBearbeiter2.Mitarbeiter = tech.AktKalkulation.Bearbeiter;
					// Each position is added together with its technology, which the tree view
					// uses as context.
					foreach (TechnologiePosition tp in tech.Positioncollection)
					{
						this.lvTechnologie.PositionAnfügen(tp, tech);
					}
					ucVerantwortungsbereich.InitTechnologie(tech.VerantwortBereiche);
				}
			}

			// Opening the technology and editing responsibility areas need a technology in the
			// picker; responsibility areas are also locked while the control is protected.
			buTechnologieÖffnen.Protected = ucTechnologie.Technologie == null;
			ucVerantwortungsbereich.Protected = this.Protected || ucTechnologie.Technologie == null;

			lvTechnologie.Protected = true;
			ucBearbeiter2.Protected = true;
			dateKalkAM.Protected = true;
			ucTechnologie.Protected = true;
			isloading = false;
		}
		/// <summary>
		/// legt eine Technologie mit der Artikelnummer an
		/// </summary>
        /// <returns>"false" wenn dem Artikel schon eine Technologie zugeordnet ist.</returns>
		public bool TechnologieAnlegen(WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel)
		{
			// If a technology exists, the method only aligns the lot size unit with the article's
			// PPS unit and returns false.
			if(basisartikel.DefaultVariante.TechnologieID != 0)
			{
				Technologie tech = new Technologie(basisartikel.DefaultVariante.TechnologieID, basisartikel);
				if (tech.Losgröße.AktEinheit.ID != basisartikel.PPSEinheit.ID)
				{
					// Remembers the edit mode, so that edit mode is left only if this method
					// entered it.
					bool editmode = tech.Editiermodus;
					if (!editmode) { tech.QueryEditmode(); }
					tech.Losgröße.AktEinheit = basisartikel.PPSEinheit;
					tech.SetModified();
					tech.Save();
					if (!editmode) { tech.LeaveEditmode(); }
				}
				return false;
			}
			else
			{
				try
				{
					// Creating the technology and assigning its ID to the variant run in one
					// transaction; the new technology's edit mode is left before the commit.
					User.Current.Datenbankverbindung.BeginTransaction();
					Artikel var = basisartikel.DefaultVariante;					
					Technologie tech = new Technologie(var);

                    var.TechnologieID = tech.ID;     //Technologie dem Artikel zuordnen                

					if (tech != null)
					{
						tech.LeaveEditmode();                        
					}
					User.Current.Datenbankverbindung.Commit();
					return true;
				}
				catch (Exception exp)
				{
					// Every failure rolls back and is rethrown as an ApplicationException; its
					// message puts the original message first and then points to a duplicate
					// technology number.
					User.Current.Datenbankverbindung.Rollback();
                    throw new ApplicationException(Sprachtools.Translate("{0}\r\nDa diesem Produktionsartikel keine Techologie zugeordnet ist wurde versucht automatisch eine Techologie zu erstellen.\nJedoch wird die vergebene Artikelnummer schon als Technologienummer benutzt!\nWählen sie eine andere Artikelnummer!.", exp.Message));
				}
			}
		}

		public void UpdateTechnologieKopfdaten(WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel)
		{
			return;
		}


		#endregion Technologie
		#region Technologie anzeigen + ts etc

		private void lvTechnologie_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
		{
			IExpandable tli = e.Item as IExpandable;
		}
		#endregion Technologie anzeigen + ts etc
		#region ts

		/// <summary>
		/// öffnet die Technologieansicht
		/// </summary>
		public void Öffnen()
		{
			try
			{
				// A subscriber can set Cancel to stop the form from opening.
				if (TechnologieÖffnen != null)
				{
					CancelEventArgs cea = new CancelEventArgs();
					this.TechnologieÖffnen(this, cea);
					if (cea.Cancel) { return; }
				}

				if(ba.DefaultVariante.TechnologieID != 0)
				{			
					// The technology is loaded with a BasisArtikel read again by ba.ID for the
					// current user, not with the cached ba.
					Technologie tech = new Technologie(ba.DefaultVariante.TechnologieID, new WaWi.Artikel.Artikelstamm.BasisArtikel(User.Current, ba.ID));
					if (tech != null)
					{
						// Requests edit mode if it is not active and opens the form as an MDI
						// child of the form that holds this control.
						if (!tech.Editiermodus) { tech.QueryEditmode(); }
						techEditForm = new TechnologieEditForm(tech);
                        this.techEditForm.Closed += techEditForm_Closed;
                        MdiHelper.AddChild(techEditForm, FindForm());
					}
				}
				else
				{
					ZephirEvents.Notification(Sprachtools.Translate("Für diesen Artikel ist noch keine Technologie hinterlegt worden"));
				}
			}
			catch (ApplicationException exp)
			{
				ZephirEvents.Notification(exp);
			}
		}

		private void buTechnologieÖffnen_Click(object sender, EventArgs e)
		{
			Öffnen();
		}
        #endregion ts

        /// <summary>
        /// For extending the Artikeltext with the material information of the technology
        /// </summary>
		#region Technologiedaten
        public void AgDatenInLangtext()
		{
			// Needs artikelFormular to be set through the ArtikelFormular property; returns
			// without a selected variant or for articles that are not production articles.
			if (artikelFormular.GewählteVariante == null) { return; }
			if (artikelFormular.GewählteVariante.BasisArtikel.ArtikelTyp != ArtikelTyp.Produktionsartikel) { return; }

			// Switches ba to the selected variant's article, which replaces the article loaded
			// before.
			ba = artikelFormular.GewählteVariante.BasisArtikel;

			if(MessageBox.Show(Sprachtools.Translate("Wollen Sie wirklich die Technologiedaten in den Artikellangtext übernehmen?"), 
				Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.Yes)
			{
				string agMaske="";

				if (artikelFormular.GewählteVariante == null) { return; }

				if (ba.DefaultVariante.TechnologieID != 0)
				{
					Technologie tech = new Technologie(ba.DefaultVariante.TechnologieID, ba);
					if (tech != null)
					{
						agMaske = tech.AGNamen();

						// With the Append flag set, the work step names go on a new line after the
						// existing long text of the client language; otherwise they replace that
						// text.
						if ((tech.ÜberführungsFlag & (int)Druckoptionen.TechÜberführungsOptionen.Append) != 0)
						{

							// A temporary RichTextBox joins the plain text onto the existing RTF
							// using the article text font and colour.
							RichTextBox rtb = new RichTextBox();
							rtb.ForeColor = SchriftartVoreinstellungen.ArtikelTexte.SchriftFarbe;
							rtb.Font = SchriftartVoreinstellungen.ArtikelTexte.Font;
							rtb.Rtf = this.ba.LangBeschreibung[User.Current.Mandant.SprachID];
							rtb.AppendText("\n"+agMaske);

							this.ba.LangBeschreibung[User.Current.Mandant.SprachID] = rtb.Rtf;
						}
						else
						{
							ba.LangBeschreibung[User.Current.Mandant.SprachID] = Converter.ConvertTextToRtf(agMaske, SchriftartVoreinstellungen.ArtikelTexte);
						}
					}
				}
				// The long text is saved even when no technology is assigned, and
				// LangbeschreibungGeändert is raised afterwards.
				this.ba.LangBeschreibung.Save();
				
				LangbeschreibungGeändert(this, EventArgs.Empty);
			}
		}

        /// <summary>
        /// For update the data when the user selects a new technology
        /// </summary>
		private void ucTechnologie_AuswahlGeändert(object sender, EventArgs e)
		{
            try
            {
                // Ignores selection changes made by MaskeLaden itself.
                if (isloading)
                {
                    return;
                }

                var technologie = ucTechnologie.Technologie;
                if (technologie != null)
                {
                    // The chosen technology is assigned to the default variant; a different unit
                    // only produces a notice and does not undo the assignment.
                    ba.DefaultVariante.TechnologieID = technologie.ID;
                    if (!DatabaseLibrary.Base.DatensatzToolkit.Vergleich(this.BasisArtikel.PPSEinheit, technologie.Losgröße.AktEinheit))
                    {
                        ZephirEvents.Notification(
                            Sprachtools.Translate("Die Einheit der Ausbringmenge der Technologie stimmt nicht mit der PPS-Einheit des Artikels überein."),
                            Sprachtools.Translate("Hinweis: Abweichende Einheiten"));
                    }
                }
                // Reloads the mask so that positions, date and editor show the newly chosen
                // technology.
                LadenProdArtDaten(BasisArtikel);
            }
            catch (ApplicationException exp)
            {
                ZephirEvents.Notification(exp);
            }
		}
		#endregion Technologiedaten

        /// <summary>
        /// is triggered when something on the page is entered.
        /// it enables the formular to activate the OK-buton
        /// </summary>
        public event EventHandler ContentChanged;

        /// <summary>
        /// Passes every content change from groupBox1 on with this control as sender.
        /// </summary>
        private void OnContentChanged(object sender, EventArgs e)
        {
            if (this.ContentChanged != null)
            {
                this.ContentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// For update the data of the technology when a new Verantwortungsbereich is added
        /// </summary>
		#region Verantwortungsbereich
		private void ucVerantwortungsbereich_VerantwortungsBereicheGeändert(object sender, EventArgs e)
		{
			// Saves the responsibility areas to the database under the ID of the technology last
			// loaded into tech.
			if (this.tech != null)
			{
				this.tech.VerantwortBereiche.UpdateDB(this.tech.ID);
			}
		}
		#endregion Verantwortungsbereich


		#region Eigenschaften
		/// <summary>
		/// Gibt an, ob die Fenster schreibgeschützt sind, oder editiert werden dürfen
		/// unter anderem sorgt es dafür, dass auch bei Artikelbearbeitung das Speichern nicht erlaubt ist.
		/// </summary>
		public bool Protected
		{
			get { return isProtected; }
			// Only the open button and the responsibility area depend on this value; the open
			// button depends only on whether a technology is selected.
			set
			{
				isProtected = value;
				buTechnologieÖffnen.Protected = ucTechnologie.Technologie == null;
				ucVerantwortungsbereich.Protected = value || ucTechnologie.Technologie == null;
			}
		}

		/// <summary>
		/// Statisch gesetzte Artikelformular Referenz
		/// </summary>
		public Form ArtikelFormular
		{
			// Accepts only an ArtikelModul.ArtikelFormular; any other form leaves the field at its
			// previous value.
			set
			{
				if (value is ArtikelModul.ArtikelFormular)
				{
					artikelFormular = (ArtikelModul.ArtikelFormular)value;
				}
			}
		}

		public bool KurztextAutomatischÜbernehmen
		{
			// Read from the PPS setup on every access.
			get { return PPSEinrichtung.GetEinrichtung().KurztextAutomatischÜbernehmen; }
		}
		#endregion Eigenschaften

		#region Technologiefenster
		/// <summary>
		/// übergibt den Fokus an das Technologiefenster wenn es auf machbar ist
		/// </summary>
		public void FocusTechForm()
		{
			// Does nothing until Öffnen has opened an edit form.
			if (this.techEditForm != null)
			{
				techEditForm.Select();
				techEditForm.Focus();
				techEditForm.FokussiereEditForm();
			}
		}
        #endregion Technologiefenster

        #region Editform Geschlossen 

         /// <summary>
         /// Ereignis wenn das Technologieformular geschlossen wurde
         /// </summary>
        public event EventHandler TechnologieFormGeschlossen;

		/// <summary>
		/// Wenn der Dialog geschlossen wird dann wird dieses Ereignis aufgerufen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void techEditForm_Closed(object sender, EventArgs e)
		{
			// Raised only when an ArtikelFormular has been set.
			if (TechnologieFormGeschlossen != null && artikelFormular != null)
			{
				this.TechnologieFormGeschlossen(this, EventArgs.Empty);
			}
		}
		#endregion Editform Geschlossen

		private void buDelegieren_Click(object sender, EventArgs e)
		{
			// The dialog is modal; afterwards MaskeLaden shows the possibly changed demand
			// assignment.
			ProduktionsartikelDelegierenDialog pad = new ProduktionsartikelDelegierenDialog(ba.DefaultVariante, false);
			pad.ShowDialog();

			MaskeLaden();
		}

		#region Vom Komponenten-Designer generierter Code

		private IContainer components;
		private Panel panelTechnologie;
		private GroupBox groupBox1;
		private UserPicker ucBearbeiter2;
		private ZephirLabel label1;
		private ZephirDatePicker dateKalkAM;
		private ZephirLabel label2;
		private GroupBox groupBox3;
		private TechnologieTreeView lvTechnologie;
		private TechVerantwortungBereich ucVerantwortungsbereich;
		private ZephirButton buTechnologieÖffnen;
		private TechnologiePicker ucTechnologie;
		private ZephirButton buDelegieren;
		private ZephirTextBox tbBedarf;
		private ZephirLabel label4;
		private ImageList imageList1;
		private ZephirLabel label3;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer components, which include imageList1, before the base class
			// cleans up.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// groupBox1 and the responsibility area dock at the top and the tree fills the rest;
		/// buDelegieren starts disabled until MaskeLaden checks permissions and licences.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ProdArtikelControl));
			this.panelTechnologie = new Panel();
			this.groupBox3 = new GroupBox();
			this.lvTechnologie = new TechnologieTreeView();
			this.groupBox1 = new GroupBox();
			this.buDelegieren = new ZephirButton();
			this.imageList1 = new ImageList(this.components);
			this.tbBedarf = new ZephirTextBox();
			this.label4 = new ZephirLabel();
			this.label3 = new ZephirLabel();
			this.ucTechnologie = new TechnologiePicker();
			this.buTechnologieÖffnen = new ZephirButton();
			this.ucBearbeiter2 = new UserPicker();
			this.label1 = new ZephirLabel();
			this.dateKalkAM = new ZephirDatePicker();
			this.label2 = new ZephirLabel();
			this.ucVerantwortungsbereich = new TechVerantwortungBereich();
			this.panelTechnologie.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTechnologie
			// 
			this.panelTechnologie.Controls.Add(this.groupBox3);
			this.panelTechnologie.Controls.Add(this.groupBox1);
			this.panelTechnologie.Controls.Add(this.ucVerantwortungsbereich);
			this.panelTechnologie.Dock = DockStyle.Fill;
			this.panelTechnologie.Location = new Point(0, 0);
			this.panelTechnologie.Name = "panelTechnologie";
			this.panelTechnologie.Size = new Size(568, 528);
			this.panelTechnologie.TabIndex = 4;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lvTechnologie);
			this.groupBox3.Dock = DockStyle.Fill;
			this.groupBox3.Location = new Point(0, 224);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(568, 304);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			// 
			// lvTechnologie
			// 
			this.lvTechnologie.AllowColumnReorder = true;
			this.lvTechnologie.BackColor = SystemColors.Window;
			this.lvTechnologie.CollapseOnDblClick = false;
			treeListViewItemCollectionComparer1.Column = 0;
			treeListViewItemCollectionComparer1.SortOrder = SortOrder.None;
			this.lvTechnologie.Comparer = treeListViewItemCollectionComparer1;
			this.lvTechnologie.Dock = DockStyle.Fill;
			this.lvTechnologie.DruckenErmöglichen = false;
			this.lvTechnologie.ForeColor = SystemColors.ControlText;
			this.lvTechnologie.GridLines = true;
			this.lvTechnologie.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.lvTechnologie.HideSelection = false;
			this.lvTechnologie.IsSortable = false;
			this.lvTechnologie.Location = new Point(3, 17);
			this.lvTechnologie.MultiSelect = true;
			this.lvTechnologie.Name = "lvTechnologie";
			this.lvTechnologie.NeuItemActivated = true;
			this.lvTechnologie.Protected = false;
			this.lvTechnologie.Size = new Size(562, 284);
			this.lvTechnologie.SucheErmöglichen = false;
			this.lvTechnologie.TabIndex = 80;
			this.lvTechnologie.UseCompatibleStateImageBehavior = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buDelegieren);
			this.groupBox1.Controls.Add(this.tbBedarf);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ucTechnologie);
			this.groupBox1.Controls.Add(this.buTechnologieÖffnen);
			this.groupBox1.Controls.Add(this.ucBearbeiter2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dateKalkAM);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Dock = DockStyle.Top;
			this.groupBox1.Location = new Point(0, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(568, 112);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			// 
			// buDelegieren
			// 
			this.buDelegieren.Enabled = false;
			this.buDelegieren.ImageAlign = ContentAlignment.BottomLeft;
			this.buDelegieren.ImageIndex = 0;
			this.buDelegieren.ImageList = this.imageList1;
			this.buDelegieren.Location = new Point(533, 79);
			this.buDelegieren.Name = "buDelegieren";
			this.buDelegieren.Size = new Size(27, 23);
			this.buDelegieren.TabIndex = 70;
			this.toolTip.SetToolTip(this.buDelegieren, "verweist Bedarf an Bedarfs- oder Produktionsliste");
			this.buDelegieren.Click += new EventHandler(this.buDelegieren_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			// 
			// tbBedarf
			// 
			this.tbBedarf.BackColor = Color.Beige;
			this.tbBedarf.ForeColor = SystemColors.ControlText;
			this.tbBedarf.Location = new Point(160, 80);
			this.tbBedarf.Name = "tbBedarf";
			this.tbBedarf.Protected = true;
			this.tbBedarf.ReadOnly = true;
			this.tbBedarf.Size = new Size(372, 21);
			this.tbBedarf.TabIndex = 60;
			this.tbBedarf.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new Point(8, 80);
			this.label4.Name = "label4";
			this.label4.Size = new Size(152, 21);
			this.label4.TabIndex = 11;
			this.label4.Text = "Bedarf verwalten in";
			this.label4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new Size(152, 21);
			this.label3.TabIndex = 10;
			this.label3.Text = "Zugeordnete Technologie";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ucTechnologie
			// 
			this.ucTechnologie.Location = new Point(160, 16);
			this.ucTechnologie.Name = "ucTechnologie";
			this.ucTechnologie.Protected = true;
			this.ucTechnologie.Size = new Size(372, 21);
			this.ucTechnologie.TabIndex = 9;
			this.ucTechnologie.TabStop = false;
			this.ucTechnologie.AuswahlGeändert += new EventHandler(this.ucTechnologie_AuswahlGeändert);
			// 
			// buTechnologieÖffnen
			// 
			this.buTechnologieÖffnen.ImageAlign = ContentAlignment.BottomLeft;
			this.buTechnologieÖffnen.ImageIndex = 0;
			this.buTechnologieÖffnen.ImageList = this.imageList1;
			this.buTechnologieÖffnen.Location = new Point(533, 15);
			this.buTechnologieÖffnen.Name = "buTechnologieÖffnen";
			this.buTechnologieÖffnen.Size = new Size(27, 23);
			this.buTechnologieÖffnen.TabIndex = 20;
			this.toolTip.SetToolTip(this.buTechnologieÖffnen, "öffnet die zugehörige Technologie zum Bearbeiten");
			this.buTechnologieÖffnen.Click += new EventHandler(this.buTechnologieÖffnen_Click);
			// 
			// ucBearbeiter2
			// 
			this.ucBearbeiter2.Location = new Point(312, 48);
			this.ucBearbeiter2.Name = "ucBearbeiter2";
			this.ucBearbeiter2.Protected = true;
			this.ucBearbeiter2.Size = new Size(248, 21);
			this.ucBearbeiter2.TabIndex = 50;
			this.ucBearbeiter2.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new Point(268, 48);
			this.label1.Name = "label1";
			this.label1.Size = new Size(40, 21);
			this.label1.TabIndex = 5;
			this.label1.Text = "durch";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// dateKalkAM
			// 
			this.dateKalkAM.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.dateKalkAM.Location = new Point(160, 48);
			this.dateKalkAM.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateKalkAM.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateKalkAM.Name = "dateKalkAM";
			this.dateKalkAM.Protected = true;
			this.dateKalkAM.Size = new Size(87, 21);
			this.dateKalkAM.TabIndex = 40;
			this.dateKalkAM.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new Size(80, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "Kalkuliert am";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ucVerantwortungsbereich
			// 
			this.ucVerantwortungsbereich.Dock = DockStyle.Top;
			this.ucVerantwortungsbereich.Location = new Point(0, 0);
			this.ucVerantwortungsbereich.Name = "ucVerantwortungsbereich";
			this.ucVerantwortungsbereich.Protected = false;
			this.ucVerantwortungsbereich.Size = new Size(568, 112);
			this.ucVerantwortungsbereich.TabIndex = 4;
			this.ucVerantwortungsbereich.VerantwortungsBereicheGeändert += new EventHandler(this.ucVerantwortungsbereich_VerantwortungsBereicheGeändert);
			// 
			// ProdArtikelControl
			// 
			this.Controls.Add(this.panelTechnologie);
			this.Name = "ProdArtikelControl";
			this.Size = new Size(568, 528);
			this.panelTechnologie.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
