/*
 * A Windows Forms picker that shows script commands with their parameter syntax, script keywords,
 * or the allowed values of one import field, and hands the chosen entry back as a string through
 * Befehl. The parameterless constructor selects the combo box's first entry, so the list fills
 * with commands; the three-argument constructor fills the list with field values through
 * Befehlstypen and locks the combo box. Uebernehmen reads the focused row from whichever list
 * matches the combo box index, stores the text and closes the form. It runs from both the OK
 * button and row activation. DialogOeffnen reports whether the field lookup found any value at
 * all.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace Benutzerimport.Compiler
{
	/// <summary>
	/// Zusammenfassung für Befehle.
	/// </summary>
	public class Befehlsübersicht : System.Windows.Forms.Form
	{
		/// <summary>
		/// befehle and Parameter are parallel lists: the entry at position i in each belongs to
		/// list row i.
		/// </summary>
		private ArrayList befehle;
		private ArrayList Parameter;
		private ArrayList Schluesselwoerter;
		private ArrayList typen;
		/// <summary>
		/// Result text read through Befehl; it stays null when the dialog closes without a focused
		/// row.
		/// </summary>
		private string befehl;
		/// <summary>
		/// Only Befehlstypen sets this, so it remains false for the parameterless constructor.
		/// </summary>
		private bool oeffnen;
		private Benutzerverwaltung.User user;

		private System.Windows.Forms.ListView lvBefehle;
		private System.Windows.Forms.ColumnHeader chBefehl;
		private System.Windows.Forms.ColumnHeader chParameter;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.ComboBox cbBefehle;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Befehlsübersicht()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Moving the index from -1 to 0 raises SelectedIndexChanged, which is wired in
			// InitializeComponent, so Befehle(0) fills the list with the commands.
			cbBefehle.SelectedIndex = 0;
		}

		public Befehlsübersicht(string typ, Benutzerverwaltung.User user, Base.ImportTyp importtyp)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			this.user = user;
			// The combo box index is never set here and stays -1, so Uebernehmen falls to its
			// default branch and reads from typen.
			Befehlstypen(typ, importtyp);
		}

		/// <summary>
		/// True when Befehlstypen put at least one value into the list; it lets a caller tell an
		/// empty lookup from a usable one.
		/// </summary>
		public bool DialogOeffnen
		{
			get {return oeffnen;}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Stores the selection in befehl before marking the result as OK, so Befehl is filled by
		/// the time the caller sees DialogResult.OK.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.Uebernehmen();
			this.DialogResult = DialogResult.OK;
		}

		public string Befehl
		{
			get {return this.befehl;}
		}

		private void Uebernehmen()
		{
			// Index 0 reads the commands and index 1 the keywords. Every other index, including -1
			// in field-value mode, reads typen.
			switch (this.cbBefehle.SelectedIndex)
			{
				case 0:
					// Without a focused row befehl keeps its previous value, yet the form still
					// closes below.
					if (this.lvBefehle.FocusedItem != null)
					{
						// "Keine" marks a command without parameters. For example, row 2 gives
						// "Write(Index,Dateiname)" with the parameter description as a
						// placeholder, while row 0 gives just "break".
						if (this.Parameter[this.lvBefehle.FocusedItem.Index].ToString() != "Keine")
						{
							// FocusedItem.Index works as a position in befehle and Parameter
							// because Befehle adds the rows in list order and the view is never
							// sorted.
							this.befehl = this.befehle[this.lvBefehle.FocusedItem.Index].ToString() + "(" + this.Parameter[this.lvBefehle.FocusedItem.Index].ToString() + ")";
						}
						else
						{
							this.befehl = this.befehle[this.lvBefehle.FocusedItem.Index].ToString();
						}
					}
					break;
				case 1:
					if (this.lvBefehle.FocusedItem != null)
					{
						// Keywords are returned as they stand, with no parentheses added, even
						// though their parameter column shows "Keine".
						this.befehl = this.Schluesselwoerter[this.lvBefehle.FocusedItem.Index].ToString();
					}
					break;
				default:
                    if (this.lvBefehle.FocusedItem != null)
                    {
                        // In field-value mode the row text is typen[i].ToString(), so the returned
                        // value equals what the row showed.
                        this.befehl = this.typen[this.lvBefehle.FocusedItem.Index].ToString();
                    }
					break;
			}
			this.Close();
		}

		private void cbBefehle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Befehle(this.cbBefehle.SelectedIndex);
		}

		/// <summary>
		/// Clears the view and rebuilds the lists each time it runs, so switching back and forth
		/// never duplicates rows.
		/// </summary>
		private void Befehle(int ind)
		{
			this.lvBefehle.Items.Clear();
			int i;

			switch (ind)
			{
				case 0:
					this.befehle = new ArrayList();
					this.befehle.Add("break");
					this.befehle.Add("continue");
					this.befehle.Add("Write");
					this.befehle.Add("Read");
					// "Read" appears twice, and the two rows differ only in the parameter column:
					// the first takes an index and file name, the second takes a file name, path,
					// extension and line number.
					this.befehle.Add("Read");
					this.befehle.Add("Set");
					this.befehle.Add("Setindex");
					this.befehle.Add("TrueFalse");
					this.befehle.Add("Appendindex");
					this.befehle.Add("Append");
					this.befehle.Add("Math");
					this.befehle.Add("Namesplit");
					this.befehle.Add("for");
                    this.befehle.Add("Counter");
                    this.befehle.Add("Length");
                    this.befehle.Add("Allocationfromdatabase");
					// Must keep the same count and order as befehle (16 entries each), because the
					// loop below reads Parameter[i] for every command and a shorter list would
					// throw.
					this.Parameter = new ArrayList();
					this.Parameter.Add("Keine");
					this.Parameter.Add("Keine");
					this.Parameter.Add("Index,Dateiname");
					this.Parameter.Add("Index,Dateiname");
					this.Parameter.Add("Dateiname,Pfad,Dateiendung,Zeilennummer");
					this.Parameter.Add("Eingabe,Zeienumbruch 0 oder 1");
					this.Parameter.Add("Index,Zeienumbruch 0 oder 1");
					this.Parameter.Add("true oder false");
					this.Parameter.Add("Index,Zeienumbruch 0 oder 1");
					this.Parameter.Add("Eingabe,Zeienumbruch 0 oder 1");
					this.Parameter.Add("Rechensyntax(Index oder Eingabe oder Eingabe+Index(5+$Index[7]))");
					this.Parameter.Add("Index,Rückgabewert('V' = Vorname oder 'N'= Nachname oder 'A' = Anrede oder 'T' = Titel)");
					this.Parameter.Add("Startindex,Bedingung,Inkrement/Dekrement");
                    this.Parameter.Add("Keine");
                    this.Parameter.Add("Eingabe oder Index");
                    this.Parameter.Add("Pfad,Tabelle,Spalte");
					// Each row shows the command in the first column and its parameter syntax in
					// the second, and it stores its position in Tag.
					for (i = 0; i < this.befehle.Count; i++)
					{						
						ListViewItem it = new ListViewItem();
						this.lvBefehle.Items.Add(it);
						it.SubItems[0].Text = this.befehle[i].ToString();
						it.SubItems.Add(this.Parameter[i].ToString());
						it.Tag = i;
					}
					break;
				case 1:
					this.Schluesselwoerter = new ArrayList();
					this.Schluesselwoerter.Add("Vor Transfer");
					this.Schluesselwoerter.Add("Vor Speicherung=Feldname");
					this.Schluesselwoerter.Add("Nach Speicherung");
					this.Schluesselwoerter.Add("if");
					this.Schluesselwoerter.Add("elseif");
					this.Schluesselwoerter.Add("else");
					for (i = 0; i < this.Schluesselwoerter.Count; i++)
					{
						ListViewItem it = new ListViewItem();
						this.lvBefehle.Items.Add(it);
						it.SubItems[0].Text = this.Schluesselwoerter[i].ToString();
						it.SubItems.Add("Keine");
						it.Tag = i;
					}
					break;
				// Any other index leaves the view empty after the Clear above.
				default:
					break;				
			}
		}

		private void Befehlstypen(string typ, Base.ImportTyp Importtyp)
		{
			// Reuses the existing list when there is one, so values from an earlier call are
			// dropped and never mixed in.
			if (this.typen == null)
			{
				this.typen = new ArrayList();
			}
			else
			{
				this.typen.Clear();
			}

			// Picks values from the import type together with the field name in typ. A field name
			// that no branch knows adds nothing here.
			switch (Importtyp)
			{
				case Base.ImportTyp.Kostenstellen:
					if (typ == "Typ")
					{
						this.typen.Add(FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle.Bezeichnung);
						this.typen.Add(FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger.Bezeichnung);
					}
					break;
				case Base.ImportTyp.Steuerschlüssel:
					if (typ == "Steuerschlüsselart")
					{
						this.typen.Add(FiBuModul.SchlüsselArt.Mehrwertsteuer.Bezeichnung);
						this.typen.Add(FiBuModul.SchlüsselArt.Vorsteuer.Bezeichnung);
						this.typen.Add(FiBuModul.SchlüsselArt.NullSchlüssel.Bezeichnung);
					}
					break;
				case Base.ImportTyp.Kunden:
					if (typ == "Status")
					{
						this.typen.Add(FiBuModul.Base.GeschäftspartnerStatus.Einmal.Bezeichnung);
						this.typen.Add(FiBuModul.Base.GeschäftspartnerStatus.Interessent.Bezeichnung);
						this.typen.Add(FiBuModul.Base.GeschäftspartnerStatus.Standard.Bezeichnung);
					}
					break;
				case Base.ImportTyp.Lieferanten:
					if (typ == "Status")
					{
						this.typen.Add(FiBuModul.Base.GeschäftspartnerStatus.Einmal.Bezeichnung);
						this.typen.Add(FiBuModul.Base.GeschäftspartnerStatus.Standard.Bezeichnung);
					}
					break;
				case Base.ImportTyp.Artikel:
                    if (typ == "Schema")
                    {
                        this.typen.Add(ArtikelModul.EkpSchema.EkpManuell.Bezeichnung);
                        this.typen.Add(ArtikelModul.EkpSchema.EkpNeu.Bezeichnung);
                        this.typen.Add(ArtikelModul.EkpSchema.ImmerDurchschnitt.Bezeichnung);
                        this.typen.Add(ArtikelModul.EkpSchema.ImmerEkpHauptlieferant.Bezeichnung);
                        this.typen.Add(ArtikelModul.EkpSchema.ImmerLetzter.Bezeichnung);
                    }
                    else if (typ == "Artikeltyp")
					{
						this.typen.Add(ArtikelModul.ArtikelTyp.Dienstleistung.Bezeichnung);
						this.typen.Add(ArtikelModul.ArtikelTyp.EinmalArtikel.Bezeichnung);
						this.typen.Add(ArtikelModul.ArtikelTyp.Produktionsartikel.Bezeichnung);
						this.typen.Add(ArtikelModul.ArtikelTyp.Warenartikel.Bezeichnung);
					}
					else if (typ == "Verkaufspreise Brutto/Netto")
					{
						this.typen.Add(BruttoNetto.Brutto.Bezeichnung);
						this.typen.Add(BruttoNetto.Netto.Bezeichnung);
					}
					else if (typ == "Kupfergewichtsmerker")
					{
						// These entries are enum names from ToString, while most other branches
						// use the Bezeichnung text.
						this.typen.Add(ArtikelModul.Kupfermerker.KeineVerarbeitung.ToString());
						this.typen.Add(ArtikelModul.Kupfermerker.Gewicht100.ToString());
						this.typen.Add(ArtikelModul.Kupfermerker.Gewicht1000.ToString());
					}
					else if (typ == "Seriennummern" || typ == "Chargennummern")
					{
						// The values are added without conversion. The list row and the returned
						// text both take them through ToString.
						this.typen.Add(ArtikelModul.ChargenNrVerw.Keine);
						this.typen.Add(ArtikelModul.ChargenNrVerw.Verkauf);
						this.typen.Add(ArtikelModul.ChargenNrVerw.LagerPlusVerkauf);
					}
					break;
				case Base.ImportTyp.Sachkonten:
					if (typ == "Funktion")
					{
						this.typen.Add(KontoFunktion.Geldkonto.Bezeichnung);
						this.typen.Add(KontoFunktion.KeineUmsatzbuchung.Bezeichnung);
						this.typen.Add(KontoFunktion.Mehrwertst.Bezeichnung);
						this.typen.Add(KontoFunktion.Personkonto.Bezeichnung);
						this.typen.Add(KontoFunktion.Sammelkonto.Bezeichnung);
						this.typen.Add(KontoFunktion.Vorst.Bezeichnung);
					}
					break;
				case Base.ImportTyp.Belege:
					if (typ == "Belegtyp")
					{
						this.typen.Add(BelegeModul.BelegTyp.AnfrageAusgang.ToString());
						this.typen.Add(BelegeModul.BelegTyp.AnfrageEingang.ToString());
						this.typen.Add(BelegeModul.BelegTyp.Angebot.ToString());
						this.typen.Add(BelegeModul.BelegTyp.AuftragAusgang.ToString());
						this.typen.Add(BelegeModul.BelegTyp.AuftragEingang.ToString());
						this.typen.Add(BelegeModul.BelegTyp.Ausgangsgutschrift.ToString());
						this.typen.Add(BelegeModul.BelegTyp.AusgangsRechnung.ToString());
						this.typen.Add(BelegeModul.BelegTyp.Barverkauf.ToString());
						this.typen.Add(BelegeModul.BelegTyp.BestellungAusgang.ToString());
						this.typen.Add(BelegeModul.BelegTyp.BestellungEingang.ToString());
						this.typen.Add(BelegeModul.BelegTyp.Eingangsgutschrift.ToString());
						this.typen.Add(BelegeModul.BelegTyp.EingangsRechnung.ToString());
						this.typen.Add(BelegeModul.BelegTyp.Lieferschein.ToString());
						this.typen.Add(BelegeModul.BelegTyp.Lieferung.ToString());
                        this.typen.Add(BelegeModul.BelegTyp.Manuell.ToString());
                        this.typen.Add(BelegeModul.BelegTyp.Pickliste.ToString());
                        this.typen.Add(BelegeModul.BelegTyp.Reklamation.ToString());
                        this.typen.Add(BelegeModul.BelegTyp.Rücklieferung.ToString());
					}
					else if (typ == "Brutto/Netto")
					{
						// For Belege the Brutto/Netto values come from ToString, whereas the
						// Artikel branch uses Bezeichnung, so the two import types can show
						// different texts.
						this.typen.Add(BruttoNetto.Brutto.ToString());
						this.typen.Add(BruttoNetto.Netto.ToString());
					}
					else if (typ == "Währung")
					{
						// Needs the user passed to the constructor. One entry is added per row of
						// the Waehrung table, in the order the reader returns them, and the
						// finally block disposes the reader even when Read throws.
						DB_Connection con = user.Datenbankverbindung;
						DataReaderEx red = con.getResultReaderEx("SELECT aKuerzel FROM Waehrung");
						try
						{
							while(red.Read())
							{
								this.typen.Add(red.GetString(0));
							}
						}
						finally
						{
							if (red != null)
							{
								((IDisposable)red).Dispose();
							}
						}
					}
					else if (typ == "Währungskurs")
					{
						DB_Connection con = user.Datenbankverbindung;
						DataReaderEx red = con.getResultReaderEx("SELECT fpKurs FROM Waehrung");
						try
						{
							while(red.Read())
							{
								this.typen.Add(red.GetString(0));
							}
						}
						finally
						{
							if (red != null)
							{
								((IDisposable)red).Dispose();
							}
						}
					}
					break;
				case Base.ImportTyp.Belegpositionen:
					if (typ == "Positionstyp")
					{
						this.typen.Add(BelegeModul.PositionsTyp.Normal.ToString());
						this.typen.Add(BelegeModul.PositionsTyp.Steuer.ToString());
						this.typen.Add(BelegeModul.PositionsTyp.Rabatt.ToString());
						this.typen.Add(BelegeModul.PositionsTyp.Zuschlag.ToString());
					}
					else if (typ == "Alternativ/Optional Position")
					{
						this.typen.Add(BelegeModul.AlternativPosition.Alternativ.Bezeichnung);
						this.typen.Add(BelegeModul.AlternativPosition.Optional.Bezeichnung);
						this.typen.Add(BelegeModul.AlternativPosition.Normal.Bezeichnung);
					}
					break;
				case Base.ImportTyp.Werkzeuge:
					
					if (typ == "Status")
					{
						this.typen.Add(PPS.Enumerations.Status.ProdFrei.Bezeichnung);
						this.typen.Add(PPS.Enumerations.Status.Gesperrt.Bezeichnung);
						this.typen.Add(PPS.Enumerations.Status.nichtVerfügbar.Bezeichnung);
						this.typen.Add(PPS.Enumerations.Status.teilweise.Bezeichnung);
						this.typen.Add(PPS.Enumerations.Status.Verfügbar.Bezeichnung);
					}
					else if (typ == "Einheit")
					{
						// Replaces typen with the list that EinheitenTabelle returns instead of
						// appending to it. The switch below has no "Einheit" case, so nothing more
						// is added.
						this.typen = EinheitenTabelle.GetEinheitenByKategorie(EinheitKategorie.Zeit);
					}
					break;
				case Base.ImportTyp.Arbeitsgänge:
					if (typ == "Einheit")
					{
						this.typen = EinheitenTabelle.GetEinheitenByKategorie(EinheitKategorie.Zeit);
					}
					else if (typ == "Ressourcentyp")
					{
						this.typen.Add(WindowsControlLibrary.Strukturen.StrukturTyp.Ressource.ToString());
						this.typen.Add(WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeug.ToString());
						this.typen.Add(WindowsControlLibrary.Strukturen.StrukturTyp.WerkzeugRaum.ToString());
						this.typen.Add(WindowsControlLibrary.Strukturen.StrukturTyp.RessourceGruppe.ToString());
						this.typen.Add(WindowsControlLibrary.Strukturen.StrukturTyp.RessourceRaum.ToString());
						this.typen.Add(WindowsControlLibrary.Strukturen.StrukturTyp.Bereich.ToString());
					}
					break;
			}

			// This runs for every import type after the first switch, so its entries are appended
			// to anything added there. Only Sachkonten with "Funktion" skips the job functions and
			// lists the six account functions alone.
			switch (typ)
			{
				// Offers the position types without Steuer, unlike the Belegpositionen
				// "Positionstyp" branch, which lists all four.
				case "Art":
					this.typen.Add(BelegeModul.PositionsTyp.Normal.ToString());
					this.typen.Add(BelegeModul.PositionsTyp.Rabatt.ToString());
					this.typen.Add(BelegeModul.PositionsTyp.Zuschlag.ToString());

					break;
				case "Zahlungsart":
					this.typen.Add(FiBuModul.Base.ZahlungsArt.Kein.Bezeichnung);
					this.typen.Add(FiBuModul.Base.ZahlungsArt.Lastschrift.Bezeichnung);
					this.typen.Add(FiBuModul.Base.ZahlungsArt.Scheck.Bezeichnung);
					this.typen.Add(FiBuModul.Base.ZahlungsArt.Überweisung.Bezeichnung);
					break;

				// These fixed lists apply to every import type, so for example Kunden with
				// "Anrede" gives the three salutations.
				case "Anrede":
					this.typen.Add("Herr");
					this.typen.Add("Frau");
					this.typen.Add("Firma");
					break;

				case "Titel":
					this.typen.Add("Prof.");
					this.typen.Add("Prof. Dr.");
					this.typen.Add("Prof. Dr. hc.");
					this.typen.Add("Dr.");
					this.typen.Add("Dr. med.");
					this.typen.Add("Dr. phil.");
					this.typen.Add("Dr. rer. nat.");
					// "Dr. med." is listed twice, so it appears twice in the view.
					this.typen.Add("Dr. med.");
					this.typen.Add("Dipl.-Ing.");
					break;

				case "Abteilung":
					this.typen.Add("Techn. Dienste");
					this.typen.Add("Vorgesetzter");
					this.typen.Add("Software");
					this.typen.Add("Hardware");
					this.typen.Add("Werbung");
					this.typen.Add("sonstige");
					this.typen.Add("Lager");
					this.typen.Add("Qualitätssicherung");
					this.typen.Add("Unternehmensleitung");
					this.typen.Add("Controlling");
					this.typen.Add("Technik");
					break;

				case "Funktion":
					if (Importtyp == Base.ImportTyp.Sachkonten) break;
                    this.typen.Add("Einkauf");
					this.typen.Add("Verkauf");
					this.typen.Add("Marketing");
					this.typen.Add("Programmierer");
					this.typen.Add("Techniker");
					this.typen.Add("Controller");
					this.typen.Add("Geschäftsführer");
					this.typen.Add("Abteilungsleiter");
					this.typen.Add("Vorstand");
					break;

			}

			// Locking the combo box keeps the user from switching to commands or keywords. That
			// would rebuild the view and make Uebernehmen read befehle or Schluesselwoerter
			// instead of typen.
			this.cbBefehle.Enabled = false;
			for (int i = 0; i < this.typen.Count; i++)
			{
				ListViewItem it = new ListViewItem();
				this.lvBefehle.Items.Add(it);
				it.SubItems[0].Text = this.typen[i].ToString();
				// The second column stays empty because field values have no parameters.
				it.SubItems.Add("");
				it.Tag = i;
			}

			// For example, Kunden with "Status" adds three values, so oeffnen is true. A field
			// name that matches neither switch leaves zero values, so oeffnen is false.
			if (this.typen.Count > 0)
			{
				this.oeffnen = true;
			}
			else
				this.oeffnen = false;
		}

		/// <summary>
		/// Activating a row, for example by double-clicking it or pressing Enter, takes the same
		/// path as the OK button.
		/// </summary>
		private void lvBefehle_ItemActivate(object sender, System.EventArgs e)
		{
			this.Uebernehmen();
			this.DialogResult = DialogResult.OK;
		}

		
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose and never during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvBefehle = new System.Windows.Forms.ListView();
			this.chBefehl = new System.Windows.Forms.ColumnHeader();
			this.chParameter = new System.Windows.Forms.ColumnHeader();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.cbBefehle = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lvBefehle
			// 
			this.lvBefehle.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chBefehl,
																						this.chParameter});
			this.lvBefehle.FullRowSelect = true;
			this.lvBefehle.GridLines = true;
			this.lvBefehle.Location = new System.Drawing.Point(0, 40);
			this.lvBefehle.Name = "lvBefehle";
			this.lvBefehle.Size = new System.Drawing.Size(344, 224);
			this.lvBefehle.TabIndex = 0;
			this.lvBefehle.UseCompatibleStateImageBehavior = false;
			this.lvBefehle.View = System.Windows.Forms.View.Details;
			this.lvBefehle.ItemActivate += new System.EventHandler(this.lvBefehle_ItemActivate);
			// 
			// chBefehl
			// 
			this.chBefehl.Text = "Befehle";
			this.chBefehl.Width = 139;
			// 
			// chParameter
			// 
			this.chParameter.Text = "Parameter";
			this.chParameter.Width = 197;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(184, 272);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 23);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(272, 272);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// cbBefehle
			// 
			this.cbBefehle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBefehle.Items.AddRange(new object[] {
														   "Befehle",
														   "Schlüsselwörter"});
			this.cbBefehle.Location = new System.Drawing.Point(8, 8);
			this.cbBefehle.Name = "cbBefehle";
			this.cbBefehle.Size = new System.Drawing.Size(121, 21);
			this.cbBefehle.TabIndex = 3;
			this.cbBefehle.SelectedIndexChanged += new System.EventHandler(this.cbBefehle_SelectedIndexChanged);
			// 
			// Befehlsübersicht
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 301);
			this.Controls.Add(this.cbBefehle);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.lvBefehle);
			this.Name = "Befehlsübersicht";
			this.Text = "Befehle";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
