/*
 * Walks a CharacterController toward a target transform at one of three speeds chosen by distance.
 * It stops when closer than the X limit, uses Speed between the limits, and uses Max Speed beyond
 * the Y limit. The character and then the target are checked, and the first missing one is
 * reported through Error. The move vector persists between calls, so gravity accumulates while the
 * character is airborne.
 */
using UnityEngine;
using Antares.Vizio.Runtime;

namespace Unify {
    [VisualLogicBlockDescription("Max Speed use by block when character is far from target.\n Distance to target : X is minimum distance and Y is maximum distance\n ---------------- \n By Zenverel Syvorio")]
    [VisualLogicBlock("Follow him", "Unify/AI", ParentName = "Follow")]
    public class follower : LogicBlock {
        [Parameter(VariableType.Input, typeof(CharacterController), Name = "Character")]
        public Variable _ctrl;

        [Parameter(VariableType.Input, typeof(Transform), Name = "Target")]
        public Variable _target;

        [Parameter(VariableType.Input, typeof(float), Name = "Speed")]
        public Variable _speed;

        [Parameter(VariableType.Input, typeof(float), Name = "Max Speed")]
        public Variable _maxSpeed;

        [Parameter(VariableType.Input, typeof(float), Name = "Jump")]
        public Variable _jump;

        [Parameter(VariableType.Input, typeof(float), Name = "Gravity")]
        public Variable _gravity;

        [Parameter(VariableType.Input, typeof(Vector2), Name = "Distance to target")]
        public Variable _distLim;

        [Parameter(VariableType.Input, typeof(bool), Name = "Rotate Toward")]
        public Variable rotToward;

        [Parameter(VariableType.Output, typeof(CharacterController), Name = "Character")]
        public Variable outCharacter;

        [Parameter(VariableType.Output, typeof(Vector3), Name = "Move Direction")]
        public Variable outMovedirecion;

        [Parameter(VariableType.Output, typeof(string), Name = "Error")]
        public Variable error;


        Vector3 moveDirection = Vector3.zero;

        [EntryTrigger("Move")]
         public void move() {
         outCharacter.Value = _ctrl.Value;
         var cont = (CharacterController)_ctrl.Value;
         if (cont == null) {
             error.Value = "CharacterController is null";
             ActivateTrigger("Error");
             return;
         }
         var target = _target.Value as Transform;
         if (target == null) {
             error.Value = "Target is null";
             ActivateTrigger("Error");
             return;
         }
         var charac = cont.transform;
         var limit = (Vector2)_distLim.Value;
         if (cont.isGrounded) {

             moveDirection = target.position - charac.position;
             // Distance is measured in 3D before the height is dropped. A target far above or
             // below therefore counts as far even when it is close across the ground.
             var dist = moveDirection.magnitude;
             moveDirection.y = 0;
             moveDirection = moveDirection.normalized;

             // The character turns to face the target even when the branch below stops it.
             if ((bool)rotToward.Value && moveDirection != Vector3.zero) {
                 cont.transform.rotation = Quaternion.LookRotation(moveDirection);
             } 
             // With the defaults 5 and 15, a distance of 3 stops the character, 10 gives Speed 6
             // and 20 gives Max Speed 10. A distance of exactly 5 or exactly 15 falls to the
             // middle branch.
             if (dist < limit.x) {
                 moveDirection *= 0;
                 // Near Target and Far From Target fire before the move is applied, and the plain
                 // output fires after it, so one call can fire two triggers.
                 ActivateTrigger("Near Target");
             } 
             else if (dist > limit.y) {
                 moveDirection *= (float)_maxSpeed.Value;
                 ActivateTrigger("Far From Target");
             } 
             else {
                 moveDirection *= (float)_speed.Value;
             }
             
             // This output is the speed-scaled velocity, not a unit vector.
             outMovedirecion.Value = moveDirection;
         }

         // Gravity is subtracted on every call, grounded or not, and Move takes a displacement,
         // hence the scaling by frame time.
         moveDirection.y -= (float)_gravity.Value * Time.deltaTime;
         cont.Move(moveDirection * Time.deltaTime);
         ActivateTrigger();
     }

        public override void OnInitializeDefaultData() {
            RegisterOutputTrigger("Done");
            RegisterOutputTrigger("Near Target");
            RegisterOutputTrigger("Far From Target");
            RegisterOutputTrigger("Error");
            _gravity.Value = 9.8f;
            _jump.Value = 5;
            _speed.Value = 6;
            _maxSpeed.Value = 10;
            _distLim.Value = new Vector2(5,15);
            
        }
    }
}
