/*
 * Builds Word letters and mass letters from stored templates by filling named bookmarks with
 * recipient, sender and company data, reads bookmark contents back out of documents, and opens the
 * e-mail form for outgoing mail. Word work runs inside ProgressDialog callbacks that receive only
 * a sender and an event, so the public entry points first copy their arguments into the static
 * tmp_ fields and then show the dialog, whose handler reads them. Results come back the same way
 * through tmp_file and tmp_inhalteBM, and mail results through the static PostbucheintragID,
 * Betreff and Anhang. Bookmarks and GetBookmarkdaten share one index order. LegeBriefdokumentAn
 * records each letter, adding a Postbuch entry according to the static save flags that the calling
 * method sets.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using Word = Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PostbuchModul
{
	/// <summary>
	/// Summary description for Post.
	/// </summary>
	public abstract partial class Post
	{
		/// <summary>
		/// Index order is the contract between this array and GetBookmarkdaten, which writes each
		/// value at the index of its bookmark name; InsertEmpfängerdatenInDocument then pairs name
		/// i with value i. Inserting or reordering names would shift every later value onto the
		/// wrong bookmark, so new names belong at the end, each with a matching assignment.
		/// </summary>
		public static readonly string[] Bookmarks = { 
										"Firma1",					//0
										"Firma2",					//1
										"Straße",					//2
										"Postfach",					//3
										"PLZ",						//4
										"Ort",						//5
										"Vorname",					//6
										"Nachname",					//7
										"IhrZeichen",				//8
										"UnserZeichen",				//9
										"Datum",					//10
										"Betreff",					//11
										"Anrede",					//12
										"Briefanrede",				//13
										"Titel",					//14
										"UserTelefon",				//15
										"UserVorname",				//16
										"UserNachname",				//17
										"UserFunktion",				//18
										"MandantenFirma1",			//19
										"MandantenFirma2",			//20
										"Kundennummer",				//21
										"Lieferantennummer",		//22
										"eigeneKundennummerBeiLieferant", //23
										"Geburtstag",				//24
										"Geburtsort",				//25
										"AnspFunktion",				//26	
										"AnspStraße",				//27
										"AnspPostfach",				//28
										"AnspPLZ",					//29
										"AnspOrt",					//30
										"AnspEmail",				//31
										"AnspTelefon",				//32
										"AnspFax",					//33
										"Eintrittsdatum",			//34
										"Austrittsdatum",			//35
										"Textanrede",				//36
										"Email",					//37
										"Webadresse",				//38
										"Telefon",					//39
										"Fax",						//40
										"EmailPrivat",				//41
										"Personengruppe",			//42
										"AnsprechpartnerFirma1",	//43
										"AnsprechpartnerFirma2",	//44
										"Land",						//45
										"Betreuer",					//46
										"BetreuerFunktion",			//47
										"BetreuerEmail",			//48
										"BetreuerTelefon",			//49
										"UserEmail"					//50
		};
		/// <summary>
		/// The tmp_ fields carry arguments into progress dialog callbacks, whose signature has no
		/// room for them. ErstelleSerienbriefInDatei sets subject and both references before it
		/// shows its dialog, and EinzelneBriefeToPostbuchUndKontakte reads them later, so they hold
		/// the values of the most recent letter run.
		/// </summary>
		static string tmp_betreff = "";
		static string tmp_unserZeichen = "";
		static string tmp_ihrZeichen = "";
		/// <summary>
		/// Recipient list of the last run. ErstelleSerienbriefMitEintrag also reads its Count for
		/// the questions it asks, which relies on ErstelleSerienbriefInDatei having just stored the
		/// same list here.
		/// </summary>
		static System.Collections.IList tmp_empfänger = new System.Collections.ArrayList();
		/// <summary>
		/// Path produced by ProgressErstelleSerienbrief, or empty after a failure;
		/// ErstelleSerienbriefInDatei treats empty as an error.
		/// </summary>
		static string tmp_file = "";
		/// <summary>
		/// Word instance shared with the callbacks. It is set from the caller's argument and
		/// replaced with a new instance when it is null, or when a call on it fails with an
		/// InvalidCastException inside a callback.
		/// </summary>
		static Word.Application tmp_wordApp;
		static Word.ApplicationEvents2_Event wordEvents;
        /// <summary>
        /// Note text that goes into the Kontakte entry of each single letter;
        /// ErstelleSerienbriefMitEintrag sets it before the callback runs.
        /// </summary>
        static string tmp_nachricht = "";
        /// <summary>
        /// Save flags read by LegeBriefdokumentAn and by the single-letter loop. The two
        /// letter-with-entry methods set them from the user's answers and reset both to false in
        /// their finally blocks, so they are only true during one run.
        /// </summary>
        static bool speichernKontakte = false;
        static bool speichernPostbuch = false;
        /// <summary>
        /// Template of the last run; the single-letter loop reloads it by ID for every recipient.
        /// </summary>
        static Vorlage tmp_vorlage;
		/// <summary>
		/// Result of the last bookmark search: a list of two-element lists holding a name and its
		/// text, rebuilt at the start of each search.
		/// </summary>
		static System.Collections.IList tmp_inhalteBM = new System.Collections.ArrayList();

		/// <summary>
		/// Inputs for ProgressDurchsucheBookmarks, set by DurchsucheBookmarkInhalt right before it
		/// shows the dialog.
		/// </summary>
		static string[] tmp_namesBM;
		static string tmp_fileBM;
		static bool tmp_ähnliche;

		/// <summary>
		/// Paths of created letters that wordEvents_Quit deletes. The list is created on the first
		/// letter and set back to null once every file is gone.
		/// </summary>
		static List<string> dateiNamen = null;

		/// <summary>
		/// Opens the mail form with every text empty, all IDs 0 and TeilnehmerIndex 4, and returns
		/// the edited text, or null on cancel.
		/// </summary>
		public static string SendMail()
		{
			return SendMail("", "", "", "", "", "", "",0,0,4,0);
		}

		/// <summary>
		/// Same as the full overload with no CC, BCC or attachment and all IDs 0.
		/// </summary>
		public static string SendMail(string to, string subject, string body, string toName)
		{
			return SendMail(to, subject, body, "", "", "", toName,0,0,4,0); 
		}

		/// <summary>
		/// <para>Alternatives Overload zum SendMail, wenn mit CC und BCC gearbeitet werden soll.</para>
		/// <para>Da hier keine Datenrückführung zum Ansprechpartner usw. angebunden wird mit dieser Methode kein PostbucheintragID bestimmt.</para>
		/// </summary>
		/// <param name="to">Mailadresse des Empfängers (Empfänger im Adressfeld)</param>
		/// <param name="subject">Betreffzeile</param>
		/// <param name="body">Nachricht der Mail</param>
		/// <param name="cc">Mailadressen der Kopfempfänger</param>
		/// <param name="bcc">Mailadressen der Blindkopfempfänger</param>
		/// <returns>Brieftext (unter Umständen geändert), null bei Schaltfläche Abbruch wurde gedrückt</returns>
		public static string SendMail(string to, string subject, string body, string cc, string bcc)
		{
			return SendMail(to, subject, body, cc, bcc, "", "",0, 0, 4, 0);
		}

		/// <summary>
		/// Builds one mail for a list of contact objects and returns the text the user confirmed,
		/// or null when the list is empty or the form is cancelled. A single recipient goes into
		/// the To field. With several recipients the mail is addressed to the current user and
		/// every recipient is put into BCC, so they do not see each other. On OK the dialog's
		/// Postbuch entry ID, subject and attachment are copied into the static fields for the
		/// caller.
		/// </summary>
		public static string SendMail(System.Collections.Generic.List<WindowsControlLibrary.IKontaktObjekt> empfängerliste, string subject, string body, string attach, WindowsControlLibrary.Interfaces.IKontakt kontakt)
		{
			if(empfängerliste.Count < 1)
				return null;

			// Set before the dialog opens; on cancel the static keeps this value instead of the
			// dialog's.
			Post.Betreff = subject;

			FormularModul.EMail email = new FormularModul.EMail();
			email.Kontakt = kontakt;
			email.EmpfängerListe = empfängerliste;
			email.PosteintragID = 0;
			Fenvito.Mailing.MailMessage mailmessage = new Fenvito.Mailing.MailMessage();
			mailmessage.PostbuchID = 0;
			mailmessage.EmpfängerMail = string.Empty;
			mailmessage.Betreff = subject;
			mailmessage.Nachricht = body;

			if(empfängerliste.Count == 1)
			{
				mailmessage.EmpfängerMail = empfängerliste[0].EMail;
				mailmessage.EmpfängerName = empfängerliste[0].VollName;
				mailmessage.CC = "";
				mailmessage.BCC = "";
			}
			else if(empfängerliste.Count > 1)
			{
				// With several recipients the visible To address is the current user. For three
				// contacts A, B and C the BCC becomes the three built addresses joined as "A; B;
				// C"; the separator is added only between entries, not after the last one.
				mailmessage.EmpfängerMail = Benutzerverwaltung.User.Current.Mail;
				mailmessage.EmpfängerName = Benutzerverwaltung.User.Current.VollName;

				// One Name_Addr is reused: each iteration overwrites its address and name before
				// BuildAddresses turns it into text.
				Fenvito.Mailing.Name_Addr na = new Fenvito.Mailing.Name_Addr();
				na.Error = string.Empty;

				for(int i = 0; i < empfängerliste.Count; i++)
				{
					na.Adresse = empfängerliste[i].EMail;
					na.Name = empfängerliste[i].VollName;

					mailmessage.BCC += mailmessage.BuildAddresses(na);

					if(i < empfängerliste.Count - 1)
						mailmessage.BCC += "; ";
				}
			}
			else
				return null;

			mailmessage.Anhang = attach;

			email.SetEMailHeader(mailmessage);

			// ShowDialog blocks until the form closes, and only OK transfers the edited values.
			if(email.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Post.PostbucheintragID = email.PostbucheintragID;
				Post.Betreff = email.Betreff;
				Post.Anhang = email.Anhang;
				return email.Nachricht;
			}
			else
				return null;
		}

		/// <summary>
		/// Non-returning variant of the list overload. It builds the same To and BCC addressing,
		/// attaches email_FormClosed first and the caller's handler second, then shows the form.
		/// Multicast handlers run in subscription order, so the static PostbucheintragID, Betreff
		/// and Anhang are already updated when the caller's handler runs, and the caller reads the
		/// results there instead of from a return value. An empty list returns without showing
		/// anything.
		/// </summary>
		public static void SendMail(System.Collections.Generic.List<WindowsControlLibrary.IKontaktObjekt> empfängerliste, string subject, string body, string attach, WindowsControlLibrary.Interfaces.IKontakt kontakt, System.Windows.Forms.FormClosedEventHandler email_Closed)
		{
			if (empfängerliste.Count < 1)
				return;

			Post.Betreff = subject;

			FormularModul.EMail email = new FormularModul.EMail();
			email.Kontakt = kontakt;
			email.EmpfängerListe = empfängerliste;
			email.PosteintragID = 0;
			Fenvito.Mailing.MailMessage mailmessage = new Fenvito.Mailing.MailMessage();
			mailmessage.PostbuchID = 0;
			mailmessage.EmpfängerMail = string.Empty;
			mailmessage.Betreff = subject;
			mailmessage.Nachricht = body;

			if (empfängerliste.Count == 1)
			{
				mailmessage.EmpfängerMail = empfängerliste[0].EMail;
				mailmessage.EmpfängerName = empfängerliste[0].VollName;
				mailmessage.CC = "";
				mailmessage.BCC = "";
			}
			else if (empfängerliste.Count > 1)
			{
				mailmessage.EmpfängerMail = Benutzerverwaltung.User.Current.Mail;
				mailmessage.EmpfängerName = Benutzerverwaltung.User.Current.VollName;

				Fenvito.Mailing.Name_Addr na = new Fenvito.Mailing.Name_Addr();
				na.Error = string.Empty;

				for (int i = 0; i < empfängerliste.Count; i++)
				{
					na.Adresse = empfängerliste[i].EMail;
					na.Name = empfängerliste[i].VollName;

					mailmessage.BCC += mailmessage.BuildAddresses(na);

					if (i < empfängerliste.Count - 1)
						mailmessage.BCC += "; ";
				}
			}
			else
				return;

			mailmessage.Anhang = attach;

			email.SetEMailHeader(mailmessage);

			email.FormClosed += new System.Windows.Forms.FormClosedEventHandler(email_FormClosed);

			// A null handler is allowed; the results are then only available through the static
			// fields after the form closes.
			if (email_Closed != null)
				email.FormClosed += new System.Windows.Forms.FormClosedEventHandler(email_Closed);

			// Shown modally with no owner window.
			email.ShowDialog(null);
		}

		/// <summary>
		/// Copies the dialog's results into the static fields only when the form closed with OK; on
		/// cancel the statics keep what the calling SendMail set. The sender must be an EMail form,
		/// because the cast runs before the type test.
		/// </summary>
		public static void email_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
 		{
			FormularModul.EMail email = (FormularModul.EMail)sender;

			if (email is FormularModul.EMail && email.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				Post.PostbucheintragID = email.PostbucheintragID;
				Post.Betreff = email.Betreff;
				Post.Anhang = email.Anhang;
			}
		}

		/// <summary>
		/// <para>Alternatives Overload zum SendMail, wenn mit CC und BCC gearbeitet werden soll.</para>
		/// <para>Da hier keine Datenrückführung zum Ansprechpartner usw. angebunden wird mit dieser Methode kein PostbucheintragID bestimmt.</para>
		/// </summary>
		/// <param name="to">Mailadresse des Empfängers (Empfänger im Adressfeld)</param>
		/// <param name="subject">Betreffzeile</param>
		/// <param name="body">Nachricht der Mail</param>
		/// <param name="cc">Mailadressen der Kopfempfänger</param>
		/// <param name="bcc">Mailadressen der Blindkopfempfänger</param>
		/// <param name="attach">Dateiname des Anhangs</param>
		/// <param name="toName">Name des Empfängers</param>
		/// <returns>Brieftext (unter Umständen geändert), null bei Schaltfläche Abbruch wurde gedrückt</returns>
		public static string SendMail(string to, string subject, string body, string cc, string bcc, string attach, string toName, int EmpfID, int AdressID, int TeilnehmerIndex, int PostbuchID)
		{
			// Fills the header from the arguments, with the current user as sender, and passes the
			// IDs through unchanged. On OK the form's values replace the statics and the edited
			// text is returned.
			Post.Betreff = subject;
			FormularModul.EMail email = new FormularModul.EMail();
			email.PosteintragID = PostbuchID;
			Fenvito.Mailing.MailMessage mailmessage = new Fenvito.Mailing.MailMessage();
			mailmessage.EmpfängerMail = to;
			mailmessage.EmpfängerName = toName;
			mailmessage.AbsenderName = Benutzerverwaltung.User.Current.VollName;
			mailmessage.AbsenderMail = Benutzerverwaltung.User.Current.Mail;
			mailmessage.Betreff = subject;
			mailmessage.Nachricht = body;
			mailmessage.CC = cc;
			mailmessage.BCC = bcc;
			mailmessage.Anhang = attach;
			mailmessage.EmpfID = EmpfID;
			mailmessage.AdressID = AdressID;
            mailmessage.TeilnehmerIndex = TeilnehmerIndex;
			mailmessage.PostbuchID = PostbuchID;
			email.SetEMailHeader(mailmessage);
			// The form starts from whatever value the static currently holds, for example an ID
			// stored by an earlier SendMail or letter.
			email.PostbucheintragID = PostbucheintragID;
			if(email.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Post.PostbucheintragID = email.PostbucheintragID;
				Post.Betreff = email.Betreff;
				Post.Anhang = email.Anhang;
				return email.Nachricht;
			}
			else
				return null;
		}

		/// <summary>
		/// <para>Alternatives Overload zum SendMail, wenn mit CC und BCC gearbeitet werden soll.</para>
		/// <para>Da hier keine Datenrückführung zum Ansprechpartner usw. angebunden wird mit dieser Methode kein PostbucheintragID bestimmt.</para>
		/// </summary>
		/// <param name="to">Mailadresse des Empfängers (Empfänger im Adressfeld)</param>
		/// <param name="subject">Betreffzeile</param>
		/// <param name="body">Nachricht der Mail</param>
		/// <param name="cc">Mailadressen der Kopfempfänger</param>
		/// <param name="bcc">Mailadressen der Blindkopfempfänger</param>
		/// <param name="attach">Dateiname des Anhangs</param>
		/// <param name="toName">Name des Empfängers</param>
		/// <param name="AnhangMitInEMail">Behalten oder löschen des Anhangs in der Post</param>
		/// <returns>Brieftext (unter Umständen geändert), null bei Schaltfläche Abbruch wurde gedrückt</returns>
		public static string SendMail(string to, string subject, string body, string cc, string bcc, string attach, string toName, int EmpfID, int AdressID, int TeilnehmerIndex, int PostbuchID, bool AnhangMitInEMail)
		{
			// Differs from the previous overload only in the attachment. When AnhangMitInEMail is
			// false the mail carries none, yet on OK Post.Anhang is still set to the attach
			// argument rather than to the form's attachment.
			Post.Betreff = subject;
			FormularModul.EMail email = new FormularModul.EMail();
			email.PosteintragID = PostbuchID;
			Fenvito.Mailing.MailMessage mailmessage = new Fenvito.Mailing.MailMessage();
			mailmessage.EmpfängerMail = to;
			mailmessage.EmpfängerName = toName;
			mailmessage.AbsenderName = Benutzerverwaltung.User.Current.VollName;
			mailmessage.AbsenderMail = Benutzerverwaltung.User.Current.Mail;
			mailmessage.Betreff = subject;
			mailmessage.Nachricht = body;
			mailmessage.CC = cc;
			mailmessage.BCC = bcc;
			if(AnhangMitInEMail)
				mailmessage.Anhang = attach;
			else
				mailmessage.Anhang = "";
			mailmessage.EmpfID = EmpfID;
			mailmessage.AdressID = AdressID;
			mailmessage.TeilnehmerIndex = TeilnehmerIndex;
			mailmessage.PostbuchID = PostbuchID;
			email.SetEMailHeader(mailmessage);
			email.PostbucheintragID = PostbucheintragID;
			if(email.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Post.PostbucheintragID = email.PostbucheintragID;
				Post.Betreff = email.Betreff;
				Post.Anhang = attach;
				return email.Nachricht;
			}
			else
				return null;
		}
		/// <summary>
		/// Creates one letter for a single recipient and records it. The recipient is wrapped in a
		/// one-element list and merged through ErstelleSerienbriefInDatei, and the output path is
		/// queued in dateiNamen for deletion when Word quits. If the file exists, the user answers
		/// two yes/no questions. A yes to Postbuch makes LegeBriefdokumentAn create a new Postbuch
		/// entry (-1), otherwise none (0). A yes to Kontakte adds a contact note linked to that
		/// entry's ID, or to 0. The file is opened afterwards when anzeigen is true, even after an
		/// exception, and both save flags are reset.
		/// </summary>
		public static void ErstelleBriefMitEintrag(Word.Application wordApp, Vorlage vorlage, object empfänger, string betreff, string nachricht, string ihrZeichen, string unserZeichen, bool anzeigen)
		{
			// Checked before any Word work, so nothing is created for a missing template or
			// recipient.
			if(vorlage == null)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Brief konnte nicht erstellt werden, da die Vorlage fehlt."));
			if(empfänger == null)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Brief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));

			string file = "";
			try
			{
				Briefdokument briefdokument = null;

				System.Collections.IList empfängerliste = new System.Collections.ArrayList();
				empfängerliste.Add(empfänger);
				// Throws when the merge produced no file, which leaves dateiNamen unchanged and
				// skips both questions.
				file = ErstelleSerienbriefInDatei(wordApp, vorlage, empfängerliste, betreff, ihrZeichen, unserZeichen);	// Output file
				if (dateiNamen == null)
					dateiNamen = new List<string>();

				dateiNamen.Add(file);

				if (File.Exists(file))
				{
                    // Both flags start false here and are only raised by a yes answer.
                    speichernKontakte = false;
                    speichernPostbuch = false;
					// Both questions are asked before either answer is used, so the user sees them
					// back to back.
					System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Soll ein Eintrag im Postbuch hinterlegt werden?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
					System.Windows.Forms.DialogResult result2 = System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Soll ein Eintrag unter Kontakte hinterlegt werden?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

					if (result2 == System.Windows.Forms.DialogResult.Yes)
						speichernKontakte = true;

					// speichernPostbuch must be set before LegeBriefdokumentAn runs, because that
					// method fills and saves the Postbuch entry only while the flag is true.
					if (result == System.Windows.Forms.DialogResult.Yes)
						speichernPostbuch = true;

					if (result == System.Windows.Forms.DialogResult.Yes)
						briefdokument = LegeBriefdokumentAn(empfänger,"Brief",betreff,ihrZeichen,unserZeichen,vorlage,0, -1);
					else
						briefdokument = LegeBriefdokumentAn(empfänger,"Brief",betreff,ihrZeichen,unserZeichen,vorlage,0,0);

					if (speichernKontakte)
						briefdokument.AddToKontaktEinzelkunde(empfänger, tmp_betreff, nachricht, briefdokument.PostbuchEintrag != null ? briefdokument.PostbuchEintrag.ID : 0);
					
					// The generated file is attached to the letter record whenever it exists,
					// whatever the two answers were.
					briefdokument.AddToBriefeDocControl(file);
				}
			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				// Runs after an exception too, so a file that was written is still shown when
				// anzeigen is true.
				if (File.Exists(file))
				{
					if (anzeigen)
						OpenWorddocumentTemporary(wordApp, file);
				}

				// Resetting here keeps the flags false for later callers that read them, such as a
				// direct LegeBriefdokumentAn call.
				Post.speichernKontakte = false;
				Post.speichernPostbuch = false;
			}
		}

		/// <summary>
		/// Creates a mail merge for a recipient list and then one stored letter per recipient. The
		/// merged file comes from ErstelleSerienbriefInDatei, which also fills the tmp_ fields that
		/// the per-recipient callback reads, and its path is queued in dateiNamen. After the two
		/// questions, a second progress dialog runs EinzelneBriefeToPostbuchUndKontakte for every
		/// recipient however the Postbuch question was answered; only the dialog title and the
		/// flags differ. Exceptions inside the try do not reach the caller, while the finally still
		/// opens the merged file and resets the flags.
		/// </summary>
		public static void ErstelleSerienbriefMitEintrag(Word.Application wordApp, Vorlage vorlage, System.Collections.IList empfänger, string betreff, string nachricht, string ihrZeichen, string unserZeichen, bool anzeigen)
		{
			if (vorlage == null)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Serienbrief konnte nicht erstellt werden, da die Vorlage fehlt."));
			if (empfänger == null || empfänger.Count == 0)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Serienbrief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));

			string file = "";
			try
			{
				WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog pgd;

				// Stored for the callback, which writes it into every Kontakte entry.
				tmp_nachricht = nachricht;

				file = ErstelleSerienbriefInDatei(wordApp, vorlage, empfänger, betreff, ihrZeichen, unserZeichen);	// Output file
				if (dateiNamen == null)
					dateiNamen = new List<string>();

				dateiNamen.Add(file);

                // The count shown comes from tmp_empfänger, the list ErstelleSerienbriefInDatei
                // stored from empfänger; for 12 recipients the question reads "für alle 12
                // Empfänger".
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Soll für alle {0} Empfänger ein separater Eintrag im Postbuch hinterlegt werden?", new object[] { tmp_empfänger.Count.ToString() }), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                System.Windows.Forms.DialogResult result2 = System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Soll für alle {0} Empfänger ein separater Eintrag unter Kontakte hinterlegt werden?", new object[] { tmp_empfänger.Count.ToString() }), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                if (result2 == System.Windows.Forms.DialogResult.Yes)
                    speichernKontakte = true;

				if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    speichernPostbuch = true;

                    // ShowDialog blocks while the callback runs, so the flags stay set for its
                    // whole loop and are only cleared by the finally afterwards.
                    pgd = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog();
                    pgd.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Briefe werden erstellt und im Postbuch hinterlegt");
                    pgd.StartThread += new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog.OnStartThread(EinzelneBriefeToPostbuchUndKontakte);

                    pgd.ShowCancelButton = true;
                    pgd.ShowDialog();
				}
				else
				{
                    pgd = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog();
                    pgd.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Briefe werden erstellt");
                    pgd.StartThread += new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog.OnStartThread(EinzelneBriefeToPostbuchUndKontakte);

                    pgd.ShowCancelButton = true;
                    pgd.ShowDialog();
				}
			}
			catch
			{
			}
			finally
			{
				// Only the merged file is opened; the callback deletes each per-recipient file
				// after attaching it.
				if (File.Exists(file) && anzeigen)
					OpenWorddocumentTemporary(wordApp, file);

                speichernKontakte = false;
                speichernPostbuch = false;
			}
		}

		/// <summary>
		/// Deletes every queued letter file. A successful deleteDatei removes the entry from
		/// dateiNamen, so i-- cancels the loop's increment and the next path, which has moved into
		/// slot i, is not skipped. When deletion throws, the entry stays and i moves past it. With
		/// three paths where the second is locked, the first and third are removed and only the
		/// locked one remains. The list is reset to null only when it ends up empty, so paths that
		/// could not be deleted are tried again on the next quit.
		/// </summary>
		static void wordEvents_Quit()
		{
			try
			{
				for (int i = 0; i < dateiNamen.Count; i++)
				{
					try
					{
						deleteDatei(dateiNamen[i]);
						i--;
					}
					catch
					{
						// do nothing
					}
				}
			}
			finally
			{
				if (dateiNamen.Count == 0)
				{
					dateiNamen.Clear();
					dateiNamen = null;
				}
			}
		}

		/// <summary>
		/// Removes the path from dateiNamen whether or not the file still exists. If File.Delete
		/// throws, the removal is skipped and the exception goes to wordEvents_Quit, which keeps
		/// the entry.
		/// </summary>
		private static void deleteDatei(string dateiname)
		{
			if (!File.Exists(dateiname))
			{
				dateiNamen.Remove(dateiname);
				return;
			}

			File.Delete(dateiname);
			
			dateiNamen.Remove(dateiname);
		}

        /// <summary>
        /// Results of the last mail dialog, written by the SendMail overloads and email_FormClosed.
        /// PostbucheintragID is also handed to the next full SendMail call as the form's starting
        /// value.
        /// </summary>
        public static int PostbucheintragID = 0;
        public static string Betreff = "";
        public static string Anhang = "";
        /// <summary>
		/// <para>Entfernen ausschließlich der doppelten Adressen</para>
		/// </summary>
		/// <param name="empfänger">Die zu durchsuchende Empfängerliste. S. PosteintragFormular.cs</param>
		/// <returns></returns>
		public static System.Collections.IList DoppelteAdressenEliminieren(System.Collections.IList empfänger)
		{
			// Keeps the first occurrence of each recipient by comparing every item against those
			// already kept, so the work grows with the square of the list length. Every item must
			// implement IPerson, because AnschriftIstNeu casts without checking.
			System.Collections.IList newlist = new System.Collections.ArrayList();

			bool check = false;
			foreach (object emp in empfänger)
			{
				if (AnschriftIstNeu(emp, newlist))
					newlist.Add(emp);
				else
					check = true;
			}

			// check is true only when at least one duplicate was seen; otherwise no question is
			// asked and the input list itself is returned, not a copy.
			if (check)
			{
				// With 5 recipients of which 3 are distinct, the message shows 2. Answering yes
				// returns the shortened list, answering no returns the original list unchanged.
				// The count is joined into the text before translation.
				int loeschanzahl = empfänger.Count - newlist.Count;
				if (System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurden " + loeschanzahl + " doppelte Empfänger gefunden. Möchten Sie diese ignorieren?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
					return newlist;
				else
					return empfänger;
			}
			else
				return empfänger;
		}

		/// <summary>
		/// Returns false as soon as a list item has the same BundID, LandID, Ort, Plz, Postfach,
		/// Straße and VollName as o, and true for an empty list. The string comparisons are exact
		/// and case-sensitive, so "Hauptstraße" and "hauptstraße" count as different.
		/// </summary>
		static bool AnschriftIstNeu(object o, System.Collections.IList vergleichsListe)
		{
			foreach (object item in vergleichsListe)
			{
				Anschrift anschrift1 = ((Fenvito.Personen.IPerson)item).Kontaktdaten.Anschrift;
				Anschrift anschrift2 = ((Fenvito.Personen.IPerson)o).Kontaktdaten.Anschrift;
				string name1 = ((Fenvito.Personen.IPerson)item).Kontaktdaten.VollName;
				string name2 = ((Fenvito.Personen.IPerson)o).Kontaktdaten.VollName;

				if (anschrift1.BundID == anschrift2.BundID &&
					anschrift1.LandID == anschrift2.LandID &&
					anschrift1.Ort == anschrift2.Ort &&
					anschrift1.Plz == anschrift2.Plz &&
					anschrift1.Postfach == anschrift2.Postfach &&
					anschrift1.Straße == anschrift2.Straße &&
					name1 == name2)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Progress callback that builds and records one letter per entry of tmp_empfänger. For
		/// each recipient the template is reloaded into a fresh file, renamed to .doc and filled by
		/// ErstelleEinzelBrief. LegeBriefdokumentAn then creates the letter record, with a new
		/// Postbuch entry when speichernPostbuch is true, and a Kontakte note is added when
		/// speichernKontakte is true. Finally the file is attached and deleted. Errors stop the
		/// loop and are shown in a message box. Word is quit and the dialog closed at the end.
		/// </summary>
		static void EinzelneBriefeToPostbuchUndKontakte(object sender, ProgressDialogStartEvent pdse)
		{
			if (tmp_vorlage == null)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Serienbrief konnte nicht erstellt werden, da die Vorlage fehlt."));
			if (tmp_empfänger == null || tmp_empfänger.Count == 0)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Serienbrief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));

			if (pdse != null)
			{

				// One step for preparing, two per recipient (the loop's own step and the save step
				// inside ErstelleEinzelBrief) and one for cleanup, so 3 recipients give a maximum
				// of 8.
				pdse.IProgressDialog.SetMaximum(2 * tmp_empfänger.Count + 2);
				pdse.IProgressDialog.SetMinimum(0);
				pdse.IProgressDialog.SetStep(1);

				pdse.IProgressDialog.SetText("Word wird vorbereitet...");
				pdse.IProgressDialog.PerformStep();
			}

			string file = "";
			string workfile = "";

			// Reused from the merge run when it is still set; only a null field starts a new Word
			// instance.
			if (tmp_wordApp == null)
				tmp_wordApp = new Word.ApplicationClass();

			object Missing = System.Reflection.Missing.Value;
			object saveFileWord = null;
			string pdfdatei = null;

			Briefdokument briefkontakt = null;

			int z = 1;
			try
			{
				foreach (object empf in tmp_empfänger)
				{
					// Checked before each letter, so letters already stored stay stored when the
					// user cancels.
					if (pdse.IProgressDialog.Aborted)
					{
						pdse.IProgressDialog.CloseDialog(false);
						return;
					}

					file = new Vorlage(Benutzerverwaltung.User.Current, tmp_vorlage.ID).LoadVorlageIntoFile();
					// Swaps the last extension for .doc, so a loaded path ending in tmp4F2.tmp
					// becomes tmp4F2.doc. File.Move then removes the file from the old path.
					workfile = file.Remove(file.LastIndexOf(Path.GetExtension(file)), Path.GetExtension(file).Length) + ".doc";
					File.Move(file, workfile);

					saveFileWord = workfile;

					if (pdse != null)
					{
						pdse.IProgressDialog.SetText("Brief " + z + " von " + tmp_empfänger.Count + " wird erstellt...");
						pdse.IProgressDialog.PerformStep();
					}

					// The returned path is the same file that was passed in, now filled and saved.
					pdfdatei = ErstelleEinzelBrief(pdse, tmp_wordApp, saveFileWord, Missing, empf, tmp_betreff, tmp_ihrZeichen, tmp_unserZeichen);

					if (File.Exists(pdfdatei))
					{
						if (speichernPostbuch)
							briefkontakt = LegeBriefdokumentAn(empf, "Serienbrief", tmp_betreff, tmp_ihrZeichen, tmp_unserZeichen, tmp_vorlage, 0, -1);
						else
							briefkontakt = LegeBriefdokumentAn(empf, "Serienbrief", tmp_betreff, tmp_ihrZeichen, tmp_unserZeichen, tmp_vorlage, 0, 0);

						if (speichernKontakte)
							briefkontakt.AddToKontaktEinzelkunde(empf, tmp_betreff, tmp_nachricht, briefkontakt.PostbuchEintrag != null ? briefkontakt.PostbuchEintrag.ID : 0);

						briefkontakt.AddToBriefeDocControl(pdfdatei);

						// The file is attached before it is deleted. file no longer exists after
						// the Move, and File.Delete on a missing path does not throw.
						File.Delete(pdfdatei);
						File.Delete(file);
					}

					// z counts recipients for the progress text, starting at 1.
					z++;
				}

				if (pdse != null)
				{
					pdse.IProgressDialog.SetText("Aufräumen...");
					pdse.IProgressDialog.PerformStep();
				}
			}
			catch (Exception exp)
			{
				System.Windows.Forms.MessageBox.Show(exp.Message);
			}
			finally
			{
				try
				{
					// Quit is wrapped so that a failure there only shows a message and the dialog
					// still closes.
					tmp_wordApp.Quit(ref Missing, ref Missing, ref Missing);
				}
				catch (Exception exp)
				{
					System.Windows.Forms.MessageBox.Show(exp.Message);
				}

				pdse.IProgressDialog.CloseDialog(false);
			}
		}

		/// <summary>
		/// Creates and saves a letter record for one recipient and returns it. aktposteintragID
		/// selects the Postbuch link: 0 creates a record without an entry, -1 creates a new
		/// Postbucheintrag and uses its ID, and any other value links the existing entry with that
		/// ID. The recipient's runtime type must match one of the listed classes exactly, because
		/// GetType() == is used; a subclass or another type throws NotImplementedException, while
		/// null is stored as Sonstige with ID 0. Postbuch entry fields are filled and saved only
		/// when the entry exists and speichernPostbuch is true.
		/// </summary>
		public static Briefdokument LegeBriefdokumentAn(object empfänger, string nummer, string betreff, string ihrZeichen, string unserZeichen, Vorlage vorlage, int kontaktID, int aktposteintragID)
		{
			Briefdokument briefdokument;
			if(aktposteintragID == 0)
				briefdokument = new Briefdokument();
			else if (aktposteintragID == -1)
			{
				PostbuchModul.Postbucheintrag pBuch = new Postbucheintrag();
				briefdokument = new Briefdokument(pBuch.ID, Benutzerverwaltung.User.Current);
			}
			else
				briefdokument = new Briefdokument(aktposteintragID, Benutzerverwaltung.User.Current);
			briefdokument.Betreff = betreff;
			briefdokument.Briefnummer = nummer;
			briefdokument.IhrZeichen = ihrZeichen;
			briefdokument.UnserZeichen = unserZeichen;
			briefdokument.Recht = BriefRechte.PublicReadWrite;
			briefdokument.Brieftyp = 1;
			briefdokument.Bearbeiter = Benutzerverwaltung.User.Current;
			briefdokument.KontaktID = kontaktID;
			// Every record is marked InKontakte regardless of speichernKontakte.
			briefdokument.InKontakte = true;
			if(empfänger == null)
			{
				briefdokument.Adresstyp = PostAdresstyp.Sonstige;
				briefdokument.EmpfängerID = 0;
			}
			else
			{
				if(empfänger.GetType() == typeof(KundenModul.Kunden))
				{
					briefdokument.Adresstyp = PostAdresstyp.KundeInteressent;
					briefdokument.EmpfängerID = ((KundenModul.Kunden)empfänger).ID;

					if(briefdokument.PostbuchEintrag != null && speichernPostbuch)
					{
						briefdokument.PostbuchEintrag.Adresstyp = PostAdresstyp.KundeInteressent;
						briefdokument.PostbuchEintrag.Firma = ((KundenModul.Kunden)empfänger).ID.ToString();
						briefdokument.PostbuchEintrag.Anschrift = ((KundenModul.Kunden)empfänger).Anschrift;
					}
				}
				else if(empfänger.GetType() == typeof(LieferantenModul.Lieferant))
				{
					briefdokument.Adresstyp = PostAdresstyp.LieferantHersteller;
					briefdokument.EmpfängerID = ((LieferantenModul.Lieferant)empfänger).ID;

					if(briefdokument.PostbuchEintrag != null && speichernPostbuch)
					{
						briefdokument.PostbuchEintrag.Adresstyp = PostAdresstyp.LieferantHersteller;
						briefdokument.PostbuchEintrag.Firma = ((LieferantenModul.Lieferant)empfänger).ID.ToString();
						briefdokument.PostbuchEintrag.Anschrift = ((LieferantenModul.Lieferant)empfänger).Anschrift;
					}
				}
				else if(empfänger.GetType() == typeof(GeschäftspartnerModul.Geschäftspartner))
				{
					// A Geschäftspartner whose Typ is neither Kunde nor Lieferant falls through
					// both branches, so Adresstyp and EmpfängerID keep their defaults, but the
					// record is still saved.
					if(((GeschäftspartnerModul.Geschäftspartner)empfänger).Typ == GeschäftspartnerTyp.Kunde)
					{
						briefdokument.Adresstyp = PostAdresstyp.KundeInteressent;
						briefdokument.EmpfängerID = ((GeschäftspartnerModul.Geschäftspartner)empfänger).ID;

						if(briefdokument.PostbuchEintrag != null && speichernPostbuch)
						{
							briefdokument.PostbuchEintrag.Adresstyp = PostAdresstyp.KundeInteressent;
							briefdokument.PostbuchEintrag.Firma = ((GeschäftspartnerModul.Geschäftspartner)empfänger).ID.ToString();
							briefdokument.PostbuchEintrag.Anschrift = ((GeschäftspartnerModul.Geschäftspartner)empfänger).Anschrift;
						}
					}
					else if(((GeschäftspartnerModul.Geschäftspartner)empfänger).Typ == GeschäftspartnerTyp.Lieferant)
					{
						briefdokument.Adresstyp = PostAdresstyp.LieferantHersteller;
						briefdokument.EmpfängerID = ((GeschäftspartnerModul.Geschäftspartner)empfänger).ID;

						if(briefdokument.PostbuchEintrag != null && speichernPostbuch)
						{
							briefdokument.PostbuchEintrag.Adresstyp = PostAdresstyp.LieferantHersteller;
							briefdokument.PostbuchEintrag.Firma = ((GeschäftspartnerModul.Geschäftspartner)empfänger).ID.ToString();
							briefdokument.PostbuchEintrag.Anschrift = ((GeschäftspartnerModul.Geschäftspartner)empfänger).Anschrift;
						}
					}
				}
				else if(empfänger.GetType() == typeof(GeschäftspartnerModul.Ansprechpartner))
				{
					// The letter is typed Ansprechpartner, while its Postbuch entry is typed
					// KundeInteressent and carries the company ID from Firma, which must therefore
					// not be null when speichernPostbuch is true.
					briefdokument.Adresstyp = PostAdresstyp.Ansprechpartner;
					briefdokument.EmpfängerID = ((GeschäftspartnerModul.Ansprechpartner)empfänger).ID;
				
					if(briefdokument.PostbuchEintrag != null && speichernPostbuch)
					{
						briefdokument.PostbuchEintrag.Adresstyp = PostAdresstyp.KundeInteressent;
						briefdokument.PostbuchEintrag.Firma = ((GeschäftspartnerModul.Ansprechpartner)empfänger).Firma.ID.ToString();
						briefdokument.PostbuchEintrag.Ansprechpartner = ((GeschäftspartnerModul.Ansprechpartner)empfänger).VollName;
						briefdokument.PostbuchEintrag.Anschrift = ((GeschäftspartnerModul.Ansprechpartner)empfänger).Anschrift;
					}
				}
				else if (empfänger.GetType() == typeof(PersonalModul.Leiharbeiter))
				{
					briefdokument.Adresstyp = PostAdresstyp.Leiharbeiter;
					briefdokument.EmpfängerID = ((PersonalModul.Leiharbeiter)empfänger).ID;

					if (briefdokument.PostbuchEintrag != null && speichernPostbuch)
					{
						briefdokument.PostbuchEintrag.Adresstyp = PostAdresstyp.Leiharbeiter;
						briefdokument.PostbuchEintrag.Ansprechpartner = ((PersonalModul.Leiharbeiter)empfänger).VollName;
						briefdokument.PostbuchEintrag.Anschrift = ((PersonalModul.Leiharbeiter)empfänger).Anschrift;
					}
				}
				else if (empfänger.GetType() == typeof(PersonalModul.Personal))
				{
					PersonalModul.Personal pers = (PersonalModul.Personal)empfänger;
					briefdokument.Adresstyp = PostAdresstyp.Personal;
					briefdokument.EmpfängerID = pers.ID;

					if (briefdokument.PostbuchEintrag != null && speichernPostbuch)
					{
						briefdokument.PostbuchEintrag.Adresstyp = PostAdresstyp.Personal;
						briefdokument.PostbuchEintrag.Ansprechpartner = pers.VollName;
						briefdokument.PostbuchEintrag.Anschrift = pers.Anschrift;
					}
				}
				else
					throw new NotImplementedException();
			}
			if (vorlage != null)
				briefdokument.VorlageID = vorlage.ID;

			// The Postbuch entry is saved before the letter record, each inside its own
			// QueryEditmode and LeaveEditmode pair.
			if (briefdokument.PostbuchEintrag != null && speichernPostbuch)
			{
				briefdokument.PostbuchEintrag.Betreff = betreff;
				briefdokument.PostbuchEintrag.Dokumenttyp = 1;

				briefdokument.PostbuchEintrag.Betreff = betreff;
				briefdokument.PostbuchEintrag.QueryEditmode();
				briefdokument.PostbuchEintrag.Save();
				briefdokument.PostbuchEintrag.LeaveEditmode();
			}

			briefdokument.QueryEditmode();
			briefdokument.Save();
			briefdokument.LeaveEditmode();

			return briefdokument;
		}

		/// <summary>
		/// Erstellt einen Serienbrief oder Brief im Temp-Verzeichnis anhand der übergebenen Vorlage mit der übergebenen Empfängerliste und gibt den Dateinamen zurück.
		/// </summary>
		/// <param name="wordApp">Word.ApplicationClass für die Interop Anbindungen. Gibt es bereits eine Instanz in der eigenen Anwendung, sollte diese übergeben werden. Ansonsten newt</param>
		/// <param name="vorlage">Vorlage, die im Brief verwendet werden soll</param>
		/// <param name="empfaenger">Empfänger</param>
		/// <param name="betreff">Brieftext für den Eintrag im Postbuch</param>
		/// <param name="ihrZeichen">Ihre Zeichen für den Eintrag im Postbuch</param>
		/// <param name="unserZeichen">Unsere Zeichen für den Eintrag im Postbuch</param>
		/// <returns>Dateinamen mit absolutem Pfad</returns>
		public static string ErstelleSerienbriefInDatei(Word.Application wordApp, Vorlage vorlage, System.Collections.IList empfänger, string betreff, string ihrZeichen, string unserZeichen)
		{
			if (vorlage == null)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Serienbrief konnte nicht erstellt werden, da die Vorlage fehlt."));
			if (empfänger == null || empfänger.Count == 0)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Serienbrief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));

			// The arguments go into the static fields because ProgressErstelleSerienbrief receives
			// only sender and event. ShowDialog blocks until that callback has stored its result
			// in tmp_file.
			tmp_wordApp = wordApp;
			tmp_vorlage = vorlage;
			tmp_empfänger = empfänger;
			tmp_betreff = betreff;
			tmp_ihrZeichen = ihrZeichen;
			tmp_unserZeichen = unserZeichen;

			// brief only changes the dialog title: one recipient is a Brief, more are a
			// Serienbrief.
			string brief = empfänger.Count == 1 ? "Brief" : "Serienbrief";

			WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog pgd = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog();
			pgd.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} wird erstellt...", brief);
			pgd.StartThread += new ProgressDialog.OnStartThread(ProgressErstelleSerienbrief);

			pgd.ShowCancelButton = true;
			pgd.ShowDialog();

			// An empty result means the callback failed and has already shown its message; the
			// bare Exception then stops the caller before it uses a path.
			if (tmp_file == "")
				throw new Exception();

			return tmp_file;	// tmp_file means the saved file!
		}
        /// <summary>
		/// Öffnet ein gespeichertes Worddocument im angegebenen Pfad. Keine automatischen Einfügungen mehr
		/// </summary>
		/// <param name="wordApp">Word.ApplicationClass für die Interop Anbindungen. Gibt es bereits eine Instanz in der eigenen Anwendung, sollte diese übergeben werden. Ansonsten newt</param>
		/// <param name="filename">Pfad des zu öffnenden Worddocumentes</param>
		public static string OpenWorddocument(Word.Application wordApp, string filename)
		{
			object Missing = System.Reflection.Missing.Value;
			object AppVisible = true;
			object AppInvisible = false;
            object saveFile = filename;		// Final document (full path and filename)
			Word.Document wordDoc;
			string newname = "";
			try
			{
				if (wordApp == null)
					wordApp = new Word.ApplicationClass();

				try
				{
					// The third argument is ReadOnly and the last is Visible, so the document
					// opens editable and visible.
					wordDoc = wordApp.Documents.Open(ref saveFile, ref Missing, ref AppInvisible, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref AppVisible);
				}
				catch (InvalidCastException)
				{
					// An InvalidCastException leads to a new Word instance, the document is opened
					// again and saved under its own path, and only on this path does newname
					// receive the document name; otherwise an empty string is returned.
					wordApp = new Word.ApplicationClass();

					wordDoc = wordApp.Documents.Open(ref saveFile, ref Missing, ref AppInvisible, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref AppVisible);
					wordDoc.SaveAs(ref saveFile, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing);
					newname = wordDoc.Name;
				}
				wordApp.Visible = true;
			}
			catch (Exception exp)
			{
				// Every failure, including one in the retry, is rethrown as an
				// ApplicationException that carries the original message.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ein Worddokument konnte nicht geöffnet werden. Bitte prüfen Sie, ob es tatsächlich vorhanden ist.\n\nFehlerbericht:\n\n{0}", exp.Message));
			}

			return newname;
		}

		/// <summary>
		/// Durchsucht ein Worddokument nach den übergebenen Bookmarks und erstellt eine doppelte ArrayList, in der der Bookmark-Name und der gefundene Text enthalten sind. Wenn kein Text gefunden wurde, ist der text "null"
		/// </summary>
		/// <param name="wordApp">Word.ApplicationClass für die Interop Anbindungen. Gibt es bereits eine Instanz in der eigenen Anwendung, sollte diese übergeben werden. Ansonsten newt</param>
		/// <param name="fileName">Dateiname des zu durchsuchenden Worddokumentes</param>
		/// <param name="bookmarkNames">Bookmark-Namen aus Bookmarks Property in derselben Reihenfolge, wie die Bookmarks angegeben wurden</param>
		/// <param name="ähnlicherName">True, wenn auch nicht gefundene Bookmarks durchsucht werden sollen, die einen ähnlichen Bezeichner besitzen.</param>
		/// <returns>Doppelte ArrayList mit Arraylist[i][0] oder Arraylist[i][1], wobei [0] der Name des Bookmarks ist und [1] der gefundene Text</returns>
		public static System.Collections.IList DurchsucheBookmarkInhalt(Word.Application wordApp, string fileName, string[] bookmarkNames, bool ähnlicherName)
		{
			if (bookmarkNames == null || bookmarkNames.Length == 0)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurden keine Bookmarks übergeben, die duchsucht werden könnten."));

			if (!File.Exists(fileName))
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Datei {0} existiert nicht. Sie kann nicht nach Bookmarks durchsucht werden.", fileName));

			// The search runs in ProgressDurchsucheBookmarks, which reads these fields and fills
			// tmp_inhalteBM. The dialog has no cancel button, so the search runs until it ends or
			// fails.
			tmp_wordApp = wordApp;
			tmp_namesBM = bookmarkNames;
			tmp_fileBM = fileName;
			tmp_ähnliche = ähnlicherName;

			WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog pgd = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog();
			pgd.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bookmarks werden gesucht...");
			pgd.StartThread += new ProgressDialog.OnStartThread(ProgressDurchsucheBookmarks);

			pgd.ShowCancelButton = false;
			pgd.ShowDialog();

			// If Word could not be started, the callback only shows a message, and the returned
			// list can be empty or partly filled.
			return tmp_inhalteBM;
		}

		/// <summary>
		/// Stores the merge result for ErstelleSerienbriefInDatei. Any error empties tmp_file and
		/// is shown here as a message instead of being thrown. The dialog is closed in every case,
		/// so ShowDialog returns.
		/// </summary>
		static void ProgressErstelleSerienbrief(object sender, ProgressDialogStartEvent pdse)
		{
			try
			{
				tmp_file = ErstelleSerienbrief(pdse, tmp_wordApp, tmp_vorlage, tmp_empfänger, tmp_betreff, tmp_ihrZeichen, tmp_unserZeichen);
			}
			catch (Exception exp)
			{
				tmp_file = "";
				System.Windows.Forms.MessageBox.Show(exp.Message);		// Eigentlich nicht gut, aber hier nicht anders mehr lösbar...
			}
			finally
			{
				pdse.IProgressDialog.CloseDialog(false);
			}
		}

		/// <summary>
		/// Produces one document holding a letter for each recipient and returns its path. The
		/// template is loaded twice. One copy, renamed to .doc, is the base document and the final
		/// save target, and it receives the last recipient's data. The second copy is opened
		/// read-only once per other recipient, filled by ErstelleWorddocumentInFile, saved to a
		/// temp file and inserted at the selection, followed by a section break. On cancel or error
		/// the base file is deleted and an ApplicationException with the matching message is
		/// thrown; the finally removes both temporary files.
		/// </summary>
		static string ErstelleSerienbrief(ProgressDialogStartEvent pdse, Word.Application wordApp, Vorlage vorlage, System.Collections.IList empfänger, string betreff, string ihrZeichen, string unserZeichen)
		{
			if (vorlage == null)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Serienbrief konnte nicht erstellt werden, da die Vorlage fehlt."));
			if (empfänger == null || empfänger.Count == 0)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Serienbrief konnte nicht erstellt werden, da kein Empfänger angegeben wurde."));

			string brief = empfänger.Count == 1 ? "Brief" : "Serienbrief";

			if (pdse != null)
			{
				// For 3 recipients the maximum is 7. The steps are preparing, loading, one per
				// inserted letter, saving and cleanup.
				pdse.IProgressDialog.SetMaximum(4 + empfänger.Count);
				pdse.IProgressDialog.SetMinimum(0);
				pdse.IProgressDialog.SetStep(1);

				pdse.IProgressDialog.SetText("Word wird vorbereitet...");
				pdse.IProgressDialog.PerformStep();
			}

			string fileLetter = new Vorlage(Benutzerverwaltung.User.Current, vorlage.ID).LoadVorlageIntoFile();
			string workfile = fileLetter.Remove(fileLetter.LastIndexOf(Path.GetExtension(fileLetter)), Path.GetExtension(fileLetter).Length) + ".doc";
			File.Move(fileLetter, workfile);

			object Missing = System.Reflection.Missing.Value;
			object AppVisible = true;
			// Although named AppInvisible, this value is passed as ReadOnly, so the per-recipient
			// template copy opens read-only and its file is not overwritten.
			object AppInvisible = true;
			object saveFile = workfile;		// Final document (full path and filename)
			object nextPage = Word.WdBreakType.wdSectionBreakNext;

			object template = "";			// Template (full path and filename)
			// GetTempFileName creates an empty file right away; ErstelleWorddocumentInFile
			// overwrites it for every recipient, and the finally deletes it.
			object tempFile = System.IO.Path.GetTempFileName();	// Output file
			
			Word.Document wordDocOld = null;

			if (wordApp == null)
				wordApp = new Word.ApplicationClass();
			Word.Document wordDocLetter = null;
			try
			{
				try
				{
					// Documents.Add uses the .doc copy as the template for a new document, which
					// is later saved over that same path.
					wordDocLetter = wordApp.Documents.Add(ref saveFile, ref Missing, ref Missing, ref Missing);
				}
				catch (InvalidCastException)
				{
					wordApp = new Word.ApplicationClass();
					wordDocLetter = wordApp.Documents.Add(ref saveFile, ref Missing, ref Missing, ref Missing);
				}
				if (pdse != null)
				{
					pdse.IProgressDialog.SetText("Vorlage wird geladen...");
					pdse.IProgressDialog.PerformStep();
				}
				wordApp.Visible = false;
				wordDocLetter.Activate();

				template = new Vorlage(Benutzerverwaltung.User.Current, vorlage.ID).LoadVorlageIntoFile();
				if (template == null)
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Vorlage für den Brief konnte nicht geladen werden."));

				// The base document takes the last recipient, so the loop covers only indices 0 to
				// Count-2. With one recipient the loop is skipped and the result is a single
				// letter.
				wordDocLetter = InsertEmpfängerdatenInDocument(wordDocLetter, empfänger[empfänger.Count - 1], betreff, ihrZeichen, unserZeichen);

				for (int i = 0; i < empfänger.Count - 1; i++)
				{
					if (pdse != null)
					{
						if (pdse.IProgressDialog.Aborted)
						{
                            // Thrown only to reach the filtered catch below, whose condition holds
                            // because Aborted is set.
                            throw new ApplicationException();
						}

						pdse.IProgressDialog.SetText("Brief " + (i + 1) + " von " + empfänger.Count + " wird erstellt...");
						pdse.IProgressDialog.PerformStep();
					}

					// A fresh copy is opened per recipient because ErstelleWorddocumentInFile
					// closes the document it fills.
					wordDocOld = wordApp.Documents.Open(ref template, ref Missing, ref AppInvisible, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref AppVisible);

					ErstelleWorddocumentInFile(wordDocOld, empfänger[i], tempFile, betreff, ihrZeichen, unserZeichen);

					// Inserts the filled letter at the current selection of the base document and
					// follows it with a next-page section break, so each letter starts on a new
					// page.
					wordApp.Selection.InsertFile((string)tempFile, Missing, Missing, Missing, Missing);
					wordApp.Selection.InsertBreak(ref nextPage);
				}

				if (pdse != null)
				{
					pdse.IProgressDialog.SetText("Dokument wird gespeichert...");
					pdse.IProgressDialog.PerformStep();
				}

				wordDocLetter.SaveAs(ref saveFile, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing);

				if (pdse != null)
				{
					pdse.IProgressDialog.SetText("Aufräumen...");
					pdse.IProgressDialog.PerformStep();
				}
			}
			catch (ApplicationException) when (pdse != null && pdse.IProgressDialog.Aborted)
			{
				// Only a cancel reaches this block. Word is closed and quit here and both
				// references are set to null so the finally skips them, and the partly built base
				// file is deleted.
				object defaultSave = false;

				wordDocLetter.Close(ref defaultSave, ref Missing, ref Missing);
				wordApp.Quit(ref defaultSave, ref Missing, ref Missing);
				wordDocLetter = null;
				wordApp = null;

				if (File.Exists((string)saveFile))
					File.Delete((string)saveFile);

				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Erstellung des {0} wurde manuell abgebrochen.", brief));
			}
			catch (Exception)
			{
				// Any other failure, including an ApplicationException raised without a cancel, is
				// handled the same way but with the general error message.
				object defaultSave = false;

				wordDocLetter.Close(ref defaultSave, ref Missing, ref Missing);
				wordApp.Quit(ref defaultSave, ref Missing, ref Missing);
				wordDocLetter = null;
				wordApp = null;

				if (File.Exists((string)saveFile))
					File.Delete((string)saveFile);

                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der {0} konnte nicht erstellt werden, da ein Fehler aufgetreten ist.", brief));
			}

			finally
			{
				// After either catch both references are already null, so closing and quitting
				// here covers the success path: the Word instance is quit after a successful merge
				// as well. The temp file and the second template copy are deleted in all cases,
				// and a failure during this cleanup only produces a notice.
				try
				{
					object defaultSave = false;

					if (wordDocLetter != null)
						wordDocLetter.Close(ref defaultSave, ref Missing, ref Missing);
					if (wordApp != null)
						wordApp.Quit(ref defaultSave, ref Missing, ref Missing);
					if (File.Exists((string)tempFile))
						File.Delete((string)tempFile);
					if (File.Exists((string)template))
						File.Delete((string)template);
				}
				catch (Exception) 
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es konnten nicht alle temporären Dateien gelöscht werden. Diese müssen ggf. manuell entfernt werden.", WindowsControlLibrary.Globalization.Sprachtools.Translate("Hinweis"), System.Windows.Forms.MessageBoxIcon.Asterisk));
				}
			}

			// The path is the renamed .doc copy, which now holds all letters.
			return (string)saveFile;
		}

		/// <summary>
		/// Fills a new document based on file with one recipient's data and saves it over file.
		/// Errors are shown in a message box and not passed on, and the same path is returned
		/// either way.
		/// </summary>
		private static string ErstelleEinzelBrief(ProgressDialogStartEvent pdse, Word.Application wordApp, object @file, object missing, object empfänger, string betreff, string ihrZeichen, string unserZeichen)
		{
			try
			{
				Word.Document wordDocLetter = null;
				try
				{
					// A Word instance created after an InvalidCastException is local to this call;
					// the caller's tmp_wordApp is not replaced.
					wordDocLetter = wordApp.Documents.Add(ref @file, ref missing, ref missing, ref missing);
				}
				catch (InvalidCastException)
				{
					wordApp = new Word.ApplicationClass();
					wordDocLetter = wordApp.Documents.Add(ref @file, ref missing, ref missing, ref missing);
				}

				wordApp.Visible = false;
				wordDocLetter.Activate();

				wordDocLetter = InsertEmpfängerdatenInDocument(wordDocLetter, empfänger, betreff, ihrZeichen, unserZeichen);

				if (pdse != null)
				{
					pdse.IProgressDialog.SetText("Dokument wird gespeichert...");
					pdse.IProgressDialog.PerformStep();
				}

				wordDocLetter.SaveAs(ref @file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                // The document is closed after the save, but the Word application stays open for
                // the next recipient.
                wordDocLetter.Close(ref missing, ref missing, ref missing);

			}
			catch (Exception exp)
			{
				System.Windows.Forms.MessageBox.Show(exp.Message);
			}

			return (string)@file;
		}

		/// <summary>
		/// Erstellt ein temporäres Worddocument mit den eingefügten Empfängerdaten, das unter dem Dateinamen abgelegt wird.
		/// </summary>
		/// <param name="template">Bereits geöffnetes Template, das die Daten beinhaltet.</param>
		/// <param name="empfänger">Ein bestehender Serienbrief: Kunde, Ansprechpartner, Lieferant etc. mit den nötigen Daten</param>
		/// <param name="saveFile">Speicherpfad des letztendlich durch Serienbrief eingefügten Worddocumentes.</param>
		private static void ErstelleWorddocumentInFile(Word.Document template, object empfänger, object saveFile, string betreff, string ihrZeichen, string unserZeichen)
		{
			try
			{
				object Missing = System.Reflection.Missing.Value;		// Missing value

				// Fills the opened template and saves it to saveFile. Any failure becomes one
				// ApplicationException, and the finally always closes the template without saving,
				// so each use needs a newly opened copy.
				template = InsertEmpfängerdatenInDocument(template, empfänger, betreff, ihrZeichen, unserZeichen);
				
				template.SaveAs(ref saveFile, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing);
			}
			catch (Exception)
			{
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Beim Einfügen der Empfängerdaten in ein Worddokument ist ein Fehler aufgetreten. Der Vorgang konnte nicht fortgesetzt werden."));
			}
			finally
			{
				object Missing = System.Reflection.Missing.Value;		// Missing value
				object defaultSave = false;

                template.Close(ref defaultSave, ref Missing, ref Missing);
			}
		}
		
		/// <summary>
		/// Fügt die Empfängerdaten des übergebenen Objectes in das übergebene Worddocument ein (hier: Brief oder Serienbrief-Template)
		/// </summary>
		/// <param name="wordDoc">Worddocument mit Bookmarks, in das Empfängerdaten eingefügt werden.</param>
		/// <param name="empfänger">Ein bestehender Serienbrief: Kunde, Ansprechpartner, Lieferant etc. mit den nötigen Daten</param>
		private static Word.Document InsertEmpfängerdatenInDocument(Word.Document wordDoc, object empfänger, string betreff, string ihrZeichen, string unserZeichen)
		{
			// A null recipient leaves the document untouched, so its bookmarks keep their template
			// text.
			if (empfänger == null)
				return wordDoc;

			string[] strInserted = GetBookmarkdaten(empfänger, betreff, ihrZeichen, unserZeichen);
			Word.Bookmarks doc_bookmarks = wordDoc.Bookmarks;
			int max = Bookmarks.Length;
			bool check;

			// The bookmarks are copied into a list first, because assigning Range.Text replaces
			// the bookmarked range, which removes that bookmark from the live collection being
			// enumerated.
			foreach (Word.Bookmark BM in doc_bookmarks.Cast<Word.Bookmark>().ToList())
			{
				check = false;
				for (int i = 0; i < max; i++)
				{
					// The first pass looks for a case-insensitive exact match, so a bookmark named
					// "plz" receives strInserted[4].
					if (String.Compare(BM.Name, Bookmarks[i], true) == 0)
					{
						BM.Range.Text = strInserted[i];
						check = true;
						break;
					}
				}

				// Without an exact match, the first array entry that is a prefix of the bookmark
				// name wins, so "PLZ2" also receives strInserted[4]. Because the scan follows
				// array order, an earlier short name such as "Email" takes precedence over later
				// names that begin with it. A bookmark that matches nothing keeps its text.
				if (!check)
				{
					for (int i = 0; i < max; i++)
					{
						if (BM.Name.ToLower().StartsWith(Bookmarks[i].ToLower()))
						{
							BM.Range.Text = strInserted[i];
							break;
						}
					}
				}
			}

			return wordDoc;
		}

		/// <summary>
		/// Builds one value per entry of Bookmarks, index for index, starting from empty strings.
		/// Both references and the subject are set before the null check, so every call fills them.
		/// Which other fields are set depends on the exact runtime type: Personal, Leiharbeiter,
		/// Kunden or Lieferant, or Ansprechpartner. Other types only get the sender, Anrede and
		/// date values. The address, Anrede and current-user fields are filled after the type
		/// branches.
		/// </summary>
		private static string[] GetBookmarkdaten(object empfänger, string betreff, string ihrZeichen, string unserZeichen)
		{
			Anschrift anschrift = null;
			Anschrift empfängeranschrift = null;

			string[] strInserted = new string[Bookmarks.Length];
			for (int i = 0; i < Bookmarks.Length; i++)
			{
				strInserted[i] = "";
			}

			strInserted[8] = ihrZeichen;
			strInserted[9] = unserZeichen;
			strInserted[11] = betreff;
			
			if (empfänger == null)
				return strInserted;

			int anrede = 0;

			// chef is the contact's company and is set only for an Ansprechpartner.
			GeschäftspartnerModul.Geschäftspartner chef;
			if (empfänger.GetType() == typeof(GeschäftspartnerModul.Ansprechpartner))
				chef = ((GeschäftspartnerModul.Ansprechpartner)empfänger).Firma;
			else
				chef = null;

			if (empfänger.GetType() == typeof(PersonalModul.Personal))
			{
				PersonalModul.Personal personal = empfänger as PersonalModul.Personal;

				anschrift = personal.Anschrift;
                anrede = personal.AnredeID;
				strInserted[6] = personal.Vorname;
				strInserted[7] = personal.Name;
				strInserted[14] = personal.Titel;
				strInserted[24] = personal.Geburtstag != null ? personal.Geburtstag.Date.ToShortDateString() : "";
				strInserted[25] = personal.Geburtsort;
				strInserted[34] = personal.EintrittsDatum != null ? personal.EintrittsDatum.Date.ToShortDateString() : "";
				strInserted[35] = personal.AustrittsDatum != null ? personal.AustrittsDatum.Date.ToShortDateString() : "";
				strInserted[37] = personal.Email;
				strInserted[41] = personal.PrivEmail;
				strInserted[42] = personal.Personengruppe;
				strInserted[38] = personal.Web;
				strInserted[39] = Fenvito.Format.Telefonnummer(personal.Vorw, personal.Tel);
				strInserted[40] = Fenvito.Format.Telefonnummer(personal.FaxVorw, personal.Fax);

			}
			else if (empfänger.GetType() == typeof(PersonalModul.Leiharbeiter))
			{
				anrede = ((PersonalModul.Leiharbeiter)empfänger).AnredeID;

				anschrift = ((PersonalModul.Leiharbeiter)empfänger).Anschrift;
				strInserted[6] = ((PersonalModul.Leiharbeiter)empfänger).Vorname;
				strInserted[7] = ((PersonalModul.Leiharbeiter)empfänger).Name;
				strInserted[14] = ((PersonalModul.Leiharbeiter)empfänger).Titel;
			}
			else if (empfänger.GetType() == typeof(KundenModul.Kunden) || empfänger.GetType() == typeof(LieferantenModul.Lieferant))
			{
				// The cast to Geschäftspartner holds for both Kunden and Lieferant. The number
				// goes to Kundennummer (21) or Lieferantennummer (22) according to the type.
				GeschäftspartnerModul.Geschäftspartner gp = (GeschäftspartnerModul.Geschäftspartner)empfänger;
				if (empfänger.GetType() == typeof(KundenModul.Kunden))
					gp = (KundenModul.Kunden)empfänger;
				if (empfänger.GetType() == typeof(LieferantenModul.Lieferant))
					gp = (LieferantenModul.Lieferant)empfänger;

				anschrift = gp.Anschrift;
				strInserted[0] = gp.FirmBez1;
				strInserted[1] = gp.FirmBez2;
				
				if (empfänger.GetType() == typeof(LieferantenModul.Lieferant))
					strInserted[22] = gp.Nummer.ToString();
				if (empfänger.GetType() == typeof(KundenModul.Kunden))
					strInserted[21] = gp.Nummer.ToString();
				strInserted[23] = gp.EigeneNummer;

				strInserted[37] = gp.Email;
				strInserted[38] = gp.Web;
				strInserted[39] = Fenvito.Format.Telefonnummer(gp.TelefonVorw, gp.Telefon);
				strInserted[40] = Fenvito.Format.Telefonnummer(gp.FaxVorw, gp.Fax);

				// A BetreuerID of 0 skips the lookup; if loading the Personal record fails, the
				// four Betreuer values stay empty.
				if (gp.BetreuerID != 0)
				{
					try
					{
						PersonalModul.Personal betreuer = new PersonalModul.Personal(gp.BetreuerID);
						strInserted[46] = betreuer.VollName;
						strInserted[47] = betreuer.Funktion;
						strInserted[48] = betreuer.Email;
						strInserted[49] = Fenvito.Format.Telefonnummer(betreuer.Vorw, betreuer.Tel);
					}
					catch { }
				}
			}
			else if (empfänger.GetType() == typeof(GeschäftspartnerModul.Ansprechpartner))
			{
				GeschäftspartnerModul.Ansprechpartner ansp = empfänger as GeschäftspartnerModul.Ansprechpartner;

				anrede = ansp.AnredeID;

				// With a company, the company address becomes the main address and the contact's
				// own address later goes into the Ansp fields. Without one, the contact's address
				// becomes the main address and the Ansp address fields stay empty.
				if(chef != null)
					anschrift = chef.Anschrift;
				empfängeranschrift = ansp.Anschrift;

				if (chef != null)
				{
					strInserted[0] = chef.FirmBez1;
					strInserted[1] = chef.FirmBez2;

					strInserted[43] = ansp.FirmBez1;
					strInserted[44] = ansp.FirmBez2;

					strInserted[6] = ansp.Vorname;
					strInserted[7] = ansp.Nachname;
                    strInserted[14] = ansp.TitelAnzeigen? ansp.Titel : "";
				}
				else
				{
					strInserted[6] = ansp.Vorname;
					strInserted[7] = ansp.Nachname;
                    strInserted[14] = ansp.TitelAnzeigen ? ansp.Titel : "";
				}

				// For a contact, both the customer and the supplier number get the company number,
				// since the company's role is not checked here.
				if (ansp.Firma != null)
				{
					strInserted[21] = ansp.Firma.Nummer.ToString();
					strInserted[22] = ansp.Firma.Nummer.ToString();

					strInserted[23] = ansp.Firma.EigeneNummer;
					strInserted[23] = ansp.Firma.EigeneNummer;

					strInserted[37] = ansp.Firma.Email;
					strInserted[38] = ansp.Firma.Web;
					strInserted[39] = Fenvito.Format.Telefonnummer(ansp.Firma.TelefonVorw, ansp.Firma.Telefon);
					strInserted[40] = Fenvito.Format.Telefonnummer(ansp.Firma.FaxVorw, ansp.Firma.Fax);
				}

				strInserted[24] = ansp.Geburtstag != null ? ansp.Geburtstag.Date.ToShortDateString() : "";
				strInserted[26] = ansp.Funktion;
				strInserted[31] = ansp.EMail;
				strInserted[32] = Fenvito.Format.Telefonnummer(ansp.Vorw, ansp.Telefon);
				strInserted[33] = Fenvito.Format.Telefonnummer(ansp.FaxVorw, ansp.Fax);

				if (ansp.BetreuerID != 0)
				{
					try
					{
						PersonalModul.Personal betreuer = new PersonalModul.Personal(ansp.BetreuerID);
						strInserted[46] = betreuer.VollName;
						strInserted[47] = betreuer.Funktion;
						strInserted[48] = betreuer.Email;
						strInserted[49] = Fenvito.Format.Telefonnummer(betreuer.Vorw, betreuer.Tel);
					}
					catch { }
				}
			}

			// The main address fields take the company or person address when it is set, otherwise
			// the contact's own address.
			if (anschrift != null)
			{
				strInserted[2] = anschrift.Straße;
				strInserted[3] = anschrift.Postfach;
				strInserted[4] = anschrift.Plz;
				strInserted[5] = anschrift.Ort;
				strInserted[45] = anschrift.Land;
			}
			else if (empfängeranschrift != null)
			{
				strInserted[2] = empfängeranschrift.Straße;
				strInserted[3] = empfängeranschrift.Postfach;
				strInserted[4] = empfängeranschrift.Plz;
				strInserted[5] = empfängeranschrift.Ort;
				strInserted[45] = empfängeranschrift.Land;
			}

			// Only a contact with both a company address and its own address fills AnspStraße to
			// AnspOrt.
			if (anschrift != null && empfängeranschrift != null)
			{
				strInserted[27] = empfängeranschrift.Straße;
				strInserted[28] = empfängeranschrift.Postfach;
				strInserted[29] = empfängeranschrift.Plz;
				strInserted[30] = empfängeranschrift.Ort;
			}

			// anrede stays 0 for Kunden, Lieferant and other unmatched types, so their Anrede is
			// looked up with ID 0.
			AnredeModul.Anrede ar = new AnredeModul.Anrede(Benutzerverwaltung.User.Current, anrede);
			if (ar != null)
			{
				strInserted[12] = ar.Bezeichnung;
				strInserted[13] = ar.Briefanrede;
				strInserted[36] = ar.Textanrede;
			}

            // The date comes from the database connection rather than from the local clock and is
            // formatted as a short date.
            strInserted[10] = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().ToShortDateString();
			strInserted[15] = Benutzerverwaltung.User.Current.Telefon;
			strInserted[16] = Benutzerverwaltung.User.Current.Vorname;
			strInserted[17] = Benutzerverwaltung.User.Current.Nachname;
			strInserted[18] = Benutzerverwaltung.User.Current.Funktion;
			strInserted[19] = Benutzerverwaltung.User.Current.Mandant.Firma1;
			strInserted[20] = Benutzerverwaltung.User.Current.Mandant.Firma2;
			strInserted[50] = Benutzerverwaltung.User.Current.Mail;

			return strInserted;
		}

		/// <summary>
		/// Progress callback that reads the texts of the requested bookmarks from tmp_fileBM into
		/// tmp_inhalteBM. Each requested name yields a pair of name and text. The text is "" when
		/// Word returns null and null when the bookmark is absent. With tmp_ähnliche set, document
		/// bookmarks not found exactly that begin with a requested name and are longer are appended
		/// as extra pairs. The document is closed and Word quit at the end, and the dialog is
		/// closed in every case.
		/// </summary>
		static void ProgressDurchsucheBookmarks(object sender, ProgressDialogStartEvent pdse)
		{
			if (pdse != null)
			{
				// One step each for preparing, loading, searching, similar names and cleanup, plus
				// one per requested name, so 10 names give a maximum of 15.
				pdse.IProgressDialog.SetMaximum(5 + tmp_namesBM.Length);
				pdse.IProgressDialog.SetMinimum(0);
				pdse.IProgressDialog.SetStep(1);

				pdse.IProgressDialog.SetText("Word wird vorbereitet...");
				pdse.IProgressDialog.PerformStep();
			}

			tmp_inhalteBM = new System.Collections.ArrayList();
			
			object Missing = System.Reflection.Missing.Value;		// Missing value
			object evokeDialogBox = true;
			object file = tmp_fileBM;		// Output file
			// Passed as ReadOnly, so the searched file opens read-only; evokeDialogBox is passed
			// as Visible.
			object newtemplate = true;

			try
			{
				if (tmp_wordApp == null)
					tmp_wordApp = new Word.ApplicationClass();

				if (pdse != null)
				{
					pdse.IProgressDialog.SetText("Dokument wird geladen...");
					pdse.IProgressDialog.PerformStep();
				}

				Word.Document wordDocLetter;
				try
				{
					wordDocLetter = tmp_wordApp.Documents.Open(ref file, ref Missing, ref newtemplate, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref evokeDialogBox);
				}
				catch (InvalidCastException)
				{
					tmp_wordApp = new Word.ApplicationClass();
					
					wordDocLetter = tmp_wordApp.Documents.Open(ref file, ref Missing, ref newtemplate, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref evokeDialogBox);
				}

				if (pdse != null)
				{
					pdse.IProgressDialog.SetText("Bookmarks werden durchsucht...");
					pdse.IProgressDialog.PerformStep();
				}

				tmp_wordApp.Visible = false;
				wordDocLetter.Activate();

				object bookmarkname;
				System.Collections.Hashtable allready_found = new System.Collections.Hashtable();

				for (int i = 0; i < tmp_namesBM.Length; i++)
				{
					bookmarkname = tmp_namesBM[i];
					System.Collections.IList namePair = new System.Collections.ArrayList();
					namePair.Add(bookmarkname.ToString());

					if (wordDocLetter.Bookmarks.Exists((string)bookmarkname))
					{
						string tmpString = wordDocLetter.Bookmarks.Item(ref bookmarkname).Range.Text;	
						namePair.Add(tmpString == null ? "" : tmpString);
						// Requested names must be distinct. Adding an already found name a second
						// time makes Hashtable.Add throw an ArgumentException, which the catch
						// below rethrows after the finally has closed the dialog.
						allready_found.Add(bookmarkname, null);
					}
					else
						namePair.Add(null);
					
					tmp_inhalteBM.Add(namePair);

					if (pdse != null)
					{
						pdse.IProgressDialog.SetText("Bookmark " + (i + 1) + " von " + tmp_namesBM.Length + " durchsucht...");
						pdse.IProgressDialog.PerformStep();
					}
				}

				// Bookmarks, die ähnliche Namen haben wie andere Bookmarks aber alleine auftreten (bspw. kein "PLZ" vorhanden ist,
				// aber ein "PLZ1" oder "PLZ2", suchen
				if (tmp_ähnliche)
				{
					if (pdse != null)
					{
						pdse.IProgressDialog.SetText("ähnliche Bookmarks durchsuchen...");
						pdse.IProgressDialog.PerformStep();
					}

					Word.Bookmarks allBookmarks = wordDocLetter.Bookmarks;
					foreach (Word.Bookmark bm in allBookmarks)
					{
						for (int i = 0; i < tmp_namesBM.Length; i++)
						{
							// StartsWith is case-sensitive, and only names not found exactly
							// count. If "PLZ" is requested but missing while the document has
							// "PLZ1" and "PLZ2", both are added with their texts. A bookmark that
							// begins with several requested names is added once for each of them.
							if (!allready_found.ContainsKey(bm.Name) &&
								bm.Name.StartsWith(tmp_namesBM[i]) &&
								tmp_namesBM[i].Length < bm.Name.Length)
							{
								System.Collections.IList namePair = new System.Collections.ArrayList();
								namePair.Add(bm.Name);
								namePair.Add(bm.Range.Text == null ? "" : bm.Range.Text);
								tmp_inhalteBM.Add(namePair);
							}
						}
					}
				}

				if (pdse != null)
				{
					pdse.IProgressDialog.SetText("Aufräumen...");
					pdse.IProgressDialog.PerformStep();
				}

				wordDocLetter.Close(ref Missing, ref Missing, ref Missing);
				tmp_wordApp.Quit(ref Missing, ref Missing, ref Missing);
			}
			catch (COMException exp)
			{
                // A COM failure is reported to the user and not rethrown, which leaves the pairs
                // collected so far in tmp_inhalteBM.
                System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.ZephirBaseForm.MainWindow, WindowsControlLibrary.Globalization.Sprachtools.Translate("Microsoft Word konnte nicht gestartet werden.\r\n\r\nInterne Fehlermeldung:\r\n") + exp.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				pdse.IProgressDialog.CloseDialog(false);
			}
		}

		/// <summary>
		/// Vorauswahl des Ansprechpartners. Muster hier. Bei anderen Versionen mit erhöhten Ansprüchen muss die Methode wieder enfernt und für diese Version modifiziert werden.
		/// </summary>
		/// <param name="firma">Firma, aus der ein Ansprechpartner vorausgewählt werden soll (geladene Listen erwartet)</param>
		/// <returns>Gefundener Ansprechpartner oder null, wenn keiner gefunden wurde</returns>
		public static GeschäftspartnerModul.Ansprechpartner AnspVorauswahl(GeschäftspartnerModul.Geschäftspartner firma)
		{
			// Prefers the first contact marked for Post that is not archived. Otherwise it returns
			// the first contact that is not archived, or null when all are archived or the list is
			// empty. For [archived, archived, active] the while loop stops at i = 2 and that
			// contact is returned. For [archived, archived] it breaks at the last index i = 1, and
			// the final check sees that contact is archived and returns null.
			foreach (GeschäftspartnerModul.Ansprechpartner ansp in firma.Ansprechpartner)
			{
				if (ansp.Post && !ansp.Archiviert)
					return ansp;
			}

			if (firma.Ansprechpartner.Count > 0)
			{
				int i = 0;
				// The break at the last index keeps i in range, so the check after the loop can
				// read that entry.
				while (i < firma.Ansprechpartner.Count && firma.Ansprechpartner[i].Archiviert)
				{
					if (i == firma.Ansprechpartner.Count-1)
						break;
					i++;
				}

				if (i == firma.Ansprechpartner.Count - 1 && firma.Ansprechpartner[i].Archiviert)
					return null;
				
				return firma.Ansprechpartner[i];
			}
			else
				return null;
		}

		/// <summary>
		/// Erstellt ein leeres Word Document für den Test.
		/// </summary>
		public static string LeeresDokumentErstellen()
		{
			// Creates a .doc file holding an empty document and returns its path. GetTempFileName
			// makes a zero-byte .tmp file, which is renamed to .doc (tmpA3.tmp becomes tmpA3.doc),
			// used as the template for a new document and then overwritten by SaveAs. A separate
			// Word instance is started for this and quit at the end.
			object Missing = System.Reflection.Missing.Value;
			object tempfile = System.IO.Path.GetTempFileName();
			string sfile = tempfile.ToString();
			Word.Document doc = null;
			Word.Application app = new Word.ApplicationClass();
			string file = sfile.Remove(sfile.LastIndexOf(Path.GetExtension(sfile)), Path.GetExtension(sfile).Length) + ".doc";
			File.Move(sfile, file);
			object saveFile = file;
			doc = app.Documents.Add(ref saveFile, ref Missing, ref Missing, ref Missing);
			app.Visible = false;
			doc.Activate();

			doc.SaveAs(ref saveFile, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing);

			object defaultSave = false;

			// Close and release the Document object.
            doc.Close(ref defaultSave, ref Missing, ref Missing);
			// Quit Word and release the ApplicationClass object.
			app.Quit(ref defaultSave, ref Missing, ref Missing);
			
			doc = null;
			app = null;

			return saveFile.ToString();
		}

	}
}
