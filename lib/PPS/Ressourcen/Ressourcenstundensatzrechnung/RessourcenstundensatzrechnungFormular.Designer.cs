// Designer half of RessourcenstundensatzrechnungFormular (034_PPS/src/Ressourcen/Ressourcenstundensatzrechnung):
// the form's pieces hold its logic but no controls. Built like its twin, the hourly machine rate form
// (034_PPS/src/Ressourcen/Maschinen/Maschinenstundensatzrechnung, its designer pieces and the fields of
// AK_Maschinenstundensatzrechnung.cs), with the names the Ressourcen pieces use. No .resx: the icon is left out.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen.Ressourcenstundensatzrechnung
{
    public partial class RessourcenstundensatzrechnungFormular
    {
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.Benutzerverwaltung.User user;
        private RessourcenstundensatzrechnungDaten daten;
        private bool werteÜbernehmen;
        private int AktuellesJahr;
        private bool TextboxZuweisungAufrufFlag;
        private bool messageboxflag;

        
        // HINWEIS: Folgende Prozedur ist für den Windows Form-Designer erforderlich.
        // Das Bearbeiten ist mit dem Windows Form-Designer möglich.  
        // Das Bearbeiten mit dem Code-Editor ist nicht möglich.
        private void InitializeComponent()
        {
            this.tcRessoucenstundensatzrechnung = new global::WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabRessourcennutzungszeit = new global::System.Windows.Forms.TabPage();
            this.groupBox17 = new global::System.Windows.Forms.GroupBox();
            this.tbRessourcennutzungszeit = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Ressourcennutzungszeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaRessourcennutzungszeitZeiteinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.BearbeitungszeitGroupBox = new global::System.Windows.Forms.GroupBox();
            this.tbLaufzeitBearbeitenTageProJahr = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaufzeitProJahrBearbeitungszeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Bearbeiten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBearbeiten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.BearbeitungszeitProSchicht = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBearbeitungszeitStundenProTag = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaBearbeitenZeiteinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaBearbeitungstageProJahrZeiteinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaBearbeitungszeitProTag = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.RüstzeitGroupBox = new global::System.Windows.Forms.GroupBox();
            this.LaRüstenZeiteinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRüsten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Rüsten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaRüstzeitProTag = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRüstzeitStundenProTag = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.RüstzeitProTag = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaRüsttageProJahrZeiteinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbLaufzeitRüstenTageProJahr = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaufzeitProJahrRüstzeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabFixeKosten = new global::System.Windows.Forms.TabPage();
            this.groupBox10 = new global::System.Windows.Forms.GroupBox();
            this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenBilanziellGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenKalkulatorischGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.SummeFixeKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox22 = new global::System.Windows.Forms.GroupBox();
            this.groupBox21 = new global::System.Windows.Forms.GroupBox();
            this.cbAnlagengutÜbernehmen = new global::System.Windows.Forms.CheckBox();
            this.groupBox18 = new global::System.Windows.Forms.GroupBox();
            this.label4 = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Zinskosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Abschreibung = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox5 = new global::System.Windows.Forms.GroupBox();
            this.groupBox6 = new global::System.Windows.Forms.GroupBox();
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSonstigeKostenBilanziellGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSonstigeKostenKalkulatorischGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSonstigeKostenProJahrMandantenwährung = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSonstigeKostenProJahr = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.SonstigeKostenProJahr = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox9 = new global::System.Windows.Forms.GroupBox();
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRaumkostenBilanziellGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRaumkostenKalkulatorischGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaMietpreisMandantenwährungProFlächeneinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRaumkostensatzProMonat = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Raumkostensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaFlächenbedarfFlächeneinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbFlächenbedarf = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Flächenbedarf = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Raumkosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox8 = new global::System.Windows.Forms.GroupBox();
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbInstandhaltungskostenBilanziellGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbInstandhaltungskostenKalkulatorischGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaInstandhaltungskostenProJahrMandantenwährung = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.InstandhaltungskostenProJahr = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbInstandhaltungskostenProJahr = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Instandhaltungskosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox7 = new global::System.Windows.Forms.GroupBox();
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZinskostenBilanziellGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZinskostenKalkulatorischGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Zinssatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaZinssatzProzent = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZinssatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAbschreibungBilanziellGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAbschreibungKalkulatorischGesamt = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSchrottwertMandantenwährung = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSchrottwert = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Schrottwert = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.RestabschreibungsdauerBilanziell = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaRestabschreibungsdauerBilanziellJahre = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRestnutzungsdauerBilanziell = new global::WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.LaAnschaffungskostenMandantenwährung = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Wiederbeschaffungskosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbWiederbeschaffungskosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaWiederbeschaffungskostenMandantenwährung = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Anschaffungsjahr = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAnschaffungskosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbAnschaffungsjahr = new global::WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.Anschaffungskosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNutzungsdauerBilanziell = new global::WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.LaAbschreibungsdauerKalkulatorischJahre = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Kalkulatorisch = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNutzungsdauerKalkulatorisch = new global::WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.Bilanziell = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaAbschreibungsdauerBilanziellJahre = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox11 = new global::System.Windows.Forms.GroupBox();
            this.groupBox12 = new global::System.Windows.Forms.GroupBox();
            this.tabVariableKosten = new global::System.Windows.Forms.TabPage();
            this.EnergiekostenRüstzeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.GroupBoxBearbeitenVariableKosten = new global::System.Windows.Forms.GroupBox();
            this.EnergiekostenBearbeitungszeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox19 = new global::System.Windows.Forms.GroupBox();
            this.groupBox4 = new global::System.Windows.Forms.GroupBox();
            this.SonstigeKostenBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox3 = new global::System.Windows.Forms.GroupBox();
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbEnergiekostenBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.EnergiekostenBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbStromkostenBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbStromverbrauchBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.StromkostenBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.StromverbrauchBearbeitungszeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenBearbeiten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.SummeVariableKostenBearbeiten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.GroupBoxRüstenVariableKosten = new global::System.Windows.Forms.GroupBox();
            this.groupBox20 = new global::System.Windows.Forms.GroupBox();
            this.groupBox2 = new global::System.Windows.Forms.GroupBox();
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.SonstigeKostenProStundeRüstzeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SonstigeKostenRüstzeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new global::System.Windows.Forms.GroupBox();
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbEnergiekostenRüstzeitVariableKosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.EnergiekostenRüstzeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaStromverbrauchRüstzeitVariableKostenEinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbStromkostenRüstzeitVariableKosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbStromverbrauchRüstzeitVariableKosten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.StromkostenRüstzeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.StromverbrauchRüstzeitVariableKosten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenRüsten = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.SummeVariableKostenRüsten = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabRessourcenkostensatz = new global::System.Windows.Forms.TabPage();
            this.groupBox25 = new global::System.Windows.Forms.GroupBox();
            this.groupBox24 = new global::System.Windows.Forms.GroupBox();
            this.label3 = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.raKalkulatorisch = new global::System.Windows.Forms.RadioButton();
            this.raBilanziell = new global::System.Windows.Forms.RadioButton();
            this.groupBox23 = new global::System.Windows.Forms.GroupBox();
            this.GroupBoxBearbeitenRessourcenstundensatz = new global::System.Windows.Forms.GroupBox();
            this.groupBox16 = new global::System.Windows.Forms.GroupBox();
            this.groupBox15 = new global::System.Windows.Forms.GroupBox();
            this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.RessourcenminutensatzBearbeitenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.RessourcenstundensatzBearbeitenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SummeVariableKostenBearbeitenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SummeFixeKostenBearbeitenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.KalkulatorischBearbeitenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.BilanziellBearbeitenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.GroupBoxRüstenRessourcenstundensatz = new global::System.Windows.Forms.GroupBox();
            this.groupBox13 = new global::System.Windows.Forms.GroupBox();
            this.groupBox14 = new global::System.Windows.Forms.GroupBox();
            this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.RessourcenminutensatzRüstenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.RessourcenstundensatzRüstenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SummeVariableKostenRüstenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SummeFixeKostenRüstenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.KalkulatorischRüstenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.BilanziellRüstenRessourcenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Nutzungsdauer = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.BearbeitszeitGroupBox = new global::System.Windows.Forms.GroupBox();
            this.tcRessoucenstundensatzrechnung.SuspendLayout();
            this.tabRessourcennutzungszeit.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.BearbeitungszeitGroupBox.SuspendLayout();
            this.RüstzeitGroupBox.SuspendLayout();
            this.tabFixeKosten.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.tabVariableKosten.SuspendLayout();
            this.GroupBoxBearbeitenVariableKosten.SuspendLayout();
            this.GroupBoxRüstenVariableKosten.SuspendLayout();
            this.tabRessourcenkostensatz.SuspendLayout();
            this.groupBox25.SuspendLayout();
            this.GroupBoxBearbeitenRessourcenstundensatz.SuspendLayout();
            this.GroupBoxRüstenRessourcenstundensatz.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcRessoucenstundensatzrechnung
            // 
            this.tcRessoucenstundensatzrechnung.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this.tcRessoucenstundensatzrechnung.ControlGuid = new global::System.Guid("2157f735-86e1-41ea-8685-5d88ec5544a1");
            this.tcRessoucenstundensatzrechnung.Controls.Add(this.tabRessourcennutzungszeit);
            this.tcRessoucenstundensatzrechnung.Controls.Add(this.tabFixeKosten);
            this.tcRessoucenstundensatzrechnung.Controls.Add(this.tabVariableKosten);
            this.tcRessoucenstundensatzrechnung.Controls.Add(this.tabRessourcenkostensatz);
            this.tcRessoucenstundensatzrechnung.Location = new global::System.Drawing.Point(0, 0);
            this.tcRessoucenstundensatzrechnung.Name = "tcRessoucenstundensatzrechnung";
            this.tcRessoucenstundensatzrechnung.SelectedIndex = 0;
            this.tcRessoucenstundensatzrechnung.Size = new global::System.Drawing.Size(800, 648);
            this.tcRessoucenstundensatzrechnung.TabIndex = 32;
            this.tcRessoucenstundensatzrechnung.SelectedIndexChanged += new global::System.EventHandler(this.tcRessourcenstundensatzrechnung_SelectedIndexChanged);
            // 
            // tabRessourcennutzungszeit
            // 
            this.tabRessourcennutzungszeit.Controls.Add(this.groupBox17);
            this.tabRessourcennutzungszeit.Controls.Add(this.BearbeitungszeitGroupBox);
            this.tabRessourcennutzungszeit.Controls.Add(this.RüstzeitGroupBox);
            this.tabRessourcennutzungszeit.Location = new global::System.Drawing.Point(4, 24);
            this.tabRessourcennutzungszeit.Name = "tabRessourcennutzungszeit";
            this.tabRessourcennutzungszeit.Size = new global::System.Drawing.Size(792, 620);
            this.tabRessourcennutzungszeit.TabIndex = 4;
            this.tabRessourcennutzungszeit.Text = "Ressourcennutzungszeit";
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.tbRessourcennutzungszeit);
            this.groupBox17.Controls.Add(this.Ressourcennutzungszeit);
            this.groupBox17.Controls.Add(this.LaRessourcennutzungszeitZeiteinheit);
            this.groupBox17.Location = new global::System.Drawing.Point(8, 272);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new global::System.Drawing.Size(472, 48);
            this.groupBox17.TabIndex = 22;
            this.groupBox17.TabStop = false;
            // 
            // tbRessourcennutzungszeit
            // 
            this.tbRessourcennutzungszeit.BackColor = global::System.Drawing.Color.Beige;
            this.tbRessourcennutzungszeit.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.tbRessourcennutzungszeit.Location = new global::System.Drawing.Point(216, 16);
            this.tbRessourcennutzungszeit.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcennutzungszeit.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.tbRessourcennutzungszeit.Name = "tbRessourcennutzungszeit";
            this.tbRessourcennutzungszeit.Protected = true;
            this.tbRessourcennutzungszeit.ReadOnly = true;
            this.tbRessourcennutzungszeit.Size = new global::System.Drawing.Size(120, 21);
            this.tbRessourcennutzungszeit.TabIndex = 7;
            this.tbRessourcennutzungszeit.TabStop = false;
            this.tbRessourcennutzungszeit.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // Ressourcennutzungszeit
            // 
            this.Ressourcennutzungszeit.AutoSize = true;
            this.Ressourcennutzungszeit.Location = new global::System.Drawing.Point(24, 16);
            this.Ressourcennutzungszeit.Name = "Ressourcennutzungszeit";
            this.Ressourcennutzungszeit.Size = new global::System.Drawing.Size(135, 15);
            this.Ressourcennutzungszeit.TabIndex = 3;
            this.Ressourcennutzungszeit.Text = "Ressourcennutzungszeit";
            this.Ressourcennutzungszeit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaRessourcennutzungszeitZeiteinheit
            // 
            this.LaRessourcennutzungszeitZeiteinheit.AutoSize = true;
            this.LaRessourcennutzungszeitZeiteinheit.Location = new global::System.Drawing.Point(344, 16);
            this.LaRessourcennutzungszeitZeiteinheit.Name = "LaRessourcennutzungszeitZeiteinheit";
            this.LaRessourcennutzungszeitZeiteinheit.Size = new global::System.Drawing.Size(86, 15);
            this.LaRessourcennutzungszeitZeiteinheit.TabIndex = 21;
            this.LaRessourcennutzungszeitZeiteinheit.Text = "Stunden / Jahr";
            this.LaRessourcennutzungszeitZeiteinheit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BearbeitungszeitGroupBox
            // 
            this.BearbeitungszeitGroupBox.Controls.Add(this.tbLaufzeitBearbeitenTageProJahr);
            this.BearbeitungszeitGroupBox.Controls.Add(this.LaufzeitProJahrBearbeitungszeit);
            this.BearbeitungszeitGroupBox.Controls.Add(this.Bearbeiten);
            this.BearbeitungszeitGroupBox.Controls.Add(this.tbBearbeiten);
            this.BearbeitungszeitGroupBox.Controls.Add(this.BearbeitungszeitProSchicht);
            this.BearbeitungszeitGroupBox.Controls.Add(this.tbBearbeitungszeitStundenProTag);
            this.BearbeitungszeitGroupBox.Controls.Add(this.LaBearbeitenZeiteinheit);
            this.BearbeitungszeitGroupBox.Controls.Add(this.LaBearbeitungstageProJahrZeiteinheit);
            this.BearbeitungszeitGroupBox.Controls.Add(this.LaBearbeitungszeitProTag);
            this.BearbeitungszeitGroupBox.Location = new global::System.Drawing.Point(8, 144);
            this.BearbeitungszeitGroupBox.Name = "BearbeitungszeitGroupBox";
            this.BearbeitungszeitGroupBox.Size = new global::System.Drawing.Size(472, 120);
            this.BearbeitungszeitGroupBox.TabIndex = 2;
            this.BearbeitungszeitGroupBox.TabStop = false;
            this.BearbeitungszeitGroupBox.Text = "Bearbeiten";
            // 
            // tbLaufzeitBearbeitenTageProJahr
            // 
            this.tbLaufzeitBearbeitenTageProJahr.Location = new global::System.Drawing.Point(216, 24);
            this.tbLaufzeitBearbeitenTageProJahr.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbLaufzeitBearbeitenTageProJahr.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.tbLaufzeitBearbeitenTageProJahr.Name = "tbLaufzeitBearbeitenTageProJahr";
            this.tbLaufzeitBearbeitenTageProJahr.Size = new global::System.Drawing.Size(120, 21);
            this.tbLaufzeitBearbeitenTageProJahr.TabIndex = 4;
            this.tbLaufzeitBearbeitenTageProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbLaufzeitBearbeitenTageProJahr.Validating += new global::System.ComponentModel.CancelEventHandler(this.tbBearbeitungstageProJahr_TextChanged);
            // 
            // LaufzeitProJahrBearbeitungszeit
            // 
            this.LaufzeitProJahrBearbeitungszeit.AutoSize = true;
            this.LaufzeitProJahrBearbeitungszeit.Location = new global::System.Drawing.Point(24, 24);
            this.LaufzeitProJahrBearbeitungszeit.Name = "LaufzeitProJahrBearbeitungszeit";
            this.LaufzeitProJahrBearbeitungszeit.Size = new global::System.Drawing.Size(49, 15);
            this.LaufzeitProJahrBearbeitungszeit.TabIndex = 0;
            this.LaufzeitProJahrBearbeitungszeit.Text = "Laufzeit";
            this.LaufzeitProJahrBearbeitungszeit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Bearbeiten
            // 
            this.Bearbeiten.AutoSize = true;
            this.Bearbeiten.Location = new global::System.Drawing.Point(24, 88);
            this.Bearbeiten.Name = "Bearbeiten";
            this.Bearbeiten.Size = new global::System.Drawing.Size(67, 15);
            this.Bearbeiten.TabIndex = 2;
            this.Bearbeiten.Text = "Bearbeiten";
            this.Bearbeiten.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBearbeiten
            // 
            this.tbBearbeiten.BackColor = global::System.Drawing.Color.Beige;
            this.tbBearbeiten.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.tbBearbeiten.Location = new global::System.Drawing.Point(216, 88);
            this.tbBearbeiten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbBearbeiten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbBearbeiten.Name = "tbBearbeiten";
            this.tbBearbeiten.Protected = true;
            this.tbBearbeiten.ReadOnly = true;
            this.tbBearbeiten.Size = new global::System.Drawing.Size(120, 21);
            this.tbBearbeiten.TabIndex = 6;
            this.tbBearbeiten.TabStop = false;
            this.tbBearbeiten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // BearbeitungszeitProSchicht
            // 
            this.BearbeitungszeitProSchicht.AutoSize = true;
            this.BearbeitungszeitProSchicht.Location = new global::System.Drawing.Point(24, 56);
            this.BearbeitungszeitProSchicht.Name = "BearbeitungszeitProSchicht";
            this.BearbeitungszeitProSchicht.Size = new global::System.Drawing.Size(99, 15);
            this.BearbeitungszeitProSchicht.TabIndex = 4;
            this.BearbeitungszeitProSchicht.Text = "Bearbeitungszeit";
            this.BearbeitungszeitProSchicht.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBearbeitungszeitStundenProTag
            // 
            this.tbBearbeitungszeitStundenProTag.Location = new global::System.Drawing.Point(216, 56);
            this.tbBearbeitungszeitStundenProTag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbBearbeitungszeitStundenProTag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbBearbeitungszeitStundenProTag.Name = "tbBearbeitungszeitStundenProTag";
            this.tbBearbeitungszeitStundenProTag.Size = new global::System.Drawing.Size(120, 21);
            this.tbBearbeitungszeitStundenProTag.TabIndex = 5;
            this.tbBearbeitungszeitStundenProTag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbBearbeitungszeitStundenProTag.Validating += new global::System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // LaBearbeitenZeiteinheit
            // 
            this.LaBearbeitenZeiteinheit.AutoSize = true;
            this.LaBearbeitenZeiteinheit.Location = new global::System.Drawing.Point(344, 88);
            this.LaBearbeitenZeiteinheit.Name = "LaBearbeitenZeiteinheit";
            this.LaBearbeitenZeiteinheit.Size = new global::System.Drawing.Size(86, 15);
            this.LaBearbeitenZeiteinheit.TabIndex = 8;
            this.LaBearbeitenZeiteinheit.Text = "Stunden / Jahr";
            this.LaBearbeitenZeiteinheit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaBearbeitungstageProJahrZeiteinheit
            // 
            this.LaBearbeitungstageProJahrZeiteinheit.AutoSize = true;
            this.LaBearbeitungstageProJahrZeiteinheit.Location = new global::System.Drawing.Point(344, 24);
            this.LaBearbeitungstageProJahrZeiteinheit.Name = "LaBearbeitungstageProJahrZeiteinheit";
            this.LaBearbeitungstageProJahrZeiteinheit.Size = new global::System.Drawing.Size(67, 15);
            this.LaBearbeitungstageProJahrZeiteinheit.TabIndex = 9;
            this.LaBearbeitungstageProJahrZeiteinheit.Text = "Tage / Jahr";
            this.LaBearbeitungstageProJahrZeiteinheit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaBearbeitungszeitProTag
            // 
            this.LaBearbeitungszeitProTag.AutoSize = true;
            this.LaBearbeitungszeitProTag.Location = new global::System.Drawing.Point(344, 56);
            this.LaBearbeitungszeitProTag.Name = "LaBearbeitungszeitProTag";
            this.LaBearbeitungszeitProTag.Size = new global::System.Drawing.Size(82, 15);
            this.LaBearbeitungszeitProTag.TabIndex = 10;
            this.LaBearbeitungszeitProTag.Text = "Stunden / Tag";
            this.LaBearbeitungszeitProTag.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RüstzeitGroupBox
            // 
            this.RüstzeitGroupBox.Controls.Add(this.LaRüstenZeiteinheit);
            this.RüstzeitGroupBox.Controls.Add(this.tbRüsten);
            this.RüstzeitGroupBox.Controls.Add(this.Rüsten);
            this.RüstzeitGroupBox.Controls.Add(this.LaRüstzeitProTag);
            this.RüstzeitGroupBox.Controls.Add(this.tbRüstzeitStundenProTag);
            this.RüstzeitGroupBox.Controls.Add(this.RüstzeitProTag);
            this.RüstzeitGroupBox.Controls.Add(this.LaRüsttageProJahrZeiteinheit);
            this.RüstzeitGroupBox.Controls.Add(this.tbLaufzeitRüstenTageProJahr);
            this.RüstzeitGroupBox.Controls.Add(this.LaufzeitProJahrRüstzeit);
            this.RüstzeitGroupBox.Location = new global::System.Drawing.Point(8, 8);
            this.RüstzeitGroupBox.Name = "RüstzeitGroupBox";
            this.RüstzeitGroupBox.Size = new global::System.Drawing.Size(472, 120);
            this.RüstzeitGroupBox.TabIndex = 1;
            this.RüstzeitGroupBox.TabStop = false;
            this.RüstzeitGroupBox.Text = "Rüsten";
            // 
            // LaRüstenZeiteinheit
            // 
            this.LaRüstenZeiteinheit.AutoSize = true;
            this.LaRüstenZeiteinheit.Location = new global::System.Drawing.Point(344, 88);
            this.LaRüstenZeiteinheit.Name = "LaRüstenZeiteinheit";
            this.LaRüstenZeiteinheit.Size = new global::System.Drawing.Size(86, 15);
            this.LaRüstenZeiteinheit.TabIndex = 19;
            this.LaRüstenZeiteinheit.Text = "Stunden / Jahr";
            this.LaRüstenZeiteinheit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRüsten
            // 
            this.tbRüsten.BackColor = global::System.Drawing.Color.Beige;
            this.tbRüsten.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.tbRüsten.Location = new global::System.Drawing.Point(216, 88);
            this.tbRüsten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRüsten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRüsten.Name = "tbRüsten";
            this.tbRüsten.Protected = true;
            this.tbRüsten.ReadOnly = true;
            this.tbRüsten.Size = new global::System.Drawing.Size(120, 21);
            this.tbRüsten.TabIndex = 3;
            this.tbRüsten.TabStop = false;
            this.tbRüsten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // Rüsten
            // 
            this.Rüsten.AutoSize = true;
            this.Rüsten.Location = new global::System.Drawing.Point(24, 88);
            this.Rüsten.Name = "Rüsten";
            this.Rüsten.Size = new global::System.Drawing.Size(47, 15);
            this.Rüsten.TabIndex = 17;
            this.Rüsten.Text = "Rüsten";
            this.Rüsten.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaRüstzeitProTag
            // 
            this.LaRüstzeitProTag.AutoSize = true;
            this.LaRüstzeitProTag.Location = new global::System.Drawing.Point(344, 56);
            this.LaRüstzeitProTag.Name = "LaRüstzeitProTag";
            this.LaRüstzeitProTag.Size = new global::System.Drawing.Size(82, 15);
            this.LaRüstzeitProTag.TabIndex = 13;
            this.LaRüstzeitProTag.Text = "Stunden / Tag";
            this.LaRüstzeitProTag.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRüstzeitStundenProTag
            // 
            this.tbRüstzeitStundenProTag.Location = new global::System.Drawing.Point(216, 56);
            this.tbRüstzeitStundenProTag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRüstzeitStundenProTag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRüstzeitStundenProTag.Name = "tbRüstzeitStundenProTag";
            this.tbRüstzeitStundenProTag.Size = new global::System.Drawing.Size(120, 21);
            this.tbRüstzeitStundenProTag.TabIndex = 2;
            this.tbRüstzeitStundenProTag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbRüstzeitStundenProTag.Validating += new global::System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // RüstzeitProTag
            // 
            this.RüstzeitProTag.AutoSize = true;
            this.RüstzeitProTag.Location = new global::System.Drawing.Point(24, 56);
            this.RüstzeitProTag.Name = "RüstzeitProTag";
            this.RüstzeitProTag.Size = new global::System.Drawing.Size(51, 15);
            this.RüstzeitProTag.TabIndex = 11;
            this.RüstzeitProTag.Text = "Rüstzeit";
            this.RüstzeitProTag.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaRüsttageProJahrZeiteinheit
            // 
            this.LaRüsttageProJahrZeiteinheit.AutoSize = true;
            this.LaRüsttageProJahrZeiteinheit.Location = new global::System.Drawing.Point(344, 24);
            this.LaRüsttageProJahrZeiteinheit.Name = "LaRüsttageProJahrZeiteinheit";
            this.LaRüsttageProJahrZeiteinheit.Size = new global::System.Drawing.Size(67, 15);
            this.LaRüsttageProJahrZeiteinheit.TabIndex = 10;
            this.LaRüsttageProJahrZeiteinheit.Text = "Tage / Jahr";
            this.LaRüsttageProJahrZeiteinheit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLaufzeitRüstenTageProJahr
            // 
            this.tbLaufzeitRüstenTageProJahr.Location = new global::System.Drawing.Point(216, 24);
            this.tbLaufzeitRüstenTageProJahr.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbLaufzeitRüstenTageProJahr.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.tbLaufzeitRüstenTageProJahr.Name = "tbLaufzeitRüstenTageProJahr";
            this.tbLaufzeitRüstenTageProJahr.Size = new global::System.Drawing.Size(120, 21);
            this.tbLaufzeitRüstenTageProJahr.TabIndex = 1;
            this.tbLaufzeitRüstenTageProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbLaufzeitRüstenTageProJahr.Validating += new global::System.ComponentModel.CancelEventHandler(this.tbRüsttageProJahr_TextChanged);
            // 
            // LaufzeitProJahrRüstzeit
            // 
            this.LaufzeitProJahrRüstzeit.AutoSize = true;
            this.LaufzeitProJahrRüstzeit.Location = new global::System.Drawing.Point(24, 24);
            this.LaufzeitProJahrRüstzeit.Name = "LaufzeitProJahrRüstzeit";
            this.LaufzeitProJahrRüstzeit.Size = new global::System.Drawing.Size(49, 15);
            this.LaufzeitProJahrRüstzeit.TabIndex = 1;
            this.LaufzeitProJahrRüstzeit.Text = "Laufzeit";
            this.LaufzeitProJahrRüstzeit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabFixeKosten
            // 
            this.tabFixeKosten.Controls.Add(this.groupBox10);
            this.tabFixeKosten.Controls.Add(this.cbAnlagengutÜbernehmen);
            this.tabFixeKosten.Controls.Add(this.groupBox18);
            this.tabFixeKosten.Location = new global::System.Drawing.Point(4, 24);
            this.tabFixeKosten.Name = "tabFixeKosten";
            this.tabFixeKosten.Size = new global::System.Drawing.Size(792, 620);
            this.tabFixeKosten.TabIndex = 5;
            this.tabFixeKosten.Text = "Fixe Kosten";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit);
            this.groupBox10.Controls.Add(this.tbSummeFixeKostenBilanziellGesamt);
            this.groupBox10.Controls.Add(this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox10.Controls.Add(this.tbSummeFixeKostenKalkulatorischGesamt);
            this.groupBox10.Controls.Add(this.SummeFixeKosten);
            this.groupBox10.Controls.Add(this.groupBox22);
            this.groupBox10.Controls.Add(this.groupBox21);
            this.groupBox10.Location = new global::System.Drawing.Point(8, 536);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new global::System.Drawing.Size(776, 48);
            this.groupBox10.TabIndex = 142;
            this.groupBox10.TabStop = false;
            // 
            // LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit.Location = new global::System.Drawing.Point(704, 16);
            this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit.Name = "LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit";
            this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit.Size = new global::System.Drawing.Size(64, 20);
            this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 146;
            this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeFixeKostenBilanziellGesamt
            // 
            this.tbSummeFixeKostenBilanziellGesamt.BackColor = global::System.Drawing.Color.Beige;
            this.tbSummeFixeKostenBilanziellGesamt.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.tbSummeFixeKostenBilanziellGesamt.Location = new global::System.Drawing.Point(584, 16);
            this.tbSummeFixeKostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeFixeKostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbSummeFixeKostenBilanziellGesamt.Name = "tbSummeFixeKostenBilanziellGesamt";
            this.tbSummeFixeKostenBilanziellGesamt.Protected = true;
            this.tbSummeFixeKostenBilanziellGesamt.ReadOnly = true;
            this.tbSummeFixeKostenBilanziellGesamt.Size = new global::System.Drawing.Size(112, 21);
            this.tbSummeFixeKostenBilanziellGesamt.TabIndex = 31;
            this.tbSummeFixeKostenBilanziellGesamt.TabStop = false;
            this.tbSummeFixeKostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit.Location = new global::System.Drawing.Point(496, 16);
            this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit.Size = new global::System.Drawing.Size(64, 20);
            this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 144;
            this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeFixeKostenKalkulatorischGesamt
            // 
            this.tbSummeFixeKostenKalkulatorischGesamt.BackColor = global::System.Drawing.Color.Beige;
            this.tbSummeFixeKostenKalkulatorischGesamt.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.tbSummeFixeKostenKalkulatorischGesamt.Location = new global::System.Drawing.Point(376, 16);
            this.tbSummeFixeKostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeFixeKostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbSummeFixeKostenKalkulatorischGesamt.Name = "tbSummeFixeKostenKalkulatorischGesamt";
            this.tbSummeFixeKostenKalkulatorischGesamt.Protected = true;
            this.tbSummeFixeKostenKalkulatorischGesamt.ReadOnly = true;
            this.tbSummeFixeKostenKalkulatorischGesamt.Size = new global::System.Drawing.Size(112, 21);
            this.tbSummeFixeKostenKalkulatorischGesamt.TabIndex = 23;
            this.tbSummeFixeKostenKalkulatorischGesamt.TabStop = false;
            this.tbSummeFixeKostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // SummeFixeKosten
            // 
            this.SummeFixeKosten.Location = new global::System.Drawing.Point(24, 16);
            this.SummeFixeKosten.Name = "SummeFixeKosten";
            this.SummeFixeKosten.Size = new global::System.Drawing.Size(160, 20);
            this.SummeFixeKosten.TabIndex = 142;
            this.SummeFixeKosten.Text = "Summe Fixe Kosten";
            this.SummeFixeKosten.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox22
            // 
            this.groupBox22.Location = new global::System.Drawing.Point(568, 8);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new global::System.Drawing.Size(2, 30);
            this.groupBox22.TabIndex = 197;
            this.groupBox22.TabStop = false;
            // 
            // groupBox21
            // 
            this.groupBox21.Location = new global::System.Drawing.Point(360, 8);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new global::System.Drawing.Size(2, 30);
            this.groupBox21.TabIndex = 196;
            this.groupBox21.TabStop = false;
            // 
            // cbAnlagengutÜbernehmen
            // 
            this.cbAnlagengutÜbernehmen.ForeColor = global::System.Drawing.Color.Red;
            this.cbAnlagengutÜbernehmen.Location = new global::System.Drawing.Point(32, 583);
            this.cbAnlagengutÜbernehmen.Name = "cbAnlagengutÜbernehmen";
            this.cbAnlagengutÜbernehmen.Size = new global::System.Drawing.Size(728, 34);
            this.cbAnlagengutÜbernehmen.TabIndex = 144;
            this.cbAnlagengutÜbernehmen.Text = "Die Werte aus der Anlagenbuchhaltung stimmen nicht mit den Werten in der Ressource überein. \r\nWollen Sie die Werte aus der Anlagenbuchhaltung in die Ressource übernehmen?";
            this.cbAnlagengutÜbernehmen.CheckedChanged += new global::System.EventHandler(this.cbAnlagengutÜbernehmen_CheckedChanged);
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.label4);
            this.groupBox18.Controls.Add(this.label2);
            this.groupBox18.Controls.Add(this.Zinskosten);
            this.groupBox18.Controls.Add(this.Abschreibung);
            this.groupBox18.Controls.Add(this.groupBox5);
            this.groupBox18.Controls.Add(this.groupBox6);
            this.groupBox18.Controls.Add(this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbSonstigeKostenBilanziellGesamt);
            this.groupBox18.Controls.Add(this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbSonstigeKostenKalkulatorischGesamt);
            this.groupBox18.Controls.Add(this.LaSonstigeKostenProJahrMandantenwährung);
            this.groupBox18.Controls.Add(this.tbSonstigeKostenProJahr);
            this.groupBox18.Controls.Add(this.SonstigeKostenProJahr);
            this.groupBox18.Controls.Add(this.label1);
            this.groupBox18.Controls.Add(this.groupBox9);
            this.groupBox18.Controls.Add(this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbRaumkostenBilanziellGesamt);
            this.groupBox18.Controls.Add(this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbRaumkostenKalkulatorischGesamt);
            this.groupBox18.Controls.Add(this.LaMietpreisMandantenwährungProFlächeneinheit);
            this.groupBox18.Controls.Add(this.tbRaumkostensatzProMonat);
            this.groupBox18.Controls.Add(this.Raumkostensatz);
            this.groupBox18.Controls.Add(this.LaFlächenbedarfFlächeneinheit);
            this.groupBox18.Controls.Add(this.tbFlächenbedarf);
            this.groupBox18.Controls.Add(this.Flächenbedarf);
            this.groupBox18.Controls.Add(this.Raumkosten);
            this.groupBox18.Controls.Add(this.groupBox8);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }

        private global::WindowsControlLibrary.BaseControls.ZephirTabControl tcRessoucenstundensatzrechnung;
        private global::System.Windows.Forms.TabPage tabRessourcennutzungszeit;
        private global::System.Windows.Forms.GroupBox groupBox17;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcennutzungszeit;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Ressourcennutzungszeit;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcennutzungszeitZeiteinheit;
        private global::System.Windows.Forms.GroupBox BearbeitungszeitGroupBox;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbLaufzeitBearbeitenTageProJahr;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaufzeitProJahrBearbeitungszeit;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Bearbeiten;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbBearbeiten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel BearbeitungszeitProSchicht;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbBearbeitungszeitStundenProTag;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaBearbeitenZeiteinheit;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaBearbeitungstageProJahrZeiteinheit;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaBearbeitungszeitProTag;
        private global::System.Windows.Forms.GroupBox RüstzeitGroupBox;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRüstenZeiteinheit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRüsten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Rüsten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRüstzeitProTag;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRüstzeitStundenProTag;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel RüstzeitProTag;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRüsttageProJahrZeiteinheit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbLaufzeitRüstenTageProJahr;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaufzeitProJahrRüstzeit;
        private global::System.Windows.Forms.TabPage tabFixeKosten;
        private global::System.Windows.Forms.GroupBox groupBox10;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenBilanziellGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenKalkulatorischGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeFixeKosten;
        private global::System.Windows.Forms.GroupBox groupBox22;
        private global::System.Windows.Forms.GroupBox groupBox21;
        private global::System.Windows.Forms.CheckBox cbAnlagengutÜbernehmen;
        private global::System.Windows.Forms.GroupBox groupBox18;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Zinskosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Abschreibung;
        private global::System.Windows.Forms.GroupBox groupBox5;
        private global::System.Windows.Forms.GroupBox groupBox6;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstigeKostenBilanziellGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstigeKostenKalkulatorischGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSonstigeKostenProJahrMandantenwährung;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstigeKostenProJahr;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SonstigeKostenProJahr;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private global::System.Windows.Forms.GroupBox groupBox9;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRaumkostenBilanziellGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRaumkostenBilanziellGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRaumkostenKalkulatorischGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMietpreisMandantenwährungProFlächeneinheit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRaumkostensatzProMonat;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Raumkostensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaFlächenbedarfFlächeneinheit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbFlächenbedarf;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Flächenbedarf;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Raumkosten;
        private global::System.Windows.Forms.GroupBox groupBox8;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbInstandhaltungskostenBilanziellGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbInstandhaltungskostenKalkulatorischGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaInstandhaltungskostenProJahrMandantenwährung;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel InstandhaltungskostenProJahr;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbInstandhaltungskostenProJahr;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Instandhaltungskosten;
        private global::System.Windows.Forms.GroupBox groupBox7;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaZinskostenBilanziellGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbZinskostenBilanziellGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaZinskostenKalkulatorischGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbZinskostenKalkulatorischGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Zinssatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaZinssatzProzent;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbZinssatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaAbschreibungBilanziellGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbAbschreibungBilanziellGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbAbschreibungKalkulatorischGesamt;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSchrottwertMandantenwährung;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSchrottwert;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Schrottwert;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel RestabschreibungsdauerBilanziell;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRestabschreibungsdauerBilanziellJahre;
        private global::WindowsControlLibrary.SpecialControls.IntegerTextBox tbRestnutzungsdauerBilanziell;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaAnschaffungskostenMandantenwährung;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Wiederbeschaffungskosten;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbWiederbeschaffungskosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaWiederbeschaffungskostenMandantenwährung;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Anschaffungsjahr;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbAnschaffungskosten;
        private global::WindowsControlLibrary.SpecialControls.IntegerTextBox tbAnschaffungsjahr;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Anschaffungskosten;
        private global::WindowsControlLibrary.SpecialControls.IntegerTextBox tbNutzungsdauerBilanziell;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaAbschreibungsdauerKalkulatorischJahre;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Kalkulatorisch;
        private global::WindowsControlLibrary.SpecialControls.IntegerTextBox tbNutzungsdauerKalkulatorisch;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Bilanziell;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaAbschreibungsdauerBilanziellJahre;
        private global::System.Windows.Forms.GroupBox groupBox11;
        private global::System.Windows.Forms.GroupBox groupBox12;
        private global::System.Windows.Forms.TabPage tabVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel EnergiekostenRüstzeit;
        private global::System.Windows.Forms.GroupBox GroupBoxBearbeitenVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel EnergiekostenBearbeitungszeit;
        private global::System.Windows.Forms.GroupBox groupBox19;
        private global::System.Windows.Forms.GroupBox groupBox4;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SonstigeKostenBearbeitungszeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstigeKostenProStundeBearbeitungszeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SonstigeKostenProStundeBearbeitungszeitVariableKosten;
        private global::System.Windows.Forms.GroupBox groupBox3;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbEnergiekostenBearbeitungszeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel EnergiekostenBearbeitungszeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaStromkostenBearbeitungszeitVariableKostenMandantenwährung;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaStromverbrauchBearbeitungszeitVariableKostenEinheit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbStromkostenBearbeitungszeitVariableKosten;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbStromverbrauchBearbeitungszeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel StromkostenBearbeitungszeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel StromverbrauchBearbeitungszeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenBearbeitenMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenBearbeiten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeVariableKostenBearbeiten;
        private global::System.Windows.Forms.GroupBox GroupBoxRüstenVariableKosten;
        private global::System.Windows.Forms.GroupBox groupBox20;
        private global::System.Windows.Forms.GroupBox groupBox2;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstigeKostenProStundeRüstzeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SonstigeKostenProStundeRüstzeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SonstigeKostenRüstzeitVariableKosten;
        private global::System.Windows.Forms.GroupBox groupBox1;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbEnergiekostenRüstzeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel EnergiekostenRüstzeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaStromkostenRüstzeitVariableKostenMandantenwährung;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaStromverbrauchRüstzeitVariableKostenEinheit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbStromkostenRüstzeitVariableKosten;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbStromverbrauchRüstzeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel StromkostenRüstzeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel StromverbrauchRüstzeitVariableKosten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenRüstenMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenRüsten;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeVariableKostenRüsten;
        private global::System.Windows.Forms.TabPage tabRessourcenkostensatz;
        private global::System.Windows.Forms.GroupBox groupBox25;
        private global::System.Windows.Forms.GroupBox groupBox24;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private global::System.Windows.Forms.RadioButton raKalkulatorisch;
        private global::System.Windows.Forms.RadioButton raBilanziell;
        private global::System.Windows.Forms.GroupBox groupBox23;
        private global::System.Windows.Forms.GroupBox GroupBoxBearbeitenRessourcenstundensatz;
        private global::System.Windows.Forms.GroupBox groupBox16;
        private global::System.Windows.Forms.GroupBox groupBox15;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel RessourcenminutensatzBearbeitenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel RessourcenstundensatzBearbeitenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeVariableKostenBearbeitenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeFixeKostenBearbeitenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel KalkulatorischBearbeitenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel BilanziellBearbeitenRessourcenstundensatz;
        private global::System.Windows.Forms.GroupBox GroupBoxRüstenRessourcenstundensatz;
        private global::System.Windows.Forms.GroupBox groupBox13;
        private global::System.Windows.Forms.GroupBox groupBox14;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel RessourcenminutensatzRüstenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel RessourcenstundensatzRüstenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeVariableKostenRüstenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeFixeKostenRüstenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel KalkulatorischRüstenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel BilanziellRüstenRessourcenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Nutzungsdauer;
        private global::System.Windows.Forms.GroupBox BearbeitszeitGroupBox;
    

        private void InitializeComponentPart2()
        {
            this.groupBox18.Controls.Add(this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbInstandhaltungskostenBilanziellGesamt);
            this.groupBox18.Controls.Add(this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbInstandhaltungskostenKalkulatorischGesamt);
            this.groupBox18.Controls.Add(this.LaInstandhaltungskostenProJahrMandantenwährung);
            this.groupBox18.Controls.Add(this.InstandhaltungskostenProJahr);
            this.groupBox18.Controls.Add(this.tbInstandhaltungskostenProJahr);
            this.groupBox18.Controls.Add(this.Instandhaltungskosten);
            this.groupBox18.Controls.Add(this.groupBox7);
            this.groupBox18.Controls.Add(this.LaZinskostenBilanziellGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbZinskostenBilanziellGesamt);
            this.groupBox18.Controls.Add(this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbZinskostenKalkulatorischGesamt);
            this.groupBox18.Controls.Add(this.Zinssatz);
            this.groupBox18.Controls.Add(this.LaZinssatzProzent);
            this.groupBox18.Controls.Add(this.tbZinssatz);
            this.groupBox18.Controls.Add(this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbAbschreibungBilanziellGesamt);
            this.groupBox18.Controls.Add(this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbAbschreibungKalkulatorischGesamt);
            this.groupBox18.Controls.Add(this.LaSchrottwertMandantenwährung);
            this.groupBox18.Controls.Add(this.tbSchrottwert);
            this.groupBox18.Controls.Add(this.Schrottwert);
            this.groupBox18.Controls.Add(this.RestabschreibungsdauerBilanziell);
            this.groupBox18.Controls.Add(this.LaRestabschreibungsdauerBilanziellJahre);
            this.groupBox18.Controls.Add(this.tbRestnutzungsdauerBilanziell);
            this.groupBox18.Controls.Add(this.LaAnschaffungskostenMandantenwährung);
            this.groupBox18.Controls.Add(this.Wiederbeschaffungskosten);
            this.groupBox18.Controls.Add(this.tbWiederbeschaffungskosten);
            this.groupBox18.Controls.Add(this.LaWiederbeschaffungskostenMandantenwährung);
            this.groupBox18.Controls.Add(this.Anschaffungsjahr);
            this.groupBox18.Controls.Add(this.tbAnschaffungskosten);
            this.groupBox18.Controls.Add(this.tbAnschaffungsjahr);
            this.groupBox18.Controls.Add(this.Anschaffungskosten);
            this.groupBox18.Controls.Add(this.tbNutzungsdauerBilanziell);
            this.groupBox18.Controls.Add(this.LaAbschreibungsdauerKalkulatorischJahre);
            this.groupBox18.Controls.Add(this.Kalkulatorisch);
            this.groupBox18.Controls.Add(this.tbNutzungsdauerKalkulatorisch);
            this.groupBox18.Controls.Add(this.Bilanziell);
            this.groupBox18.Controls.Add(this.LaAbschreibungsdauerBilanziellJahre);
            this.groupBox18.Controls.Add(this.groupBox11);
            this.groupBox18.Controls.Add(this.groupBox12);
          
            this.groupBox18.Location = new System.Drawing.Point ( 8, 8 );
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size ( 776, 528 );
            this.groupBox18.TabIndex = 125 ;
            this.groupBox18.TabStop = false ;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point ( 24, 56 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size ( 160, 20 );
            this.label4.TabIndex = 200 ;
            this.label4.Text = "Nutzungsdauer";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point ( 24, 200 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size ( 160, 20 );
            this.label2.TabIndex = 199 ;
            this.label2.Text = "Abschreibung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Zinskosten
            // 
            this.Zinskosten.AutoSize = true ;
            this.Zinskosten.Location = new System.Drawing.Point ( 16, 232 );
            this.Zinskosten.Name = "Zinskosten";
            this.Zinskosten.Size = new System.Drawing.Size ( 68, 15 );
            this.Zinskosten.TabIndex = 156 ;
            this.Zinskosten.Text = "Zinskosten";
            this.Zinskosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Abschreibung
            // 
            this.Abschreibung.AutoSize = true ;
            this.Abschreibung.Location = new System.Drawing.Point ( 16, 24 );
            this.Abschreibung.Name = "Abschreibung";
            this.Abschreibung.Size = new System.Drawing.Size ( 83, 15 );
            this.Abschreibung.TabIndex = 137 ;
            this.Abschreibung.Text = "Abschreibung";
            this.Abschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point ( 8, 32 );
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox5.TabIndex = 197 ;
            this.groupBox5.TabStop = false ;
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point ( 8, 240 );
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox6.TabIndex = 198 ;
            this.groupBox6.TabStop = false ;
            // 
            // LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 496 );
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Name = "LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit";
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 193 ;
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbSonstigeKostenBilanziellGesamt
            // 
            this.tbSonstigeKostenBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbSonstigeKostenBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbSonstigeKostenBilanziellGesamt.Location = new System.Drawing.Point ( 584, 496 );
            this.tbSonstigeKostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbSonstigeKostenBilanziellGesamt.Name = "tbSonstigeKostenBilanziellGesamt";
            this.tbSonstigeKostenBilanziellGesamt.Protected = true;
            this.tbSonstigeKostenBilanziellGesamt.ReadOnly = true;
            this.tbSonstigeKostenBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbSonstigeKostenBilanziellGesamt.TabIndex = 30 ;
            this.tbSonstigeKostenBilanziellGesamt.TabStop = false ;
            this.tbSonstigeKostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 496 );
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 191 ;
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbSonstigeKostenKalkulatorischGesamt
            // 
            this.tbSonstigeKostenKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbSonstigeKostenKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbSonstigeKostenKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 496 );
            this.tbSonstigeKostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbSonstigeKostenKalkulatorischGesamt.Name = "tbSonstigeKostenKalkulatorischGesamt";
            this.tbSonstigeKostenKalkulatorischGesamt.Protected = true;
            this.tbSonstigeKostenKalkulatorischGesamt.ReadOnly = true;
            this.tbSonstigeKostenKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbSonstigeKostenKalkulatorischGesamt.TabIndex = 22 ;
            this.tbSonstigeKostenKalkulatorischGesamt.TabStop = false ;
            this.tbSonstigeKostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaSonstigeKostenProJahrMandantenwährung
            // 
            this.LaSonstigeKostenProJahrMandantenwährung.Location = new System.Drawing.Point ( 320, 496 );
            this.LaSonstigeKostenProJahrMandantenwährung.Name = "LaSonstigeKostenProJahrMandantenwährung";
            this.LaSonstigeKostenProJahrMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaSonstigeKostenProJahrMandantenwährung.TabIndex = 189 ;
            this.LaSonstigeKostenProJahrMandantenwährung.Text = "€";
            this.LaSonstigeKostenProJahrMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbSonstigeKostenProJahr
            // 
            this.tbSonstigeKostenProJahr.Location = new System.Drawing.Point ( 192, 496 );
            this.tbSonstigeKostenProJahr.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenProJahr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSonstigeKostenProJahr.Name = "tbSonstigeKostenProJahr";
            this.tbSonstigeKostenProJahr.Size = new System.Drawing.Size ( 120, 21 );
            this.tbSonstigeKostenProJahr.TabIndex = 16 ;
            this.tbSonstigeKostenProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbSonstigeKostenProJahr.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // SonstigeKostenProJahr
            // 
            this.SonstigeKostenProJahr.Location = new System.Drawing.Point ( 24, 496 );
            this.SonstigeKostenProJahr.Name = "SonstigeKostenProJahr";
            this.SonstigeKostenProJahr.Size = new System.Drawing.Size ( 160, 20 );
            this.SonstigeKostenProJahr.TabIndex = 187 ;
            this.SonstigeKostenProJahr.Text = "Sonstige Kosten pro Jahr";
            this.SonstigeKostenProJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // label1
            // 
            this.label1.AutoSize = true ;
            this.label1.Location = new System.Drawing.Point ( 16, 456 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size ( 98, 15 );
            this.label1.TabIndex = 186 ;
            this.label1.Text = "Sonstige Kosten";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // groupBox9
            // 
            this.groupBox9.Location = new System.Drawing.Point ( 8, 464 );
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox9.TabIndex = 185 ;
            this.groupBox9.TabStop = false ;
            // 
            // LaRaumkostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 424 );
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Name = "LaRaumkostenBilanziellGesamtMandantenwährungProZeit";
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 184 ;
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbRaumkostenBilanziellGesamt
            // 
            this.tbRaumkostenBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbRaumkostenBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbRaumkostenBilanziellGesamt.Location = new System.Drawing.Point ( 584, 424 );
            this.tbRaumkostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRaumkostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbRaumkostenBilanziellGesamt.Name = "tbRaumkostenBilanziellGesamt";
            this.tbRaumkostenBilanziellGesamt.Protected = true;
            this.tbRaumkostenBilanziellGesamt.ReadOnly = true;
            this.tbRaumkostenBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbRaumkostenBilanziellGesamt.TabIndex = 29 ;
            this.tbRaumkostenBilanziellGesamt.TabStop = false ;
            this.tbRaumkostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 424 );
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 182 ;
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbRaumkostenKalkulatorischGesamt
            // 
            this.tbRaumkostenKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbRaumkostenKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbRaumkostenKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 424 );
            this.tbRaumkostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRaumkostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbRaumkostenKalkulatorischGesamt.Name = "tbRaumkostenKalkulatorischGesamt";
            this.tbRaumkostenKalkulatorischGesamt.Protected = true;
            this.tbRaumkostenKalkulatorischGesamt.ReadOnly = true;
            this.tbRaumkostenKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbRaumkostenKalkulatorischGesamt.TabIndex = 21 ;
            this.tbRaumkostenKalkulatorischGesamt.TabStop = false ;
            this.tbRaumkostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaMietpreisMandantenwährungProFlächeneinheit
            // 
            this.LaMietpreisMandantenwährungProFlächeneinheit.Location = new System.Drawing.Point ( 320, 424 );
            this.LaMietpreisMandantenwährungProFlächeneinheit.Name = "LaMietpreisMandantenwährungProFlächeneinheit";
            this.LaMietpreisMandantenwährungProFlächeneinheit.Size = new System.Drawing.Size ( 40, 20 );
            this.LaMietpreisMandantenwährungProFlächeneinheit.TabIndex = 180 ;
            this.LaMietpreisMandantenwährungProFlächeneinheit.Text = "€ / m²";
            this.LaMietpreisMandantenwährungProFlächeneinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbRaumkostensatzProMonat
            // 
            this.tbRaumkostensatzProMonat.BackColor = System.Drawing.Color.Beige;
            this.tbRaumkostensatzProMonat.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbRaumkostensatzProMonat.Location = new System.Drawing.Point ( 192, 424 );
            this.tbRaumkostensatzProMonat.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRaumkostensatzProMonat.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRaumkostensatzProMonat.Name = "tbRaumkostensatzProMonat";
            this.tbRaumkostensatzProMonat.Protected = true;
            this.tbRaumkostensatzProMonat.ReadOnly = true;
            this.tbRaumkostensatzProMonat.Size = new System.Drawing.Size ( 120, 21 );
            this.tbRaumkostensatzProMonat.TabIndex = 15 ;
            this.tbRaumkostensatzProMonat.TabStop = false ;
            this.tbRaumkostensatzProMonat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbRaumkostensatzProMonat.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Raumkostensatz
            // 
            this.Raumkostensatz.Location = new System.Drawing.Point ( 24, 424 );
            this.Raumkostensatz.Name = "Raumkostensatz";
            this.Raumkostensatz.Size = new System.Drawing.Size ( 160, 20 );
            this.Raumkostensatz.TabIndex = 178 ;
            this.Raumkostensatz.Text = "Raumkostensatz pro Monat";
            this.Raumkostensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // LaFlächenbedarfFlächeneinheit
            // 
            this.LaFlächenbedarfFlächeneinheit.Location = new System.Drawing.Point ( 320, 400 );
            this.LaFlächenbedarfFlächeneinheit.Name = "LaFlächenbedarfFlächeneinheit";
            this.LaFlächenbedarfFlächeneinheit.Size = new System.Drawing.Size ( 40, 20 );
            this.LaFlächenbedarfFlächeneinheit.TabIndex = 177 ;
            this.LaFlächenbedarfFlächeneinheit.Text = "m²";
            this.LaFlächenbedarfFlächeneinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbFlächenbedarf
            // 
            this.tbFlächenbedarf.BackColor = System.Drawing.SystemColors.Window;
            this.tbFlächenbedarf.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbFlächenbedarf.Location = new System.Drawing.Point ( 192, 400 );
            this.tbFlächenbedarf.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbFlächenbedarf.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbFlächenbedarf.Name = "tbFlächenbedarf";
            this.tbFlächenbedarf.Size = new System.Drawing.Size ( 120, 21 );
            this.tbFlächenbedarf.TabIndex = 14 ;
            this.tbFlächenbedarf.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbFlächenbedarf.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Flächenbedarf
            // 
            this.Flächenbedarf.Location = new System.Drawing.Point ( 24, 400 );
            this.Flächenbedarf.Name = "Flächenbedarf";
            this.Flächenbedarf.Size = new System.Drawing.Size ( 160, 20 );
            this.Flächenbedarf.TabIndex = 175 ;
            this.Flächenbedarf.Text = "Flächenbedarf";
            this.Flächenbedarf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Raumkosten
            // 
            this.Raumkosten.AutoSize = true ;
            this.Raumkosten.Location = new System.Drawing.Point ( 16, 368 );
            this.Raumkosten.Name = "Raumkosten";
            this.Raumkosten.Size = new System.Drawing.Size ( 78, 15 );
            this.Raumkosten.TabIndex = 174 ;
            this.Raumkosten.Text = "Raumkosten";
            this.Raumkosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // groupBox8
            // 
            this.groupBox8.Location = new System.Drawing.Point ( 8, 376 );
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox8.TabIndex = 173 ;
            this.groupBox8.TabStop = false ;
            // 
            // LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 328 );
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Name = "LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit";
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 172 ;
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbInstandhaltungskostenBilanziellGesamt
            // 
            this.tbInstandhaltungskostenBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbInstandhaltungskostenBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbInstandhaltungskostenBilanziellGesamt.Location = new System.Drawing.Point ( 584, 328 );
            this.tbInstandhaltungskostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbInstandhaltungskostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbInstandhaltungskostenBilanziellGesamt.Name = "tbInstandhaltungskostenBilanziellGesamt";
            this.tbInstandhaltungskostenBilanziellGesamt.Protected = true;
            this.tbInstandhaltungskostenBilanziellGesamt.ReadOnly = true;
            this.tbInstandhaltungskostenBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbInstandhaltungskostenBilanziellGesamt.TabIndex = 28 ;
            this.tbInstandhaltungskostenBilanziellGesamt.TabStop = false ;
            this.tbInstandhaltungskostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 328 );
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 170 ;
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbInstandhaltungskostenKalkulatorischGesamt
            // 
            this.tbInstandhaltungskostenKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbInstandhaltungskostenKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbInstandhaltungskostenKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 328 );
            this.tbInstandhaltungskostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbInstandhaltungskostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbInstandhaltungskostenKalkulatorischGesamt.Name = "tbInstandhaltungskostenKalkulatorischGesamt";
            this.tbInstandhaltungskostenKalkulatorischGesamt.Protected = true;
            this.tbInstandhaltungskostenKalkulatorischGesamt.ReadOnly = true;
            this.tbInstandhaltungskostenKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbInstandhaltungskostenKalkulatorischGesamt.TabIndex = 20 ;
            this.tbInstandhaltungskostenKalkulatorischGesamt.TabStop = false ;
            this.tbInstandhaltungskostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaInstandhaltungskostenProJahrMandantenwährung
            // 
            this.LaInstandhaltungskostenProJahrMandantenwährung.Location = new System.Drawing.Point ( 320, 328 );
            this.LaInstandhaltungskostenProJahrMandantenwährung.Name = "LaInstandhaltungskostenProJahrMandantenwährung";
            this.LaInstandhaltungskostenProJahrMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaInstandhaltungskostenProJahrMandantenwährung.TabIndex = 168 ;
            this.LaInstandhaltungskostenProJahrMandantenwährung.Text = "€";
            this.LaInstandhaltungskostenProJahrMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // InstandhaltungskostenProJahr
            // 
            this.InstandhaltungskostenProJahr.Location = new System.Drawing.Point ( 24, 328 );
            this.InstandhaltungskostenProJahr.Name = "InstandhaltungskostenProJahr";
            this.InstandhaltungskostenProJahr.Size = new System.Drawing.Size ( 160, 20 );
            this.InstandhaltungskostenProJahr.TabIndex = 167 ;
            this.InstandhaltungskostenProJahr.Text = "Instandhaltungskosten p.a.";
            this.InstandhaltungskostenProJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbInstandhaltungskostenProJahr
            // 
            this.tbInstandhaltungskostenProJahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbInstandhaltungskostenProJahr.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbInstandhaltungskostenProJahr.Location = new System.Drawing.Point ( 192, 328 );
            this.tbInstandhaltungskostenProJahr.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbInstandhaltungskostenProJahr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbInstandhaltungskostenProJahr.Name = "tbInstandhaltungskostenProJahr";
            this.tbInstandhaltungskostenProJahr.Size = new System.Drawing.Size ( 120, 21 );
            this.tbInstandhaltungskostenProJahr.TabIndex = 13 ;
            this.tbInstandhaltungskostenProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbInstandhaltungskostenProJahr.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Instandhaltungskosten
            // 
            this.Instandhaltungskosten.AutoSize = true ;
            this.Instandhaltungskosten.Location = new System.Drawing.Point ( 16, 296 );
            this.Instandhaltungskosten.Name = "Instandhaltungskosten";
            this.Instandhaltungskosten.Size = new System.Drawing.Size ( 133, 15 );
            this.Instandhaltungskosten.TabIndex = 165 ;
            this.Instandhaltungskosten.Text = "Instandhaltungskosten";
            this.Instandhaltungskosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // groupBox7
            // 
            this.groupBox7.Location = new System.Drawing.Point ( 8, 304 );
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox7.TabIndex = 164 ;
            this.groupBox7.TabStop = false ;
            // 
            // LaZinskostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 264 );
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.Name = "LaZinskostenBilanziellGesamtMandantenwährungProZeit";
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 163 ;
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbZinskostenBilanziellGesamt
            // 
            this.tbZinskostenBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbZinskostenBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbZinskostenBilanziellGesamt.Location = new System.Drawing.Point ( 584, 264 );
            this.tbZinskostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZinskostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZinskostenBilanziellGesamt.Name = "tbZinskostenBilanziellGesamt";
            this.tbZinskostenBilanziellGesamt.Protected = true;
            this.tbZinskostenBilanziellGesamt.ReadOnly = true;
            this.tbZinskostenBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbZinskostenBilanziellGesamt.TabIndex = 27 ;
            this.tbZinskostenBilanziellGesamt.TabStop = false ;
            this.tbZinskostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaZinskostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 264 );
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaZinskostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 161 ;
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbZinskostenKalkulatorischGesamt
            // 
            this.tbZinskostenKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbZinskostenKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbZinskostenKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 264 );
            this.tbZinskostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZinskostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZinskostenKalkulatorischGesamt.Name = "tbZinskostenKalkulatorischGesamt";
            this.tbZinskostenKalkulatorischGesamt.Protected = true;
            this.tbZinskostenKalkulatorischGesamt.ReadOnly = true;
            this.tbZinskostenKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbZinskostenKalkulatorischGesamt.TabIndex = 19 ;
            this.tbZinskostenKalkulatorischGesamt.TabStop = false ;
            this.tbZinskostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // Zinssatz
            // 
            this.Zinssatz.Location = new System.Drawing.Point ( 24, 264 );
            this.Zinssatz.Name = "Zinssatz";
            this.Zinssatz.Size = new System.Drawing.Size ( 160, 20 );
            this.Zinssatz.TabIndex = 159 ;
            this.Zinssatz.Text = "Zinssatz";
            this.Zinssatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // LaZinssatzProzent
            // 
            this.LaZinssatzProzent.Location = new System.Drawing.Point ( 320, 264 );
            this.LaZinssatzProzent.Name = "LaZinssatzProzent";
            this.LaZinssatzProzent.Size = new System.Drawing.Size ( 40, 20 );
            this.LaZinssatzProzent.TabIndex = 158 ;
            this.LaZinssatzProzent.Text = "%";
            this.LaZinssatzProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbZinssatz
            // 
            this.tbZinssatz.Location = new System.Drawing.Point ( 192, 264 );
            this.tbZinssatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZinssatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbZinssatz.Name = "tbZinssatz";
            this.tbZinssatz.Size = new System.Drawing.Size ( 120, 21 );
            this.tbZinssatz.TabIndex = 12 ;
            this.tbZinssatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbZinssatz.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // LaAbschreibungBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 208 );
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Name = "LaAbschreibungBilanziellGesamtMandantenwährungProZeit";
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.TabIndex = 155 ;
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbAbschreibungBilanziellGesamt
            // 
            this.tbAbschreibungBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbAbschreibungBilanziellGesamt.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.tbAbschreibungBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbAbschreibungBilanziellGesamt.Location = new System.Drawing.Point ( 584, 208 );
            this.tbAbschreibungBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAbschreibungBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAbschreibungBilanziellGesamt.Name = "tbAbschreibungBilanziellGesamt";
            this.tbAbschreibungBilanziellGesamt.Protected = true;
            this.tbAbschreibungBilanziellGesamt.ReadOnly = true;
            this.tbAbschreibungBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbAbschreibungBilanziellGesamt.TabIndex = 26 ;
            this.tbAbschreibungBilanziellGesamt.TabStop = false ;
            this.tbAbschreibungBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 208 );
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Name = "LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit";
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 153 ;
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbAbschreibungKalkulatorischGesamt
            // 
            this.tbAbschreibungKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbAbschreibungKalkulatorischGesamt.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.tbAbschreibungKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbAbschreibungKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 208 );
            this.tbAbschreibungKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAbschreibungKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAbschreibungKalkulatorischGesamt.Name = "tbAbschreibungKalkulatorischGesamt";
            this.tbAbschreibungKalkulatorischGesamt.Protected = true;
            this.tbAbschreibungKalkulatorischGesamt.ReadOnly = true;
            this.tbAbschreibungKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbAbschreibungKalkulatorischGesamt.TabIndex = 18 ;
            this.tbAbschreibungKalkulatorischGesamt.TabStop = false ;
            this.tbAbschreibungKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaSchrottwertMandantenwährung
            // 
            this.LaSchrottwertMandantenwährung.Location = new System.Drawing.Point ( 320, 176 );
            this.LaSchrottwertMandantenwährung.Name = "LaSchrottwertMandantenwährung";
            this.LaSchrottwertMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaSchrottwertMandantenwährung.TabIndex = 151 ;
            this.LaSchrottwertMandantenwährung.Text = "€";
            this.LaSchrottwertMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbSchrottwert
            // 
            this.tbSchrottwert.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.tbSchrottwert.Location = new System.Drawing.Point ( 192, 176 );
            this.tbSchrottwert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSchrottwert.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSchrottwert.Name = "tbSchrottwert";
            this.tbSchrottwert.Size = new System.Drawing.Size ( 120, 21 );
            this.tbSchrottwert.TabIndex = 11 ;
            this.tbSchrottwert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbSchrottwert.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Schrottwert
            // 
            this.Schrottwert.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.Schrottwert.Location = new System.Drawing.Point ( 24, 176 );
            this.Schrottwert.Name = "Schrottwert";
            this.Schrottwert.Size = new System.Drawing.Size ( 160, 20 );
            this.Schrottwert.TabIndex = 149 ;
            this.Schrottwert.Text = "Schrottwert";
            this.Schrottwert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // RestabschreibungsdauerBilanziell
            // 
            this.RestabschreibungsdauerBilanziell.Location = new System.Drawing.Point ( 24, 80 );
            this.RestabschreibungsdauerBilanziell.Name = "RestabschreibungsdauerBilanziell";
            this.RestabschreibungsdauerBilanziell.Size = new System.Drawing.Size ( 160, 20 );
            this.RestabschreibungsdauerBilanziell.TabIndex = 148 ;
            this.RestabschreibungsdauerBilanziell.Text = "Restnutzungsdauer";
            this.RestabschreibungsdauerBilanziell.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // LaRestabschreibungsdauerBilanziellJahre
            // 
            this.LaRestabschreibungsdauerBilanziellJahre.Location = new System.Drawing.Point ( 704, 80 );
            this.LaRestabschreibungsdauerBilanziellJahre.Name = "LaRestabschreibungsdauerBilanziellJahre";
            this.LaRestabschreibungsdauerBilanziellJahre.Size = new System.Drawing.Size ( 64, 20 );
            this.LaRestabschreibungsdauerBilanziellJahre.TabIndex = 147 ;
            this.LaRestabschreibungsdauerBilanziellJahre.Text = "Jahre";
            this.LaRestabschreibungsdauerBilanziellJahre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbRestnutzungsdauerBilanziell
            // 
            this.tbRestnutzungsdauerBilanziell.BackColor = System.Drawing.Color.Beige;
            this.tbRestnutzungsdauerBilanziell.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbRestnutzungsdauerBilanziell.Format = "";
            this.tbRestnutzungsdauerBilanziell.Location = new System.Drawing.Point ( 584, 80 );
            this.tbRestnutzungsdauerBilanziell.MaxLength = 10;
            this.tbRestnutzungsdauerBilanziell.MinValue = 0;
            this.tbRestnutzungsdauerBilanziell.Name = "tbRestnutzungsdauerBilanziell";
            this.tbRestnutzungsdauerBilanziell.Protected = true;
            this.tbRestnutzungsdauerBilanziell.ReadOnly = true;
            this.tbRestnutzungsdauerBilanziell.Size = new System.Drawing.Size ( 112, 21 );
            this.tbRestnutzungsdauerBilanziell.TabIndex = 25 ;
            this.tbRestnutzungsdauerBilanziell.TabStop = false ;
            // 
            // LaAnschaffungskostenMandantenwährung
            // 
            this.LaAnschaffungskostenMandantenwährung.Location = new System.Drawing.Point ( 320, 128 );
            this.LaAnschaffungskostenMandantenwährung.Name = "LaAnschaffungskostenMandantenwährung";
            this.LaAnschaffungskostenMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaAnschaffungskostenMandantenwährung.TabIndex = 142 ;
            this.LaAnschaffungskostenMandantenwährung.Text = "€";
            this.LaAnschaffungskostenMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Wiederbeschaffungskosten
            // 
            this.Wiederbeschaffungskosten.Location = new System.Drawing.Point ( 24, 152 );
            this.Wiederbeschaffungskosten.Name = "Wiederbeschaffungskosten";
            this.Wiederbeschaffungskosten.Size = new System.Drawing.Size ( 160, 20 );
            this.Wiederbeschaffungskosten.TabIndex = 143 ;
            this.Wiederbeschaffungskosten.Text = "Wiederbeschaffungskosten";
            this.Wiederbeschaffungskosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbWiederbeschaffungskosten
            // 
            this.tbWiederbeschaffungskosten.Location = new System.Drawing.Point ( 192, 152 );
            this.tbWiederbeschaffungskosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbWiederbeschaffungskosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbWiederbeschaffungskosten.Name = "tbWiederbeschaffungskosten";
            this.tbWiederbeschaffungskosten.Size = new System.Drawing.Size ( 120, 21 );
            this.tbWiederbeschaffungskosten.TabIndex = 10 ;
            this.tbWiederbeschaffungskosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbWiederbeschaffungskosten.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // LaWiederbeschaffungskostenMandantenwährung
            // 
            this.LaWiederbeschaffungskostenMandantenwährung.Location = new System.Drawing.Point ( 320, 152 );
            this.LaWiederbeschaffungskostenMandantenwährung.Name = "LaWiederbeschaffungskostenMandantenwährung";
            this.LaWiederbeschaffungskostenMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaWiederbeschaffungskostenMandantenwährung.TabIndex = 145 ;
            this.LaWiederbeschaffungskostenMandantenwährung.Text = "€";
            this.LaWiederbeschaffungskostenMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Anschaffungsjahr
            // 
            this.Anschaffungsjahr.Location = new System.Drawing.Point ( 24, 104 );
            this.Anschaffungsjahr.Name = "Anschaffungsjahr";
            this.Anschaffungsjahr.Size = new System.Drawing.Size ( 160, 20 );
            this.Anschaffungsjahr.TabIndex = 138 ;
            this.Anschaffungsjahr.Text = "Anschaffungsjahr";
            this.Anschaffungsjahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbAnschaffungskosten
            // 
            this.tbAnschaffungskosten.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnschaffungskosten.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbAnschaffungskosten.Location = new System.Drawing.Point ( 192, 128 );
            this.tbAnschaffungskosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAnschaffungskosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbAnschaffungskosten.Name = "tbAnschaffungskosten";
            this.tbAnschaffungskosten.Size = new System.Drawing.Size ( 120, 21 );
            this.tbAnschaffungskosten.TabIndex = 9 ;
            this.tbAnschaffungskosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbAnschaffungskosten.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // tbAnschaffungsjahr
            // 
            this.tbAnschaffungsjahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnschaffungsjahr.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbAnschaffungsjahr.Location = new System.Drawing.Point ( 192, 104 );
            this.tbAnschaffungsjahr.MaxLength = 10;
            this.tbAnschaffungsjahr.MinValue = 0;
            this.tbAnschaffungsjahr.Name = "tbAnschaffungsjahr";
            this.tbAnschaffungsjahr.Size = new System.Drawing.Size ( 120, 21 );
            this.tbAnschaffungsjahr.TabIndex = 8 ;
            this.tbAnschaffungsjahr.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Anschaffungskosten
            // 
            this.Anschaffungskosten.Location = new System.Drawing.Point ( 24, 128 );
            this.Anschaffungskosten.Name = "Anschaffungskosten";
            this.Anschaffungskosten.Size = new System.Drawing.Size ( 160, 20 );
            this.Anschaffungskosten.TabIndex = 141 ;
            this.Anschaffungskosten.Text = "Anschaffungskosten";
            this.Anschaffungskosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbNutzungsdauerBilanziell
            // 
            this.tbNutzungsdauerBilanziell.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbNutzungsdauerBilanziell.Format = "";
        }
    

		/// <summary>
		/// Editable inputs route Validating to tbGesamt_TextboxÄndern; raKalkulatorisch starts
		/// checked.
		/// </summary>
		private void InitializeComponentPart3()
		{
            this.tbNutzungsdauerBilanziell.Location = new System.Drawing.Point(584, 56);
            this.tbNutzungsdauerBilanziell.MaxLength = 10;
            this.tbNutzungsdauerBilanziell.MinValue = 0;
            this.tbNutzungsdauerBilanziell.Name = "tbNutzungsdauerBilanziell";
            this.tbNutzungsdauerBilanziell.Size = new System.Drawing.Size(112, 21);
            this.tbNutzungsdauerBilanziell.TabIndex = 24;
            this.tbNutzungsdauerBilanziell.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // LaAbschreibungsdauerKalkulatorischJahre
            // 
            this.LaAbschreibungsdauerKalkulatorischJahre.Location = new System.Drawing.Point(496, 56);
            this.LaAbschreibungsdauerKalkulatorischJahre.Name = "LaAbschreibungsdauerKalkulatorischJahre";
            this.LaAbschreibungsdauerKalkulatorischJahre.Size = new System.Drawing.Size(64, 20);
            this.LaAbschreibungsdauerKalkulatorischJahre.TabIndex = 130;
            this.LaAbschreibungsdauerKalkulatorischJahre.Text = "Jahre";
            this.LaAbschreibungsdauerKalkulatorischJahre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Kalkulatorisch
            // 
            this.Kalkulatorisch.Location = new System.Drawing.Point(416, 16);
            this.Kalkulatorisch.Name = "Kalkulatorisch";
            this.Kalkulatorisch.Size = new System.Drawing.Size(104, 16);
            this.Kalkulatorisch.TabIndex = 125;
            this.Kalkulatorisch.Text = "kalkulatorisch";
            this.Kalkulatorisch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNutzungsdauerKalkulatorisch
            // 
            this.tbNutzungsdauerKalkulatorisch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNutzungsdauerKalkulatorisch.Format = "";
            this.tbNutzungsdauerKalkulatorisch.Location = new System.Drawing.Point(376, 56);
            this.tbNutzungsdauerKalkulatorisch.MaxLength = 10;
            this.tbNutzungsdauerKalkulatorisch.MinValue = 0;
            this.tbNutzungsdauerKalkulatorisch.Name = "tbNutzungsdauerKalkulatorisch";
            this.tbNutzungsdauerKalkulatorisch.Size = new System.Drawing.Size(112, 21);
            this.tbNutzungsdauerKalkulatorisch.TabIndex = 17;
            this.tbNutzungsdauerKalkulatorisch.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // Bilanziell
            // 
            this.Bilanziell.Location = new System.Drawing.Point(640, 16);
            this.Bilanziell.Name = "Bilanziell";
            this.Bilanziell.Size = new System.Drawing.Size(80, 16);
            this.Bilanziell.TabIndex = 126;
            this.Bilanziell.Text = "bilanziell";
            this.Bilanziell.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaAbschreibungsdauerBilanziellJahre
            // 
            this.LaAbschreibungsdauerBilanziellJahre.Location = new System.Drawing.Point(704, 56);
            this.LaAbschreibungsdauerBilanziellJahre.Name = "LaAbschreibungsdauerBilanziellJahre";
            this.LaAbschreibungsdauerBilanziellJahre.Size = new System.Drawing.Size(64, 20);
            this.LaAbschreibungsdauerBilanziellJahre.TabIndex = 131;
            this.LaAbschreibungsdauerBilanziellJahre.Text = "Jahre";
            this.LaAbschreibungsdauerBilanziellJahre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox11
            // 
            this.groupBox11.Location = new System.Drawing.Point(360, 8);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(2, 510);
            this.groupBox11.TabIndex = 195;
            this.groupBox11.TabStop = false;
            // 
            // groupBox12
            // 
            this.groupBox12.Location = new System.Drawing.Point(568, 8);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(2, 510);
            this.groupBox12.TabIndex = 196;
            this.groupBox12.TabStop = false;
            // 
            // tabVariableKosten
            // 
            this.tabVariableKosten.Controls.Add(this.EnergiekostenRüstzeit);
            this.tabVariableKosten.Controls.Add(this.GroupBoxBearbeitenVariableKosten);
            this.tabVariableKosten.Controls.Add(this.GroupBoxRüstenVariableKosten);
            this.tabVariableKosten.Location = new System.Drawing.Point(4, 24);
            this.tabVariableKosten.Name = "tabVariableKosten";
            this.tabVariableKosten.Size = new System.Drawing.Size(792, 620);
            this.tabVariableKosten.TabIndex = 6;
            this.tabVariableKosten.Text = "Variable Kosten";
            // 
            // EnergiekostenRüstzeit
            // 
            this.EnergiekostenRüstzeit.AutoSize = true;
            this.EnergiekostenRüstzeit.Location = new System.Drawing.Point(24, 40);
            this.EnergiekostenRüstzeit.Name = "EnergiekostenRüstzeit";
            this.EnergiekostenRüstzeit.Size = new System.Drawing.Size(87, 15);
            this.EnergiekostenRüstzeit.TabIndex = 4;
            this.EnergiekostenRüstzeit.Text = "Energiekosten";
            this.EnergiekostenRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GroupBoxBearbeitenVariableKosten
            // 
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.EnergiekostenBearbeitungszeit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.groupBox19);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.groupBox4);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.SonstigeKostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.SonstigeKostenProStundeBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.groupBox3);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbEnergiekostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.EnergiekostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbStromkostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbStromverbrauchBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.StromkostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.StromverbrauchBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbSummeVariableKostenBearbeiten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.SummeVariableKostenBearbeiten);
            this.GroupBoxBearbeitenVariableKosten.Location = new System.Drawing.Point(8, 304);
            this.GroupBoxBearbeitenVariableKosten.Name = "GroupBoxBearbeitenVariableKosten";
            this.GroupBoxBearbeitenVariableKosten.Size = new System.Drawing.Size(472, 296);
            this.GroupBoxBearbeitenVariableKosten.TabIndex = 3;
            this.GroupBoxBearbeitenVariableKosten.TabStop = false;
            this.GroupBoxBearbeitenVariableKosten.Text = "Bearbeiten";
            // 
            // EnergiekostenBearbeitungszeit
            // 
            this.EnergiekostenBearbeitungszeit.AutoSize = true;
            this.EnergiekostenBearbeitungszeit.Location = new System.Drawing.Point(16, 24);
            this.EnergiekostenBearbeitungszeit.Name = "EnergiekostenBearbeitungszeit";
            this.EnergiekostenBearbeitungszeit.Size = new System.Drawing.Size(87, 15);
            this.EnergiekostenBearbeitungszeit.TabIndex = 14;
            this.EnergiekostenBearbeitungszeit.Text = "Energiekosten";
            this.EnergiekostenBearbeitungszeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox19
            // 
            this.groupBox19.Location = new System.Drawing.Point(8, 32);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(455, 3);
            this.groupBox19.TabIndex = 30;
            this.groupBox19.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(8, 232);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(455, 3);
            this.groupBox4.TabIndex = 29;
            this.groupBox4.TabStop = false;
            // 
            // SonstigeKostenBearbeitungszeitVariableKosten
            // 
            this.SonstigeKostenBearbeitungszeitVariableKosten.AutoSize = true;
            this.SonstigeKostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(16, 160);
            this.SonstigeKostenBearbeitungszeitVariableKosten.Name = "SonstigeKostenBearbeitungszeitVariableKosten";
            this.SonstigeKostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(98, 15);
            this.SonstigeKostenBearbeitungszeitVariableKosten.TabIndex = 28;
            this.SonstigeKostenBearbeitungszeitVariableKosten.Text = "Sonstige Kosten";
            this.SonstigeKostenBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit
            // 
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 192);
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Name = "LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit";
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.TabIndex = 27;
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSonstigeKostenProStundeBearbeitungszeitVariableKosten
            // 
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Format = "n4";
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(272, 192);
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Name = "tbSonstigeKostenProStundeBearbeitungszeitVariableKosten";
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.TabIndex = 21;
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // SonstigeKostenProStundeBearbeitungszeitVariableKosten
            // 
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.AutoSize = true;
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(24, 192);
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.Name = "SonstigeKostenProStundeBearbeitungszeitVariableKosten";
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(161, 15);
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.TabIndex = 25;
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.Text = "Sonstige Kosten pro Stunde";
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(8, 168);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(455, 3);
            this.groupBox3.TabIndex = 24;
            this.groupBox3.TabStop = false;
            // 
            // LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit
            // 
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 120);
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Name = "LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit";
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.TabIndex = 23;
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEnergiekostenBearbeitungszeitVariableKosten
            // 
            this.tbEnergiekostenBearbeitungszeitVariableKosten.BackColor = System.Drawing.Color.Beige;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Format = "n4";
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(272, 120);
            this.tbEnergiekostenBearbeitungszeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbEnergiekostenBearbeitungszeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Name = "tbEnergiekostenBearbeitungszeitVariableKosten";
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Protected = true;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.ReadOnly = true;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbEnergiekostenBearbeitungszeitVariableKosten.TabIndex = 20;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.TabStop = false;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // EnergiekostenBearbeitungszeitVariableKosten
            // 
            this.EnergiekostenBearbeitungszeitVariableKosten.AutoSize = true;
            this.EnergiekostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(24, 120);
            this.EnergiekostenBearbeitungszeitVariableKosten.Name = "EnergiekostenBearbeitungszeitVariableKosten";
            this.EnergiekostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(87, 15);
            this.EnergiekostenBearbeitungszeitVariableKosten.TabIndex = 21;
            this.EnergiekostenBearbeitungszeitVariableKosten.Text = "Energiekosten";
            this.EnergiekostenBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaStromkostenBearbeitungszeitVariableKostenMandantenwährung
            // 
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Location = new System.Drawing.Point(384, 88);
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Name = "LaStromkostenBearbeitungszeitVariableKostenMandantenwährung";
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Size = new System.Drawing.Size(80, 20);
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.TabIndex = 20;
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Text = "€ / kWh";
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaStromverbrauchBearbeitungszeitVariableKostenEinheit
            // 
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.Location = new System.Drawing.Point(384, 56);
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.Name = "LaStromverbrauchBearbeitungszeitVariableKostenEinheit";
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.Size = new System.Drawing.Size(80, 20);
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.TabIndex = 19;
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.Text = "kWh";
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStromkostenBearbeitungszeitVariableKosten
            // 
            this.tbStromkostenBearbeitungszeitVariableKosten.BackColor = System.Drawing.Color.Beige;
            this.tbStromkostenBearbeitungszeitVariableKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStromkostenBearbeitungszeitVariableKosten.Format = "n4";
            this.tbStromkostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(272, 88);
            this.tbStromkostenBearbeitungszeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbStromkostenBearbeitungszeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStromkostenBearbeitungszeitVariableKosten.Name = "tbStromkostenBearbeitungszeitVariableKosten";
            this.tbStromkostenBearbeitungszeitVariableKosten.Protected = true;
            this.tbStromkostenBearbeitungszeitVariableKosten.ReadOnly = true;
            this.tbStromkostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbStromkostenBearbeitungszeitVariableKosten.TabIndex = 19;
            this.tbStromkostenBearbeitungszeitVariableKosten.TabStop = false;
            this.tbStromkostenBearbeitungszeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbStromkostenBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbStromkostenBearbeitungszeitVariableKosten_TextChanged);
            // 
            // tbStromverbrauchBearbeitungszeitVariableKosten
            // 
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Format = "n4";
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(272, 56);
            this.tbStromverbrauchBearbeitungszeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbStromverbrauchBearbeitungszeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Name = "tbStromverbrauchBearbeitungszeitVariableKosten";
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbStromverbrauchBearbeitungszeitVariableKosten.TabIndex = 18;
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // StromkostenBearbeitungszeitVariableKosten
            // 
            this.StromkostenBearbeitungszeitVariableKosten.AutoSize = true;
            this.StromkostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(24, 88);
            this.StromkostenBearbeitungszeitVariableKosten.Name = "StromkostenBearbeitungszeitVariableKosten";
            this.StromkostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(77, 15);
            this.StromkostenBearbeitungszeitVariableKosten.TabIndex = 16;
            this.StromkostenBearbeitungszeitVariableKosten.Text = "Stromkosten";
            this.StromkostenBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StromverbrauchBearbeitungszeitVariableKosten
            // 
            this.StromverbrauchBearbeitungszeitVariableKosten.AutoSize = true;
            this.StromverbrauchBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(24, 56);
            this.StromverbrauchBearbeitungszeitVariableKosten.Name = "StromverbrauchBearbeitungszeitVariableKosten";
            this.StromverbrauchBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(94, 15);
            this.StromverbrauchBearbeitungszeitVariableKosten.TabIndex = 15;
            this.StromverbrauchBearbeitungszeitVariableKosten.Text = "Stromverbrauch";
            this.StromverbrauchBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaSummeVariableKostenBearbeitenMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 256);
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Name = "LaSummeVariableKostenBearbeitenMandantenwährungProZeit";
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.TabIndex = 12;
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenBearbeiten
            // 
            this.tbSummeVariableKostenBearbeiten.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenBearbeiten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenBearbeiten.Format = "n4";
            this.tbSummeVariableKostenBearbeiten.Location = new System.Drawing.Point(272, 256);
            this.tbSummeVariableKostenBearbeiten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenBearbeiten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenBearbeiten.Name = "tbSummeVariableKostenBearbeiten";
            this.tbSummeVariableKostenBearbeiten.Protected = true;
            this.tbSummeVariableKostenBearbeiten.ReadOnly = true;
            this.tbSummeVariableKostenBearbeiten.Size = new System.Drawing.Size(100, 21);
            this.tbSummeVariableKostenBearbeiten.TabIndex = 22;
            this.tbSummeVariableKostenBearbeiten.TabStop = false;
            this.tbSummeVariableKostenBearbeiten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // SummeVariableKostenBearbeiten
            // 
            this.SummeVariableKostenBearbeiten.AutoSize = true;
            this.SummeVariableKostenBearbeiten.Location = new System.Drawing.Point(24, 256);
            this.SummeVariableKostenBearbeiten.Name = "SummeVariableKostenBearbeiten";
            this.SummeVariableKostenBearbeiten.Size = new System.Drawing.Size(203, 15);
            this.SummeVariableKostenBearbeiten.TabIndex = 10;
            this.SummeVariableKostenBearbeiten.Text = "Summe Variable Kosten Bearbeiten";
            this.SummeVariableKostenBearbeiten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GroupBoxRüstenVariableKosten
            // 
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.groupBox20);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.groupBox2);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbSonstigeKostenProStundeRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.SonstigeKostenProStundeRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.SonstigeKostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.groupBox1);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbEnergiekostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.EnergiekostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaStromkostenRüstzeitVariableKostenMandantenwährung);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaStromverbrauchRüstzeitVariableKostenEinheit);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbStromkostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbStromverbrauchRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.StromkostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.StromverbrauchRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaSummeVariableKostenRüstenMandantenwährungProZeit);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbSummeVariableKostenRüsten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.SummeVariableKostenRüsten);
            this.GroupBoxRüstenVariableKosten.Location = new System.Drawing.Point(8, 8);
            this.GroupBoxRüstenVariableKosten.Name = "GroupBoxRüstenVariableKosten";
            this.GroupBoxRüstenVariableKosten.Size = new System.Drawing.Size(472, 296);
            this.GroupBoxRüstenVariableKosten.TabIndex = 2;
            this.GroupBoxRüstenVariableKosten.TabStop = false;
            this.GroupBoxRüstenVariableKosten.Text = "Rüsten";
            // 
            // groupBox20
            // 
            this.groupBox20.Location = new System.Drawing.Point(8, 40);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(455, 3);
            this.groupBox20.TabIndex = 26;
            this.groupBox20.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(8, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(455, 3);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            // 
            // LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit
            // 
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 192);
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Name = "LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit";
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.TabIndex = 24;
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSonstigeKostenProStundeRüstzeitVariableKosten
            // 
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Format = "n4";
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Location = new System.Drawing.Point(272, 192);
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Name = "tbSonstigeKostenProStundeRüstzeitVariableKosten";
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.TabIndex = 16;
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // SonstigeKostenProStundeRüstzeitVariableKosten
            // 
            this.SonstigeKostenProStundeRüstzeitVariableKosten.AutoSize = true;
            this.SonstigeKostenProStundeRüstzeitVariableKosten.Location = new System.Drawing.Point(24, 192);
            this.SonstigeKostenProStundeRüstzeitVariableKosten.Name = "SonstigeKostenProStundeRüstzeitVariableKosten";
            this.SonstigeKostenProStundeRüstzeitVariableKosten.Size = new System.Drawing.Size(161, 15);
            this.SonstigeKostenProStundeRüstzeitVariableKosten.TabIndex = 22;
            this.SonstigeKostenProStundeRüstzeitVariableKosten.Text = "Sonstige Kosten pro Stunde";
            this.SonstigeKostenProStundeRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SonstigeKostenRüstzeitVariableKosten
            // 
            this.SonstigeKostenRüstzeitVariableKosten.AutoSize = true;
            this.SonstigeKostenRüstzeitVariableKosten.Location = new System.Drawing.Point(16, 160);
            this.SonstigeKostenRüstzeitVariableKosten.Name = "SonstigeKostenRüstzeitVariableKosten";
            this.SonstigeKostenRüstzeitVariableKosten.Size = new System.Drawing.Size(98, 15);
            this.SonstigeKostenRüstzeitVariableKosten.TabIndex = 21;
            this.SonstigeKostenRüstzeitVariableKosten.Text = "Sonstige Kosten";
            this.SonstigeKostenRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(8, 168);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(455, 3);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            // 
            // LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit
            // 
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 128);
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Name = "LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit";
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.TabIndex = 19;
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEnergiekostenRüstzeitVariableKosten
            // 
            this.tbEnergiekostenRüstzeitVariableKosten.BackColor = System.Drawing.Color.Beige;
            this.tbEnergiekostenRüstzeitVariableKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEnergiekostenRüstzeitVariableKosten.Format = "n4";
            this.tbEnergiekostenRüstzeitVariableKosten.Location = new System.Drawing.Point(272, 128);
            this.tbEnergiekostenRüstzeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbEnergiekostenRüstzeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbEnergiekostenRüstzeitVariableKosten.Name = "tbEnergiekostenRüstzeitVariableKosten";
            this.tbEnergiekostenRüstzeitVariableKosten.Protected = true;
            this.tbEnergiekostenRüstzeitVariableKosten.ReadOnly = true;
            this.tbEnergiekostenRüstzeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbEnergiekostenRüstzeitVariableKosten.TabIndex = 15;
            this.tbEnergiekostenRüstzeitVariableKosten.TabStop = false;
            this.tbEnergiekostenRüstzeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // EnergiekostenRüstzeitVariableKosten
            // 
            this.EnergiekostenRüstzeitVariableKosten.AutoSize = true;
            this.EnergiekostenRüstzeitVariableKosten.Location = new System.Drawing.Point(24, 128);
            this.EnergiekostenRüstzeitVariableKosten.Name = "EnergiekostenRüstzeitVariableKosten";
            this.EnergiekostenRüstzeitVariableKosten.Size = new System.Drawing.Size(87, 15);
            this.EnergiekostenRüstzeitVariableKosten.TabIndex = 17;
            this.EnergiekostenRüstzeitVariableKosten.Text = "Energiekosten";
            this.EnergiekostenRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaStromkostenRüstzeitVariableKostenMandantenwährung
            // 
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.Location = new System.Drawing.Point(384, 96);
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.Name = "LaStromkostenRüstzeitVariableKostenMandantenwährung";
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.Size = new System.Drawing.Size(80, 20);
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.TabIndex = 16;
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.Text = "€ / kWh";
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaStromverbrauchRüstzeitVariableKostenEinheit
            // 
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.Location = new System.Drawing.Point(384, 64);
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.Name = "LaStromverbrauchRüstzeitVariableKostenEinheit";
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.Size = new System.Drawing.Size(80, 20);
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.TabIndex = 15;
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.Text = "kWh";
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStromkostenRüstzeitVariableKosten
            // 
            this.tbStromkostenRüstzeitVariableKosten.BackColor = System.Drawing.Color.Beige;
            this.tbStromkostenRüstzeitVariableKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStromkostenRüstzeitVariableKosten.Format = "n4";
            this.tbStromkostenRüstzeitVariableKosten.Location = new System.Drawing.Point(272, 96);
            this.tbStromkostenRüstzeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbStromkostenRüstzeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStromkostenRüstzeitVariableKosten.Name = "tbStromkostenRüstzeitVariableKosten";
            this.tbStromkostenRüstzeitVariableKosten.Protected = true;
            this.tbStromkostenRüstzeitVariableKosten.ReadOnly = true;
            this.tbStromkostenRüstzeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbStromkostenRüstzeitVariableKosten.TabIndex = 14;
            this.tbStromkostenRüstzeitVariableKosten.TabStop = false;
            this.tbStromkostenRüstzeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbStromkostenRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbStromkostenRüstzeitVariableKosten_TextChanged);
            // 
            // tbStromverbrauchRüstzeitVariableKosten
            // 
            this.tbStromverbrauchRüstzeitVariableKosten.Format = "n4";
            this.tbStromverbrauchRüstzeitVariableKosten.Location = new System.Drawing.Point(272, 64);
            this.tbStromverbrauchRüstzeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbStromverbrauchRüstzeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStromverbrauchRüstzeitVariableKosten.Name = "tbStromverbrauchRüstzeitVariableKosten";
            this.tbStromverbrauchRüstzeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbStromverbrauchRüstzeitVariableKosten.TabIndex = 13;
            this.tbStromverbrauchRüstzeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbStromverbrauchRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // StromkostenRüstzeitVariableKosten
            // 
            this.StromkostenRüstzeitVariableKosten.AutoSize = true;
            this.StromkostenRüstzeitVariableKosten.Location = new System.Drawing.Point(24, 96);
            this.StromkostenRüstzeitVariableKosten.Name = "StromkostenRüstzeitVariableKosten";
            this.StromkostenRüstzeitVariableKosten.Size = new System.Drawing.Size(77, 15);
            this.StromkostenRüstzeitVariableKosten.TabIndex = 12;
            this.StromkostenRüstzeitVariableKosten.Text = "Stromkosten";
            this.StromkostenRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StromverbrauchRüstzeitVariableKosten
            // 
            this.StromverbrauchRüstzeitVariableKosten.AutoSize = true;
            this.StromverbrauchRüstzeitVariableKosten.Location = new System.Drawing.Point(24, 64);
            this.StromverbrauchRüstzeitVariableKosten.Name = "StromverbrauchRüstzeitVariableKosten";
            this.StromverbrauchRüstzeitVariableKosten.Size = new System.Drawing.Size(94, 15);
            this.StromverbrauchRüstzeitVariableKosten.TabIndex = 11;
            this.StromverbrauchRüstzeitVariableKosten.Text = "Stromverbrauch";
            this.StromverbrauchRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaSummeVariableKostenRüstenMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 256);
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.Name = "LaSummeVariableKostenRüstenMandantenwährungProZeit";
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.TabIndex = 9;
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenRüsten
            // 
            this.tbSummeVariableKostenRüsten.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenRüsten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenRüsten.Format = "n4";
            this.tbSummeVariableKostenRüsten.Location = new System.Drawing.Point(272, 256);
            this.tbSummeVariableKostenRüsten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenRüsten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenRüsten.Name = "tbSummeVariableKostenRüsten";
            this.tbSummeVariableKostenRüsten.Protected = true;
            this.tbSummeVariableKostenRüsten.ReadOnly = true;
            this.tbSummeVariableKostenRüsten.Size = new System.Drawing.Size(100, 21);
            this.tbSummeVariableKostenRüsten.TabIndex = 17;
            this.tbSummeVariableKostenRüsten.TabStop = false;
            this.tbSummeVariableKostenRüsten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // SummeVariableKostenRüsten
            // 
            this.SummeVariableKostenRüsten.AutoSize = true;
            this.SummeVariableKostenRüsten.Location = new System.Drawing.Point(24, 256);
            this.SummeVariableKostenRüsten.Name = "SummeVariableKostenRüsten";
            this.SummeVariableKostenRüsten.Size = new System.Drawing.Size(183, 15);
            this.SummeVariableKostenRüsten.TabIndex = 1;
            this.SummeVariableKostenRüsten.Text = "Summe Variable Kosten Rüsten";
            this.SummeVariableKostenRüsten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabRessourcenkostensatz
            // 
            this.tabRessourcenkostensatz.Controls.Add(this.groupBox25);
            this.tabRessourcenkostensatz.Controls.Add(this.GroupBoxBearbeitenRessourcenstundensatz);
            this.tabRessourcenkostensatz.Controls.Add(this.GroupBoxRüstenRessourcenstundensatz);
            this.tabRessourcenkostensatz.Location = new System.Drawing.Point(4, 24);
            this.tabRessourcenkostensatz.Name = "tabRessourcenkostensatz";
            this.tabRessourcenkostensatz.Size = new System.Drawing.Size(792, 620);
            this.tabRessourcenkostensatz.TabIndex = 7;
            this.tabRessourcenkostensatz.Text = "Ressourcenkostensatz";
            // 
            // groupBox25
            // 
            this.groupBox25.Controls.Add(this.groupBox24);
            this.groupBox25.Controls.Add(this.label3);
            this.groupBox25.Controls.Add(this.raKalkulatorisch);
            this.groupBox25.Controls.Add(this.raBilanziell);
            this.groupBox25.Controls.Add(this.groupBox23);
            this.groupBox25.Location = new System.Drawing.Point(8, 408);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(776, 40);
            this.groupBox25.TabIndex = 4;
            this.groupBox25.TabStop = false;
            // 
            // groupBox24
            // 
            this.groupBox24.Location = new System.Drawing.Point(512, 8);
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.Size = new System.Drawing.Size(2, 25);
            this.groupBox24.TabIndex = 62;
            this.groupBox24.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(192, 16);
            this.label3.TabIndex = 61;
            this.label3.Text = "Ressourcenkostensatz pro Minute";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // raKalkulatorisch
            // 
            this.raKalkulatorisch.Checked = true;
            this.raKalkulatorisch.Location = new System.Drawing.Point(304, 16);
            this.raKalkulatorisch.Name = "raKalkulatorisch";
            this.raKalkulatorisch.Size = new System.Drawing.Size(96, 16);
            this.raKalkulatorisch.TabIndex = 54;
            this.raKalkulatorisch.TabStop = true;
            this.raKalkulatorisch.Text = "Übernehmen";
            // 
            // raBilanziell
            // 
            this.raBilanziell.Location = new System.Drawing.Point(592, 16);
            this.raBilanziell.Name = "raBilanziell";
            this.raBilanziell.Size = new System.Drawing.Size(96, 16);
            this.raBilanziell.TabIndex = 54;
            this.raBilanziell.Text = "Übernehmen";
            // 
            // groupBox23
            // 
            this.groupBox23.Location = new System.Drawing.Point(232, 8);
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.Size = new System.Drawing.Size(2, 25);
            this.groupBox23.TabIndex = 52;
            this.groupBox23.TabStop = false;
            // 
            // GroupBoxBearbeitenRessourcenstundensatz
            // 
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.groupBox16);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.groupBox15);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.RessourcenminutensatzBearbeitenRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.RessourcenstundensatzBearbeitenRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.SummeVariableKostenBearbeitenRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.SummeFixeKostenBearbeitenRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.KalkulatorischBearbeitenRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Controls.Add(this.BilanziellBearbeitenRessourcenstundensatz);
            this.GroupBoxBearbeitenRessourcenstundensatz.Location = new System.Drawing.Point(8, 208);
        }
    

        private void InitializeComponentPart4()
        {
            this.GroupBoxBearbeitenRessourcenstundensatz.Name = "GroupBoxBearbeitenRessourcenstundensatz";
            this.GroupBoxBearbeitenRessourcenstundensatz.Size = new System.Drawing.Size(776, 184);
            this.GroupBoxBearbeitenRessourcenstundensatz.TabIndex = 3;
            this.GroupBoxBearbeitenRessourcenstundensatz.TabStop = false;
            this.GroupBoxBearbeitenRessourcenstundensatz.Text = "Bearbeiten";
            // 
            // groupBox16
            // 
            this.groupBox16.Location = new System.Drawing.Point(512, 8);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(2, 170);
            this.groupBox16.TabIndex = 52;
            this.groupBox16.TabStop = false;
            // 
            // groupBox15
            // 
            this.groupBox15.Location = new System.Drawing.Point(232, 8);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(2, 170);
            this.groupBox15.TabIndex = 51;
            this.groupBox15.TabStop = false;
            // 
            // LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 152);
            this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Name = "LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit";
            this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.TabIndex = 50;
            this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Minute";
            this.LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz
            // 
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Format = "n4";
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Location = new System.Drawing.Point(560, 152);
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Name = "tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz";
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Protected = true;
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.ReadOnly = true;
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.TabIndex = 49;
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.TabStop = false;
            this.tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 152);
            this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Name = "LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit";
            this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 16);
            this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TabIndex = 48;
            this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Minute";
            this.LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz
            // 
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Format = "n4";
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Location = new System.Drawing.Point(280, 152);
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Name = "tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz";
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Protected = true;
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.ReadOnly = true;
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.TabIndex = 47;
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.TabStop = false;
            this.tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 120);
            this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Name = "LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit";
            this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.TabIndex = 46;
            this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz
            // 
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Format = "n4";
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Location = new System.Drawing.Point(560, 120);
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Name = "tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz";
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Protected = true;
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.ReadOnly = true;
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.TabIndex = 45;
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.TabStop = false;
            this.tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 120);
            this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Name = "LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit";
            this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TabIndex = 44;
            this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz
            // 
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Format = "n4";
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Location = new System.Drawing.Point(280, 120);
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Name = "tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz";
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Protected = true;
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.ReadOnly = true;
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.TabIndex = 43;
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.TabStop = false;
            this.tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 88);
            this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Name = "LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit";
            this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.TabIndex = 42;
            this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz
            // 
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Format = "n4";
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Location = new System.Drawing.Point(560, 88);
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Name = "tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz";
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Protected = true;
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.ReadOnly = true;
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.TabIndex = 41;
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.TabStop = false;
            this.tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 88);
            this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Name = "LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit";
            this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TabIndex = 40;
            this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz
            // 
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Format = "n4";
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Location = new System.Drawing.Point(280, 88);
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Name = "tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz";
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Protected = true;
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.ReadOnly = true;
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.TabIndex = 39;
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.TabStop = false;
            this.tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 56);
            this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Name = "LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit";
            this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.TabIndex = 38;
            this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz
            // 
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Format = "n4";
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Location = new System.Drawing.Point(560, 56);
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Name = "tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz";
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Protected = true;
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.ReadOnly = true;
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.TabIndex = 37;
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.TabStop = false;
            this.tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 56);
            this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Name = "LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit";
            this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TabIndex = 36;
            this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz
            // 
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Format = "n4";
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Location = new System.Drawing.Point(280, 56);
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Name = "tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz";
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Protected = true;
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.ReadOnly = true;
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.TabIndex = 35;
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.TabStop = false;
            this.tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // RessourcenminutensatzBearbeitenRessourcenstundensatz
            // 
            this.RessourcenminutensatzBearbeitenRessourcenstundensatz.Location = new System.Drawing.Point(16, 152);
            this.RessourcenminutensatzBearbeitenRessourcenstundensatz.Name = "RessourcenminutensatzBearbeitenRessourcenstundensatz";
            this.RessourcenminutensatzBearbeitenRessourcenstundensatz.Size = new System.Drawing.Size(192, 23);
            this.RessourcenminutensatzBearbeitenRessourcenstundensatz.TabIndex = 5;
            this.RessourcenminutensatzBearbeitenRessourcenstundensatz.Text = "Ressourcenkostensatz pro Minute";
            this.RessourcenminutensatzBearbeitenRessourcenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RessourcenstundensatzBearbeitenRessourcenstundensatz
            // 
            this.RessourcenstundensatzBearbeitenRessourcenstundensatz.Location = new System.Drawing.Point(16, 120);
            this.RessourcenstundensatzBearbeitenRessourcenstundensatz.Name = "RessourcenstundensatzBearbeitenRessourcenstundensatz";
            this.RessourcenstundensatzBearbeitenRessourcenstundensatz.Size = new System.Drawing.Size(192, 23);
            this.RessourcenstundensatzBearbeitenRessourcenstundensatz.TabIndex = 4;
            this.RessourcenstundensatzBearbeitenRessourcenstundensatz.Text = "Ressourcenkostensatz pro Stunde";
            this.RessourcenstundensatzBearbeitenRessourcenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SummeVariableKostenBearbeitenRessourcenstundensatz
            // 
            this.SummeVariableKostenBearbeitenRessourcenstundensatz.Location = new System.Drawing.Point(16, 88);
            this.SummeVariableKostenBearbeitenRessourcenstundensatz.Name = "SummeVariableKostenBearbeitenRessourcenstundensatz";
            this.SummeVariableKostenBearbeitenRessourcenstundensatz.Size = new System.Drawing.Size(152, 23);
            this.SummeVariableKostenBearbeitenRessourcenstundensatz.TabIndex = 3;
            this.SummeVariableKostenBearbeitenRessourcenstundensatz.Text = "Summe Variable Kosten";
            this.SummeVariableKostenBearbeitenRessourcenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SummeFixeKostenBearbeitenRessourcenstundensatz
            // 
            this.SummeFixeKostenBearbeitenRessourcenstundensatz.Location = new System.Drawing.Point(16, 56);
            this.SummeFixeKostenBearbeitenRessourcenstundensatz.Name = "SummeFixeKostenBearbeitenRessourcenstundensatz";
            this.SummeFixeKostenBearbeitenRessourcenstundensatz.Size = new System.Drawing.Size(120, 23);
            this.SummeFixeKostenBearbeitenRessourcenstundensatz.TabIndex = 2;
            this.SummeFixeKostenBearbeitenRessourcenstundensatz.Text = "Summe Fixe Kosten";
            this.SummeFixeKostenBearbeitenRessourcenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KalkulatorischBearbeitenRessourcenstundensatz
            // 
            this.KalkulatorischBearbeitenRessourcenstundensatz.Location = new System.Drawing.Point(304, 24);
            this.KalkulatorischBearbeitenRessourcenstundensatz.Name = "KalkulatorischBearbeitenRessourcenstundensatz";
            this.KalkulatorischBearbeitenRessourcenstundensatz.Size = new System.Drawing.Size(80, 16);
            this.KalkulatorischBearbeitenRessourcenstundensatz.TabIndex = 1;
            this.KalkulatorischBearbeitenRessourcenstundensatz.Text = "kalkulatorisch";
            this.KalkulatorischBearbeitenRessourcenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BilanziellBearbeitenRessourcenstundensatz
            // 
            this.BilanziellBearbeitenRessourcenstundensatz.Location = new System.Drawing.Point(592, 24);
            this.BilanziellBearbeitenRessourcenstundensatz.Name = "BilanziellBearbeitenRessourcenstundensatz";
            this.BilanziellBearbeitenRessourcenstundensatz.Size = new System.Drawing.Size(64, 23);
            this.BilanziellBearbeitenRessourcenstundensatz.TabIndex = 0;
            this.BilanziellBearbeitenRessourcenstundensatz.Text = "bilanziell";
            this.BilanziellBearbeitenRessourcenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GroupBoxRüstenRessourcenstundensatz
            // 
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.groupBox13);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.groupBox14);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.RessourcenminutensatzRüstenRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.RessourcenstundensatzRüstenRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.SummeVariableKostenRüstenRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.SummeFixeKostenRüstenRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.KalkulatorischRüstenRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Controls.Add(this.BilanziellRüstenRessourcenstundensatz);
            this.GroupBoxRüstenRessourcenstundensatz.Location = new System.Drawing.Point(8, 8);
            this.GroupBoxRüstenRessourcenstundensatz.Name = "GroupBoxRüstenRessourcenstundensatz";
            this.GroupBoxRüstenRessourcenstundensatz.Size = new System.Drawing.Size(776, 184);
            this.GroupBoxRüstenRessourcenstundensatz.TabIndex = 2;
            this.GroupBoxRüstenRessourcenstundensatz.TabStop = false;
            this.GroupBoxRüstenRessourcenstundensatz.Text = "Rüsten";
            // 
            // groupBox13
            // 
            this.groupBox13.Location = new System.Drawing.Point(232, 8);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(2, 170);
            this.groupBox13.TabIndex = 57;
            this.groupBox13.TabStop = false;
            // 
            // groupBox14
            // 
            this.groupBox14.Location = new System.Drawing.Point(512, 8);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(2, 170);
            this.groupBox14.TabIndex = 51;
            this.groupBox14.TabStop = false;
            // 
            // LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit
            // 
            this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Location = new System.Drawing.Point(688, 152);
            this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Name = "LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit";
            this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.TabIndex = 50;
            this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Text = "€ / Minute";
            this.LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz
            // 
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Format = "n4";
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Location = new System.Drawing.Point(560, 152);
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Name = "tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz";
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Protected = true;
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.ReadOnly = true;
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.TabIndex = 49;
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.TabStop = false;
            this.tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 152);
            this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Name = "LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit";
            this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TabIndex = 48;
            this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Minute";
            this.LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz
            // 
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Format = "n4";
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Location = new System.Drawing.Point(280, 152);
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Name = "tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz";
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Protected = true;
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.ReadOnly = true;
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.TabIndex = 47;
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.TabStop = false;
            this.tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit
            // 
            this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Location = new System.Drawing.Point(688, 120);
            this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Name = "LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit";
            this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.TabIndex = 46;
            this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz
            // 
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Format = "n4";
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Location = new System.Drawing.Point(560, 120);
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Name = "tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz";
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Protected = true;
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.ReadOnly = true;
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.TabIndex = 45;
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.TabStop = false;
            this.tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 120);
            this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Name = "LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit";
            this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TabIndex = 44;
            this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz
            // 
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Format = "n4";
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Location = new System.Drawing.Point(280, 120);
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Name = "tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz";
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Protected = true;
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.ReadOnly = true;
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.TabIndex = 43;
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.TabStop = false;
            this.tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 88);
            this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.Name = "LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit";
            this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.TabIndex = 42;
            this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz
            // 
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Format = "n4";
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Location = new System.Drawing.Point(560, 88);
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Name = "tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz";
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Protected = true;
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.ReadOnly = true;
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.TabIndex = 41;
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.TabStop = false;
            this.tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 88);
            this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Name = "LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit";
            this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TabIndex = 40;
            this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz
            // 
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Format = "n4";
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Location = new System.Drawing.Point(280, 88);
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Name = "tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz";
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Protected = true;
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.ReadOnly = true;
            this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Size = new System.Drawing.Size(120, 21);
        }
    

        private void InitializeComponentPart5()
		{
			((System.Windows.Forms.Control)this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz).TabIndex = 39;
			((System.Windows.Forms.Control)this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz).TabStop = false;
			this.tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Value = new decimal(new int[] {
																											  0,
																											  0,
																											  0,
																											  262144});
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit).Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit).Location = new System.Drawing.Point(688, 56);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit).Name = "LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit";
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit).Size = new System.Drawing.Size(64, 23);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit).TabIndex = 38;
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit).Text = "€ / Stunde";
			((System.Windows.Forms.Label)this.LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).BackColor = System.Drawing.Color.Beige;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz.Format = "n4";
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).Location = new System.Drawing.Point(560, 56);
			this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz.MaxValue = new decimal(new int[] {
																											 1316134902,
																											 2328,
																											 0,
																											 65536});
			this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz.MinValue = new decimal(new int[] {
																											 0,
																											 0,
																											 0,
																											 0});
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).Name = "tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz";
			((WindowsControlLibrary.BaseControls.ZephirTextBox)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).Protected = true;
			((System.Windows.Forms.TextBoxBase)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).ReadOnly = true;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).Size = new System.Drawing.Size(120, 21);
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).TabIndex = 37;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz).TabStop = false;
			this.tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz.Value = new decimal(new int[] {
																										0,
																										0,
																										0,
																										262144});
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit).Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit).Location = new System.Drawing.Point(408, 56);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit).Name = "LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit";
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit).Size = new System.Drawing.Size(64, 23);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit).TabIndex = 36;
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit).Text = "€ / Stunde";
			((System.Windows.Forms.Label)this.LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).BackColor = System.Drawing.Color.Beige;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz.Format = "n4";
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).Location = new System.Drawing.Point(280, 56);
			this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz.MaxValue = new decimal(new int[] {
																											 1316134902,
																											 2328,
																											 0,
																											 65536});
			this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz.MinValue = new decimal(new int[] {
																											 0,
																											 0,
																											 0,
																											 0});
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).Name = "tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz";
			((WindowsControlLibrary.BaseControls.ZephirTextBox)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).Protected = true;
			((System.Windows.Forms.TextBoxBase)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).ReadOnly = true;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).Size = new System.Drawing.Size(120, 21);
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).TabIndex = 35;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz).TabStop = false;
			this.tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz.Value = new decimal(new int[] {
																											  0,
																											  0,
																											  0,
																											  262144});
			((System.Windows.Forms.Control)this.RessourcenminutensatzRüstenRessourcenstundensatz).Location = new System.Drawing.Point(16, 152);
			((System.Windows.Forms.Control)this.RessourcenminutensatzRüstenRessourcenstundensatz).Name = "RessourcenminutensatzRüstenRessourcenstundensatz";
			((System.Windows.Forms.Control)this.RessourcenminutensatzRüstenRessourcenstundensatz).Size = new System.Drawing.Size(192, 23);
			((System.Windows.Forms.Control)this.RessourcenminutensatzRüstenRessourcenstundensatz).TabIndex = 5;
			((System.Windows.Forms.Control)this.RessourcenminutensatzRüstenRessourcenstundensatz).Text = "Ressourcenkostensatz pro Minute";
			((System.Windows.Forms.Label)this.RessourcenminutensatzRüstenRessourcenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.RessourcenstundensatzRüstenRessourcenstundensatz).Location = new System.Drawing.Point(16, 120);
			((System.Windows.Forms.Control)this.RessourcenstundensatzRüstenRessourcenstundensatz).Name = "RessourcenstundensatzRüstenRessourcenstundensatz";
			((System.Windows.Forms.Control)this.RessourcenstundensatzRüstenRessourcenstundensatz).Size = new System.Drawing.Size(192, 23);
			((System.Windows.Forms.Control)this.RessourcenstundensatzRüstenRessourcenstundensatz).TabIndex = 4;
			((System.Windows.Forms.Control)this.RessourcenstundensatzRüstenRessourcenstundensatz).Text = "Ressourcenkostensatz pro Stunde";
			((System.Windows.Forms.Label)this.RessourcenstundensatzRüstenRessourcenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenRessourcenstundensatz).Location = new System.Drawing.Point(16, 88);
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenRessourcenstundensatz).Name = "SummeVariableKostenRüstenRessourcenstundensatz";
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenRessourcenstundensatz).Size = new System.Drawing.Size(152, 23);
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenRessourcenstundensatz).TabIndex = 3;
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenRessourcenstundensatz).Text = "Summe Variable Kosten";
			((System.Windows.Forms.Label)this.SummeVariableKostenRüstenRessourcenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenRessourcenstundensatz).Location = new System.Drawing.Point(16, 56);
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenRessourcenstundensatz).Name = "SummeFixeKostenRüstenRessourcenstundensatz";
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenRessourcenstundensatz).Size = new System.Drawing.Size(120, 23);
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenRessourcenstundensatz).TabIndex = 2;
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenRessourcenstundensatz).Text = "Summe Fixe Kosten";
			((System.Windows.Forms.Label)this.SummeFixeKostenRüstenRessourcenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.KalkulatorischRüstenRessourcenstundensatz).Location = new System.Drawing.Point(304, 24);
			((System.Windows.Forms.Control)this.KalkulatorischRüstenRessourcenstundensatz).Name = "KalkulatorischRüstenRessourcenstundensatz";
			((System.Windows.Forms.Control)this.KalkulatorischRüstenRessourcenstundensatz).Size = new System.Drawing.Size(80, 16);
			((System.Windows.Forms.Control)this.KalkulatorischRüstenRessourcenstundensatz).TabIndex = 1;
			((System.Windows.Forms.Control)this.KalkulatorischRüstenRessourcenstundensatz).Text = "kalkulatorisch";
			((System.Windows.Forms.Label)this.KalkulatorischRüstenRessourcenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.BilanziellRüstenRessourcenstundensatz).Location = new System.Drawing.Point(592, 24);
			((System.Windows.Forms.Control)this.BilanziellRüstenRessourcenstundensatz).Name = "BilanziellRüstenRessourcenstundensatz";
			((System.Windows.Forms.Control)this.BilanziellRüstenRessourcenstundensatz).Size = new System.Drawing.Size(64, 23);
			((System.Windows.Forms.Control)this.BilanziellRüstenRessourcenstundensatz).TabIndex = 0;
			((System.Windows.Forms.Control)this.BilanziellRüstenRessourcenstundensatz).Text = "bilanziell";
			((System.Windows.Forms.Label)this.BilanziellRüstenRessourcenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.Nutzungsdauer).Location = new System.Drawing.Point(0, 0);
			((System.Windows.Forms.Control)this.Nutzungsdauer).Name = "Nutzungsdauer";
			((System.Windows.Forms.Control)this.Nutzungsdauer).Size = new System.Drawing.Size(100, 23);
			((System.Windows.Forms.Control)this.Nutzungsdauer).TabIndex = 0;
			((System.Windows.Forms.Label)this.Nutzungsdauer).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.BearbeitszeitGroupBox).Location = new System.Drawing.Point(424, 344);
			((System.Windows.Forms.Control)this.BearbeitszeitGroupBox).Name = "BearbeitszeitGroupBox";
			((System.Windows.Forms.Control)this.BearbeitszeitGroupBox).Size = new System.Drawing.Size(200, 100);
			((System.Windows.Forms.Control)this.BearbeitszeitGroupBox).TabIndex = 0;
			this.BearbeitszeitGroupBox.TabStop = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(792, 687);
			this.Controls.Add(this.tcRessoucenstundensatzrechnung);
			this.Name = "RessourcenstundensatzrechnungFormular";
			this.Text = "Ressourcenkostensatz";
			this.Controls.SetChildIndex(this.tcRessoucenstundensatzrechnung, 0);
			this.tcRessoucenstundensatzrechnung.ResumeLayout(false);
			((System.Windows.Forms.Control)this.tabRessourcennutzungszeit).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox17).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox17).PerformLayout();
			((System.Windows.Forms.Control)this.BearbeitungszeitGroupBox).ResumeLayout(false);
			((System.Windows.Forms.Control)this.BearbeitungszeitGroupBox).PerformLayout();
			((System.Windows.Forms.Control)this.RüstzeitGroupBox).ResumeLayout(false);
			((System.Windows.Forms.Control)this.RüstzeitGroupBox).PerformLayout();
			((System.Windows.Forms.Control)this.tabFixeKosten).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox10).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox10).PerformLayout();
			((System.Windows.Forms.Control)this.groupBox18).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox18).PerformLayout();
			((System.Windows.Forms.Control)this.tabVariableKosten).ResumeLayout(false);
			((System.Windows.Forms.Control)this.tabVariableKosten).PerformLayout();
			((System.Windows.Forms.Control)this.GroupBoxBearbeitenVariableKosten).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxBearbeitenVariableKosten).PerformLayout();
			((System.Windows.Forms.Control)this.GroupBoxRüstenVariableKosten).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxRüstenVariableKosten).PerformLayout();
			((System.Windows.Forms.Control)this.tabRessourcenkostensatz).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox25).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxBearbeitenRessourcenstundensatz).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxBearbeitenRessourcenstundensatz).PerformLayout();
			((System.Windows.Forms.Control)this.GroupBoxRüstenRessourcenstundensatz).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxRüstenRessourcenstundensatz).PerformLayout();
			this.ResumeLayout(false);
		}
    
    }
}
