using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Die Steuerelemente der Detailseite der Belegübersicht, die Einkaufs- und Verkaufsbelegeformular in ihrem
	/// InitializeComponent einrichten (Typen wie im Bearbeitungsformular): Karteireiter mit Kopfdaten (Allgemein),
	/// Status (groupBox3) und Positionen, Menüpunkte und Knöpfe der Werkzeugleiste.
	/// </summary>
	public partial class BelegeFormularBase
	{
		protected ZephirTabControl tcFormular;
		protected TabPage tabPage1;
		protected GroupBox grpAllgemein;
		protected GroupBox groupBox3;
		protected GroupBox gbPositionen;
		protected BelegPositionenListView lvPositionen;
		protected ImageList imageList2;
		protected ZephirLabel label3;
		protected ZephirLabel label4;
		protected ZephirLabel label8;
		protected ZephirLabel lbGeschäftspartner;
		protected ZephirLabel zephirLabel1;
		protected ZephirLabel zephirLabel2;
		protected ZephirTextBox tbBelegnummer2;
		protected ZephirTextBox tbLieferant;
		protected DecimalTextBox tbBelegRabatt;
		protected DecimalTextBox tbEnergieZuschlag;
		protected ZephirComboBox cobBruttoNetto;
		protected ZephirCheckBox cbArchiv;
		protected ZephirCheckBox cbVersendet;
		protected ZephirCheckBox cbWareErhalten;
		protected ZephirCheckBox cbVerbucht;
		protected ZephirCheckBox cbRechnungErhalten;
		protected ZephirCheckBox cbDATEVausgelagert;
		protected ZephirCheckBox cbBezahlt;
		protected ZephirCheckBox cbBestätigt;
		protected Button buMengeGleichRestmenge;
		protected ToolStripMenuItem miExportXML;
		protected ToolStripMenuItem miImportXML;
		protected ToolStripMenuItem miVorbelege;
		protected ToolStripMenuItem miAbschließen;
		protected ToolStripButton tsÜbernehmen;
		protected ToolStripSplitButton tsNeuDropDown;

		/// <summary>
		/// Legt die Steuerelemente an und ordnet sie: der Karteireiter füllt die Detailseite, auf seiner ersten Seite
		/// Kopfdaten, Status und Positionen; Übernehmen und Neu stehen in der Werkzeugleiste.
		/// </summary>
		private void SteuerelementeAnlegen()
		{
			tcFormular = new ZephirTabControl();
			tabPage1 = new TabPage();
			grpAllgemein = new GroupBox();
			groupBox3 = new GroupBox();
			gbPositionen = new GroupBox();
			lvPositionen = new BelegPositionenListView();
			imageList2 = new ImageList();
			label3 = new ZephirLabel();
			label4 = new ZephirLabel();
			label8 = new ZephirLabel();
			lbGeschäftspartner = new ZephirLabel();
			zephirLabel1 = new ZephirLabel();
			zephirLabel2 = new ZephirLabel();
			tbBelegnummer2 = new ZephirTextBox();
			tbLieferant = new ZephirTextBox();
			tbBelegRabatt = new DecimalTextBox();
			tbEnergieZuschlag = new DecimalTextBox();
			cobBruttoNetto = new ZephirComboBox();
			cbArchiv = new ZephirCheckBox();
			cbVersendet = new ZephirCheckBox();
			cbWareErhalten = new ZephirCheckBox();
			cbVerbucht = new ZephirCheckBox();
			cbRechnungErhalten = new ZephirCheckBox();
			cbDATEVausgelagert = new ZephirCheckBox();
			cbBezahlt = new ZephirCheckBox();
			cbBestätigt = new ZephirCheckBox();
			buMengeGleichRestmenge = new Button();
			buMengeGleichRestmenge.Text = "Menge = Restmenge";
			buMengeGleichRestmenge.AutoSize = true;
			miExportXML = new ToolStripMenuItem();
			miImportXML = new ToolStripMenuItem();
			miVorbelege = new ToolStripMenuItem("Belegstruktur anzeigen");
			miAbschließen = new ToolStripMenuItem("Beleg abschließen");
			tsÜbernehmen = new ToolStripButton("Übernehmen");
			tsNeuDropDown = new ToolStripSplitButton("Neu");

			grpAllgemein.Controls.AddRange(new Control[] { label3, label4, label8, lbGeschäftspartner, zephirLabel1, zephirLabel2, tbBelegnummer2, tbLieferant, tbBelegRabatt, tbEnergieZuschlag, cobBruttoNetto });
			groupBox3.Controls.AddRange(new Control[] { cbArchiv, cbVersendet, cbWareErhalten, cbVerbucht, cbRechnungErhalten, cbDATEVausgelagert, cbBezahlt, cbBestätigt });
			gbPositionen.Controls.AddRange(new Control[] { buMengeGleichRestmenge, lvPositionen });
			tabPage1.Controls.AddRange(new Control[] { gbPositionen, groupBox3, grpAllgemein });
			tcFormular.Controls.Add(tabPage1);
			tcFormular.Dock = DockStyle.Fill;
			panelDetails.Controls.Add(tcFormular);
			panelDetails.Dock = DockStyle.Fill;
			if (toolStripBase != null)
				toolStripBase.Items.AddRange(new ToolStripItem[] { tsNeuDropDown, tsÜbernehmen });
		}
	}
}
