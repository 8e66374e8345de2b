/*
 * Edits two weld-size lookup tables in a single grid that both tabs share: one table is keyed by
 * weld size ranges and the other by material thickness ranges. Choosing a tab rebinds the grid to
 * that tab's data source, and the grid's InitializeLayout handler then reapplies the sort, locks
 * the derived From column and attaches length editors. Each row holds a To bound, a set size and a
 * weld type. Its From bound is computed from the other rows of the same type, and it is recomputed
 * after every cell edit and every delete. Both tables are stored as XML with schema in a
 * temporary-folder file, which is read during construction and written on OK or Save.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinDataSource;

using Length = TALLENEX.Shared.Utility.Length;
using Welding = TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;

namespace TALLENEX.Applications.StruWalker.Forms
{
   public partial class WeldSizeForm : BaseForm
   {
      /// <summary>
      /// Owning control; it supplies the grid's units and imperial precision, and each length
      /// editor's data filter is built with it.
      /// </summary>
      private Controls.StruWalkerControl mStruWalkerControl;

      /// <summary>
      /// Outside design mode, the designer's double and byte columns are retyped to Length and
      /// WeldTypeEnum before LoadData runs, so the rows LoadData adds match the column types. The
      /// defaults of zero and NotSpecified fill new rows in the grid's add-row.
      /// </summary>
      internal WeldSizeForm(Controls.StruWalkerControl struWalkerControl)
      {
         mStruWalkerControl = struWalkerControl;
         InitializeComponent();
         if (!DesignMode)
         {
            mSizeDataSource.Band.Columns["FromSize"].DataType = typeof(Length);
            mSizeDataSource.Band.Columns["FromSize"].DefaultValue = Length.Zero;
            mSizeDataSource.Band.Columns["ToSize"].DataType = typeof(Length);
            mSizeDataSource.Band.Columns["ToSize"].DefaultValue = Length.Zero;
            mSizeDataSource.Band.Columns["SetSize"].DataType = typeof(Length);
            mSizeDataSource.Band.Columns["SetSize"].DefaultValue = Length.Zero;
            mSizeDataSource.Band.Columns["Type"].DataType = typeof(Welding.Weld.WeldTypeEnum);
            mSizeDataSource.Band.Columns["Type"].DefaultValue = Welding.Weld.WeldTypeEnum.NotSpecified;

            mThicknessDataSource.Band.Columns["FromThickness"].DataType = typeof(Length);
            mThicknessDataSource.Band.Columns["FromThickness"].DefaultValue = Length.Zero;
            mThicknessDataSource.Band.Columns["ToThickness"].DataType = typeof(Length);
            mThicknessDataSource.Band.Columns["ToThickness"].DefaultValue = Length.Zero;
            mThicknessDataSource.Band.Columns["SetSize"].DataType = typeof(Length);
            mThicknessDataSource.Band.Columns["SetSize"].DefaultValue = Length.Zero;
            mThicknessDataSource.Band.Columns["Type"].DataType = typeof(Welding.Weld.WeldTypeEnum);
            mThicknessDataSource.Band.Columns["Type"].DefaultValue = Welding.Weld.WeldTypeEnum.NotSpecified;

            LoadData();
         }

         // These band tags are the same names SaveData and LoadData use for the XML tables.
         mSizeDataSource.Band.Tag = "BySize";
         mThicknessDataSource.Band.Tag = "ByThickness";

         mGrid.Units = mStruWalkerControl.Units;
         mGrid.ImperialPrecision = mStruWalkerControl.ImperialPrecision;
      }

      /// <summary>
      /// Loads nothing when the file does not exist. Any exception, such as malformed XML, a
      /// missing table or a column of the wrong type, deletes the file so the next load starts
      /// empty. Rows added before the failure stay in the data sources.
      /// </summary>
      private void LoadData()
      {
         if (System.IO.File.Exists(DataFilePath))
         {
            try
            {
               //- Open the XML file previously saved and
               //  read its content into the data set;
               using (System.IO.FileStream fileStream = System.IO.File.OpenRead(DataFilePath))
               {
                  using (System.Data.DataSet dataSet = new System.Data.DataSet())
                  {
                     // ReadSchema restores the double and uint column types that SaveData wrote,
                     // which Field<double> and Field<uint> below depend on.
                     dataSet.ReadXml(fileStream, System.Data.XmlReadMode.ReadSchema);

                     // When a table is missing, the indexer returns null, this loop throws, and
                     // the catch below handles it.
                     foreach (System.Data.DataRow dataRow in dataSet.Tables["BySize"].Rows)
                     {
                        object[] valueArray = new object[] { (Length)dataRow.Field<double>("FromSize"), (Length)dataRow.Field<double>("ToSize"), (Length)dataRow.Field<double>("SetSize"), (Welding.Weld.WeldTypeEnum)dataRow.Field<uint>("Type") };
                        mSizeDataSource.Rows.Add(valueArray);
                     }

                     foreach (System.Data.DataRow dataRow in dataSet.Tables["ByThickness"].Rows)
                     {
                        object[] valueArray = new object[] { (Length)dataRow.Field<double>("FromThickness"), (Length)dataRow.Field<double>("ToThickness"), (Length)dataRow.Field<double>("SetSize"), (Welding.Weld.WeldTypeEnum)dataRow.Field<uint>("Type") };
                        mThicknessDataSource.Rows.Add(valueArray);
                     }
                  }
               }
            }
            catch (Exception)
            {
               System.IO.File.Delete(DataFilePath);
            }
         }
      }

      /// <summary>
      /// File.Create overwrites any earlier file. The table and column names written here must
      /// match the ones LoadData reads back.
      /// </summary>
      private void SaveData()
      {
         using (System.IO.FileStream fileStream = System.IO.File.Create(DataFilePath))
         {
            using (System.Data.DataSet dataSet = new System.Data.DataSet("WeldSize"))
            {
               //- Create BySize table and columns;
               System.Data.DataTable tableSize = dataSet.Tables.Add("BySize");
               tableSize.Columns.Add("FromSize", typeof(double));
               tableSize.Columns.Add("ToSize", typeof(double));
               tableSize.Columns.Add("SetSize", typeof(double));
               tableSize.Columns.Add("Type", typeof(uint));

               //- Copy data to the data set from the size data source;
               foreach (UltraDataRow ultraRow in mSizeDataSource.Rows)
               {
                  tableSize.Rows.Add(new object[] { ultraRow.GetCellValue("FromSize"), ultraRow.GetCellValue("ToSize"), ultraRow.GetCellValue("SetSize"), ultraRow.GetCellValue("Type") });
               }

               //- Create ByThickness table and columns;
               System.Data.DataTable tableThickness = dataSet.Tables.Add("ByThickness");
               tableThickness.Columns.Add("FromThickness", typeof(double));
               tableThickness.Columns.Add("ToThickness", typeof(double));
               tableThickness.Columns.Add("SetSize", typeof(double));
               tableThickness.Columns.Add("Type", typeof(uint));

               //- Copy data to the data set from the thickness data source;
               foreach (UltraDataRow ultraRow in mThicknessDataSource.Rows)
               {
                  tableThickness.Rows.Add(new object[] { ultraRow.GetCellValue("FromThickness"), ultraRow.GetCellValue("ToThickness"), ultraRow.GetCellValue("SetSize"), ultraRow.GetCellValue("Type") });
               }

               // WriteSchema stores the column types with the data so that LoadData's typed Field
               // reads succeed.
               dataSet.WriteXml(fileStream, System.Data.XmlWriteMode.WriteSchema);
            }
         }
      }

      /// <summary>
      /// Computed on each access; load and save both resolve to the same WeldSizes.xml in the
      /// temporary folder.
      /// </summary>
      private string DataFilePath
      {
         get
         {
            return System.IO.Path.Combine(Shared.StruCad.ApplicationFolders.GetTemporaryFolder(), "WeldSizes.xml");
         }
      }

      /// <summary>
      /// Write-only. Hiding the size tab selects the thickness tab, and that change rebinds the
      /// grid through TabControl_SelectedTabChanged.
      /// </summary>
      public bool ShowBySizeTable
      {
         set
         {
            tabControl.Tabs["size"].Visible = value;
            if (!value)
               tabControl.Tabs["materialThickness"].Selected = true;
         }
      }

      /// <summary>
      /// Picks the data source by the selected tab's key; any other key returns null.
      /// </summary>
      internal UltraDataSource DataSource
      {
         get
         {
            if (tabControl.SelectedTab.Key == "size")
               return mSizeDataSource;
            else if (tabControl.SelectedTab.Key == "materialThickness")
               return mThicknessDataSource;
            return null;
         }
      }

      /// <summary>
      /// Sets each row's FromSize to the largest ToSize among rows of the same type that is
      /// strictly below its own ToSize, or zero when there is none. Example: ToSize 6, 10, 16 gives
      /// FromSize 0, 6, 10. Two rows that both have ToSize 10 each get 6, because the strict
      /// comparison also keeps a row from matching itself. Cost grows with the square of the row
      /// count.
      /// </summary>
      private void RecalculateFromSize()
      {
         foreach (UltraDataRow ultraRow in mSizeDataSource.Rows)
         {
            Welding.Weld.WeldTypeEnum weldType = (Welding.Weld.WeldTypeEnum)ultraRow.GetCellValue("Type");
            Length toSize = (Length)ultraRow.GetCellValue("ToSize");
            Length fromSize = Length.Zero;
            foreach (UltraDataRow otherRow in mSizeDataSource.Rows)
            {
               if ((Welding.Weld.WeldTypeEnum)otherRow.GetCellValue("Type") == weldType)
               {
                  Length otherToSize = (Length)otherRow.GetCellValue("ToSize");
                  if ((double)otherToSize < (double)toSize)
                     fromSize = (Length)Math.Max((double)fromSize, (double)otherToSize);
               }
            }
            ultraRow.SetCellValue("FromSize", fromSize);
         }
      }

      /// <summary>
      /// Same rule as RecalculateFromSize, applied to ToThickness and FromThickness.
      /// </summary>
      private void RecalculateFromThickness()
      {
         foreach (UltraDataRow ultraRow in mThicknessDataSource.Rows)
         {
            Welding.Weld.WeldTypeEnum weldType = (Welding.Weld.WeldTypeEnum)ultraRow.GetCellValue("Type");
            Length toThickness = (Length)ultraRow.GetCellValue("ToThickness");
            Length fromThickness = Length.Zero;
            foreach (UltraDataRow otherRow in mThicknessDataSource.Rows)
            {
               if ((Welding.Weld.WeldTypeEnum)otherRow.GetCellValue("Type") == weldType)
               {
                  Length otherToThickness = (Length)otherRow.GetCellValue("ToThickness");
                  if ((double)otherToThickness < (double)toThickness)
                     fromThickness = (Length)Math.Max((double)fromThickness, (double)otherToThickness);
               }
            }
            ultraRow.SetCellValue("FromThickness", fromThickness);
         }
      }

      #region Event handlers
      /// <summary>
      /// Runs whenever the grid's DataSource is assigned, so the branch tests which source is bound
      /// now. Rows are sorted by Type and then by To, ascending (false means not descending).
      /// Sorting is switched off for From and SetSize.
      /// </summary>
      private void Grid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
      {
         UltraGridBand ultraBand = mGrid.DisplayLayout.Bands[0];
         if (mGrid.DataSource == mSizeDataSource)
         {
            ultraBand.Columns["FromSize"].CellActivation = Activation.Disabled;
            ultraBand.SortedColumns.Clear();
            ultraBand.SortedColumns.Add("Type", false);
            ultraBand.SortedColumns.Add("ToSize", false);
            ultraBand.Columns["Type"].SortIndicator = SortIndicator.Ascending;
            ultraBand.Columns["ToSize"].SortIndicator = SortIndicator.Ascending;
            ultraBand.Columns["FromSize"].SortIndicator = SortIndicator.Disabled;
            ultraBand.Columns["SetSize"].SortIndicator = SortIndicator.Disabled;
         }
         else if (mGrid.DataSource == mThicknessDataSource)
         {
            ultraBand.Columns["FromThickness"].CellActivation = Activation.Disabled;
            ultraBand.SortedColumns.Clear();
            ultraBand.SortedColumns.Add("Type", false);
            ultraBand.SortedColumns.Add("ToThickness", false);
            ultraBand.Columns["Type"].SortIndicator = SortIndicator.Ascending;
            ultraBand.Columns["ToThickness"].SortIndicator = SortIndicator.Ascending;
            ultraBand.Columns["FromThickness"].SortIndicator = SortIndicator.Disabled;
            ultraBand.Columns["SetSize"].SortIndicator = SortIndicator.Disabled;
         }

         // Only columns that the constructor retyped to Length get the text editor; its data
         // filter formats values with two decimals in the current culture.
         foreach (UltraGridColumn ultraColumn in ultraBand.Columns)
         {
            if (ultraColumn.DataType == typeof(Length))
            {
               ultraColumn.Editor = new Infragistics.Win.EditorWithText();
               ultraColumn.Editor.DataFilter = new LengthEditorDataFilter(mStruWalkerControl, NumberFormatInfo.CurrentInfo, "#0.00");
            }
         }
      }

      /// <summary>
      /// Assigning DataSource raises InitializeLayout again, so the layout matches the new table.
      /// The keys must match the tab keys set in the designer.
      /// </summary>
      private void TabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
      {
         if (e.Tab.Key == "size")
            mGrid.DataSource = mSizeDataSource;
         else if (e.Tab.Key == "materialThickness")
            mGrid.DataSource = mThicknessDataSource;
      }

      /// <summary>
      /// Starts the new row at the largest ToSize of its Type, so it opens a range above the
      /// existing ones. Example: same-type rows with ToSize 6 and 10 give FromSize, ToSize and
      /// SetSize all equal to 10. The new row's own zero ToSize never raises the maximum.
      /// </summary>
      private void SizeDataSource_RowAdded(object sender, RowAddedEventArgs e)
      {
         Welding.Weld.WeldTypeEnum weldType = (Welding.Weld.WeldTypeEnum)e.Row.GetCellValue("Type");
         Length fromSize = Length.Zero;
         foreach (UltraDataRow otherRow in mSizeDataSource.Rows)
         {
            if ((Welding.Weld.WeldTypeEnum)otherRow.GetCellValue("Type") == weldType)
            {
               Length otherToSize = (Length)otherRow["ToSize"];
               fromSize = (Length)Math.Max((double)otherToSize, (double)fromSize);
            }
         }
         e.Row.SetCellValue("FromSize", fromSize);
         e.Row.SetCellValue("ToSize", fromSize);
         e.Row.SetCellValue("SetSize", fromSize);
         mGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
      }

      /// <summary>
      /// Closes the gap a deleted row leaves. Example: delete the 10 from 6, 10, 16 and the 16
      /// row's FromSize becomes 6.
      /// </summary>
      private void SizeDataSource_RowDeleted(object sender, RowDeletedEventArgs e)
      {
         RecalculateFromSize();
         mGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
      }

      /// <summary>
      /// UpdateData commits pending grid edits to the data source before the recalculation reads
      /// the rows.
      /// </summary>
      void SizeDataSource_CellDataUpdated(object sender, CellDataUpdatedEventArgs e)
      {
         mGrid.UpdateData();
         RecalculateFromSize();
         mGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
      }

      /// <summary>
      /// Like SizeDataSource_RowAdded, but SetSize is left at its default of zero.
      /// </summary>
      private void ThicknessDataSource_RowAdded(object sender, RowAddedEventArgs e)
      {
         Welding.Weld.WeldTypeEnum weldType = (Welding.Weld.WeldTypeEnum)e.Row.GetCellValue("Type");
         Length fromThickness = Length.Zero;
         foreach (UltraDataRow otherRow in mThicknessDataSource.Rows)
         {
            if ((Welding.Weld.WeldTypeEnum)otherRow.GetCellValue("Type") == weldType)
            {
               Length otherToThickness = (Length)otherRow["ToThickness"];
               fromThickness = (Length)Math.Max((double)otherToThickness, (double)fromThickness);
            }
         }
         e.Row.SetCellValue("FromThickness", fromThickness);
         e.Row.SetCellValue("ToThickness", fromThickness);
         mGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
      }

      /// <summary>
      /// Recomputes FromThickness after a delete, then re-sorts the grid.
      /// </summary>
      private void ThicknessDataSource_RowDeleted(object sender, RowDeletedEventArgs e)
      {
         RecalculateFromThickness();
         mGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
      }

      /// <summary>
      /// Commits pending edits first, then recomputes FromThickness and re-sorts.
      /// </summary>
      void ThicknessDataSource_CellDataUpdated(object sender, CellDataUpdatedEventArgs e)
      {
         mGrid.UpdateData();
         RecalculateFromThickness();
         mGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
      }

      /// <summary>
      /// The button's DialogResult of OK closes the form after the save.
      /// </summary>
      private void OkButton_Click(object sender, EventArgs e)
      {
         SaveData();
      }

      /// <summary>
      /// Writes the same file as OK does, but the form stays open.
      /// </summary>
      private void SaveButton_Click(object sender, EventArgs e)
      {
         SaveData();
      }
      #endregion
   }
}
