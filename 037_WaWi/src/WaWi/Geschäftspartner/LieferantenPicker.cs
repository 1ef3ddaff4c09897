/*
 * Provides a picker control that holds one selected supplier. Typing a number and leaving the
 * field looks the supplier up, while the search button opens a LieferantenFormular dialog filtered
 * by Typ. Every route to a selection ends in the Lieferant setter, which rejects the default
 * business partner, raises the change notification and refreshes the number box, the name box and
 * the widths. The contact properties (Email, Fax, Tel and so on) read from the stored supplier and
 * return an empty string or null when none is set. The last search dialog is kept so
 * GetAnsprechpartner and OnAnspVorauswahl can read its selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using Fenvito.Personen;

namespace WaWi.Geschäftspartner;

public class LieferantenPicker : BasePicker, ILieferantenPicker
{
	private Lieferant _lieferant;

	private IContainer components;

	/// <summary>
	/// Supplier type passed to the search dialog; it starts as Beides.
	/// </summary>
	private FiBuModul.Base.LieferantenTyp typ = FiBuModul.Base.LieferantenTyp.Beides;

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public FiBuModul.Base.LieferantenTyp Typ
	{
		get
		{
			return typ;
		}
		set
		{
			if (value != null)
			{
				typ = value;
			}
		}
	}

	/// <summary>
	/// When true, cancelling the search dialog clears both text boxes, but the stored supplier
	/// itself stays unchanged.
	/// </summary>
	public bool DeleteOnCancel = true;

	private WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner;

	private LieferantenFormular lieferantenFormular;

	/// <summary>
	/// Set by Suchen as soon as the dialog opens, whatever its result, and never reset in this
	/// class; it is read through auswahlGeändert().
	/// </summary>
	private bool auswahlGeandert;

	public LieferantenPicker()
		: base(true)
	{
		InitializeComponent();
		_ = User.Current;
	}

	public Anschrift Anschrift
	{
		get
		{
			if (_lieferant != null)
			{
				return _lieferant.Anschrift;
			}
			return null;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Lieferant? Lieferant
	{
		get
		{
			return _lieferant;
		}
		set
		{
			// The default business partner holds the supplier presets and is rejected with an
			// exception before it is stored.
			if (value != null && Geschäftspartner.IsDefaultGeschäftspartner(value.ID))
			{
				throw new InvalidOperationException(Sprachtools.Translate("Die Lieferantenvoreinstellungen dürfen nicht verwendet werden."));
			}
			// The change notification runs before the text boxes are updated.
			_lieferant = value;
			OnAuswahlGeändert();
			if (value == null)
			{
				tbNummer.Text = "";
				tbBezeichnung.Text = "";
				return;
			}
			tbNummer.Text = value.Nummer.ToString();
			tbBezeichnung.Text = value.FirmBez1;
			// The number box is 50 pixels wide for up to 6 characters and otherwise 6 pixels per
			// character plus 15, so a 7-digit number gives 7 * 6 + 15 = 57.
			int num = ((tbNummer.Text.Length < 7) ? 50 : (tbNummer.Text.Length * 6 + 15));
			if (num != tbNummer.Width)
			{
				tbNummer.Size = new Size(num, 21);
			}
			// Without the name box, the whole control is sized to the number box plus 19 pixels,
			// which leaves room for the 19-pixel search button.
			if (!BezeichnungVisible)
			{
				num += 19;
				if (num != Width)
				{
					Width = num;
				}
			}
		}
	}

	/// <summary>
	/// Prefers the contact person currently chosen in the last search dialog; without one, it
	/// returns the contact stored after an OK result, which may be null.
	/// </summary>
	public IPerson? GetAnsprechpartner()
	{
		if (lieferantenFormular != null)
		{
			ansprechpartner = lieferantenFormular.AusgewählterAnsprechpartner;
		}
		return ansprechpartner;
	}

	public bool InStaffelpreiseRabatte { get; set; }

	/// <summary>
	/// liefert das Lieferantenbild als Bytearray. Wurde kein Lieferant ausgewählt, dann wird null zurückgeliefert.
	/// </summary>
	public byte[]? Image
	{
		get
		{
			if (Lieferant != null)
			{
				return Lieferant.ImageData;
			}
			return null;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int LieferantID
	{
		get
		{
			if (_lieferant != null)
			{
				return _lieferant.ID;
			}
			return -1;
		}
		set
		{
			// -1 means no selection, matching the getter; any other value loads a new Lieferant by
			// ID and passes through the setter's checks.
			if (value == -1)
			{
				Lieferant = null;
			}
			else
			{
				Lieferant = new Lieferant(value);
			}
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int VersichererID
	{
		// Behaves exactly like LieferantID: it reads and writes the selected supplier's ID, with
		// -1 meaning none.
		get
		{
			if (_lieferant != null)
			{
				return _lieferant.ID;
			}
			return -1;
		}
		set
		{
			if (value == -1)
			{
				Lieferant = null;
			}
			else
			{
				Lieferant = new Lieferant(value);
			}
		}
	}

	public string Email
	{
		get
		{
			if (_lieferant != null)
			{
				return _lieferant.Email;
			}
			return "";
		}
	}

	public string Fax
	{
		get
		{
			if (_lieferant != null)
			{
				return _lieferant.Fax;
			}
			return "";
		}
	}

	public string FaxVorw
	{
		get
		{
			if (_lieferant != null)
			{
				return _lieferant.FaxVorw;
			}
			return "";
		}
	}

	public string Tel
	{
		get
		{
			if (_lieferant != null)
			{
				return _lieferant.Telefon;
			}
			return "";
		}
	}

	public string Vorw
	{
		get
		{
			if (_lieferant != null)
			{
				return _lieferant.TelefonVorw;
			}
			return "";
		}
	}

	public bool auswahlGeändert()
	{
		return auswahlGeandert;
	}

	private void SetLieferantenNummer(int Nummer)
	{
		// 0 clears the selection; any other value loads the supplier by its number, not by its ID.
		if (Nummer == 0)
		{
			Lieferant = null;
			return;
		}
		Lieferant = WaWi.Geschäftspartner.Lieferant.LieferantLaden(Nummer);
	}

	/// <summary>
	/// Opens the search dialog prefilled with the typed number; an OK result stores the chosen
	/// supplier and contact person. Returns true for every dialog result.
	/// </summary>
	protected override bool Suchen()
	{
		using LieferantenFormular lieferantenFormular = new LieferantenFormular(typ, true, tbNummer.Text);
		lieferantenFormular.ucSuchPanel.ShowDialogOffen = true;
		// Kept after the using block ends so that GetAnsprechpartner and OnAnspVorauswahl can read
		// from this dialog.
		this.lieferantenFormular = lieferantenFormular;
		auswahlGeandert = true;
		DialogResult dialogResult = lieferantenFormular.ShowDialog(ZephirBaseForm4.MainWindow);
		if (dialogResult == DialogResult.OK)
		{
			Lieferant = lieferantenFormular.AusgewählterLieferant;
			ansprechpartner = lieferantenFormular.AusgewählterAnsprechpartner;
		}
		if (dialogResult == DialogResult.Cancel && DeleteOnCancel)
		{
			tbNummer.Text = "";
			tbBezeichnung.Text = "";
		}
		return true;
	}

	/// <summary>
	/// Stores the dialog's current supplier and proposes the ID of its first contact person when
	/// that entry is not null.
	/// </summary>
	private void OnAnspVorauswahl(object sender, AnspVorauswahlEventArgs e)
	{
		Lieferant = lieferantenFormular.AusgewählterLieferant;
		WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner = Lieferant.Ansprechpartner[0];
		if (ansprechpartner != null)
		{
			e.AnspID = ansprechpartner.ID;
		}
	}

	/// <summary>
	/// Runs when the number box is validated; empty text clears the selection.
	/// </summary>
	protected override void PickerValidating()
	{
		if (tbNummer.Text == "")
		{
			SetLieferantenNummer(0);
			return;
		}
		try
		{
			int num = int.Parse(tbNummer.Text);
			bool flag = false;
			// Scans every number in Kunden with bAuftragssperre = 1 to see whether the typed
			// number is blocked.
			using (DataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("Select Nummer from Kunden where bAuftragssperre = 1"))
			{
				while (dataReaderEx.Read())
				{
					if (num == dataReaderEx.GetInt32("Nummer"))
					{
						flag = true;
					}
				}
			}
			// A blocked number is refused only while InStaffelpreiseRabatte is set; in every other
			// case it is loaded normally.
			if (flag && InStaffelpreiseRabatte)
			{
				tbNummer.Text = "";
				tbBezeichnung.Text = "";
				MessageBox.Show(this, Sprachtools.Translate("Der Lieferant hat eine Bestellsperre!"));
			}
			else
			{
				SetLieferantenNummer(num);
			}
		}
		catch (Exception)
		{
			// A parse or load failure clears the selection before the exception is rethrown to the
			// caller.
			SetLieferantenNummer(0);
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
		Name = "LieferantenPicker";
		Size = new Size(224, 20);
		((ISupportInitialize)error).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
