/*
 * Lets the user choose a task by typing its number or by searching in a dialog, and shows the
 * chosen task's number and name. Every path ends in the Aufgabe setter: a typed number on
 * validation, the search dialog's result, or an ID set from outside through AufgabenID or
 * DatensatzID. The setter stores the task, raises the selection-changed notification and refreshes
 * both text boxes.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace ProjektModul.Aufgaben
{
	public class AufgabenPicker : BasePicker
	{
		private Aufgabe aufgabe;
		private IContainer components;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Aufgabe Aufgabe
		{
			get
			{
				return aufgabe;
			}
			set
			{
				aufgabe = value;
				// Listeners are notified before the text boxes change, so at that moment they see
				// the new task but the old texts.
				OnAuswahlGeändert();
				if (value != null)
				{
					tbCode.Value = value.Nummer;
					tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					tbCode.Text = "";
					tbBezeichnung.Text = "";
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AufgabenID
		{
			get
			{
				return aufgabe.GetNullSafeID();
			}
			set
			{
				// An invalid ID clears the selection, while a valid one builds the task from it,
				// e.g. 42 selects new Aufgabe(42).
				if (value.IsValidID())
				{
					Aufgabe = new Aufgabe(value);
				}
				else
				{
					Aufgabe = null;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get
			{
				return AufgabenID;
			}
			set
			{
				AufgabenID = value;
			}
		}

		public AufgabenPicker()
			: base(ComponentEnabled: false)
		{
			InitializeComponent();
			_ = User.Current;
		}

		protected override void PickerValidating()
		{
			if (tbCode.Text == "")
			{
				Aufgabe = null;
			}
			else
			{
				Aufgabe = Aufgabe.AufgabeLaden(tbCode.Value);
			}
		}

		protected override bool Suchen()
		{
			using AufgabenFormular aufgabenFormular = new AufgabenFormular(Picker: true);
			// The dialog opens preselected on the current number; cancelling it leaves the
			// selection unchanged and returns false.
			aufgabenFormular.VorauswahlSetzen(Nummer);
			if (aufgabenFormular.ShowDialog(this) == DialogResult.OK)
			{
				Aufgabe = aufgabenFormular.Aufgabe;
				return true;
			}
			return false;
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
			((System.ComponentModel.ISupportInitialize)error).BeginInit();
			base.SuspendLayout();
			buSuchen.Size = new System.Drawing.Size(19, 20);
			tbBezeichnung.Size = new System.Drawing.Size(161, 21);
			base.Name = "AufgabenPicker";
			base.Size = new System.Drawing.Size(280, 20);
			((System.ComponentModel.ISupportInitialize)error).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
