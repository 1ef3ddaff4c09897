using System.Windows.Forms;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;

namespace WaWi.Artikel.Gebindeverwaltung
{
	/// <summary>
	/// Bearbeitet die Zuordnung der Gebindeobjekte einer Gebindeposition zu den Objekten der verknüpften
	/// Artikelposition (Positionsdialog, "Gebindezuordnung bearbeiten"). Die Zuordnungen speichert das
	/// <see cref="GebindeObjekteZuordnungsControl"/> selbst; die Menge der Gebindeposition kann sich dabei ändern.
	/// </summary>
	public class GebindeAuswahlDialog : ZephirDialog
	{
		private GebindeObjekteZuordnungsControl ucGebindeObjekteZuordnung;
		private bool geschützt;

		/// <param name="ArtikelPosition">die mit der Gebindeposition verknüpfte Artikelposition</param>
		/// <param name="GebindePosition">die Gebindeposition (Gebindeträger)</param>
		/// <param name="Auswählbar">vom Positionsdialog false übergeben; was anhakbar ist, legt das Zuordnungscontrol fest</param>
		/// <param name="Zustand">Vor/Zurück des Belegdialogs; der Dialog blättert nicht</param>
		public GebindeAuswahlDialog(IArtikelPosition ArtikelPosition, IArtikelPosition GebindePosition, bool Auswählbar, BelegEditFormularBase.VorundZurückzuStände Zustand)
		{
			InitializeComponent();
			this.ucGebindeObjekteZuordnung.Init(ArtikelPosition, GebindePosition);
		}

		/// <summary>
		/// Abgeschlossene Belege: die Zuordnungen werden nur angezeigt.
		/// </summary>
		public bool Geschützt
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				ucGebindeObjekteZuordnung.Enabled = !value;
				buOK.Enabled = !value;
			}
		}

		private void InitializeComponent()
		{
			this.ucGebindeObjekteZuordnung = new GebindeObjekteZuordnungsControl();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ucGebindeObjekteZuordnung
			// 
			this.ucGebindeObjekteZuordnung.Dock = DockStyle.Fill;
			this.ucGebindeObjekteZuordnung.Name = "ucGebindeObjekteZuordnung";
			this.ucGebindeObjekteZuordnung.TabIndex = 1;
			// 
			// GebindeAuswahlDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(720, 480);
			this.Controls.Add(this.ucGebindeObjekteZuordnung);
			this.Name = "GebindeAuswahlDialog";
			this.Text = "Gebindezuordnung";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.ucGebindeObjekteZuordnung, 0);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
