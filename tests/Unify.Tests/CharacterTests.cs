/*
 * Checks the character blocks against the stub CharacterController, whose ground is the plane y =
 * 0. A controller only counts as grounded once a move would have taken it below that plane, so a
 * controller placed at y = 0 first needs a frame to land. Expected travel is speed × 0.1 for each
 * walking frame, and triggers are read from fired in the order they went off.
 */
using UnityEngine;
using Xunit;

namespace Unify.Tests {
    public class CharacterTests : Host {
        [Theory]
        [InlineData(3, 0, "Near Target", 0)]
        [InlineData(4, 4, "Done", 6)]
        [InlineData(20, 0, "Far From Target", 10)]
        public void FollowerStopsWalksOrRunsByDistance(float x, float y, string trigger, float speed) {
            follower b = Place<follower>();
            CharacterController c = At<CharacterController>(0, 0, 0);
            b._ctrl.Value = c;
            b._target.Value = At<Transform>(x, y, 0);
            b.rotToward.Value = true;
            // The first frame lands on the ground; the second walks.
            Play(b, b.move, 2);
            // A near or far result fires one more trigger on its frame, so those cases gather
            // three names where Done gathers two.
            Assert.Equal(trigger == "Done" ? 2 : 3, fired.Count);
            Assert.Equal(trigger, fired[1]);
            // A distance of 3 stops, 4√2 ≈ 5.66 walks at 6, and 20 runs at 10. The y of the (4,4)
            // target is dropped, so every direction lies along x.
            Near(new Vector3(speed, 0, 0), b.outMovedirecion.Value);
            Near(new Vector3(speed * 0.1f, 0, 0), c.transform.position);
            Assert.Same(c, b.outCharacter.Value);
            if (speed > 0) Near(Vector3.right, c.transform.forward);
        }

        [Fact]
        public void FollowerFallsAndNeedsAControllerAndATarget() {
            follower b = Place<follower>();
            CharacterController c = At<CharacterController>(0, 10, 0);
            b._ctrl.Value = c;
            b._target.Value = At<Transform>(20, 0, 0);
            Play(b, b.move, 2);
            // The fall grows 9.8 × 0.1 = 0.98 faster each frame: 0.098, then 0.196, for 0.294 in
            // all. No sideways step is taken in the air, even with the far target.
            Near(new Vector3(0, 9.706f, 0), c.transform.position);
            Assert.Equal(new[] { "Done", "Done" }, fired);
            b._target.Value = null;
            b.move();
            Assert.Equal("Target is null", b.error.Value);
            b._ctrl.Value = null;
            // Both ports are null now and the controller message wins, so the controller is
            // checked before the target.
            b.move();
            Assert.Equal("CharacterController is null", b.error.Value);
            Assert.Equal("Error", fired[3]);
        }

        [Fact]
        public void PathFollowerPointsToEachWaypointInTurn() {
            PathFollower b = Place<PathFollower>();
            b._ctrl.Value = At<Transform>(0, 0, 0);
            b._path.Value = new[] { new Vector3(0, 0, 0.2f), new Vector3(3, 0, 0) };
            b._pickDist.Value = 0.5f;
            Play(b, b.move);
            // The first waypoint (0,0,0.2) already lies within 0.5, yet the direction still points
            // at it as a unit vector. Only the next call moves on to (3,0,0).
            Near(new Vector3(0, 0, 1), b.outMovedirecion.Value);
            b.move();
            Near(new Vector3(3, 0, 0), b.outCurPoint.Value);
            Near(new Vector3(1, 0, 0), b.outMovedirecion.Value);
            Assert.Equal(new[] { "Next", "Next" }, fired);
        }

        [Theory]
        [InlineData(false, "Next Complete Complete")]
        [InlineData(true, "Next Complete Next Complete Next")]
        public void PathFollowerCompletesAndRestartsWhenLooping(bool loop, string triggers) {
            PathFollower b = Place<PathFollower>();
            b._ctrl.Value = At<Transform>(0, 0, 0);
            b._path.Value = new[] { Vector3.zero };
            b._loop.Value = loop;
            Play(b, b.move, 3);
            // The single waypoint sits at the controller's own spot. Without loop, Complete
            // repeats; with loop, each later frame fires Complete and then Next.
            Assert.Equal(triggers, string.Join(" ", fired));
        }

        [Fact]
        public void PathFollowerNeedsATargetAndAPath() {
            PathFollower b = Place<PathFollower>();
            b.move();
            Assert.Equal("Target is null", b.error.Value);
            b._ctrl.Value = At<Transform>(0, 0, 0);
            b.move();
            Assert.Equal("Path is Empty", b.error.Value);
            // An empty path errors too, even with looping on.
            b._path.Value = new Vector3[0];
            b._loop.Value = true;
            b.move();
            Assert.Equal(new[] { "Error", "Error", "Error" }, fired);
        }

        [Fact]
        public void SimpleMoveWalksRelativeToTheCamera() {
            SimpleCharCtrl b = Place<SimpleCharCtrl>();
            CharacterController c = At<CharacterController>(0, 0, 0);
            b.ctrl.Value = c;
            b.rotToward.Value = true;
            Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
            Input.axes["Horizontal"] = 1;
            Play(b, b.move, 3);
            // The camera faces +x, so its right is (0,0,-1): Horizontal 1 walks along -z, and the
            // controller turns that way.
            Near(new Vector3(0, 0, -1), b.outMovedirecion.Value);
            Near(new Vector3(0, 0, -1.6f), c.transform.position);
            Near(new Vector3(0, 0, -1), c.transform.forward);
            b.fixDir.Value = false;
            b.move();
            // With fixDir off the direction is the raw axis (1,0,0), not turned by the camera.
            Near(new Vector3(1, 0, 0), b.outMovedirecion.Value);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void SimpleMoveJumpsFallsAndNeedsAController() {
            SimpleCharCtrl b = Place<SimpleCharCtrl>();
            CharacterController c = At<CharacterController>(0, 0, 0);
            b.ctrl.Value = c;
            Input.buttons.Add("Jump");
            Play(b, b.move, 3);
            // Landed, jumped at 5 - 0.98, then 0.98 slower in the air.
            Near(new Vector3(0, 0.706f, 0), c.transform.position);
            Assert.False(c.isGrounded);
            b.ctrl.Value = null;
            b.move();
            Assert.Equal("CharacterController is null", b.error.Value);
            Assert.Equal(new[] { "Done", "Done", "Done", "Error" }, fired);
        }
    }
}
