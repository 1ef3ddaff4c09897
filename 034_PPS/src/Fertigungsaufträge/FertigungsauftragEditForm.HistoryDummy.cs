/*
 * Two pieces share this file. The form's explicit implementations of the interface's two
 * ShowDialog overloads pass each call to the inherited Form method, so code that holds the form
 * only through that interface still opens it modally and gets its DialogResult.
 * FADummyFürHistoryMeldung is a plain holder of order values that its constructor fills with
 * neutral defaults, and its properties read and write those fields directly.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragEditForm : WindowsControlLibrary.Base.ZephirBaseForm2, WindowsControlLibrary.Interfaces.IFertigungsauftragEditForm, WindowsControlLibrary.SpecialControls.TreeListView.ITreeListViewItemEditForm
	{
		
		/// <summary>
		/// Reached only through an IFertigungsauftragEditForm reference, because an explicit
		/// implementation is not visible on the class itself; base binds the call to the inherited
		/// Form.ShowDialog.
		/// </summary>
		DialogResult WindowsControlLibrary.Interfaces.IFertigungsauftragEditForm.ShowDialog()
		{
			return base.ShowDialog();
		}

		/// <summary>
		/// Same forwarding, with the given window becoming the owner of the modal dialog.
		/// </summary>
		DialogResult WindowsControlLibrary.Interfaces.IFertigungsauftragEditForm.ShowDialog(IWin32Window owner)
		{
			return base.ShowDialog(owner);
		}
	}

	internal class FADummyFürHistoryMeldung
	{
		private string vollnummer;
		private int id;
		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollmenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit zusatzmenge;
		private string ausschussstrategie;
		private DateTime fastart;
		private DateTime faende;
		private DateTime einsteuernbis;
		private int druckoptionen;
		private bool isnew;
		private bool modified;

		/// <summary>
		/// Strings start empty rather than null, and each quantity gets its own WertEinheit
		/// instance; new DateTime() yields DateTime.MinValue, so unset dates compare equal to that
		/// value.
		/// </summary>
		public FADummyFürHistoryMeldung()
		{
			vollnummer = "";
			id = 0;
			sollmenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit();
			zusatzmenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit();
			ausschussstrategie = "";
			fastart = new DateTime();
			faende = new DateTime();
			einsteuernbis = new DateTime();
			druckoptionen = 0;
			isnew = false;
			modified = false;
		}

		/// <summary>
		/// Setters store values as given without checks, so a null assigned here replaces the
		/// empty-string default.
		/// </summary>
		public string Vollnummer
		{
			get { return vollnummer; }
			set { vollnummer = value; }
		}

		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Sollmenge
		{
			get { return sollmenge; }
			set { sollmenge = value; }
		}

		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Zusatzmenge
		{
			get { return zusatzmenge; }
			set { zusatzmenge = value; }
		}

		public string Ausschussstrategie
		{
			get { return ausschussstrategie; }
			set { ausschussstrategie = value; }
		}

		public DateTime FA_Start
		{
			get { return fastart; }
			set { fastart = value; }
		}

		public DateTime FA_Ende
		{
			get { return faende; }
			set { faende = value; }
		}

		public DateTime EinsteuernBis
		{
			get { return einsteuernbis; }
			set { einsteuernbis = value; }
		}

		public int Druckoptionen
		{
			get { return druckoptionen; }
			set { druckoptionen = value; }
		}

		public bool IsNew
		{
			get { return isnew; }
			set { isnew = value; }
		}

		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}
	}

}
