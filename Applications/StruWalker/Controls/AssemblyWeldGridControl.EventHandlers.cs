/*
 * Event handling for a grid that shows assemblies, their connections and their welds in three
 * nested bands ("Assembly", "Connection", "Weld"). Selection moves both ways between the grid and
 * the model: SelectEntities copies model weld selection into the grid, and Grid_AfterSelectChange
 * copies grid selection back. ContainsFocus decides which direction runs, so the two never feed
 * each other in a loop. Toolbar clicks are routed by tool key to the control's own commands. The
 * filter events replace the stock value lists and menus for Length, "Above…"/"Below…" and "Status"
 * columns. The weld standard combo runs a batch edit whose commands go to the command manager.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.SupportDialogs.FilterUIProvider;
using Infragistics.Win.UltraWinGrid;

using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.InfragisticsLanguage;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Shared.Utility.Commands;

#endregion

namespace TALLENEX.Applications.StruWalker.Controls
{
  /// <summary>
  /// Either Assemblies or Welds grid control 
  /// </summary>
  public partial class AssemblyWeldGridControl : ACGridOptionsControl
  {

    #region Generic Assembly Controls

    /// <summary>
    /// Select those welds associated with the model
    /// </summary>
    /// <param name="entities"></param>
    public void SelectEntities( IEnumerable<Entity> entities )
    {
      // Only runs when the grid does not have focus. When it has focus, the user is the source of
      // the selection, and Grid_AfterSelectChange pushes it out to the model instead.
      if ( ContainsFocus )
        return;
      // Rebuilds the grid selection from scratch, so an empty sequence leaves no rows selected.
      mGrid.Selected.Rows.Clear();
      foreach ( Entity e in entities )
      {
        // Entities of any other type are ignored, so only weld rows are ever selected here.
        if ( e.Type == Entity.ElementType.Weld )
        {
          Assembly assemblyOfWeld = e.ParentAssembly;
          AssemblyWelding assemblyOfWelding = new AssemblyWelding( assemblyOfWeld );
          string mark = assemblyOfWelding.AssemblyMark;
          // Assembly rows are matched by mark text rather than by object. This finds the row even
          // when the weld's own assembly is shown as another row with the same mark.
          foreach ( UltraGridRow assemblyRow in mGrid.DisplayLayout.Bands[ "Assembly" ].GetRowEnumerator( GridRowType.DataRow ) )
          {
            string assemblyMark = assemblyRow.Cells[ "Mark" ].Value as string;
            if ( assemblyMark == mark )
            {
              // The grid's data rows carry their model object in the UltraDataRow Tag. Every Tag
              // comparison below depends on that.
              UltraDataRow assemblyDataRow = assemblyRow.ListObject as UltraDataRow;
              Assembly assemblyRowAssembly = assemblyDataRow.Tag as Assembly;
              Weld weldInRowAssembly = null;
              // If the row holds the weld's own assembly, the weld itself is the target. Otherwise
              // the target is the matching weld in the row's instance, taken from that instance's
              // WeldMap.
              if ( assemblyRowAssembly == assemblyOfWeld )
              {
                // directly associated with an assembly
                weldInRowAssembly = e as Weld;
              }
              else
              {
                // see if it's associated with an instance
                assemblyOfWelding.CheckAssemblyConsistency();

                // Every other instance is scanned, so if more than one instance equals the row's
                // assembly, the last WeldMap lookup wins.
                foreach ( AssemblyInstance instance in assemblyOfWelding.OtherInstances )
                {
                  if ( instance.Instance == assemblyRowAssembly )
                    instance.WeldMap.TryGetValue( e as Weld, out weldInRowAssembly );
                }
              }

              // look for child welds of this row with the same tag
              foreach ( UltraGridRow connectionParentRow in GetChildGridRows( assemblyRow, "Connection" ) )
              {
                // Each connection row is checked for weld rows whose Tag is the target weld.
                // Matching rows are selected, their connection and assembly rows are expanded so
                // the weld is visible, and the view is scrolled to it.
                foreach ( UltraGridRow weldRow in GetChildGridRows( connectionParentRow, "Weld" ) ) // there may be more than one weld in a row asm
                {
                  UltraDataRow weldGridDataRow = weldRow.ListObject as UltraDataRow;
                  if ( weldGridDataRow.Tag == weldInRowAssembly )
                  {
                    weldRow.Selected = true;
                    connectionParentRow.Expanded = true;
                    assemblyRow.Expanded = true;
                    mGrid.ActiveRowScrollRegion.ScrollRowIntoView( weldRow );
                  }
                }
              }
              // Stops at the first row whose mark matches, so later assembly rows with the same
              // mark are not searched for this entity.
              break;
            }
          }
        }
      }
    }

    #endregion // Generic Assembly Controls

    #region Methods

    /// <summary>
    /// When the model is edited this event is raised
    /// </summary>
    public event EventHandler OnModelChange;

    #endregion // Methods

    #region Event Handlers

    private void Grid_BeforeColumnHeaderLocalisation( object sender, BeforeColumnLocalisationEventArgs e )
    {
      // Column headers for this grid skip the shared localisation step and keep the captions set
      // on the columns.
      e.SkipLocalisation = true;
    }

    private void GridOptionsToolbarsManager_ToolClick( object sender, ToolClickEventArgs e )
    {
      // Cases are matched on the exact tool key strings, so renaming a tool in the toolbar needs
      // the same change here.
      switch ( e.Tool.Key )
      {
        case "Hide One Part Assemblies":
          // The StateButtonTool has already toggled, so Checked is the state the user just chose.
          bool value = ( (StateButtonTool)e.Tool ).Checked;
          HideOnePartAssemblies( value );
          return;

        case "Assembly Welding":
          IStruWalkerFormInterface struWalkerMDIContainer = mStruWalkerControl.ParentForm as IStruWalkerFormInterface;
          Assembly targetAssembly = GetActiveAssembly();
          // Nothing opens if the parent form lacks IStruWalkerFormInterface or no assembly is
          // active.
          if ( struWalkerMDIContainer != null && targetAssembly != null )
          {
            struWalkerMDIContainer.OpenWeldingEnvironment( targetAssembly );
          }
          return;

        case "Isolate Assembly":
          List<Assembly> assembliesToIsolate = new List<Assembly>( );
          assembliesToIsolate.Add( GetActiveAssembly() );
          IsolateAssemblies( assembliesToIsolate, true );
          return;

        case "Isolate All Assembly Instances":
          // Isolates every instance that AssemblyWelding collects for the active assembly, not
          // only the active one, and passes false where the single-assembly case passes true.
          AssemblyWelding activeAssemblyWelding = new AssemblyWelding( GetActiveAssembly() );
          IsolateAssemblies( activeAssemblyWelding.AllInstances, false );
          return;

        case "Fit to view":
          FitToView();
          return;

        case "FilterColumns":
          // Re-hides parent rows left empty by the filter, then re-hides child band headers. Both
          // helpers are also called by the filter and expand/collapse handlers below.
          HideFilteredParentRows();
          HideChildBandHeaders();
          return;

        case "Undo":
          Undo();
          return;

        case "Redo":
          Redo();
          return;
        case "Check":
          Check();
          return;

        case "Fix":
          Fix( );
          return;

        case "Batch Update":
          BatchUpdate();
          return;

        case "Weld Sizes":
          SetWeldSizes();
          return;

        case "Calculate Part Order":
          CalculatePartOrder();
          return;

        case "Headers At Top":
          // Passes the button's new checked state. This case leaves with break rather than return,
          // which has the same effect at the end of the switch.
          HeadersAtTop( ( (StateButtonTool)e.Tool ).Checked );
          break;
      }
    }

    private void Grid_BeforeRowFilterChanged( object sender, BeforeRowFilterChangedEventArgs e )
    {
      // Hands the pending filter to the shared BeforeRowFilterChanged, which the length dialog
      // handler also calls after applying its own filter.
      BeforeRowFilterChanged( e.NewColumnFilter );
    }

    private void Grid_AfterRowFilterChanged( object sender, AfterRowFilterChangedEventArgs e )
    {
      // Once a filter is applied, parent rows whose children are all filtered out are hidden
      // again.
      HideFilteredParentRows();
    }

    private void Grid_BeforeRowFilterDropDown( object sender, BeforeRowFilterDropDownEventArgs e )
    {
      // Modify the value list for the below and above columns
      if ( e.Column.Key.StartsWith( "Above" ) )
      {
        // clear the existing values
        ClearFilterValues( e.ValueList );

        // populate with the existing below values
        string belowKey = e.Column.Key.Replace( "Above", "Below" );

        // The length data type must be handled differently becuase it comes out with slightly different doubles.
        // To solve this we use a tolerance of 1e-2 and a specficic length comparer.
        if ( e.Column.DataType == typeof( Length ) )
        {
          // Lengths within LengthEqualityTolerance count as one key, so only the first text seen
          // for such a group is kept, and the list comes out in the comparer's order.
          SortedDictionary<Length, string> orderedValueList = new SortedDictionary<Length, string>( new LengthComparer( LengthEqualityTolerance ) );

          // Each weld row contributes both its Above value and its matching Below value. With
          // Above 6 and Below 8 on one row, the drop-down offers both 6 and 8, so either column
          // can filter on any size in use.
          foreach ( UltraGridRow weldRow in mGrid.DisplayLayout.Bands[ "Weld" ].GetRowEnumerator( GridRowType.DataRow ) )
          {
            // Empty cells (DBNull) are skipped so the list holds no blank entry and the cast to
            // Length cannot fail.
            if ( weldRow.Cells[ e.Column ].Value != DBNull.Value )
            {
              Length length = (Length)weldRow.Cells[ e.Column ].Value;
              if ( !orderedValueList.ContainsKey( length ) )
                orderedValueList.Add( length, weldRow.Cells[ e.Column ].Text );
            }
            if ( weldRow.Cells[ belowKey ].Value != DBNull.Value )
            {
              Length length = (Length)weldRow.Cells[ belowKey ].Value;
              if ( !orderedValueList.ContainsKey( length ) )
                orderedValueList.Add( length, weldRow.Cells[ belowKey ].Text );
            }
          }
          foreach ( KeyValuePair<Length, string> pair in orderedValueList )
          {
            e.ValueList.ValueListItems.Add( pair.Key, pair.Value );
          }
        }
        else
        {
          // Non-length columns use a plain dictionary keyed by the cell value. Duplicates are
          // dropped, but the entries are not sorted.
          Dictionary<object, string> valueList = new Dictionary<object, string>( );
          foreach ( UltraGridRow weldRow in mGrid.DisplayLayout.Bands[ "Weld" ].GetRowEnumerator( GridRowType.DataRow ) )
          {
            if ( weldRow.Cells[ e.Column ].Value != DBNull.Value )
            {
              object value = weldRow.Cells[ e.Column ].Value;
              if ( !valueList.ContainsKey( value ) )
                valueList.Add( value, weldRow.Cells[ e.Column ].Text );
            }
            if ( weldRow.Cells[ belowKey ].Value != DBNull.Value )
            {
              object value = weldRow.Cells[ belowKey ].Value;
              if ( !valueList.ContainsKey( value ) )
                valueList.Add( value, weldRow.Cells[ belowKey].Text );
            }
          }

          // Each distinct value is added with the first display text seen for it.
          foreach ( KeyValuePair<object, string> pair in valueList )
          {
            e.ValueList.ValueListItems.Add( pair.Key, pair.Value );
          }
        }
      }
      else if ( e.Column.DataType == typeof( Length ) )
      {
        // make sure the values are in the right precision
        SortedDictionary<Length, string> orderedValueList = new SortedDictionary<Length, string>( new LengthComparer( LengthEqualityTolerance ) );

        // The grid's own list holds the length values as strings. Each is parsed with
        // mStruWalkerControl's settings so the item value becomes a Length, and strings that fail
        // to parse, or items that are not strings, are dropped.
        foreach ( ValueListItem item in e.ValueList.ValueListItems )
        {
          if( item.DataValue is string )
          {
            Length displayValue;
            bool success = Length.TryParse( item.DataValue as string, mStruWalkerControl, out displayValue );
            if ( success && !orderedValueList.ContainsKey( displayValue ) )
              orderedValueList.Add( displayValue, item.DataValue as string );
          }
        }
        // All items are read before ClearFilterValues is called, so the collection is never
        // changed while it is being enumerated.
        ClearFilterValues( e.ValueList );

        foreach ( KeyValuePair<Length, string> pair in orderedValueList )
        {
          e.ValueList.ValueListItems.Add( pair.Key, pair.Value );
        }
      }
    }

    private void FilterProvider_AfterMenuPopulate( object sender, Infragistics.Win.SupportDialogs.FilterUIProvider.AfterMenuPopulateEventArgs e )
    {
      // For the status column we're going to provide our own funtionality. It's much more in keeping with our
      // user expectations this way.
      if ( e.ColumnFilter.Column.Key == "Status" )
      {
        // Marks the menu as handled so the custom status items below are used.
        e.Handled = true;

        // remove the value list and the custom filters - they are not useful
        FilterTool filterTreeTool = null;
        // The tree tool is removed after the loop, because removing it inside the foreach would
        // change the collection while it is being enumerated.
        foreach ( FilterTool tool in e.MenuItems )
        {
          if ( tool is FilterTreeTool )
          {
            // The filter tool fails to remove itself from the collection.
            filterTreeTool = tool;
          }
        }
        if ( filterTreeTool != null )
          e.MenuItems.Remove( filterTreeTool );

        // go through all the statuses that are currently filtering and restore them in the filtering
        List<Weld.WeldStatusEnum> filteringStatuses = new List<Weld.WeldStatusEnum>( );
        // Collects the statuses already used in filter conditions so their menu items can be shown
        // checked again.
        foreach ( FilterCondition condition in e.ColumnFilter.FilterConditions )
        {
          if ( condition.CompareValue is Weld.WeldStatusEnum )
            filteringStatuses.Add( (Weld.WeldStatusEnum)condition.CompareValue );
        }

        // we're going to find all the flags and loop through checking for each flag
        List<Weld.WeldStatusEnum> allStatuses = new List<Weld.WeldStatusEnum>( );
        foreach ( Weld.WeldStatusEnum status in Enum.GetValues( typeof( Weld.WeldStatusEnum ) ) )
        {
          allStatuses.Add( status );
        }

        // StatusesToAdd
        List<Weld.WeldStatusEnum> statusesToShow = new List<Weld.WeldStatusEnum>( );
        // The zero status is added up front because the bitwise test below can never match a zero
        // flag.
        statusesToShow.Add( (Weld.WeldStatusEnum)0);
        foreach ( UltraGridRow weldRow in mGrid.DisplayLayout.Bands[ "Weld" ].GetRowEnumerator( GridRowType.DataRow ) )
        {
          // loop through thē statuses and find if we have found something new. If not skip copmarison of all
          // flags overall
          Weld.WeldStatusEnum status = (Weld.WeldStatusEnum)weldRow.Cells[ "Status" ].Value;
          // A row is only split into flags when its status is not already in the list. For
          // example, a status made of flags A and B adds A and B separately, while a status equal
          // to a listed single flag is skipped.
          if ( !statusesToShow.Contains( status ) )
          {
            // loop through the flags
            foreach ( Weld.WeldStatusEnum flag in allStatuses )
            {
              // Each flag set in the row's status is added once, so the menu offers single flags
              // and not their combinations.
              if ( ( status & flag ) != 0 && !statusesToShow.Contains( flag ) )
              {
                statusesToShow.Add( flag );
              }
            }
          }
        }

        e.Handled = true;

        foreach ( Weld.WeldStatusEnum status in statusesToShow )
        {
          string caption = SystemStringHandler.GetLocalisedEnumValue( status );
          FilterOperandTool operandTool = new FilterOperandTool( caption , new WeldStatusFilterOperand( status ) );

          // Only the first status, the zero value, starts a new group in the menu.
          operandTool.IsFirstInGroup = statusesToShow.IndexOf( status ) == 0;
          if ( filteringStatuses.Contains( status ) )
          {
            operandTool.Checked = true;
          }

          e.MenuItems.Add( operandTool );
        }

        // A status value of -1 is paired with the not-OK caption and added as its own group at the
        // end. It is checked when it is already among the filter's conditions.
        Weld.WeldStatusEnum notOKEnum = (Weld.WeldStatusEnum)( -1 );
        FilterOperandTool notOkOperandTool = new FilterOperandTool( StruCadSystemStrings.NotOKCaption , new WeldStatusFilterOperand( notOKEnum ) );
        notOkOperandTool.IsFirstInGroup = true;
        notOkOperandTool.Checked = filteringStatuses.Contains( notOKEnum );

        e.MenuItems.Add( notOkOperandTool );
      }


      // Modify the filter provider for the length column
      else if ( e.ColumnFilter.Column.DataType == typeof( Length ) )
      {
        // For Length columns the stock number-filter menu is replaced by one built here whose
        // items start the custom dialog in FilterProvider_ButtonToolClick.
        e.Handled = true;

        // Add the number filters menu tool
        FilterMenuTool numberMenuTool = new FilterMenuTool( "Number Filters" , InfragisticsStrings.FilterUIProvider_Menu_NumberFilters );

        FilterButtonTool equalButtonTool = new FilterButtonTool( "==" , InfragisticsStrings.UltraGridFilterUIProvider_EqualsOperand );
        FilterButtonTool doesNotEqualButtonTool = new FilterButtonTool( "!=" , InfragisticsStrings.UltraGridFilterUIProvider_DoesNotEqualOperand );
        FilterButtonTool greaterThanButtonTool = new FilterButtonTool( ">" , InfragisticsStrings.UltraGridFilterUIProvider_GreaterThanOperand );
        FilterButtonTool greaterThanOrEqualToButtonTool = new FilterButtonTool( ">=" , InfragisticsStrings.UltraGridFilterUIProvider_GreaterThanOrEqualToOperand );
        FilterButtonTool lessThanButtonTool = new FilterButtonTool( "<" , InfragisticsStrings.UltraGridFilterUIProvider_LessThanOperand );
        FilterButtonTool lessThanOrEqualToButtonTool = new FilterButtonTool( "<=" , InfragisticsStrings.UltraGridFilterUIProvider_LessThanOrEqualToOperand );
        FilterButtonTool betweenButtonTool = new FilterButtonTool( "Between" , InfragisticsStrings.UltraGridFilterUIProvider_BetweenOperand );
        FilterButtonTool customButtonTool = new FilterButtonTool( "Custom" , InfragisticsStrings.UltraGridFilterUIProvider_CustomFilter );

        // add the filter tools to the menu tool
        numberMenuTool.Tools.Add( equalButtonTool );
        numberMenuTool.Tools.Add( doesNotEqualButtonTool );
        numberMenuTool.Tools.Add( greaterThanButtonTool );
        numberMenuTool.Tools.Add( greaterThanOrEqualToButtonTool );
        numberMenuTool.Tools.Add( lessThanButtonTool );
        numberMenuTool.Tools.Add( lessThanOrEqualToButtonTool );
        numberMenuTool.Tools.Add( betweenButtonTool );
        numberMenuTool.Tools.Add( customButtonTool );

        // Separators go before the ordering operators and before the custom entry.
        greaterThanButtonTool.IsFirstInGroup = true;
        customButtonTool.IsFirstInGroup = true;

        // The submenu shows checked when any condition uses an operator other than Equals.
        foreach ( FilterCondition tmpCondition in e.ColumnFilter.FilterConditions )
        {
          if ( tmpCondition.ComparisionOperator != FilterComparisionOperator.Equals )
          {
            numberMenuTool.Checked = true;
            break;
          }
        }

        // Index 1 puts the submenu directly after the first of the provider's own items.
        e.MenuItems.Insert( 1, numberMenuTool );

        // check which tool tip to check.
        bool found = false;
        // One condition checks the item for its operator. Equals has no case, so a plain value
        // filter checks none of these items.
        if ( e.ColumnFilter.FilterConditions.Count == 1 )
        {
          switch ( e.ColumnFilter.FilterConditions[ 0 ].ComparisionOperator )
          {

            case FilterComparisionOperator.NotEquals:
              doesNotEqualButtonTool.Checked = true;
              found = true;
              break;
            case FilterComparisionOperator.LessThan:
              lessThanButtonTool.Checked = true;
              found = true;
              break;
            case FilterComparisionOperator.LessThanOrEqualTo:
              lessThanOrEqualToButtonTool.Checked = true;
              found = true;
              break;
            case FilterComparisionOperator.GreaterThan:
              greaterThanButtonTool.Checked = true;
              found = true;
              break;
            case FilterComparisionOperator.GreaterThanOrEqualTo:
              greaterThanOrEqualToButtonTool.Checked = true;
              found = true;
              break;
          }
        }
        else if ( e.ColumnFilter.FilterConditions.Count == 2 )
        {
          FilterComparisionOperator c1 = e.ColumnFilter.FilterConditions[ 0 ].ComparisionOperator;
          FilterComparisionOperator c2 = e.ColumnFilter.FilterConditions[ 1 ].ComparisionOperator;

          if ( c1 == FilterComparisionOperator.LessThanOrEqualTo && c2 == FilterComparisionOperator.GreaterThanOrEqualTo )
          {
            betweenButtonTool.Checked = true;
            found = true;
          }
          if ( c2 == FilterComparisionOperator.LessThanOrEqualTo && c1 == FilterComparisionOperator.GreaterThanOrEqualTo )
          {
            betweenButtonTool.Checked = true;
            found = true;
          }
        }
        // Any other filter that has at least one non-Equals condition is shown as Custom. For
        // example, the two conditions > 2 and < 9 fail the Between test and check Custom.
        if ( !found && e.ColumnFilter.FilterConditions.Count > 0 )
        {
          // at each step check for a match
          bool isEquals = true;
          foreach ( FilterCondition condition in e.ColumnFilter.FilterConditions )
          {
            if ( condition.ComparisionOperator != FilterComparisionOperator.Equals )
              isEquals = false;
          }
          if ( !isEquals )
          {
            customButtonTool.Checked = true;
          }
        }
      }
    }

    private void GridOptionsToolbarsManager_BeforeToolDropdown( object sender, BeforeToolDropdownEventArgs e )
    {
      if ( e.Tool.Key == "AssemblyPopupMenu" )
      {
        // The popup is cancelled when no cell is active. Grid_MouseDown clears ActiveCell on every
        // right-click and sets it again only when the click lands on a cell.
        e.Cancel = mGrid.ActiveCell == null;
      }
    }

    private void FilterProvider_ButtonToolClick( object sender, Infragistics.Win.SupportDialogs.FilterUIProvider.ButtonToolClickEventArgs e )
    {
      // For length columns we provide our own dialog
      if ( e.ColumnFilter.Column.DataType == typeof( Length ) && e.Tool.Id != "Clear Filter" )
      {
        // Limits the operator drop-down used in the dialog to the listed operators.
        e.ColumnFilter.Column.FilterOperatorDropDownItems = FilterOperatorDropDownItems.NotEquals
          | FilterOperatorDropDownItems.LessThan 
          | FilterOperatorDropDownItems.LessThanOrEqualTo 
          | FilterOperatorDropDownItems.GreaterThan 
          | FilterOperatorDropDownItems.GreaterThanOrEqualTo
          | FilterOperatorDropDownItems.Like;

        // This is to stop it from dying when the logical operator for the 
        // between filter is or.
        if ( e.Tool.Id == "Between" )
        {
          // Between is applied as two conditions that must both hold, so the logical operator is
          // forced to And.
          e.ColumnFilter.LogicalOperator = FilterLogicalOperator.And;
        }

        // The dialog starts with an Equals first condition unless Custom was chosen or the clicked
        // item was already checked.
        bool firstconditionIsEquals = e.Tool.Id != "Custom" && !e.Tool.Checked;

        using ( LengthFiltersDialog w = new LengthFiltersDialog( mGrid, e.Tool.Id, firstconditionIsEquals, mStruWalkerControl ) )
        {
          // The shared filter steps only run when the user confirms. Handled is set either way, so
          // the provider's own dialog never opens for these tools.
          if ( w.ShowDialog( e.ColumnFilter, mGrid.Rows ) == DialogResult.OK )
          {
            BeforeRowFilterChanged( e.ColumnFilter );
            HideFilteredParentRows();
          }
          e.Handled = true;
        }
      }
    }

    private void Grid_MouseDown( object sender, MouseEventArgs e )
    {
      if ( e.Button == MouseButtons.Right )
      {
        mGrid.ActiveCell = null;
        // MousePosition is in screen coordinates, so it is converted to the grid's client
        // coordinates before the element under the cursor is looked up.
        UIElement clickedElement = mGrid.DisplayLayout.UIElement.ElementFromPoint( mGrid.PointToClient( MousePosition ) );
        if ( clickedElement != null )
        {
          // Get the row and set it as the active row 
          Infragistics.Win.UltraWinGrid.CellUIElement cellUI = (Infragistics.Win.UltraWinGrid.CellUIElement)clickedElement.GetAncestor( typeof( Infragistics.Win.UltraWinGrid.CellUIElement ) );
          if ( cellUI != null )
          {
            Infragistics.Win.UltraWinGrid.UltraGridCell cell = (Infragistics.Win.UltraWinGrid.UltraGridCell)cellUI.GetContext( typeof( Infragistics.Win.UltraWinGrid.UltraGridCell ) );
            if ( cell != null )
            {
              mGrid.ActiveCell = cell;
              // Selects the right-clicked row so the popup acts on it.
              cell.Row.Selected = true;
            }
          }
        }
      }
    }

    private void Grid_AfterSelectChange( object sender, AfterSelectChangeEventArgs e )
    {
      // Only pushes selection out when the user is working in the grid. Otherwise the change came
      // from SelectEntities and must not be sent back.
      if ( ContainsFocus )
      {
        // The model selection is cleared first, so the model ends up with exactly the selected
        // weld rows.
        mStruWalkerControl.ClearSelection();
        foreach ( UltraGridRow row in mGrid.Selected.Rows )
        {
          // Assembly, connection and group-by rows are skipped, since only weld rows carry a Weld
          // in their Tag.
          if ( row.Band.Key == "Weld" && !row.IsGroupByRow )
          {
            UltraDataRow gridRow = row.ListObject as UltraDataRow;
            Weld weldInRow = gridRow.Tag as Weld;
            weldInRow.Selected = true;
          }
        }
      }
    }

    private void Grid_AfterRowExpanded( object sender, RowEventArgs e )
    {
      // Expanding or collapsing changes which child bands are visible, so their headers are hidden
      // again.
      HideChildBandHeaders();
    }

    private void Grid_AfterRowCollapsed( object sender, RowEventArgs e )
    {
      HideChildBandHeaders();
    }

    private void StandardCombo_ToolValueChanged( object sender, ToolEventArgs e )
    {
      // Tag works as a re-entry guard. It is non-null only while the cancel branch resets the
      // value, so a change event raised by that reset is ignored.
      if ( e.Tool.Tag == null )
      {
        ComboBoxTool comboTool = e.Tool as ComboBoxTool;
        // This is the combo's value at the time the event fires, which is also what the dialog is
        // given.
        Weld.WeldStandard originalValue = (Weld.WeldStandard)comboTool.Value;

        using ( WeldStandardChangeForm form = new WeldStandardChangeForm( originalValue ) )
        {
          DialogResult formResult = form.ShowDialog( );

          if ( formResult == DialogResult.OK )
          {
            // The editor changes every model in the document. Its commands are stored in
            // mCommandManager in list order, then only the assemblies it reports as modified are
            // refreshed.
            WeldBatchEditor mWeldBatchEditor = new WeldBatchEditor( mStruWalkerControl.StruWalkerDocument.Models );
            mWeldBatchEditor.ChangeWeldStandard( mStruWalkerControl.StruWalkerDocument.Models, originalValue, form.Option );
            foreach ( ICommand command in mWeldBatchEditor.CommandList )
            {
              mCommandManager.Store( command );
            }
            UpdateAssemblies( mWeldBatchEditor.ModifiedAssemblies );
          }
          else if ( formResult == DialogResult.Cancel )
          {
            // cancel
            e.Tool.Tag = true;
            // Puts the combo on the other of the two standards, StruCad or European, and clears
            // Tag afterwards so later user changes are handled again.
            comboTool.Value = originalValue == Weld.WeldStandard.StruCad ? Weld.WeldStandard.European : Weld.WeldStandard.StruCad;
            e.Tool.Tag = null;
          }
        }
      }
    }

    #endregion

    protected override void Dispose( bool disposing )
    {
      // The selection handler is detected on every Dispose call, whatever the value of disposing,
      // before components and the base control are disposed.
      mGrid.AfterSelectChange -= Grid_AfterSelectChange;

      if ( disposing && ( components != null ) )
      {
        components.Dispose( );
      }
      base.Dispose( disposing );
    }
  }
}
