/*
 * Moves a camera so that a renderer fits in view, without changing the camera's rotation. Frame
 * checks the target and then the camera, and reports the first missing one through Error. It then
 * either jumps straight to the framing spot or, when Smooth is set, eases toward it.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify {
    [VisualLogicBlock("Frame", "Unify/Camera", ParentName = "Movement")]
    [VisualLogicBlockDescription("\n ---------------- \n By Zenverel Syvorio")]
    public class FrameObject : LogicBlock {

    [Parameter(VariableType.Input, typeof(Transform), Name = "Camera")]
        public Variable _camera;

        [Parameter(VariableType.Input, typeof(Renderer), Name = "Target")]
        public Variable _target;

        [Parameter(VariableType.Input, typeof(bool), Name = "Smooth")]
        public Variable _smooth;

        [Parameter(VariableType.Input, typeof(float), Name = "Speed")]
        public Variable _speed;

        [Parameter(VariableType.Output, typeof(Renderer), Name = "Target")]
        public Variable _outTarget;

        [Parameter(VariableType.Output, typeof(string), Name = "Error")]
        public Variable error;

        [EntryTrigger("Frame")]
            public void Frame() {

        var target = (Renderer)_target.Value;
        if (target == null) {
            error.Value = "Target is Null";
            ActivateTrigger("Error");
            return;
        }

        var cam = (Transform)_camera.Value;
        if (cam == null) {
            error.Value = "Camera is Null";
            ActivateTrigger("Error");
            return;
        }

        // The diagonal of the bounds is used as the framing distance. A box of size (2,2,1) gives
        // 3, so the camera sits 3 units behind the bounds centre along its own backward direction.
        float objectSize = target.bounds.size.magnitude;
        Vector3 newCamPos = cam.rotation * new Vector3(0, 0, -objectSize) + (target.bounds.center);
        if((bool)_smooth.Value)
            newCamPos = Vector3.Lerp(cam.position, newCamPos, Time.deltaTime * (float)_speed.Value);
        cam.position = newCamPos;
        _outTarget.Value = target;
        ActivateTrigger();
    }

        public override void OnInitializeDefaultData() {
            RegisterOutputTrigger("Done");
            RegisterOutputTrigger("Error");
            _camera.Value = Camera.main.transform;
            _smooth.Value = true;
            _speed.Value = 2;
        }
    }
}
