/*
 * Steers a transform along a list of points without moving it. Each Move call reports the unit
 * direction toward the current point. The point index is kept on the block between calls and
 * advances once the transform comes within Pick Distance. Past the last point Complete fires; with
 * Loop on, the index also restarts at 0 and steering continues in the same call.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify {
    [VisualLogicBlockDescription("Max Speed use by block when character is far from target.\n Distance to target : X is minimum distance and Y is maximum distance\n ---------------- \n By Zenverel Syvorio")]
    [VisualLogicBlock("Path Follow", "Unify/AI", ParentName = "Follow")]
    public class PathFollower : LogicBlock
    {
        [Parameter(VariableType.Input, typeof(Transform), Name = "Target")]
        public Variable _ctrl;

        [Parameter(VariableType.Input, typeof(Vector3[]), Name = "Path")]
        public Variable _path;

        [Parameter(VariableType.Input, typeof(float), Name = "Pick Distance")]
        public Variable _pickDist;

        [Parameter(VariableType.Input, typeof(bool), Name = "Loop")]
        public Variable _loop;

        [Parameter(VariableType.Output, typeof(Transform), Name = "Target")]
        public Variable outCharacter;

        [Parameter(VariableType.Output, typeof(Vector3), Name = "Move Direction")]
        public Variable outMovedirecion;

        [Parameter(VariableType.Output, typeof(Vector3), Name = "Current Point")]
        public Variable outCurPoint;

        [Parameter(VariableType.Output, typeof(string), Name = "Error")]
        public Variable error;


        Vector3 moveDirection = Vector3.zero;

        int curPoint = 0;

        [EntryTrigger("Move")]
        public void move()
        {
            // The Target output is set before the null check, so even an error call passes on
            // whatever was supplied.
            outCharacter.Value = _ctrl.Value;
            var target = (Transform)_ctrl.Value;
            if (target == null)
            {
                error.Value = "Target is null";
                ActivateTrigger("Error");
                return;
            }
            if (_path.Value == null || ((Vector3[])_path.Value).Length == 0) {
                error.Value = "Path is Empty";
                ActivateTrigger("Error");
                return;
            }
            var path = (Vector3[])_path.Value;
            bool loop = (bool)_loop.Value;
            // With Loop on and a 3-point path, index 3 resets to 0, fires Complete, and still
            // steers toward point 0 and fires the normal output in this call. With Loop off,
            // Complete fires again on every later call and nothing is steered.
            if (curPoint >= path.Length && loop) {
                curPoint=0;
                ActivateTrigger("Complete");
            }
            else if (curPoint >= path.Length && !loop) {
                ActivateTrigger("Complete");
                return;
            }

                moveDirection = path[curPoint] - target.position;
                var dist = moveDirection.magnitude;
                // If the transform sits exactly on the point, the difference is zero and
                // normalizing it gives the zero vector.
                moveDirection = moveDirection.normalized;
                outMovedirecion.Value = moveDirection;
                outCurPoint.Value = path[curPoint];
                // The test is inclusive. This call's outputs still describe the old point, and the
                // next call aims at the following one.
                if (dist<=(float)_pickDist.Value) curPoint ++;
            ActivateTrigger();
        }

        public override void OnInitializeDefaultData() {
            RegisterOutputTrigger("Next");
            RegisterOutputTrigger("Complete");
            RegisterOutputTrigger("Error");
        }
    }
}
