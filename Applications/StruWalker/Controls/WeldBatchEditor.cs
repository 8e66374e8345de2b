/*
 * Applies batch changes to a fixed set of welds: property edits, size changes from a size table,
 * and welding-standard changes. Each public change first builds its commands, and Store then
 * combines, executes and records them. So each call adds at most one entry to CommandList and
 * notes the assemblies it touched in ModifiedAssemblies. The commands read the old values when
 * they are built, so a whole list is built before any of it runs. CreatePropertyTable describes
 * the editable properties for the dialog: common ones belong to the weld, side ones to a weld
 * line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinDataSource;
using TALLENEX.Shared.Utility;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Shared.Utility.Commands;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// Changes many welds at once. Each change is applied at once and kept in
    /// <see cref="CommandList"/> so it can be undone.
    /// </summary>
    public class WeldBatchEditor
    {
        /// <summary>
        /// Names of Weld properties kept once per weld. Each must be a public property of Weld,
        /// because CreatePropertyTable looks it up by name.
        /// </summary>
        private static readonly string[] CommonProperties = { "ReferenceText", "ShopWeld", "ElectrodeClassification", "Finish", "NDTInspection", "RootFace", "RootOpening" };
        /// <summary>
        /// Names of Weld.WeldLine properties kept per side. Each must be a public property of
        /// Weld.WeldLine for the same reason.
        /// </summary>
        private static readonly string[] SideProperties = { "WeldType", "SizeDefinition", "Size", "GrooveAngle", "Contour", "EffectiveThroat", "WeldProcess", "StitchLength", "StitchPitch", "StitchOffset", "Length" };

        private readonly List<Weld> mWelds;
        /// <summary>
        /// One entry per Store call that had anything to do, oldest first.
        /// </summary>
        private readonly List<ICommand> mCommandList = new List<ICommand>();
        private readonly List<Assembly> mModifiedAssemblies = new List<Assembly>();

        public WeldBatchEditor(IEnumerable<Weld> welds)
        {
            // Null entries are dropped and repeated welds are kept once, so no weld gets two
            // commands from one change.
            mWelds = welds.Where(weld => weld != null).Distinct().ToList();
        }

        /// <summary>Edits every weld of the models.</summary>
        public WeldBatchEditor(List<StruWalkerModel> models)
            : this(models.SelectMany(model => model.Entities).OfType<Weld>())
        {
        }

        public List<ICommand> CommandList
        {
            get { return mCommandList; }
        }

        public IEnumerable<Assembly> ModifiedAssemblies
        {
            get { return mModifiedAssemblies; }
        }

        /// <summary>The properties the batch dialog offers: Key, Caption, DataType and Common (kept once per weld, not per side).</summary>
        public static DataTable CreatePropertyTable()
        {
            DataTable table = new DataTable("WeldProperties");
            table.Columns.Add("Key", typeof(string));
            table.Columns.Add("Caption", typeof(string));
            table.Columns.Add("DataType", typeof(Type));
            table.Columns.Add("Common", typeof(bool));
            // Key is the primary key, so a name in both arrays, or twice in one, would make
            // Rows.Add throw.
            table.PrimaryKey = new[] { table.Columns["Key"] };
            foreach (string name in CommonProperties)
            {
                table.Rows.Add(name, Caption(name), typeof(Weld).GetProperty(name).PropertyType, true);
            }
            foreach (string name in SideProperties)
            {
                table.Rows.Add(name, Caption(name), typeof(Weld.WeldLine).GetProperty(name).PropertyType, false);
            }
            return table;
        }

        /// <summary>Sets a property of every weld (of the weld when <paramref name="position"/> is null, else of that side).</summary>
        public void ChangeProperty(Weld.WeldLinePositionEnum? position, string property, object value, string commandName)
        {
            // ToList builds every command, and so reads every old value, before Store runs any of
            // them. With no welds nothing is stored.
            Store(commandName, mWelds.Select(weld => (ICommand)new WeldPropertyCommand(commandName, weld, position, property, value)).ToList());
        }

        /// <summary>The value every weld has for the property; null when they differ or there are none.</summary>
        public object GetCommonValue(string property, Weld.WeldLinePositionEnum? position)
        {
            if (string.IsNullOrEmpty(property) || mWelds.Count == 0)
            {
                return null;
            }
            List<object> values = new List<object>();
            foreach (Weld weld in mWelds)
            {
                // For Both, each weld gives two values, Above and Below, so the sides must agree
                // with each other as well as with the other welds.
                if (position == Weld.WeldLinePositionEnum.Both)
                {
                    values.Add(weld.GetProperty(Weld.WeldLinePositionEnum.Above, property));
                    values.Add(weld.GetProperty(Weld.WeldLinePositionEnum.Below, property));
                }
                else
                {
                    values.Add(weld.GetProperty(position, property));
                }
            }
            // Each value is compared with object.Equals against the first value: sizes 5, 5 and 5
            // give 5, while sizes 5 and 6 give null. A value that is null for all welds also gives
            // null.
            return values.All(value => Equals(value, values[0])) ? values[0] : null;
        }

        /// <summary>
        /// Gives the welds the new standard: with <see cref="WeldStandardChangeForm.StandardChangeOption.AllWelds"/>
        /// every weld, otherwise only the models' default for new welds. One command per model.
        /// </summary>
        public void ChangeWeldStandard(List<StruWalkerModel> models, Weld.WeldStandard standard, WeldStandardChangeForm.StandardChangeOption option)
        {
            foreach (StruWalkerModel model in models)
            {
                // Built inside the loop, so each model's command carries the same caption and is
                // stored as its own undo entry.
                string caption = "Welding standard " + standard;
                List<ICommand> commands = new List<ICommand> { new ModelWeldStandardCommand(caption, model, standard) };
                if (option == WeldStandardChangeForm.StandardChangeOption.AllWelds)
                {
                    // Welds already on the standard get no command, so a model whose welds all
                    // match stores only the change to the model's default.
                    commands.AddRange(model.Entities.OfType<Weld>().Where(weld => weld.Standard != standard)
                        .Select(weld => (ICommand)new WeldPropertyCommand(caption, weld, null, "Standard", standard)));
                }
                Store(caption, commands);
            }
        }

        /// <summary>
        /// Sets the weld sizes the table gives (rows "BySize": FromSize/ToSize by the present size;
        /// "ByThickness": FromThickness/ToThickness by the thinner part's thickness). A size larger
        /// than that thickness is reduced to it and <paramref name="reducedWeldSize"/> is set.
        /// </summary>
        public void ModifyWeldSizes(UltraDataSource sizes, ref bool reducedWeldSize)
        {
            // The band's tag picks which columns bound a row and what is measured; any other tag
            // means BySize.
            bool byThickness = "ByThickness".Equals(sizes.Band.Tag);
            string from = byThickness ? "FromThickness" : "FromSize";
            string to = byThickness ? "ToThickness" : "ToSize";
            List<ICommand> commands = new List<ICommand>();
            foreach (Weld weld in mWelds)
            {
                AssemblyWelding welding = new AssemblyWelding(weld.ParentAssembly);
                // 0 when a part is missing; then ByThickness rows see a measure of 0 and no size
                // is reduced.
                double thickness = weld.MainPart == null || weld.SecondaryPart == null ? 0
                    : Math.Min(welding.GetPartThickness(weld.MainPart).Millimeters, welding.GetPartThickness(weld.SecondaryPart).Millimeters);
                foreach (Weld.WeldLinePositionEnum side in new[] { Weld.WeldLinePositionEnum.Above, Weld.WeldLinePositionEnum.Below })
                {
                    // Only the first line of each side is resized, and a side with no specified
                    // type is left alone.
                    Weld.WeldLine line = weld.GetLines(side)[0];
                    if (line.WeldType == Weld.WeldTypeEnum.NotSpecified)
                    {
                        continue;
                    }
                    double measure = byThickness ? thickness : line.Size.Millimeters;
                    // Rows are tried in order and the first match wins. Example: a BySize row for
                    // Fillet with FromSize 3, ToSize 5 and SetSize 6, applied to a 4 mm fillet
                    // between 5 mm and 8 mm plates. 6 exceeds the 5 mm thickness, so 5 is set and
                    // reducedWeldSize becomes true.
                    foreach (UltraDataRow row in sizes.Rows)
                    {
                        Weld.WeldTypeEnum type = (Weld.WeldTypeEnum)row.GetCellValue("Type");
                        if ((type == Weld.WeldTypeEnum.NotSpecified || type == line.WeldType)
                            && measure >= ((Length)row.GetCellValue(from)).Millimeters && measure <= ((Length)row.GetCellValue(to)).Millimeters)
                        {
                            Length size = (Length)row.GetCellValue("SetSize");
                            if (thickness > 0 && size.Millimeters > thickness)
                            {
                                size = new Length(thickness);
                                // This is only ever set to true, so the caller's value before the
                                // call stands when nothing is reduced.
                                reducedWeldSize = true;
                            }
                            // No command is made when the new size equals the present one, so an
                            // unchanged weld leaves no undo entry.
                            if (size.Millimeters != line.Size.Millimeters)
                            {
                                commands.Add(new WeldPropertyCommand("Weld sizes", weld, side, "Size", size));
                            }
                            break;
                        }
                    }
                }
            }
            Store("Weld sizes", commands);
        }

        /// <summary>
        /// Execute runs before the command is recorded. A null from Combine (no commands) leaves
        /// both lists unchanged.
        /// </summary>
        private void Store(string caption, List<ICommand> commands)
        {
            ICommand command = WeldCommandHelper.Combine(caption, commands);
            if (command == null)
            {
                return;
            }
            command.Execute();
            mCommandList.Add(command);
            foreach (Assembly assembly in AssemblyWelding.GetAffectedAssemblies(command))
            {
                // Each assembly is listed once, however many changes touch it.
                if (!mModifiedAssemblies.Contains(assembly))
                {
                    mModifiedAssemblies.Add(assembly);
                }
            }
        }

        private static string Caption(string name)
        {
            // Inserts a space where a lowercase letter meets an uppercase one. ShopWeld becomes
            // Shop Weld, while NDTInspection stays as it is because no lowercase letter comes
            // before the I.
            return Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>Sets a model's welding standard.</summary>
        private class ModelWeldStandardCommand : ICommand
        {
            private readonly StruWalkerModel mModel;
            private readonly Weld.WeldStandard mStandard;
            private readonly Weld.WeldStandard mOldStandard;

            public ModelWeldStandardCommand(string caption, StruWalkerModel model, Weld.WeldStandard standard)
            {
                Caption = caption;
                mModel = model;
                mStandard = standard;
                // The old standard is read when the command is built, so it must be built before
                // the model's standard changes for Rollback to restore it.
                mOldStandard = model.WeldStandard;
            }

            public string Caption { get; private set; }

            public void Execute()
            {
                mModel.WeldStandard = mStandard;
            }

            public void Rollback()
            {
                mModel.WeldStandard = mOldStandard;
            }
        }
    }
}
