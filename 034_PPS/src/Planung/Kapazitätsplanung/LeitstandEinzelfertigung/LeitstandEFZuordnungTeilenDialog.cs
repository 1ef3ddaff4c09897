/*
 * Lets the user split a time allocation into two parts at a chosen point, using three date pickers
 * (start, split point, end) and two duration fields for part 1 (start to split) and part 2 (split
 * to end). The Leave handler of each control brings the other controls back in line with it. A
 * duration edit moves start or end away from the fixed split point, a start or end edit shifts the
 * whole span and keeps both durations, and a split edit recomputes both durations. Handlers called
 * with a null sender skip UpdateUserControls, so durations set in code keep their unit. The caller
 * reads the result through Start, Ende and TeilenBei.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;

using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using System.Drawing;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public class LeitstandEFZuordnungTeilenDialog : ZephirDialog
	{
		#region components

		private Label label2;
		private Label label3;
		private Label label4;
		private ZephirDateTimePicker dtStart;
		private ZephirDateTimePicker dtTeilen;
		private ZephirDateTimePicker dtEnde;
		private Label label5;
		private Label label6;
		/// <summary>
		/// Duration of part 1, from dtStart to dtTeilen; ucTeil2 holds part 2, from dtTeilen to
		/// dtEnde.
		/// </summary>
		private EinheitenControl ucTeil1;
		private EinheitenControl ucTeil2;
		private System.Windows.Forms.GroupBox groupBox;
		#endregion

		/// <summary>
		/// Kept so that a cleared start or end picker can fall back to the allocation's own local
		/// start or end time.
		/// </summary>
		private LEFzuordnung lefz;
		private IContainer components;

		public LeitstandEFZuordnungTeilenDialog(LEFzuordnung lefz)
		{
			InitializeComponent();

			ucTeil1.EinheitKategorie = EinheitKategorie.Zeit;
			ucTeil2.EinheitKategorie = EinheitKategorie.Zeit;

			if (lefz != null)
			{
				this.lefz = lefz;
				// Appends the allocation's reference, name and processing type to the dialog
				// title.
				Text += " - " + lefz.RefBez + " - " + lefz.Bezeichnung + " (" + lefz.BearbTypToString + ")";
				dtEnde.Value = lefz.EndeZeitUTC.ToLocalTime();
				dtStart.Value = lefz.StartZeitUTC.ToLocalTime();
				// The split point starts at the midpoint, so both parts begin equally long.
				dtTeilen.Value = dtStart.Value.AddMinutes((dtEnde.Value - dtStart.Value).TotalMinutes / 2.0);
				DateTime utcTeilen = dtTeilen.Value.ToUniversalTime();
				decimal teil1Days = (decimal)(utcTeilen - dtStart.Value.ToUniversalTime()).TotalDays;
				decimal teil2Days = (decimal)(dtEnde.Value.ToUniversalTime() - dtTeilen.Value.ToUniversalTime()).TotalDays;
				// Picks a display unit from the length of part 1. Zero or more than one day stays
				// in days (ID 14). At least one hour after rounding to four decimals uses hours
				// (13). Anything shorter uses minutes (12). Example: a 4 h allocation gives 2 h,
				// or about 0.083 days, so the fields show 2 hours. A 1 h allocation gives 0.5 h,
				// so they show 30 minutes.
				if (teil1Days == 0 || teil1Days > 1)
				{
					ucTeil1.WertEinheit = new WertEinheit(teil1Days, EinheitenTabelle.GetEinheitByID(14));
					ucTeil2.WertEinheit = new WertEinheit(teil2Days, EinheitenTabelle.GetEinheitByID(14));
				}
				else if (Math.Round(teil1Days * 24, 4) >= 1)
				{
					ucTeil1.WertEinheit = new WertEinheit(teil1Days * 24, EinheitenTabelle.GetEinheitByID(13));
					ucTeil2.WertEinheit = new WertEinheit(teil2Days * 24, EinheitenTabelle.GetEinheitByID(13));
				}
				else
				{
					ucTeil1.WertEinheit = new WertEinheit(teil1Days * 24 * 60, EinheitenTabelle.GetEinheitByID(12));
					ucTeil2.WertEinheit = new WertEinheit(teil2Days * 24 * 60, EinheitenTabelle.GetEinheitByID(12));
				}

				// Recomputes start from the split point and part 1, then end from part 2, which
				// rounds both durations to whole minutes and applies the date limits.
				ucTeil1_Leave(null, null);
				ucTeil2_Leave(null, null);
			}

			if (HandBuchTyp != HandBuchTyp.PETIPENNER)
				HandBuchTyp = HandBuchTyp.PETIPENNER;
		}
		#region events


		private void dtEnde_Leave(object sender, EventArgs e)
		{
			// An emptied end picker falls back to the allocation's original end.
			if (dtEnde.ZephirValue == null)
				dtEnde.Value = lefz.EndeZeitUTC.ToLocalTime();

			// Both durations are read in minutes (unit ID 12), and a duration without a value or
			// unit counts as 0.
			double dRunden1 = ucTeil1.WertEinheit != null && ucTeil1.WertEinheit.AktEinheit != null ? (double)ucTeil1.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert : 0;
			double dRunden2 = ucTeil2.WertEinheit != null && ucTeil2.WertEinheit.AktEinheit != null ? (double)ucTeil2.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert : 0;

			if (dtEnde.Value > LeitstandEF.MAXDATE)
				dtEnde.Value = LeitstandEF.MAXDATE;

			// End may not come earlier than MINDATE plus both durations, so the start computed
			// below cannot fall before MINDATE.
			if (dtEnde.Value < LeitstandEF.MINDATE.AddMinutes(dRunden1 + dRunden2))
				dtEnde.Value = LeitstandEF.MINDATE.AddMinutes(dRunden1 + dRunden2);

			// Works backwards from the end and keeps the durations. Example: part 1 = 90 min, part
			// 2 = 30 min, end 12:00 gives a split at 11:30 and a start at 10:00.
			dtTeilen.Value = dtEnde.Value.AddMinutes(Math.Round(-dRunden2));
			dtStart.Value = dtTeilen.Value.AddMinutes(Math.Round(-dRunden1));

			if (sender != null)
				UpdateUserControls();
		}

		private void dtTeilen_Leave(object sender, EventArgs e)
		{
			// An emptied split picker goes back to the midpoint of start and end.
			if (dtTeilen.ZephirValue == null)
				dtTeilen.Value = dtStart.Value.AddMinutes((dtEnde.Value - dtStart.Value).TotalMinutes / 2.0);

			// For a span of one minute or less the split sits on the end, so part 2 is zero.
			// Otherwise the split is held inside the span, at least one minute away from the end
			// and then from the start.
			if (dtEnde.Value <= dtStart.Value.AddMinutes(1))
			{
				dtTeilen.Value = dtEnde.Value;
			}
			else
			{
				if (dtEnde.Value <= dtTeilen.Value)
					dtTeilen.Value = dtEnde.Value.AddMinutes(-1);
				if (dtStart.Value >= dtTeilen.Value)
					dtTeilen.Value = dtStart.Value.AddMinutes(1);
			}

			// Both parts are measured in seconds (ID 11, filled from TotalSeconds) and then shown
			// in whatever unit each field already uses.
			WertEinheit w = new WertEinheit((decimal)(dtTeilen.Value - dtStart.Value).TotalSeconds, EinheitenTabelle.GetEinheitByID(11));
			WertEinheit w2 = new WertEinheit((decimal)(dtEnde.Value - dtTeilen.Value).TotalSeconds, EinheitenTabelle.GetEinheitByID(11));
			w.ConvertTo(ucTeil1.WertEinheit.AktEinheit);
			w2.ConvertTo(ucTeil2.WertEinheit.AktEinheit);
			ucTeil1.WertEinheit = w;
			ucTeil2.WertEinheit = w2;

			if (sender != null)
				UpdateUserControls();
		}
		private void dtStart_Leave(object sender, EventArgs e)
		{
			if (dtStart.ZephirValue == null)
				dtStart.Value = lefz.StartZeitUTC.ToLocalTime();

			double dRunden1 = ucTeil1.WertEinheit != null && ucTeil1.WertEinheit.AktEinheit != null ? (double)ucTeil1.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert : 0;
			double dRunden2 = ucTeil2.WertEinheit != null && ucTeil2.WertEinheit.AktEinheit != null ? (double)ucTeil2.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert : 0;

			// Start is capped so that start plus both durations stays within MAXDATE.
			if (dtStart.Value > LeitstandEF.MAXDATE.AddMinutes(-dRunden1 - dRunden2))
				dtStart.Value = LeitstandEF.MAXDATE.AddMinutes(-dRunden1 - dRunden2);

			if (dtStart.Value < LeitstandEF.MINDATE)
				dtStart.Value = LeitstandEF.MINDATE;

			// The split and end follow from the start, with each duration rounded to whole
			// minutes.
			dtTeilen.Value = dtStart.Value.AddMinutes(Math.Round(dRunden1));
			dtEnde.Value = dtTeilen.Value.AddMinutes(Math.Round(dRunden2));

			if (sender != null)
				UpdateUserControls();
		}
		#endregion


		#region methods

		/// <summary>
		/// Recomputes both durations from the pickers and keeps each field's current unit. ID 13 is
		/// filled in hours, 12 in minutes and 11 in seconds, and any other or missing unit falls
		/// back to days (14). The differences are taken in UTC, so a daylight-saving change counts
		/// as elapsed time.
		/// </summary>
		private void UpdateUserControls()
		{
			if (ucTeil1.WertEinheit == null || ucTeil1.WertEinheit.AktEinheit == null || (ucTeil1.WertEinheit.AktEinheit.ID != 13 && ucTeil1.WertEinheit.AktEinheit.ID != 12 && ucTeil1.WertEinheit.AktEinheit.ID != 11))
				ucTeil1.WertEinheit = new WertEinheit((decimal)(dtTeilen.Value.ToUniversalTime() - dtStart.Value.ToUniversalTime()).TotalDays, EinheitenTabelle.GetEinheitByID(14));
			else if (ucTeil1.WertEinheit.AktEinheit.ID == 13)
				ucTeil1.WertEinheit = new WertEinheit((decimal)(dtTeilen.Value.ToUniversalTime() - dtStart.Value.ToUniversalTime()).TotalHours, EinheitenTabelle.GetEinheitByID(13));
			else if (ucTeil1.WertEinheit.AktEinheit.ID == 12)
				ucTeil1.WertEinheit = new WertEinheit((decimal)(dtTeilen.Value.ToUniversalTime() - dtStart.Value.ToUniversalTime()).TotalMinutes, EinheitenTabelle.GetEinheitByID(12));
			else
				ucTeil1.WertEinheit = new WertEinheit((decimal)(dtTeilen.Value.ToUniversalTime() - dtStart.Value.ToUniversalTime()).TotalSeconds, EinheitenTabelle.GetEinheitByID(11));

			if (ucTeil2.WertEinheit == null || ucTeil2.WertEinheit.AktEinheit == null || (ucTeil2.WertEinheit.AktEinheit.ID != 13 && ucTeil2.WertEinheit.AktEinheit.ID != 12 && ucTeil2.WertEinheit.AktEinheit.ID != 11))
				ucTeil2.WertEinheit = new WertEinheit((decimal)(dtEnde.Value.ToUniversalTime() - dtTeilen.Value.ToUniversalTime()).TotalDays, EinheitenTabelle.GetEinheitByID(14));
			else if (ucTeil2.WertEinheit.AktEinheit.ID == 13)
				ucTeil2.WertEinheit = new WertEinheit((decimal)(dtEnde.Value.ToUniversalTime() - dtTeilen.Value.ToUniversalTime()).TotalHours, EinheitenTabelle.GetEinheitByID(13));
			else if (ucTeil2.WertEinheit.AktEinheit.ID == 12)
				ucTeil2.WertEinheit = new WertEinheit((decimal)(dtEnde.Value.ToUniversalTime() - dtTeilen.Value.ToUniversalTime()).TotalMinutes, EinheitenTabelle.GetEinheitByID(12));
			else
				ucTeil2.WertEinheit = new WertEinheit((decimal)(dtEnde.Value.ToUniversalTime() - dtTeilen.Value.ToUniversalTime()).TotalSeconds, EinheitenTabelle.GetEinheitByID(11));
		}

		private void ucTeil1_Leave(object sender, EventArgs e)
		{
			// An empty part 1 duration becomes 1 minute.
			if (ucTeil1.WertEinheit == null)
				ucTeil1.WertEinheit = new WertEinheit(1, EinheitenTabelle.GetEinheitByID(12));

			WertEinheit w = ucTeil1.WertEinheit.GetConverted(EinheitenTabelle.GetEinheitByID(12));
			// Editing part 1 moves the start and keeps the split point in place.
			dtStart.Value = dtTeilen.Value.AddMinutes(0 - (double)w.Wert);

			// The null sender normalises and clamps start, split and end but leaves the user's
			// value and unit in the duration field.
			dtStart_Leave(null, null);
		}

		private void ucTeil2_Leave(object sender, EventArgs e)
		{
			if (ucTeil2.WertEinheit == null)
				ucTeil2.WertEinheit = new WertEinheit(1, EinheitenTabelle.GetEinheitByID(12));

			WertEinheit w = ucTeil2.WertEinheit.GetConverted(EinheitenTabelle.GetEinheitByID(12));
			// Editing part 2 moves the end from the split point, and dtEnde_Leave then clamps it.
			dtEnde.Value = dtTeilen.Value.AddMinutes((double)w.Wert);

			dtEnde_Leave(null, null);
		}


		#endregion

		#region properties

		/// <summary>
		/// These are local times as shown in the pickers. Callers comparing them with the
		/// allocation's UTC times must convert them first.
		/// </summary>
		public System.DateTime Start { get { return dtStart.Value; } }
		public System.DateTime Ende { get { return dtEnde.Value; } }
		public System.DateTime TeilenBei { get { return dtTeilen.Value; } }

		#endregion

		#region other

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// All synchronisation runs through the Leave handlers wired here. Values set in code
		/// trigger no recalculation until a control loses focus or a handler is called directly.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.dtStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.dtTeilen = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.dtEnde = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.ucTeil1 = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucTeil2 = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(46, 15);
			this.label2.TabIndex = 1002;
			this.label2.Text = "Beginn";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(36, 15);
			this.label3.TabIndex = 1003;
			this.label3.Text = "Ende";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 43);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(57, 15);
			this.label4.TabIndex = 1004;
			this.label4.Text = "teilen bei";
			// 
			// dtStart
			// 
			this.dtStart.Algorithmus = 0;
			this.dtStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtStart.LeftAllign = false;
			this.dtStart.Location = new System.Drawing.Point(88, 12);
			this.dtStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtStart.Name = "dtStart";
			this.dtStart.Protected = false;
			this.dtStart.Size = new System.Drawing.Size(136, 20);
			this.dtStart.TabIndex = 1005;
			this.dtStart.TopAllign = false;
			this.dtStart.Leave += new System.EventHandler(this.dtStart_Leave);
			// 
			// dtTeilen
			// 
			this.dtTeilen.Algorithmus = 0;
			this.dtTeilen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtTeilen.LeftAllign = false;
			this.dtTeilen.Location = new System.Drawing.Point(88, 40);
			this.dtTeilen.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtTeilen.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtTeilen.Name = "dtTeilen";
			this.dtTeilen.Protected = false;
			this.dtTeilen.Size = new System.Drawing.Size(136, 20);
			this.dtTeilen.TabIndex = 1006;
			this.dtTeilen.TopAllign = false;
			this.dtTeilen.Leave += new System.EventHandler(this.dtTeilen_Leave);
			// 
			// dtEnde
			// 
			this.dtEnde.Algorithmus = 0;
			this.dtEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtEnde.LeftAllign = false;
			this.dtEnde.Location = new System.Drawing.Point(88, 68);
			this.dtEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtEnde.Name = "dtEnde";
			this.dtEnde.Protected = false;
			this.dtEnde.Size = new System.Drawing.Size(136, 20);
			this.dtEnde.TabIndex = 1007;
			this.dtEnde.TopAllign = false;
			this.dtEnde.Leave += new System.EventHandler(this.dtEnde_Leave);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(248, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(90, 15);
			this.label5.TabIndex = 1008;
			this.label5.Text = "Bruttozeit Teil 1";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(248, 68);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(90, 15);
			this.label6.TabIndex = 1010;
			this.label6.Text = "Bruttozeit Teil 2";
			// 
			// ucTeil1
			// 
			this.ucTeil1.ComboboxProtected = false;
			this.ucTeil1.EinheitenListe = null;
			this.ucTeil1.Location = new System.Drawing.Point(348, 12);
			this.ucTeil1.Name = "ucTeil1";
			this.ucTeil1.Protected = false;
			this.ucTeil1.Size = new System.Drawing.Size(136, 24);
			this.ucTeil1.TabIndex = 1015;
			this.ucTeil1.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucTeil1.TextboxProtected = false;
			this.ucTeil1.TextboxProtectedSperre = false;
			this.ucTeil1.Leave += new System.EventHandler(this.ucTeil1_Leave);
			// 
			// ucTeil2
			// 
			this.ucTeil2.ComboboxProtected = false;
			this.ucTeil2.EinheitenListe = null;
			this.ucTeil2.Location = new System.Drawing.Point(348, 64);
			this.ucTeil2.Name = "ucTeil2";
			this.ucTeil2.Protected = false;
			this.ucTeil2.Size = new System.Drawing.Size(136, 24);
			this.ucTeil2.TabIndex = 1016;
			this.ucTeil2.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucTeil2.TextboxProtected = false;
			this.ucTeil2.TextboxProtectedSperre = false;
			this.ucTeil2.Leave += new System.EventHandler(this.ucTeil2_Leave);
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.dtStart);
			this.groupBox.Controls.Add(this.ucTeil2);
			this.groupBox.Controls.Add(this.label2);
			this.groupBox.Controls.Add(this.ucTeil1);
			this.groupBox.Controls.Add(this.label3);
			this.groupBox.Controls.Add(this.label6);
			this.groupBox.Controls.Add(this.label4);
			this.groupBox.Controls.Add(this.label5);
			this.groupBox.Controls.Add(this.dtTeilen);
			this.groupBox.Controls.Add(this.dtEnde);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(492, 96);
			this.groupBox.TabIndex = 1017;
			this.groupBox.TabStop = false;
			// 
			// LeitstandEFZuordnungTeilenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(496, 139);
			this.Controls.Add(this.groupBox);
			this.Name = "LeitstandEFZuordnungTeilenDialog";
			this.Text = "Zuordnung teilen";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
