using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace Textmodul
{
	/// <summary>
	/// Datei > Stammdaten > Textbausteine: die Textbausteine (Tabelle textmodul: Nummer, Code, Bezeichnung) und ihr
	/// Text (ein MehrsprachenText, TexteID) in der Sprache des Mandanten. Als Auswahl (Laden von Textbausteinen im
	/// ZephirRichTextControl) übernimmt ein Doppelklick den Text des gewählten Bausteins (SelectedRtf) und schließt
	/// mit OK.
	/// </summary>
	public class TextModulFormular : StammdatenListe
	{
		private readonly User user;
		private readonly TextBox tbNummer;
		private readonly TextBox tbCode;
		private readonly TextBox tbBezeichnung;
		private readonly RichTextBox riText;
		private MehrsprachenText text;

		public TextModulFormular(User user) : this(user, false)
		{
		}

		public TextModulFormular(User user, bool Auswahl) : base(CallaTia.LizenzTyp.Standard, "4C", "Textbausteine", "Nummer", "Code", "Bezeichnung")
		{
			this.user = user;
			tbNummer = Feld("Nummer", new TextBox());
			tbCode = Feld("Code", new TextBox());
			tbBezeichnung = Feld("Bezeichnung", new TextBox());
			riText = Feld("Text", new RichTextBox { Height = 200, Width = 340 });
			if (Auswahl)
				lvListe.DoubleClick += delegate
				{
					if (lvListe.SelectedItems.Count == 1)
					{
						DialogResult = DialogResult.OK;
						Close();
					}
				};
			Laden();
		}

		/// <summary>Der Text des gewählten Bausteins (RTF).</summary>
		public string SelectedRtf => riText.Rtf;

		private SprachText Sprachtext()
		{
			int sprachID = user.Mandant != null ? user.Mandant.SprachID : 0;
			SprachText st = text.Texte.Find(t => t.SprachID == sprachID);
			if (st == null && text.Texte.Count > 0)
				st = text.Texte[0];
			return st ?? new SprachText(text, sprachID, "");
		}

		protected override IList Zeilen()
		{
			return dbConn.getmore("SELECT GLTEXTMODULID,ATEXTNR,ACODE,ABEZEICHNUNG FROM textmodul ORDER BY ATEXTNR,ACODE");
		}

		protected override void Anzeigen(int ID)
		{
			int texteID = 0;
			tbNummer.Text = tbCode.Text = tbBezeichnung.Text = "";
			foreach (IList z in dbConn.getmore("SELECT ATEXTNR,ACODE,ABEZEICHNUNG,TexteID FROM textmodul WHERE GLTEXTMODULID=?", new Parameter("id", ID)))
			{
				tbNummer.Text = "" + z[0];
				tbCode.Text = "" + z[1];
				tbBezeichnung.Text = "" + z[2];
				texteID = z[3] is DBNull ? 0 : Convert.ToInt32(z[3]);
			}
			text = new MehrsprachenText(user, texteID);
			string rtf = Sprachtext().Rtf;
			if (rtf.StartsWith(@"{\rtf"))
				riText.Rtf = rtf;
			else
				riText.Text = rtf;
		}

		protected override int Übernehmen(int ID)
		{
			if (tbBezeichnung.Text.Trim() == "")
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."));
			Sprachtext().Rtf = riText.Rtf;
			text.Save();
			Parameter[] werte =
			{
				new Parameter("ATEXTNR", tbNummer.Text.Trim()), new Parameter("ACODE", tbCode.Text.Trim()),
				new Parameter("ABEZEICHNUNG", tbBezeichnung.Text.Trim()), new Parameter("TexteID", text.ID),
			};
			if (ID == 0)
				return dbConn.InsertValues_ID("textmodul", werte);
			dbConn.UpdateValues("textmodul", "GLTEXTMODULID=" + ID, werte);
			return ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			text.Delete();
			dbConn.nonquery("DELETE FROM textmodul WHERE GLTEXTMODULID=?", new Parameter("id", ID));
		}
	}
}
