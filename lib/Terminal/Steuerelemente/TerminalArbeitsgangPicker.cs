using System;
using System.Collections;
using System.Windows.Forms;

using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;

namespace Terminal.Steuerelemente
{
	/// <summary>
	/// Auswahl eines Arbeitsgangs (Position vom Typ Arbeitsgang) des im Terminal gewählten
	/// Fertigungsauftrags, in großer Schrift für die Bedienung am Bildschirm. Jede Änderung der
	/// Auswahl meldet AuswahlGeändert.
	/// </summary>
	public class TerminalArbeitsgangPicker : ZephirUserControl
	{
		/// <summary>Ereignis tritt auf, sobald ein anderer Arbeitsgang gewählt wird</summary>
		public event EventHandler AuswahlGeändert;

		private ListBox lbArbeitsgänge;
		private Fertigungsauftrag auftrag;
		private bool füllen;

		public TerminalArbeitsgangPicker()
		{
			lbArbeitsgänge = new ListBox();
			lbArbeitsgänge.Dock = DockStyle.Fill;
			lbArbeitsgänge.Font = new System.Drawing.Font("Arial", 14.25F);
			lbArbeitsgänge.IntegralHeight = false;
			lbArbeitsgänge.SelectedIndexChanged += (s, e) =>
			{
				if (!füllen && AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
			};
			Controls.Add(lbArbeitsgänge);
			Name = "TerminalArbeitsgangPicker";
			Size = new System.Drawing.Size(416, 80);
		}

		/// <summary>
		/// Der Fertigungsauftrag, dessen Arbeitsgänge angeboten werden (null: keine).
		/// </summary>
		public Fertigungsauftrag FertAuftr
		{
			get { return auftrag; }
			set
			{
				auftrag = value;
				füllen = true;
				try
				{
					lbArbeitsgänge.Items.Clear();
					if (auftrag != null)
					{
						ArrayList typen = new ArrayList();
						typen.Add(FAPositionsTyp.Arbeitsgang);
						foreach (FertigungsauftragPosition fap in auftrag.GetAllePositionen(typen))
							lbArbeitsgänge.Items.Add(new Eintrag(fap));
					}
				}
				finally
				{
					füllen = false;
				}
				if (AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Der gewählte Arbeitsgang; gesetzt wird er in der Liste gewählt (null: keine Auswahl).
		/// </summary>
		public FertigungsauftragPosition FertAuftrPos
		{
			get { return lbArbeitsgänge.SelectedItem is Eintrag ? ((Eintrag)lbArbeitsgänge.SelectedItem).Position : null; }
			set
			{
				int index = -1;
				if (value != null)
				{
					for (int i = 0; i < lbArbeitsgänge.Items.Count; i++)
					{
						if (((Eintrag)lbArbeitsgänge.Items[i]).Position.ID == value.ID)
						{
							index = i;
							break;
						}
					}
				}
				lbArbeitsgänge.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Positionsnummer des gewählten Arbeitsgangs ("" ohne Auswahl); gesetzt wählt sie den
		/// Arbeitsgang mit dieser Nummer.
		/// </summary>
		public string Nummer
		{
			get { return FertAuftrPos != null ? FertAuftrPos.PositionsNummer : ""; }
			set { SelectPosition(value); }
		}

		/// <summary>
		/// Wählt den Arbeitsgang mit der Positionsnummer; ohne Treffer bleibt keiner gewählt.
		/// </summary>
		public void SelectPosition(string positionsNummer)
		{
			int index = -1;
			for (int i = 0; i < lbArbeitsgänge.Items.Count; i++)
			{
				if (((Eintrag)lbArbeitsgänge.Items[i]).Position.PositionsNummer == positionsNummer)
				{
					index = i;
					break;
				}
			}
			lbArbeitsgänge.SelectedIndex = index;
		}

		/// <summary>
		/// TRUE, wenn die Liste den Fokus hat.
		/// </summary>
		public bool getFocus
		{
			get { return lbArbeitsgänge.Focused; }
		}

		public override bool Protected
		{
			get { return base.Protected; }
			set
			{
				base.Protected = value;
				lbArbeitsgänge.Enabled = !value;
			}
		}

		private sealed class Eintrag
		{
			public readonly FertigungsauftragPosition Position;

			public Eintrag(FertigungsauftragPosition position)
			{
				Position = position;
			}

			public override string ToString()
			{
				return Position.PositionsNummer + "  " + Position.Bezeichnung;
			}
		}
	}
}
