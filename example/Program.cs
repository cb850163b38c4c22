// Plays the visual-logic host's part for one block: makes the main camera, places the block,
// sets its input ports from the command line, starts play and fires the block's entry trigger
// once a frame. It prints each output trigger as it fires with the block's output ports at that
// moment, then the state of each scene object it made.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Antares.Vizio.Runtime;
using UnityEngine;

namespace Unify.Example {
    public static class Program {
        /// <summary>
        /// All numbers are read through the invariant culture, so "0.5" means a half on any machine
        /// and a comma only ever separates vector parts.
        /// </summary>
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Scene objects built while reading values, in build order; Run prints each one at the
        /// end, so the main camera, built first, always prints first.
        /// </summary>
        static readonly List<UnityEngine.Object> made = new List<UnityEngine.Object>();

        public static int Main(string[] args) {
            if (args.Length == 0) {
                Console.WriteLine("usage: <block> [Port=value ...] [--frames N] [--deltaTime s] [--time s] [--camera x,y,z]"
                                  + " [--axis \"Name=value\"] [--button Name] [--key KeyCode] [--mouse N] [--type Type]");
                return 1;
            }
            try {
                Run(args);
                return 0;
            } catch (Exception e) {
                // The host's own messages are plain ArgumentExceptions; anything else was thrown by the block.
                Console.WriteLine(e.GetType() == typeof(ArgumentException) ? e.Message : e.GetType().Name + ": " + e.Message);
                return 1;
            }
        }

        static void Run(string[] args) {
            int frames = 1;
            Type elementType = null;
            // Set before the settings are read, so --deltaTime can override the 0.02 s default.
            Time.deltaTime = 0.02f;
            var ports = new List<string>();
            // The host makes the main camera before it places any block.
            Camera.main = (Camera)Parse(typeof(Camera), "0,0,0", "Main Camera");
            // args[0] is the block name. Bare words are ports, kept until the block exists, and
            // each --setting takes the next word as its value. The camera already exists here, so
            // --camera can move it.
            for (int i = 1; i < args.Length; i++) {
                if (!args[i].StartsWith("--")) {
                    ports.Add(args[i]);
                    continue;
                }
                string setting = args[i];
                if (++i == args.Length) throw new ArgumentException(setting + " needs a value");
                string v = args[i];
                try {
                    switch (setting) {
                        case "--frames": frames = int.Parse(v, inv); break;
                        case "--deltaTime": Time.deltaTime = float.Parse(v, inv); break;
                        case "--time": Time.time = float.Parse(v, inv); break;
                        case "--camera": Camera.main.transform.position = Point(v); break;
                        case "--axis":
                            // The name is the part before the first '=' and the value the part
                            // after the last, so "Mouse X=0.2" sets Mouse X to 0.2. A word with no
                            // '=' parses its name as the number and fails as a bad value.
                            string[] axis = v.Split('=');
                            Input.axes[axis[0]] = float.Parse(axis[axis.Length - 1], inv);
                            break;
                        case "--button": Input.buttons.Add(v); break;
                        case "--key": Input.keys.Add(Enum.TryParse(v, out KeyCode key) ? key : throw new FormatException()); break;
                        case "--mouse": Input.mouseButtons.Add(int.Parse(v, inv)); break;
                        case "--type":
                            // Looked for first among the UnityEngine types in Vector3's assembly,
                            // then in System, then as written: "Single" finds System.Single.
                            elementType = typeof(Vector3).Assembly.GetType("UnityEngine." + v) ?? Type.GetType("System." + v) ?? Type.GetType(v)
                                ?? throw new FormatException();
                            break;
                        default: throw new ArgumentException("Unknown host setting: " + setting);
                    }
                } catch (Exception e) when (e is FormatException || e is OverflowException) {
                    throw new ArgumentException("Bad value for " + setting + ": " + v);
                }
            }

            string blockName = args[0].Trim();
            // A block matches by its class name or by the trimmed name in its VisualLogicBlock
            // attribute, and the first match in Lerp's assembly wins.
            Type type = typeof(Lerp).Assembly.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(LogicBlock))
                && (t.Name == blockName || t.GetCustomAttribute<VisualLogicBlockAttribute>().Name.Trim() == blockName));
            if (type == null) throw new ArgumentException("Unknown block: " + blockName);
            string palette = type.GetCustomAttribute<VisualLogicBlockAttribute>().Name.Trim();

            var block = (LogicBlock)Activator.CreateInstance(type);
            // This fires while the block runs, so each line shows the output ports as they stand
            // at that trigger, formatted by Text.
            block.TriggerActivated = trigger => Console.WriteLine(trigger + ": " + string.Join(", ",
                block.Ports.Where(p => p.Key.VariableType == VariableType.Output).Select(p => p.Key.Name + "=" + Text(p.Value.Value))));
            // Runs before the type and the ports are set, so values from the command line come
            // after the block's default data.
            block.OnInitializeDefaultData();
            if (elementType != null) {
                // As the editor does: offer the type, then set it.
                if (!block.IsSupportedType(elementType))
                    throw new ArgumentException(palette + " does not take " + elementType.Name + " as its element type");
                block.SetBlockType(0, elementType);
            }
            foreach (string port in ports) {
                // Splitting at the first '=' lets the value hold '=' itself: "Name=a=b" sets Name
                // to "a=b". Only input ports match, and only by their exact name.
                int eq = port.IndexOf('=');
                if (eq < 0) throw new ArgumentException("A port is given as Name=value: " + port);
                string name = port.Substring(0, eq);
                Variable variable = block.Ports.FirstOrDefault(p => p.Key.VariableType == VariableType.Input && p.Key.Name == name).Value;
                if (variable == null) throw new ArgumentException(palette + " has no input port " + name);
                string text = port.Substring(eq + 1);
                try {
                    variable.Value = Parse(variable.Type, text, name);
                } catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException) {
                    throw new ArgumentException("Bad value for " + name + " (" + variable.Type.Name + "): " + text);
                }
            }

            Application.isPlaying = true;
            block.Awake();
            MethodInfo entry = type.GetMethods().First(m => m.GetCustomAttribute<EntryTriggerAttribute>() != null);
            for (int frame = 0; frame < frames; frame++) {
                // DoNotWrapExceptions lets a block's exception reach Main as its own type instead
                // of as TargetInvocationException.
                entry.Invoke(block, BindingFlags.DoNotWrapExceptions, null, null, inv);
                // Time moves after each frame, so the first frame sees the --time value: with
                // --time 1 --deltaTime 0.5 --frames 3 the frames see 1, 1.5 and 2.
                Time.time += Time.deltaTime;
            }

            foreach (UnityEngine.Object o in made) {
                // Material is tested first, and LineRenderer comes before the general case because
                // it is a Component too. A Texture matches no branch and prints nothing.
                if (o is Material m)
                    Console.WriteLine(m.name + ": " + string.Join(", ", m.GetTexturePropertyNames().Select(n => n + " offset " + m.GetTextureOffset(n) + " scale " + m.GetTextureScale(n))));
                else if (o is LineRenderer l)
                    Console.WriteLine(l.name + ": points " + string.Join(" ", Enumerable.Range(0, l.positionCount).Select(l.GetPosition)));
                else if (o is Component || o is GameObject) {
                    Transform t = (o as GameObject)?.transform ?? ((Component)o).transform;
                    Console.WriteLine(o.name + ": position " + t.position + " rotation " + t.rotation);
                }
            }
        }

        /// <summary>Reads a port's value from text by the port's type.</summary>
        static object Parse(Type type, string text, string name) {
            // The checks run in order, so a string port takes the text as it is, even "null". Any
            // other reference type, arrays included, reads "null" as null.
            if (type == typeof(string)) return text;
            if (!type.IsValueType && text == "null") return null;
            if (type.IsArray) {
                // Items are split on ';' and each is parsed by the element type: "0,0,1;3,0,0" is
                // a Vector3[] of two. Empty text gives an empty array, not one empty item.
                string[] items = text.Length == 0 ? new string[0] : text.Split(';');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Parse(type.GetElementType(), items[i], name + "[" + i + "]"), i);
                return array;
            }
            if (type == typeof(bool)) return bool.Parse(text);
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Vector2)) {
                float[] f = Floats(text, 2);
                return new Vector2(f[0], f[1]);
            }
            if (type == typeof(Vector3)) return Point(text);
            if (type == typeof(Quaternion)) {
                Vector3 e = Point(text);
                return Quaternion.Euler(e.x, e.y, e.z);
            }
            if (type == typeof(GameObject)) return Made(new GameObject(text));
            if (type == typeof(Material)) return Made(new Material(text));
            if (type == typeof(Texture)) return Made(new Texture(text));
            if (type == typeof(LineRenderer)) return Made(new GameObject(text).AddComponent<LineRenderer>());
            if (typeof(Component).IsAssignableFrom(type)) {
                // A component of any other type gets a new game object named after the port, not
                // the text. A Transform is that object's own transform.
                var go = new GameObject(name);
                Component c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                if (c is Renderer r) {
                    // A renderer reads six numbers, centre then size: "1,0,0,2,2,1" is centre
                    // (1,0,0) and size (2,2,1). Other components read the text as a position.
                    float[] f = Floats(text, 6);
                    r.bounds = new Bounds(new Vector3(f[0], f[1], f[2]), new Vector3(f[3], f[4], f[5]));
                } else {
                    go.transform.position = Point(text);
                }
                return Made(c);
            }
            // Reached by primitives such as int or float; bad text throws FormatException or
            // OverflowException.
            return Convert.ChangeType(text, type, inv);
        }

        static Vector3 Point(string text) {
            float[] f = Floats(text, 3);
            return new Vector3(f[0], f[1], f[2]);
        }

        static float[] Floats(string text, int count) {
            string[] parts = text.Split(',');
            // The count must match exactly: "1,2" read as a Vector3 is a FormatException, which is
            // reported as a bad value.
            if (parts.Length != count) throw new FormatException();
            return parts.Select(p => float.Parse(p, inv)).ToArray();
        }

        static T Made<T>(T o) where T : UnityEngine.Object {
            made.Add(o);
            return o;
        }

        static string Text(object value) {
            if (value == null) return "null";
            // Arrays print as "[1; 2]", recursing into nested arrays. Other values go through
            // Convert.ToString, which uses ToString for vectors and scene objects.
            if (value is Array a) return "[" + string.Join("; ", a.Cast<object>().Select(Text)) + "]";
            return Convert.ToString(value, inv);
        }
    }
}
