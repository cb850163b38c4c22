/*
 * Checks the scene blocks: a counted loop, random picks, animation by time, line drawing and
 * billboards. Each test places a block, sets inputs, runs it, and reads the result ports, the
 * error port, and fired, the list of raised trigger names. Where the order within one run matters,
 * TriggerActivated is set to a callback that logs each trigger name with the output ports read at
 * that moment. Time.time is assigned directly, so the time-based blocks land on a fixed frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Unify.Tests {
    public class SceneTests : Host {
        [Fact]
        public void ForItoNPassesFromFirstToBeforeLast() {
            // From inI = 2 to inN = 5, outRI runs 2, 3, 4 while out0 counts 0, 1, 2. End Loop
            // still shows the last values, and len is 5 − 2 = 3.
            ForItoN b = Place<ForItoN>();
            var passes = new List<string>();
            b.TriggerActivated = t => passes.Add(t + " " + b.outRI.Value + " " + b.out0.Value);
            b.inI.Value = 2;
            b.inN.Value = 5;
            Play(b, b.For);
            Assert.Equal(new[] { "On Start 0 0", "Next 2 0", "Next 3 1", "Next 4 2", "End Loop 4 2" }, passes);
            Assert.Equal(3, b.len.Value);
        }

        [Fact]
        public void ForItoNStepsAndRefusesAnEmptyRange() {
            ForItoN b = Place<ForItoN>();
            var indexes = new List<object>();
            // The assert inside the callback fails the test once nine triggers have been logged,
            // which bounds a loop that does not stop.
            b.TriggerActivated = t => { indexes.Add(t == "Next" ? b.outRI.Value : t); Assert.True(indexes.Count < 9); };
            b.inN.Value = 5;
            b.step.Value = 2;
            b.For();
            // With step 2 and the start left unset, Next shows 0, 2 and 4. Yet len is 5, the span
            // inN − inI, not the number of passes.
            Assert.Equal(new object[] { "On Start", 0, 2, 4, "End Loop" }, indexes);
            Assert.Equal(5, b.len.Value);
            indexes.Clear();
            // A start equal to the end (5 to 5) and a step of 0 each raise only Error, with no On
            // Start or Next.
            b.inI.Value = 5;
            b.For();
            b.inI.Value = 0;
            b.step.Value = 0;
            b.For();
            Assert.Equal(new object[] { "Error", "Error" }, indexes);
        }

        [Fact]
        public void RandomItemPicksAnItemAndItsIndex() {
            getRndItem b = Place<getRndItem>();
            var items = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c") };
            b.inArray.Value = items;
            var seen = new HashSet<object>();
            // Sixty draws are expected to reach all three items. Each draw's index must point at
            // the item it returned.
            for (int i = 0; i < 60; i++) {
                b.Get();
                Assert.Same(items[(int)b.index.Value], b.Item.Value);
                seen.Add(b.Item.Value);
            }
            Assert.Equal(3, seen.Count);
            Assert.Same(items, b.outArray.Value);
            Assert.Equal("Get Item", fired[0]);
            // After 60 Get Item entries, the null array's Error is entry 60, and it reports Array
            // is empty. An empty array gives the next Error at 61.
            b.inArray.Value = null;
            b.Get();
            Assert.Equal("Error", fired[60]);
            Assert.Equal("Array is empty", b.error.Value);
            b.inArray.Value = new GameObject[0];
            b.Get();
            Assert.Equal("Error", fired[61]);
        }

        [Fact]
        public void GenericBlocksTakeTheChosenElementTypeButNoArray() {
            // getRndItem starts with GameObject elements and Swaper with Texture, and neither
            // accepts an array type as its element type. After SetBlockType, list ports become
            // arrays of the chosen type and single-item ports take the type itself.
            getRndItem r = Place<getRndItem>();
            Swaper s = Place<Swaper>();
            Assert.Equal(typeof(GameObject[]), r.inArray.Type);
            Assert.Equal(typeof(Texture), s.GetBlockType(0));
            Assert.False(r.IsSupportedType(typeof(Transform[])));
            Assert.False(s.IsSupportedType(typeof(Texture[])));
            Assert.True(s.IsSupportedType(typeof(Material)));
            r.SetBlockType(0, typeof(Transform));
            s.SetBlockType(0, typeof(Material));
            Assert.Equal(typeof(Transform[]), r.outArray.Type);
            Assert.Equal(typeof(Transform), r.GetBlockType(0));
            Assert.Equal(typeof(Material[]), s.list.Type);
            Assert.Equal(typeof(Material), s.result.Type);
        }

        [Fact]
        public void AnimTiledShowsTheTileForTheTime() {
            AnimTiled b = Place<AnimTiled>();
            Material m = new Material("m");
            b.inMat.Value = m;
            b._rc.Value = new Vector2(4, 4);
            b.fps.Value = 10f;
            // At 10 fps, 2.35 s is 23.5 frames. On a 4 × 4 sheet the scale is a quarter each way,
            // and the expected offset (0.75, 0.5) is made of multiples of that quarter.
            Time.time = 2.35f;
            Play(b, b.Culc);
            Assert.Equal(new Vector2(0.75f, 0.5f), m.GetTextureOffset("_MainTex"));
            Assert.Equal(new Vector2(0.25f, 0.25f), m.GetTextureScale("_MainTex"));
            // The same material is edited in place and passed on. A null material raises Error
            // instead of Done.
            Assert.Same(m, b.result.Value);
            b.inMat.Value = null;
            b.Culc();
            Assert.Equal(new[] { "Done", "Error" }, fired);
        }

        [Fact]
        public void SwaperShowsTheFrameForTheTime() {
            Swaper b = Place<Swaper>();
            var frames = new Texture[8];
            for (int i = 0; i < 8; i++) frames[i] = new Texture("f" + i);
            b.list.Value = frames;
            b.fps.Value = 12;
            // 2.5 s at 12 fps is 30 frames, and 30 mod 8 = 6, so frames[6] is expected.
            Time.time = 2.5f;
            Play(b, b.Culc);
            Assert.Same(frames[6], b.result.Value);
            // A null list and an empty list each raise Error. The message read after the empty one
            // is List is empty.
            b.list.Value = null;
            b.Culc();
            b.list.Value = new Texture[0];
            b.Culc();
            Assert.Equal(new[] { "Done", "Error", "Error" }, fired);
            Assert.Equal("List is empty", b.error.Value);
        }

        [Fact]
        public void DrawLineBetweenPutsPointsAtTheTargets() {
            DrawLineBetween b = Place<DrawLineBetween>();
            LineRenderer line = new GameObject("line").AddComponent<LineRenderer>();
            // The null middle target still counts toward positionCount 3, and the last point sits
            // at the third target.
            var targets = new[] { At<Transform>(0, 0, 0), null, At<Transform>(1, 2, 3) };
            b._targets.Value = targets;
            b._line.Value = line;
            Play(b, b.Culc);
            Assert.True(line.useWorldSpace);
            Assert.Equal(3, line.positionCount);
            Near(new Vector3(1, 2, 3), line.GetPosition(2));
            // The result port hands back the same targets array.
            Assert.Same(targets, b.result.Value);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void DrawLineBetweenNeedsTwoTargets() {
            // The checks run in this order: targets present, at least two of them, then a line.
            // Each failing call raises Error with its own message.
            DrawLineBetween b = Place<DrawLineBetween>();
            b.Culc();
            Assert.Equal("Targets is null", b.error.Value);
            b._targets.Value = new[] { At<Transform>(0, 0, 0) };
            b.Culc();
            Assert.Equal("There must be at least 2 target", b.error.Value);
            b._targets.Value = new[] { At<Transform>(0, 0, 0), At<Transform>(1, 0, 0) };
            b.Culc();
            Assert.Equal("Line is null", b.error.Value);
            Assert.Equal(new[] { "Error", "Error", "Error" }, fired);
        }

        [Fact]
        public void BillboardTurnsEachTargetToTheCamera() {
            Billboard b = Place<Billboard>();
            var turned = new List<object>();
            b.TriggerActivated = t => turned.Add(t == "Next" ? b.out_target.Value : t);
            Transform front = At<Transform>(0, 0, 5), side = At<Transform>(5, 0, 0);
            // A null entry is skipped: Next fires only for front and side, and the error port
            // reads Targets[1] is null. The run still ends with Done.
            b._target.Value = new[] { front, null, side };
            Play(b, b.Culc);
            Near(new Vector3(0, 0, -1), front.forward);
            Near(new Vector3(-1, 0, 0), side.forward);
            Assert.Equal(new object[] { front, side, "Done" }, turned);
            Assert.Equal("Targets[1] is null", b.error.Value);
            // out_cam carries the main camera's transform.
            Assert.Same(Camera.main.transform, b.out_cam.Value);
            // An empty array raises Error, logged after the three earlier entries, and reports the
            // same Targets is null message as a missing array.
            b._target.Value = new Transform[0];
            b.Culc();
            Assert.Equal("Error", turned[3]);
            Assert.Equal("Targets is null", b.error.Value);
        }
    }
}
