/*
 * Checks the processing that follows a test. Each test fills the shared PacerDeclares arrays with
 * data of known shape, calls the PacerFunctions routine directly and compares the results with
 * values worked out by hand. The arrays and settings are static and shared, so a test that changes
 * a setting such as the treadmill type sets it back before its checks.
 */
using System;
using Xunit;

namespace PacerPerformanceSystem.Tests
{
    /// <summary>The rules of the processing after a test, on data the tests make.</summary>
    public class ProcessingTests
    {
        [Fact]
        public void DifferentiateGivesVelocityAccelerationPowerWorkAndTheDynoForce()
        {
            // Samples run from index 0 to 400 at 200 a second. Distance climbs 1.5/200 m each
            // sample, a steady 1.5 m/s, under a constant 20 N horizontal force. With both cutoffs
            // at zero, the checks expect the exact derivatives of this ramp.
            PacerDeclares.samplecount = 400;
            PacerDeclares.samplerate = 200;
            PacerDeclares.treadmilltype = 1;
            PacerDeclares.velocityfiltercutoff = 0;
            PacerDeclares.accelerationfiltercutoff = 0;
            for (int i = 0; i <= 400; i++)
            {
                PacerDeclares.distance[i] = 1.5f * i / 200;
                PacerDeclares.hforce[i] = 20;
            }

            PacerFunctions.CalculateCurve3Data();

            Assert.Equal(1.5, PacerDeclares.velocity[200], 3);
            // Work per sample is force times the distance step, 20 N × 0.0075 m = 0.15 J. Power is
            // 20 N × 1.5 m/s = 30 W.
            Assert.Equal(20 * 1.5 / 200, PacerDeclares.work[200], 4);
            Assert.Equal(0, PacerDeclares.acceleration[200], 2);
            Assert.Equal(30, PacerDeclares.power[200], 1);
            // Sample 392, eight before the end, must be exactly zero rather than merely small.
            Assert.Equal(0f, PacerDeclares.acceleration[392]);

            // treadmill type 2 works the horizontal force out from the dyno's acceleration
            PacerDeclares.treadmilltype = 2;
            for (int i = 0; i <= 400; i++)
                PacerDeclares.distance[i] = i < 200 ? 0 : 0.5f * (i - 200f) * (i - 200f) / 200 / 200;
            PacerFunctions.Differentiate();
            // Type 1 is restored before any assertion, so a failing check cannot leave type 2 for
            // other tests.
            PacerDeclares.treadmilltype = 1;

            Assert.Equal(0f, PacerDeclares.hforce[100]);
            // At sample 300 the force is the inertia times the 1 m/s² acceleration plus friction.
            // While standing still at sample 100 it is exactly zero.
            Assert.Equal(1.0 * PacerDeclares.totalinertia + PacerDeclares.friction, PacerDeclares.hforce[300], 0);
        }

        [Fact]
        public void SmoothKeepsSlowChangesAndTakesOutFastOnes()
        {
            // 800 samples are four seconds at 200 a second. The second series adds a 40 Hz sine,
            // far above the cutoff of 4 passed to Smooth, which must be removed at the middle
            // sample to within 0.01.
            float[] steady = new float[801];
            float[] fast = new float[801];
            for (int i = 0; i < 800; i++)
            {
                steady[i] = 5;
                fast[i] = 5 + (float)Math.Sin(2 * Math.PI * 40 * i / 200);
            }

            PacerFunctions.Smooth(800, ref steady, 200, 4);
            PacerFunctions.Smooth(800, ref fast, 200, 4);

            Assert.Equal(5, steady[400], 3);
            Assert.Equal(5, fast[400], 2);

            // fewer samples than two seconds are left as they are
            float[] shortrun = { 1, 9, 1, 9 };
            // Four samples are far below the 400 that two seconds take at 200 a second.
            PacerFunctions.Smooth(4, ref shortrun, 200, 4);
            Assert.Equal(new float[] { 1, 9, 1, 9 }, shortrun);
        }

        /// <summary>Steps every 100 samples from sample 50, right first: each loads its side's
        /// front cell, and the load moves to the back cell.</summary>
        private static void MakeSteps(float datarate)
        {
            PacerDeclares.samplecount = 700;
            PacerDeclares.samplerate = 200;
            PacerDeclares.datarate = datarate;
            for (int i = 0; i <= 700; i++)
            {
                // Integer division and remainder split the samples after 50 into steps of 100:
                // sample 150 is step 1 at j = 0, and sample 175 is step 1 at j = 25. Before sample
                // 50 every load is zero, so the negative j there never matters.
                int step = (i - 50) / 100, j = (i - 50) % 100;
                bool right = step % 2 == 0;
                // Over a step the front cell falls linearly from 700 to 0 while the back cell
                // rises, so the total stays 700. At j = 25 that is 525 front and 175 back.
                float front = i < 50 ? 0 : 700f * (100 - j) / 100, back = i < 50 ? 0 : 700f * j / 100;
                PacerDeclares.timepoint[i] = i / 200f;
                PacerDeclares.distance[i] = 1.5f * i / 200;
                // Right steps load cells 3 (front) and 4 (back); left steps load cells 2 (front)
                // and 1 (back).
                PacerDeclares.vforce1[i] = right ? 0 : back;
                PacerDeclares.vforce2[i] = right ? 0 : front;
                PacerDeclares.vforce3[i] = right ? front : 0;
                PacerDeclares.vforce4[i] = right ? back : 0;
                PacerDeclares.vforce[i] = front + back;
            }
        }

        [Fact]
        public void GaitMeasuresFindsTheStepsFromTheCentreOfPressure()
        {
            MakeSteps(200);

            PacerFunctions.GaitMeasures();

            // Without load the centre of pressure stays at 0. At sample 150 all 700 N sit on cell
            // 2, a left front cell, so the centre lies half a plate length forward and half a
            // plate width to the negative side.
            Assert.Equal(0f, PacerDeclares.COPap[10]);
            Assert.Equal(PacerDeclares.platelength / 2, PacerDeclares.COPap[150], 3);
            Assert.Equal(-PacerDeclares.platewidth / 2, PacerDeclares.COPml[150], 3);
            // Steps start at samples 50, 150, … 650, seven in all. The first starts at 0.25 s, a
            // rate of 1 / 0.25 = 4. The rest come 0.5 s apart, a rate of 2, and at 1.5 m/s each
            // covers 0.75 m. Odd-numbered steps are right because the first step is right.
            Assert.Equal(7, PacerDeclares.stepcount);
            Assert.Equal(0.25f, PacerDeclares.steptimes[1]);
            Assert.Equal(4, PacerDeclares.steprate[1], 3);
            for (int step = 2; step <= 7; step++)
            {
                Assert.Equal(2, PacerDeclares.steprate[step], 3);
                Assert.Equal(0.75, PacerDeclares.steplength[step], 3);
                Assert.Equal(step % 2 == 1, PacerDeclares.rightleg[step]);
            }

            // too slow a data rate finds no steps
            MakeSteps(10);
            PacerFunctions.GaitMeasures();
            Assert.Equal(0, PacerDeclares.stepcount);
        }
    }
}
