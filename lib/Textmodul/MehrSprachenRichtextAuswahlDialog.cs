using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace Textmodul
{
	/// <summary>
	/// "Weitere Sprachen" im Kontextmenü eines ZephirRichTextControl: die Sprachen eines mehrsprachigen Texts
	/// (MehrsprachenText) zur Auswahl; OK gibt den Text der gewählten Sprache zurück (SelectedRtf), der den Text
	/// ersetzt oder an der Schreibmarke eingefügt wird (TextErsetzenStattEinfügen). Welcher Text gemeint ist, setzt
	/// die Maske, die das Control zeigt (Kurz- oder Langbeschreibung eines Artikels).
	/// </summary>
	public class MehrSprachenRichtextAuswahlDialog : ZephirDialog
	{
		public static int KurzBeschTexteID;
		public static int LangBeschTexteID;
		/// <summary>false: der Kurztext ist gemeint, true: der Langtext.</summary>
		public static bool LangOderKurzText;

		private readonly ListBox lbSprachen = new ListBox();
		private readonly CheckBox cbErsetzen = new CheckBox();

		public MehrSprachenRichtextAuswahlDialog(int TexteID)
		{
			Text = Sprachtools.Translate("Weitere Sprachen");
			Width = 360;
			Height = 300;
			lbSprachen.Dock = DockStyle.Fill;
			foreach (SprachText st in new MehrsprachenText(TexteID).Texte)
				lbSprachen.Items.Add(st);
			if (lbSprachen.Items.Count > 0)
				lbSprachen.SelectedIndex = 0;
			cbErsetzen.Text = Sprachtools.Translate("Text ersetzen statt einfügen");
			cbErsetzen.Dock = DockStyle.Bottom;
			Controls.Add(lbSprachen);
			Controls.Add(cbErsetzen);
			lbSprachen.BringToFront();
		}

		public bool TextErsetzenStattEinfügen => cbErsetzen.Checked;

		public string SelectedRtf
		{
			get
			{
				SprachText st = lbSprachen.SelectedItem as SprachText;
				return st == null ? "" : WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(st.Rtf);
			}
		}
	}
}
