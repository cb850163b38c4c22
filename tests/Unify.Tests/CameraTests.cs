/*
 * Checks the camera blocks against the stub scene. Each test places a block through Host and sets
 * its ports' Value fields directly. It runs the entry trigger through Play or by calling it, then
 * compares the main camera's pose with Near and the trigger names gathered in fired. Most blocks
 * here turn or move Camera.main.transform, read through cam, without any camera port being set.
 */
using UnityEngine;
using Xunit;

namespace Unify.Tests {
    public class CameraTests : Host {
        Transform cam { get { return Camera.main.transform; } }

        [Fact]
        public void FramePlacesTheCameraOneDiagonalBackAlongItsFacing() {
            FrameObject b = Place<FrameObject>();
            Renderer r = At<Renderer>(0, 0, 0);
            r.bounds = new Bounds(new Vector3(1, 0, 0), new Vector3(2, 2, 1));
            cam.rotation = Quaternion.Euler(0, 90, 0);
            b._target.Value = r;
            b._smooth.Value = false;
            Play(b, b.Frame);
            // Facing +x, the camera stands back by the bounds' diagonal, sqrt(4 + 4 + 1) = 3:
            // centre (1,0,0) minus 3 × (1,0,0) gives (-2,0,0).
            Near(new Vector3(-2, 0, 0), cam.position);
            Assert.Same(r, b._outTarget.Value);
            Assert.Equal("Done", fired[0]);
            // Smooth at speed 2 and 0.1 s covers a fifth of the gap.
            cam.position = new Vector3(-12, 0, 0);
            b._smooth.Value = true;
            b.Frame();
            // The gap from -12 to -2 is 10, so a fifth of it moves the camera by 2, to -10.
            Near(new Vector3(-10, 0, 0), cam.position);
        }

        [Fact]
        public void FrameNeedsATargetAndACamera() {
            FrameObject b = Place<FrameObject>();
            b.Frame();
            Assert.Equal("Target is Null", b.error.Value);
            b._target.Value = At<Renderer>(0, 0, 0);
            // With the target now set, clearing the camera port is what reaches the second check.
            // Each failing call fires Error and nothing else.
            b._camera.Value = null;
            b.Frame();
            Assert.Equal("Camera is Null", b.error.Value);
            Assert.Equal(new[] { "Error", "Error" }, fired);
        }

        [Fact]
        public void LookCustomTurnsFromTheStartPose() {
            LookCustom b = Place<LookCustom>();
            cam.rotation = Quaternion.Euler(0, 90, 0);
            b._input.Value = new Vector2(0.2f, 0.2f);
            Play(b, b.mouseLook);
            // Yaw 90 + 3, then 3 up.
            Near(new Vector3(0.99726f, 0.05234f, -0.05227f), cam.forward);
            Assert.Equal(cam.rotation, b.resultRot.Value);
            Assert.Same(cam, b.Result.Value);
            Assert.Equal("Exit", fired[0]);
            b._target.Value = null;
            b.mouseLook();
            Assert.Equal("Error", fired[1]);
            Assert.Equal("Target is null", b.error.Value);
        }

        [Fact]
        public void LookCustomYawWrapsOneTurnAndPitchIsClamped() {
            LookCustom yaw = Place<LookCustom>();
            yaw._axes.Value = LookCustom.RotationAxes.MouseX;
            yaw._input.Value = new Vector2(1, 1);
            Play(yaw, yaw.mouseLook, 25);
            // Since 0.2 gave 3 degrees, an input of 1 gives 15 per frame. Over 25 frames that asks
            // for 375 degrees, one turn plus 15, so forward is (sin 15, 0, cos 15).
            Near(new Vector3(0.25882f, 0, 0.96593f), cam.forward);
            LookCustom pitch = Place<LookCustom>();
            pitch._axes.Value = LookCustom.RotationAxes.MouseY;
            pitch._input.Value = new Vector2(1, 1);
            Play(pitch, pitch.mouseLook, 5);
            // The second block starts from the camera's yaw of 15. Five frames ask for 75 degrees
            // of pitch and 60 are kept, so y is sin 60 = 0.86603 and the level part shrinks by cos
            // 60 = 0.5.
            Near(new Vector3(0.25882f * 0.5f, 0.86603f, 0.96593f * 0.5f), cam.forward);
        }

        [Fact]
        public void MouseLookTurnsByTheMouseAxes() {
            MouseLook b = Place<MouseLook>();
            cam.rotation = Quaternion.Euler(0, 90, 0);
            b._target.Value = cam;
            Input.axes["Mouse X"] = 0.2f;
            Input.axes["Mouse Y"] = 0.2f;
            Play(b, b.mouseLook);
            // The same pose as in LookCustom's test, here driven by the Mouse X and Mouse Y axes.
            Near(new Vector3(0.99726f, 0.05234f, -0.05227f), cam.forward);
            Assert.Equal("Exit", fired[0]);
            b._target.Value = null;
            b.mouseLook();
            Assert.Equal("Error", fired[1]);
        }

        [Fact]
        public void MouseOrbitCirclesTheTargetWithPitchClamped() {
            MouseOrbit b = Place<MouseOrbit>();
            b.Orbit();
            // With no target set, the call returns without firing any trigger.
            Assert.Empty(fired);
            b._target.Value = At<Transform>(1, 0, 0);
            b._target2.Value = cam;
            Input.axes["Mouse X"] = 1;
            Input.axes["Mouse Y"] = -1;
            Play(b, b.Orbit);
            // The offset from the target at (1,0,0) is (-0.4354, 0.2094, -4.9766), of length 5.
            Near(new Vector3(0.5646f, 0.2094f, -4.9766f), cam.position);
            Assert.Equal(cam.position, b.outPos.Value);
            Input.axes["Mouse Y"] = -10;
            Play(b, b.Orbit, 4);
            // Yaw 25, pitch held to 80: looking down at the target.
            Near(new Vector3(0.07338f, -0.98481f, 0.15738f), cam.forward);
            // One trigger for each of the five calls that had targets.
            Assert.Equal(5, fired.Count);
        }

        maxCamera PlaceMax() {
            cam.position = new Vector3(0, 0, -5);
            maxCamera b = Place<maxCamera>();
            b.Awake();
            Input.mouseButtons.Add(2);
            return b;
        }

        [Fact]
        public void MaxCameraMakesATargetAheadAndKeepsItsDistance() {
            cam.position = new Vector3(1, 0, -5);
            maxCamera b = Place<maxCamera>();
            b._distance.Value = 2f;
            Play(b, b.Move);
            // A distance of 2 ahead of the camera at (1,0,-5), facing +z, puts the made target at
            // (1,0,-3); the camera itself stays put.
            Near(new Vector3(1, 0, -3), ((Transform)b._target.Value).position);
            Assert.Same(cam, b._camera.Value);
            Near(new Vector3(1, 0, -5), cam.position);
            Assert.Equal("Done", b.error.Value);
            Assert.Equal("Moved", fired[0]);
        }

        [Fact]
        public void MaxCameraOrbitsWithAltAndMiddleButton() {
            maxCamera b = PlaceMax();
            Input.keys.Add(KeyCode.LeftAlt);
            Input.axes["Mouse X"] = 1;
            Input.axes["Mouse Y"] = 1;
            b.Move();
            // 4 degrees right and 4 up asked; half the turn is reached at damping 5 and 0.1 s, and
            // the camera, looking up, drops below the target.
            Near(new Vector3(-0.1743f, -0.1745f, -4.9939f), cam.position);
        }

        [Fact]
        public void MaxCameraOrbitStartsFromACameraTurnedLeftAndUp() {
            cam.rotation = Quaternion.Euler(-20, -30, 0);
            maxCamera b = PlaceMax();
            Input.keys.Add(KeyCode.LeftAlt);
            b.Move();
            // With no mouse motion the camera keeps its turned start pose, so the orbit starts
            // from the camera's own angles.
            Near(Quaternion.Euler(-20, -30, 0) * Vector3.forward, cam.forward);
        }

        [Fact]
        public void MaxCameraPansTheTargetWithTheMiddleButton() {
            maxCamera b = PlaceMax();
            Input.axes["Mouse X"] = 1;
            Input.axes["Mouse Y"] = 1;
            b.Move();
            // Without Alt the middle button pans: axes of 1 move the target and the camera
            // together by -0.3 on x and y.
            Near(new Vector3(-0.3f, -0.3f, 0), ((Transform)b._target.Value).position);
            Near(new Vector3(-0.3f, -0.3f, -5), cam.position);
        }

        [Fact]
        public void MaxCameraZoomsWithCtrlAltAndMiddleButton() {
            maxCamera b = PlaceMax();
            Input.keys.Add(KeyCode.LeftAlt);
            Input.keys.Add(KeyCode.LeftControl);
            Input.axes["Mouse X"] = 1;
            Input.axes["Mouse Y"] = 1;
            b.Move();
            // Ctrl with Alt zooms the distance from 5 down to 3.75.
            Near(new Vector3(0, 0, -3.75f), cam.position);
        }

        [Fact]
        public void MaxCameraWheelZoomIsHeldToTheDistanceLimits() {
            maxCamera b = PlaceMax();
            // Releasing the middle button leaves the wheel as the only input. The distance goes
            // from 5 to 2.8, then out to 11.4.
            Input.mouseButtons.Clear();
            Input.axes["Mouse ScrollWheel"] = 1;
            b.Move();
            Near(new Vector3(0, 0, -2.8f), cam.position);
            Input.axes["Mouse ScrollWheel"] = -10;
            b.Move();
            Near(new Vector3(0, 0, -11.4f), cam.position);
        }
    }
}
