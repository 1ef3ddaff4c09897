using System.Drawing.Printing;
using System.Windows.Forms;

namespace FormularModul.CRXI_R2
{
	/// <summary>
	/// Die Druckerhilfen der älteren Formular-Generation (die Schnelldruck-Einrichtung ruft sie): anders als
	/// Printers2 liefert GetPrinterSettings auch für einen nicht (mehr) vorhandenen Drucker Einstellungen, deren
	/// IsValid das dann sagt; die Papierlisten kommen direkt aus den Einstellungen.
	/// </summary>
	public static class Printers
	{
		public static PrinterSettings GetPrinterSettings(string Name)
		{
			PrinterSettings ps = new PrinterSettings();
			if (!string.IsNullOrEmpty(Name))
				ps.PrinterName = Name.Trim();
			return ps;
		}

		/// <summary>Die Papiergrößen des Druckers; gewählt bleibt die bisherige, sonst die Vorgabe des Druckers.</summary>
		public static void Fill_PaperSize(PrinterSettings ps, ComboBox cb)
		{
			string gewählt = cb.Text;
			cb.BeginUpdate();
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.Items.Clear();
			foreach (PaperSize p in ps.PaperSizes)
				if (p.PaperName != "")
					cb.Items.Add(p.PaperName);
			cb.SelectedItem = gewählt;
			if (cb.SelectedIndex == -1)
				cb.SelectedItem = ps.DefaultPageSettings.PaperSize.PaperName;
			cb.EndUpdate();
		}

		/// <summary>Die Papierquellen des Druckers; gewählt bleibt die bisherige, sonst die Vorgabe des Druckers.</summary>
		public static void Fill_PaperSource(PrinterSettings ps, ComboBox cb)
		{
			string gewählt = cb.Text;
			cb.BeginUpdate();
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.Items.Clear();
			foreach (PaperSource p in ps.PaperSources)
				if (p.SourceName != "")
					cb.Items.Add(p.SourceName);
			cb.SelectedItem = gewählt;
			if (cb.SelectedIndex == -1)
				cb.SelectedItem = ps.DefaultPageSettings.PaperSource.SourceName;
			cb.EndUpdate();
		}
	}
}
