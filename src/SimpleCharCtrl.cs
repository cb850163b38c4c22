/*
 * Drives a CharacterController from the Vertical and Horizontal axes and the Jump button. On the
 * ground, the move vector is rebuilt on each call. In the air, the vector kept from earlier calls
 * carries on while gravity keeps lowering its vertical part, so the block is meant to fire every
 * frame.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify {
    [VisualLogicBlockDescription("\n ---------------- \n By Zenverel Syvorio")]
    [VisualLogicBlock("Simple Move", "Unify/Character", ParentName = "Player")]
    public class SimpleCharCtrl : LogicBlock {

    [Parameter(VariableType.Input, typeof(CharacterController), Name = "CharacterController")]
        public Variable ctrl;

        [Parameter(VariableType.Input, typeof(float), Name = "Speed")]
        public Variable speed;

        [Parameter(VariableType.Input, typeof(float), Name = "Jump")]
        public Variable jump;

        [Parameter(VariableType.Input, typeof(float), Name = "Gravity")]
        public Variable gravity;

        [Parameter(VariableType.Input, typeof(bool), Name = "Fix Direction")]
        public Variable fixDir;

        [Parameter(VariableType.Input, typeof(bool), Name = "Rotate Toward")]
        public Variable rotToward;

        [Parameter(VariableType.Output, typeof(CharacterController), Name = "Character")]
        public Variable outCharacter;

        [Parameter(VariableType.Output, typeof(Vector3), Name = "Move Direction")]
        public Variable outMovedirecion;

        [Parameter(VariableType.Output, typeof(string), Name = "Error")]
        public Variable error;


        /// <summary>
        /// Velocity in units per second that persists between calls; its vertical part builds up
        /// gravity while airborne.
        /// </summary>
        Vector3 moveDirection = Vector3.zero;
        [EntryTrigger("Move")]
        public void move() {
        outCharacter.Value = ctrl.Value;
        var cont = ctrl.Value as CharacterController;
            if(cont == null) {
            error.Value = "CharacterController is null";
            ActivateTrigger("Error");
            return;
        }
            if (cont.isGrounded)
            {
                Vector3 forward = Vector3.forward;
                Vector3 right = Vector3.right;
                // Fix Direction makes input follow the main camera's heading flattened onto the
                // ground. Right is that heading turned 90 degrees about Y, so a forward of (0,0,1)
                // gives a right of (1,0,0).
                if ((bool)fixDir.Value) {
                    forward = Camera.main.transform.TransformDirection(Vector3.forward);
                    forward.y = 0;
                    forward = forward.normalized;
                    right = new Vector3(forward.z, 0, -forward.x);
                }
                moveDirection = Input.GetAxis("Vertical") * forward + Input.GetAxis("Horizontal") * right;
                // Normalizing stops diagonal input from moving faster, but it also drops partial
                // stick values, so any nonzero input moves at full Speed.
                moveDirection = moveDirection.normalized;
                if ((bool)rotToward.Value && moveDirection != Vector3.zero) {
                    cont.transform.rotation = Quaternion.LookRotation(moveDirection);
                }
                // Move Direction is sent as the unit direction, before Speed scales it.
                outMovedirecion.Value = moveDirection;
                moveDirection *= (float)speed.Value;
                if (Input.GetButton("Jump"))
                {
                    // Jump replaces the vertical speed; without a jump, the rebuilt vector has
                    // zero y.
                    moveDirection.y = (float)jump.Value;
                }
            }
            moveDirection.y -= (float)gravity.Value * Time.deltaTime;
            // Move takes a displacement, so the velocity is scaled by frame time. Speed 8 at 0.02
            // s moves 0.16 units, and gravity 9.8 takes 0.196 off the vertical speed in each such
            // frame.
            cont.Move(moveDirection * Time.deltaTime);

            ActivateTrigger();
        }

        public override void OnInitializeDefaultData() {
            RegisterOutputTrigger("Done");
            RegisterOutputTrigger("Error");
            gravity.Value = 9.8f;
            jump.Value = 5;
            speed.Value = 8;
            fixDir.Value = true;
        }
    }
}
