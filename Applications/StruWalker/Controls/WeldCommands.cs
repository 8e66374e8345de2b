/*
 * Defines the undoable commands that change welds and attributes of assemblies; each can name the
 * assembly it touches. Each command reads the old state when it is built, so it must be built
 * before its change is made. WeldCommandBatch runs commands as they are added and lists the
 * touched assemblies. WeldCommandHelper combines a list into one command for undo.
 */
using System.Collections.Generic;
using TALLENEX.Shared.Utility.Commands;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>A command that changes welds or attributes of one assembly.</summary>
    public interface IAssemblyCommand : ICommand
    {
        /// <summary>
        /// The assembly the change belongs to; batch editors collect these to know what was
        /// modified.
        /// </summary>
        Assembly Assembly { get; }
    }

    /// <summary>Sets one weld property (of the weld, or of one or both sides); rollback restores the old values.</summary>
    public class WeldPropertyCommand : IAssemblyCommand
    {
        private readonly Weld mWeld;
        private readonly Weld.WeldLinePositionEnum? mPosition;
        private readonly string mName;
        private readonly object mNewValue;
        private readonly object mOldValue;
        private readonly object mOldBelowValue;

        public WeldPropertyCommand(string caption, Weld weld, Weld.WeldLinePositionEnum? position, string name, object newValue)
        {
            Caption = caption;
            mWeld = weld;
            mPosition = position;
            mName = name;
            mNewValue = newValue;
            // Read at construction, not in Execute, so Rollback restores the state seen when the
            // command was made.
            mOldValue = weld.GetProperty(position, name);
            if (position == Weld.WeldLinePositionEnum.Both)
            {
                // For Both, the Below value is kept separately. Rollback writes the value read for
                // Both to Above and this one to Below.
                mOldBelowValue = weld.GetProperty(Weld.WeldLinePositionEnum.Below, name);
            }
        }

        public string Caption { get; private set; }

        public Assembly Assembly
        {
            // Read on each access, so it follows the weld's present parent assembly.
            get { return mWeld.ParentAssembly; }
        }

        public void Execute()
        {
            mWeld.SetProperty(mPosition, mName, mNewValue);
        }

        public void Rollback()
        {
            if (mPosition == Weld.WeldLinePositionEnum.Both)
            {
                mWeld.SetProperty(Weld.WeldLinePositionEnum.Above, mName, mOldValue);
                mWeld.SetProperty(Weld.WeldLinePositionEnum.Below, mName, mOldBelowValue);
            }
            else
            {
                mWeld.SetProperty(mPosition, mName, mOldValue);
            }
        }
    }

    /// <summary>Puts a weld into an assembly (and its model); rollback takes it out again.</summary>
    public class AddWeldCommand : IAssemblyCommand
    {
        private readonly Weld mWeld;

        public AddWeldCommand(string caption, Weld weld, Assembly assembly)
        {
            Caption = caption;
            mWeld = weld;
            Assembly = assembly;
        }

        public string Caption { get; private set; }

        public Assembly Assembly { get; private set; }

        public void Execute()
        {
            Attach(mWeld, Assembly);
        }

        public void Rollback()
        {
            Detach(mWeld);
        }

        internal static void Attach(Weld weld, Assembly assembly)
        {
            weld.ParentAssembly = assembly;
            // The model's list is checked first, so attaching a weld that is already in the model
            // does not add it twice.
            if (!weld.ParentModel.Entities.Contains(weld))
            {
                weld.ParentModel.Entities.Add(weld);
            }
        }

        internal static void Detach(Weld weld)
        {
            // Deselected before removal, so a deleted weld is not left in the selection.
            weld.Selected = false;
            weld.ParentAssembly = null;
            weld.ParentModel.Entities.Remove(weld);
        }
    }

    /// <summary>Takes a weld out of its assembly; rollback puts it back.</summary>
    public class DeleteWeldCommand : IAssemblyCommand
    {
        private readonly Weld mWeld;

        public DeleteWeldCommand(string caption, Weld weld)
        {
            Caption = caption;
            mWeld = weld;
            // Kept at construction, so Rollback puts the weld back into the assembly it had before
            // deletion.
            Assembly = weld.ParentAssembly;
        }

        public string Caption { get; private set; }

        public Assembly Assembly { get; private set; }

        public void Execute()
        {
            AddWeldCommand.Detach(mWeld);
        }

        public void Rollback()
        {
            AddWeldCommand.Attach(mWeld, Assembly);
        }
    }

    /// <summary>Sets (or, with a null value, removes) an attribute of an entity or assembly.</summary>
    public class AttributeCommand : IAssemblyCommand
    {
        private readonly ModelObject mTarget;
        private readonly string mKey;
        private readonly object mNewValue;
        private readonly object mOldValue;
        private readonly bool mHadValue;

        public AttributeCommand(string caption, ModelObject target, string key, object newValue)
        {
            Caption = caption;
            mTarget = target;
            mKey = key;
            mNewValue = newValue;
            // mHadValue records whether the key existed, so Rollback removes a key that the
            // command added.
            mHadValue = target.GetAttribute(key, out mOldValue);
        }

        public string Caption { get; private set; }

        public Assembly Assembly
        {
            get
            {
                Entity entity = mTarget as Entity;
                // An entity gives its parent assembly, an assembly gives itself, and any other
                // target gives null.
                return entity == null ? mTarget as Assembly : entity.ParentAssembly;
            }
        }

        public void Execute()
        {
            // A null new value removes the attribute rather than storing null.
            Set(mNewValue != null, mNewValue);
        }

        public void Rollback()
        {
            Set(mHadValue, mOldValue);
        }

        private void Set(bool present, object value)
        {
            if (present)
            {
                mTarget.SetAttribute(mKey, value);
            }
            else
            {
                mTarget.RemoveAttribute(mKey);
            }
        }
    }

    /// <summary>Changes to assemblies' welds, each applied at once and kept so that all can be undone as one command.</summary>
    public abstract class WeldCommandBatch
    {
        private readonly string mCaption;
        /// <summary>
        /// Every applied command, in order; CreateCommand combines them.
        /// </summary>
        private readonly List<ICommand> mCommands = new List<ICommand>();
        private readonly List<Assembly> mModifiedAssemblies = new List<Assembly>();

        protected WeldCommandBatch(string caption)
        {
            mCaption = caption;
        }

        public IEnumerable<Assembly> ModifiedAssemblies
        {
            get { return mModifiedAssemblies; }
        }

        /// <summary>The applied changes as one command; null when nothing changed.</summary>
        public ICommand CreateCommand()
        {
            // The commands have already been executed by Apply. Each call wraps the same list
            // anew.
            return WeldCommandHelper.Combine(mCaption, mCommands);
        }

        protected void Apply(Assembly assembly, ICommand command)
        {
            // Executed before it is recorded. The assembly is listed once, however many commands
            // touch it.
            command.Execute();
            mCommands.Add(command);
            if (!mModifiedAssemblies.Contains(assembly))
            {
                mModifiedAssemblies.Add(assembly);
            }
        }
    }

    internal static class WeldCommandHelper
    {
        /// <summary>Null for no commands, the command itself for one, a compound command otherwise.</summary>
        internal static ICommand Combine(string caption, List<ICommand> commands)
        {
            // An empty list gives null, so callers can skip recording a batch that changed
            // nothing.
            if (commands.Count == 0)
            {
                return null;
            }
            if (commands.Count == 1)
            {
                // A single command is returned unwrapped and keeps its own caption rather than the
                // one passed here.
                return commands[0];
            }
            CompoundCommand compound = new CompoundCommand(caption);
            compound.CommandList.AddRange(commands);
            return compound;
        }
    }
}
