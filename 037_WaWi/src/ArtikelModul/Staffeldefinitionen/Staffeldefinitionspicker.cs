/*
 * A picker control that holds one Staffeldefinition and shows its Nummer and Bezeichnung in the
 * two text boxes. A value is chosen either by Suchen, which opens StaffeldefinitionenFormular as a
 * modal dialog seeded with the typed number, or by PickerValidating, which looks up the typed text
 * as a matchcode. Both paths assign through the Staffeldefinition property, whose setter keeps the
 * text boxes in line with the stored object.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul.Staffeldefinitionen 
{
	/// <summary>
	/// Allgemeine WaWi Picker Implementierung
	/// </summary>
	public class StaffeldefinitionsPicker : WindowsControlLibrary.Base.BasePicker 
	{	
		Staffeldefinition staffeldefinition;

		public Staffeldefinition Staffeldefinition 
		{
			get { return staffeldefinition; }
			set
			{
				staffeldefinition = value;

				// Null empties both text fields, so the display never keeps the text of an earlier
				// selection.
				if (value != null)
				{
					this.tbNummer.Text = value.Nummer;
					this.tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					this.tbNummer.Text = "".Translate();
					this.tbBezeichnung.Text = "".Translate();
				}
			}
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		public StaffeldefinitionsPicker() : base(true) 
		{
			InitializeComponent();			
		}

		/// <summary>
		/// Initialisierung der Bildschirmelemente 
		/// </summary>
		private void InitializeComponent() 
		{
			ResourceManager resources = new ResourceManager(typeof(StaffeldefinitionsPicker));
			// 
			// LieferbedingungsPicker
			// 
			this.Name = "LieferbedingungsPicker";
			this.Size = new System.Drawing.Size(208, 21);
		}
		
		/// <summary>
		/// Tastaturkürzel Suchmaske aufrufen
		/// </summary>
		protected override bool Suchen() 
		{
			// Suchformular erstellen und öffnen
			using(StaffeldefinitionenFormular	frm = new StaffeldefinitionenFormular(User, true, this.tbNummer.Text))
			{

			// Only an OK result replaces the current value and returns true; any other result
			// leaves the selection untouched.
			if(frm.ShowDialog() == DialogResult.OK) 
			{
				// Wenn eine Staffeldefinition gewählt wurde, diese in das Picker-Textfeld schreiben
				this.Staffeldefinition = frm.GewählteStaffeldefinition;
				return true;
			}
			else 
				return false;
			}
		}

		protected override void PickerValidating()
		{
			// Empty text clears the selection without a lookup; any other text goes to
			// LadenFromMatchcode, and whatever it returns becomes the new value.
			if(this.tbNummer.Text == "")
				this.Staffeldefinition = null;
			else
				this.Staffeldefinition = Staffeldefinition.LadenFromMatchcode(User, this.tbNummer.Text);
		}
		
	}
}
