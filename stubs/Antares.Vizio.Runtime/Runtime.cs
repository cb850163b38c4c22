// Stand-in for the visual-logic host's runtime (Antares.Vizio.Runtime): the base of every logic
// block, its ports and the attributes that place it in the palette. The host that places blocks,
// sets their ports and fires their triggers is the example program (or a test).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Antares.Vizio.Runtime {
    // The files use both spellings.
    public enum VariableType { Input, Output, InPut = Input, OutPut = Output }

    [AttributeUsage(AttributeTargets.Field)]
    public class ParameterAttribute : Attribute {
        public ParameterAttribute(VariableType variableType, Type type) {
            VariableType = variableType;
            Type = type;
            Show = true;
        }

        public VariableType VariableType { get; private set; }
        public Type Type { get; private set; }
        public string Name { get; set; }
        public bool Show { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class EntryTriggerAttribute : Attribute {
        public EntryTriggerAttribute(string name) { Name = name; }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class VisualLogicBlockAttribute : Attribute {
        public VisualLogicBlockAttribute(string name, string path) {
            Name = name;
            Path = path;
        }

        public string Name { get; private set; }
        public string Path { get; private set; }
        public string ParentName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class VisualLogicBlockDescriptionAttribute : Attribute {
        public VisualLogicBlockDescriptionAttribute(string description) { Description = description; }

        public string Description { get; private set; }
        public string Url { get; set; }
    }

    /// <summary>
    /// A port. It starts with the default of its type (null for a class type); a number set into a
    /// numeric port takes the port's type, and any other value is kept as it is.
    /// </summary>
    public class Variable {
        object value;

        public Variable(Type type) {
            Type = type;
            value = type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        public Type Type { get; set; }

        public object Value {
            get { return value; }
            set { this.value = value != null && IsNumber(Type) && IsNumber(value.GetType()) ? Convert.ChangeType(value, Type, CultureInfo.InvariantCulture) : value; }
        }

        static bool IsNumber(Type type) {
            TypeCode code = Type.GetTypeCode(type);
            return !type.IsEnum && code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }
    }

    public abstract class LogicBlock {
        readonly List<string> outputTriggers = new List<string>();

        /// <summary>The ports, each with the attribute that declares it, in declaration order.</summary>
        public readonly List<KeyValuePair<ParameterAttribute, Variable>> Ports = new List<KeyValuePair<ParameterAttribute, Variable>>();

        /// <summary>What the host connected to the output triggers: called with each trigger's name as it fires.</summary>
        public Action<string> TriggerActivated;

        protected LogicBlock() {
            foreach (FieldInfo field in GetType().GetFields()) {
                ParameterAttribute p = field.GetCustomAttribute<ParameterAttribute>();
                if (p == null) continue;
                Variable v = new Variable(p.Type);
                field.SetValue(this, v);
                Ports.Add(new KeyValuePair<ParameterAttribute, Variable>(p, v));
            }
        }

        public virtual void Awake() { }
        public virtual void OnInitializeDefaultData() { }

        public virtual Type GetBlockType(int index) { return null; }
        public virtual string GetBlockTypeDescription(int index) { return ""; }
        public virtual void SetBlockType(int index, Type type) { }
        public virtual bool IsSupportedType(Type type) { return true; }

        [Obsolete]
        public virtual int CountGenericParameters { get { return 0; } }

        [Obsolete]
        public virtual bool IsGeneric { get { return false; } }

        protected void RegisterOutputTrigger(string name) { outputTriggers.Add(name); }

        protected void ActivateTrigger(string name) {
            if (TriggerActivated != null) TriggerActivated(name);
        }

        /// <summary>Fires the first output trigger the block registered.</summary>
        protected void ActivateTrigger() { ActivateTrigger(outputTriggers[0]); }
    }
}
