/*
 * Returns one randomly chosen element of an array, along with its index and the array itself, or
 * reports a null or empty input through Error. The element type is set in the editor through the
 * block-type overrides, starting as GameObject. Those overrides keep both array ports typed as
 * arrays of the item type.
 */
using UnityEngine;
using System;
using Antares.Vizio.Runtime;

namespace Unify{
    [VisualLogicBlockDescription("\n ---------------- \n By Zenverel Syvorio")]
    [VisualLogicBlock("Random Item", "Unify/Array", ParentName = "Get")]
    public class getRndItem : LogicBlock {
        [Parameter(VariableType.Input, typeof(object[]), Name = "Array")]
        public Variable inArray;

        [Parameter(VariableType.Output, typeof(object[]), Name = "Array")]
        public Variable outArray;

        [Parameter(VariableType.Output, typeof(object), Name = "item")]
        public Variable Item;

        [Parameter(VariableType.Output, typeof(int), Name = "Index")]
        public Variable index;

        [Parameter(VariableType.Output, typeof(string), Name = "Error")]
        public Variable error;

        [EntryTrigger("Get")]
        public void Get() {
            // A null input and a zero-length array produce the same error.
            if (inArray.Value == null || ((System.Array)inArray.Value).Length == 0) {
                error.Value = "Array is empty";
                ActivateTrigger("Error");
                return;
            }
            System.Array arr = (System.Array)inArray.Value;
            // The integer Range excludes the upper bound, so indexes run 0 to Length-1.
            int s = UnityEngine.Random.Range(0, arr.Length);
            // For a 4-element array, s is between 0 and 3, and the same s feeds both the item and
            // the Index outputs.
            Item.Value = arr.GetValue(s);
            index.Value = s;
            outArray.Value = inArray.Value;
            ActivateTrigger("Get Item");
        }
        public override void OnInitializeDefaultData() {
            RegisterOutputTrigger("Get Item");
            RegisterOutputTrigger("Error");
            SetBlockType(0, typeof(GameObject));
        }

        /// <summary>
        /// The index argument is ignored; the single generic parameter's type is read from the item
        /// output.
        /// </summary>
        public override Type GetBlockType(int index) {
            return Item.Type;
        }

        public override string GetBlockTypeDescription(int index) {
            return "Array element type";
        }

        public override void SetBlockType(int index, Type type) {
            inArray.Type = type.MakeArrayType();
            outArray.Type = type.MakeArrayType();
            Item.Type = type;
        }

        /// <summary>
        /// Array element types are refused, so the array ports never become arrays of arrays.
        /// </summary>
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
