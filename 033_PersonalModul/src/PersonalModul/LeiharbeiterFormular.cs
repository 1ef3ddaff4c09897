using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System.ComponentModel;
using System.Windows.Forms;

using FormularModul;
using FiBuModul;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.AnschriftControls;
using Unternehmensstruktur;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul.Leiharbeiter
{
	public partial class LeiharbeiterFormular
	{
#if false // the designer fields and the form state: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
		#region Automatische Variablen
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.AnschriftControls.InputHelperCombo cobFaxVorw;
		private ZephirTextBox tbSozialversicherungsnummer;
		private System.Windows.Forms.GroupBox grpLohndaten;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private WindowsControlLibrary.AnschriftControls.InputHelperCombo cobVorw;
		private System.Windows.Forms.TabPage tabPagePersonal;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label21;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVorname;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNachname;
		private WindowsControlLibrary.BaseControls.ZephirLabel label47;
		private System.Windows.Forms.GroupBox groupBox8;
		private ZephirLabel label53;
		private ZephirLabel label52;
		private ZephirLabel label57;
		private ZephirLabel label98;
		private ZephirLabel label99;
		private EditableComboBox cobAnrede;
		private EditableComboBox cobTitel;
		private EditableComboBox cobFunktion;
		private ZephirTextBox tbHandy;
		private ZephirTextBox tbFax;
		private ZephirTextBox tbTel;
		private EditableComboBox cobPersonenGruppe;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label49;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobHandyVorw;
		private WindowsControlLibrary.SpecialControls.PictureHolder passbild;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbPager;
		private System.Windows.Forms.GroupBox GroupBox;
		private System.Windows.Forms.GroupBox grpText;
		private System.Windows.Forms.GroupBox GroupBox4;
		private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschrift;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbPrivPager;
		private ZephirLabel label1;
		private InputHelperCombo cobPrivFaxVorw;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobPrivHandyVorw;
		private InputHelperCombo cobPrivVorw;
		private ZephirLabel label51;
		private ZephirTextBox tbPrivFax;
		private ZephirTextBox tbPrivHandy;
		private ZephirTextBox tbPrivTel;
		private ZephirLabel label11;
		private ZephirLabel label9;
		private ZephirTextBox tbMatchcode;
		private ZephirLabel label34;
		private System.Windows.Forms.GroupBox grpSchicht;
		private Betriebskalender.SchichtModell.SchichtModellPicker ucSM;
		private ZephirLabel label43;
		private ZephirLabel laKeinAufbau;
		private ZephirComboBox cobSchichtArt;
		private ZephirLabel label37;
		private System.Windows.Forms.TabPage tabPageFakturadaten;
		private System.Windows.Forms.TabPage tabPageZeiterfassung;
		private System.Windows.Forms.TabPage tabPageVertrauliches;
		private TabPage tabPageDokumente;
		private GroupBox grpKLRechnung;
		private ZephirLabel label35;
		private ZephirLabel label36;
		private KostenstellePicker ucKstPicker;
		private KostenstellePicker ucKtrPicker;
		private GroupBox PersönlichesGroupBox;
		private FocusableGroupBox grpKategorien;
		private KategorienListenAnzeige ucKategorienListe;
		private FocusableGroupBox AusleiheGroupBox;
		private ZephirCheckBox cbPPS;
		private EditableComboBox cobPagerVorw;
		private EditableComboBox cobPrivPagerVorw;
		private ZephirDatePicker dateAustritt;
		private EditableComboBox cobAustrittsGrund;
		private ZephirLabel label59;
		private ZephirDatePicker dateEintritt;
		private ZephirLabel label14;
		private ZephirLabel label15;
		/// <summary>
		/// Integer-only input, so the worker number can never hold text.
		/// </summary>
		private IntegerTextBox tbLeiharbeiterNummer;
		private LeiharbeiterSuchPanel ucSuchPanel;
		private ZephirLabel label6;
		private ZephirLabel label8;
		private IntegerTextBox tbLieferantPersNr;
		private ZephirLabel label10;
		private ZephirLabel label13;
		private ZephirLabel label16;
		private ZephirComboBox cobKostenPro;
		/// <summary>
		/// Decimal input for the cost rate; cobKostenPro holds the unit the rate is quoted per.
		/// </summary>
		private DecimalTextBox tbKostensatz;
		/// <summary>
		/// Declared with the designer controls, while ucLieferantenPicker is declared separately
		/// below with the same type. Both are BasePicker fields.
		/// </summary>
		private BasePicker LieferantenPickerDummy;
		private EditableListView lvAusleihe;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chAusleihdatum;
		private System.Windows.Forms.ColumnHeader chRückgabefrist;
		private System.Windows.Forms.ColumnHeader chGesamtmenge;
		private System.Windows.Forms.ColumnHeader chAusgebucht;
		private System.Windows.Forms.ColumnHeader chRestmenge;
		private System.Windows.Forms.ColumnHeader chBemerkungen;
		private System.Windows.Forms.ColumnHeader chRückgabedatum;
		private ZephirTextBox tbText;
		private System.Windows.Forms.GroupBox groupBox1;
		private ZephirLabel label7;
		private DecimalTextBox tbÜberstunden;
		private ZephirLinkControl linkEmail;
		private ZephirLinkControl linkEmailPriv;
		private ZephirLinkControl linkWeb;
		private ZephirTextBox tbWeb;
		private BereichePicker ucBereich;
		private ZephirLabel laBereich;
		private FocusableGroupBox fgbdocControl;
		private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl1;
		private ZephirSplitter splTextUndDokumente;
		private FocusableGroupBox PlanungGroupBox;
		private EditableListView lvSchichtModell;
		private ColumnHeader chPos;
		private ColumnHeader chSchichtmodellNr;
		private ColumnHeader chName;
		private ColumnHeader chDVon;
		private ColumnHeader chDBis;
		private ColumnHeader chAnfangsschicht;
		private FocusableGroupBox QualiGroupBox;
		private EditableListView lvQualifikation;
		private ColumnHeader chQualifikationsart;
		private ColumnHeader chQualifikationstyp;
		private ColumnHeader chBez;
		private ColumnHeader chAbschluss;
		private ColumnHeader chVon;
		private ColumnHeader chBis;
		private ColumnHeader chDauer;
		private ColumnHeader chBewertung;
		private ColumnHeader chBemerkung;
		private ZephirSplitter splPersonalQualifTermine;
		private System.Windows.Forms.TabPage tabPageKontakte;
		private FocusableGroupBox fgbTermine;
		/// <summary>
		/// ucTermineDummy and ucTermine share the type ZephirUserControl. termine and kontakte hold
		/// the same controls through their interfaces, so appointment and contact calls go through
		/// those fields rather than through a specific control type.
		/// </summary>
		private ZephirUserControl ucTermineDummy;
		private ZephirUserControl ucTermine;
		private FocusableGroupBox fgbKontakte;
		private ZephirUserControl ucKontakteDummy;
		private ZephirUserControl ucKontakte;
		private ZephirSplitter splPersonalTermineKontakte;
		private System.Windows.Forms.ColumnHeader chArbeitsplatz;
		private GroupBox groupBox2;
		private EMailTextBox tbEmail;
		private EMailTextBox tbPrivEmail;
		private DecimalTextBox tbLohnkosten_min;
		#endregion

		/// <summary>
		/// The record being edited. The fields after it hold the form's own state and are kept
		/// apart from the designer fields above.
		/// </summary>
		private Leiharbeiter leiharbeiter;
		private WindowsControlLibrary.Interfaces.ITermineControl termine;
		private WindowsControlLibrary.Interfaces.IKontaktControl kontakte;
		private BasePicker ucLieferantenPicker;
		/// <summary>
		/// Typed as object, so anything read from it has to be cast before use.
		/// </summary>
		private object objKontakte;
		/// <summary>
		/// Each of these flags marks one tab whose content has already been loaded. A tab whose
		/// flag is still false has not been filled yet, so its controls may not yet show the
		/// record's data.
		/// </summary>
		private bool tabDokumenteLoaded;
		private bool tabFakturadatenLoaded;
		private bool tabKontakteLoaded;
		private bool tabPersonalLoaded;
		private bool tabVertraulichesLoaded;
		private bool tabZeiterfassungLoaded;
#endif
		/// <summary>
		/// Set once a shift has been picked; it keeps that choice apart from the initial state of
		/// the shift controls.
		/// </summary>
		private bool shichtWurdeGewaehlt;
#if false // the other fields and Dispose: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
		/// <summary>
		/// Marks that the form is creating a new record rather than editing one that already
		/// exists.
		/// </summary>
		private bool inserting;
		/// <summary>
		/// Marks that the form is in search mode, which uses ucSuchPanel.
		/// </summary>
		private bool suche;


		/// <summary>
		/// Releases the form's resources. Only when disposing is true are the designer components
		/// released; on a finalizer call (disposing false) no other managed object may be touched,
		/// so only the base class runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// components stays null if the designer never added a component that needs a
				// container, so it is checked before disposing.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call always runs, whichever branch was taken, so the controls owned by the
			// base form are released even when components is null.
			base.Dispose(disposing);
		}
#endif
		
	}
}
