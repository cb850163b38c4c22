/*
 * Checks the math blocks one at a time. Each test places a block through Host, fills its input
 * ports, runs it once with Play on its calculating method, and compares the result port with a
 * number worked out by hand. Some tests then change an input and call that method again directly.
 * As the asserts read it, fired records in order the name of each trigger the block raised. Most
 * blocks are expected to raise Done on each run, while QuaVec raises Out.
 */
using UnityEngine;
using Xunit;

namespace Unify.Tests {
    public class MathTests : Host {
        [Fact]
        public void ApproxIsStrictlyWithinRange() {
            // The difference 1.05 − 1 = 0.05 is under 0.1, so true is expected. Then 2 − 1 = 1
            // equals the end of 1 and false is expected, so a difference equal to the range does
            // not count.
            Approx b = Place<Approx>();
            b._value.Value = 1.05f;
            b._start.Value = 1f;
            b._end.Value = 0.1f;
            Play(b, b.Culc);
            Assert.Equal(true, b.result.Value);
            b._value.Value = 2f;
            b._end.Value = 1f;
            b.Culc();
            Assert.Equal(false, b.result.Value);
            // Both runs raise Done, even the one whose result is false.
            Assert.Equal(new[] { "Done", "Done" }, fired);
        }

        [Fact]
        public void Approx2ComparesSquaredDistance() {
            // (3,4,0) has squared length 25. Against 5² = 25 the test expects false, and against
            // (−5.1)² = 26.01 it expects true, so a negative end works like its positive size.
            Approx2 b = Place<Approx2>();
            b._value.Value = new Vector3(3, 4, 0);
            b._end.Value = 5f;
            Play(b, b.Culc);
            Assert.Equal(false, b.result.Value);
            b._end.Value = -5.1f;
            b.Culc();
            Assert.Equal(true, b.result.Value);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void BerpOvershootsAndHoldsValueToOneAtMost() {
            // At 0.5 the expected 10.51016 lies past the end of 10. At value 2 the expected result
            // is the end itself, 10.
            Berp b = Place<Berp>();
            b.start.Value = 0f;
            b.end.Value = 10f;
            b.value.Value = 0.5f;
            Play(b, b.Culc);
            Assert.Equal(10.51016f, (float)b.result.Value, 4);
            b.value.Value = 2f;
            b.Culc();
            Assert.Equal(10f, (float)b.result.Value, 4);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void BounceShrinksToZeroAtOne() {
            // The expected result is 0.49999 at 0.5, checked to 4 decimals, and exactly 0 at 1,
            // checked to 5.
            Bounce b = Place<Bounce>();
            b.value.Value = 0.5f;
            Play(b, b.Culc);
            Assert.Equal(0.49999f, (float)b.result.Value, 4);
            b.value.Value = 1f;
            b.Culc();
            Assert.Equal(0f, (float)b.result.Value, 5);
            Assert.Equal("Done", fired[0]);
        }

        /// <summary>
        /// Halfway from 350 to 10 crosses 360. The short arc is 20 degrees, so the midpoint is 360
        /// rather than 180. From 10 to 350 the arc crosses 0 and the midpoint is 0. From 10 to 50
        /// nothing is crossed, giving 30.
        /// </summary>
        [Theory]
        [InlineData(350f, 10f, 360f)]
        [InlineData(10f, 350f, 0f)]
        [InlineData(10f, 50f, 30f)]
        public void CLerpGoesTheShortWayRound(float start, float end, float expected) {
            CLerp b = Place<CLerp>();
            b._value.Value = 0.5f;
            b._start.Value = start;
            b._end.Value = end;
            Play(b, b.Culc);
            Assert.Equal(expected, (float)b.result.Value, 4);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void CoserpEasesIn() {
            // The expected value equals 10 + 10 × (1 − cos(π/4)) ≈ 12.92893, which is below the
            // linear midpoint of 15.
            Coserp b = Place<Coserp>();
            b.value.Value = 0.5f;
            b.start.Value = 10f;
            b.end.Value = 20f;
            Play(b, b.Culc);
            Assert.Equal(12.92893f, (float)b.result.Value, 4);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void HermiteEasesBothEnds() {
            // With t = 0.25, t²(3 − 2t) = 0.0625 × 2.5 = 0.15625, and 10 + 10 × 0.15625 = 11.5625
            // as expected.
            Hermite b = Place<Hermite>();
            b.value.Value = 0.25f;
            b.start.Value = 10f;
            b.end.Value = 20f;
            Play(b, b.Culc);
            Assert.Equal(11.5625f, (float)b.result.Value, 4);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void LerpIsUnclamped() {
            // A value of 0.25 gives 12.5. A value of 2 gives 30, a full span past the end, so the
            // value is not held to 0..1.
            Lerp b = Place<Lerp>();
            b._value.Value = 0.25f;
            b._start.Value = 10f;
            b._end.Value = 20f;
            Play(b, b.Culc);
            Assert.Equal(12.5f, (float)b.result.Value, 4);
            b._value.Value = 2f;
            b.Culc();
            Assert.Equal(30f, (float)b.result.Value, 4);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void SinerpEasesOut() {
            // The expected value equals 10 + 10 × sin(π/4) ≈ 17.07107, which is above the linear
            // midpoint.
            Sinerp b = Place<Sinerp>();
            b.value.Value = 0.5f;
            b.start.Value = 10f;
            b.end.Value = 20f;
            Play(b, b.Culc);
            Assert.Equal(17.07107f, (float)b.result.Value, 4);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void SmoothStepWeighsTheClampedValue() {
            // 2.5 within 0..10 is t = 0.25, and 0.25² × (3 − 2 × 0.25) = 0.15625. A value of 20
            // would be t = 2, but 1 is expected, so t is held to 0..1 first. The result is the
            // weight, not a value in 0..10.
            SmoothStep b = Place<SmoothStep>();
            b.value.Value = 2.5f;
            b.start.Value = 0f;
            b.end.Value = 10f;
            Play(b, b.Culc);
            Assert.Equal(0.15625f, (float)b.result.Value, 5);
            b.value.Value = 20f;
            b.Culc();
            Assert.Equal(1f, (float)b.result.Value, 5);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void NearestPointRunsPastTheEnds() {
            // The segment lies at z = 1 and the query point at z = 0. Dropping (15,3,0) onto the
            // line through the segment gives x = 15, past the end at x = 10, and the expected
            // result stays there.
            NearestPoint b = Place<NearestPoint>();
            b._value.Value = new Vector3(15, 3, 0);
            b._start.Value = new Vector3(0, 0, 1);
            b._end.Value = new Vector3(10, 0, 1);
            Play(b, b.Culc);
            Near(new Vector3(15, 0, 1), b.result.Value);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void NearestPointStrictIsHeldToTheSegment() {
            // On the same line, x = 15 stops at the end (10,0,1) and x = −2 stops at the start
            // (0,0,1). x = 4 lies inside the segment and gives (4,0,1).
            NearestPointStrict b = Place<NearestPointStrict>();
            b._value.Value = new Vector3(15, 3, 0);
            b._start.Value = new Vector3(0, 0, 1);
            b._end.Value = new Vector3(10, 0, 1);
            Play(b, b.Culc);
            Near(new Vector3(10, 0, 1), b.result.Value);
            b._value.Value = new Vector3(-2, 3, 0);
            b.Culc();
            Near(new Vector3(0, 0, 1), b.result.Value);
            b._value.Value = new Vector3(4, 3, 0);
            b.Culc();
            Near(new Vector3(4, 0, 1), b.result.Value);
            Assert.Equal("Done", fired[0]);
        }

        [Fact]
        public void QuaVecRotatesTheVector() {
            // A 90 degree turn about y takes +z to +x, so (0,0,2) becomes (2,0,0). This block is
            // run from In and raises Out.
            QuaVec b = Place<QuaVec>();
            b.rotation.Value = Quaternion.Euler(0, 90, 0);
            b.vector.Value = new Vector3(0, 0, 2);
            Play(b, b.In);
            Near(new Vector3(2, 0, 0), b.result.Value);
            Assert.Equal(new[] { "Out" }, fired);
        }

        [Fact]
        public void MD5GivesPaddedLowercaseHex() {
            // The empty string gives the standard MD5 of no bytes. Both results are 32 lowercase
            // hex digits, two per byte with leading zeros kept. The second input holds a non-ASCII
            // character, so its expected hash also pins down the text encoding.
            MD5 b = Place<MD5>();
            b.value.Value = "";
            Play(b, b.Culc);
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", b.result.Value);
            b.value.Value = "hé";
            b.Culc();
            Assert.Equal("33fcd01258e6ba07ef405dc9e721f3a7", b.result.Value);
            Assert.Equal("Done", fired[0]);
        }
    }
}
