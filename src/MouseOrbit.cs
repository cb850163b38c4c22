/*
 * Orbits a camera transform around a target using mouse motion. The yaw and pitch angles are kept
 * on the block, and each Orbit call nudges them by the mouse axes. The camera is then placed at
 * the Distance offset, rotated by those angles around the target, and given the same rotation. If
 * either transform is missing, Orbit returns without firing any trigger.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify {
    [VisualLogicBlockDescription("Rotate the transform around an object.\n Target is object you want Target 2 rotate around it.\n ---------------- \n By Zenverel Syvorio")]
    [VisualLogicBlock("Mouse Orbit", "Unify/Camera", ParentName = "Movement")]
    public class MouseOrbit : LogicBlock {

            [Parameter(VariableType.Input, typeof(Transform), Name = "Target")]
            public Variable _target;

        [Parameter(VariableType.Input, typeof(Transform), Name = "Camera")]
        public Variable _target2;

        [Parameter(VariableType.Input, typeof(Vector3), Name = "Distance",Show =false)]
        public Variable _dist;
             
        [Parameter(VariableType.Input, typeof(Vector2), Name = "Sensitivity",Show =false)]
        public Variable _sens;
        [Parameter(VariableType.Input, typeof(Vector2), Name = "Y Limit",Show =false)]
        public Variable _limit;


        [Parameter(VariableType.Output, typeof(Transform), Name = "Target")]
            public Variable outTarget;

        [Parameter(VariableType.Output, typeof(Transform), Name = "Camera")]
        public Variable outTarget2;

        [Parameter(VariableType.Output, typeof(Vector3), Name = "Position")]
        public Variable outPos;

        [Parameter(VariableType.Output, typeof(Quaternion), Name = "Rotation")]
        public Variable outRot;

        /// <summary>
        /// Accumulated yaw (x) and pitch (y) in degrees; they persist for as long as the block
        /// instance does.
        /// </summary>
        float x = 0.0f;
            float y = 0.0f;

            [EntryTrigger("Orbit")]
            public void Orbit() {
            if (_target.Value == null || _target2.Value == null)
                return;
                Transform target = _target.Value as Transform;
           Transform cameraTransform = _target2.Value as Transform;

           Vector2 sensit = (Vector2)_sens.Value;
           Vector2 limit = (Vector2)_limit.Value;
           Vector3 toCam = (Vector3)_dist.Value;

                // The 0.02 factor scales Sensitivity per axis unit, so with the default 250 a
                // Mouse X reading of 1 adds 5 degrees of yaw. Mouse Y is subtracted, so moving the
                // mouse up lowers the pitch angle.
                x += Input.GetAxis("Mouse X") * sensit.x * 0.02f;
                y -= Input.GetAxis("Mouse Y") * sensit.y * 0.02f;

                y = math.ClampAngle(y, limit.x, limit.y);

                Quaternion rotation = Quaternion.Euler(y, x, 0);
                // With zero angles and the default (0,0,-5), the camera lands 5 units behind the
                // target along world Z and faces +Z toward it.
                Vector3 position = rotation * toCam + target.position;
            outRot.Value=cameraTransform.rotation = rotation;
            outPos.Value=cameraTransform.position = position;
        outTarget.Value = target;
        outTarget2.Value = cameraTransform;
            ActivateTrigger("Exit");
    }
        public override void OnInitializeDefaultData() {
            _sens.Value = new Vector2(250f, 120f);
            _limit.Value = new Vector2(-20f,80f);
            _dist.Value = new Vector3(0,0,-5);
            RegisterOutputTrigger("Exit");
        }
    }}
