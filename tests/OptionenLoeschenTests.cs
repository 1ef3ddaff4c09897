using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.GlobaleOptionen;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Lager > Artikeloptionen: Neu, then Verwerfen takes the new row out of the list, which then selects
	/// the neighbouring option. The mask emptied its form but kept that option, so Bearbeiten and Löschen stayed lit and
	/// Löschen deleted an option the mask did not show; the mask now shows the option they act on, or none.
	/// </summary>
	[Collection("Lager")]
	public class OptionenLoeschenTests
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly LagerFixture mandant;

		public OptionenLoeschenTests(LagerFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		/// <summary>Neu and Verwerfen in the mask whose list holds the options found for the search text.</summary>
		private static void NeuVerwerfen(OptionenFormular2 Maske, string Suche)
		{
			OptionenSuchPanel2 panel = Feld<OptionenSuchPanel2>(Maske, "ucSuchPanel");
			panel.VorauswahlSetzen(Suche);
			panel.SucheBeginnen();
			Maske.GetType().GetMethod("Neu", Flags).Invoke(Maske, null);
			Maske.GetType().GetMethod("Verwerfen", Flags).Invoke(Maske, null);
		}

		[Fact]
		public void DiscardedNewOptionLeavesNoHiddenOptionToDelete()
		{
			// a new option lies in the article categories' root (Kategorie 1), which every client has
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM kategorien WHERE KategorienID=1")) == 0)
				mandant.Db.InsertValues("kategorien", new Parameter("KategorienID", 1), new Parameter("aBez", "Artikel"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 1));
			string bez = "BT4-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = mandant.Db.InsertValues_ID("globaleoptionen", new Parameter("aBez", bez), new Parameter("aNummer", bez), new Parameter("stellen", 2));
			using (OptionenFormular2 form = new OptionenFormular2(mandant.User, false, ""))
			{
				form.Show();
				// the list's neighbour of the discarded row is the option the mask shows and would delete
				NeuVerwerfen(form, bez);
				Assert.Equal(id, form.Option.ID);
				Assert.Equal(bez, Feld<Control>(form, "tbBezeichnung").Text);
				// with no row left, no option is shown and none offered
				NeuVerwerfen(form, "BT4-keine-" + Guid.NewGuid().ToString("N"));
				Assert.Null(form.Option);
				Assert.False(Feld<ToolStripItem>(form, "tsLöschen").Enabled);
				Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
			}
		}
	}
}
