/*
 * Lets the user pick one EDIFACT function and, depending on it, a qualifier code, a customer or
 * supplier number, a prior document type or a typed constant. The constructor chooses which enum
 * fills the function list; selecting an entry runs cbFuntionenAuswahl_SelectedIndexChanged, which
 * shows the matching control and, for qualifier functions, loads codes for the message version
 * through EdifactFunktionen. The qualifier combo maps its shown text back to a code through
 * qualifierListe. On Closed a chosen constant replaces the function name, and the caller then
 * reads the outcome through the read-only properties.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using Fenvito.Dal;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using KundenModul;
using WaWi.Geschäftspartner;


namespace EDIFACT
{
	public class FunktionDialog : ZephirDialog
	{
		#region Form-Eigenschaften
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cbFuntionenAuswahl;
		private System.Windows.Forms.ComboBox cbQualifierAuswahl;
		// Benutzer 
	    protected User user;
		// Datenbankverbindung
		protected DB_Connection dbConn;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKonstante;
		#endregion

		// ausgewählte Funktion
		private string gewählteFunktion = "";
		// ausgewählter Qualifier Code
		private string gewählterQualifierCode = "";
		// ausgewählter Qualifier
		private string gewählterQualifier = "";
		// Qualifier Code Auswahlliste
		private EdifactFunktionen ediFkt;
		/// <summary>
		/// Maps each entry shown in the qualifier combo to its bare code; null while prior document
		/// types are listed.
		/// </summary>
		private StringDictionary qualifierListe;
		private bool berechnet;
		/// <summary>
		/// Passed to QualifierLaden so codes are looked up for this message version.
		/// </summary>
		private string nachrichtenVersion = "";


		public FunktionDialog(string msgVersion)
		{
			InitializeComponent();

			if(User.Current != null)
			{
				this.user = User.Current;
				this.dbConn = User.Current.Datenbankverbindung;
			}

			ediFkt = new EdifactFunktionen();
			nachrichtenVersion = msgVersion;

			// Replaces the designer's fixed item list with the member names of the chosen enum.
			this.InitFunktionenAuswahl("FunktionenOhneArgumente");
		}

		public FunktionDialog(string msgVersion, string argument)
		{
			InitializeComponent();

			if(User.Current != null)
			{
				this.user = User.Current;
				this.dbConn = User.Current.Datenbankverbindung;
			}

			// The constant text box starts hidden here; the one-argument constructor leaves it
			// visible until a function is picked.
			this.tbKonstante.Visible = false;

			ediFkt = new EdifactFunktionen();
			nachrichtenVersion = msgVersion;
			this.InitFunktionenAuswahl("FunktionenMitArgumente");
		}

		private void InitFunktionenAuswahl(string funktionstyp)
		{
			this.cbFuntionenAuswahl.Items.Clear();
			this.tbKonstante.SelectAll();

			// funktionstyp must be one of the two names tested below; any other value leaves
			// funktionen null and the foreach throws a NullReferenceException.
			string[] funktionen = null;

			if(funktionstyp.Equals("FunktionenMitArgumente"))
			{
				funktionen = System.Enum.GetNames(typeof(EdifactEnums.FunktionenMitArgumente));
			}
			else if(funktionstyp.Equals("FunktionenOhneArgumente"))
			{
				funktionen = System.Enum.GetNames(typeof(EdifactEnums.FunktionenOhneArgumente));
			}

			foreach(string fKt in funktionen)
			{
				cbFuntionenAuswahl.Items.Add(fKt);
			}
		}

		/// <summary>
		/// Set to true only when a customer or supplier was picked or Konstante was chosen. It is
		/// reset to false whenever another function is selected.
		/// </summary>
		public bool Berechnet
		{
			get{return this.berechnet;}
		}

		public string GewählterQualifier
		{
			get
			{
				return gewählterQualifier;
			}
		}
		
		public string GewählterQualifierCode
		{
			get
			{
				return gewählterQualifierCode;
			}
		}
		
		public string GewählteFunktion
		{
			get
			{
				return gewählteFunktion;
			}
		}


		private void QualifierCodeListeLaden(string qualifier)
		{	
			ediFkt.QualifierLaden(qualifier,nachrichtenVersion);
			StringDictionary qualifierCodes = ediFkt.QualifierListe;
			qualifierListe = new StringDictionary();
			cbQualifierAuswahl.Items.Clear();
		
			if(qualifierCodes != null)
			{
				foreach(string key in qualifierCodes.Keys)
				{
					// Keys are padded with underscores to seven characters before the description,
					// so key "ON" with text "Order" shows as "ON_____Order"; that same text is the
					// dictionary key leading back to "ON".
					cbQualifierAuswahl.Items.Add(key.PadRight(7,'_') +qualifierCodes[key]);
					qualifierListe.Add(key.PadRight(7,'_') +qualifierCodes[key], key);
				}
			}
			else
			{
				// Reached only when EdifactFunktionen returns no list; the user may then enter a
				// value by hand.
				if(MessageBox.Show(Sprachtools.Translate("Keine Einträge vorhanden! Wollen Sie selbst einen Wert eingeben?"),Sprachtools.Translate("Fehler"),MessageBoxButtons.YesNo) == DialogResult.Yes)
				{					
					KonstanteDialog konstanteDialog;
					using(konstanteDialog = new KonstanteDialog())
					
					if(konstanteDialog.ShowDialog() == DialogResult.OK)
					{
						// Takes the entered value from the KonstanteDialog's second child control;
						// an empty value only raises a notification and adds nothing.
						if(konstanteDialog.Controls[1].Text.Equals(""))
						{
							ZephirEvents.Notification(Sprachtools.Translate("Es wurde kein Wert angegeben!"));
						}
						else
						{							
							// The seven leading spaces match the width of the padded codes, and
							// the entry maps to an empty code; the list was just cleared, so
							// Items[0] is this entry and selecting it fires
							// cbQualifier_SelectedIndexChanged.
							cbQualifierAuswahl.Items.Add("       " + konstanteDialog.Controls[1].Text);
							qualifierListe.Add("       " + konstanteDialog.Controls[1].Text, "");
							cbQualifierAuswahl.SelectedItem = cbQualifierAuswahl.Items[0];
							gewählteFunktion = cbFuntionenAuswahl.Text;
							gewählterQualifier = "";
							gewählterQualifierCode = "";
						}	
					}
				}
			}	
		}

		private void cbFuntionenAuswahl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			gewählteFunktion = this.cbFuntionenAuswahl.Text;
			string gewählterCode = "";
			berechnet = false;
			
			if(Enum.IsDefined(typeof(EdifactEnums.FunktionenQualifier),gewählteFunktion))
			{
				tbKonstante.Visible = false;
				cbQualifierAuswahl.Visible = true;
			
				// The enum member's numeric value becomes the qualifier: a member with value 5
				// yields "5", which is stored as gewählterQualifier and passed to the code loader.
				int Qualifier = (int)Enum.Parse(typeof(EdifactEnums.FunktionenQualifier),gewählteFunktion);		
				string qualifier = Qualifier.ToString();
				gewählterCode = qualifier;
				
				gewählterQualifier = gewählterCode;
				QualifierCodeListeLaden(gewählterCode);
			}
			else 
			{
				if(gewählteFunktion.Equals(EdifactEnums.Funktionen.KundenID.ToString()))
				{
					tbKonstante.Visible = false;

					// If the customer form is cancelled, the function stays "KundenID" and
					// berechnet stays false.
					using(KundenFormular kundenformular = new KundenFormular(true,""))
						if(kundenformular.ShowDialog() == DialogResult.OK)
					{
						// The picked customer's number replaces the combo text and becomes the
						// selected function, so callers receive the number instead of the name
						// KundenID.
						this.cbFuntionenAuswahl.Text = kundenformular.AusgewählterKunde.Nummer.ToString();
						gewählteFunktion = this.cbFuntionenAuswahl.Text;
						berechnet = true;
					}
				}
				else if(gewählteFunktion.Equals(EdifactEnums.Funktionen.LieferantenID.ToString()))
				{
					tbKonstante.Visible = false;

					using(LieferantenFormular lieferantenformular = new LieferantenFormular(LieferantenTyp.Beides, true,""))
					if(lieferantenformular.ShowDialog() == DialogResult.OK)
					{
						this.cbFuntionenAuswahl.Text = lieferantenformular.AusgewählterLieferant.Nummer.ToString();
						gewählteFunktion = this.cbFuntionenAuswahl.Text;
						berechnet = true;
					}
				}
				else if(gewählteFunktion.Equals(EdifactEnums.Funktionen.VorgängerBelegNummer.ToString()))
				{
					cbQualifierAuswahl.Visible = true;
					tbKonstante.Visible = false;
					
					this.cbQualifierAuswahl.Items.Clear();
					// For prior documents, the shown text and the stored code are the same
					// document type name; no StringDictionary, whose keys ignore case, since
					// some names differ only in case ("Gutschrift", "GUTSCHRIFT").
					qualifierListe = null;
		
					// Lists every BelegTyp name; the combo is Sorted, so they appear
					// alphabetically.
					string[] bezeichnungen = System.Enum.GetNames(typeof(WindowsControlLibrary.Belege.BelegTyp));

					foreach(string s in bezeichnungen)
					{		
						cbQualifierAuswahl.Items.Add(s);
					}
		
				}
				else if(gewählteFunktion.Equals(EdifactEnums.Funktionen.Konstante.ToString()))
				{
					tbKonstante.Visible = true;
					cbQualifierAuswahl.Visible = false;
					berechnet = true;
				}
				else
				{
					// Functions needing no further input hide both secondary controls and return
					// only their name.
					cbQualifierAuswahl.Visible = false;
					tbKonstante.Visible = false;
				}
			}

		}

		private void cbQualifier_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// StringDictionary returns null for an unknown key, for example text typed in by hand.
			// Without a list (prior documents) the chosen text is the code.
			gewählterQualifierCode = this.qualifierListe == null ? this.cbQualifierAuswahl.Text : this.qualifierListe[this.cbQualifierAuswahl.Text];
		}

		private void tbKonstante_TextChanged(object sender, System.EventArgs e)
		{
			// Any edit in the text box writes the translated word into the function combo.
			this.cbFuntionenAuswahl.Text = Sprachtools.Translate("Konstante");
		}

		private void FunktionDialog_Closed(object sender, EventArgs e)
		{
			if(gewählteFunktion.Equals(EdifactEnums.Funktionen.Konstante.ToString()))
			{
				// After closing, GewählteFunktion holds the typed constant rather than the word
				// Konstante, so it must be read after Closed has run.
				gewählteFunktion = this.tbKonstante.Text;
			}
		}
	
		#region Dispose
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();

				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunktionDialog));
			this.cbFuntionenAuswahl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbQualifierAuswahl = new System.Windows.Forms.ComboBox();
			this.tbKonstante = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.SuspendLayout();
			// 
			// cbFuntionenAuswahl
			// 
			this.cbFuntionenAuswahl.ItemHeight = 15;
			this.cbFuntionenAuswahl.Items.AddRange(new object[] {
																	"AktuellesDatum",
																	"GruppenReferenzNummer",
																	"InterchangeReferenzNummer",
																	"MaßeinheitCodierung",
																	"NachrichtenReferenzNummer",
																	"NachrichtenAnzahl",
																	"SegmentAnzahlIn Nachricht",
																	"Sendungsnummer"});
			this.cbFuntionenAuswahl.Location = new System.Drawing.Point(40, 32);
			this.cbFuntionenAuswahl.Name = "cbFuntionenAuswahl";
			this.cbFuntionenAuswahl.Size = new System.Drawing.Size(280, 23);
			this.cbFuntionenAuswahl.TabIndex = 1002;
			this.cbFuntionenAuswahl.Text = "Funktion wählen";
			this.cbFuntionenAuswahl.SelectedIndexChanged += new System.EventHandler(this.cbFuntionenAuswahl_SelectedIndexChanged);
			// 
			// cbQualifierAuswahl
			// 
			this.cbQualifierAuswahl.ItemHeight = 15;
			this.cbQualifierAuswahl.Location = new System.Drawing.Point(40, 72);
			this.cbQualifierAuswahl.Name = "cbQualifierAuswahl";
			this.cbQualifierAuswahl.Size = new System.Drawing.Size(280, 23);
			this.cbQualifierAuswahl.Sorted = true;
			this.cbQualifierAuswahl.TabIndex = 1003;
			this.cbQualifierAuswahl.Text = "Qualifier Code";
			this.cbQualifierAuswahl.Visible = false;
			this.cbQualifierAuswahl.SelectedIndexChanged += new System.EventHandler(this.cbQualifier_SelectedIndexChanged);
			// 
			// tbKonstante
			// 
			this.tbKonstante.AcceptsReturn = true;
			this.tbKonstante.Location = new System.Drawing.Point(40, 72);
			this.tbKonstante.Name = "tbKonstante";
			this.tbKonstante.Size = new System.Drawing.Size(280, 21);
			this.tbKonstante.TabIndex = 1;
			this.tbKonstante.Text = "Konstante";
			this.tbKonstante.TextChanged += new System.EventHandler(this.tbKonstante_TextChanged);
			// 
			// FunktionDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(361, 183);
			this.Controls.Add(this.tbKonstante);
			this.Controls.Add(this.cbQualifierAuswahl);
			this.Controls.Add(this.cbFuntionenAuswahl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FunktionDialog";
			this.Text = "Funktionsauswahl";
			this.Closed += new System.EventHandler(this.FunktionDialog_Closed);
			this.Controls.SetChildIndex(this.cbFuntionenAuswahl, 0);
			this.Controls.SetChildIndex(this.cbQualifierAuswahl, 0);
			this.Controls.SetChildIndex(this.tbKonstante, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
	}
}
