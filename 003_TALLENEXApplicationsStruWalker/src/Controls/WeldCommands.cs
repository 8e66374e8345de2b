using System.Collections.Generic;
using TALLENEX.Shared.Utility.Commands;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>A command that changes welds or attributes of one assembly.</summary>
    public interface IAssemblyCommand : ICommand
    {
        Assembly Assembly { get; }
    }

    /// <summary>Sets one weld property (of the weld, or of one or both sides); rollback restores the old values.</summary>
    public class WeldPropertyCommand : IAssemblyCommand
    {
        private readonly Weld _weld;
        private readonly Weld.WeldLinePositionEnum? _position;
        private readonly string _name;
        private readonly object _newValue;
        private readonly object _oldValue;
        private readonly object _oldBelowValue;

        public WeldPropertyCommand(string caption, Weld weld, Weld.WeldLinePositionEnum? position, string name, object newValue)
        {
            Caption = caption;
            _weld = weld;
            _position = position;
            _name = name;
            _newValue = newValue;
            _oldValue = weld.GetProperty(position, name);
            if (position == Weld.WeldLinePositionEnum.Both)
            {
                _oldBelowValue = weld.GetProperty(Weld.WeldLinePositionEnum.Below, name);
            }
        }

        public string Caption { get; private set; }

        public Assembly Assembly
        {
            get { return _weld.ParentAssembly; }
        }

        public void Execute()
        {
            _weld.SetProperty(_position, _name, _newValue);
        }

        public void Rollback()
        {
            if (_position == Weld.WeldLinePositionEnum.Both)
            {
                _weld.SetProperty(Weld.WeldLinePositionEnum.Above, _name, _oldValue);
                _weld.SetProperty(Weld.WeldLinePositionEnum.Below, _name, _oldBelowValue);
            }
            else
            {
                _weld.SetProperty(_position, _name, _oldValue);
            }
        }
    }

    /// <summary>Puts a weld into an assembly (and its model); rollback takes it out again.</summary>
    public class AddWeldCommand : IAssemblyCommand
    {
        private readonly Weld _weld;

        public AddWeldCommand(string caption, Weld weld, Assembly assembly)
        {
            Caption = caption;
            _weld = weld;
            Assembly = assembly;
        }

        public string Caption { get; private set; }

        public Assembly Assembly { get; private set; }

        public void Execute()
        {
            Attach(_weld, Assembly);
        }

        public void Rollback()
        {
            Detach(_weld);
        }

        internal static void Attach(Weld weld, Assembly assembly)
        {
            weld.ParentAssembly = assembly;
            if (!weld.ParentModel.Entities.Contains(weld))
            {
                weld.ParentModel.Entities.Add(weld);
            }
        }

        internal static void Detach(Weld weld)
        {
            weld.Selected = false;
            weld.ParentAssembly = null;
            weld.ParentModel.Entities.Remove(weld);
        }
    }

    /// <summary>Takes a weld out of its assembly; rollback puts it back.</summary>
    public class DeleteWeldCommand : IAssemblyCommand
    {
        private readonly Weld _weld;

        public DeleteWeldCommand(string caption, Weld weld)
        {
            Caption = caption;
            _weld = weld;
            Assembly = weld.ParentAssembly;
        }

        public string Caption { get; private set; }

        public Assembly Assembly { get; private set; }

        public void Execute()
        {
            AddWeldCommand.Detach(_weld);
        }

        public void Rollback()
        {
            AddWeldCommand.Attach(_weld, Assembly);
        }
    }

    /// <summary>Sets (or, with a null value, removes) an attribute of an entity or assembly.</summary>
    public class AttributeCommand : IAssemblyCommand
    {
        private readonly ModelObject _target;
        private readonly string _key;
        private readonly object _newValue;
        private readonly object _oldValue;
        private readonly bool _hadValue;

        public AttributeCommand(string caption, ModelObject target, string key, object newValue)
        {
            Caption = caption;
            _target = target;
            _key = key;
            _newValue = newValue;
            _hadValue = target.GetAttribute(key, out _oldValue);
        }

        public string Caption { get; private set; }

        public Assembly Assembly
        {
            get
            {
                Entity entity = _target as Entity;
                return entity == null ? _target as Assembly : entity.ParentAssembly;
            }
        }

        public void Execute()
        {
            Set(_newValue != null, _newValue);
        }

        public void Rollback()
        {
            Set(_hadValue, _oldValue);
        }

        private void Set(bool present, object value)
        {
            if (present)
            {
                _target.SetAttribute(_key, value);
            }
            else
            {
                _target.RemoveAttribute(_key);
            }
        }
    }

    /// <summary>Changes to assemblies' welds, each applied at once and kept so that all can be undone as one command.</summary>
    public abstract class WeldCommandBatch
    {
        private readonly string _caption;
        private readonly List<ICommand> _commands = new List<ICommand>();
        private readonly List<Assembly> _modifiedAssemblies = new List<Assembly>();

        protected WeldCommandBatch(string caption)
        {
            _caption = caption;
        }

        public IEnumerable<Assembly> ModifiedAssemblies
        {
            get { return _modifiedAssemblies; }
        }

        /// <summary>The applied changes as one command; null when nothing changed.</summary>
        public ICommand CreateCommand()
        {
            return WeldCommandHelper.Combine(_caption, _commands);
        }

        protected void Apply(Assembly assembly, ICommand command)
        {
            command.Execute();
            _commands.Add(command);
            if (!_modifiedAssemblies.Contains(assembly))
            {
                _modifiedAssemblies.Add(assembly);
            }
        }
    }

    internal static class WeldCommandHelper
    {
        /// <summary>Null for no commands, the command itself for one, a compound command otherwise.</summary>
        internal static ICommand Combine(string caption, List<ICommand> commands)
        {
            if (commands.Count == 0)
            {
                return null;
            }
            if (commands.Count == 1)
            {
                return commands[0];
            }
            CompoundCommand compound = new CompoundCommand(caption);
            compound.CommandList.AddRange(commands);
            return compound;
        }
    }
}
