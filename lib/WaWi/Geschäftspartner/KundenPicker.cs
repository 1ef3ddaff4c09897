using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner;

/// <summary>
/// Kundenauswahl nach dem Muster des LieferantenPicker: das Nummernfeld lädt den Kunden, der Suchknopf öffnet das
/// KundenFormular, das Bezeichnungsfeld zeigt FirmBez1.
/// </summary>
public class KundenPicker : BasePicker
{
	private Kunden _kunde;

	private IContainer components;

	private WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner;

	/// <summary>
	/// Die Suche verlangt die Wahl eines Ansprechpartners (an das KundenFormular weitergegeben).
	/// </summary>
	public bool AnsprechpartnerPflicht { get; set; }

	/// <summary>
	/// Eine eingegebene Nummer, zu der kein Kunde steht, wird gemeldet und bleibt zur Korrektur stehen.
	/// </summary>
	public bool KundeValidieren { get; set; } = true;

	public KundenPicker()
		: base(true)
	{
		InitializeComponent();
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Kunden Kunde
	{
		get
		{
			return _kunde;
		}
		set
		{
			_kunde = value;
			OnAuswahlGeändert();
			if (value == null)
			{
				tbNummer.Text = "";
				tbBezeichnung.Text = "";
				return;
			}
			tbNummer.Text = value.Nummer.ToString();
			tbBezeichnung.Text = value.FirmBez1;
		}
	}

	/// <summary>
	/// -1 heißt kein Kunde (in beide Richtungen); jeder andere Wert lädt den Kunden über seine ID.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int KundenID
	{
		get
		{
			if (_kunde != null)
			{
				return _kunde.ID;
			}
			return -1;
		}
		set
		{
			Kunde = value == -1 ? null : new Kunden(value);
		}
	}

	/// <summary>
	/// Die Kundennummer als Text; "" leert die Auswahl, eine Zahl lädt den Kunden über seine Nummer.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string KundenNummer
	{
		get
		{
			return _kunde != null ? _kunde.Nummer.ToString() : "";
		}
		set
		{
			SetKundenNummer(value == null || value == "" ? 0 : int.Parse(value));
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansprechpartner => ansprechpartner;

	private void SetKundenNummer(int Nummer)
	{
		if (Nummer == 0)
		{
			Kunde = null;
			return;
		}
		Kunde = Kunden.KundeLaden(Nummer);
	}

	protected override bool Suchen()
	{
		using KundenFormular kundenFormular = new KundenFormular(true, tbNummer.Text);
		kundenFormular.AnsprechpartnerPflicht = AnsprechpartnerPflicht;
		kundenFormular.ucSuchPanel.ShowDialogOffen = true;
		if (kundenFormular.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
		{
			Kunde = kundenFormular.AusgewählterKunde;
			ansprechpartner = kundenFormular.AusgewählterAnsprechpartner;
		}
		return true;
	}

	protected override void PickerValidating()
	{
		if (tbNummer.Text == "")
		{
			SetKundenNummer(0);
			return;
		}
		try
		{
			SetKundenNummer(int.Parse(tbNummer.Text));
		}
		catch (ApplicationException) when (KundeValidieren)
		{
			// KundeLaden lädt für eine unbekannte Nummer den Kunden -1, dessen Laden wirft ("Der Kunde konnte nicht gefunden
			// werden"): die eigene Meldung, und die Nummer bleibt mit dem Fokus zur Korrektur stehen (die Basis bricht ab)
			_kunde = null;
			MessageBox.Show(this, Sprachtools.Translate("Der Kunde ist nicht vorhanden!"));
			throw;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		((ISupportInitialize)error).BeginInit();
		SuspendLayout();
		buSuchen.Size = new Size(19, 20);
		tbBezeichnung.Size = new Size(155, 21);
		Name = "KundenPicker";
		Size = new Size(224, 20);
		((ISupportInitialize)error).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
