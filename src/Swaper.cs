/*
 * Picks one element of a list as the current animation frame, based on the game clock. The element
 * type is chosen in the editor through the block-type overrides. These turn Frames into an array
 * of that type and Result into the type itself, with Texture as the starting choice.
 */
using UnityEngine;
using System;
using Antares.Vizio.Runtime;

namespace Unify {
    [VisualLogicBlockDescription("\n ---------------- \n By Zenverel Syvorio")]
    [VisualLogicBlock("Swap Animator", "Unify/Animator", ParentName = "Swap Animator")]
    public class Swaper : LogicBlock {
        [Parameter(VariableType.Input, typeof(object[]), Name = "Frames")]
        public Variable list;

        [Parameter(VariableType.Input, typeof(int), Name = "Frame per seconds")]
        public Variable fps;

        [Parameter(VariableType.Output, typeof(object), Name = "Result")]
        public Variable result;

        [Parameter(VariableType.Output, typeof(string), Name = "Error")]
        public Variable error;

        [EntryTrigger("Swap Animator")]
        public void Culc() {
            if (list.Value == null || ((System.Array)list.Value).Length == 0) {
                error.Value = "List is empty";
                ActivateTrigger("Error");
                return;
            }
            System.Array arr = (System.Array)list.Value;
            // The frame is the number of whole frame steps since start, wrapped by the list
            // length. At 2.5 s and 4 fps that is 10, which with 3 frames gives index 1.
            int i = (int)(Time.time * (int)fps.Value);
            i %= arr.Length;
            result.Value = arr.GetValue(i);
            ActivateTrigger();
        }

        public override void OnInitializeDefaultData() {
            RegisterOutputTrigger("Done");
            RegisterOutputTrigger("Error");
            SetBlockType(0, typeof(Texture));
        }

        public override Type GetBlockType(int index) {
            // The index argument is ignored; the single generic parameter's type is read back from
            // Result.
            return result.Type;
        }

        public override string GetBlockTypeDescription(int index) {
            return "";
        }

        public override void SetBlockType(int index, Type type) {
            // IsSupportedType refuses array types, so Frames never becomes an array of arrays.
            list.Type = type.MakeArrayType();
            result.Type = type;
        }

        public override bool IsSupportedType(Type type) {
            return !type.IsArray;
        }

        [Obsolete]
        public override int CountGenericParameters {
            get { return 1; }
        }

        [Obsolete]
        public override bool IsGeneric {
            get { return true; }
        }

    }
}
