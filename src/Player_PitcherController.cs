/*
 * Throws pitches on a timer during a stage and releases the ball at a fixed point of the pitcher's
 * throw animation. A tap is graded by the ball's distance from hitTarget as a home run, hit or
 * foul, and each grade updates NowScore and starts a scripted flight on goHomeRunBall.
 * GUIController reads NowScore to end stages and resets it through NowScoreInit. The pitch loop
 * runs on bBallThowing: Update starts WaitAndPlay when the flag is set during a stage, and
 * WaitAndPlay sets it again after each throw.
 */
using UnityEngine;
using System.Collections;

namespace homerun
{
    public class Player_PitcherController : MonoBehaviour
    {
        public float[] PitchTypeFlyTime;

        public AudioController _AudioEffectController;
        public AudioController _AudioAudienceController;

        public Ball_PathMove BP;
        public Animation Pitcher;
        public Animation Batter;
        public GameObject goBall;
        public GameObject goHomeRunBall;

        /// <summary>
        /// Indexed by HomeRunNumber (0, 1 or 2), so it needs at least three entries.
        /// </summary>
        public TextureSqeuncer[] ImageEffect;
        /// <summary>
        /// Seconds since the ball was released, and PlaneHitTest logs it. PathMoveEnd stops the
        /// count but leaves the last value here.
        /// </summary>
        public float BallMoveTime;
        bool HomeRun;
        bool bEffectAni;
        float BatMoveTimeStart;

        /// <summary>
        /// 0 for a home run, 1 for a hit and 2 for a foul. It picks the image effect and the flight
        /// path range in BallThrowing.
        /// </summary>
        int HomeRunNumber;

        float[] PitchTypeTime;
        float[] BatterSwingTime;

        bool bRealTimeBallMove;
        float RealTimeBallMove;
        float Timee;
        float per;
        public bool ballMove;
        public Transform hitTarget;

        public GUIController _GUIController;
        public int ballThrowingCount;

        public enum PitchType
        {
            FF,
            CV,
            TF,
            SL
        };
        public PitchType NowPitchType = PitchType.CV;
        /// <summary>
        /// Set by GUIController to arm pitching and cleared by Update as soon as a WaitAndPlay is
        /// started, so only one wait runs at a time.
        /// </summary>
        public bool bBallThowing=true;

        /// <summary>
        /// Each Add method raises its own counter and TotalCount, so TotalCount is HomeRun + Foul +
        /// Hit. Taps that miss all three ranges are not counted.
        /// </summary>
        public class Score
        {
            public int HomeRun;
            public int Foul;
            public int Hit;
            public int TotalCount;
            public Score(int _HomeRun, int _Foul, int _Hit, int _TotalCount)
            {
                HomeRun = _HomeRun;
                Foul = _Foul;
                Hit = _Hit;
                TotalCount = _TotalCount;
            }

            public void HomeRunAdd()
            {
                HomeRun++;
                TotalCount++;
            }
            public void FoulAdd()
            {
                Foul++;
                TotalCount++;
            }
            public void HitAdd()
            {
                Hit++;
                TotalCount++;
            }

        }

        public Score NowScore;


        void Awake()
        {
            Application.targetFrameRate = 60;
        }

        void Start()
        {
            // Both arrays are indexed by PitchType cast to int, giving slots 0 to 3 for FF, CV, TF
            // and SL.
            PitchTypeTime = new float[4];
            BatterSwingTime = new float[4];

            BatterSwingTime[(int)PitchType.FF] = 0.28f;
            BatterSwingTime[(int)PitchType.CV] = 0.28f;
            BatterSwingTime[(int)PitchType.TF] = 0.28f;
            BatterSwingTime[(int)PitchType.SL] = 0.28f;

            PitchTypeTime[(int)PitchType.FF] = 1.08f;
            PitchTypeTime[(int)PitchType.CV] = 1.33f;
            PitchTypeTime[(int)PitchType.TF] = 1.16f;
            PitchTypeTime[(int)PitchType.SL] = 1.25f;

            // Integer Random.Range excludes its upper bound, so 0 to 3 covers all four pitch
            // types.
            NowPitchType = (PitchType)Random.Range(0, 4);
            NowScore = new Score(0, 0, 0, 0);

        }

        Vector3 BallStartPos = new Vector3(-0.13250488f, 1.837029f, -19.04515f);

        /// <summary>
        /// Throws only if a stage is still running after the 4 s wait, and sets bBallThowing again
        /// so Update schedules the next pitch. This keeps pitches about four seconds apart.
        /// </summary>
        IEnumerator WaitAndPlay(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);

            // Stage states come after MissionAllClear, so pitches are thrown only during a stage.
            if (_GUIController.NowGameState > GUIController.GameState.MissionAllClear)
            {
                Pitcher.Play("Ball_Throw2");
                NowPitchType = (PitchType)Random.Range(0, 4);
                ballMove = true;
                ballThrowingCount++;
                bBallThowing=true;
            }

        }

        /// <summary>
        /// Ends the pitched ball's path, hides it, and sends goHomeRunBall on a random path from
        /// the range for HomeRunNumber. PathMoveEnd stops the travel-time count.
        /// </summary>
        void BallThrowing()
        {
            ImageEffect[HomeRunNumber].AnimationStart(30);
            goHomeRunBall.active = true;
            switch (HomeRunNumber)
            {
                case 0:
                    BP.bMove = false;
                    goBall.active = false;
                    // Integer Random.Range excludes its upper bound, so the path is one of the
                    // values from the first named member up to, but not including, the second.
                    goHomeRunBall.GetComponent<ThrowSimulation>().BallThrowing((BallPath)Random.Range((int)BallPath.HOMERUN0, (int)BallPath.HOMERUN4));
                    PathMoveEnd();
                    break;
                case 1:
                    BP.bMove = false;
                    goBall.active = false;
                    goHomeRunBall.GetComponent<ThrowSimulation>().BallThrowing((BallPath)Random.Range((int)BallPath.HIT0, (int)BallPath.HIT4));
                    PathMoveEnd();
                    break;
                case 2:
                    BP.bMove = false;
                    goBall.active = false;
                    goHomeRunBall.GetComponent<ThrowSimulation>().BallThrowing((BallPath)Random.Range((int)BallPath.FOUL0, (int)BallPath.FOUL3));
                    PathMoveEnd();
                    break;
            }
        }

        void Update()
        {

            // Keeps only the fractional part of normalizedTime, so 2.54 becomes 0.54 and the
            // release point is found on every loop of the clip.
            float animationTime = (Pitcher["Ball_Throw2"].normalizedTime - (int)Pitcher["Ball_Throw2"].normalizedTime);

            if (bRealTimeBallMove)
                BallMoveTime = RealTimeBallMove += Time.smoothDeltaTime;


            // The ball is released when the clip is within 0.01 of 54 percent, and it is skipped
            // while BP.bMove is set.
            if (Mathf.Abs(0.54f - animationTime) < 0.01f)
            {
                if (!BP.bMove)
                {
                    Debug.Log("Pitcher Ball Throwing");

                    goBall.active = true;
                    goBall.transform.position = BallStartPos;
                    BP.StartBallMove((int)NowPitchType);
                    RealTimeBallMove = 0;
                    bRealTimeBallMove = true;
                }
            }

            // A tap counts only while the pitched ball is active, whether it comes from a touch or
            // from SensorReader.
            if ((Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began && goBall.active) || SensorReader.IsSingleTapped() && goBall.active)
            {
                float hittingDistance = Vector3.Distance(hitTarget.position, goBall.transform.position);

                // Both ends of each range are exclusive, so a distance of exactly 0, 0.3 or 0.6,
                // or of 0.9 or more, gives no grade. For example, 0.45 counts as a hit.
                if (hittingDistance < 0.3f && hittingDistance > 0.0f)
                {
                    HomeRunNumber = 0;
                    Debug.Log("HomeRun");
                    NowScore.HomeRunAdd();
                    BallThrowing();
                    goHomeRunBall.transform.position = new Vector3(-0.002041399f, 0.7344722f, -26.39481f); 
                    // Starts a short slow-motion effect after 0.1 s and plays audience sound 2
                    // half a second later.
                    StartCoroutine(TimeDelayAni(0.1f));
                    _AudioEffectController.AudioChange(0, false, 1.0f);
                    StartCoroutine(TimeDelayAudioAudience(0.5f, 2));

                }
                else if (hittingDistance < 0.6f && hittingDistance > 0.3f)
                {
                    HomeRunNumber = 1;
                    NowScore.HitAdd();
                    goHomeRunBall.transform.position = new Vector3(-0.002041399f, 0.7344722f, -26.39481f);
                    BallThrowing();
                    _AudioEffectController.AudioChange(0, false, 1.0f);


                }
                else if (hittingDistance < 0.9f && hittingDistance > 0.6f)
                {

                    HomeRunNumber = 2;
                    NowScore.FoulAdd();
                    goHomeRunBall.transform.position = new Vector3(-0.002041399f, 0.7344722f, -26.39481f);
                    BallThrowing();
                    _AudioEffectController.AudioChange(1, false, 1.0f);
                    StartCoroutine(TimeDelayAudioAudience(0.5f, 0));


                }
            }
            
            
            
            // Only stage states compare greater than MissionAllClear, so no pitching is scheduled
            // on menus or result screens.
            if (bBallThowing && _GUIController.NowGameState > GUIController.GameState.MissionAllClear)
            {
                StartCoroutine(WaitAndPlay(4.0f));
                bBallThowing = false;
                Debug.Log("Pitcher Ball Throwing Animation Start");
            }

        }

        void PathMoveEnd()
        {
            Debug.Log("PathMoveEnd");
            bRealTimeBallMove = false;
            RealTimeBallMove = 0;
        }
        void HomeRunMoveEnd()
        {
            Debug.Log("HomeRunMoveEnd");
        }

        //GameStart
	public void GameStart()
	{
            
	}

	/// <summary>
	/// Replaces the score with a new zeroed object instead of clearing the existing counters.
	/// </summary>
	public void NowScoreInit()
	{
            NowScore = new Score(0,0,0,0);
        }

	public void PitcherAnimationInit()
	{
            Pitcher.Play("Idle");
	}

        IEnumerator TimeStop(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            Debug.Log("Time Stop");
            Time.timeScale = 1.0f;
        }

        /// <summary>
        /// After 0.1 s it slows time to 0.05. TimeStop waits 0.5 × 0.05 = 0.025 scaled seconds,
        /// which is 0.5 real seconds because WaitForSeconds uses scaled time, and then restores
        /// normal speed.
        /// </summary>
        IEnumerator TimeDelayAni(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            Time.timeScale = 0.05f;
            StartCoroutine(TimeStop(0.5f * Time.timeScale));
        }

        /// <summary>
        /// Plays an audience clip after a delay: index 2 follows a home run and index 0 a foul.
        /// </summary>
        IEnumerator TimeDelayAudioAudience(float waitTime, int index)
        {
            yield return new WaitForSeconds(waitTime);
            _AudioAudienceController.AudioChange(index, false, 1.0f);
        }
    }
}
