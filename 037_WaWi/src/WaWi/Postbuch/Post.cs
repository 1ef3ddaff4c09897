/*
 * Builds Word letters from stored templates, reads bookmark contents out of Word files, and opens
 * mail dialogs, recording letters in the postbook and in contacts. The public entry points check
 * their arguments and copy them into the static tmp_ fields, then show a ProgressDialog. Its
 * StartThread callback receives only sender and event, so it reads those fields, drives Word
 * through COM interop, and writes its result back to a static field that the entry point reads
 * once ShowDialog returns. For merging, GetBookmarkdaten builds one value per name in Bookmarks,
 * and InsertEmpfängerdatenInDocument writes those values into the matching bookmarks of a
 * document. LegeBriefdokumentAn saves the Briefdokument record, and a postbook entry when the
 * static speichernPostbuch flag is set. Because all this state is static, one letter or search
 * operation has to finish before another one starts.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FormularModul;
using PersonalModul;
using Stammdaten.Anreden;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using Word = Microsoft.Office.Interop.Word;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using Fenvito.Personen;
using WindowsControlLibrary.Misc;
using Fenvito.Mailing;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WaWi.Postbuch;

public abstract partial class Post
{
	/// <summary>
	/// Paths of generated letter files that wordEvents_Quit deletes later. The field stays null
	/// until the first letter is created, and wordEvents_Quit sets it back to null once every path
	/// has been removed.
	/// </summary>
	private static List<String> dateiNamen = null;
	/// <summary>
	/// Recipient list handed from ErstelleSerienbriefInDatei to the progress callbacks.
	/// ErstelleSerienbriefMitEintrag reads its Count for its questions and
	/// EinzelneBriefeToPostbuchUndKontakte loops over it.
	/// </summary>
	private static List<IPerson> tmp_empfänger = new List<IPerson>();
	/// <summary>
	/// Word instance shared by the progress callbacks. It can be null, and each callback creates an
	/// instance when it finds none.
	/// </summary>
	private static Word.Application tmp_wordApp = null;
	private static string tmp_betreff = "";
	private static Word.ApplicationEvents2_Event wordEvents = null;
	/// <summary>
	/// Result of the last bookmark search: one two-element ArrayList per row, holding the name and
	/// then the text. ProgressDurchsucheBookmarks replaces the list at the start of each run.
	/// </summary>
	private static IList tmp_inhalteBM =  new ArrayList();
	private static string tmp_file = "";
	private static string tmp_ihrZeichen = "";
	private static string tmp_nachricht = "";
	private static string tmp_unserZeichen = "";
	private static Vorlage tmp_vorlage = null;
	/// <summary>
	/// Set by the yes/no answers in the MitEintrag methods. EinzelneBriefeToPostbuchUndKontakte
	/// reads it, and both MitEintrag methods reset it to false in their finally blocks, so it never
	/// outlives one operation.
	/// </summary>
	private static bool speichernKontakte = false;
	/// <summary>
	/// Also read inside LegeBriefdokumentAn, which fills and saves the postbook entry only while
	/// this flag is true. It therefore has to be set before that method is called.
	/// </summary>
	private static bool speichernPostbuch = false;
	/// <summary>
	/// When true, the bookmark search also reports bookmarks whose names only begin with a
	/// requested name.
	/// </summary>
	private static bool tmp_ähnliche = false;
	/// <summary>
	/// Bookmark names requested from DurchsucheBookmarkInhalt. The progress maximum is derived from
	/// their count.
	/// </summary>
	private static string[] tmp_namesBM = null;
	private static string tmp_fileBM = "";
	/// <summary>
	/// Postbook entry ID from the last mail dialog closed with OK. The eleven- and twelve-argument
	/// SendMail overloads also pass the current value into the dialog before showing it.
	/// </summary>
	public static int PostbucheintragID = 0;
	/// <summary>
	/// Translated merge-field names. GetBookmarkdaten returns an array of the same length in which
	/// position i holds the value for Bookmarks[i]. The code indexes both arrays with
	/// (Int32)MergefeldIndex values, so each enum value must equal the position of its name here.
	/// Inserting or reordering an entry shifts every value that follows it.
	/// </summary>
	public static readonly string[] Bookmarks = new string[]
		{
			Sprachtools.TranslateDom(Domain.System, "Firma1"),
			Sprachtools.TranslateDom(Domain.System, "Firma2"),
			Sprachtools.TranslateDom(Domain.System, "Straße"),
			Sprachtools.TranslateDom(Domain.System, "Postfach"),
			Sprachtools.TranslateDom(Domain.System, "PLZ"),
			Sprachtools.TranslateDom(Domain.System, "Ort"),
			Sprachtools.TranslateDom(Domain.System, "Vorname"),
			Sprachtools.TranslateDom(Domain.System, "Nachname"),
			Sprachtools.TranslateDom(Domain.System, "IhrZeichen"),
			Sprachtools.TranslateDom(Domain.System, "UnserZeichen"),
			Sprachtools.TranslateDom(Domain.System, "Datum"),
			Sprachtools.TranslateDom(Domain.System, "Betreff"),
			Sprachtools.TranslateDom(Domain.System, "Anrede"),
			Sprachtools.TranslateDom(Domain.System, "Briefanrede"),
			Sprachtools.TranslateDom(Domain.System, "Titel"),
			Sprachtools.TranslateDom(Domain.System, "UserTelefon"),
			Sprachtools.TranslateDom(Domain.System, "UserVorname"),
			Sprachtools.TranslateDom(Domain.System, "UserNachname"),
			Sprachtools.TranslateDom(Domain.System, "UserFunktion"),
			Sprachtools.TranslateDom(Domain.System, "MandantenFirma1"),
			Sprachtools.TranslateDom(Domain.System, "MandantenFirma2"),
			Sprachtools.TranslateDom(Domain.System, "Kundennummer"),
			Sprachtools.TranslateDom(Domain.System, "Lieferantennummer"),
			Sprachtools.TranslateDom(Domain.System, "eigeneKundennummerBeiLieferant"),
			Sprachtools.TranslateDom(Domain.System, "Geburtstag"),
			Sprachtools.TranslateDom(Domain.System, "Geburtsort"),
			Sprachtools.TranslateDom(Domain.System, "AnspFunktion"),
			Sprachtools.TranslateDom(Domain.System, "AnspStraße"),
			Sprachtools.TranslateDom(Domain.System, "AnspPostfach"),
			Sprachtools.TranslateDom(Domain.System, "AnspPLZ"),
			Sprachtools.TranslateDom(Domain.System, "AnspOrt"),
			Sprachtools.TranslateDom(Domain.System, "AnspEmail"),
			Sprachtools.TranslateDom(Domain.System, "AnspTelefon"),
			Sprachtools.TranslateDom(Domain.System, "AnspFax"),
			Sprachtools.TranslateDom(Domain.System, "Eintrittsdatum"),
			Sprachtools.TranslateDom(Domain.System, "Austrittsdatum"),
			Sprachtools.TranslateDom(Domain.System, "Textanrede"),
			Sprachtools.TranslateDom(Domain.System, "Email"),
			Sprachtools.TranslateDom(Domain.System, "Webadresse"),
			Sprachtools.TranslateDom(Domain.System, "Telefon"),
			Sprachtools.TranslateDom(Domain.System, "Fax"),
			Sprachtools.TranslateDom(Domain.System, "EmailPrivat"),
			Sprachtools.TranslateDom(Domain.System, "Personengruppe"),
			Sprachtools.TranslateDom(Domain.System, "AnsprechpartnerFirma1"),
			Sprachtools.TranslateDom(Domain.System, "AnsprechpartnerFirma2"),
			Sprachtools.TranslateDom(Domain.System, "Land"),
			Sprachtools.TranslateDom(Domain.System, "Betreuer"),
			Sprachtools.TranslateDom(Domain.System, "BetreuerFunktion"),
			Sprachtools.TranslateDom(Domain.System, "BetreuerEmail"),
			Sprachtools.TranslateDom(Domain.System, "BetreuerTelefon"),
			Sprachtools.TranslateDom(Domain.System, "UserEmail"),
			Sprachtools.TranslateDom(Domain.System, "AnsprechpartnerFirma3"),
			Sprachtools.TranslateDom(Domain.System, "Firma3")
		};
	/// <summary>
	/// Attachment and subject from the last confirmed mail dialog. Each SendMail overload updates
	/// them, and Betreff is overwritten with the subject at the start of most calls.
	/// </summary>
	public static String Anhang = "";
	public static String Betreff = "";
	/// <summary>
	/// Progress-thread callback that makes one separate letter per recipient from a fresh template
	/// copy and stores each one as a Briefdokument, optionally with a postbook entry and a contact
	/// entry. It reads every input from the tmp_ fields and the speichern flags, and it always
	/// closes the dialog and quits Word in finally.
	/// </summary>
	private static void EinzelneBriefeToPostbuchUndKontakte(
		object sender, ProgressDialogStartEvent pdse)
	{
		// The static fields may still hold values from an earlier run, so a missing template or an
		// empty recipient list is checked here again.
		if (null == tmp_vorlage)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Serienbrief konnte nicht erstellt werden, da die Vorlage fehlt."));
		}
		if (null == tmp_empfänger ||
			0 == tmp_empfänger.Count)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Serienbrief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));
		}

		if (null != pdse)
		{
			// Each recipient takes two steps, one here and one for "saving" inside
			// ErstelleEinzelBrief. Adding the preparation and cleanup steps gives the maximum, for
			// example 2 * 3 + 2 = 8 for three recipients.
			pdse.IProgressDialog.SetMaximum(
				2 * tmp_empfänger.Count + 2);
			pdse.IProgressDialog.SetMinimum(0);
			pdse.IProgressDialog.SetStep(1);
			pdse.IProgressDialog.SetText(
				Sprachtools.Translate(
					"Word wird vorbereitet..."));
			pdse.IProgressDialog.PerformStep();
		}

		String tmpFileName = "";
		String file = "";
		// An existing instance is reused, and a new one is created only when the field is null.
		if (null == tmp_wordApp)
		{
			tmp_wordApp =
				new Word.Application();
		}
		// Missing.Value is passed for every optional COM argument so that Word uses its own
		// defaults.
		Object Missing =
			System.Reflection.Missing.Value;
		Object VorlageDatei = null;
		String Filename = null;
		Briefdokument bf = null;
		Int32 cnt = 1;
		try
		{
			foreach (IPerson per in tmp_empfänger)
			{
				IPerson person = per;
				// Cancelling ends the loop before the next letter. Letters already stored stay
				// stored.
				if (pdse.IProgressDialog.Aborted)
				{
					pdse.IProgressDialog.CloseDialog(false);
					return;
				}

				// A fresh copy of the template is loaded for every recipient because
				// ErstelleEinzelBrief saves its merged result over this file.
				tmpFileName =
					new Vorlage(
						User.Current,
						tmp_vorlage.ID).LoadVorlageIntoFile();
				// The extension is replaced with ".doc", so "tmp12AB.tmp" becomes "tmp12AB.doc".
				// File.Move then throws if a file with that name already exists.
				file =
					tmpFileName.Remove(
							tmpFileName.LastIndexOf(
								Path.GetExtension(tmpFileName)),
							Path.GetExtension(tmpFileName).Length) + ".doc";
				File.Move(
					tmpFileName,
					file);
				VorlageDatei = file;


				if (null != pdse)
				{
					pdse.IProgressDialog.SetText(
						Sprachtools.Translate(
							"Brief {0} von {1} wird erstellt...",
							cnt,
							tmp_empfänger.Count));
					pdse.IProgressDialog.PerformStep();
				}

				// Returns the same path it was given, now holding the merged letter. The
				// File.Exists check below decides whether the letter is stored.
				Filename =
                    ErstelleEinzelBrief(
						pdse,
                        tmp_wordApp,
                        VorlageDatei,
                        Missing,
                        person,
						tmp_betreff,
						tmp_ihrZeichen,
						tmp_unserZeichen);
				if (File.Exists(Filename))
				{
					// Passing -1 makes LegeBriefdokumentAn create a new postbook entry. Passing 0
					// stores the letter without one.
					if (speichernPostbuch)
					{
						bf =
							LegeBriefdokumentAn(
								person,
								"Serienbrief",
								tmp_betreff,
								tmp_ihrZeichen,
								tmp_unserZeichen,
								tmp_vorlage,
								0,
								-1);
					}
					else
					{
						bf =
							LegeBriefdokumentAn(
								person,
								"Serienbrief",
								tmp_betreff,
								tmp_ihrZeichen,
								tmp_unserZeichen,
								tmp_vorlage,
								0,
								0);
					}
					if (speichernKontakte)
					{
						// When no postbook entry exists, the contact is linked with ID 0.
						bf.AddToKontaktEinzelkunde(
							person,
							tmp_betreff,
							tmp_nachricht,
							null == bf.PostbuchEintrag ?
								0 :
								bf.PostbuchEintrag.ID);
					}
					// The document control receives the file first. Only then are both temporary
					// files deleted; File.Delete on the already moved tmpFileName does not throw
					// for a missing file.
					bf.AddToBriefeDocControl(Filename);
					File.Delete(Filename);
					File.Delete(tmpFileName);
				}
				cnt++;
			}
			if (null != pdse)
			{
				pdse.IProgressDialog.SetText(
					Sprachtools.Translate("Aufräumen..."));
				pdse.IProgressDialog.PerformStep();
			}
		} 
		catch (COMException comex)
		{
			// COM failures become an error box instead of propagating out of the progress thread.
			MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				Sprachtools.Translate(
					"Es konnte keine Verbindung mit Microsoft® Office Word® hergestellt werden.\r\rUrsache: COM-Exception\r({0})",
					comex.Message),
				Sprachtools.S_Fehler,
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}
		catch (Exception ex)
		{
			MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				ex.Message);
		}
		finally
		{
			// Quit is wrapped in its own try block so that a failure here still lets the dialog
			// close below.
			try
			{
				tmp_wordApp.Quit(
					ref Missing,
					ref Missing,
					ref Missing);
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ZephirBaseForm4.MainWindow,
					ex.Message);
			}
			pdse.IProgressDialog.CloseDialog(false);
		}
	}

	/// <summary>
	/// Progress-thread callback for DurchsucheBookmarkInhalt. It opens tmp_fileBM read-only and
	/// fills tmp_inhalteBM with one name/text row per requested name, plus rows for bookmarks with
	/// similar names when tmp_ähnliche is set.
	/// </summary>
	private static void ProgressDurchsucheBookmarks(
		object sender, ProgressDialogStartEvent pdse)
	{
		if (null != pdse)
		{
			// Five fixed steps (prepare, load, search, similar, cleanup) plus one per name. With
			// three names the maximum is 8.
			pdse.IProgressDialog.SetMaximum(
				5 + tmp_namesBM.Length);
			pdse.IProgressDialog.SetMinimum(0);
			pdse.IProgressDialog.SetStep(1);
			pdse.IProgressDialog.SetText(
				Sprachtools.Translate(
					"Word wird vorbereitet..."));
			pdse.IProgressDialog.PerformStep();
		}

		// A new list is created so that rows from a previous search never mix with this one.
		tmp_inhalteBM = new ArrayList();
		Object Missing =
			System.Reflection.Missing.Value;
		Object True = true;
		Object pLocalFileName = tmp_fileBM;

		try
		{
			if (null == tmp_wordApp)
			{
				tmp_wordApp =
					new Word.Application();
			}
			if (null != pdse)
			{
				pdse.IProgressDialog.SetText(
					Sprachtools.Translate(
						"Dokument wird geladen..."));
				pdse.IProgressDialog.PerformStep();
			}

			Word.Document wordDoc = null;
			try
			{
				// By position, the third argument of Documents.Open is ReadOnly and the twelfth is
				// Visible, so the file is opened read-only.
				wordDoc =
					tmp_wordApp.Documents.Open(
						ref pLocalFileName,
						ref Missing,
						ref True,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref True);
			}
			catch (InvalidCastException)
			{
				tmp_wordApp =
					new Word.Application();
				wordDoc =
					tmp_wordApp.Documents.Open(
						ref pLocalFileName,
						ref Missing,
						ref True,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref True);
			}


			if (null != pdse)
			{
				pdse.IProgressDialog.SetText(
					Sprachtools.Translate(
						"Bookmarks werden durchsucht..."));
				pdse.IProgressDialog.PerformStep();
			}

			tmp_wordApp.Visible = false;
			wordDoc.Activate();
			Object obj;
			var tmp_hartcodierteSuche =
				new List<String>();
			for (int i = 0;
				i < tmp_namesBM.Length;
				i++)
			{
				// The name is held in an Object so it can be passed by ref to Bookmarks.Item.
				obj = tmp_namesBM[i];
				IList element =
					new ArrayList();
				element.Add(obj.ToString());
				// Names that exist exactly are remembered so that the similarity pass below does
				// not report them a second time.
				if (wordDoc.Bookmarks.Exists(
						(String)obj))
				{
					String result =
						wordDoc.Bookmarks.Item(
								ref obj).Range.Text;
					element.Add(
						null == result ?
							"" :
							result);
					tmp_hartcodierteSuche.Add(
						(String)obj);
				}
				else
				{
					// Null marks a bookmark that does not exist, while "" marks an existing
					// bookmark with no text. Callers can tell the two cases apart.
					element.Add(null);
				}
				tmp_inhalteBM.Add(element);
				if (null != pdse)
				{
					pdse.IProgressDialog.SetText(
						Sprachtools.Translate(
							"Bookmark {0}von {1} durchsucht...",
							i + 1,
							tmp_namesBM.Length));
					pdse.IProgressDialog.PerformStep();
				}
			}
			// Similarity pass: a bookmark is reported when its name starts with a requested name,
			// is longer than it and was not found exactly. For example, a request for "Ort" also
			// yields "Ort_2".
			if (tmp_ähnliche)
			{
				if (null != pdse)
				{
					pdse.IProgressDialog.SetText(
						Sprachtools.Translate(
							"ähnliche Bookmarks durchsuchen..."));
					pdse.IProgressDialog.PerformStep();
				}
				foreach (Word.Bookmark element in
					wordDoc.Bookmarks)
				{
					for (int i = 0;
						i < tmp_namesBM.Length;
						i++)
					{
						// The test runs once for every requested name. A bookmark that starts with
						// two requested names, such as "Firma1a" for "Firma" and "Firma1", is
						// therefore added twice.
						if (false ==
								tmp_hartcodierteSuche.Contains(
									element.Name) &&
							element.Name.StartsWith(
								tmp_namesBM[i]) &&
							tmp_namesBM[i].Length <
								element.Name.Length)
						{
							IList zeile =
								new ArrayList();
							zeile.Add(
								element.Name);
							zeile.Add(
								null == element.Range.Text ?
									"" :
									element.Range.Text);
							tmp_inhalteBM.Add(
								zeile);
						}
					}
				}
			}

			if (null != pdse)
			{
				pdse.IProgressDialog.SetText(
					Sprachtools.Translate(
						"Aufräumen..."));
				pdse.IProgressDialog.PerformStep();
			}

			// The document is closed and Word is quit on success only. A COM error skips both
			// steps and only shows a message.
			wordDoc.Close(
				ref Missing,
				ref Missing,
				ref Missing);
			tmp_wordApp.Quit(
				ref Missing,
				ref Missing,
				ref Missing);
		}
		catch (COMException comex)
		{
			MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				Sprachtools.Translate(
					"Es konnte keine Verbindung mit Microsoft® Office Word® hergestellt werden.\r\rUrsache: COM-Exception\r({0})",
					comex.Message),
				Sprachtools.S_Fehler,
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}
		finally
		{
			pdse.IProgressDialog.CloseDialog(false);
		}
	}

	/// <summary>
	/// Progress-thread callback for ErstelleSerienbriefInDatei. An empty tmp_file is how it signals
	/// failure, because an exception cannot cross the dialog boundary to the caller.
	/// </summary>
	private static void ProgressErstelleSerienbrief(object sender, ProgressDialogStartEvent pdse)
	{
		try
		{
			tmp_file =
				ErstelleSerienbrief(
					pdse,
					tmp_wordApp,
					tmp_vorlage,
					tmp_empfänger,
					tmp_betreff,
					tmp_ihrZeichen,
					tmp_unserZeichen);
		}
		catch (Exception ex)
		{
			// The caller checks for "" and throws, so the error text is shown here first.
			tmp_file = "";
			MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				ex.Message);
		}
		finally
		{
			pdse.IProgressDialog.CloseDialog(false);
		}
	}

	/// <summary>
	/// Returns false as soon as any listed person has the same name and the same address in every
	/// compared field. An empty list always gives true. The casts require every element to be an
	/// IPerson.
	/// </summary>
	private static bool AnschriftIstNeu(object O, IList VergleichsListe)
	{
		//prüfe ob Anschrift in Verleichliste schon vorhanden ist
		foreach (object obj in VergleichsListe)
		{
			Anschrift anschriftinListe =
				((IPerson)obj).Kontaktdaten.Anschrift;
			Anschrift anschriftVonOb =
				((IPerson)O).Kontaktdaten.Anschrift;
			String nameinListe =
				((IPerson)obj).Kontaktdaten.VollName;
			String nameVonOb =
				((IPerson)O).Kontaktdaten.VollName;
			// Postfach and Straße are both compared, so two people at one street address but with
			// different post boxes count as different.
			if (anschriftinListe.BundID == anschriftVonOb.BundID &&
				anschriftinListe.LandID == anschriftVonOb.LandID &&
				anschriftinListe.Ort == anschriftVonOb.Ort &&
				anschriftinListe.Plz == anschriftVonOb.Plz &&
				anschriftinListe.Postfach == anschriftVonOb.Postfach &&
				anschriftinListe.Straße == anschriftVonOb.Straße &&
				nameinListe == nameVonOb)
			{
				return false;
			}
		}
		return true;
	}


	/// <summary>
	/// Chooses the contact person for a letter. The first one that is marked for post and not
	/// archived wins. Otherwise the first non-archived one is taken, and null is returned when all
	/// are archived or the list is empty.
	/// </summary>
	public static Ansprechpartner AnspVorauswahl(WaWi.Geschäftspartner.Geschäftspartner Firma)
	{
		//Ansprechpartner der im Postbuch aufgeführt ist
		foreach (Ansprechpartner A in Firma.Ansprechpartner)
		{
			if (A.Post == true && A.Archiviert == false)
			{
				return A;
			}
		}

		//Fall kein aufgeführter aber ein archivierter Ansprechpartner
		if (Firma.Ansprechpartner.Count > 0)
		{
			Int32 i = 0;
			// Walks to the first non-archived entry and stops at the last index at the latest.
			// With [archived, active] the loop ends at i = 1. With [archived, archived] it stops
			// at i = 1 on the break.
			while (i < Firma.Ansprechpartner.Count &&
				Firma.Ansprechpartner[i].Archiviert == true)
			{
				if (i == Firma.Ansprechpartner.Count - 1)
				{
					break;
				}
				i++;
			}
			// Stopping at the last index is ambiguous, so that entry's own flag decides the
			// result. [archived, archived] gives null, and [archived, active] returns the second
			// entry.
			if (i == Firma.Ansprechpartner.Count - 1
				&& Firma.Ansprechpartner[i].Archiviert == true)
			{
				//Fall kein Ansprechpartner vorhanden
				return null;
			}
			else
			{
				return Firma.Ansprechpartner[i];
			}
		}
		//Fall kein Ansprechpartner vorhanden
		return null;
	}

	/// <summary>
	/// The path leaves dateiNamen whether or not the file still exists. If File.Delete throws, the
	/// path stays in the list.
	/// </summary>
	private static void DeleteDatei(String Dateiname)
	{
		if (false == File.Exists(Dateiname))
		{
			dateiNamen.Remove(Dateiname);
			return;
		}
		File.Delete(Dateiname);
		dateiNamen.Remove(Dateiname);
	}


	/// <summary>
	/// Keeps the first of each group of recipients with the same name and address. Only if
	/// duplicates are found does it ask whether to drop them; otherwise, or when the user answers
	/// No, the original list object is returned unchanged.
	/// </summary>
	public static List<IPerson> DoppelteAdressenEliminieren(List<IPerson> Empfänger)
	{
		List<IPerson> neueEmpfaengerliste =
			new List<IPerson>();

		bool AufloesungJaNein = false;
		foreach (IPerson O in Empfänger)
		{
			if (AnschriftIstNeu(O, neueEmpfaengerliste))
			{
				neueEmpfaengerliste.Add(O);
			}
			else
			{
				AufloesungJaNein =
					true;
			}
		}
		if (AufloesungJaNein)
		{
			// For example, five recipients of whom two repeat earlier ones leaves three, and the
			// question reports 5 - 3 = 2.
			Int32 Anzahl =
				Empfänger.Count -
				neueEmpfaengerliste.Count;
			if (MessageBox.Show(
					ZephirBaseForm4.MainWindow,
					Sprachtools.Translate(
						"Es wurden {0} doppelte Empfänger gefunden. Möchten Sie diese ignorieren?",
						Anzahl),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) ==
						DialogResult.Yes)
			{
				return neueEmpfaengerliste;
			}
		}

		return Empfänger;
	}

	/// <summary>
	/// Blocks while a progress dialog runs ProgressDurchsucheBookmarks. The rows it returns are the
	/// same list object as the static tmp_inhalteBM, so a later search replaces that field with a
	/// new list.
	/// </summary>
	public static IList DurchsucheBookmarkInhalt(
		Word.Application WordApp,
		String FileName,
		String[] BookmarkNames,
		Boolean ÄhnlicherName)
	{
		if (null == BookmarkNames ||
			0 == BookmarkNames.Length)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Es wurden keine Bookmarks übergeben, die durchsucht werden könnten."));
		}

		if (false == File.Exists(FileName))
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Die Datei {0} existiert nicht. Sie kann nicht nach Bookmarks durchsucht werden.",
					FileName));
		}

		// The arguments are passed to the callback through static fields, because the thread
		// delegate only carries sender and event.
		tmp_wordApp = WordApp;
		tmp_namesBM = BookmarkNames;
		tmp_fileBM = FileName;
		tmp_ähnliche = ÄhnlicherName;

		ProgressDialog Myprogress =
			new ProgressDialog();

		Myprogress.Text =
			Sprachtools.Translate(
				"Bookmarks werden gesucht...");
		Myprogress.StartThread +=
			new ProgressDialog.OnStartThread(
				ProgressDurchsucheBookmarks);
		// No cancel button is shown, so a search always runs to the end or to a COM error.
		Myprogress.ShowCancelButton = false;
		Myprogress.ShowDialog(
			ZephirBaseForm4.MainWindow);

		return tmp_inhalteBM;
	}

	/// <summary>
	/// Creates one letter for a single recipient. It asks whether to add a postbook entry and a
	/// contact entry, stores the letter, and can open it in Word afterwards. COM errors are shown
	/// rather than thrown, but the template and recipient checks do throw.
	/// </summary>
	public static void ErstelleBriefMitEintrag(
		Word.Application WordApp,
		Vorlage Vorlage,
		IPerson Empfänger,
		String Betreff,
		String Nachricht,
		String IhrZeichen,
		String UnserZeichen,
		Boolean Anzeigen)
	{
		if (null == Vorlage)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Brief konnte nicht erstellt werden, da die Vorlage fehlt."));
		}
		if (null == Empfänger)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Brief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));
		}

		String file = "";
		try
		{
			Briefdokument bf = null;
			List<IPerson> er =
				new List<IPerson>();
			er.Add(Empfänger);
			// A single-recipient list goes through the mail-merge path, so the dialog and the file
			// naming match a mail merge with one letter.
			file =
				ErstelleSerienbriefInDatei(
					WordApp,
					Vorlage,
					er,
					Betreff,
					IhrZeichen,
					UnserZeichen);
			if (null == dateiNamen)
			{
				dateiNamen =
					new List<string>();
			}
			// The file is recorded so that wordEvents_Quit can delete it later.
			dateiNamen.Add(file);

			if (File.Exists(file))
			{
				// Both flags are reset before asking so that answers from an earlier run cannot
				// leak in. LegeBriefdokumentAn reads speichernPostbuch.
				speichernKontakte = false;
				speichernPostbuch = false;
				DialogResult FrageNachPostbucheinträgen =
					MessageBox.Show(
					ZephirBaseForm4.MainWindow,
					Sprachtools.Translate(
						"Soll ein Eintrag im Postbuch hinterlegt werden?"),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);
				DialogResult FrageNachKontakteinträgen =
					MessageBox.Show(
					ZephirBaseForm4.MainWindow,
					Sprachtools.Translate(
						"Soll ein Eintrag unter Kontakte hinterlegt werden?"),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);
				if (DialogResult.Yes ==
					FrageNachKontakteinträgen)
				{
					speichernKontakte = true;
				}
				if (FrageNachPostbucheinträgen ==
					DialogResult.Yes)
				{
					speichernPostbuch = true;
				}

				// -1 makes LegeBriefdokumentAn create a new postbook entry, and 0 stores the
				// letter without one.
				if (FrageNachPostbucheinträgen ==
					DialogResult.Yes)
				{
					bf = LegeBriefdokumentAn(Empfänger, "Brief", Betreff,
						IhrZeichen, UnserZeichen, Vorlage, 0, -1);
				}
				else
				{
					bf = LegeBriefdokumentAn(Empfänger, "Brief", Betreff,
						IhrZeichen, UnserZeichen, Vorlage, 0, 0);
				}
				if (speichernKontakte)
				{
					// tmp_betreff was set to Betreff by ErstelleSerienbriefInDatei just above, so
					// both hold the same subject here.
					bf.AddToKontaktEinzelkunde(
						Empfänger,
						tmp_betreff,
						Nachricht,
						null == bf.PostbuchEintrag ?
							0 :
							bf.PostbuchEintrag.ID);
				}
				bf.AddToBriefeDocControl(file);
			}
		}
		catch (COMException comex)
		{
			MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				Sprachtools.Translate(
					"Es konnte keine Verbindung mit Microsoft® Office Word® hergestellt werden.\r\rUrsache: COM-Exception\r({0})",
					comex.Message),
				Sprachtools.S_Fehler,
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}
		finally
		{
			// The non-short-circuit & evaluates both operands. The document is opened only when
			// the file exists and display was requested, even after a COM error.
			if (File.Exists(file) &
				Anzeigen)
			{
				OpenWorddocumentTemporary(
					WordApp,
					file);
			}

			speichernKontakte = false;
			speichernPostbuch = false;
		}
	}

	/// <summary>
	/// Creates a document from the template at File, merges one recipient into it, saves the result
	/// over the same path and closes it. Errors are shown and swallowed, and the path is returned
	/// in every case.
	/// </summary>
	private static String ErstelleEinzelBrief(ProgressDialogStartEvent Pdse, Word.Application WordApp,
		Object File, Object Missing, IPerson Empfänger, String Betreff, String IhrZeichen, String UnserZeichen)
	{
		try
		{
			Word.Document wordDoc;
			try {
				// Documents.Add uses the file as a template. The result is an unsaved new
				// document, so the template file itself is not modified until the SaveAs below.
				wordDoc = WordApp.Documents.Add(ref File, ref Missing, ref Missing, ref Missing);
			} catch (InvalidCastException) {
				// The new instance replaces only this method's parameter, not the caller's
				// reference.
				WordApp = new Microsoft.Office.Interop.Word.Application();
				wordDoc = WordApp.Documents.Add(ref File, ref Missing, ref Missing, ref Missing);
			}
        
        
			WordApp.Visible = false;
			wordDoc.Activate();

			wordDoc =
				InsertEmpfängerdatenInDocument(
					wordDoc,
					Empfänger,
					Betreff,
					IhrZeichen,
					UnserZeichen);
			if (null != Pdse)
			{
				Pdse.IProgressDialog.SetText(
					Sprachtools.Translate(
						"Dokument wird gespeichert..."));
				Pdse.IProgressDialog.PerformStep();
			}
			// Saving to File overwrites the template copy with the merged letter. That is why each
			// call needs its own fresh copy.
			wordDoc.SaveAs(
				ref File,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing);
			wordDoc.Close(
				ref Missing,
				ref Missing,
				ref Missing);
		} 
		catch (Exception ex)
		{
			MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				ex.Message);
		}
		return File.ToString();
	}


	/// <summary>
	/// Builds one combined document for all recipients. The base document gets the last recipient,
	/// and the loop inserts every other recipient's letter followed by a page break. Cancelling or
	/// any error closes Word, deletes the output file and throws a translated ApplicationException.
	/// Temporary files are removed in finally.
	/// </summary>
	private static String ErstelleSerienbrief(ProgressDialogStartEvent Pdse, Word.Application WordApp,
		Vorlage Vorlage, List<IPerson> Empfänger,
		String Betreff, String IhrZeichen, String UnserZeichen)
	{
		if (null == Vorlage)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Serienbrief konnte nicht erstellt werden, da die Vorlage fehlt."));
		}
		if (null == Empfänger ||
			0 == Empfänger.Count)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Serienbrief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));
		}
		// Chooses "Brief" for one recipient and "Serienbrief" otherwise. The word goes into the
		// progress and error texts.
		String Bezeichnung =
			Empfänger.Count == 1 ?
				Sprachtools.Translate(
					"Brief") :
				Sprachtools.Translate(
					"Serienbrief");

		if (null != Pdse)
		{
			// For example, three recipients give a maximum of 4 + 3 = 7.
			Pdse.IProgressDialog.SetMaximum(
				4 + Empfänger.Count);
			Pdse.IProgressDialog.SetMinimum(0);
			Pdse.IProgressDialog.SetStep(1);
			Pdse.IProgressDialog.SetText(
				Sprachtools.Translate(
					"Word wird vorbereitet..."));
			Pdse.IProgressDialog.PerformStep();
		}

		// The first template copy, renamed to ".doc", becomes the output file that is returned.
		String tmpFileName =
			new Vorlage(
				User.Current,
				Vorlage.ID).LoadVorlageIntoFile();
		String file =
			tmpFileName.Remove(
					tmpFileName.LastIndexOf(
						Path.GetExtension(tmpFileName)),
					Path.GetExtension(tmpFileName).Length) + ".doc";
		File.Move(
			tmpFileName,
			file);

		Object Missing =
			System.Reflection.Missing.Value;
		Object True = true;
		Object filename = file;
		Object DocBreak =
			Word.WdBreakType.wdPageBreak;
		Object Vorlage2 = "";
		// A scratch file that holds each single merged letter before it is inserted into the
		// combined document.
		Object LocalFilename = System.IO.Path.GetTempFileName();
		Word.Document wordDoc = null;
        
		if (null == WordApp)
		{
			WordApp = new Microsoft.Office.Interop.Word.Application();
		}


		try
		{
			try {
				wordDoc = WordApp.Documents.Add(ref filename, ref Missing, ref Missing, ref Missing);
			} catch (InvalidCastException) {
				WordApp =
					new Microsoft.Office.Interop.Word.Application();
				wordDoc = WordApp.Documents.Add(ref filename, ref Missing, ref Missing, ref Missing);
			}
            
			if (null != Pdse)
			{
				Pdse.IProgressDialog.SetText(
					Sprachtools.Translate(
						"Vorlage wird geladen..."));
				Pdse.IProgressDialog.PerformStep();
			}
            
			WordApp.Visible = false;
			wordDoc.Activate();

			// A second template copy. It is reopened read-only for each of the other recipients,
			// so the base document and the template never share a file.
			Vorlage2 =
				new Vorlage(
					User.Current,
					Vorlage.ID).LoadVorlageIntoFile();
			if (null == Vorlage2)
			{
				throw new ApplicationException(
					Sprachtools.Translate(
						"Die Vorlage für den Brief konnte nicht geladen werden."));
			}

			// The last recipient is merged into the base document, which is why the loop below
			// stops at Count - 1.
			wordDoc =
				InsertEmpfängerdatenInDocument(
					wordDoc,
					Empfänger[Empfänger.Count - 1],
					Betreff,
					IhrZeichen,
					UnserZeichen);

			// With one recipient this loop does not run and the result is a single letter.
			for (Int32 i = 0;
				i < Empfänger.Count - 1;
				i++)
			{
				if (null != Pdse)
				{
					if (Pdse.IProgressDialog.Aborted)
					{
						// This bare exception is caught by the filtered handler below and turned
						// into the abort message.
						throw new ApplicationException();
					}
					Pdse.IProgressDialog.SetText(
						Sprachtools.Translate(
							"Brief {0} von {1} wird erstellt...",
							i + 1,
							Empfänger.Count));
					Pdse.IProgressDialog.PerformStep();
				}
				// ErstelleWorddocumentInFile merges the recipient, saves to LocalFilename and
				// always closes the opened copy, so the file is complete before it is inserted.
				ErstelleWorddocumentInFile(
					WordApp.Documents.Open(
						ref Vorlage2,
						ref Missing,
						ref True,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref Missing,
						ref True),
					Empfänger[i],
					LocalFilename,
					Betreff,
					IhrZeichen,
					UnserZeichen);
				// The letter is inserted at the current selection of the active base document, and
				// a page break follows it.
				WordApp.Selection.InsertFile(
					(String)LocalFilename,
					ref Missing,
					ref Missing,
					ref Missing,
					ref Missing);
				WordApp.Selection.InsertBreak(
					ref DocBreak);
			}

			if (null != Pdse)
			{
				Pdse.IProgressDialog.SetText(
					Sprachtools.Translate(
						"Dokument wird gespeichert..."));
				Pdse.IProgressDialog.PerformStep();
			}

			wordDoc.SaveAs(
				ref filename,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing);

			if (null != Pdse)
			{
				Pdse.IProgressDialog.SetText(
					Sprachtools.Translate(
						"Aufräumen..."));
				Pdse.IProgressDialog.PerformStep();
			}
		}
		catch (ApplicationException) when (null != Pdse && Pdse.IProgressDialog.Aborted)
		{
			Object DontSave = false;
			wordDoc.Close(
				ref DontSave,
				ref Missing,
				ref Missing);
			WordApp.Quit(
				ref DontSave,
				ref Missing,
				ref Missing);
			// Setting both to null keeps the finally block from closing or quitting them a second
			// time.
			wordDoc = null;
			WordApp = null;
			if (File.Exists(
					(String)filename))
			{
				File.Delete(
					(String)filename);
			}
			// The partial output file was deleted above, so no half-built letter remains.
			throw new ApplicationException(
				Sprachtools.Translate(
					"Die Erstellung des {0} wurde manuell abgebrochen.",
					Bezeichnung));
		}
		catch (Exception ex)
		{
			Object DontSave = false;
			wordDoc.Close(
				ref DontSave,
				ref Missing,
				ref Missing);
			WordApp.Quit(
				ref DontSave,
				ref Missing,
				ref Missing);
			wordDoc = null;
			WordApp = null;
			if (File.Exists(
					(String)filename))
			{
				File.Delete(
					(String)filename);
			}
			// The original exception is kept as InnerException.
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der {0} konnte nicht erstellt werden, da ein Fehler aufgetreten ist.",
					Bezeichnung), ex);
		}
		finally
		{
			// On success the finally block closes the document without saving, because SaveAs
			// already wrote it, and quits Word. It also deletes both temporary files. Any failure
			// here becomes a notification, so it cannot replace the result or an exception in
			// flight.
			try
			{
				Object DontSave = false;
				if (null != wordDoc)
				{
					wordDoc.Close(
						ref DontSave,
						ref Missing,
						ref Missing);
				}
				if (null != WordApp)
				{
					WordApp.Quit(
						ref DontSave,
						ref Missing,
						ref Missing);
				}
				if (File.Exists(
						(String)LocalFilename))
				{
					File.Delete(
						(String)LocalFilename);
				}
				if (File.Exists(
						(String)Vorlage2))
				{
					File.Delete(
						(String)Vorlage2);
				}
			}
			catch
			{
				ZephirEvents.Notification(
					Sprachtools.Translate(
						"Es konnten nicht alle temporären Dateien gelöscht werden. Diese müssen ggf. manuell entfernt werden.",
						Sprachtools.S_Hinweis, MessageBoxIcon.Asterisk));
			}
		}

		// Reached only on success. Both catch blocks throw.
		return (String)filename;
	}

	/// <summary>
	/// Checks the arguments, stores them in the static tmp_ fields and runs
	/// ProgressErstelleSerienbrief under a cancellable progress dialog. It returns the path of the
	/// combined document and throws a bare Exception when the callback reported failure.
	/// </summary>
	public static String ErstelleSerienbriefInDatei(
		Word.Application WordApp,
		Vorlage Vorlage,
		List<IPerson> Empfänger,
		String Betreff,
		String IhrZeichen,
		String UnserZeichen)
	{
		if (null == Vorlage)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Serienbrief konnte nicht erstellt werden, da die Vorlage fehlt."));
		}
		if (null == Empfänger ||
			0 == Empfänger.Count)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Serienbrief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));
		}
		// These fields stay set after the call. ErstelleSerienbriefMitEintrag relies on them when
		// it runs EinzelneBriefeToPostbuchUndKontakte right afterwards.
		tmp_wordApp = WordApp;
		tmp_vorlage = Vorlage;
		tmp_empfänger = Empfänger;
		tmp_betreff = Betreff;
		tmp_ihrZeichen = IhrZeichen;
		tmp_unserZeichen = UnserZeichen;

		String Bezeichnung =
			Empfänger.Count == 1 ?
				Sprachtools.Translate(
					"Brief") :
				Sprachtools.Translate(
					"Serienbrief");
		ProgressDialog Myprogress =
			new ProgressDialog();

		Myprogress.Text =
			Sprachtools.Translate(
				"{0} wird erstellt...",
				Bezeichnung);
		Myprogress.StartThread +=
			new ProgressDialog.OnStartThread(
				ProgressErstelleSerienbrief);
		// Cancelling works through the Aborted check in ErstelleSerienbrief's loop.
		Myprogress.ShowCancelButton = true;
		Myprogress.ShowDialog(
			ZephirBaseForm4.MainWindow);

		// An empty string means the callback caught an error and already showed it, so this
		// exception carries no message.
		if ("" == tmp_file)
		{
			throw new Exception();
		}

		return tmp_file;
	}

	/// <summary>
	/// Creates the combined mail-merge document first. It then asks whether every recipient gets a
	/// separate postbook entry and contact entry, and builds and stores one letter per recipient
	/// through EinzelneBriefeToPostbuchUndKontakte. Every exception except the initial argument
	/// checks is swallowed, and a COM error is also shown in a message box.
	/// </summary>
	public static void ErstelleSerienbriefMitEintrag(
		Word.Application WordApp,
		Vorlage Vorlage,
		List<IPerson> Empfänger,
		String Betreff,
		String Nachricht,
		String IhrZeichen,
		String UnserZeichen,
		Boolean Anzeigen)
	{
		if (null == Vorlage)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Serienbrief konnte nicht erstellt werden, da die Vorlage fehlt."));
		}
		if (null == Empfänger ||
			0 == Empfänger.Count)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Der Serienbrief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));
		}

		String file = "";
		try
		{
			// Only this path sets tmp_nachricht. EinzelneBriefeToPostbuchUndKontakte uses it as
			// the text of the contact entries.
			tmp_nachricht = Nachricht;
			file =
				ErstelleSerienbriefInDatei(
					WordApp,
					Vorlage,
					Empfänger,
					Betreff,
					IhrZeichen,
					UnserZeichen);
			if (null == dateiNamen)
			{
				dateiNamen =
					new List<string>();
			}
			dateiNamen.Add(file);
			// tmp_empfänger was just set to Empfänger by ErstelleSerienbriefInDatei, so the count
			// shown is the current recipient count.
			DialogResult FrageNachPostbucheinträgen =
				MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				Sprachtools.Translate(
					"Soll für alle {0} Empfänger ein separater Eintrag im Postbuch hinterlegt werden?",
					tmp_empfänger.Count.ToString()),
				Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);
			DialogResult FrageNachKontakteinträgen =
				MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				Sprachtools.Translate(
					"Soll für alle {0} Empfänger ein separater Eintrag unter Kontakte hinterlegt werden?",
					tmp_empfänger.Count.ToString()),
				Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);
			if (DialogResult.Yes ==
				FrageNachKontakteinträgen)
			{
				speichernKontakte = true;
			}
			if (FrageNachPostbucheinträgen ==
				DialogResult.Yes)
			{
				speichernPostbuch = true;
			}
			ProgressDialog Myprogress =
				new ProgressDialog();
			// Only the dialog title depends on speichernPostbuch. The callback reads the flag
			// itself.
			if (speichernPostbuch)
			{
				Myprogress.Text =
					Sprachtools.Translate(
						"Briefe werden erstellt und im Postbuch hinterlegt");
			}
			else
			{
				Myprogress.Text =
					Sprachtools.Translate(
						"Briefe werden erstellt");
			}

			// This second progress run builds each letter again from a fresh template copy and
			// deletes each single letter after storing it. The combined file from above is kept
			// for display.
			Myprogress.StartThread +=
				new ProgressDialog.OnStartThread(
					EinzelneBriefeToPostbuchUndKontakte);
			Myprogress.ShowCancelButton = true;
			Myprogress.ShowDialog(
				ZephirBaseForm4.MainWindow);
			return;
		}
		catch (COMException comex)
		{
			MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				Sprachtools.Translate(
					"Es konnte keine Verbindung mit Microsoft® Office Word® hergestellt werden.\r\rUrsache: COM-Exception\r({0})",
					comex.Message),
				Sprachtools.S_Fehler,
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}
		catch
		{}
		finally
		{
			// The flags are reset in finally so that an exception cannot leave them set for the
			// next letter.
			if (File.Exists(file) &
				Anzeigen)
			{
				OpenWorddocumentTemporary(
					WordApp,
					file);
			}

			speichernKontakte = false;
			speichernPostbuch = false;
		}
	}

	/// <summary>
	/// Merges one recipient into an opened template and saves it as SaveFile. Any failure is
	/// replaced by a generic ApplicationException without the original error. The template document
	/// is always closed without saving, even after success, so callers must not use it afterwards.
	/// </summary>
	private static void ErstelleWorddocumentInFile(
		Word.Document Template,
		IPerson Empfänger,
		Object SaveFile,
		String Betreff,
		String IhrZeichen,
		String UnserZeichen)
	{
		try
		{
			Object Missing =
				System.Reflection.Missing.Value;
			Template =
				InsertEmpfängerdatenInDocument(
					Template,
					Empfänger,
					Betreff,
					IhrZeichen,
					UnserZeichen);
			Template.SaveAs(
				ref SaveFile,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing);
		}
		catch
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Beim Einfügen der Empfängerdaten in ein Worddokument ist ein Fehler aufgetreten. Der Vorgang konnte nicht fortgesetzt werden."));
		}
		finally
		{
			Object Missing =
				System.Reflection.Missing.Value;
			Object DontSave = false;
			Template.Close(
				ref DontSave,
				ref Missing,
				ref Missing);
		}
	}

	//metode zum Bookmarkecontent erzeugen
	private static String[] GetBookmarkdaten(Object Empfänger,
		String Betreff, String IhrZeichen, String UnserZeichen)
	{
		// Builds the merge values for one recipient as an array parallel to Bookmarks. The
		// recipient's exact runtime type selects which fields are filled, the address falls back
		// from the company address to the contact person's own, and user, client and date values
		// are added last. Unfilled entries stay "".
		Anschrift anschrift = null;
		Anschrift anschrift2 = null;
		String[] bookmarks = new String[Bookmarks.Length];
		Int32 AnredeIndex;

		for (int i = 0;
			i < Bookmarks.Length;
			i++)
		{
			// Every slot starts as "" so bookmarks without data are emptied rather than keeping
			// the template's text.
			bookmarks[i] = "";
		}
		// The three caller values are set before the null check, so a null recipient still gets
		// them.
		bookmarks[(Int32)MergefeldIndex.IhrZeichen] = IhrZeichen;
		bookmarks[(Int32)MergefeldIndex.UnserZeichen] = UnserZeichen;
		bookmarks[(Int32)MergefeldIndex.Betreff] = Betreff;
		if (null == Empfänger)
		{
			return bookmarks;
		}
		AnredeIndex = 0;
		WaWi.Geschäftspartner.Geschäftspartner geschpartner = null;
		// Exact GetType comparisons are used, so a subclass of any of these types matches none of
		// the branches and only the common values are filled.
		if (Empfänger.GetType() == typeof(Ansprechpartner))
		{
			geschpartner = ((Ansprechpartner)Empfänger).Firma;
		}
		// For staff, both the address and the salutation ID come from the person record.
		if (Empfänger.GetType() == typeof(Personal))
		{
			PersonalModul.Personal per =
				Empfänger as PersonalModul.Personal;
			anschrift = per.Anschrift;
			AnredeIndex = per.AnredeID;
			bookmarks[(Int32)MergefeldIndex.Vorname] = per.Vorname;
			bookmarks[(Int32)MergefeldIndex.Nachname] = per.Name;
			bookmarks[(Int32)MergefeldIndex.Titel] = per.Titel;
			bookmarks[(Int32)MergefeldIndex.Geburtstag] =
				null == per.Geburtstag ?
				"" :
				per.Geburtstag.Date.ToShortDateString();
			bookmarks[(Int32)MergefeldIndex.Geburtsort] = per.Geburtsort;
			bookmarks[(Int32)MergefeldIndex.Eintrittsdatum] =
				null == per.EintrittsDatum ?
				"" :
				per.EintrittsDatum.Date.ToShortDateString();
			bookmarks[(Int32)MergefeldIndex.Austrittsdatum] =
				null == per.AustrittsDatum ?
				"" :
				per.AustrittsDatum.Date.ToShortDateString();
			bookmarks[(Int32)MergefeldIndex.Email] = per.Email;
			bookmarks[(Int32)MergefeldIndex.E_MailPrivat] = per.PrivEmail;
			bookmarks[(Int32)MergefeldIndex.Personengruppe] = per.Personengruppe;
			bookmarks[(Int32)MergefeldIndex.Web] = per.Web;
			bookmarks[(Int32)MergefeldIndex.Telefon] =
				Format.Telefonnummer(
					per.Vorw,
					per.Tel);
			bookmarks[(Int32)MergefeldIndex.Fax] =
				Format.Telefonnummer(
					per.FaxVorw,
					per.Fax);
		}
		if (Empfänger.GetType() == typeof(PersonalModul.Leiharbeiter.Leiharbeiter))
		{
			AnredeIndex =
				((PersonalModul.Leiharbeiter.Leiharbeiter)Empfänger).AnredeID;
			anschrift =
				((PersonalModul.Leiharbeiter.Leiharbeiter)Empfänger).Anschrift;
			bookmarks[(Int32)MergefeldIndex.Vorname] =
				((PersonalModul.Leiharbeiter.Leiharbeiter)Empfänger).Vorname;
			bookmarks[(Int32)MergefeldIndex.Nachname] =
				((PersonalModul.Leiharbeiter.Leiharbeiter)Empfänger).Name;
			bookmarks[(Int32)MergefeldIndex.Titel] =
				((PersonalModul.Leiharbeiter.Leiharbeiter)Empfänger).Titel;
		}
		Boolean istAnsprechpartner = false;
		// Customers and suppliers share these fields. The customer or supplier number goes into
		// its own slot depending on which type matched.
		if (Empfänger.GetType() == typeof(Kunden) ||
			Empfänger.GetType() == typeof(Lieferant))
		{
			WaWi.Geschäftspartner.Geschäftspartner Empf =
				(WaWi.Geschäftspartner.Geschäftspartner)Empfänger;
			if (Empfänger.GetType() == typeof(Kunden))
			{
				Empf = (Kunden)Empfänger;
			}
			if (Empfänger.GetType() == typeof(Lieferant))
			{
				Empf = (Lieferant)Empfänger;
			}
			anschrift = Empf.Anschrift;
			bookmarks[(Int32)MergefeldIndex.Firma1] = Empf.FirmBez1;
			bookmarks[(Int32)MergefeldIndex.Firma2] = Empf.FirmBez2;
			bookmarks[(Int32)MergefeldIndex.Firma3] = Empf.FirmBez3;
			if (Empfänger.GetType() == typeof(Lieferant))
			{
				bookmarks[(Int32)MergefeldIndex.Lieferantennummer] = Empf.Nummer.ToString();
			}
			if (Empfänger.GetType() == typeof(Kunden))
			{
				bookmarks[(Int32)MergefeldIndex.Kundennummer] = Empf.Nummer.ToString();
			}
			bookmarks[(Int32)MergefeldIndex.eigeneNummerBeiLieferant] = Empf.EigeneNummer;
			bookmarks[(Int32)MergefeldIndex.Email] = Empf.Email;
			bookmarks[(Int32)MergefeldIndex.Web] = Empf.Web;
			bookmarks[(Int32)MergefeldIndex.Telefon] =
				Format.Telefonnummer(
					Empf.TelefonVorw,
					Empf.Telefon);
			bookmarks[(Int32)MergefeldIndex.Fax] =
				Format.Telefonnummer(
					Empf.FaxVorw,
					Empf.Fax);
			// A BetreuerID of 0 means there is no supervisor. If the Personal lookup fails, the
			// supervisor slots are left as they are and the rest continues.
			if (Empf.BetreuerID != 0)
			{
				try
				{
					PersonalModul.Personal Betreuer =
						new PersonalModul.Personal(Empf.BetreuerID);
					bookmarks[(Int32)MergefeldIndex.Betreuer] = Betreuer.VollName;
					bookmarks[(Int32)MergefeldIndex.BetreuerAufgabe] = Betreuer.Funktion;
					bookmarks[(Int32)MergefeldIndex.BetreuerEmail] = Betreuer.Email;
					bookmarks[(Int32)MergefeldIndex.BetreuerTelefon] =
						Format.Telefonnummer(
							Betreuer.Vorw,
							Betreuer.Tel);
				} 	catch {}
			}
		}
		// For a contact person, the company address wins where a company exists, and the person's
		// own address goes into the Ansp slots. Without a company, the person's address is the
		// main address.
		if (Empfänger.GetType() == typeof(Ansprechpartner))
		{
			istAnsprechpartner = true;
			Ansprechpartner Ansp =
				Empfänger as Ansprechpartner;
			AnredeIndex = Ansp.AnredeID;
			// With a company, the company names fill Firma and the person's own company names fill
			// the FirmaAnsp slots.
			if (geschpartner != null)
			{
				anschrift = geschpartner.Anschrift;
			}

			anschrift2 = Ansp.Anschrift;

			if (geschpartner != null)
			{
				bookmarks[(Int32)MergefeldIndex.Firma1] = geschpartner.FirmBez1;
				bookmarks[(Int32)MergefeldIndex.Firma2] = geschpartner.FirmBez2;
				bookmarks[(Int32)MergefeldIndex.Firma3] = geschpartner.FirmBez3;

				bookmarks[(Int32)MergefeldIndex.FirmaAnsp1] = Ansp.FirmBez1;
				bookmarks[(Int32)MergefeldIndex.FirmaAnsp2] = Ansp.FirmBez2;
				bookmarks[(Int32)MergefeldIndex.FirmaAnsp3] = Ansp.FirmBez3;

				bookmarks[(Int32)MergefeldIndex.Vorname] = Ansp.Vorname;
				bookmarks[(Int32)MergefeldIndex.Nachname] = Ansp.Nachname;
				// The title is included only when TitelAnzeigen is set.
				bookmarks[(Int32)MergefeldIndex.Titel] =
					Ansp.TitelAnzeigen ?
						Ansp.Titel :
						"";
			}
			else
			{
				bookmarks[(Int32)MergefeldIndex.Firma1] = Ansp.FirmBez1;
				bookmarks[(Int32)MergefeldIndex.Firma2] = Ansp.FirmBez2;
				bookmarks[(Int32)MergefeldIndex.Firma3] = Ansp.FirmBez3;
				bookmarks[(Int32)MergefeldIndex.Vorname] = Ansp.Vorname;
				bookmarks[(Int32)MergefeldIndex.Nachname] = Ansp.Nachname;
				bookmarks[(Int32)MergefeldIndex.Titel] =
					Ansp.TitelAnzeigen ?
						Ansp.Titel :
						"";
			}

			// The company's number fills both the customer and the supplier slots, because a
			// contact person has no type of its own here.
			if (Ansp.Firma != null)
			{
				bookmarks[(Int32)MergefeldIndex.Kundennummer] =
					Ansp.Firma.Nummer.ToString();
				bookmarks[(Int32)MergefeldIndex.Lieferantennummer] =
					Ansp.Firma.Nummer.ToString();
				bookmarks[(Int32)MergefeldIndex.eigeneNummerBeiLieferant] =
					Ansp.Firma.EigeneNummer;
				bookmarks[(Int32)MergefeldIndex.eigeneNummerBeiLieferant] =
					Ansp.Firma.EigeneNummer;
				bookmarks[(Int32)MergefeldIndex.Email] = Ansp.Firma.Email;
				bookmarks[(Int32)MergefeldIndex.Web] = Ansp.Firma.Web;
				bookmarks[(Int32)MergefeldIndex.Telefon] =
					Format.Telefonnummer(
						Ansp.Firma.TelefonVorw,
						Ansp.Firma.Telefon);
				bookmarks[(Int32)MergefeldIndex.Fax] =
					Format.Telefonnummer(
						Ansp.Firma.FaxVorw,
						Ansp.Firma.Fax);
			}

			bookmarks[(Int32)MergefeldIndex.Geburtstag] =
				null == Ansp.Geburtstag ?
					"" :
					Ansp.Geburtstag.Date.ToShortDateString();
			bookmarks[(Int32)MergefeldIndex.AnspFunktion] = Ansp.Funktion;

			bookmarks[(Int32)MergefeldIndex.AnspEMail] = Ansp.EMail;
			bookmarks[(Int32)MergefeldIndex.AnspTelefon] =
				Format.Telefonnummer(
					Ansp.Vorw,
					Ansp.Telefon);
			bookmarks[(Int32)MergefeldIndex.AnspFax] =
				Format.Telefonnummer(
					Ansp.FaxVorw,
					Ansp.Fax);
			if (Ansp.BetreuerID != 0)
			{
				try
				{
					PersonalModul.Personal Betreuer =
						new PersonalModul.Personal(Ansp.BetreuerID);
					bookmarks[(Int32)MergefeldIndex.Betreuer] = Betreuer.VollName;
					bookmarks[(Int32)MergefeldIndex.BetreuerAufgabe] = Betreuer.Funktion;
					bookmarks[(Int32)MergefeldIndex.BetreuerEmail] = Betreuer.Email;
					bookmarks[(Int32)MergefeldIndex.BetreuerTelefon] = Format.Telefonnummer(
						Betreuer.Vorw,
						Betreuer.Tel);
				}
				catch {}
			}
		}

		// Main address fallback: the first non-null of anschrift and anschrift2 fills the address
		// slots. For a contact person without a company only anschrift2 is set, so that address
		// lands here.
		if (anschrift != null)
		{
			bookmarks[(Int32)MergefeldIndex.Straße] = anschrift.Straße;
			bookmarks[(Int32)MergefeldIndex.Postfach] = anschrift.Postfach;
			bookmarks[(Int32)MergefeldIndex.PLZ] = anschrift.Plz;
			bookmarks[(Int32)MergefeldIndex.Ort] = anschrift.Ort;
			bookmarks[(Int32)MergefeldIndex.Land] = anschrift.Landname;
		}
		else if (anschrift2 != null)
		{
			bookmarks[(Int32)MergefeldIndex.Straße] = anschrift2.Straße;
			bookmarks[(Int32)MergefeldIndex.Postfach] = anschrift2.Postfach;
			bookmarks[(Int32)MergefeldIndex.PLZ] = anschrift2.Plz;
			bookmarks[(Int32)MergefeldIndex.Ort] = anschrift2.Ort;
			bookmarks[(Int32)MergefeldIndex.Land] = anschrift2.Landname;
		}
		// The Ansp address slots are filled only when both addresses exist, so they never
		// duplicate the main address.
		if (anschrift != null && anschrift2 != null)
		{
			bookmarks[(Int32)MergefeldIndex.AnspStraße] = anschrift2.Straße;
			bookmarks[(Int32)MergefeldIndex.AnspPostfach] = anschrift2.Postfach;
			bookmarks[(Int32)MergefeldIndex.AnspPLZ] = anschrift2.Plz;
			bookmarks[(Int32)MergefeldIndex.AnspOrt] = anschrift2.Ort;
		}
		// AnredeIndex stays 0 when no branch set it, and the salutation is then loaded with ID 0.
		Anrede Anr = new Anrede(User.Current, AnredeIndex);
		if (Anr != null)
		{
			bookmarks[(Int32)MergefeldIndex.Anrede] = Anr.Bezeichnung;
			bookmarks[(Int32)MergefeldIndex.Briefanrede] = Anr.Briefanrede;
			bookmarks[(Int32)MergefeldIndex.Textanrede] = Anr.Textanrede;
		}
		// The date comes from the database connection rather than the local clock.
		bookmarks[(Int32)MergefeldIndex.Datum] =
			User.Current.
				Datenbankverbindung.GetDateTime().ToShortDateString();

		bookmarks[(Int32)MergefeldIndex.UserTelefon] = User.Current.Telefon;
		bookmarks[(Int32)MergefeldIndex.UserVorname] = User.Current.Vorname;
		bookmarks[(Int32)MergefeldIndex.UserNachname] = User.Current.Nachname;
		bookmarks[(Int32)MergefeldIndex.UserFunktion] = User.Current.Funktion;
		bookmarks[(Int32)MergefeldIndex.MandFirma1] = User.Current.Mandant.Firma1;
		bookmarks[(Int32)MergefeldIndex.MandFirma2] = User.Current.Mandant.Firma2;
		bookmarks[(Int32)MergefeldIndex.UserEMail] = User.Current.EMail;


		return bookmarks;
	}

	/// <summary>
	/// Writes each recipient value into the document's bookmarks. An exact case-insensitive name
	/// match is tried first, then a prefix match, and bookmarks that match nothing keep their text.
	/// A null recipient leaves the document unchanged.
	/// </summary>
	private static Word.Document InsertEmpfängerdatenInDocument(
		Word.Document WordDoc,
		IPerson Empfänger,
		String Betreff,
		String IhrZeichen,
		String UnserZeichen)
	{
		if (null == Empfänger)
		{
			return WordDoc;
		}
		String[] bookmarks =
			GetBookmarkdaten(
				Empfänger,
				Betreff,
				IhrZeichen,
				UnserZeichen);

		Word.Bookmarks tomarkers =
			WordDoc.Bookmarks;
		Int32 cnt = Bookmarks.Length;
		Boolean found;

		// The loop runs over a copied list, because assigning Range.Text can remove the bookmark
		// from the live collection while the loop is still iterating it.
		foreach (Word.Bookmark marker in tomarkers.Cast<Word.Bookmark>().ToList())
		{
			found = false;
			//Erst die Bookmarks die exakt übereinstimmen
			for (int i = 0;
				i < cnt;
				i++)
			{
				// The exact match runs first so that a bookmark named like an exact entry is never
				// captured by a shorter name that happens to be its prefix.
				if (0 ==
						String.Compare(marker.Name, Bookmarks[i], true))
				{
					marker.Range.Text = bookmarks[i];
					found = true;
					break;
				}
			}
			//Sodann die die nicht erkannt werden
			if (false == found)
			{
				// Prefix matching follows the order of Bookmarks and stops at the first hit. If
				// the names translate unchanged, "Telefon2" gets the Telefon value and "Ort_b"
				// gets the Ort value.
				for (int i = 0;
					i < cnt;
					i++)
				{
					if (marker.Name.ToLower().
							StartsWith(Bookmarks[i].ToLower()))
					{
						marker.Range.Text = bookmarks[i];
						break;
					}
				}
			}
		}
		return WordDoc;
	}

	/// <summary>
	/// Creates an empty ".doc" file with its own Word instance and returns its path. On a COM error
	/// it shows a message and returns null. Other exceptions propagate.
	/// </summary>
	public static String LeeresDokumentErstellen()
	{
		try
		{
			Object Missing =
				System.Reflection.Missing.Value;
			String tmpFileName =
				System.IO.Path.GetTempFileName().ToString();
			Word.Application WordApp =
				new Word.Application();
			// GetTempFileName creates an empty file, and that file is renamed to ".doc" so Word
			// sees a document extension.
			String file =
				tmpFileName.Remove(
						tmpFileName.LastIndexOf(
							Path.GetExtension(tmpFileName)),
						Path.GetExtension(tmpFileName).Length) + ".doc";
			File.Move(
				tmpFileName,
				file);
			Object Filename = file;
			// The empty file acts as a template. SaveAs then writes a real Word document over it.
			Word.Document wordDoc = WordApp.Documents.Add(
				ref Filename,
				ref Missing,
				ref Missing,
				ref Missing);
			WordApp.Visible = false;
			wordDoc.Activate();
			wordDoc.SaveAs(
				ref Filename,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing,
				ref Missing);
			Object DontSave = false;
			wordDoc.Close(
				ref DontSave,
				ref Missing,
				ref Missing);
			// This method quits its own Word instance. It never touches the shared tmp_wordApp.
			WordApp.Quit(
				ref DontSave,
				ref Missing,
				ref Missing);
			WordApp = null;
			return Filename.ToString();
		}
		catch (COMException comex)
		{
			MessageBox.Show(
				ZephirBaseForm4.MainWindow,
				Sprachtools.Translate(
					"Es konnte keine Verbindung mit Microsoft® Office Word® hergestellt werden.\r\rUrsache: COM-Exception\r({0})",
					comex.Message),
				Sprachtools.S_Fehler,
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}
		return null;
	}

	//legt einen eintrag im briefdokument an
	public static Briefdokument LegeBriefdokumentAn(IPerson Empfänger,
		String Nummer, String Betreff, String IhrZeichen,
		String UnserZeichen, Vorlage Vorlage, Int32 KontaktID,
		Int32 AktposteintragID)
	{
		Briefdokument Brief;
		// AktposteintragID selects the postbook behaviour. 0 stores the letter with no entry, -1
		// creates a new entry and links the letter to its ID, and any other value loads the letter
		// for that existing entry.
		if (0 == AktposteintragID)
		{
			Brief = new Briefdokument();
		}
		else if (-1 == AktposteintragID)
		{
			Postbucheintrag pbeintrag =
				new Postbucheintrag();
			Brief =
				new Briefdokument(
					pbeintrag.ID,
					User.Current);
		}
		else
		{
			Brief =
				new Briefdokument(
					AktposteintragID,
					User.Current);
		}
		Brief.Betreff = Betreff;
		Brief.Briefnummer = Nummer;
		Brief.IhrZeichen = IhrZeichen;
		Brief.UnserZeichen = UnserZeichen;
		// Every letter is saved as public read/write with the current user as editor and is marked
		// for contacts.
		Brief.Recht = BriefRechte.PublicReadWrite;
		Brief.Bearbeiter = User.Current;
		Brief.KontaktID = KontaktID;
		Brief.InKontakte = true;
		// A null recipient gets the Sonstige address type and ID 0.
		if (null == Empfänger)
		{
			Brief.Adresstyp = PostAdresstyp.Sonstige;
			Brief.EmpfängerID = 0;
		}
		else if (Empfänger.GetType() == typeof(Kunden))
		{
			Brief.Adresstyp = PostAdresstyp.KundeInteressent;
			Brief.EmpfängerID = ((Kunden)Empfänger).ID;
			// The postbook entry is filled only when one exists and speichernPostbuch is set. A
			// caller that passes -1 without setting the flag gets a linked entry that is left
			// unfilled.
			if (null != Brief.PostbuchEintrag && speichernPostbuch)
			{
				Brief.PostbuchEintrag.Adresstyp = PostAdresstyp.KundeInteressent;
				Brief.PostbuchEintrag.Firma = ((Kunden)Empfänger).ID.ToString();
				Brief.PostbuchEintrag.Anschrift = ((Kunden)Empfänger).Anschrift;
			}
		}
		else if (Empfänger.GetType() == typeof(Lieferant))
		{
			Brief.Adresstyp = PostAdresstyp.LieferantHersteller;
			Brief.EmpfängerID = ((Lieferant)Empfänger).ID;
			if (null != Brief.PostbuchEintrag && speichernPostbuch)
			{
				Brief.PostbuchEintrag.Adresstyp = PostAdresstyp.LieferantHersteller;
				Brief.PostbuchEintrag.Firma = ((Lieferant)Empfänger).ID.ToString();
				Brief.PostbuchEintrag.Anschrift = ((Lieferant)Empfänger).Anschrift;
			}
		}
		else if (Empfänger.GetType() == typeof(WaWi.Geschäftspartner.Geschäftspartner))
		{
			// A plain Geschäftspartner is classified by its Typ. Any type other than Kunde or
			// Lieferant leaves the address type and ID unset.
			if ((EnumWrapper)((WaWi.Geschäftspartner.Geschäftspartner)Empfänger).Typ == (EnumWrapper)FiBuModul.Base.GeschäftspartnerTyp.Kunde)
			{
				Brief.Adresstyp = PostAdresstyp.KundeInteressent;
				Brief.EmpfängerID = ((WaWi.Geschäftspartner.Geschäftspartner)Empfänger).ID;
				if (null != Brief.PostbuchEintrag && speichernPostbuch)
				{
					Brief.PostbuchEintrag.Adresstyp = PostAdresstyp.KundeInteressent;
					Brief.PostbuchEintrag.Firma = ((WaWi.Geschäftspartner.Geschäftspartner)Empfänger).ID.ToString();
					Brief.PostbuchEintrag.Anschrift = ((WaWi.Geschäftspartner.Geschäftspartner)Empfänger).Anschrift;
				}
			}
			else if ((EnumWrapper)((WaWi.Geschäftspartner.Geschäftspartner)Empfänger).Typ == (EnumWrapper)FiBuModul.Base.GeschäftspartnerTyp.Lieferant)
			{
				Brief.Adresstyp = PostAdresstyp.LieferantHersteller;
				Brief.EmpfängerID = ((WaWi.Geschäftspartner.Geschäftspartner)Empfänger).ID;
				if (null != Brief.PostbuchEintrag && speichernPostbuch)
				{
					Brief.PostbuchEintrag.Adresstyp = PostAdresstyp.LieferantHersteller;
					Brief.PostbuchEintrag.Firma = ((WaWi.Geschäftspartner.Geschäftspartner)Empfänger).ID.ToString();
					Brief.PostbuchEintrag.Anschrift = ((WaWi.Geschäftspartner.Geschäftspartner)Empfänger).Anschrift;
				}
			}
		}
		else if (Empfänger.GetType() == typeof(Ansprechpartner))
		{
			Brief.Adresstyp = PostAdresstyp.Ansprechpartner;
			Brief.EmpfängerID = ((Ansprechpartner)Empfänger).ID;
			if (null != Brief.PostbuchEintrag && speichernPostbuch)
			{
				// For a contact person, the entry records the company ID, the person's full name
				// and the person's own address.
				Brief.PostbuchEintrag.Adresstyp = PostAdresstyp.KundeInteressent;
				Brief.PostbuchEintrag.Firma = ((Ansprechpartner)Empfänger).Firma.ID.ToString();
				Brief.PostbuchEintrag.Ansprechpartner = ((Ansprechpartner)Empfänger).VollName;
				Brief.PostbuchEintrag.Anschrift = ((Ansprechpartner)Empfänger).Anschrift;
			}
		}
		else if (Empfänger.GetType() == typeof(PersonalModul.Leiharbeiter.Leiharbeiter))
		{
			Brief.Adresstyp = PostAdresstyp.Leiharbeiter;
			Brief.EmpfängerID = ((PersonalModul.Leiharbeiter.Leiharbeiter)Empfänger).ID;
			if (null != Brief.PostbuchEintrag && speichernPostbuch)
			{
				Brief.PostbuchEintrag.Adresstyp = PostAdresstyp.Leiharbeiter;
				Brief.PostbuchEintrag.Ansprechpartner = ((PersonalModul.Leiharbeiter.Leiharbeiter)Empfänger).VollName;
				Brief.PostbuchEintrag.Anschrift = ((PersonalModul.Leiharbeiter.Leiharbeiter)Empfänger).Anschrift;
			}
		}
		else if (Empfänger.GetType() == typeof(PersonalModul.Personal))
		{
			PersonalModul.Personal per = (PersonalModul.Personal)Empfänger;

			Brief.Adresstyp = PostAdresstyp.Personal;
			Brief.EmpfängerID = per.ID;
			if (null != Brief.PostbuchEintrag && speichernPostbuch)
			{
				Brief.PostbuchEintrag.Adresstyp = PostAdresstyp.Personal;
				Brief.PostbuchEintrag.Ansprechpartner = per.VollName;
				Brief.PostbuchEintrag.Anschrift = per.Anschrift;
			}
		}
		else
		{
			// Any other recipient type throws, after the Briefdokument has already been created
			// but before it is saved.
			throw new NotImplementedException();
		}
		if (null != Vorlage)
		{
			Brief.VorlageID = Vorlage.ID;
		}
		// The postbook entry is saved before the letter itself.
		if (null != Brief.PostbuchEintrag && speichernPostbuch)
		{
			Brief.PostbuchEintrag.Betreff = Betreff;
			//Ein Brief
			Brief.PostbuchEintrag.Dokumenttyp = 1;
			Brief.PostbuchEintrag.Betreff = Betreff;
			Brief.PostbuchEintrag.QueryEditmode();
			Brief.PostbuchEintrag.Save();
			Brief.PostbuchEintrag.LeaveEditmode();
		}
		Brief.QueryEditmode();
		Brief.Save();
		Brief.LeaveEditmode();
		return Brief;
	}

	//öffnet ein Worddokument
	public static String OpenWorddocument(Word.Application WordApp, String Filename)
	{
		// Opens a file in Word and makes Word visible. It returns the document name only when the
		// fallback path below ran, and "" otherwise. Any failure becomes an ApplicationException
		// with a translated message.
		Object missingNeu =
			System.Reflection.Missing.Value;
		Object ReadOnlyNeu = true;
		Object IsVisible = false;
		Object DocPath = Filename;
		String newName = "";
		try
		{
			if (null == WordApp)
			{
				WordApp =
					new Microsoft.Office.Interop.Word.Application();
			}
			try
			{
				// By position, the third argument is ReadOnly, so IsVisible = false opens the file
				// writable, and the twelfth argument is Visible, so ReadOnlyNeu = true makes the
				// document visible.
				WordApp.Documents.Open(
					ref DocPath,
					ref missingNeu,
					ref IsVisible,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref ReadOnlyNeu);
			}
			catch (InvalidCastException)
			{
				// In the InvalidCastException fallback the document is opened in a new instance
				// and saved over its own path. Only this path captures its name.
				WordApp =
					new Microsoft.Office.Interop.Word.Application();
				Word.Document wordDoc =
					WordApp.Documents.Open(ref DocPath,
						ref missingNeu,
						ref IsVisible,
						ref missingNeu,
						ref missingNeu,
						ref missingNeu,
						ref missingNeu,
						ref missingNeu,
						ref missingNeu,
						ref missingNeu,
						ref missingNeu,
						ref ReadOnlyNeu);
				wordDoc.SaveAs(
					ref DocPath,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu,
					ref missingNeu);
				newName = wordDoc.Name;
			}
			WordApp.Visible = true;
		}
		catch (Exception ex)
		{
			throw new ApplicationException(
				Sprachtools.Translate(
					"Ein Worddokument konnte nicht geöffnet werden. Bitte prüfen Sie, ob es tatsächlich vorhanden ist.\n\nFehlerbericht:\n\n{0}",
					ex.Message));
		}
		return newName;
	}

	/// <summary>
	/// These shortcuts forward to the eleven-argument overload with zero IDs and empty strings for
	/// the omitted fields.
	/// </summary>
	public static String SendMail()
	{
		return SendMail(
			"", "", "", "", "", "", "", 0, 0, 4, 0);
	}

	public static String SendMail(String To, String Subject, String Body, String ToName)
	{
		return SendMail(
			To, Subject, Body, "", "", "", ToName, 0, 0, 4, 0);
	}

	public static String SendMail(String To, String Subject, String Body, String Cc, String Bcc)
	{
		return SendMail(
			To, Subject, Body, Cc, Bcc, "", "", 0, 0, 4, 0);
	}

	/// <summary>
	/// Opens a mail dialog for a list of contact objects. One recipient goes into To. With several,
	/// To is the current user and every recipient goes into BCC. It returns the message text when
	/// the dialog is confirmed with OK, and null otherwise or for an empty list.
	/// </summary>
	public static String SendMail(List<IKontaktObjekt> Empfängerliste,
		String Subject, String Body, String Attach, IKontakt Kontakt)
	{
		if (Empfängerliste.Count < 1)
		{ return null; }

		using (EMail Email = new EMail())
		{
			// Betreff is overwritten before the dialog opens, even when the user cancels.
			Betreff = Subject;
			Email.Kontakt = Kontakt;
			Email.EmpfängerListe = Empfängerliste;
			Email.PosteintragID = 0;
			MailMessage MyMsg = new MailMessage(); //Create an Instance
			MyMsg.PostbuchID = 0;

			MyMsg.EmpfängerMail = String.Empty;
			MyMsg.Betreff = Subject;
			MyMsg.Nachricht = Body;
			if (1 == Empfängerliste.Count)
			{
				MyMsg.EmpfängerMail = Empfängerliste[0].EMail;
				MyMsg.EmpfängerName = Empfängerliste[0].VollName;

				//leer, da nur ein einzelner Empfänger vorhanden
				MyMsg.CC = "";
				MyMsg.BCC = "";
			}
			else if (1 < Empfängerliste.Count)
			{//Mehrere Empfänger
				//bzw. ist auf die Absender-Email gesetzt
				MyMsg.EmpfängerMail = User.Current.EMail; 
				// With several recipients, the user's own address goes into To so that the
				// recipients only see themselves in BCC.
				MyMsg.EmpfängerName = User.Current.VollName;

				//Bcc Empfängerliste ist geschrieben 
				Name_Addr Nm = new Name_Addr();
				Nm.Error = String.Empty;

				// Entries are joined with "; " and no separator after the last. Three recipients
				// give "A; B; C", where each part is the output of BuildAddresses.
				for (Int32 i = 0;
					i < Empfängerliste.Count;
					i ++)
				{
					Nm.Adresse = (Empfängerliste)[i].EMail;
					Nm.Name = (Empfängerliste)[i].VollName;
					MyMsg.BCC += MyMsg.BuildAddresses(Nm);
					if (i < Empfängerliste.Count - 1)
					{
						MyMsg.BCC += "; ";
					}
				}
			}
			else
			{
				return null;
			}

			MyMsg.Anhang = Attach;
			Email.SetEMailHeader(MyMsg);

			// The static PostbucheintragID, Betreff and Anhang are updated only on OK.
			if (Email.ShowDialog(ZephirBaseForm4.MainWindow) ==
				DialogResult.OK)
			{
				PostbucheintragID = Email.PostbucheintragID;
				Betreff = Email.Betreff;
				Anhang = Email.Anhang;
				return Email.Nachricht;
			}
		}
		return null;
	}

	/// <summary>
	/// Same as the list overload above, but it returns nothing and lets the caller subscribe to the
	/// dialog's FormClosed event before it is shown.
	/// </summary>
	public static void SendMail(List<IKontaktObjekt> Empfängerliste,
		String Subject, String Body, String Attach, IKontakt Kontakt,
		FormClosedEventHandler Email_Closed)
	{
		if (Empfängerliste.Count < 1)
		{ return; }

		Betreff = Subject;
		using (EMail Email = new EMail())
		{
			Email.Kontakt = Kontakt;
			Email.EmpfängerListe = Empfängerliste;
			Email.PosteintragID = 0;
			MailMessage MyMsg = new MailMessage(); //Create an Instance
			MyMsg.PostbuchID = 0;

			MyMsg.EmpfängerMail = String.Empty;
			MyMsg.Betreff = Subject;
			MyMsg.Nachricht = Body;
			if (1 == Empfängerliste.Count)
			{
				MyMsg.EmpfängerMail = Empfängerliste[0].EMail;
				MyMsg.EmpfängerName = Empfängerliste[0].VollName;

				//leer, da nur ein einzelner Empfänger vorhanden
				MyMsg.CC = "";
				MyMsg.BCC = "";
			}
			else if (1 < Empfängerliste.Count)
			{//Mehrere Empfänger
				//bzw. ist auf die Absender-Email gesetzt
				MyMsg.EmpfängerMail = User.Current.EMail; 
				MyMsg.EmpfängerName = User.Current.VollName;

				//Bcc Empfängerliste ist geschrieben 
				Name_Addr Nm = new Name_Addr();
				Nm.Error = String.Empty;

				for (Int32 i = 0;
					i < Empfängerliste.Count;
					i ++)
				{
					Nm.Adresse = (Empfängerliste)[i].EMail;
					Nm.Name = (Empfängerliste)[i].VollName;
					MyMsg.BCC += MyMsg.BuildAddresses(Nm);
					if (i < Empfängerliste.Count - 1)
					{
						MyMsg.BCC += "; ";
					}
				}
			}
			else
			{
				return;
			}

			MyMsg.Anhang = Attach;
			Email.SetEMailHeader(MyMsg);

			if (null != Email_Closed)
			{
				Email.FormClosed +=
					new FormClosedEventHandler(
						Email_Closed);
			}

			if (Email.ShowDialog(ZephirBaseForm4.MainWindow) ==
				DialogResult.OK)
			{
				PostbucheintragID = Email.PostbucheintragID;
				Betreff = Email.Betreff;
				Anhang = Email.Anhang;
			}
		}
	}

	/// <summary>
	/// Fills a MailMessage from the arguments with the current user as sender, shows the mail
	/// dialog and returns its text on OK, or null otherwise. The static PostbucheintragID goes into
	/// the dialog and the confirmed value comes back into it, so the value carries over between
	/// calls.
	/// </summary>
	public static String SendMail(
		String To,
		String Subject,
		String Body,
		String Cc,
		String Bcc,
		String Attach,
		String ToName,
		Int32 EmpfID,
		Int32 AdressID,
		Int32 TeilnehmerIndex,
		Int32 PostbuchID)
	{
		Betreff = Subject;
		String NachrichtAusgabe =
			null;
		using (EMail Email = new EMail()) //Create an Instance  
		{
			Email.PosteintragID = PostbuchID;
			MailMessage MyMsg = new MailMessage();
			//Create an Instance
			MyMsg.EmpfängerMail = To; 
			MyMsg.EmpfängerName = ToName;
			MyMsg.AbsenderName = User.Current.VollName;
			MyMsg.AbsenderMail = User.Current.EMail;
			MyMsg.Betreff = Subject;
			MyMsg.Nachricht = Body;
			MyMsg.CC = Cc;
			MyMsg.BCC = Bcc;
			MyMsg.Anhang = Attach;
			MyMsg.EmpfID = EmpfID;
			MyMsg.AdressID = AdressID;
			MyMsg.TeilnehmerIndex = TeilnehmerIndex;
			MyMsg.PostbuchID = PostbuchID;
			Email.SetEMailHeader(MyMsg);
			Email.PostbucheintragID =
				PostbucheintragID;

			if (Email.ShowDialog(ZephirBaseForm4.MainWindow) ==
				DialogResult.OK)
			{
				PostbucheintragID =
					Email.PostbucheintragID;
				Betreff = Email.Betreff;
				Anhang = Email.Anhang;
				NachrichtAusgabe =
					Email.Nachricht;
			}
		}

		return NachrichtAusgabe;
	}

	/// <summary>
	/// Same as the eleven-argument overload, except that the attachment is put into the message
	/// only when AnhangMitInEMail is true.
	/// </summary>
	public static String SendMail(String To, String Subject, String Body, String Cc,
		String Bcc, String Attach, String ToName, Int32 EmpfID, Int32 AdressID,
		Int32 TeilnehmerIndex, Int32 PostbuchID, Boolean AnhangMitInEMail)
	{
		Betreff = Subject;
		String NachrichtAusgabe =
			null;
		using (EMail Email = new EMail()) //Create an Instance  
		{
		    Email.PosteintragID = PostbuchID;
			MailMessage MyMsg = new MailMessage(); //Create an Instance
			MyMsg.EmpfängerMail = To; 
			MyMsg.EmpfängerName = ToName;
			MyMsg.AbsenderName = User.Current.VollName;
			MyMsg.AbsenderMail = User.Current.EMail;
			MyMsg.Betreff = Subject;
			MyMsg.Nachricht = Body;
			MyMsg.CC = Cc;
			MyMsg.BCC = Bcc;
			if (AnhangMitInEMail)
			{
				MyMsg.Anhang = Attach;
			}
			else
			{
				MyMsg.Anhang = "";
			}
			MyMsg.EmpfID = EmpfID;
			MyMsg.AdressID = AdressID;
			MyMsg.TeilnehmerIndex = TeilnehmerIndex;
			MyMsg.PostbuchID = PostbuchID;
			Email.SetEMailHeader(MyMsg);
			Email.PostbucheintragID =
				PostbucheintragID;

			if (Email.ShowDialog(ZephirBaseForm4.MainWindow) ==
				DialogResult.OK)
			{
				PostbucheintragID =
					Email.PostbucheintragID;
				Betreff =
					Email.Betreff;
				// The static Anhang is set to Attach even when the attachment was left out of the
				// message.
				Anhang =
					Attach;
				NachrichtAusgabe =
					Email.Nachricht;
			}
		}

		return NachrichtAusgabe;
	}

	/// <summary>
	/// Deletes every file recorded in dateiNamen. The list is set to null once it is empty, and
	/// paths whose deletion failed stay in the list for a later call.
	/// </summary>
	private static void wordEvents_Quit()
	{
		try
		{
			// Each successful DeleteDatei removes the current path, and i-- keeps the index on the
			// entry that moves into its place. With ["a", "b"] both deletions happen at index 0.
			for (Int32 i = 0;
				i < dateiNamen.Count;
				i ++)
			{
				try
				{
					DeleteDatei(dateiNamen[i]);
					// If DeleteDatei throws, this line is skipped, so the loop moves on and the
					// failing path stays in the list.
					i--;
				}
				catch {}//do nothing if deleting doesn't work
			}
		}
		finally
		{
			// dateiNamen is set to null only when every path was removed. The next letter then
			// creates a new list.
			if (0 == dateiNamen.Count)
			{
				dateiNamen.Clear();
				dateiNamen = null;
			}
		}
	}
}
