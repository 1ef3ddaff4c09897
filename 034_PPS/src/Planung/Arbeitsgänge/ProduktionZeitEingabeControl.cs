/*
 * Hosts a WinForms control for editing a Zeitobjekt's times: the ucTA, machine, labour, ucWZ and
 * ucÜZ values, a labour percentage (tbFaktorLohn) and a brutto/netto flag for the machine time.
 * Init must be called with a Zeitobjekt before any edit is written back, and EditMode must be set
 * true to unlock the fields. Validating handlers copy a changed field into the object and raise
 * MyValidating. Machine time and percentage derive the labour time, while a typed labour time
 * derives the percentage. The textChanged flag stops these handlers from re-triggering each other,
 * and loading mutes the handlers that test it while values are being loaded.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;


namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Summary description for ProduktionZeitEingabeControl.
	/// </summary>
	public class ProduktionZeitEingabeControl : UserControl
	{

		private IntegerTextBox tbFaktorLohn;
		private PictureBox pictureBox1;
		private ZephirLabel label15;
		private ZephirLabel label13;
		private ZephirLabel label9;
		private EinheitenControl ucTSMasch;
		private EinheitenControl ucTA;
		private ZephirLabel labelRüstzeit;
		private ZephirLabel label10;
		private EinheitenControl ucÜZ;
		private EinheitenControl ucWZ;
		private ZephirLabel labelWartezeit;
		private EinheitenControl ucTSLohn;
		private ZephirCheckBox cbTSMaschBruttoNetto;

		/// <summary>
		/// Set only by Init; every handler returns early while it is null, so the control edits
		/// nothing before Init.
		/// </summary>
		private Zeitobjekt zeitObjekt = null;
		/// <summary>
		/// True while the constructor or Init fills the fields, so handlers that test it do not
		/// treat loaded values as user edits.
		/// </summary>
		private bool loading = false;
		private bool editMode;
		private bool ucTSMasch_ContentChanged_Enabled = true;
		/// <summary>
		/// Reentrancy guard shared by the three handlers that link machine time, labour time and
		/// percentage.
		/// </summary>
		private bool textChanged = false;
		/// <summary>
		/// Static, so the unit with ID 12 is looked up once and then shared by every instance.
		/// </summary>
		private static Einheit min = null;
		private ZephirButton buBruttoNetto;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ToolTip toolTip;


		/// <summary>
		/// Fires if one of the editable controls has validated. 
		/// Remember that an editable control mustn't stop any validation using the event e.Canceled = true
		/// because its MyValidating_Event handler never gets invoked.
		/// </summary>
		public event CancelEventHandler MyValidating;


		/// <summary>
		/// Sets all containing controls to EditMode or disables them depending if value is <code>true</code> or <code>false</code>.
		/// </summary>
		public bool EditMode
		{
			// Write-only; protecting the fields rather than disabling them keeps their values
			// visible, while the dialog button is simply disabled.
			set
			{
				editMode = value;

				ucTA.Protected = !editMode;
				ucWZ.Protected = !editMode;
				ucÜZ.Protected = !editMode;
				ucTSLohn.Protected = !editMode;
				ucTSMasch.Protected = !editMode;
				cbTSMaschBruttoNetto.Protected = !editMode;
				tbFaktorLohn.Protected = !editMode;	
	
				buBruttoNetto.Enabled = editMode;
			}
		}

		public Zeitobjekt ZeitObjekt
		{
			get
			{
				return zeitObjekt;
			}
		}


		public ProduktionZeitEingabeControl()
		{
			this.InitializeComponent();
			// Without a current user, setup stops after InitializeComponent, leaving units, limits
			// and min unset.
			if (User.Current == null) return;
			if (min==null) min = EinheitenTabelle.GetEinheitByID(12);

			ZephirEinrichtung e = ZephirEinrichtung.GetEinrichtung();
			
			// The WertEinheit assignments below can fire ContentChanged; loading makes those
			// handlers return.
			loading = true;
			ucWZ.EinheitKategorie = EinheitKategorie.Zeit;
			ucTA.EinheitKategorie = EinheitKategorie.Zeit;
			ucTSLohn.EinheitKategorie = EinheitKategorie.Zeit;
			ucÜZ.EinheitKategorie = EinheitKategorie.Zeit;
			ucTSMasch.EinheitKategorie = EinheitKategorie.Zeit;

			ucWZ.WertEinheit = new WertEinheit(min);
			ucTA.WertEinheit = new WertEinheit(min);
			ucTSLohn.WertEinheit = new WertEinheit(min);
			ucÜZ.WertEinheit = new WertEinheit(min);
			ucTSMasch.WertEinheit = new WertEinheit(min);
			loading = false;
			ucTA.MaxLength = 14;
			ucTSLohn.MaxLength = 14;					
			ucTSMasch.MaxLength = 14;
			ucWZ.MaxLength = 14;
			ucÜZ.MaxLength = 14;
			// The number of decimal places for each time field comes from the ZephirEinrichtung
			// settings.
			ucTA.MaxNachkommaStellen = e.ZeitangabenNKS;
			ucTSLohn.MaxNachkommaStellen = e.ZeitangabenNKS;					
			ucTSMasch.MaxNachkommaStellen = e.ZeitangabenNKS;
			ucWZ.MaxNachkommaStellen = e.ZeitangabenNKS;
			ucÜZ.MaxNachkommaStellen = e.ZeitangabenNKS;
			
			ucTA.MaxValue = 999999999999;
			ucTSLohn.MaxValue = 999999999999;					
			ucTSMasch.MaxValue = 999999999999;
			ucWZ.MaxValue = 999999999999;
			ucÜZ.MaxValue = 999999999999;

			ucTA.MinValue = 0;
			ucTSLohn.MinValue = 0;					
			ucTSMasch.MinValue = 0;
			ucWZ.MinValue = 0;
			ucÜZ.MinValue = 0;
		}

		public void Init(Zeitobjekt zeitObjekt)
		{
			// A null argument raises a translated ApplicationException instead of leaving the
			// control half-initialised.
			if (zeitObjekt == null) 
				throw new ApplicationException(Sprachtools.Translate("Zeitobjekt muss referenziert sein damit das Zeitcontrol initialisiert werden kann!"));
			loading = true;
	        this.zeitObjekt = zeitObjekt;
			// A time that is null in the object is shown as a new WertEinheit in min, so the
			// fields always hold a unit.
			ucTA.WertEinheit = this.zeitObjekt.TS==null ? new WertEinheit(min) : this.zeitObjekt.TS;
			ucTSMasch.WertEinheit = this.zeitObjekt.TPMasch==null ? new WertEinheit(min) : this.zeitObjekt.TPMasch; 
			ucTSLohn.WertEinheit = this.zeitObjekt.TPLohn==null ? new WertEinheit(min) : this.zeitObjekt.TPLohn;			
			ucWZ.WertEinheit = this.zeitObjekt.Wartezeit==null ? new WertEinheit(min) : this.zeitObjekt.Wartezeit;
			ucÜZ.WertEinheit = this.zeitObjekt.Transportzeit==null ? new WertEinheit(min) : this.zeitObjekt.Transportzeit;
			cbTSMaschBruttoNetto.Checked =  this.zeitObjekt.TSMaschNettoEnabled;
			tbFaktorLohn.Value = this.zeitObjekt.FaktorLohnTS;
			loading = false;
		}

		private void Transportzeit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Each Validating handler writes its field only when it differs from the stored value,
			// then raises MyValidating with null arguments; on any exception it reports the error
			// and sets e.Cancel, which keeps focus in the field.
			if (zeitObjekt == null || !editMode || loading == true) return;

			try
			{
				if (zeitObjekt.TS != ucTA.WertEinheit)
				{
					zeitObjekt.TS = ucTA.WertEinheit;
					if (this.MyValidating != null) MyValidating(this, null);
				}
			}
			catch (Exception ZephirExc)
			{
				ZephirEvents.Notification(ZephirExc);
				e.Cancel=true;
			}
		}


		private void Tmasch_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (zeitObjekt == null || !editMode || loading == true) return;

			try
			{
				// The checkbox state is copied on every validation of the machine time, even when
				// the time itself is unchanged.
				this.zeitObjekt.TSMaschNettoEnabled = this.cbTSMaschBruttoNetto.Checked;
				if (zeitObjekt.TPMasch != ucTSMasch.WertEinheit)
				{
					zeitObjekt.TPMasch = ucTSMasch.WertEinheit;
					if (this.MyValidating != null) MyValidating(this, null);
					// A new machine time may already have recomputed the labour field through
					// ucTSMasch_ContentChanged, so the labour value is written back here as well.
					Tlohn_Validating(this, null);
				}
			}
			catch (Exception ZephirExc)
			{
				ZephirEvents.Notification(ZephirExc);
				e.Cancel=true;
			}
		}
		
		private void Tlohn_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (zeitObjekt == null || !editMode || loading == true) return;

			try
			{
				
				if (zeitObjekt.TPLohn != ucTSLohn.WertEinheit)
				{
					zeitObjekt.TPLohn = ucTSLohn.WertEinheit;
					if (this.MyValidating != null) MyValidating(this, null);
				}
			}
			catch (Exception ZephirExc)
			{
				ZephirEvents.Notification(ZephirExc);
				e.Cancel=true;
			}
			
		}

		private void cbTSMaschBruttoNetto_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignores changes made while loading or while the checkbox is protected or disabled.
			if (loading || cbTSMaschBruttoNetto.Protected || cbTSMaschBruttoNetto.Enabled == false || this.zeitObjekt == null) return;
			this.zeitObjekt.TSMaschNettoEnabled = this.cbTSMaschBruttoNetto.Checked;
		}

		private void Wartezeit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (zeitObjekt == null || !editMode || loading == true) return;

			try
			{
				if (zeitObjekt.Wartezeit != ucWZ.WertEinheit)
				{
					zeitObjekt.Wartezeit = ucWZ.WertEinheit;
					if (this.MyValidating != null) MyValidating(this, null);
				}
			}
			catch (Exception ZephirExc)
			{
				ZephirEvents.Notification(ZephirExc);
				e.Cancel=true;
			}
		
		}

		private void Ueberlappungszeit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (zeitObjekt == null || !editMode || loading == true) return;

			try
			{
				if (zeitObjekt.Transportzeit != ucÜZ.WertEinheit)
				{
					zeitObjekt.Transportzeit = ucÜZ.WertEinheit;
					if (this.MyValidating != null) MyValidating(this, null);
				}
			}
			catch (Exception ZephirExc)
			{
				ZephirEvents.Notification(ZephirExc);
				e.Cancel=true;
			}
		}

		
		private void tbFaktorLohn_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Unlike the time handlers this one does not test loading.
			if (this.zeitObjekt == null || !this.editMode) return;
			try
			{	
				if (this.zeitObjekt.FaktorLohnTS != this.tbFaktorLohn.Value)
				{
					this.zeitObjekt.FaktorLohnTS=this.tbFaktorLohn.Value;
					if (this.MyValidating != null) this.MyValidating(this, null);
				}
			}
			catch (OverflowException) 
			{  
			}
			catch (Exception ZephirExc)
			{
				ZephirEvents.Notification(ZephirExc);
				e.Cancel=true;
			}
		}

		private void ucTSLohn_ContentChanged(object sender, System.EventArgs e)
		{
			if (this.loading == true || this.zeitObjekt == null || !this.editMode) return;					
			if (this.ucTSMasch.WertEinheit == null) return;

			// Set when the labour time was derived from the share or the machine time; the share
			// is then kept and only the times are written back.
			bool faktorVorgegeben = this.textChanged;
			// Setting tbFaktorLohn.Value below would otherwise fire tbFaktorLohn_TextChanged and
			// rewrite the labour time just typed.
			this.textChanged = true;
			try
			{				
				WertEinheit weTM = this.ucTSMasch.WertEinheit;			
				// Reads the not yet validated text and converts it into the machine time's unit so
				// the ratio compares like units.
				WertEinheit weTL = new WertEinheit(this.ucTSLohn.ValueWithoutValidating, this.ucTSLohn.EinheitWithoutValidating).Convert(weTM.AktEinheit);
				
				// The decimal constructed here is 100.00, so the percentage is the truncated
				// labour/machine ratio times 100: 15 min over 30 min gives 50, 10 over 30 gives
				// 33.
				decimal faktor = (int)(new Decimal(10000, 0, 0, false, 2) * WertEinheit.Dividieren(weTL, weTM, false, false));
				// A ratio above 999, for example labour 20 times the machine time giving 2000,
				// resets the percentage to 100.
				if (faktor > 999) faktor = 100;
				
				if (!faktorVorgegeben && this.tbFaktorLohn.Value != (int)faktor)
				{
					this.zeitObjekt.FaktorLohnTS = (int)faktor;
					this.tbFaktorLohn.Value = (int)faktor;
				}
				
				// All three times are stored directly, without raising MyValidating; any
				// exception, such as a failing conversion or division, is swallowed.
				this.zeitObjekt.TS = this.ucTA.WertEinheit;
				this.zeitObjekt.TPMasch = this.ucTSMasch.WertEinheit;
				this.zeitObjekt.TPLohn = this.ucTSLohn.WertEinheit;
			}
			catch{}
			finally
			{
				this.textChanged = faktorVorgegeben;
			}
		}


		private void ucTSMasch_ContentChanged(object sender, System.EventArgs e)
		{
			// Wired to both ContentChanged and Leave, so the labour time is recomputed while
			// typing and again when focus leaves the machine field.
			if (this.zeitObjekt == null || !this.editMode  || this.ucTSMasch_ContentChanged_Enabled == false || this.loading == true) return;	
			
			// Marks the labour update as derived, so ucTSLohn_ContentChanged keeps the current
			// percentage.
			this.textChanged = true;
			try
			{				
				decimal faktor = this.tbFaktorLohn.Value;
				// Labour time is machine time times percentage/100, using the unvalidated entry:
				// 40 min at 75 gives 30 min.
				WertEinheit weTLohn = new WertEinheit(this.ucTSMasch.ValueWithoutValidating, this.ucTSMasch.EinheitWithoutValidating) * (faktor / 100.0M);
				this.ucTSLohn.WertEinheit = weTLohn;
			}
			catch
			{}
			finally
			{
				this.textChanged = false;
			}
		}


		private void tbFaktorLohn_TextChanged(object sender, System.EventArgs e)
		{
			// Returns while textChanged is set, so a percentage written by ucTSLohn_ContentChanged
			// does not recompute the labour time.
			if (this.zeitObjekt == null || !this.editMode || this.ucTSMasch.WertEinheit == null || this.textChanged) return;
			this.textChanged = true;
			try
			{				
				WertEinheit weTM = this.ucTSMasch.WertEinheit;
				// Empty or non-numeric text throws here and is swallowed, leaving the labour time
				// unchanged.
				decimal faktor = Convert.ToDecimal(this.tbFaktorLohn.Text);
				WertEinheit weTL = weTM * (faktor / 100M);
				
				this.ucTSLohn.WertEinheit = weTL;
			}
			catch{}
			finally
			{
				this.textChanged = false;
			}
		}

		private void buBruttoNetto_Click(object sender, System.EventArgs e)
		{
			if (this.editMode && this.zeitObjekt != null)
			{
				using (MaschinenZeitDialog zephirDialog = new MaschinenZeitDialog())
				{
					// With no machine time or unit, a zero value in unit ID 13 is created first so
					// the dialog has something to edit, and the labour time is rederived from it.
					if (this.ucTSMasch.WertEinheit == null || this.ucTSMasch.WertEinheit.AktEinheit == null) 
					{
						this.ucTSMasch.WertEinheit = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(13));
						this.ucTSMasch_ContentChanged(null, null);
					}
	                zephirDialog.TSMasch = this.ucTSMasch.WertEinheit;
					zephirDialog.RatioFeiertag = this.zeitObjekt.TPmaschNettoRatioFeiertag;
					zephirDialog.RatioSonntag = this.zeitObjekt.TPmaschNettoRatioSonntag;
					zephirDialog.RatioSamstag = this.zeitObjekt.TPmaschNettoRatioSamstag;
					zephirDialog.RatioWerktag = this.zeitObjekt.TPmaschNettoRatioWerktag;
	                zephirDialog.TSnettoEnabled = this.cbTSMaschBruttoNetto.Checked;
						    
					if (zephirDialog.ShowDialog(this)==DialogResult.OK)
					{
                        // After OK, the labour time is rederived from the returned machine time
                        // before the flag and the four ratios are copied back.
                        this.ucTSMasch.WertEinheit = zephirDialog.TSMasch;
						this.ucTSMasch_ContentChanged(null, null);
						// Setting Checked fires cbTSMaschBruttoNetto_CheckedChanged, which stores
						// the flag when the checkbox is unprotected and enabled.
						this.cbTSMaschBruttoNetto.Checked = zephirDialog.TSnettoEnabled;
						this.zeitObjekt.TPmaschNettoRatioFeiertag = zephirDialog.RatioFeiertag;
						this.zeitObjekt.TPmaschNettoRatioSonntag = zephirDialog.RatioSonntag;
						this.zeitObjekt.TPmaschNettoRatioSamstag = zephirDialog.RatioSamstag;
						this.zeitObjekt.TPmaschNettoRatioWerktag = zephirDialog.RatioWerktag;
					}
				}
			}
		}

		private void cbTSMaschNetto_CheckedChanged(object sender, System.EventArgs e)
		{
			// Stores the flag whenever a Zeitobjekt is set, without the loading and edit-mode
			// checks of cbTSMaschBruttoNetto_CheckedChanged.
			if (this.zeitObjekt != null) this.zeitObjekt.TSMaschNettoEnabled = this.cbTSMaschBruttoNetto.Checked;
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns the tooltip, so disposing it also releases the tooltip.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tbFaktorLohn = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucTSMasch = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucTA = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.labelRüstzeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucÜZ = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucWZ = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.labelWartezeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucTSLohn = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.cbTSMaschBruttoNetto = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.buBruttoNetto = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// tbFaktorLohn
			// 
			this.tbFaktorLohn.Location = new System.Drawing.Point(314, 162);
			this.tbFaktorLohn.MaxLength = 3;
			this.tbFaktorLohn.MaxValue = 999;
			this.tbFaktorLohn.MinValue = 0;
			this.tbFaktorLohn.Name = "tbFaktorLohn";
			this.tbFaktorLohn.Size = new System.Drawing.Size(56, 21);
			this.tbFaktorLohn.TabIndex = 4;
			this.tbFaktorLohn.Value = 100;
			this.tbFaktorLohn.TextChanged += new System.EventHandler(this.tbFaktorLohn_TextChanged);
			this.tbFaktorLohn.Validating += new System.ComponentModel.CancelEventHandler(this.tbFaktorLohn_Validating);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(0, 163);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(291, 20);
			this.label15.TabIndex = 25;
			this.label15.Text = "Anteil der Lohn- bzw. Arbeitskräfte";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.label15, "% zur TMP der Maschine bzw. des Arbeitsplatzes");
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(0, 190);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(228, 20);
			this.label13.TabIndex = 22;
			this.label13.Text = "Bearbeitungszeit Lohn (TWP)";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.label13, "bezogen auf die Lohn- bzw. die Arbeitskräfte");
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(0, 107);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(228, 20);
			this.label9.TabIndex = 21;
			this.label9.Text = "Bearbeitungszeit Maschine (TMP)";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.label9, "bezogen auf die Maschine bzw. den Arbeitsplatz");
			// 
			// ucTSMasch
			// 
			this.ucTSMasch.ComboboxProtected = false;
			this.ucTSMasch.EinheitenListe = null;
			this.ucTSMasch.Location = new System.Drawing.Point(234, 106);
			this.ucTSMasch.Name = "ucTSMasch";
			this.ucTSMasch.Protected = false;
			this.ucTSMasch.Size = new System.Drawing.Size(136, 24);
			this.ucTSMasch.TabIndex = 1;
			this.ucTSMasch.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucTSMasch.TextboxProtected = false;
			this.ucTSMasch.TextboxProtectedSperre = false;
			this.ucTSMasch.ContentChanged += new System.EventHandler(this.ucTSMasch_ContentChanged);
			this.ucTSMasch.Leave += new System.EventHandler(this.ucTSMasch_ContentChanged);
			this.ucTSMasch.Validating += new System.ComponentModel.CancelEventHandler(this.Tmasch_Validating);
			// 
			// ucTA
			// 
			this.ucTA.ComboboxProtected = false;
			this.ucTA.EinheitenListe = null;
			this.ucTA.Location = new System.Drawing.Point(234, 79);
			this.ucTA.Name = "ucTA";
			this.ucTA.Protected = false;
			this.ucTA.Size = new System.Drawing.Size(136, 24);
			this.ucTA.TabIndex = 0;
			this.ucTA.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucTA.TextboxProtected = false;
			this.ucTA.TextboxProtectedSperre = false;
			this.ucTA.Validating += new System.ComponentModel.CancelEventHandler(this.Transportzeit_Validating);
			// 
			// labelRüstzeit
			// 
			this.labelRüstzeit.Location = new System.Drawing.Point(0, 80);
			this.labelRüstzeit.Name = "labelRüstzeit";
			this.labelRüstzeit.Size = new System.Drawing.Size(228, 20);
			this.labelRüstzeit.TabIndex = 13;
			this.labelRüstzeit.Text = "Rüstzeit (TS)";
			this.labelRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.labelRüstzeit, "bezogen auf die einzurichtende Maschine bzw. Arbeitsplatz und den/die Einrichter");
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(407, 196);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(174, 20);
			this.label10.TabIndex = 18;
			this.label10.Text = "Übergangszeit (TT)";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucÜZ
			// 
			this.ucÜZ.ComboboxProtected = false;
			this.ucÜZ.EinheitenListe = null;
			this.ucÜZ.Location = new System.Drawing.Point(407, 216);
			this.ucÜZ.Name = "ucÜZ";
			this.ucÜZ.Protected = false;
			this.ucÜZ.Size = new System.Drawing.Size(177, 24);
			this.ucÜZ.TabIndex = 9;
			this.ucÜZ.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucÜZ.TextboxProtected = false;
			this.ucÜZ.TextboxProtectedSperre = false;
			this.ucÜZ.Validating += new System.ComponentModel.CancelEventHandler(this.Ueberlappungszeit_Validating);
			// 
			// ucWZ
			// 
			this.ucWZ.ComboboxProtected = false;
			this.ucWZ.EinheitenListe = null;
			this.ucWZ.Location = new System.Drawing.Point(234, 216);
			this.ucWZ.Name = "ucWZ";
			this.ucWZ.Protected = false;
			this.ucWZ.Size = new System.Drawing.Size(136, 24);
			this.ucWZ.TabIndex = 7;
			this.ucWZ.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucWZ.TextboxProtected = false;
			this.ucWZ.TextboxProtectedSperre = false;
			this.ucWZ.Validating += new System.ComponentModel.CancelEventHandler(this.Wartezeit_Validating);
			// 
			// labelWartezeit
			// 
			this.labelWartezeit.Location = new System.Drawing.Point(0, 217);
			this.labelWartezeit.Name = "labelWartezeit";
			this.labelWartezeit.Size = new System.Drawing.Size(228, 20);
			this.labelWartezeit.TabIndex = 17;
			this.labelWartezeit.Text = "Wartezeit (TQ)";
			this.labelWartezeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucTSLohn
			// 
			this.ucTSLohn.ComboboxProtected = false;
			this.ucTSLohn.EinheitenListe = null;
			this.ucTSLohn.Location = new System.Drawing.Point(234, 189);
			this.ucTSLohn.Name = "ucTSLohn";
			this.ucTSLohn.Protected = false;
			this.ucTSLohn.Size = new System.Drawing.Size(136, 24);
			this.ucTSLohn.TabIndex = 6;
			this.ucTSLohn.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucTSLohn.TextboxProtected = false;
			this.ucTSLohn.TextboxProtectedSperre = false;
			this.ucTSLohn.ContentChanged += new System.EventHandler(this.ucTSLohn_ContentChanged);
			this.ucTSLohn.Validating += new System.ComponentModel.CancelEventHandler(this.Tlohn_Validating);
			// 
			// cbTSMaschBruttoNetto
			// 
			this.cbTSMaschBruttoNetto.Location = new System.Drawing.Point(4, 137);
			this.cbTSMaschBruttoNetto.Name = "cbTSMaschBruttoNetto";
			this.cbTSMaschBruttoNetto.Size = new System.Drawing.Size(226, 19);
			this.cbTSMaschBruttoNetto.TabIndex = 2;
			this.cbTSMaschBruttoNetto.Text = "Brutto / Netto - Verhältnis";
			this.cbTSMaschBruttoNetto.UseVisualStyleBackColor = true;
			this.cbTSMaschBruttoNetto.CheckedChanged += new System.EventHandler(this.cbTSMaschBruttoNetto_CheckedChanged);
			// 
			// buBruttoNetto
			// 
			this.buBruttoNetto.Location = new System.Drawing.Point(234, 134);
			this.buBruttoNetto.Name = "buBruttoNetto";
			this.buBruttoNetto.Size = new System.Drawing.Size(136, 23);
			this.buBruttoNetto.TabIndex = 32;
			this.buBruttoNetto.Text = "bearbeiten";
			this.toolTip.SetToolTip(this.buBruttoNetto, "Auswertung im Modul \'Leitstand manuell\'");
			this.buBruttoNetto.UseVisualStyleBackColor = true;
			this.buBruttoNetto.Click += new System.EventHandler(this.buBruttoNetto_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Image = global::PPS.Properties.Resources.AGZeitleiste;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(584, 76);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// ProduktionZeitEingabeControl
			// 
			this.Controls.Add(this.buBruttoNetto);
			this.Controls.Add(this.cbTSMaschBruttoNetto);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.ucÜZ);
			this.Controls.Add(this.ucWZ);
			this.Controls.Add(this.labelWartezeit);
			this.Controls.Add(this.ucTSLohn);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.ucTSMasch);
			this.Controls.Add(this.tbFaktorLohn);
			this.Controls.Add(this.ucTA);
			this.Controls.Add(this.labelRüstzeit);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Name = "ProduktionZeitEingabeControl";
			this.Size = new System.Drawing.Size(584, 240);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
