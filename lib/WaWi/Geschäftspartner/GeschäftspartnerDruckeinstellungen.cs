using System;
using System.Reflection;
using System.Windows.Forms;
using WaWi.Geschäftspartner.MarketingModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.DruckEinstellungen;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner
{
	/// <summary>
	/// Druckeinstellungen der Geschäftspartnermaske: was der Geschäftspartnerdruck zeigt (seine Schalter und Zeiträume)
	/// und ob er als Druckvorschau oder als XML-Datei ausgegeben wird. Mit OK stehen die Einstellungen im Druck.
	/// </summary>
	public class GeschäftspartnerDruckeinstellungen : ZephirBaseDialog
	{
		private readonly GeschäftspartnerDruck druck;
		private readonly RadioButton rbVorschau = new RadioButton();
		private readonly RadioButton rbXml = new RadioButton();
		private readonly ZephirTextBox tbDatei = new ZephirTextBox();
		private readonly FlowLayoutPanel fluss = new FlowLayoutPanel();

		public GeschäftspartnerDruckeinstellungen(GeschäftspartnerDruck Druck, int AnzahlDatensätze)
		{
			druck = Druck;
			Text = Sprachtools.Translate("Druckeinstellungen");
			Width = 520;
			Height = 640;
			fluss.Dock = DockStyle.Fill;
			fluss.FlowDirection = FlowDirection.TopDown;
			fluss.WrapContents = false;
			fluss.AutoScroll = true;
			fluss.Controls.Add(new Label { AutoSize = true, Text = Sprachtools.Translate("Datensätze") + ": " + AnzahlDatensätze });
			rbVorschau.Text = Sprachtools.Translate("Druckvorschau");
			rbVorschau.Checked = true;
			rbXml.Text = Sprachtools.Translate("XML-Export");
			tbDatei.Width = 400;
			tbDatei.Text = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Geschäftspartner.xml");
			fluss.Controls.AddRange(new Control[] { rbVorschau, rbXml, tbDatei });
			foreach (FieldInfo f in typeof(GeschäftspartnerDruck).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.FieldType == typeof(bool))
					fluss.Controls.Add(new CheckBox { AutoSize = true, Tag = f, Text = Sprachtools.Translate(f.Name), Checked = (bool)f.GetValue(druck) });
				else if (f.FieldType == typeof(DateTime))
				{
					DateTime wert = (DateTime)f.GetValue(druck);
					WinFormsDateTimePicker d = new WinFormsDateTimePicker { Tag = f, Format = DateTimePickerFormat.Short };
					if (wert >= d.MinDate && wert <= d.MaxDate)
						d.Value = wert;
					fluss.Controls.Add(new Label { AutoSize = true, Text = Sprachtools.Translate(f.Name) });
					fluss.Controls.Add(d);
				}
			}
			Controls.Add(fluss);
			fluss.BringToFront();
		}

		/// <summary>Was mit dem Druck geschehen soll.</summary>
		public DruckAction DruckAction
		{
			get { return rbXml.Checked ? DruckAction.XmlExport : DruckAction.DruckVorschauAnsprechpartner; }
		}

		/// <summary>Die Datei des XML-Exports.</summary>
		public string XmlExportFileName
		{
			get { return tbDatei.Text.Trim(); }
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				foreach (Control c in fluss.Controls)
				{
					FieldInfo f = c.Tag as FieldInfo;
					if (c is CheckBox)
						f.SetValue(druck, ((CheckBox)c).Checked);
					else if (c is DateTimePicker)
						f.SetValue(druck, ((DateTimePicker)c).Value.Date);
				}
			base.OnFormClosing(e);
		}
	}
}
