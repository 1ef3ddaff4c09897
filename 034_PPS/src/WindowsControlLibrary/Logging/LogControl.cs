/*
 * A user control that shows change-history entries in a three-column list view of date, reason and
 * user. Init and Filtern fetch the entries for one record from History into the shared results
 * list, while ListviewFüllen takes a list from the caller instead. Those three clear the view and
 * rebuild it, placing each text by the position of its column header. AddEntry appends a single
 * row without touching results.
 */
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace WindowsControlLibrary.Logging
{
  public class LogControl : System.Windows.Forms.UserControl
  {
      /// <summary>
      /// Holds the last loaded or given history list; UpdateListview needs it set, which Init does
      /// before calling it.
      /// </summary>
      private ArrayList results;

      #region Controls
      private FenvitoListView lvLogView;
      private System.Windows.Forms.ColumnHeader chDate;
      private System.Windows.Forms.ColumnHeader chGrund;
      private System.Windows.Forms.ColumnHeader chUser;
      #endregion

      // required designer variable
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose( bool disposing )
      {
          if( disposing && components!=null)
              components.Dispose();
          base.Dispose( disposing );
      }

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          lvLogView = new FenvitoListView();
          chDate = new System.Windows.Forms.ColumnHeader();
          chGrund = new System.Windows.Forms.ColumnHeader();
          chUser = new System.Windows.Forms.ColumnHeader();
          this.SuspendLayout();
          //
          // lvLogview
          //
          this.lvLogView.AllowColumnReorder = true;
          this.lvLogView.BackColor = System.Drawing.SystemColors.Window;
          this.lvLogView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                      this.chDate,
                                                      this.chGrund,
                                                      this.chUser});
          this.lvLogView.Dock = System.Windows.Forms.DockStyle.Fill;
          this.lvLogView.ForeColor = System.Drawing.SystemColors.ControlText;
          this.lvLogView.FullRowSelect = true;
          this.lvLogView.GridLines = true;
          this.lvLogView.HideSelection = false;
          this.lvLogView.Location = new System.Drawing.Point(0, 0);
          this.lvLogView.Name = "lvLogView";
          this.lvLogView.Protected = false;
          this.lvLogView.Size = new System.Drawing.Size(440, 312);
          this.lvLogView.TabIndex = 0;
          this.lvLogView.UseCompatibleStateImageBehavior = false;
          this.lvLogView.View = System.Windows.Forms.View.Details;
          //
          // chDate
          //
          this.chDate.Text = "Datum";
          //
          // chGrund
          //
          this.chGrund.Text = "Änderungsgrund";
          this.chGrund.Width = 250;
          //
          // chUser
          //
          this.chUser.Text = "Bearbeiter";
          this.chUser.Width = 80;
          //
          // LogControl
          //
          this.Controls.Add(this.lvLogView);
          this.Name = "LogControl";
          this.Size = new System.Drawing.Size(440, 312);
          this.ResumeLayout(false);
      }
      #endregion
      
      public LogControl()
      {
          // This call is required by the Windows.Forms Designer.
          InitializeComponent();
          

          // Set after InitializeComponent, which sets it to false; the column types follow the
          // column order date, reason, user, with the date typed as semi-numeric.
          this.lvLogView.Protected = true;
          this.lvLogView.SetColumnTypes(
              FenvitoColumnTypes.SEMI_NUMERIC,
              FenvitoColumnTypes.STRING,
              FenvitoColumnTypes.STRING);
      }

      public void Init(int datensatzID, HistoryTables tb, string volleNummer)
      {
          results = History.GetHistoryObjekteByID(tb, datensatzID, volleNummer);
          UpdateListview();
      }

      #region Listendruck

      public void Listendruck()
      {
          lvLogView.ListenDruck();
      }

      #region Methoden zum Anfügen an laufender Änderung

      /// <summary>
      /// A null entry is ignored. The row goes to the end of the view, and results is not updated,
      /// so the next Init or Filtern rebuilds the view from History alone.
      /// </summary>
      public void AddEntry(HistoryObjekt ho)
      {
          if (ho != null)
          {
              ListViewItem item = new ListViewItem(new string[lvLogView.Columns.Count]);
              item.SubItems[chDate.Index].Text = ho.DatumÄnderung.ToString();
              item.SubItems[chGrund.Index].Text = ho.Bezeichnung.ToString();
              item.SubItems[chUser.Index].Text = ho.UserName.ToString();

              lvLogView.Items.Add(item);
          }
      }

      #endregion

      #endregion

      /// <summary>
      /// Reloads the history and shows only entries whose Bezeichnung matches the regular
      /// expression Filter, case-sensitively and anywhere in the text. The items array is sized for
      /// all entries but filled only with the matches, so 5 entries with 2 matches leave slots 2 to
      /// 4 null, which the null check skips. An invalid pattern makes the Regex constructor throw,
      /// but only when there is at least one entry.
      /// </summary>
      public void Filtern(int datensatzID, HistoryTables tb, string Filter, string volleNummer)
      {
          results = History.GetHistoryObjekteByID(tb, datensatzID, volleNummer);
          lvLogView.Items.Clear();

          if (results.Count > 0)
          {
              ListViewItem[] items = new ListViewItem[results.Count];
              ArrayList result = new ArrayList();

              ListViewItem temp;
              foreach (HistoryObjekt ho in results)
              {
                  Regex regex = new Regex(Filter);

                  if (regex.IsMatch(ho.Bezeichnung))
                  {
                      temp = new ListViewItem(new string[lvLogView.Columns.Count]);
                      temp.SubItems[chDate.Index].Text = ho.DatumÄnderung.ToString();
                      temp.SubItems[chGrund.Index].Text = ho.Bezeichnung.ToString();
                      temp.SubItems[chUser.Index].Text = ho.UserName.ToString();
                      result.Add(temp);
                  }
              }
              result.CopyTo(0, items, 0, result.Count);
              for (int i = 0; i < items.Length; i++)
              {
                  if (items[i] != null)
                      lvLogView.Items.Add(items[i]);
              }
          }
      }

      /// <summary>
      /// Replaces results with the caller's list, keeping the same reference, and shows every
      /// entry; the list must not be null.
      /// </summary>
      public void ListviewFüllen(ArrayList result)
      {
          results = result;
          lvLogView.Items.Clear();

          if (results.Count > 0)
          {
              ListViewItem[] items = new ListViewItem[results.Count];
              ArrayList huhu = new ArrayList();

              ListViewItem temp;
              foreach (HistoryObjekt ho in results)
              {
                  temp = new ListViewItem(new string[lvLogView.Columns.Count]);

                  temp.SubItems[chDate.Index].Text = ho.DatumÄnderung.ToString();
                  temp.SubItems[chGrund.Index].Text = ho.Bezeichnung.ToString();
                  temp.SubItems[chUser.Index].Text = ho.UserName.ToString();
                  huhu.Add(temp);
              }
              huhu.CopyTo(0, items, 0, huhu.Count);

              for (int i = 0; i < items.Length; i++)
              {
                  if (items[i] != null)
                      lvLogView.Items.Add(items[i]);
              }
          }
      }

      /// <summary>
      /// Here every slot of items is filled, so AddRange can add the whole array at once.
      /// </summary>
      private void UpdateListview()
      {
          lvLogView.Items.Clear();

          if (results.Count > 0)
          {
              ListViewItem[] items = new ListViewItem[results.Count];
              ArrayList result = new ArrayList();

              ListViewItem temp;
              foreach (HistoryObjekt ho in results)
              {
                  temp = new ListViewItem(new string[lvLogView.Columns.Count]);

                  temp.SubItems[chDate.Index].Text = ho.DatumÄnderung.ToString();
                  temp.SubItems[chGrund.Index].Text = ho.Bezeichnung.ToString();
                  temp.SubItems[chUser.Index].Text = ho.UserName.ToString();
                  result.Add(temp);
              }
              result.CopyTo(items);
              lvLogView.Items.AddRange(items);
          }
      }

  }
}
