/*
 * Fills a details list view with one row per quantity tier of a Kalkulation. Each row shows total
 * and per-piece costs with and without surcharges, the cost split into material, wage, machine and
 * external-service parts, gross throughput time, gross and net per-piece times, and
 * factor-adjusted costs. The constructor builds the layout, assigns column types and picks up the
 * current user. Init then rebuilds all rows from the calculation's tier collection, stores each
 * tier in its row's Tag and sorts by quantity. Callers reach the rows and selection through
 * ActiveListView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	public class KalkulationStaffelErgebnisControl : WindowsControlLibrary.Base.ZephirUserControl
	{
		#region Elemente

		#region Variablen

		private Kalkulation kalkulation;
		private WindowsControlLibrary.Benutzerverwaltung.User user;

		#endregion

		#region Controls

		private System.ComponentModel.IContainer components;
		private ToolTip toolTip = new ToolTip();
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvStaffelung;
		private ColumnHeader chMengeKalkulierte;
		private ColumnHeader chKostenStückOhne;
		private ColumnHeader chKostenGesamtOhne;
		private ColumnHeader chKostenMaterialGesamtOhne;
		private ColumnHeader chKostenLohnGesamtOhne;
		private ColumnHeader chKostenMaschineGesamtOhne;
		private ColumnHeader chKostenFremdleistungGesamtOhne;
		private ColumnHeader chKostenStückMit;
		private ColumnHeader chKostenGesamtMit;
		private ColumnHeader chDurchlaufzeit;
		private ColumnHeader chStückzeit;
		private ColumnHeader chStückzeitN;
		private ColumnHeader chFaktor;
		private ColumnHeader chGesamtkostenmitFaktoren;
		private ColumnHeader chStückkostenmitFaktoren;
		#endregion

		#endregion

		/// <summary>
		/// Exposes the inner list so callers can read selected rows, whose Tag holds the
		/// KalkMengenStaffel shown in that row.
		/// </summary>
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get { return this.lvStaffelung; }
		}
		public KalkulationStaffelErgebnisControl()
		{
			InitializeComponent();
			this.SetColumnTypes();
			this.SetToolTip();

			// Init reads this.user.Mandant for the currency suffix of every cost cell, so
			// User.Current must already be set when the control is constructed.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
			{
				return;
			}
			this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// The types are matched to columns by position, so their order must follow the
		/// Columns.AddRange order in InitializeComponent, not the order of the field declarations.
		/// That gives nine Double cost columns, three Time columns (DLZ and both per-piece times),
		/// then Faktor and the two factored cost columns.
		/// </summary>
		private void SetColumnTypes()
		{
			this.lvStaffelung.SetColumnTypes(new WindowsControlLibrary.ZephirColumnTypes[]
			{
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Time,
				WindowsControlLibrary.ZephirColumnTypes.Time,
				WindowsControlLibrary.ZephirColumnTypes.Time,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double,
				WindowsControlLibrary.ZephirColumnTypes.Double
			});
		}

		private void SetToolTip()
		{
			this.toolTip.SetToolTip(this.lvStaffelung, WindowsControlLibrary.Globalization.Sprachtools.Translate("Mehrfachauswahl ist möglich"));
		}

		public void Init(Kalkulation kalkulation)
		{
			// The list is emptied before the null check, so Init(null) leaves an empty list but
			// keeps the previously stored kalkulation.
			this.lvStaffelung.Empty();
			if (kalkulation == null)
			{
				return;
			}
			this.kalkulation = kalkulation;
			// Read once outside the loop; only its price decimal-place setting is used, for the
			// neutral factor text.
			WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung ppsEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();

			foreach (KalkMengenStaffel staffel in this.kalkulation.KalkulationCollection)
			{
				// Pre-sizing the string array to the column count creates every subitem up front,
				// so each SubItems[column.Index] assignment below has a slot.
				ListViewItem item = new ListViewItem(new string[this.lvStaffelung.Columns.Count]);

				// Divisor for per-piece values. A tier starting at quantity 0 is treated as 1 so
				// the division cannot fail. For example, MengeAb 50 with Selbstkosten 200 gives 4
				// per piece, while MengeAb 0 shows per-piece equal to the total.
				decimal d = staffel.MengeAb.Wert == 0 ? 1 : staffel.MengeAb.Wert;

				item.SubItems[this.chMengeKalkulierte.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(staffel.MengeAb.Wert);

				// 4.1.3 - Sprachtools hinzugefügt
				item.SubItems[this.chKostenGesamtOhne.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.Selbstkosten), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				// Each cost cell appends the tenant currency's WKZ, falling back to Kurzbez when
				// WKZ is an empty string.
				item.SubItems[this.chKostenGesamtMit.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.SelbstkostenMitZuschlag), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				item.SubItems[this.chKostenStückOhne.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.Selbstkosten / d), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				item.SubItems[this.chKostenStückMit.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.SelbstkostenMitZuschlag / d), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				item.SubItems[this.chKostenMaterialGesamtOhne.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.GesamtKostenMaterial), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				item.SubItems[this.chKostenLohnGesamtOhne.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.GesamtKostenLohn), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				item.SubItems[this.chKostenMaschineGesamtOhne.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.GesamtKostenMaschine), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				item.SubItems[this.chKostenFremdleistungGesamtOhne.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.GesamtKostenFremdleistung), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);

				// A zero factor is shown as a neutral 1 with extra zeros to match the configured
				// price decimals. A setting of 2 gives "1,00", 3 gives "1,000", 4 gives "1,0000",
				// and any other value gives "1,0".
				item.SubItems[this.chFaktor.Index].Text = staffel.Faktor == 0 ? ("1,0" + (ppsEinrichtung.EinzelpreiseNKS_PPS == 2 ? "0" : ppsEinrichtung.EinzelpreiseNKS_PPS == 3 ? "00" : ppsEinrichtung.EinzelpreiseNKS_PPS == 4 ? "000" : "")) : staffel.Faktor.ToString();
				// A zero factor leaves the surcharged total unchanged; otherwise the total is
				// multiplied by the factor and formatted with NKSMinAnzeige, so 200 with factor
				// 1.5 shows 300.
				item.SubItems[this.chGesamtkostenmitFaktoren.Index].Text = staffel.Faktor == 0 ? WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.SelbstkostenMitZuschlag), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez) : WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.NKSMinAnzeige(staffel.SelbstkostenMitZuschlag * staffel.Faktor), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				// Per-piece with factor divides by the same divisor d before multiplying: 200 / 50
				// * 1.5 gives 6.
				item.SubItems[this.chStückkostenmitFaktoren.Index].Text = staffel.Faktor == 0 ? WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.SelbstkostenMitZuschlag / d), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez) : WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", WindowsControlLibrary.Misc.Format.EinzelpreisePPS(staffel.SelbstkostenMitZuschlag / d * staffel.Faktor), (this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
				// Wraps the gross throughput time in the unit with ID 11. The same object is
				// reused and changed below for the gross per-piece time, so it is built before the
				// DLZ cell is written.
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit we1 = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(staffel.GesamtDurchlaufzeit, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11));
				item.SubItems[this.chDurchlaufzeit.Index].Text = staffel.GesamtDurchlaufzeit > 0 ? WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(we1, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) : "-";
				// Requiring both values above zero avoids dividing by a zero quantity and shows
				// "-" when there is no time or no quantity.
				if (we1.Wert > 0 && staffel.MengeAb.Wert > 0)
				{
					// The external-service share is a fixed time per piece, so only the remaining
					// time is spread over the quantity. Total 100, external share 20 and quantity
					// 8 give (100 - 20) / 8 + 20 = 30.
					we1.Wert = (we1.Wert - staffel.DurchlaufzeitAnteilFL) / staffel.MengeAb.Wert + staffel.DurchlaufzeitAnteilFL;
					item.SubItems[this.chStückzeit.Index].Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(we1, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
				}
				else
				{
					item.SubItems[this.chStückzeit.Index].Text = "-";
				}

				// The net per-piece time divides the whole net throughput time by the quantity
				// without an external-service split: 60 over 10 pieces gives 6.
				we1 = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(staffel.GesamtDurchlaufzeitNetto, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11));
				if (we1.Wert > 0 && staffel.MengeAb.Wert > 0)
				{
					we1.Wert /= staffel.MengeAb.Wert;
					item.SubItems[this.chStückzeitN.Index].Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(we1, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
				}
				else
				{
					item.SubItems[this.chStückzeitN.Index].Text = "-";
				}

				item.Tag = staffel;
				this.lvStaffelung.Items.Add(item);
			}

			// The quantity column is typed Double, so rows sort by numeric tier quantity rather
			// than by text.
			this.lvStaffelung.SortBy(this.chMengeKalkulierte.Index, true);

		}

		/// <summary>
		/// Removes only the rows; the stored kalkulation stays until the next Init.
		/// </summary>
		public void Clear()
		{
			this.lvStaffelung.Items.Clear();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvStaffelung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chMengeKalkulierte = new System.Windows.Forms.ColumnHeader();
			this.chKostenStückOhne = new System.Windows.Forms.ColumnHeader();
			this.chKostenStückMit = new System.Windows.Forms.ColumnHeader();
			this.chKostenGesamtOhne = new System.Windows.Forms.ColumnHeader();
			this.chKostenGesamtMit = new System.Windows.Forms.ColumnHeader();
			this.chKostenMaterialGesamtOhne = new System.Windows.Forms.ColumnHeader();
			this.chKostenLohnGesamtOhne = new System.Windows.Forms.ColumnHeader();
			this.chKostenMaschineGesamtOhne = new System.Windows.Forms.ColumnHeader();
			this.chKostenFremdleistungGesamtOhne = new System.Windows.Forms.ColumnHeader();
			this.chDurchlaufzeit = new System.Windows.Forms.ColumnHeader();
			this.chStückzeit = new System.Windows.Forms.ColumnHeader();
			this.chStückzeitN = new System.Windows.Forms.ColumnHeader();
			this.chFaktor = new System.Windows.Forms.ColumnHeader();
			this.chGesamtkostenmitFaktoren = new System.Windows.Forms.ColumnHeader();
			this.chStückkostenmitFaktoren = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvStaffelung);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(816, 512);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "kalkulierte Staffeln";
			// 
			// lvStaffelung
			// 
			this.lvStaffelung.AllowColumnReorder = true;
			this.lvStaffelung.BackColor = System.Drawing.Color.Beige;
			this.lvStaffelung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMengeKalkulierte,
            this.chKostenStückOhne,
            this.chKostenStückMit,
            this.chKostenGesamtOhne,
            this.chKostenGesamtMit,
            this.chKostenMaterialGesamtOhne,
            this.chKostenLohnGesamtOhne,
            this.chKostenMaschineGesamtOhne,
            this.chKostenFremdleistungGesamtOhne,
            this.chDurchlaufzeit,
            this.chStückzeit,
            this.chStückzeitN,
            this.chFaktor,
            this.chStückkostenmitFaktoren,
            this.chGesamtkostenmitFaktoren});
			this.lvStaffelung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvStaffelung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvStaffelung.FullRowSelect = true;
			this.lvStaffelung.GridLines = true;
			this.lvStaffelung.HideSelection = false;
			this.lvStaffelung.Location = new System.Drawing.Point(3, 17);
			this.lvStaffelung.Name = "lvStaffelung";
			this.lvStaffelung.Protected = true;
			this.lvStaffelung.Size = new System.Drawing.Size(810, 492);
			this.lvStaffelung.TabIndex = 2;
			this.lvStaffelung.UseCompatibleStateImageBehavior = false;
			this.lvStaffelung.View = System.Windows.Forms.View.Details;
			// 
			// chMengeKalkulierte
			// 
			this.chMengeKalkulierte.Text = "Menge";
			this.chMengeKalkulierte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeKalkulierte.Width = 111;
			// 
			// chKostenStückOhne
			// 
			this.chKostenStückOhne.Text = "Stückkosten ohne Aufschläge";
			this.chKostenStückOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenStückOhne.Width = 164;
			// 
			// chKostenStückMit
			// 
			this.chKostenStückMit.Text = "Stückkosten mit Aufschlägen";
			this.chKostenStückMit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenStückMit.Width = 156;
			// 
			// chKostenGesamtOhne
			// 
			this.chKostenGesamtOhne.Text = "Gesamtkosten ohne Aufschläge";
			this.chKostenGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenGesamtOhne.Width = 160;
			// 
			// chKostenGesamtMit
			// 
			this.chKostenGesamtMit.Text = "Gesamtkosten mit Aufschlägen";
			this.chKostenGesamtMit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenGesamtMit.Width = 110;
			// 
			// chKostenMaterialGesamtOhne
			// 
			this.chKostenMaterialGesamtOhne.Text = "Materialgesamtkosten ohne Aufschläge";
			this.chKostenMaterialGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenMaterialGesamtOhne.Width = 139;
			// 
			// chKostenLohnGesamtOhne
			// 
			this.chKostenLohnGesamtOhne.Text = "Lohngesamtkosten ohne Aufschläge";
			this.chKostenLohnGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenLohnGesamtOhne.Width = 136;
			// 
			// chKostenMaschineGesamtOhne
			// 
			this.chKostenMaschineGesamtOhne.Text = "Maschinengesamtkosten ohne Aufschläge";
			this.chKostenMaschineGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenMaschineGesamtOhne.Width = 134;
			// 
			// chKostenFremdleistungGesamtOhne
			// 
			this.chKostenFremdleistungGesamtOhne.Text = "Fremdleistunggesamtkosten ohne Aufschläge";
			this.chKostenFremdleistungGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenFremdleistungGesamtOhne.Width = 111;
			// 
			// chDurchlaufzeit
			// 
			this.chDurchlaufzeit.Text = "DLZ brutto";
			this.chDurchlaufzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chStückzeit
			// 
			this.chStückzeit.Text = "Stückzeit brutto";
			this.chStückzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chStückzeitN
			// 
			this.chStückzeitN.Text = "Stückzeit netto";
			this.chStückzeitN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chFaktor
			// 
			this.chFaktor.Text = "Faktor";
			// 
			// chGesamtkostenmitFaktoren
			// 
			this.chGesamtkostenmitFaktoren.Text = "Gesamtkosten mit Faktoren";
			// 
			// chStückkostenmitFaktoren
			// 
			this.chStückkostenmitFaktoren.Text = "Stückkosten mit Faktoren";
			// 
			// KalkulationStaffelErgebnisControl
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "KalkulationStaffelErgebnisControl";
			this.Size = new System.Drawing.Size(816, 512);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
