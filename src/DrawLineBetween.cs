/*
 * Fits a LineRenderer through an array of transforms, one vertex per target in array order. The
 * Draw entry checks the targets first and then the line, and reports the first problem through
 * Error and the Error trigger. Otherwise it writes each target's world position and passes the
 * same array on through the Targets output.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify {
    [VisualLogicBlockDescription("Will create a line and connect the Objects with a line.\n ---------------- \n By Zenverel Syvorio")]
    [VisualLogicBlock("Draw Line Between Objects", "Unify/Geometry", ParentName = "Line")]
    public class DrawLineBetween: LogicBlock {
            [Parameter(VariableType.Input, typeof(Transform[]), Name = "Targets")]
            public Variable _targets;

            [Parameter(VariableType.Input, typeof(LineRenderer), Name = "Line")]
            public Variable _line;

            [Parameter(VariableType.Output, typeof(Transform[]), Name = "Targets")]
            public Variable result;

            [Parameter(VariableType.Output, typeof(string), Name = "Error")]
            public Variable error;

        [EntryTrigger("Draw")]
            public void Culc() {
                if (_targets.Value == null) {
                    error.Value = "Targets is null";
                    ActivateTrigger("Error");
                    return;
                }
                System.Array arr = (System.Array)_targets.Value;
                // A single target would give only one vertex and no visible segment, so fewer than
                // two targets is rejected before the line is touched.
                if (arr.Length < 2) {
                    error.Value = "There must be at least 2 target";
                    ActivateTrigger("Error");
                    return;
                }

                var lin = (LineRenderer)_line.Value;
                if (lin == null) {
                    error.Value = "Line is null";
                    ActivateTrigger("Error");
                    return;
                }
                // Transform.position is in world space, so the renderer has to read its vertices
                // that way.
                lin.useWorldSpace = true;
                lin.SetVertexCount(arr.Length);
                for (int i = 0; i < arr.Length; i++) {
                    // A null entry is skipped, so that vertex keeps whatever position the renderer
                    // already held for that slot.
                    if (arr.GetValue(i) != null) {
                        lin.SetPosition(i, ((Transform)arr.GetValue(i)).position);
                    }
                }
                result.Value = arr;
                ActivateTrigger();
            }

        public override void OnInitializeDefaultData() {
            RegisterOutputTrigger("Done");
            RegisterOutputTrigger("Error");
        }
    }
}
