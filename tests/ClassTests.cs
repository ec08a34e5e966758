/*
 * Checks single pieces of the game on the scene GameTest builds: a pitched ball's flight and
 * hiding, a knock held over two frames counting once, AudioChange's clip settings, and the firing
 * angles ThrowSimulation picks for each named range of BallPath values.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace homerun.Tests
{
    /// <summary>The rules of the game's own classes that the pitcher and the batter rest on.</summary>
    public class ClassTests : GameTest
    {
        [Fact]
        public void PitchedBallReachesItsEndAndHides()
        {
            Ball_PathMove path = Ball.GetComponent<Ball_PathMove>();
            Pitcher.Pitcher.Play("Ball_Throw2");
            // Play does not show the ball at once, so frames run until it appears and the flight
            // time is measured from the release.
            while (!Ball.active)
                Engine.Frame();
            float flyTime = path.PitchTypeFlyTime[(int)Pitcher.NowPitchType];
            Assert.True(path.bMove);

            // At 60 frames a second, a one-second flight waits 57 frames here and 6 more below, so
            // the ball must still fly just before its time and be hidden just after it.
            Wait(flyTime - 0.05f);
            Assert.True(Ball.active);
            Wait(0.1f);
            Assert.False(path.bMove);
            Assert.False(Ball.active);
            Assert.Equal(0, Vector3.Distance(path.EndPoint.position, Ball.transform.position), 3);
        }

        [Fact]
        public void OneKnockIsOneTapForBatterAndPitcher()
        {
            Find("Player").active = true;
            Animation batter = Get<Animation>("Batter");
            Ball.active = true;
            Ball.transform.position = Pitcher.hitTarget.position + new Vector3(0.1f, 0, 0);
            Input.acceleration = new Vector3(0, -1, 3);
            Engine.Frame();
            Assert.True(batter["hit"].enabled);
            Assert.Equal(1, Pitcher.NowScore.HomeRun);

            // The jump back on the next frame is the same knock.
            batter.Play("idle");
            // Input.acceleration is not set again, so this frame reads the same knock on a shown
            // ball; hit not replaying and TotalCount staying at 1 show it is not counted twice.
            Ball.active = true;
            Engine.Frame();
            Assert.False(batter["hit"].enabled);
            Assert.Equal(1, Pitcher.NowScore.TotalCount);
        }

        [Fact]
        public void AudioChangePlaysTheClipAsAsked()
        {
            AudioSource source = Get<AudioSource>("_AudioEffectController");
            Pitcher._AudioEffectController.AudioChange(1, true, 0.5f);
            Assert.Equal("Foul", source.clip.name);
            Assert.True(source.loop);
            Assert.Equal(0.5f, source.volume);
            Assert.True(source.isPlaying);
        }

        [Theory]
        [InlineData(BallPath.HOMERUN0, BallPath.HOMERUN4, "HOMERUN", 35)]
        [InlineData(BallPath.HIT0, BallPath.HIT4, "HIT", 20)]
        [InlineData(BallPath.FOUL0, BallPath.FOUL3, "FOUL", 35)]
        public void EachPitcherRangeGivesPathsOfItsKind(BallPath from, BallPath to, string kind, int lowestAngle)
        {
            Find("goHomeRunBall").active = true;
            ThrowSimulation simulation = Get<ThrowSimulation>("goHomeRunBall");
            // The upper value is left out, so HOMERUN0 to HOMERUN3 are tried, and each must give
            // an angle from lowestAngle to nine above it, 35 to 44 for home runs.
            for (BallPath path = from; path < to; path++)
            {
                Assert.StartsWith(kind, path.ToString());
                simulation.BallThrowing(path);
                Assert.InRange(simulation.firingAngle, lowestAngle, lowestAngle + 9);
            }
        }
    }
}
