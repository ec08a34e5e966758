/*
 * Plays the game through the GameTest helpers: gazing through the intro and side choice, the
 * pitcher's four-second rhythm, and the distance bands at which a tap or a knock scores a home
 * run, hit or foul. It then covers the result screen and its Next, Retry, Main and Exit choices,
 * and tests TextLoader, TextureSqeuncer, ThrowSimulation and a few scene components on their own.
 * Time moves only by whole frames, with Wait counting 60 to a second, so each timing is checked
 * just before and just after it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using State = homerun.GUIController.GameState;

namespace homerun.Tests
{
    /// <summary>One test a job of the game, then the rules those jobs rest on.</summary>
    public class JobTests : GameTest
    {
        /// <summary>
        /// Lists the text of every TextMesh on the object and under it, its own first and then each
        /// child's subtree in order, so the expected arrays follow the scene's order.
        /// </summary>
        static string[] Texts(string name) { return Find(name).GetComponentsInChildren<TextMesh>().Select(t => t.text).ToArray(); }
        /// <summary>
        /// Reads the shared material's texture, which is the frame the effect shows now.
        /// </summary>
        static Texture EffectFrame(string effect) { return Get<MeshRenderer>(effect).sharedMaterial.mainTexture; }
        static AudioSource Sound(string name) { return Get<AudioSource>(name); }

        /// <summary>
        /// A complete run opens with a home run at 0.3 and an incomplete one with a hit at 0.6. The
        /// second swing, a foul at 0.9, ends stage 1, and 5.1 s passes the five seconds before the
        /// result screen shows.
        /// </summary>
        static void ShowResult(bool complete)
        {
            StartStage("R");
            Swing(complete ? 0.3f : 0.6f);
            Swing(0.9f);
            Wait(5.1f);
        }

        [Fact]
        public void GazingAtStartForASecondStartsTheIntro()
        {
            // 1.05 s is 63 frames, three past the one-second gaze; StartText hides at once, and
            // the side choice comes between one and three seconds later.
            Gaze("StartText", 1.05f);
            Assert.False(Find("StartText").activeSelf);
            Wait(1);
            Assert.Equal(State.Intro, Gui.NowGameState);
            Assert.False(Find("BatterSelectText_L").activeSelf);
            Wait(2);
            Assert.Equal(State.BatterSelect, Gui.NowGameState);
            Assert.True(Find("BatterSelectText_L").activeSelf && Find("BatterSelectText_R").activeSelf);
            // By the side choice the camera sits at (0, 1.6, -30) and the intro text has faded to
            // alpha 0.
            Assert.Equal(new Vector3(0, 1.6f, -30), Find("GVRCamera").transform.position);
            Assert.Equal(0, Get<MeshRenderer>("IntroText").material.color.a);
        }

        [Fact]
        public void AGazeThatMovesOffBeforeASecondStartsNothing()
        {
            // This makes 36 frames, then 3 on HitPlane, then 36 more: 72 frames on StartText in
            // all but never 60 in a row, so the gaze timer must restart when the gaze leaves.
            Gaze("StartText", 0.6f);
            Gaze("HitPlane", 0.05f);
            Gaze("StartText", 0.6f);
            Assert.True(Find("StartText").activeSelf);
            Assert.Equal(State.Intro, Gui.NowGameState);
        }

        [Fact]
        public void GazingAtASideForASecondPicksIt()
        {
            Gaze("StartText", 1.05f);
            Wait(3);
            Gaze("BatterSelectMesh_L", 1.05f);
            Assert.True(Find("Player").activeSelf);
            // Side L puts the batter at BatterRightTrans in the L wear. Side R, which ShowResult
            // picks, puts it at BatterLeftTrans, as the Retry test checks.
            Assert.Equal(Gui.BatterRightTrans.position, Find("Batter").transform.position);
            Assert.Equal("BatterWearL", Get<MeshRenderer>("BatterWear").material.mainTexture.name);
            Assert.True(Get<Animation>("Batter")["WalkIn"].enabled);
            Assert.False(Find("target").activeSelf);
            Assert.Equal("Stage", Sound("_AudioController").clip.name);
            Assert.True(Sound("_AudioController").loop);

            // The stage begins between 2.4 and 3 s after the pick; by then the side-choice text
            // has shrunk to zero and the chosen side's stage info is at full size.
            Wait(2.4f);
            Assert.Equal(State.BatterSelect, Gui.NowGameState);
            Wait(0.6f);
            Assert.Equal(State.Stage1, Gui.NowGameState);
            Assert.Equal(Vector3.zero, Find("BatterSelectText_L").transform.localScale);
            Assert.Equal(Vector3.one, Find("StageInfo_L").transform.localScale);
            // Only the chosen side's board is filled, with mission, stage number and score; the
            // other side's three texts stay empty.
            Assert.Equal(new[] { "Mission : 1", "1", "Score : 0/2" }, Texts("StageInfo_L"));
            Assert.Equal(new[] { "", "", "" }, Texts("StageInfo_R"));
        }

        [Fact]
        public void InAStageThePitcherThrowsEveryFourSecondsAndTheBallPassesHitTarget()
        {
            StartStage("R");
            // A release is the frame on which the ball turns active. Its Time.time is recorded,
            // and the throw animation must then be 53 to 56 percent through.
            float[] releases = new float[0];
            bool passed = false;
            for (int i = 0; i < 60 * 10; i++)
            {
                bool wasActive = Ball.active;
                Engine.Frame();
                if (Ball.active && !wasActive)
                {
                    releases = releases.Append(Time.time).ToArray();
                    Assert.InRange(Pitcher.Pitcher["Ball_Throw2"].normalizedTime, 0.53f, 0.56f);
                }
                passed |= Ball.active && Ball.transform.position.z < Pitcher.hitTarget.position.z;
            }
            // Ten seconds hold exactly two throws, four seconds apart to one decimal, and the
            // shown ball is seen at least once at a smaller z than hitTarget.
            Assert.Equal(2, releases.Length);
            Assert.Equal(4, releases[1] - releases[0], 1);
            Assert.True(passed);
        }

        [Fact]
        public void NoThrowOutsideAStage()
        {
            Gaze("StartText", 1.05f);
            // Eight seconds on the intro and the side choice without picking a side must leave the
            // pitcher idle.
            Wait(8);
            Assert.Equal(0, Pitcher.ballThrowingCount);
            Assert.False(Pitcher.Pitcher.isPlaying);
        }

        [Fact]
        public void ATapUnderThreeTenthsIsAHomeRun()
        {
            StartStage("R");
            Swing(0.3f);
            // Within 0.3 is a home run: the pitched ball hides and goHomeRunBall takes over, with
            // the first HomeRun frame and the Hit sound.
            Assert.Equal(1, Pitcher.NowScore.HomeRun);
            Assert.True(Get<Animation>("Batter")["hit"].enabled);
            Assert.False(Ball.active);
            Assert.True(Find("goHomeRunBall").activeSelf);
            Assert.Equal("HomeRun0000", EffectFrame("HomeRunEffect").name);
            Assert.Equal("Hit", Sound("_AudioEffectController").clip.name);
            // 0.2 s after the swing the game runs at 0.05 speed, and 1.2 s after it the speed is
            // back to 1 with the crowd cheering.
            Wait(0.2f);
            Assert.Equal(0.05f, Time.timeScale);
            Wait(1);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal("Cheer", Sound("_AudioAudienceController").clip.name);
            Assert.True(Sound("_AudioAudienceController").isPlaying);
        }

        [Theory]
        [InlineData(0.6f, "Hit")]
        [InlineData(0.9f, "Foul")]
        [InlineData(100f, null)]
        public void ATapFartherOutIsAHitAFoulOrNothing(float within, string kind)
        {
            // 100 taps as soon as the ball is in play, outside every band, so the swing plays but
            // nothing scores and the pitched ball stays shown.
            StartStage("R");
            Swing(within);
            Assert.True(Get<Animation>("Batter")["hit"].enabled);
            Assert.Equal(kind == "Hit" ? 1 : 0, Pitcher.NowScore.Hit);
            Assert.Equal(kind == "Foul" ? 1 : 0, Pitcher.NowScore.Foul);
            Assert.Equal(0, Pitcher.NowScore.HomeRun);
            Assert.Equal(kind != null, Find("goHomeRunBall").activeSelf);
            Assert.Equal(kind == null, Ball.active);
            if (kind != null)
            {
                Assert.Equal(kind + "0000", EffectFrame(kind + "Effect").name);
                Assert.Equal(kind, Sound("_AudioEffectController").clip.name);
            }
            Wait(0.6f);
            // 0.6 s later, only a foul has the audience sound playing.
            Assert.Equal(kind == "Foul", Sound("_AudioAudienceController").isPlaying);
        }

        [Fact]
        public void AKnockDoesWhatATapDoes()
        {
            StartStage("R");
            Swing(0.3f, knock: true);
            Assert.Equal(1, Pitcher.NowScore.HomeRun);
            Assert.True(Get<Animation>("Batter")["hit"].enabled);
        }

        [Fact]
        public void EnoughHomeRunsCompleteTheStageAndTheResultShowsFiveSecondsLater()
        {
            StartStage("R");
            Swing(0.3f);
            // One home run leaves stage 1 going; the next pitch, a hit, ends it as a success.
            Assert.Equal(State.Stage1, Gui.NowGameState);
            Swing(0.6f);
            Assert.Equal(State.MissionComplete, Gui.NowGameState);
            // The result screen appears between 4.9 and 5.1 s after the stage ends.
            Wait(4.9f);
            Assert.False(Find("NextText").activeSelf);
            Wait(0.2f);
            Assert.True(Find("NextText").activeSelf);
            Assert.False(Find("RetryText").activeSelf);
            // GameClearMat[1] marks a success and GameClearMat[0] a failure. By now the score is
            // reset, the player is hidden and the Result music is on.
            Assert.Equal("1/2", Get<TextMesh>("HomerunNum").text);
            Assert.Same(Gui.GameClearMat[1], Get<MeshRenderer>("GameClear").sharedMaterial);
            Assert.Equal(0, Pitcher.NowScore.TotalCount);
            Assert.False(Find("Player").activeSelf);
            Assert.Equal("Result", Sound("_AudioController").clip.name);
        }

        [Fact]
        public void TooFewHomeRunsFailTheStage()
        {
            ShowResult(complete: false);
            Assert.Equal(State.MissionFail, Gui.NowGameState);
            Assert.True(Find("RetryText").activeSelf && Find("ExitText").activeSelf && Find("MainText").activeSelf);
            Assert.False(Find("NextText").activeSelf);
            Assert.Equal("0/2", Get<TextMesh>("HomerunNum").text);
            Assert.Same(Gui.GameClearMat[0], Get<MeshRenderer>("GameClear").sharedMaterial);
        }

        [Theory]
        [InlineData("CompleteText")]
        [InlineData("ExitText")]
        public void ClearingStageTenShowsTheAllClearScreenWhereMainAndExitWork(string menu)
        {
            // Stage 10's settings sit at index 9, and one ball needing one home run lets a single
            // swing finish the last stage.
            Gui.NowStage = 10;
            Gui.StageBallCount[9] = 1;
            Gui.StageMissionNumber[9] = 1;
            StartStage("R");
            Assert.Equal(State.Stage10, Gui.NowGameState);
            Swing(0.3f);
            Assert.Equal(State.MissionAllClear, Gui.NowGameState);
            // 5.6 s later, the all-clear screen offers CompleteText and ExitText instead of
            // NextText.
            Wait(5.6f);
            Assert.True(Find("CompleteText").activeSelf && Find("ExitText").activeSelf);
            Assert.False(Find("NextText").activeSelf);

            Gaze(menu, 1.05f);
            // Only ExitText asks to quit. CompleteText restarts at stage 1, and 1.6 s later the
            // side-choice text is back at full scale.
            Assert.Equal(menu == "ExitText", Engine.QuitRequested);
            if (menu == "CompleteText")
            {
                Assert.Equal(1, Gui.NowStage);
                Wait(1.6f);
                Assert.Equal(Vector3.one, Find("BatterSelectText_L").transform.localScale);
            }
        }

        [Fact]
        public void NextGoesToTheNextStage()
        {
            ShowResult(complete: true);
            Gaze("NextText", 1.05f);
            Assert.Equal(State.Stage2, Gui.NowGameState);
            Assert.False(Find("NextText").activeSelf);
            Assert.True(Find("Player").activeSelf);
            Assert.Equal("Stage", Sound("_AudioController").clip.name);
            // 2.1 s after Next, the R board shows stage 2 with the score back at 0/2.
            Wait(2.1f);
            Assert.Equal(new[] { "Mission : 1", "2", "Score : 0/2" }, Texts("StageInfo_R"));
        }

        [Fact]
        public void RetryReplaysTheStageOnTheSameSide()
        {
            ShowResult(complete: false);
            Gaze("RetryText", 1.05f);
            // Retry hides all three menu texts at once and puts the batter back on the R side's
            // spot, BatterLeftTrans; stage 1 runs again within two seconds.
            Assert.False(Find("RetryText").activeSelf || Find("MainText").activeSelf || Find("ExitText").activeSelf);
            Assert.Equal(Gui.BatterLeftTrans.position, Find("Batter").transform.position);
            Wait(2);
            Assert.Equal(State.Stage1, Gui.NowGameState);
        }

        [Fact]
        public void MainReturnsToTheSideChoiceAtStageOne()
        {
            ShowResult(complete: false);
            Gaze("MainText", 1.05f);
            Assert.Equal(State.BatterSelect, Gui.NowGameState);
            Wait(1.6f);
            Assert.Equal(Vector3.one, Find("BatterSelectText_L").transform.localScale);
            // After Main the side choice works again from the start, and L once more puts the
            // batter at BatterRightTrans.
            Gaze("BatterSelectMesh_L", 1.05f);
            Assert.True(Find("Player").activeSelf);
            Assert.Equal(Gui.BatterRightTrans.position, Find("Batter").transform.position);
        }

        [Fact]
        public void ExitQuits()
        {
            ShowResult(complete: false);
            Gaze("ExitText", 1.05f);
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void ThrowSimulationLandsTheHitBallNearItsTargetAndHidesIt()
        {
            GameObject ball = Find("goHomeRunBall");
            ball.active = true;
            ThrowSimulation simulation = ball.GetComponent<ThrowSimulation>();
            simulation.BallThrowing(BallPath.HIT2);
            // The landing target is chosen within 10 units of the HIT2 marker in x and z. Ten
            // seconds later the ball is hidden and its projectile lies within one unit of the
            // target.
            Assert.InRange(simulation.Target.x - Find("HIT2").transform.position.x, -10, 10);
            Assert.InRange(simulation.Target.z - Find("HIT2").transform.position.z, -10, 10);
            Wait(10);
            Assert.False(ball.activeSelf);
            Assert.InRange(Vector3.Distance(simulation.Projectile.position, simulation.Target), 0, 1);
        }

        [Fact]
        public void TextureSequencerLoadsItsFramesAndPlaysThemAtTheRateAsked()
        {
            TextureSqeuncer effect = Get<TextureSqeuncer>("HitEffect");
            // Four frames, Hit0000 to Hit0003, are loaded in order.
            Assert.Equal(new[] { "Hit0000", "Hit0001", "Hit0002", "Hit0003" }, effect.tex.Select(t => t.name));
            effect.AnimationStart(30);
            // At 60 frames a second, a rate of 30 shows each texture for two frames. Frame 5, for
            // example, shows 5 / 2 = 2, which is Hit0002, and after eight frames the index has
            // wrapped to 0.
            for (int frame = 0; frame < 8; frame++)
            {
                Assert.Equal("Hit" + (frame / 2).ToString("0000"), EffectFrame("HitEffect").name);
                Engine.Frame();
            }
            Assert.Equal(0, effect.index);
        }

        [Theory]
        [InlineData(42, "0042")]
        [InlineData(12345, "12345")]
        public void GetNumStringPadsToTheSizeAndNoFurther(int number, string expected)
        {
            // Leading zeros pad the number to a size of 4, so 42 gives 0042, and a longer number
            // such as 12345 keeps all its digits.
            Assert.Equal(expected, Get<TextureSqeuncer>("HitEffect").GetNumString(number, 4));
        }

        [Fact]
        public void TextLoaderReplaysItsPathOnceOnePointAPhysicsStep()
        {
            TextLoader loader = Get<TextLoader>("TextLoader");
            // PhysicsSteps counts FixedUpdate calls. After each frame the loader's index must
            // equal the steps so far, stopping at Length, and Target must sit on the last point
            // reached; after 60 frames the replay must have ended.
            PhysicsSteps steps = new GameObject("Steps").AddComponent<PhysicsSteps>();
            for (int i = 0; i < 60; i++)
            {
                Engine.Frame();
                int index = Math.Min(steps.count, loader.Length);
                Assert.Equal(index, loader.index);
                if (index > 0)
                    Assert.Equal(loader.path[index - 1], loader.Target.position);
            }
            Assert.False(loader.startAni);
        }

        [Fact]
        public void TextLoaderThrowsOnAShortLine()
        {
            TextLoader loader = new GameObject("Short").AddComponent<TextLoader>();
            // A line with a name and only two numbers lacks the third coordinate, and the test
            // expects the IndexOutOfRangeException to come out of Engine.Frame.
            loader.txt = new TextAsset { text = "p0\t1\t2" };
            Assert.Throws<IndexOutOfRangeException>(() => Engine.Frame());
        }

        [Fact]
        public void TextLoaderSkipsTheEmptyLastLineAndReadsDotsUnderACommaLocale()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting uses a comma for decimals, yet 1.5 and -3.25 must still be read as
            // dot decimals, and the trailing newline must not add a second, empty point.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                TextLoader loader = new GameObject("Trailing").AddComponent<TextLoader>();
                loader.txt = new TextAsset { text = "p0\t1.5\t2\t-3.25\n" };
                loader.Target = loader.transform;
                Engine.Frame();
                Assert.Equal(1, loader.Length);
                Assert.Equal(new Vector3(1.5f, 2f, -3.25f), loader.path[0]);
            }
            finally
            {
                // The culture is restored even when an assert fails, since the tests run one after
                // another in the same process.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RotateSpinsADegreeAFrame()
        {
            Wait(1);
            // The constructor's first frame plus the 60 here make 61 frames, so turning one degree
            // a frame reads as 61 degrees about y.
            Assert.Equal(61, Find("Windmill").transform.rotation.eulerAngles.y, 1);
        }

        [Fact]
        public void RenderQueueCheckKeepsTheRenderQueue()
        {
            MeshRenderer board = Get<MeshRenderer>("Scoreboard");
            // A queue set to 2000 is back at 3000 after one frame.
            board.material.renderQueue = 2000;
            Engine.Frame();
            Assert.Equal(3000, board.material.renderQueue);
        }

        [Fact]
        public void PlaneHitTestLogsTheBallMoveTimeWhenTheBallCrossesIt()
        {
            // Console output is captured for three seconds of the pitch and restored in finally,
            // so a failing wait does not leave later tests writing into this StringWriter.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Pitcher.Pitcher.Play("Ball_Throw2");
                Wait(3);
            }
            finally
            {
                Console.SetOut(console);
            }
            float flyTime = Ball.GetComponent<Ball_PathMove>().PitchTypeFlyTime[(int)Pitcher.NowPitchType];
            // Exactly one line may carry the prefix. The prefix is 25 characters long, so
            // Substring(25) leaves the logged time, which is parsed in the current culture.
            string line = log.ToString().Split('\n').Single(l => l.StartsWith("bat collision Untagged : "));
            // The plane is crossed in the last quarter of the ball's flight time.
            Assert.InRange(float.Parse(line.Substring(25)), 0.75f * flyTime, flyTime);
        }

        [Fact]
        public void NoSleepKeepsTheScreenAwake()
        {
            // -1 is the value of Unity's SleepTimeout.NeverSleep.
            Assert.Equal(-1, Screen.sleepTimeout);
        }

        [Theory]
        [InlineData(0f)]
        [InlineData(0.3f)]
        [InlineData(0.6f)]
        [InlineData(0.9f)]
        public void ATapAtABandsEdgeScoresNothing(float distance)
        {
            // With hitTarget at the origin, the ball sits exactly on the target or exactly on a
            // band's edge, and a tap there must score nothing.
            Pitcher.hitTarget.position = Vector3.zero;
            Ball.active = true;
            Ball.transform.position = new Vector3(distance, 0, 0);
            Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
            Engine.Frame();
            Assert.Equal(0, Pitcher.NowScore.TotalCount);
        }
    }
}
