/*
 * A WinForms control that shows and edits the cost data of an IKostenRessource: minute cost rates,
 * runtime and floor space, fixed yearly costs, variable setup and processing costs, a cost center
 * and an assigned asset. Init applies the number formats from the ZephirEinrichtung settings and
 * then fills the fields through Maskeladen. DatenAusControl writes the fields back to the resource
 * and records history entries for the three minute rates. DatenÜbernehmen copies the results of a
 * rate calculation form into the fields but does not touch the resource. The isLoading flag keeps
 * the asset duplicate check from running while Maskeladen fills the fields.
 */
using WindowsControlLibrary;
using PPS.Konstanten;
using PPS.Planung;
using PPS.Planung.Technologien.Logging;
using PPS.Ressourcen.Ressourcenstundensatzrechnung;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using FiBuModul.Kostenstelle;

namespace PPS.Ressourcen
{
	/// <summary>
	/// The Protected property required by IProtectableControl only stores a flag; the input fields
	/// are locked and unlocked by setEditable.
	/// </summary>
	public class RessourcenkostenControl : ZephirUserControl, IProtectableControl
	{
		private bool isProtected;

		/// <summary>
		/// True only while Maskeladen assigns values, so the AuswahlGeändert handler ignores the
		/// asset that comes from the resource itself.
		/// </summary>
		private bool isLoading;

		/// <summary>
		/// Cache behind aktEinrichtung, filled on the first read.
		/// </summary>
		private ZephirEinrichtung einrichtung;

		/// <summary>
		/// The resource being edited, set by Init or by the Ressource setter; Maskeladen,
		/// DatenAusControl and the asset handler all dereference it, so it must be set before any
		/// of them runs.
		/// </summary>
		private IKostenRessource ressource;

		private User user;

		private IContainer components;

		private GroupBox groupBox5;

		private ZephirLabel label16;

		private ZephirLabel label13;

		private ZephirLabel label18;

		private ZephirLabel label5;

		private ZephirLabel label20;

		private ZephirLabel label19;

		private DecimalTextBox tbKostenTA;

		private DecimalTextBox tbKostenTS;

		private DecimalTextBox tbKostenFix;

		private GroupBox gbLaufzeit;

		private ZephirLabel zephirLabel1;

		private ZephirLabel zephirLabel2;

		private ZephirLabel zephirLabel3;

		private EinheitenControl ucFlächenbedarf;

		private ZephirLabel label28;

		private EinheitenControl ucBearbeitungszeitProTag;

		private EinheitenControl ucRüstzeitProTag;

		private ZephirLabel label27;

		private ZephirLabel label26;

		private EinheitenControl ucBenutzungZeitJahr;

		private ZephirLabel label25;

		private GroupBox gbKostenFix;

		private ZephirLabel label30;

		private DecimalTextBox dtbInstandKostenProJahr;

		private ZephirLabel label35;

		private ZephirLabel label24;

		private DecimalTextBox dtbSonstKostenProJahr;

		private ZephirLabel label29;

		private Panel panel1;

		private GroupBox gbKostenVarBearb;

		private ZephirLabel label36;

		private DecimalTextBox dtbStromverbrauchBearbeiten;

		private ZephirLabel label34;

		private DecimalTextBox dtbSonstkostenProStundeBearbeiten;

		private ZephirLabel label22;

		private ZephirLabel label23;

		private GroupBox gbKostenVarRüst;

		private DecimalTextBox dtbSonstkostenProStundeRüsten;

		private ZephirLabel label32;

		private ZephirLabel label33;

		private ZephirLabel label31;

		private DecimalTextBox dtbStromverbrauchRüsten;

		private ZephirLabel zephirLabel4;

		private GroupBox groupBox6;

		private FiBuModul.Kostenstelle.KostenstellePicker ucKSTPicker;

		private ZephirLabel label14;

		private GroupBox gbAnlagengut;

		private AnlagenBuchhaltung.AnlagenGüter.AnlagengutPicker ucAnlagegut;

		private ZephirLabel label37;

		public bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected = value;
			}
		}

		public IKostenRessource Ressource
		{
			get
			{
				return ressource;
			}
			set
			{
				ressource = value;
			}
		}

		/// <summary>
		/// Calls GetEinrichtung only while the cache is null, so after one non-null result every
		/// later read reuses it.
		/// </summary>
		private ZephirEinrichtung aktEinrichtung
		{
			get
			{
				if (einrichtung != null)
				{
					return einrichtung;
				}
				return einrichtung = ZephirEinrichtung.GetEinrichtung();
			}
		}

		public RessourcenkostenControl()
		{
			InitializeComponent();
			// Without a current user the currency labels keep their designer text, the fields are
			// not locked and the asset handler is never attached.
			if (User.Current != null)
			{
				user = User.Current;
				// Each currency label uses WKZ, or Kurzbez when WKZ is empty; only the suffix is
				// translated, so WKZ "EUR" gives "EUR" followed by the translated " pro Minute".
				string wKZ = user.Mandant.Währung.WKZ;
				string kurzbez = user.Mandant.Währung.Kurzbez;
				label5.Text = ((wKZ != "") ? wKZ : kurzbez) + Sprachtools.Translate(" pro Minute");
				label16.Text = ((wKZ != "") ? wKZ : kurzbez) + Sprachtools.Translate(" pro Einsatz");
				label20.Text = ((wKZ != "") ? wKZ : kurzbez) + Sprachtools.Translate(" pro Minute");
				label30.Text = ((wKZ != "") ? wKZ : kurzbez) + Sprachtools.Translate(" pro Jahr");
				label29.Text = ((wKZ != "") ? wKZ : kurzbez) + Sprachtools.Translate(" pro Jahr");
				label23.Text = ((wKZ != "") ? wKZ : kurzbez) + Sprachtools.Translate(" pro h");
				zephirLabel4.Text = ((wKZ != "") ? wKZ : kurzbez) + Sprachtools.Translate(" pro h");
				// The control starts read-only; a caller must call setEditable(true) to allow
				// input.
				setEditable(editiermodus: false);
				ucAnlagegut.AuswahlGeändert += ucAnlagegut_AuswahlGeändert;
			}
		}

		/// <summary>
		/// Rejects an asset that is already linked to another machine or tool, by clearing the
		/// selection and showing a notification. A cleared selection fails the null check, so it
		/// never runs the query.
		/// </summary>
		private void ucAnlagegut_AuswahlGeändert(object sender, EventArgs e)
		{
			if (!isLoading && ucAnlagegut.Anlagengut != null)
			{
				// The query collects machine and tool IDs that reference the asset, and UNION
				// removes duplicates before the current resource's ID is excluded. Example: asset
				// 7 is linked to machine 3 and tool 3, and the resource ID is 3; the union gives
				// {3}, the filter leaves 0 and the choice stands. If tool 5 also uses asset 7, the
				// count is 1 and the choice is cleared.
				if (Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(ID) " +
					"FROM (SELECT MaschinenID AS ID FROM maschine WHERE AnlagenGutID=" + ucAnlagegut.Anlagengut.ID + 
					" UNION SELECT werkzeugID AS ID FROM werkzeug WHERE AnlageGutID=" + ucAnlagegut.Anlagengut.ID + ") AS t " +
					"WHERE ID<>" + ressource.ID)) != 0)
				{
					ucAnlagegut.Anlagengut = null;
					ZephirEvents.Notification(Sprachtools.Translate("Das Anlagengut wurde bereits einer anderen Ressource zugeordnet."));
				}
			}
		}

		/// <summary>
		/// Must run before the control is used. Each format is "n" plus a decimal count from the
		/// settings, so EinzelpreiseNKS_PPS = 2 gives "n2", a number with two decimals.
		/// </summary>
		public void Init(IKostenRessource ressource)
		{
			this.ressource = ressource;
			ucKSTPicker.TextBoxVisible = true;
			ucKSTPicker.user = User.Current;
			ucKSTPicker.Typ = KstKtrTyp.Kostenstelle;
			tbKostenFix.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
			tbKostenFix.TextAlign = HorizontalAlignment.Right;
			tbKostenTA.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
			tbKostenTA.TextAlign = HorizontalAlignment.Right;
			tbKostenTS.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
			tbKostenTS.TextAlign = HorizontalAlignment.Right;
			ucBenutzungZeitJahr.MaxNachkommaStellen = aktEinrichtung.ZeitangabenNKS;
			ucRüstzeitProTag.MaxNachkommaStellen = aktEinrichtung.ZeitangabenNKS;
			ucBearbeitungszeitProTag.MaxNachkommaStellen = aktEinrichtung.ZeitangabenNKS;
			ucFlächenbedarf.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			// This constructor builds zero with scale 1 (0.0), so each of the four unit fields
			// rejects negative values.
			ucBenutzungZeitJahr.MinValue = new decimal(0, 0, 0, isNegative: false, 1);
			ucRüstzeitProTag.MinValue = new decimal(0, 0, 0, isNegative: false, 1);
			ucBearbeitungszeitProTag.MinValue = new decimal(0, 0, 0, isNegative: false, 1);
			ucFlächenbedarf.MinValue = new decimal(0, 0, 0, isNegative: false, 1);
			dtbStromverbrauchRüsten.Format = "n" + aktEinrichtung.MengenAngabenNKS_PPS;
			dtbStromverbrauchRüsten.TextAlign = HorizontalAlignment.Right;
			dtbStromverbrauchBearbeiten.Format = "n" + aktEinrichtung.MengenAngabenNKS_PPS;
			dtbStromverbrauchBearbeiten.TextAlign = HorizontalAlignment.Right;
			dtbSonstkostenProStundeRüsten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
			dtbSonstkostenProStundeRüsten.TextAlign = HorizontalAlignment.Right;
			dtbSonstkostenProStundeBearbeiten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
			dtbSonstkostenProStundeBearbeiten.TextAlign = HorizontalAlignment.Right;
			dtbSonstKostenProJahr.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
			dtbSonstKostenProJahr.TextAlign = HorizontalAlignment.Right;
			dtbInstandKostenProJahr.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
			dtbInstandKostenProJahr.TextAlign = HorizontalAlignment.Right;
			Maskeladen();
		}

		/// <summary>
		/// Copies every resource value into its field. tbKostenTS shows KostenTPMasch and
		/// tbKostenTA shows KostenTS, and DatenAusControl uses the same pairing, so a change to the
		/// mapping must be made in both places. Kostenobjekt must not be null here.
		/// </summary>
		private void Maskeladen()
		{
			// Set before the asset is assigned below, so that assignment does not trigger the
			// duplicate check against the resource's own asset.
			isLoading = true;
			ucKSTPicker.Kostenstelle = ressource.KST;
			tbKostenTS.Value = ressource.Kostenobjekt.KostenTPMasch;
			tbKostenTA.Value = ressource.Kostenobjekt.KostenTS;
			tbKostenFix.Value = ressource.Kostenobjekt.KostenFix;
			ucBenutzungZeitJahr.WertEinheit = ressource.LaufzeitTageProJahr;
			ucRüstzeitProTag.WertEinheit = ressource.RüstenStundenProTag;
			ucBearbeitungszeitProTag.WertEinheit = ressource.BearbeitenStundenProTag;
			ucFlächenbedarf.WertEinheit = ressource.FlächenBedarfQm;
			dtbStromverbrauchRüsten.Value = ressource.StromRüsten;
			dtbStromverbrauchBearbeiten.Value = ressource.StromBearbeiten;
			dtbSonstkostenProStundeRüsten.Value = ressource.SonstigeKostenStundeRüsten;
			dtbSonstkostenProStundeBearbeiten.Value = ressource.SonstigeKostenStundeBearbeiten;
			dtbSonstKostenProJahr.Value = ressource.SonstigeKostenJahr;
			dtbInstandKostenProJahr.Value = ressource.InstandhaltungKostenJahr;
			ucAnlagegut.Anlagengut = ressource.AnlagenGut;
			isLoading = false;
		}

		/// <summary>
		/// Sets Protected to the inverse of the flag on all fifteen input controls; the labels and
		/// group boxes are left unchanged.
		/// </summary>
		public void setEditable(bool editiermodus)
		{
			tbKostenTS.Protected = !editiermodus;
			tbKostenTA.Protected = !editiermodus;
			tbKostenFix.Protected = !editiermodus;
			ucAnlagegut.Protected = !editiermodus;
			ucKSTPicker.Protected = !editiermodus;
			ucRüstzeitProTag.Protected = !editiermodus;
			ucBearbeitungszeitProTag.Protected = !editiermodus;
			ucFlächenbedarf.Protected = !editiermodus;
			ucBenutzungZeitJahr.Protected = !editiermodus;
			dtbSonstKostenProJahr.Protected = !editiermodus;
			dtbInstandKostenProJahr.Protected = !editiermodus;
			dtbStromverbrauchRüsten.Protected = !editiermodus;
			dtbStromverbrauchBearbeiten.Protected = !editiermodus;
			dtbSonstkostenProStundeRüsten.Protected = !editiermodus;
			dtbSonstkostenProStundeBearbeiten.Protected = !editiermodus;
		}

		public void DatenAusControl()
		{
			// Validates the picker before its Kostenstelle is read, so text typed into it is
			// checked first.
			ucKSTPicker.Validate();
			ressource.KST = ucKSTPicker.Kostenstelle;
			// Creates a cost object when none exists, so the history entries and assignments below
			// have a target.
			if (ressource.Kostenobjekt == null)
			{
				ressource.Kostenobjekt = new Kostenobjekt();
			}
			// Each entry takes the old value and then the new one, so these entries must be added
			// before the assignments below overwrite the old values; in the reverse order every
			// entry would hold the same value twice.
			ressource.History.AddEntry(new HistoryCheckEntry(ressource.Kostenobjekt.KostenTPMasch, tbKostenTS.Value, MaschinenKonstanten.KOSTEN_TS_PROPNAME));
			ressource.History.AddEntry(new HistoryCheckEntry(ressource.Kostenobjekt.KostenTS, tbKostenTA.Value, MaschinenKonstanten.KOSTEN_TA_PROPNAME));
			ressource.History.AddEntry(new HistoryCheckEntry(ressource.Kostenobjekt.KostenFix, tbKostenFix.Value, MaschinenKonstanten.KOSTEN_FIX_PROPNAME));
			ressource.Kostenobjekt.KostenTPMasch = tbKostenTS.Value;
			ressource.Kostenobjekt.KostenTS = tbKostenTA.Value;
			ressource.Kostenobjekt.KostenFix = tbKostenFix.Value;
			ressource.LaufzeitTageProJahr = ucBenutzungZeitJahr.WertEinheit;
			ressource.RüstenStundenProTag = ucRüstzeitProTag.WertEinheit;
			ressource.BearbeitenStundenProTag = ucBearbeitungszeitProTag.WertEinheit;
			ressource.FlächenBedarfQm = ucFlächenbedarf.WertEinheit;
			ressource.StromRüsten = dtbStromverbrauchRüsten.Value;
			ressource.StromBearbeiten = dtbStromverbrauchBearbeiten.Value;
			ressource.SonstigeKostenStundeRüsten = dtbSonstkostenProStundeRüsten.Value;
			ressource.SonstigeKostenStundeBearbeiten = dtbSonstkostenProStundeBearbeiten.Value;
			ressource.SonstigeKostenJahr = dtbSonstKostenProJahr.Value;
			ressource.InstandhaltungKostenJahr = dtbInstandKostenProJahr.Value;
			ressource.AnlagenGut = ucAnlagegut.Anlagengut;
		}

		/// <summary>
		/// Fills only the fields. The resource changes when DatenAusControl runs later. The unit
		/// fields are set through Wert rather than WertEinheit. Fixed cost, cost center and asset
		/// are left unchanged.
		/// </summary>
		public void DatenÜbernehmen(RessourcenstundensatzrechnungFormular form)
		{
			RessourcenstundensatzWerte werte = form.Werte;
			// The form's Ta goes to tbKostenTA and Ts to tbKostenTS, the same pairing of fields
			// and rates that Maskeladen uses.
			tbKostenTA.Value = werte.Ta;
			tbKostenTS.Value = werte.Ts;
			ucBenutzungZeitJahr.Wert = werte.Laufzeit;
			ucRüstzeitProTag.Wert = werte.Rüstzeit;
			ucBearbeitungszeitProTag.Wert = werte.Bearbeitungszeit;
			dtbInstandKostenProJahr.Value = werte.InstandhaltungskostenProJahr;
			ucFlächenbedarf.Wert = werte.Flächenbedarf;
			dtbSonstKostenProJahr.Value = werte.SonstigeKostenProJahr;
			dtbStromverbrauchRüsten.Value = werte.StromverbrauchRüsten;
			dtbStromverbrauchBearbeiten.Value = werte.StromverbrauchBearbeiten;
			dtbSonstkostenProStundeRüsten.Value = werte.SonstigeKostenProStundeRüsten;
			dtbSonstkostenProStundeBearbeiten.Value = werte.SonstigeKostenProStundeBearbeiten;
		}

		/// <summary>
		/// Disposes the designer component container when disposing; the child controls are
		/// released by the base class.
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
		/// The sections are docked to the top and added in reverse order, because WinForms docks
		/// the last added control first; groupBox5 therefore ends up at the top, and gbAnlagengut
		/// fills the remaining space.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.tbKostenTS = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenTA = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbKostenFix = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbLaufzeit = new System.Windows.Forms.GroupBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucFlächenbedarf = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBearbeitungszeitProTag = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucRüstzeitProTag = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBenutzungZeitJahr = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbKostenFix = new System.Windows.Forms.GroupBox();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbInstandKostenProJahr = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbSonstKostenProJahr = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbKostenVarBearb = new System.Windows.Forms.GroupBox();
			this.label36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbStromverbrauchBearbeiten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbSonstkostenProStundeBearbeiten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbKostenVarRüst = new System.Windows.Forms.GroupBox();
			this.dtbSonstkostenProStundeRüsten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbStromverbrauchRüsten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.ucKSTPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbAnlagengut = new System.Windows.Forms.GroupBox();
			this.ucAnlagegut = new AnlagenBuchhaltung.AnlagenGüter.AnlagengutPicker();
			this.label37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox5.SuspendLayout();
			this.gbLaufzeit.SuspendLayout();
			this.gbKostenFix.SuspendLayout();
			this.panel1.SuspendLayout();
			this.gbKostenVarBearb.SuspendLayout();
			this.gbKostenVarRüst.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.gbAnlagengut.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.tbKostenTS);
			this.groupBox5.Controls.Add(this.label16);
			this.groupBox5.Controls.Add(this.label13);
			this.groupBox5.Controls.Add(this.label18);
			this.groupBox5.Controls.Add(this.label5);
			this.groupBox5.Controls.Add(this.label20);
			this.groupBox5.Controls.Add(this.tbKostenTA);
			this.groupBox5.Controls.Add(this.tbKostenFix);
			this.groupBox5.Controls.Add(this.label19);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox5.Location = new System.Drawing.Point(0, 0);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(593, 82);
			this.groupBox5.TabIndex = 1;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Minutenkostensätze";
			// 
			// tbKostenTS
			// 
			this.tbKostenTS.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenTS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbKostenTS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTS.Format = "";
			this.tbKostenTS.Location = new System.Drawing.Point(152, 16);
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
			this.tbKostenTS.Size = new System.Drawing.Size(72, 21);
			this.tbKostenTS.TabIndex = 1;
			this.tbKostenTS.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(498, 16);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(89, 20);
			this.label16.TabIndex = 38;
			this.label16.Text = "? pro Einsatz";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(307, 16);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(113, 20);
			this.label13.TabIndex = 37;
			this.label13.Text = "Fixe Kosten";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 48);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(141, 21);
			this.label18.TabIndex = 36;
			this.label18.Text = "Kosten Rüsten (TS)";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(226, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 21);
			this.label5.TabIndex = 35;
			this.label5.Text = "? pro Minute";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(227, 16);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(80, 20);
			this.label20.TabIndex = 34;
			this.label20.Text = "? pro Minute";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenTA
			// 
			this.tbKostenTA.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenTA.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbKostenTA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTA.Format = "";
			this.tbKostenTA.Location = new System.Drawing.Point(152, 48);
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
			this.tbKostenTA.Size = new System.Drawing.Size(72, 21);
			this.tbKostenTA.TabIndex = 2;
			this.tbKostenTA.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// tbKostenFix
			// 
			this.tbKostenFix.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenFix.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbKostenFix.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenFix.Format = "";
			this.tbKostenFix.Location = new System.Drawing.Point(423, 16);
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
			this.tbKostenFix.Size = new System.Drawing.Size(72, 21);
			this.tbKostenFix.TabIndex = 3;
			this.tbKostenFix.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 16);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(144, 20);
			this.label19.TabIndex = 33;
			this.label19.Text = "Kosten Bearbeiten (TMP)";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbLaufzeit
			// 
			this.gbLaufzeit.Controls.Add(this.zephirLabel1);
			this.gbLaufzeit.Controls.Add(this.zephirLabel2);
			this.gbLaufzeit.Controls.Add(this.zephirLabel3);
			this.gbLaufzeit.Controls.Add(this.ucFlächenbedarf);
			this.gbLaufzeit.Controls.Add(this.label28);
			this.gbLaufzeit.Controls.Add(this.ucBearbeitungszeitProTag);
			this.gbLaufzeit.Controls.Add(this.ucRüstzeitProTag);
			this.gbLaufzeit.Controls.Add(this.label27);
			this.gbLaufzeit.Controls.Add(this.label26);
			this.gbLaufzeit.Controls.Add(this.ucBenutzungZeitJahr);
			this.gbLaufzeit.Controls.Add(this.label25);
			this.gbLaufzeit.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbLaufzeit.Location = new System.Drawing.Point(0, 82);
			this.gbLaufzeit.Name = "gbLaufzeit";
			this.gbLaufzeit.Size = new System.Drawing.Size(593, 128);
			this.gbLaufzeit.TabIndex = 6;
			this.gbLaufzeit.TabStop = false;
			this.gbLaufzeit.Text = "Laufzeit und Flächenbedarf";
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(273, 88);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(72, 24);
			this.zephirLabel1.TabIndex = 41;
			this.zephirLabel1.Text = "pro Tag";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(273, 56);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(64, 24);
			this.zephirLabel2.TabIndex = 40;
			this.zephirLabel2.Text = "pro Tag";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Location = new System.Drawing.Point(273, 24);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(72, 24);
			this.zephirLabel3.TabIndex = 39;
			this.zephirLabel3.Text = "pro Jahr";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucFlächenbedarf
			// 
			this.ucFlächenbedarf.ComboboxProtected = false;
			this.ucFlächenbedarf.EinheitenListe = null;
			this.ucFlächenbedarf.Location = new System.Drawing.Point(400, 56);
			this.ucFlächenbedarf.Name = "ucFlächenbedarf";
			this.ucFlächenbedarf.Protected = false;
			this.ucFlächenbedarf.Size = new System.Drawing.Size(175, 24);
			this.ucFlächenbedarf.TabIndex = 7;
			this.ucFlächenbedarf.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucFlächenbedarf.TextboxProtected = false;
			this.ucFlächenbedarf.TextboxProtectedSperre = false;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(398, 33);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(177, 20);
			this.label28.TabIndex = 37;
			this.label28.Text = "Flächenbedarf";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBearbeitungszeitProTag
			// 
			this.ucBearbeitungszeitProTag.ComboboxProtected = false;
			this.ucBearbeitungszeitProTag.EinheitenListe = null;
			this.ucBearbeitungszeitProTag.Location = new System.Drawing.Point(152, 88);
			this.ucBearbeitungszeitProTag.Name = "ucBearbeitungszeitProTag";
			this.ucBearbeitungszeitProTag.Protected = false;
			this.ucBearbeitungszeitProTag.Size = new System.Drawing.Size(117, 24);
			this.ucBearbeitungszeitProTag.TabIndex = 6;
			this.ucBearbeitungszeitProTag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucBearbeitungszeitProTag.TextboxProtected = false;
			this.ucBearbeitungszeitProTag.TextboxProtectedSperre = false;
			// 
			// ucRüstzeitProTag
			// 
			this.ucRüstzeitProTag.ComboboxProtected = false;
			this.ucRüstzeitProTag.EinheitenListe = null;
			this.ucRüstzeitProTag.Location = new System.Drawing.Point(152, 56);
			this.ucRüstzeitProTag.Name = "ucRüstzeitProTag";
			this.ucRüstzeitProTag.Protected = false;
			this.ucRüstzeitProTag.Size = new System.Drawing.Size(117, 24);
			this.ucRüstzeitProTag.TabIndex = 5;
			this.ucRüstzeitProTag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucRüstzeitProTag.TextboxProtected = false;
			this.ucRüstzeitProTag.TextboxProtectedSperre = false;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 88);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(136, 24);
			this.label27.TabIndex = 34;
			this.label27.Text = "Ø Bearbeitungszeit";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(8, 56);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(136, 24);
			this.label26.TabIndex = 33;
			this.label26.Text = "Ø Rüstzeit";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBenutzungZeitJahr
			// 
			this.ucBenutzungZeitJahr.ComboboxProtected = false;
			this.ucBenutzungZeitJahr.EinheitenListe = null;
			this.ucBenutzungZeitJahr.Location = new System.Drawing.Point(152, 24);
			this.ucBenutzungZeitJahr.Name = "ucBenutzungZeitJahr";
			this.ucBenutzungZeitJahr.Protected = false;
			this.ucBenutzungZeitJahr.Size = new System.Drawing.Size(117, 24);
			this.ucBenutzungZeitJahr.TabIndex = 4;
			this.ucBenutzungZeitJahr.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucBenutzungZeitJahr.TextboxProtected = false;
			this.ucBenutzungZeitJahr.TextboxProtectedSperre = false;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 24);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(138, 24);
			this.label25.TabIndex = 31;
			this.label25.Text = "Ø Laufzeit";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbKostenFix
			// 
			this.gbKostenFix.Controls.Add(this.label30);
			this.gbKostenFix.Controls.Add(this.dtbInstandKostenProJahr);
			this.gbKostenFix.Controls.Add(this.label35);
			this.gbKostenFix.Controls.Add(this.label24);
			this.gbKostenFix.Controls.Add(this.dtbSonstKostenProJahr);
			this.gbKostenFix.Controls.Add(this.label29);
			this.gbKostenFix.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKostenFix.Location = new System.Drawing.Point(0, 210);
			this.gbKostenFix.Name = "gbKostenFix";
			this.gbKostenFix.Size = new System.Drawing.Size(593, 50);
			this.gbKostenFix.TabIndex = 7;
			this.gbKostenFix.TabStop = false;
			this.gbKostenFix.Text = "Fixe Kosten";
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(502, 13);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(87, 24);
			this.label30.TabIndex = 50;
			this.label30.Text = "? pro Jahr";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbInstandKostenProJahr
			// 
			this.dtbInstandKostenProJahr.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtbInstandKostenProJahr.Location = new System.Drawing.Point(427, 15);
			this.dtbInstandKostenProJahr.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.dtbInstandKostenProJahr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbInstandKostenProJahr.Name = "dtbInstandKostenProJahr";
			this.dtbInstandKostenProJahr.Size = new System.Drawing.Size(72, 21);
			this.dtbInstandKostenProJahr.TabIndex = 9;
			this.dtbInstandKostenProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(274, 14);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(150, 24);
			this.label35.TabIndex = 48;
			this.label35.Text = "Instandhaltungskosten";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 19);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(96, 21);
			this.label24.TabIndex = 47;
			this.label24.Text = "Sonstige Kosten";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbSonstKostenProJahr
			// 
			this.dtbSonstKostenProJahr.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtbSonstKostenProJahr.Location = new System.Drawing.Point(110, 16);
			this.dtbSonstKostenProJahr.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.dtbSonstKostenProJahr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbSonstKostenProJahr.Name = "dtbSonstKostenProJahr";
			this.dtbSonstKostenProJahr.Size = new System.Drawing.Size(72, 21);
			this.dtbSonstKostenProJahr.TabIndex = 8;
			this.dtbSonstKostenProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(185, 16);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(70, 21);
			this.label29.TabIndex = 47;
			this.label29.Text = "? pro Jahr";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbKostenVarBearb);
			this.panel1.Controls.Add(this.gbKostenVarRüst);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 260);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(593, 98);
			this.panel1.TabIndex = 8;
			// 
			// gbKostenVarBearb
			// 
			this.gbKostenVarBearb.Controls.Add(this.label36);
			this.gbKostenVarBearb.Controls.Add(this.dtbStromverbrauchBearbeiten);
			this.gbKostenVarBearb.Controls.Add(this.label34);
			this.gbKostenVarBearb.Controls.Add(this.dtbSonstkostenProStundeBearbeiten);
			this.gbKostenVarBearb.Controls.Add(this.label22);
			this.gbKostenVarBearb.Controls.Add(this.label23);
			this.gbKostenVarBearb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKostenVarBearb.Location = new System.Drawing.Point(306, 0);
			this.gbKostenVarBearb.Name = "gbKostenVarBearb";
			this.gbKostenVarBearb.Size = new System.Drawing.Size(287, 98);
			this.gbKostenVarBearb.TabIndex = 5;
			this.gbKostenVarBearb.TabStop = false;
			this.gbKostenVarBearb.Text = "Variable Kosten beim Bearbeiten";
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(5, 27);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(134, 24);
			this.label36.TabIndex = 39;
			this.label36.Text = "Ø Stromverbrauch";
			this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbStromverbrauchBearbeiten
			// 
			this.dtbStromverbrauchBearbeiten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtbStromverbrauchBearbeiten.Location = new System.Drawing.Point(142, 29);
			this.dtbStromverbrauchBearbeiten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.dtbStromverbrauchBearbeiten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbStromverbrauchBearbeiten.Name = "dtbStromverbrauchBearbeiten";
			this.dtbStromverbrauchBearbeiten.Size = new System.Drawing.Size(72, 21);
			this.dtbStromverbrauchBearbeiten.TabIndex = 12;
			this.dtbStromverbrauchBearbeiten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(217, 27);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(40, 24);
			this.label34.TabIndex = 44;
			this.label34.Text = "kW";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbSonstkostenProStundeBearbeiten
			// 
			this.dtbSonstkostenProStundeBearbeiten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtbSonstkostenProStundeBearbeiten.Location = new System.Drawing.Point(142, 61);
			this.dtbSonstkostenProStundeBearbeiten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.dtbSonstkostenProStundeBearbeiten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbSonstkostenProStundeBearbeiten.Name = "dtbSonstkostenProStundeBearbeiten";
			this.dtbSonstkostenProStundeBearbeiten.Size = new System.Drawing.Size(72, 21);
			this.dtbSonstkostenProStundeBearbeiten.TabIndex = 13;
			this.dtbSonstkostenProStundeBearbeiten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(5, 59);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(134, 24);
			this.label22.TabIndex = 47;
			this.label22.Text = "Sonstige Kosten";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(217, 59);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(68, 24);
			this.label23.TabIndex = 47;
			this.label23.Text = "? pro h";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbKostenVarRüst
			// 
			this.gbKostenVarRüst.Controls.Add(this.dtbSonstkostenProStundeRüsten);
			this.gbKostenVarRüst.Controls.Add(this.label32);
			this.gbKostenVarRüst.Controls.Add(this.label33);
			this.gbKostenVarRüst.Controls.Add(this.label31);
			this.gbKostenVarRüst.Controls.Add(this.dtbStromverbrauchRüsten);
			this.gbKostenVarRüst.Controls.Add(this.zephirLabel4);
			this.gbKostenVarRüst.Dock = System.Windows.Forms.DockStyle.Left;
			this.gbKostenVarRüst.Location = new System.Drawing.Point(0, 0);
			this.gbKostenVarRüst.Name = "gbKostenVarRüst";
			this.gbKostenVarRüst.Size = new System.Drawing.Size(306, 98);
			this.gbKostenVarRüst.TabIndex = 4;
			this.gbKostenVarRüst.TabStop = false;
			this.gbKostenVarRüst.Text = "Variable Kosten beim Rüsten";
			// 
			// dtbSonstkostenProStundeRüsten
			// 
			this.dtbSonstkostenProStundeRüsten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtbSonstkostenProStundeRüsten.Location = new System.Drawing.Point(152, 61);
			this.dtbSonstkostenProStundeRüsten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.dtbSonstkostenProStundeRüsten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbSonstkostenProStundeRüsten.Name = "dtbSonstkostenProStundeRüsten";
			this.dtbSonstkostenProStundeRüsten.Size = new System.Drawing.Size(72, 21);
			this.dtbSonstkostenProStundeRüsten.TabIndex = 11;
			this.dtbSonstkostenProStundeRüsten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(227, 27);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(40, 24);
			this.label32.TabIndex = 43;
			this.label32.Text = "kW";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(8, 59);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(138, 24);
			this.label33.TabIndex = 41;
			this.label33.Text = "Sonstige Kosten";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(8, 27);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(138, 24);
			this.label31.TabIndex = 39;
			this.label31.Text = "Ø Stromverbrauch";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbStromverbrauchRüsten
			// 
			this.dtbStromverbrauchRüsten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtbStromverbrauchRüsten.Location = new System.Drawing.Point(152, 29);
			this.dtbStromverbrauchRüsten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.dtbStromverbrauchRüsten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbStromverbrauchRüsten.Name = "dtbStromverbrauchRüsten";
			this.dtbStromverbrauchRüsten.Size = new System.Drawing.Size(72, 21);
			this.dtbStromverbrauchRüsten.TabIndex = 10;
			this.dtbStromverbrauchRüsten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.Location = new System.Drawing.Point(227, 59);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(73, 24);
			this.zephirLabel4.TabIndex = 46;
			this.zephirLabel4.Text = "? pro h";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.ucKSTPicker);
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox6.Location = new System.Drawing.Point(0, 358);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(593, 58);
			this.groupBox6.TabIndex = 9;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Kosten-Leistungsrechnung";
			// 
			// ucKSTPicker
			// 
			this.ucKSTPicker.KSTNummer = "";
			this.ucKSTPicker.KSTValidieren = true;
			this.ucKSTPicker.Location = new System.Drawing.Point(152, 24);
			this.ucKSTPicker.Name = "ucKSTPicker";
			this.ucKSTPicker.Size = new System.Drawing.Size(432, 21);
			this.ucKSTPicker.TabIndex = 14;
			this.ucKSTPicker.TextBoxVisible = true;
			this.ucKSTPicker.Typ = null;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 24);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(138, 23);
			this.label14.TabIndex = 19;
			this.label14.Text = "Kostenstelle";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbAnlagengut
			// 
			this.gbAnlagengut.Controls.Add(this.ucAnlagegut);
			this.gbAnlagengut.Controls.Add(this.label37);
			this.gbAnlagengut.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbAnlagengut.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.gbAnlagengut.Location = new System.Drawing.Point(0, 416);
			this.gbAnlagengut.Name = "gbAnlagengut";
			this.gbAnlagengut.Size = new System.Drawing.Size(593, 53);
			this.gbAnlagengut.TabIndex = 10;
			this.gbAnlagengut.TabStop = false;
			this.gbAnlagengut.Text = "Anlagengut";
			// 
			// ucAnlagegut
			// 
			this.ucAnlagegut.Anlagengut = null;
			this.ucAnlagegut.AnlagengutNummer = "";
			this.ucAnlagegut.Location = new System.Drawing.Point(152, 24);
			this.ucAnlagegut.Name = "ucAnlagegut";
			this.ucAnlagegut.Size = new System.Drawing.Size(432, 24);
			this.ucAnlagegut.TabIndex = 15;
			// 
			// label37
			// 
			this.label37.Location = new System.Drawing.Point(8, 23);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(136, 24);
			this.label37.TabIndex = 47;
			this.label37.Text = "Zugew. Anlagengut";
			this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RessourcenkostenControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbAnlagengut);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.gbKostenFix);
			this.Controls.Add(this.gbLaufzeit);
			this.Controls.Add(this.groupBox5);
			this.Name = "RessourcenkostenControl";
			this.Size = new System.Drawing.Size(593, 469);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.gbLaufzeit.ResumeLayout(false);
			this.gbKostenFix.ResumeLayout(false);
			this.gbKostenFix.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.gbKostenVarBearb.ResumeLayout(false);
			this.gbKostenVarBearb.PerformLayout();
			this.gbKostenVarRüst.ResumeLayout(false);
			this.gbKostenVarRüst.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.gbAnlagengut.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
