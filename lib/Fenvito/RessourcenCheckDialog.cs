using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
	/// <summary>
	/// Diagnose der Fensterliste: zeigt, was das Programm an Ressourcen belegt (offene Fenster, Handles,
	/// GDI- und USER-Objekte, Speicher); "Aktualisieren" liest die Werte neu.
	/// </summary>
	public class RessourcenCheckDialog : Form
	{
		private readonly ListView lvWerte = new ListView();
		private readonly Button buAktualisieren = new Button();

		[DllImport("user32.dll")]
		private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);

		public RessourcenCheckDialog()
		{
			Text = Sprachtools.Translate("Ressourcen");
			Width = 360;
			Height = 260;
			lvWerte.Dock = DockStyle.Fill;
			lvWerte.View = View.Details;
			lvWerte.Columns.Add(Sprachtools.Translate("Ressource"), 200);
			lvWerte.Columns.Add(Sprachtools.Translate("Wert"), 120);
			buAktualisieren.Text = Sprachtools.Translate("Aktualisieren");
			buAktualisieren.Dock = DockStyle.Bottom;
			buAktualisieren.Click += delegate { Aktualisieren(); };
			Controls.Add(lvWerte);
			Controls.Add(buAktualisieren);
			Aktualisieren();
		}

		public void Aktualisieren()
		{
			Process p = Process.GetCurrentProcess();
			lvWerte.Items.Clear();
			Zeile("Offene Fenster", Application.OpenForms.Count.ToString());
			Zeile("Handles", p.HandleCount.ToString());
			Zeile("Threads", p.Threads.Count.ToString());
			Zeile("Arbeitsspeicher (KB)", (p.WorkingSet64 / 1024).ToString("N0"));
			Zeile("Verwalteter Speicher (KB)", (GC.GetTotalMemory(false) / 1024).ToString("N0"));
			try
			{
				Zeile("GDI-Objekte", GetGuiResources(p.Handle, 0).ToString());
				Zeile("USER-Objekte", GetGuiResources(p.Handle, 1).ToString());
			}
			catch (Exception)
			{
				// user32 fehlt (kein Windows): die GDI-/USER-Zähler entfallen
			}
		}

		private void Zeile(string ressource, string wert)
		{
			lvWerte.Items.Add(new ListViewItem(new string[] { Sprachtools.Translate(ressource), wert }));
		}
	}
}
