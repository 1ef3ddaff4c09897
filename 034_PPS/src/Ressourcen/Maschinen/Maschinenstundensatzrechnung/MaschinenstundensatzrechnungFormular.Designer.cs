#pragma warning disable 1591

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
    public partial class MaschinenstundensatzrechnungFormular : global::WindowsControlLibrary.Base.ZephirDialog
    {
        
        // HINWEIS: Folgende Prozedur ist für den Windows Form-Designer erforderlich.
        // Das Bearbeiten ist mit dem Windows Form-Designer möglich.  
        // Das Bearbeiten mit dem Code-Editor ist nicht möglich.
        private void InitializeComponent()
        {
            this.tcMaschinenstundensatzrechnung = new global::WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabMaschinennutzungszeit = new global::System.Windows.Forms.TabPage();
            this.groupBox17 = new global::System.Windows.Forms.GroupBox();
            this.tbMaschinennutzungszeit = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Maschinennutzungszeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.LaMaschinennutzungszeitZeiteinheit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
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
            this.tabMaschinenkostensatz = new global::System.Windows.Forms.TabPage();
            this.groupBox25 = new global::System.Windows.Forms.GroupBox();
            this.groupBox24 = new global::System.Windows.Forms.GroupBox();
            this.label3 = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.raKalkulatorisch = new global::System.Windows.Forms.RadioButton();
            this.raBilanziell = new global::System.Windows.Forms.RadioButton();
            this.groupBox23 = new global::System.Windows.Forms.GroupBox();
            this.GroupBoxBearbeitenMaschinenstundensatz = new global::System.Windows.Forms.GroupBox();
            this.groupBox16 = new global::System.Windows.Forms.GroupBox();
            this.groupBox15 = new global::System.Windows.Forms.GroupBox();
            this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.MaschinenminutensatzBearbeitenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.MaschinenstundensatzBearbeitenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SummeVariableKostenBearbeitenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SummeFixeKostenBearbeitenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.KalkulatorischBearbeitenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.BilanziellBearbeitenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.GroupBoxRüstenMaschinenstundensatz = new global::System.Windows.Forms.GroupBox();
            this.groupBox13 = new global::System.Windows.Forms.GroupBox();
            this.groupBox14 = new global::System.Windows.Forms.GroupBox();
            this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz = new global::WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.MaschinenminutensatzRüstenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.MaschinenstundensatzRüstenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SummeVariableKostenRüstenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SummeFixeKostenRüstenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.KalkulatorischRüstenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.BilanziellRüstenMaschinenstundensatz = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.Nutzungsdauer = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
            this.BearbeitszeitGroupBox = new global::System.Windows.Forms.GroupBox();
            this.tcMaschinenstundensatzrechnung.SuspendLayout();
            this.tabMaschinennutzungszeit.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.BearbeitungszeitGroupBox.SuspendLayout();
            this.RüstzeitGroupBox.SuspendLayout();
            this.tabFixeKosten.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.tabVariableKosten.SuspendLayout();
            this.GroupBoxBearbeitenVariableKosten.SuspendLayout();
            this.GroupBoxRüstenVariableKosten.SuspendLayout();
            this.tabMaschinenkostensatz.SuspendLayout();
            this.groupBox25.SuspendLayout();
            this.GroupBoxBearbeitenMaschinenstundensatz.SuspendLayout();
            this.GroupBoxRüstenMaschinenstundensatz.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcMaschinenstundensatzrechnung
            // 
            this.tcMaschinenstundensatzrechnung.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this.tcMaschinenstundensatzrechnung.ControlGuid = new global::System.Guid("2157f735-86e1-41ea-8685-5d88ec5544a1");
            this.tcMaschinenstundensatzrechnung.Controls.Add(this.tabMaschinennutzungszeit);
            this.tcMaschinenstundensatzrechnung.Controls.Add(this.tabFixeKosten);
            this.tcMaschinenstundensatzrechnung.Controls.Add(this.tabVariableKosten);
            this.tcMaschinenstundensatzrechnung.Controls.Add(this.tabMaschinenkostensatz);
            this.tcMaschinenstundensatzrechnung.Location = new global::System.Drawing.Point(0, 0);
            this.tcMaschinenstundensatzrechnung.Name = "tcMaschinenstundensatzrechnung";
            this.tcMaschinenstundensatzrechnung.SelectedIndex = 0;
            this.tcMaschinenstundensatzrechnung.Size = new global::System.Drawing.Size(800, 648);
            this.tcMaschinenstundensatzrechnung.TabIndex = 32;
            this.tcMaschinenstundensatzrechnung.SelectedIndexChanged += new global::System.EventHandler(this.tcMaschinenstundensatzrechnung_SelectedIndexChanged);
            // 
            // tabMaschinennutzungszeit
            // 
            this.tabMaschinennutzungszeit.Controls.Add(this.groupBox17);
            this.tabMaschinennutzungszeit.Controls.Add(this.BearbeitungszeitGroupBox);
            this.tabMaschinennutzungszeit.Controls.Add(this.RüstzeitGroupBox);
            this.tabMaschinennutzungszeit.Location = new global::System.Drawing.Point(4, 24);
            this.tabMaschinennutzungszeit.Name = "tabMaschinennutzungszeit";
            this.tabMaschinennutzungszeit.Size = new global::System.Drawing.Size(792, 620);
            this.tabMaschinennutzungszeit.TabIndex = 4;
            this.tabMaschinennutzungszeit.Text = "Maschinennutzungszeit";
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.tbMaschinennutzungszeit);
            this.groupBox17.Controls.Add(this.Maschinennutzungszeit);
            this.groupBox17.Controls.Add(this.LaMaschinennutzungszeitZeiteinheit);
            this.groupBox17.Location = new global::System.Drawing.Point(8, 272);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new global::System.Drawing.Size(472, 48);
            this.groupBox17.TabIndex = 22;
            this.groupBox17.TabStop = false;
            // 
            // tbMaschinennutzungszeit
            // 
            this.tbMaschinennutzungszeit.BackColor = global::System.Drawing.Color.Beige;
            this.tbMaschinennutzungszeit.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.tbMaschinennutzungszeit.Location = new global::System.Drawing.Point(216, 16);
            this.tbMaschinennutzungszeit.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinennutzungszeit.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.tbMaschinennutzungszeit.Name = "tbMaschinennutzungszeit";
            this.tbMaschinennutzungszeit.Protected = true;
            this.tbMaschinennutzungszeit.ReadOnly = true;
            this.tbMaschinennutzungszeit.Size = new global::System.Drawing.Size(120, 21);
            this.tbMaschinennutzungszeit.TabIndex = 7;
            this.tbMaschinennutzungszeit.TabStop = false;
            this.tbMaschinennutzungszeit.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // Maschinennutzungszeit
            // 
            this.Maschinennutzungszeit.AutoSize = true;
            this.Maschinennutzungszeit.Location = new global::System.Drawing.Point(24, 16);
            this.Maschinennutzungszeit.Name = "Maschinennutzungszeit";
            this.Maschinennutzungszeit.Size = new global::System.Drawing.Size(135, 15);
            this.Maschinennutzungszeit.TabIndex = 3;
            this.Maschinennutzungszeit.Text = "Maschinennutzungszeit";
            this.Maschinennutzungszeit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaMaschinennutzungszeitZeiteinheit
            // 
            this.LaMaschinennutzungszeitZeiteinheit.AutoSize = true;
            this.LaMaschinennutzungszeitZeiteinheit.Location = new global::System.Drawing.Point(344, 16);
            this.LaMaschinennutzungszeitZeiteinheit.Name = "LaMaschinennutzungszeitZeiteinheit";
            this.LaMaschinennutzungszeitZeiteinheit.Size = new global::System.Drawing.Size(86, 15);
            this.LaMaschinennutzungszeitZeiteinheit.TabIndex = 21;
            this.LaMaschinennutzungszeitZeiteinheit.Text = "Stunden / Jahr";
            this.LaMaschinennutzungszeitZeiteinheit.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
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
            this.cbAnlagengutÜbernehmen.Text = "Die Werte aus der Anlagenbuchhaltung stimmen nicht mit den Werten in der Maschine überein. \r\nWollen Sie die Werte aus der Anlagenbuchhaltung in die Maschine übernehmen?";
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

        private global::WindowsControlLibrary.BaseControls.ZephirTabControl tcMaschinenstundensatzrechnung;
        private global::System.Windows.Forms.TabPage tabMaschinennutzungszeit;
        private global::System.Windows.Forms.GroupBox groupBox17;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinennutzungszeit;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Maschinennutzungszeit;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinennutzungszeitZeiteinheit;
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
        private global::System.Windows.Forms.TabPage tabMaschinenkostensatz;
        private global::System.Windows.Forms.GroupBox groupBox25;
        private global::System.Windows.Forms.GroupBox groupBox24;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private global::System.Windows.Forms.RadioButton raKalkulatorisch;
        private global::System.Windows.Forms.RadioButton raBilanziell;
        private global::System.Windows.Forms.GroupBox groupBox23;
        private global::System.Windows.Forms.GroupBox GroupBoxBearbeitenMaschinenstundensatz;
        private global::System.Windows.Forms.GroupBox groupBox16;
        private global::System.Windows.Forms.GroupBox groupBox15;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel MaschinenminutensatzBearbeitenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel MaschinenstundensatzBearbeitenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeVariableKostenBearbeitenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeFixeKostenBearbeitenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel KalkulatorischBearbeitenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel BilanziellBearbeitenMaschinenstundensatz;
        private global::System.Windows.Forms.GroupBox GroupBoxRüstenMaschinenstundensatz;
        private global::System.Windows.Forms.GroupBox groupBox13;
        private global::System.Windows.Forms.GroupBox groupBox14;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit;
        private global::WindowsControlLibrary.SpecialControls.DecimalTextBox tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel MaschinenminutensatzRüstenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel MaschinenstundensatzRüstenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeVariableKostenRüstenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel SummeFixeKostenRüstenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel KalkulatorischRüstenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel BilanziellRüstenMaschinenstundensatz;
        private global::WindowsControlLibrary.BaseControls.ZephirLabel Nutzungsdauer;
        private global::System.Windows.Forms.GroupBox BearbeitszeitGroupBox;
    }
}
