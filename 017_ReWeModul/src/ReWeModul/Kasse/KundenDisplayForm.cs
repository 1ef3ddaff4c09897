/*
 * Shows a read-only customer view of the current sale line, the receipt totals and the payment,
 * with values set from outside through the public controls. Init zeroes or blanks the displayed
 * values, WKZ puts one text on all seven lbWkz labels, and Netto switches the sum and tax captions
 * between net and gross wording.
 */
using System;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace ReWeModul.Kasse {
	public partial class KundenDisplayForm : Form {
		private string wkz = "€";
		private bool netto;

		public KundenDisplayForm() {
			InitializeComponent();

			// Captions are translated only while a current user is set.
			if (User.Current != null) {
				Sprachtools.ControlÜbersetzen(this);
			}
		}

		public void Init() {
			this.dtbMenge.Value = 0m;
			this.dtbRabatt.Value = 0;
			this.dtbEinzelpreis.Value = 0m;
			this.dtbGesamtpreis.Value = 0m;
			this.ztbArtikel.Text = "";
			this.ztbZahlart.Text = "";
			this.itbAnzPositionen.Value = 0;
			this.dtbSteuerAP.Value = 0m;
			this.dtbSteuer.Value = 0m;
			this.dtbSumme.Value = 0m;
			this.dtbGegeben.Text = "";
			this.dtbZahlbetrag.Text = "";
			this.dtbWechselgeld.Text = "";
		}

		public string WKZ {
			get { return this.wkz; }
			set {
				// A null or empty value keeps the previous text and leaves the labels unchanged.
				if (!String.IsNullOrEmpty(value)) {
					this.wkz = value;

					lbWkz1.Text =
							lbWkz2.Text =
							lbWkz3.Text =
							lbWkz4.Text =
							lbWkz5.Text =
							lbWkz6.Text =
							lbWkz7.Text = value;
				}
			}
		}

		public bool Netto {
			get { return this.netto; }
			set {
				this.netto = value;

				if (value) {
					// The caption texts are passed through Sprachtools.Translate, so they also
					// follow the active language.
					lbSumme.Text = Sprachtools.Translate("Summe [Netto]");
					lbSteuer.Text = Sprachtools.Translate("zzgl. Steuer");
				} else {
					lbSumme.Text = Sprachtools.Translate("Summe [Brutto]");
					lbSteuer.Text = Sprachtools.Translate("inkl. Steuer");
				}

				// The position tax caption copies the receipt one, so both show the same wording
				// after every change.
				this.lbSteuerAP.Text = lbSteuer.Text;
			}
		}
	}
}
