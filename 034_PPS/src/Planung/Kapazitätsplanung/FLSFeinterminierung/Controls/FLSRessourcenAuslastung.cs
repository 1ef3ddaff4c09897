/*
 * Shows a read-only dialog with one resource's time figures for one month: target, planned and
 * actual hours (gross and net), open hours, and planned and actual utilization in percent. The
 * constructor builds an FLSRessourcenMonat for the resource and month, converts its times into one
 * unit and puts them into unit controls. SetSollstundenAuswertung then derives the percentages,
 * and the open hours follow from target minus planned net. A checkbox switches between those unit
 * controls and overlapping read-only text boxes, whose text is formatted from the unit controls
 * each time they are shown.
 */
namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls
{
	public class FLSRessourcenAuslastung : WindowsControlLibrary.Base.ZephirDialog
	{
		/// <summary>
		/// Month and resource are handed to the second constructor, and the figures shown are
		/// computed from the ressourcenmonat object built from them.
		/// </summary>
		private System.DateTime monat;

		private PPS.Ressourcen.IRessourcenInterface ressource;

		/// <summary>
		/// Holds the month's plan, actual and target times for the resource. It is built once in
		/// the constructor and only read afterwards.
		/// </summary>
		private PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.FLSRessourcenMonat ressourcenmonat;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox1;

		private WindowsControlLibrary.BaseControls.ZephirLabel laRessource;

		private WindowsControlLibrary.BaseControls.ZephirLabel laSollstunden;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbRessource;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNochoffen;

		private WindowsControlLibrary.BaseControls.ZephirLabel laNochoffen;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSollstunden;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbIstBrutto;

		private WindowsControlLibrary.BaseControls.ZephirLabel laNetto;

		private WindowsControlLibrary.BaseControls.ZephirLabel laBrutto;

		private WindowsControlLibrary.BaseControls.ZephirLabel laIst;

		private WindowsControlLibrary.BaseControls.ZephirLabel laPlan;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNettoPlan;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBruttoPlan;

		private WindowsControlLibrary.BaseControls.ZephirLabel laAuslastung;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbIstNetto;

		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;

		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;

		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbIstAuslastung;

		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPlanAuslastung;

		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucPlanStundenBrutto;

		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucOffeneStunden;

		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucPlanStundenNetto;

		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucIstStundenBrutto;

		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucIstStundenNetto;

		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollStunden;

		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEingabenInStunden;

		private System.Windows.Forms.Label label1;

		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucAngeboteNetto;

		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucAngeboteBrutto;

		/// <summary>
		/// Builds the controls only. The dialog shows no figures until the constructor taking a
		/// month and a resource has run, and that constructor chains to this one first.
		/// </summary>
		public FLSRessourcenAuslastung()
		{
			InitializeComponent();
			WindowsControlLibrary.Benutzerverwaltung.User current = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// Fills every figure once at construction, and no other method recomputes them, so the
		/// dialog shows the data as it stood when the dialog was opened.
		/// </summary>
		public FLSRessourcenAuslastung(System.DateTime monat, PPS.Ressourcen.IRessourcenInterface ressource)
			: this()
		{
			this.monat = monat;
			this.ressource = ressource;
			// The dialog is read-only, so the cancel button is relabelled to close it and the OK
			// button is hidden.
			base.AbbrechenButton.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Beenden");
			buOK.Visible = false;
			// Shows the resource as number and description joined by a hyphen, for example
			// 4711-Drehbank.
			tbRessource.Text = ressource.Nummer + "-" + ressource.Bezeichnung;
			// The title names machine utilization for machines and employment level for every
			// other structure type, followed by month name and year.
			Text = ((ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Maschine) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschinenauslastung") : WindowsControlLibrary.Globalization.Sprachtools.Translate("Beschäftigungsgrad")) + "-" + WindowsControlLibrary.Belege.Monat.GetByID(monat.Month) + " " + monat.Year;
			// The zero value only serves to get the target unit; every time value is converted
			// into that unit, so all controls and the percentage calculation share one unit.
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(System.Decimal.Zero, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(13));
			// All time values below come from this one object, so it must exist before any control
			// is filled.
			ressourcenmonat = new PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.FLSRessourcenMonat(ressource, monat);
			ucPlanStundenBrutto.WertEinheit = ressourcenmonat.PlanZeitBrutto.Convert(wertEinheit.AktEinheit);
			ucPlanStundenNetto.WertEinheit = ressourcenmonat.PlanZeitNetto.Convert(wertEinheit.AktEinheit);
			ucIstStundenBrutto.WertEinheit = ressourcenmonat.IstZeitBrutto.Convert(wertEinheit.AktEinheit);
			ucIstStundenNetto.WertEinheit = ressourcenmonat.IstZeitNetto.Convert(wertEinheit.AktEinheit);
			ucIstStundenNetto.WertEinheit = ressourcenmonat.IstZeitNetto.Convert(wertEinheit.AktEinheit);
			// This must run after the plan and actual net controls are filled, because it divides
			// their current values by the target to get the utilization.
			SetSollstundenAuswertung(ressourcenmonat.SollZeit.Convert(wertEinheit.AktEinheit));
			// Open hours are target minus planned net, not actual net, so they can go negative
			// once planning exceeds the target. Both operands are already in the same unit, so the
			// subtraction needs no conversion here.
			ucOffeneStunden.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ucSollStunden.WertEinheit - ucPlanStundenNetto.WertEinheit);
			// Called once with null arguments to apply the initial checkbox state. It does not
			// read sender or e, and without this call the text boxes would stay empty until the
			// checkbox is toggled.
			cbEingabenInStunden_CheckedChanged(null, null);
		}

		/// <summary>
		/// Sets the target hours and derives planned and actual utilization from the net values, so
		/// the net controls must be set first.
		/// </summary>
		private void SetSollstundenAuswertung(WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollzeit)
		{
			// The constructor reads ucSollStunden back to compute the open hours, so this call
			// also has to come before that subtraction.
			ucSollStunden.WertEinheit = sollzeit;
			// A zero or negative target would make the division meaningless, so both utilization
			// fields show zero instead.
			if (sollzeit.Wert > System.Decimal.Zero)
			{
				// Division is unrounded so the percentage keeps its precision. For example 120
				// planned net hours against 160 target hours gives 100 × 0.75 = 75.
				tbPlanAuslastung.Value = new System.Decimal(100) * WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Dividieren(ucPlanStundenNetto.WertEinheit, sollzeit, aufrunden: false);
				// Actual net hours are divided by the same target, and the formula has no upper
				// bound. For example, 180 actual net hours against 160 target hours gives 100 ×
				// 1.125 = 112.5.
				tbIstAuslastung.Value = new System.Decimal(100) * WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Dividieren(ucIstStundenNetto.WertEinheit, sollzeit, aufrunden: false);
			}
			else
			{
				tbPlanAuslastung.Value = System.Decimal.Zero;
				tbIstAuslastung.Value = System.Decimal.Zero;
			}
		}

		/// <summary>
		/// Forwards the dialog's move to OnMove so that Move handlers run for it as well.
		/// </summary>
		private void dlg_Move(object sender, System.EventArgs e)
		{
			OnMove(e);
		}

		/// <summary>
		/// Shows either the unit controls (checked) or the formatted text boxes (unchecked), never
		/// both, for the same six values.
		/// </summary>
		private void cbEingabenInStunden_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each unit control sits at nearly the same position as its text box counterpart. The
			// Visible flags are therefore set in opposite pairs, so only one of each pair shows at
			// a time.
			ucIstStundenBrutto.Visible = cbEingabenInStunden.Checked;
			ucIstStundenNetto.Visible = cbEingabenInStunden.Checked;
			ucOffeneStunden.Visible = cbEingabenInStunden.Checked;
			ucPlanStundenBrutto.Visible = cbEingabenInStunden.Checked;
			ucPlanStundenNetto.Visible = cbEingabenInStunden.Checked;
			ucSollStunden.Visible = cbEingabenInStunden.Checked;
			tbIstBrutto.Visible = !cbEingabenInStunden.Checked;
			tbIstNetto.Visible = !cbEingabenInStunden.Checked;
			tbNochoffen.Visible = !cbEingabenInStunden.Checked;
			tbBruttoPlan.Visible = !cbEingabenInStunden.Checked;
			tbNettoPlan.Visible = !cbEingabenInStunden.Checked;
			tbSollstunden.Visible = !cbEingabenInStunden.Checked;
			// The text boxes are only filled when they become visible. Their text is a snapshot of
			// the unit controls at toggle time.
			if (!cbEingabenInStunden.Checked)
			{
				// Time2String formats the current value of each unit control. Since the unit
				// controls are only set in the constructor, hiding and showing the text boxes
				// again produces the same text.
				tbIstBrutto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucIstStundenBrutto.WertEinheit);
				tbIstNetto.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucIstStundenNetto.WertEinheit);
				tbNochoffen.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucOffeneStunden.WertEinheit);
				tbBruttoPlan.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenBrutto.WertEinheit);
				tbNettoPlan.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucPlanStundenNetto.WertEinheit);
				tbSollstunden.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(ucSollStunden.WertEinheit);
			}
		}

		/// <summary>
		/// Releases the designer container only on an explicit Dispose call, not when called from a
		/// finalizer, and always passes the call on to the base dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates all controls, then suspends layout on the inherited button panel, the group box
		/// and the form while positions and properties are set. Layout resumes at the end, so it is
		/// computed once. The checkbox is placed in the inherited button panel next to OK and
		/// cancel, while every figure goes into the group box docked to fill the dialog. The
		/// CheckedChanged handler is attached here, so toggling the checkbox at runtime swaps which
		/// controls are visible.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox1 = new System.Windows.Forms.GroupBox();
			ucSollStunden = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			ucIstStundenNetto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			ucIstStundenBrutto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			ucPlanStundenNetto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			ucOffeneStunden = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			ucPlanStundenBrutto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbIstAuslastung = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			tbPlanAuslastung = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			laAuslastung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbIstNetto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			tbIstBrutto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			laNetto = new WindowsControlLibrary.BaseControls.ZephirLabel();
			laBrutto = new WindowsControlLibrary.BaseControls.ZephirLabel();
			laIst = new WindowsControlLibrary.BaseControls.ZephirLabel();
			laPlan = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbNettoPlan = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			tbBruttoPlan = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			tbNochoffen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			laNochoffen = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbSollstunden = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			laSollstunden = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbRessource = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			laRessource = new WindowsControlLibrary.BaseControls.ZephirLabel();
			cbEingabenInStunden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			label1 = new System.Windows.Forms.Label();
			ucAngeboteBrutto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			ucAngeboteNetto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			buttonPanel.SuspendLayout();
			groupBox1.SuspendLayout();
			SuspendLayout();
			buAbbrechen.Location = new System.Drawing.Point(494, 8);
			buOK.Location = new System.Drawing.Point(406, 8);
			buttonPanel.Controls.Add(cbEingabenInStunden);
			buttonPanel.Location = new System.Drawing.Point(0, 235);
			buttonPanel.Size = new System.Drawing.Size(580, 40);
			buttonPanel.Controls.SetChildIndex(buOK, 0);
			buttonPanel.Controls.SetChildIndex(buAbbrechen, 0);
			buttonPanel.Controls.SetChildIndex(cbEingabenInStunden, 0);
			groupBox1.Controls.Add(ucAngeboteNetto);
			groupBox1.Controls.Add(ucAngeboteBrutto);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(ucSollStunden);
			groupBox1.Controls.Add(ucIstStundenNetto);
			groupBox1.Controls.Add(ucIstStundenBrutto);
			groupBox1.Controls.Add(ucPlanStundenNetto);
			groupBox1.Controls.Add(ucOffeneStunden);
			groupBox1.Controls.Add(ucPlanStundenBrutto);
			groupBox1.Controls.Add(zephirLabel2);
			groupBox1.Controls.Add(zephirLabel1);
			groupBox1.Controls.Add(tbIstAuslastung);
			groupBox1.Controls.Add(tbPlanAuslastung);
			groupBox1.Controls.Add(laAuslastung);
			groupBox1.Controls.Add(tbIstNetto);
			groupBox1.Controls.Add(tbIstBrutto);
			groupBox1.Controls.Add(laNetto);
			groupBox1.Controls.Add(laBrutto);
			groupBox1.Controls.Add(laIst);
			groupBox1.Controls.Add(laPlan);
			groupBox1.Controls.Add(tbNettoPlan);
			groupBox1.Controls.Add(tbBruttoPlan);
			groupBox1.Controls.Add(tbNochoffen);
			groupBox1.Controls.Add(laNochoffen);
			groupBox1.Controls.Add(tbSollstunden);
			groupBox1.Controls.Add(laSollstunden);
			groupBox1.Controls.Add(tbRessource);
			groupBox1.Controls.Add(laRessource);
			groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			groupBox1.Location = new System.Drawing.Point(0, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(580, 235);
			groupBox1.TabIndex = 501;
			groupBox1.TabStop = false;
			ucSollStunden.ComboboxProtected = true;
			ucSollStunden.EinheitenListe = null;
			ucSollStunden.Location = new System.Drawing.Point(155, 63);
			ucSollStunden.Name = "ucSollStunden";
			ucSollStunden.Protected = true;
			ucSollStunden.Size = new System.Drawing.Size(147, 24);
			ucSollStunden.TabIndex = 24;
			ucSollStunden.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			ucSollStunden.TextboxProtected = true;
			ucSollStunden.TextboxProtectedSperre = false;
			ucIstStundenNetto.ComboboxProtected = true;
			ucIstStundenNetto.EinheitenListe = null;
			ucIstStundenNetto.Location = new System.Drawing.Point(322, 194);
			ucIstStundenNetto.Name = "ucIstStundenNetto";
			ucIstStundenNetto.Protected = true;
			ucIstStundenNetto.ProtectedSperre = true;
			ucIstStundenNetto.Size = new System.Drawing.Size(147, 24);
			ucIstStundenNetto.TabIndex = 23;
			ucIstStundenNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			ucIstStundenNetto.TextboxProtected = true;
			ucIstStundenNetto.TextboxProtectedSperre = false;
			ucIstStundenBrutto.ComboboxProtected = true;
			ucIstStundenBrutto.EinheitenListe = null;
			ucIstStundenBrutto.Location = new System.Drawing.Point(155, 196);
			ucIstStundenBrutto.Name = "ucIstStundenBrutto";
			ucIstStundenBrutto.Protected = true;
			ucIstStundenBrutto.Size = new System.Drawing.Size(147, 24);
			ucIstStundenBrutto.TabIndex = 22;
			ucIstStundenBrutto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			ucIstStundenBrutto.TextboxProtected = true;
			ucIstStundenBrutto.TextboxProtectedSperre = false;
			ucPlanStundenNetto.ComboboxProtected = true;
			ucPlanStundenNetto.EinheitenListe = null;
			ucPlanStundenNetto.Location = new System.Drawing.Point(324, 159);
			ucPlanStundenNetto.Name = "ucPlanStundenNetto";
			ucPlanStundenNetto.Protected = true;
			ucPlanStundenNetto.Size = new System.Drawing.Size(145, 24);
			ucPlanStundenNetto.TabIndex = 21;
			ucPlanStundenNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			ucPlanStundenNetto.TextboxProtected = true;
			ucPlanStundenNetto.TextboxProtectedSperre = false;
			ucOffeneStunden.ComboboxProtected = true;
			ucOffeneStunden.EinheitenListe = null;
			ucOffeneStunden.Location = new System.Drawing.Point(412, 62);
			ucOffeneStunden.Name = "ucOffeneStunden";
			ucOffeneStunden.Protected = true;
			ucOffeneStunden.ProtectedSperre = true;
			ucOffeneStunden.Size = new System.Drawing.Size(156, 24);
			ucOffeneStunden.TabIndex = 20;
			ucOffeneStunden.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			ucOffeneStunden.TextboxProtected = true;
			ucOffeneStunden.TextboxProtectedSperre = false;
			ucPlanStundenBrutto.ComboboxProtected = true;
			ucPlanStundenBrutto.EinheitenListe = null;
			ucPlanStundenBrutto.Location = new System.Drawing.Point(155, 160);
			ucPlanStundenBrutto.Name = "ucPlanStundenBrutto";
			ucPlanStundenBrutto.Protected = true;
			ucPlanStundenBrutto.ProtectedSperre = true;
			ucPlanStundenBrutto.Size = new System.Drawing.Size(147, 24);
			ucPlanStundenBrutto.TabIndex = 19;
			ucPlanStundenBrutto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			ucPlanStundenBrutto.TextboxProtected = true;
			ucPlanStundenBrutto.TextboxProtectedSperre = false;
			zephirLabel2.AutoSize = true;
			zephirLabel2.Location = new System.Drawing.Point(554, 200);
			zephirLabel2.Name = "zephirLabel2";
			zephirLabel2.Size = new System.Drawing.Size(18, 15);
			zephirLabel2.TabIndex = 18;
			zephirLabel2.Text = "%";
			zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			zephirLabel1.AutoSize = true;
			zephirLabel1.Location = new System.Drawing.Point(552, 163);
			zephirLabel1.Name = "zephirLabel1";
			zephirLabel1.Size = new System.Drawing.Size(18, 15);
			zephirLabel1.TabIndex = 17;
			zephirLabel1.Text = "%";
			zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tbIstAuslastung.BackColor = System.Drawing.Color.Beige;
			tbIstAuslastung.ForeColor = System.Drawing.SystemColors.ControlText;
			tbIstAuslastung.Location = new System.Drawing.Point(477, 197);
			tbIstAuslastung.MaxValue = new System.Decimal(new int[4] { 276447222, 23283, 0, 65536 });
			tbIstAuslastung.MinValue = new System.Decimal(new int[4] { 0, 0, 0, 131072 });
			tbIstAuslastung.Name = "tbIstAuslastung";
			tbIstAuslastung.Protected = true;
			tbIstAuslastung.ProtectedSperre = true;
			tbIstAuslastung.ReadOnly = true;
			tbIstAuslastung.Size = new System.Drawing.Size(73, 21);
			tbIstAuslastung.TabIndex = 16;
			tbIstAuslastung.TabStop = false;
			tbIstAuslastung.Value = new System.Decimal(new int[4] { 0, 0, 0, 0 });
			tbPlanAuslastung.BackColor = System.Drawing.Color.Beige;
			tbPlanAuslastung.ForeColor = System.Drawing.SystemColors.ControlText;
			tbPlanAuslastung.Location = new System.Drawing.Point(477, 161);
			tbPlanAuslastung.MaxValue = new System.Decimal(new int[4] { 276447222, 23283, 0, 65536 });
			tbPlanAuslastung.MinValue = new System.Decimal(new int[4] { 0, 0, 0, 131072 });
			tbPlanAuslastung.Name = "tbPlanAuslastung";
			tbPlanAuslastung.Protected = true;
			tbPlanAuslastung.ProtectedSperre = true;
			tbPlanAuslastung.ReadOnly = true;
			tbPlanAuslastung.Size = new System.Drawing.Size(73, 21);
			tbPlanAuslastung.TabIndex = 15;
			tbPlanAuslastung.TabStop = false;
			tbPlanAuslastung.Value = new System.Decimal(new int[4] { 0, 0, 0, 0 });
			laAuslastung.Location = new System.Drawing.Point(482, 112);
			laAuslastung.Name = "laAuslastung";
			laAuslastung.Size = new System.Drawing.Size(77, 21);
			laAuslastung.TabIndex = 14;
			laAuslastung.Text = "Auslastung";
			laAuslastung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tbIstNetto.BackColor = System.Drawing.Color.Beige;
			tbIstNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			tbIstNetto.Location = new System.Drawing.Point(322, 197);
			tbIstNetto.MaxLength = 32767;
			tbIstNetto.Name = "tbIstNetto";
			tbIstNetto.Protected = true;
			tbIstNetto.ProtectedSperre = true;
			tbIstNetto.ReadOnly = true;
			tbIstNetto.Size = new System.Drawing.Size(147, 21);
			tbIstNetto.TabIndex = 13;
			tbIstNetto.TabStop = false;
			tbIstNetto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			tbIstBrutto.BackColor = System.Drawing.Color.Beige;
			tbIstBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			tbIstBrutto.Location = new System.Drawing.Point(155, 197);
			tbIstBrutto.MaxLength = 32767;
			tbIstBrutto.Name = "tbIstBrutto";
			tbIstBrutto.Protected = true;
			tbIstBrutto.ProtectedSperre = true;
			tbIstBrutto.ReadOnly = true;
			tbIstBrutto.Size = new System.Drawing.Size(147, 21);
			tbIstBrutto.TabIndex = 12;
			tbIstBrutto.TabStop = false;
			tbIstBrutto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			laNetto.Location = new System.Drawing.Point(327, 112);
			laNetto.Name = "laNetto";
			laNetto.Size = new System.Drawing.Size(67, 21);
			laNetto.TabIndex = 11;
			laNetto.Text = "Netto";
			laNetto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			laBrutto.Location = new System.Drawing.Point(157, 112);
			laBrutto.Name = "laBrutto";
			laBrutto.Size = new System.Drawing.Size(67, 21);
			laBrutto.TabIndex = 10;
			laBrutto.Text = "Brutto";
			laBrutto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			laIst.Location = new System.Drawing.Point(12, 197);
			laIst.Name = "laIst";
			laIst.Size = new System.Drawing.Size(104, 21);
			laIst.TabIndex = 9;
			laIst.Text = "Iststunden";
			laIst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			laPlan.Location = new System.Drawing.Point(12, 161);
			laPlan.Name = "laPlan";
			laPlan.Size = new System.Drawing.Size(104, 21);
			laPlan.TabIndex = 8;
			laPlan.Text = "Planstunden";
			laPlan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tbNettoPlan.BackColor = System.Drawing.Color.Beige;
			tbNettoPlan.ForeColor = System.Drawing.SystemColors.ControlText;
			tbNettoPlan.Location = new System.Drawing.Point(324, 161);
			tbNettoPlan.MaxLength = 32767;
			tbNettoPlan.Name = "tbNettoPlan";
			tbNettoPlan.Protected = true;
			tbNettoPlan.ProtectedSperre = true;
			tbNettoPlan.ReadOnly = true;
			tbNettoPlan.Size = new System.Drawing.Size(147, 21);
			tbNettoPlan.TabIndex = 7;
			tbNettoPlan.TabStop = false;
			tbNettoPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			tbBruttoPlan.BackColor = System.Drawing.Color.Beige;
			tbBruttoPlan.ForeColor = System.Drawing.SystemColors.ControlText;
			tbBruttoPlan.Location = new System.Drawing.Point(155, 161);
			tbBruttoPlan.MaxLength = 32767;
			tbBruttoPlan.Name = "tbBruttoPlan";
			tbBruttoPlan.Protected = true;
			tbBruttoPlan.ProtectedSperre = true;
			tbBruttoPlan.ReadOnly = true;
			tbBruttoPlan.Size = new System.Drawing.Size(147, 21);
			tbBruttoPlan.TabIndex = 6;
			tbBruttoPlan.TabStop = false;
			tbBruttoPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			tbNochoffen.BackColor = System.Drawing.Color.Beige;
			tbNochoffen.ForeColor = System.Drawing.SystemColors.ControlText;
			tbNochoffen.Location = new System.Drawing.Point(412, 62);
			tbNochoffen.MaxLength = 32767;
			tbNochoffen.Name = "tbNochoffen";
			tbNochoffen.Protected = true;
			tbNochoffen.ProtectedSperre = true;
			tbNochoffen.ReadOnly = true;
			tbNochoffen.Size = new System.Drawing.Size(147, 21);
			tbNochoffen.TabIndex = 5;
			tbNochoffen.TabStop = false;
			tbNochoffen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			laNochoffen.Location = new System.Drawing.Point(321, 63);
			laNochoffen.Name = "laNochoffen";
			laNochoffen.Size = new System.Drawing.Size(85, 18);
			laNochoffen.TabIndex = 4;
			laNochoffen.Text = "noch offen";
			laNochoffen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			tbSollstunden.BackColor = System.Drawing.Color.Beige;
			tbSollstunden.ForeColor = System.Drawing.SystemColors.ControlText;
			tbSollstunden.Location = new System.Drawing.Point(155, 63);
			tbSollstunden.MaxLength = 32767;
			tbSollstunden.Name = "tbSollstunden";
			tbSollstunden.Protected = true;
			tbSollstunden.ProtectedSperre = true;
			tbSollstunden.ReadOnly = true;
			tbSollstunden.Size = new System.Drawing.Size(147, 21);
			tbSollstunden.TabIndex = 3;
			tbSollstunden.TabStop = false;
			tbSollstunden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			laSollstunden.Location = new System.Drawing.Point(12, 62);
			laSollstunden.Name = "laSollstunden";
			laSollstunden.Size = new System.Drawing.Size(131, 22);
			laSollstunden.TabIndex = 2;
			laSollstunden.Text = "Soll-Nettostunden";
			laSollstunden.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tbRessource.BackColor = System.Drawing.Color.Beige;
			tbRessource.ForeColor = System.Drawing.SystemColors.ControlText;
			tbRessource.Location = new System.Drawing.Point(155, 30);
			tbRessource.MaxLength = 32767;
			tbRessource.Name = "tbRessource";
			tbRessource.Protected = true;
			tbRessource.ProtectedSperre = true;
			tbRessource.ReadOnly = true;
			tbRessource.Size = new System.Drawing.Size(413, 21);
			tbRessource.TabIndex = 1;
			tbRessource.TabStop = false;
			laRessource.Location = new System.Drawing.Point(12, 28);
			laRessource.Name = "laRessource";
			laRessource.Size = new System.Drawing.Size(131, 24);
			laRessource.TabIndex = 0;
			laRessource.Text = "Ressource";
			laRessource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			cbEingabenInStunden.AutoSize = true;
			cbEingabenInStunden.Location = new System.Drawing.Point(19, 12);
			cbEingabenInStunden.Name = "cbEingabenInStunden";
			cbEingabenInStunden.Size = new System.Drawing.Size(157, 19);
			cbEingabenInStunden.TabIndex = 503;
			cbEingabenInStunden.Text = "Zeitangaben in Stunden";
			cbEingabenInStunden.UseVisualStyleBackColor = true;
			cbEingabenInStunden.CheckedChanged += cbEingabenInStunden_CheckedChanged;
			label1.Location = new System.Drawing.Point(12, 133);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(104, 21);
			label1.TabIndex = 25;
			label1.Text = "Angebote";
			ucAngeboteBrutto.ComboboxProtected = true;
			ucAngeboteBrutto.EinheitenListe = null;
			ucAngeboteBrutto.Location = new System.Drawing.Point(155, 130);
			ucAngeboteBrutto.Name = "ucAngeboteBrutto";
			ucAngeboteBrutto.Protected = true;
			ucAngeboteBrutto.Size = new System.Drawing.Size(147, 24);
			ucAngeboteBrutto.TabIndex = 26;
			ucAngeboteBrutto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			ucAngeboteBrutto.TextboxProtected = true;
			ucAngeboteBrutto.TextboxProtectedSperre = false;
			ucAngeboteNetto.ComboboxProtected = true;
			ucAngeboteNetto.EinheitenListe = null;
			ucAngeboteNetto.Location = new System.Drawing.Point(324, 131);
			ucAngeboteNetto.Name = "ucAngeboteNetto";
			ucAngeboteNetto.Protected = true;
			ucAngeboteNetto.Size = new System.Drawing.Size(145, 24);
			ucAngeboteNetto.TabIndex = 27;
			ucAngeboteNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			ucAngeboteNetto.TextboxProtected = true;
			ucAngeboteNetto.TextboxProtectedSperre = false;
			AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(580, 275);
			Controls.Add(groupBox1);
			Name = "FLSRessourcenAuslastung";
			Text = "Ressourcenauslastung";
			Controls.SetChildIndex(buttonPanel, 0);
			Controls.SetChildIndex(groupBox1, 0);
			buttonPanel.ResumeLayout(false);
			buttonPanel.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
