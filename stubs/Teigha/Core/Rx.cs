// Stand-in for the Teigha runtime classes (outside code not available here): objects, class info, dictionaries and a module loader that loads no native code.
using System;
using System.Collections.Generic;

namespace Teigha.Core
{
    public class OdRxObject : IDisposable
    {
        /// <summary>The class description of this object's runtime type.</summary>
        public OdRxClass isA()
        {
            return new OdRxClass(GetType());
        }

        public virtual void Dispose()
        {
        }
    }

    public class OdRxClass
    {
        private readonly Type _type;

        internal OdRxClass(Type type)
        {
            _type = type;
        }

        public string name()
        {
            return _type.Name;
        }

        /// <summary>The parent class, or null at the root (OdRxObject).</summary>
        public OdRxClass myParent()
        {
            return _type == typeof(OdRxObject) ? null : new OdRxClass(_type.BaseType);
        }
    }

    public class OdRxVariantValue
    {
        internal readonly int Value;

        public OdRxVariantValue(int value)
        {
            Value = value;
        }
    }

    public class OdRxDictionary : OdRxObject
    {
        private readonly Dictionary<string, OdRxVariantValue> _entries = new Dictionary<string, OdRxVariantValue>();

        public bool has(string key)
        {
            return _entries.ContainsKey(key);
        }

        public void putAt(string key, OdRxVariantValue value)
        {
            _entries[key] = value;
        }

        internal OdRxVariantValue getAt(string key)
        {
            OdRxVariantValue value;
            _entries.TryGetValue(key, out value);
            return value;
        }
    }

    public class OdRxModule : OdRxObject
    {
    }

    public class OdRxDynamicLinker
    {
        private readonly Dictionary<string, OdRxModule> _modules = new Dictionary<string, OdRxModule>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns the module of that name, loaded once. Graphics modules (*.txv) are managed
        /// <see cref="OdGsModule"/> objects; no other module kind exists here.
        /// </summary>
        public OdRxModule loadModule(string moduleName, bool silent)
        {
            OdRxModule module;
            if (!_modules.TryGetValue(moduleName, out module))
            {
                if (!moduleName.EndsWith(".txv", StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException("Module " + moduleName + " is not available.");
                module = new OdGsModule();
                _modules.Add(moduleName, module);
            }
            return module;
        }
    }

    public static class Globals
    {
        private static readonly OdRxDynamicLinker Linker = new OdRxDynamicLinker();

        public static OdRxDynamicLinker odrxDynamicLinker()
        {
            return Linker;
        }
    }
}
