using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormularModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Berichtsgenerator;

namespace WaWi.Berichtsgenerator
{
	/// <summary>
	/// Zeigt einen Bericht an (Berichtsgenerator > Anzeigen): die Datensätze, die seine Tabellen mit seinen
	/// Suchbedingungen liefern, mit allen Feldern seiner Tabellen (Querygenerator); Drucken gibt sie mit der
	/// Berichtsdefinition (BerichtsgeneratorForm.dsKonstrukt) an das Formular des Berichts.
	/// </summary>
	public class BerichtsAnzeigeForm : ZephirBaseForm2
	{
		private readonly BenutzerReport bericht;
		private DataTable ergebnis;
		private DataGridView dgErgebnis;

		public BerichtsAnzeigeForm(BenutzerReport Bericht, CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
			InitializeComponent();
			bericht = Bericht;
			if (User.Current == null)
				return;
			Text = Bericht.BezeichnungÜbersetzt;
			Neuladen();
		}

		/// <summary>
		/// Die angezeigten Datensätze (Spalten: die Kürzel der Felder).
		/// </summary>
		public DataTable Ergebnis
		{
			get { return ergebnis; }
		}

		/// <summary>
		/// Die Felder, die angezeigt werden: alle Felder der Tabellen des Berichts außer Binärdaten.
		/// </summary>
		protected virtual List<BoundBenutzerlistenFeld> Ergebnisfelder()
		{
			List<BoundBenutzerlistenFeld> felder = new List<BoundBenutzerlistenFeld>();
			foreach (TableJoin tj in bericht.TableJoins)
			{
				foreach (BenutzerlistenFeld f in BenutzerlistenFeld.ListBoundFields(tj))
				{
					BoundBenutzerlistenFeld b = f as BoundBenutzerlistenFeld;
					if (b != null && b.Typ != FeldTyp.Blob && b.Typ != FeldTyp.Kein)
						felder.Add(b);
				}
			}
			return felder;
		}

		protected override void Neuladen()
		{
			// temporäre Tabellen des Berichts werden dabei angelegt (Flags 1)
			Querygenerator q = new Querygenerator(bericht, Ergebnisfelder(), new List<string>(), 0, SortOrder.None, 1);
			ergebnis = User.Current.Datenbankverbindung.getResultReaderEx(q.QueryString).ToDataTable();
			ergebnis.TableName = "suche";
			dgErgebnis.DataSource = ergebnis;
		}

		protected override bool HatDatensatz
		{
			get { return ergebnis != null; }
		}

		protected override void Drucken()
		{
			DataSet ds = new DataSet("resultset");
			ds.Tables.Add(ergebnis.Copy());
			if (bericht.ReportdefinitionDrucken && BerichtsgeneratorForm.dsKonstrukt != null)
			{
				foreach (DataTable t in BerichtsgeneratorForm.dsKonstrukt.Tables)
					ds.Tables.Add(t.Copy());
			}
			IKernel kernel = KernelBase.CreateKernel(User.Current);
			kernel.QuickPrint(bericht.FormularID, null, null, false, true, null, ds, null, bericht.BezeichnungÜbersetzt);
		}

		private void InitializeComponent()
		{
			this.dgErgebnis = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dgErgebnis)).BeginInit();
			this.SuspendLayout();
			// 
			// dgErgebnis
			// 
			this.dgErgebnis.AllowUserToAddRows = false;
			this.dgErgebnis.AllowUserToDeleteRows = false;
			this.dgErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgErgebnis.Name = "dgErgebnis";
			this.dgErgebnis.ReadOnly = true;
			this.dgErgebnis.TabIndex = 0;
			// 
			// BerichtsAnzeigeForm
			// 
			this.ClientSize = new System.Drawing.Size(800, 500);
			this.Controls.Add(this.dgErgebnis);
			this.Controls.SetChildIndex(this.dgErgebnis, 0);
			this.Name = "BerichtsAnzeigeForm";
			((System.ComponentModel.ISupportInitialize)(this.dgErgebnis)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
