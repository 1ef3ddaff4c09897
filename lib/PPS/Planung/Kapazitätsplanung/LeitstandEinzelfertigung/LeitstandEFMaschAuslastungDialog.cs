using System;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Maschinenauslastung eines Monats: je Maschine (die angeklickte oder alle gezeigten) Soll-, Plan- und Istzeit
	/// des Maschinenmonats (LEFmaschinenMonat) und die Auslastung Plan/Soll.
	/// </summary>
	public class LeitstandEFMaschAuslastungDialog : ZephirDialog
	{
		private const int Stunden = 13;
		private ListView lvAuslastung;

		public LeitstandEFMaschAuslastungDialog(DateTime monat, LEFmaschine maschine, int[] lefMaschinenIDs)
		{
			Text = Sprachtools.Translate("Maschinenauslastung {0:MMMM yyyy}", monat);
			lvAuslastung = new ListView();
			lvAuslastung.View = View.Details;
			lvAuslastung.FullRowSelect = true;
			lvAuslastung.Dock = DockStyle.Fill;
			foreach (string spalte in new string[] { "Maschine", "Soll", "Plan", "Ist", "Auslastung" })
				lvAuslastung.Columns.Add(Sprachtools.Translate(spalte), 110);
			int[] ids = maschine != null ? new int[] { maschine.ID } : (lefMaschinenIDs ?? new int[0]);
			foreach (int id in ids)
			{
				LEFmaschine m = maschine ?? new LEFmaschine(id);
				LEFmaschinenMonat mm = LEFmaschinenMonat.GetBelegung(monat, id, false);
				decimal soll = mm.SollZeit.Convert(EinheitenTabelle.GetEinheitByID(Stunden)).Wert;
				decimal plan = mm.PlanZeitNetto.Convert(EinheitenTabelle.GetEinheitByID(Stunden)).Wert;
				lvAuslastung.Items.Add(new ListViewItem(new string[] { m.MaschBez, mm.SollZeit.ToString(), mm.PlanZeitNetto.ToString(), mm.IstZeitNetto.ToString(),
					soll == 0 ? "" : (plan / soll).ToString("p0") }));
			}
			Controls.Add(lvAuslastung);
			lvAuslastung.BringToFront();
			OkButton.Visible = false;
			AbbrechenButton.Text = Sprachtools.Translate("Schließen");
			ClientSize = new System.Drawing.Size(580, 300);
			CancelButton = AbbrechenButton;
		}
	}
}
