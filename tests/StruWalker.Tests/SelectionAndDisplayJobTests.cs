/*
 * Covers two main-window jobs: keeping the chosen model when the model list reopens, and applying
 * the attribute display dialog. Private Infragistics members are reached by reflection.
 * Dialogs.WhenOpens handles the dialog that the following ribbon click opens. The display test
 * toggles edge and face buttons in the same order a user would, then presses OK and checks the
 * member's display flags.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker;
using TALLENEX.Applications.StruWalker.Controls;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>Jobs S3 (select one of several models) and S16 (attribute display dialog) from the main window.</summary>
    public class SelectionAndDisplayJobTests
    {
        [Fact]
        public void S3_TheModelChosenInTheListStaysChosenWhenTheListOpensAgain()
        {
            using (var app = new StruWalkerApp())
            {
                var combo = (ComboBoxTool)app.Ribbon.Tools["SelectedModel"];
                // Index 1 is the Annex model of the sample document.
                combo.SelectedIndex = 1;

                // Raises the event a real dropdown fires before the list opens again, which must
                // not reset the choice.
                typeof(ToolBase).GetMethod("RaiseBeforeToolDropdown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, null);

                Assert.Same(app.Form.StruWalkerControl.StruWalkerDocument.Models[1], app.Form.GetSelectedModel());
            }
        }

        [Fact]
        public void S16_EdgesAndFacesPickedAgainAfterEdgesOnlyShowsBoth()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerModel frame = app.Form.StruWalkerControl.StruWalkerDocument.Models[0];
                // The fifth entity added is rail R1.
                Entity member = frame.Entities.ToArray()[4];
                AttributeDefinition grade = frame.AddUserAttributeDefinition("Grade", typeof(string));
                member.SetAttribute(grade.Key, "S355");
                Dialogs.WhenOpens<AttributeDisplayForm>(form =>
                {
                    Get<UltraComboEditor>(form, "mAttributeComboEditor").Value = grade;
                    // Selects the first value row in the list, the one holding the S355 member.
                    Get<UltraListView>(form, "mAttributeListView").PerformAction(UltraListViewAction.SelectFirst);
                    UltraToolbarsManager tools = Get<UltraToolbarsManager>(form, "mToolbarsManager");
                    // Edges and faces, then edges only, then edges and faces again; the final
                    // state must show both.
                    foreach (string key in new[] { "EdgesandFaces", "EdgesOnly", "EdgesandFaces" })
                    {
                        // What a click on the menu item does.
                        var tool = (StateButtonTool)tools.Tools[key];
                        // Each click flips the checked state of the button.
                        tool.Checked = !tool.Checked;
                    }
                    Get<IButtonControl>(form, "mOKButton").PerformClick();
                });
                app.Click("AttributeDisplay");

                Assert.True(member.ShowEdges && member.ShowFaces);
            }
        }

        private static T Get<T>(object owner, string field)
        {
            // Walks up the base types, because private fields declared on a base class are not
            // returned for the derived type.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
                if (info != null)
                {
                    return (T)info.GetValue(owner);
                }
            }
            // Names the owner type and the field when the field is found on no type in the chain.
            throw new MissingFieldException(owner.GetType().Name, field);
        }
    }
}
