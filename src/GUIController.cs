/*
 * Runs the game's gaze-driven menus and stage flow as a state machine over GameState. Each frame,
 * a ray from the centre of ViewCamra finds the menu text being looked at, and keeping it on one
 * item for a second commits the choice. The intro plays camera tweens, then TextDisplay opens
 * batter-side selection, and after a side is chosen GameStart switches into the stage state for
 * NowStage. During a stage the score held by Player_PitcherController is checked against the
 * per-stage arrays, and NextStage then shows a result screen whose items lead to InitGameStage,
 * TextDisplay or quitting. Update and these coroutines share NowStage, positionLR, aimTime and
 * selectMenu.
 */
using UnityEngine;
using System.Collections;

namespace homerun
    {
    public class GUIController : MonoBehaviour {
	
        /// <summary>
        /// Gets AudioChange calls with index 1 whenever play starts or restarts, and index 2 when
        /// NextStage shows the result screen.
        /// </summary>
        public AudioController _AudioController;
        // Game Frame Contorl
        public enum GameState
        {
            Intro = 00,
            BatterSelect,

            MissionComplete,
            MissionFail,
            MissionAllClear,

            /// <summary>
            /// Adding or reordering states above this point shifts the stage values and breaks the
            /// NowStage + 4 casts here and the MissionAllClear checks in Player_PitcherController.
            /// </summary>
            Stage1,
            Stage2,
            Stage3,
            Stage4,
            Stage5,
            Stage6,
            Stage7,
            Stage8,
            Stage9,
            Stage10,
        }

        // Intro Game Object
        public GUIController.GameState NowGameState;
        /// <summary>
        /// Holds the PathMove and RotMove iTween events played when Start is chosen, and the "time"
        /// value of PathMove decides how long the intro waits before batter selection opens.
        /// </summary>
        public GameObject GVRCamera;
        public GameObject IntroText;
        /// <summary>
        /// Each side label carries its own BatterSelectShow and BatterSelectHide iTween events, so
        /// both labels are shown and hidden together.
        /// </summary>
        public GameObject BatterSelectText;
        public GameObject BatterSelectText_L;
        public GameObject BatterSelectText_R;
        public GameObject GameStage;
        public GameObject GameClear;
        public GameObject Player;
        public GameObject Batter;
        public GameObject BatterWear;
        /// <summary>
        /// Choosing RIGHT applies BatterWearR to the outfit and choosing LEFT applies BatterWearL.
        /// </summary>
        public Texture BatterWearL;
        public Texture BatterWearR;
        private Animation BatterAnimation;
        /// <summary>
        /// The chosen side maps to the opposite transform: RIGHT places the batter at
        /// BatterLeftTrans and LEFT at BatterRightTrans, and InitGameStage repeats this from
        /// positionLR.
        /// </summary>
        public Transform BatterLeftTrans;
        public Transform BatterRightTrans;
        public Animator CameraAni;
        public Player_PitcherController _Player_PicherController;
        public GameObject MissionComplete;
        /// <summary>
        /// Only the panel picked by positionLR gets live text and the GameStageShow tween, but
        /// NextStage hides both.
        /// </summary>
        public GameObject StageInfo;
        public GameObject StageInfo_L;
        public GameObject StageInfo_R;

        // Gameplay Setting
        public int[] StageMissionNumber;
        /// <summary>
        /// This array and StageMissionNumber are read at NowStage - 1, so stages 1 to 10 need ten
        /// entries each. Entry i is how many counted swings end stage i+1, and the matching
        /// StageMissionNumber entry is the home runs needed to pass it.
        /// </summary>
        public int[] StageBallCount;
        /// <summary>
        /// Index 0 is used on the fail screen and index 1 on the complete and all-clear screens.
        /// </summary>
        public Material[] GameClearMat;


        // Text Control Main

        public Camera ViewCamra;
        /// <summary>
        /// Seconds the gaze has stayed on the current item, and reaching 1.0 commits selectMenu.
        /// </summary>
        float aimTime;
        public GameObject StartText;
        public GameObject NextText;
        public GameObject RetryText;
        public GameObject ExitText;
        public GameObject MainText;
        public GameObject CompleteText;
        public GameObject HomerunText;
        public GameObject HomerunNum;
        /// <summary>
        /// Names the item being aimed at, so the time in aimTime always belongs to one item.
        /// </summary>
        enum MENUSEL
        {
            NONE,
            START,

            NEXT,
            RETRY,
            LEFT,
            RIGHT,
            EXIT,
            MAIN,
        }
        private MENUSEL selectMenu;


        /// <summary>
        /// One-based stage number from 1 to 10. Adding 4 gives its GameState value, so 1 gives 5
        /// (Stage1) and 10 gives 14 (Stage10).
        /// </summary>
        public int NowStage = 1;
        /// <summary>
        /// True while side selection accepts gaze input. It is cleared once a side is chosen and
        /// set again by TextDisplay.
        /// </summary>
        private bool positionSet = true;
        /// <summary>
        /// True after RIGHT is chosen and false after LEFT. It picks the StageInfo panel and the
        /// batter transform for later restarts.
        /// </summary>
        private bool positionLR = true;
        /// <summary>
        /// Hidden while a stage is played and shown again by NextStage for the result screen.
        /// </summary>
        public GameObject target;


        // Use this for initialization
        void Start()
        {


            // Cached so that side selection and InitGameStage can play WalkIn, which means Batter
            // must carry an Animation component.
            BatterAnimation = Batter.GetComponent<Animation>();

            aimTime = 0;
            selectMenu = MENUSEL.NONE;


            positionSet = true;
            positionLR = true;

        }

        // Update is called once per frame
        void Update()
        {


            // The ray goes through the viewport centre (0.5, 0.5), so selection follows where the
            // camera points rather than a touch position.
            Ray ray = ViewCamra.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit = new RaycastHit();
            Debug.DrawRay(ray.origin, ray.direction * 100.0f);
            switch (NowGameState)
            {

                case GameState.Intro:
                    if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetButtonDown("Fire1"))
                    {

                    }
                    // Only a hit on some other collider resets the timer. A frame in which the ray
                    // hits nothing leaves aimTime and selectMenu as they were.
                    if (Physics.Raycast(ray, out hit, 100.0f))
                    {
                        if (hit.collider.name == "StartText")
                        {
                            StartText.renderer.material.color = (Color.red);
                            aimTime = aimTime + Time.deltaTime;
                            selectMenu = MENUSEL.START;
                        }
                        else
                        {

                            StartText.renderer.material.color = Color.white;
                            aimTime = 0;
                            selectMenu = MENUSEL.NONE;
                        }
                    }


                    // At 60 fps this takes about 60 frames in a row on StartText.
                    if (aimTime >= 1.0f && selectMenu == MENUSEL.START)
                    {
                        StartText.SetActive(false);

                        iTweenEvent.GetEvent(GVRCamera, "PathMove").Play();
                        iTweenEvent.GetEvent(GVRCamera, "RotMove").Play();
                        iTweenEvent.GetEvent(IntroText, "Alpha").Play();


                        // The wait equals the camera path's tween time, so batter selection
                        // appears as the camera arrives. For example, a 3 s path opens it after 3
                        // s.
                        float waitTime = (float)iTweenEvent.
						GetEvent(GVRCamera, "PathMove").Values["time"];
                        StartCoroutine(TextDisplay(waitTime));


                        // Cleared so that the next state starts counting gaze time from zero.
                        aimTime = 0;
                        selectMenu = MENUSEL.NONE;

                    }

                    break;
                case GameState.BatterSelect:


                    if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetButtonDown("Fire1"))
                    {

                    }

                    if (Input.GetKeyDown(KeyCode.B))
                    {

                    }
                    // Once a side is chosen this gate stays closed, so aiming at the labels does
                    // nothing until TextDisplay reopens it.
                    if (positionSet)
                    {
                        if (Physics.Raycast(ray, out hit, 100.0f))
                        {
                            if (hit.collider.name == "BatterSelectMesh_L")
                            {
                                BatterSelectText_L.renderer.material.color =  (Color.red);
                                BatterSelectText_R.renderer.material.color = (Color.white);
                                aimTime = aimTime + Time.deltaTime;
                                selectMenu = MENUSEL.LEFT;
                            }
                            else if (hit.collider.name == "BatterSelectMesh_R")
                            {
                                BatterSelectText_L.renderer.material.color = Color.white;
                                BatterSelectText_R.renderer.material.color = Color.red;
                                aimTime = aimTime + Time.deltaTime;
                                selectMenu = MENUSEL.RIGHT;
                            }
                            else
                            {

                                BatterSelectText_L.renderer.material.color = Color.white;
                                BatterSelectText_R.renderer.material.color = Color.white;
                                aimTime = 0;
                                selectMenu = MENUSEL.NONE;
                            }
                        }
                    }

                    // selectMenu is not checked here because aimTime is always zeroed together
                    // with setting NONE, so only LEFT or RIGHT can reach 1.0.
                    if (aimTime >= 1.0f)
                    {
                        switch (selectMenu)
                        {
                            case MENUSEL.RIGHT:

                                // The outfit gets BatterWearR, but the batter walks in at
                                // BatterLeftTrans.
                                BatterWear.renderer.material.mainTexture = BatterWearR;

                                BatterSelectText_L.renderer.material.color = Color.white;
                                BatterSelectText_R.renderer.material.color = Color.white;
                                Player.active = true;
                                Batter.transform.position = BatterLeftTrans.position;
                                Batter.transform.localScale=BatterLeftTrans.localScale;
                                BatterAnimation.Play("WalkIn");

                                iTweenEvent.GetEvent(BatterSelectText_L, "BatterSelectHide").Play();
                                // Each label starts its own GameStart after its hide tween time
                                // plus 2 s, so two instances run. For example, with a 1 s tween
                                // the stage state begins 3 s after the choice.
                                StartCoroutine(GameStart((float)(iTweenEvent.GetEvent(BatterSelectText_L, "BatterSelectHide").Values["time"])+2));

                                iTweenEvent.GetEvent(BatterSelectText_R, "BatterSelectHide").Play();

                                StartCoroutine(GameStart((float)(iTweenEvent.GetEvent(BatterSelectText_R, "BatterSelectHide").Values["time"])+2));


                                // Arms the pitch loop in Player_PitcherController, which only
                                // starts throwing once NowGameState is a stage state.
                                _Player_PicherController.bBallThowing = true;
                                _AudioController.AudioChange(1, true, 1.0f);



                                aimTime = 0;
                                selectMenu = MENUSEL.NONE;
                                // Closing positionSet stops further side choices, and positionLR =
                                // true makes StageInfo_R the live panel.
                                positionSet = false;
                                positionLR = true;
                                target.SetActive(false);
                                break;
                            case MENUSEL.LEFT:
                                // Mirrors the RIGHT branch with the left outfit, BatterRightTrans,
                                // and positionLR = false so StageInfo_L is used.
                                BatterWear.renderer.material.mainTexture = BatterWearL;

                                BatterSelectText_L.renderer.material.color = Color.white;
                                BatterSelectText_R.renderer.material.color = Color.white;
                                Player.active = true;
                                Batter.transform.position = BatterRightTrans.position;
                                Batter.transform.localScale = BatterRightTrans.localScale;
                                BatterAnimation.Play("WalkIn");


                                iTweenEvent.GetEvent(BatterSelectText_L, "BatterSelectHide").Play();


                                StartCoroutine(GameStart((float)(iTweenEvent.GetEvent(BatterSelectText_L, "BatterSelectHide").Values["time"])+2));
                                iTweenEvent.GetEvent(BatterSelectText_R, "BatterSelectHide").Play();
                                StartCoroutine(GameStart((float)(iTweenEvent.GetEvent(BatterSelectText_R, "BatterSelectHide").Values["time"])+2));
                                _Player_PicherController.bBallThowing = true;
                                _AudioController.AudioChange(1, true, 1.0f);


                                aimTime = 0;
                                selectMenu = MENUSEL.NONE;
                                positionSet = false;
                                positionLR = false;
                                target.SetActive(false);


                                break;
                        }
                    }
                    break;

                case GameState.MissionComplete:
                    if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetButtonDown("Fire1"))
                    {

                    }
                    if (Physics.Raycast(ray, out hit, 100.0f))
                    {
                        if (hit.collider.name == "NextText")
                        {
                        NextText.renderer.material.color = Color.red;
                            aimTime = aimTime + Time.deltaTime;
                            selectMenu = MENUSEL.NEXT;
                        }
                        else
                        {
                        NextText.renderer.material.color = Color.white;
                            aimTime = 0;
                            selectMenu = MENUSEL.NONE;
                        }
                    }


                    // The Next item is the only way forward from a completed stage.
                    if (aimTime >= 1.0f && selectMenu == MENUSEL.NEXT)
                    {


                        // Hides the result screen items that NextStage showed.
                        HomerunNum.SetActive(false);
                        HomerunText.SetActive(false);
                        NextText.SetActive(false);


                        NowStage++;
					// The cast applies to NowStage and then 4 is added. For example, finishing
					// stage 3 makes NowStage 4, which gives 8 (Stage4). NextStage has already
					// reset the score, so the new stage starts at TotalCount 0.
					NowGameState=(GameState)NowStage+4;

                        GameClear.SetActive(false);

                        _AudioController.AudioChange(1, true, 1.0f);
                        // Starts the walk-in and pitch loop again, and its GameStart sets the same
                        // stage state after 2 s.
                        InitGameStage();


						aimTime=0;
						selectMenu = MENUSEL.NONE;
					Debug.Log("NowGameState : " + NowGameState);
                        target.SetActive(false);

                    }

                    break;

                case GameState.MissionAllClear:
                    if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetButtonDown("Fire1"))
                    {

                    }
                    if (Physics.Raycast(ray, out hit, 100.0f))
                    {
                        // On the all-clear screen CompleteText acts as the MAIN item.
                        if (hit.collider.name == "CompleteText")
                        {
                        CompleteText.renderer.material.color = Color.red;
						ExitText.renderer.material.color = Color.white;


                            aimTime = aimTime + Time.deltaTime;
                            selectMenu = MENUSEL.MAIN;
                        }
                        else if(hit.collider.name == "ExitText")
                        {
                        CompleteText.renderer.material.color = Color.white;
						ExitText.renderer.material.color = Color.red;


							aimTime = aimTime + Time.deltaTime;
							selectMenu = MENUSEL.EXIT;
                        }
                        else
                        {
                        CompleteText.renderer.material.color =Color.white;
						ExitText.renderer.material.color =Color.white;


							aimTime = 0;
                            selectMenu = MENUSEL.NONE;
                        }
                    }


                    if (aimTime >= 1.0f)
                    {
					// MAIN goes back to stage 1 through batter selection, and TextDisplay(1.0f)
					// reopens the side labels a second later.
					if(selectMenu == MENUSEL.MAIN)
					{
						NowStage=1;


						HomerunNum.SetActive(false);
						HomerunText.SetActive(false);
						CompleteText.SetActive(false);
						ExitText.SetActive(false);


						NowGameState=GameState.BatterSelect;
						GameClear.SetActive(false);

                        StartCoroutine(TextDisplay(1.0f));

                        _AudioController.AudioChange(1, true, 1.0f);

						aimTime=0;
						selectMenu = MENUSEL.NONE;
					}
					else if (selectMenu == MENUSEL.EXIT)
					{
                        // EXIT ends the application once gaze has stayed on ExitText for a second.
                        Application.Quit();
					}
                        



                    }



                    break;

                case GameState.MissionFail:
                    if (Input.touchCount == 1)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                        }
                    }
                    // The fail screen offers three items: RetryText, ExitText and MainText.
                    if (Physics.Raycast(ray, out hit, 100.0f))
                    {
                        if (hit.collider.name == "RetryText")
                        {
                            RetryText.renderer.material.color = Color.red;
                            ExitText.renderer.material.color = Color.white;
                            MainText.renderer.material.color = Color.white;

                            aimTime = aimTime + Time.deltaTime;
                            selectMenu = MENUSEL.RETRY;

                        }
                        else if (hit.collider.name == "ExitText")
                        {
                            RetryText.renderer.material.color = Color.white;
                            ExitText.renderer.material.color = Color.red;
                            MainText.renderer.material.color = Color.white;


                            aimTime = aimTime + Time.deltaTime;
                            selectMenu = MENUSEL.EXIT;
                        }
                        else if (hit.collider.name == "MainText")
                        {
                            RetryText.renderer.material.color = Color.white;
                            ExitText.renderer.material.color = Color.white;
                            MainText.renderer.material.color = Color.red;


                            aimTime = aimTime + Time.deltaTime;
                            selectMenu = MENUSEL.MAIN;
                        }
                        else
                        {

                            RetryText.renderer.material.color = Color.white;
                            ExitText.renderer.material.color = Color.white;
                            MainText.renderer.material.color = Color.white;


                            aimTime = 0;
                            selectMenu = MENUSEL.NONE;
                        }
                    }


                    if (aimTime >= 1.0f)
                    {
					// Retry leaves NowStage unchanged, so InitGameStage replays the same stage.
					// NowGameState stays MissionFail until GameStart casts it back 2 s later.
					if(selectMenu == MENUSEL.RETRY)
					{
						HomerunNum.SetActive(false);
						HomerunText.SetActive(false);
						NextText.SetActive(false);
						RetryText.SetActive(false);
						ExitText.SetActive(false);
						MainText.SetActive(false);
						GameClear.SetActive(false);

                        _AudioController.AudioChange(1, true, 1.0f);
                        InitGameStage();


						aimTime=0;
						selectMenu = MENUSEL.NONE;
						Debug.Log("NowGameState : " + NowGameState);
                        target.SetActive(false);
					}
					else if(selectMenu == MENUSEL.MAIN)
					{


						// Going to the main menu from a failure resets progress to stage 1, just
						// as the all-clear screen does.
						NowStage=1;


						HomerunNum.SetActive(false);
						HomerunText.SetActive(false);
						RetryText.SetActive(false);
						ExitText.SetActive(false);
						MainText.SetActive(false);




						NowGameState=GameState.BatterSelect;
						GameClear.SetActive(false);

                        StartCoroutine(TextDisplay(1.0f));


                        _AudioController.AudioChange(1, true, 1.0f);


						aimTime=0;
						selectMenu = MENUSEL.NONE;
					}
					else if(selectMenu == MENUSEL.EXIT)
					{
                        Application.Quit();
					}



                    }


                    break;

                // All ten stages share one body, and NowStage, not the enum value, picks the array
                // entries.
                case GameState.Stage1:
                case GameState.Stage2:
                case GameState.Stage3:
                case GameState.Stage4:
                case GameState.Stage5:
                case GameState.Stage6:
                case GameState.Stage7:
                case GameState.Stage8:
                case GameState.Stage9:
                case GameState.Stage10:
                    Debug.Log(NowStage + "Stage TotalCount : " + _Player_PicherController.NowScore.TotalCount + " / " + StageBallCount[NowStage-1]);

                    // The result is decided once TotalCount equals the stage's ball count.
                    // Switching out of the stage states means this block and NextStage(5) run once
                    // per stage. For example, with 10 balls and 3 needed, the tenth counted swing
                    // with 3 or more home runs completes the stage.
                    if (_Player_PicherController.NowScore.TotalCount == StageBallCount[NowStage-1])
                    {
                        if (StageMissionNumber[NowStage - 1] <= _Player_PicherController.NowScore.HomeRun)
                        {
                            // Passing stage 10 leads to the all-clear screen instead of the next
                            // stage.
                            if(NowStage!=10)
                                NowGameState = GameState.MissionComplete;
                            else 
                                NowGameState = GameState.MissionAllClear;
                            Debug.Log("Complete");
                        }
                        else
                        {
                            NowGameState = GameState.MissionFail;
                            Debug.Log("Fail");
                        }

                        Debug.Log("--------------------------------------");
                        Debug.Log("Scroe HomeRun : " + _Player_PicherController.NowScore.HomeRun);
                        Debug.Log("Scroe Hit : " + _Player_PicherController.NowScore.Hit);
                        Debug.Log("Scroe Foul : " + _Player_PicherController.NowScore.Foul);
                        Debug.Log("--------------------------------------");
                        // The result screen appears 5 seconds after the stage ends, and the score
                        // is only reset inside NextStage.
                        StartCoroutine(NextStage(5));
                    }

                    // The live panel is refreshed every frame. Child TextMesh objects are matched
                    // by name, and any name other than Mission, StageInt or Score is left alone.
                    if(positionLR)
                    {
                        TextMesh[] textMesh_array  = StageInfo_R.GetComponentsInChildren<TextMesh>();
                        for (int i = 0; i < textMesh_array.Length; i++)
                        {
                            switch(textMesh_array[i]. name)
                            {
                                case "Mission":
                                    textMesh_array[i].text = "Mission : " + StageMissionNumber[NowStage - 1].ToString();
                                    break;
                                case "StageInt":
                                    textMesh_array[i].text = NowStage.ToString();
                                    break;
                                case "Score":
                                    // Shows home runs against the stage's ball count, for example
                                    // "Score : 2/10".
                                    textMesh_array[i].text = "Score : " +
                                        _Player_PicherController.NowScore.HomeRun.ToString() +
                                        "/" +
                                        StageBallCount[NowStage - 1].ToString();
                                    break;
                            }
                        }
                    }
                    else
                    {

                        TextMesh[] textMesh_array = StageInfo_L.GetComponentsInChildren<TextMesh>();
                        for (int i = 0; i < textMesh_array.Length; i++)
                        {
                            switch (textMesh_array[i].name)
                            {
                                case "Mission":
                                    textMesh_array[i].text = "Mission : " + StageMissionNumber[NowStage - 1].ToString();
                                    break;
                                case "StageInt":
                                    textMesh_array[i].text = NowStage.ToString();
                                    break;
                                case "Score":
                                    textMesh_array[i].text = "Score : " +
                                        _Player_PicherController.NowScore.HomeRun.ToString() +
                                        "/" +
                                        StageBallCount[NowStage - 1].ToString();
                                    break;
                            }
                        }
                    }
                    break;

            }


        }
        /// <summary>
        /// Waits, then enters BatterSelect, shows both side labels and reopens gaze selection. The
        /// intro and both MAIN choices call it.
        /// </summary>
        IEnumerator TextDisplay(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);

            NowGameState = GameState.BatterSelect;
            BatterSelectText_L.active = true;
            iTweenEvent.GetEvent(BatterSelectText_L, "BatterSelectShow").Play();
            BatterSelectText_R.active = true;
            iTweenEvent.GetEvent(BatterSelectText_R, "BatterSelectShow").Play();
            positionSet = true;
        }

        /// <summary>
        /// Waits, then tells the pitcher controller to start, enters the stage state for NowStage
        /// and shows the info panel chosen by positionLR. After side selection two instances run,
        /// and both set the same state.
        /// </summary>
        IEnumerator GameStart(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            _Player_PicherController.GameStart();
            NowGameState = (GameState)NowStage+4;
            if (positionLR)
            {
                Debug.Log("GameStart Right");
                iTweenEvent.GetEvent(StageInfo_R, "GameStageShow").Play();
            }
            else
            {
                Debug.Log("GameStart Left");
                iTweenEvent.GetEvent(StageInfo_L, "GameStageShow").Play();
            }
        }

	/// <summary>
	/// Builds the result screen after a delay. It shows the home run tally, resets the score, hides
	/// play objects and both info panels, then picks the items and the GameClear material from the
	/// NowGameState set by the stage check.
	/// </summary>
	IEnumerator NextStage(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);


        target.SetActive(true);
        Debug.Log("Next Stage");

        _AudioController.AudioChange(2, true, 1.0f);

        HomerunNum.SetActive(true);
        HomerunText.SetActive(true);

        // Reads the tally before NowScoreInit below replaces the score with a zeroed one.
        HomerunNum.GetComponent<TextMesh>().text = _Player_PicherController.NowScore.HomeRun.ToString() + "/" + StageBallCount[NowStage - 1].ToString();
        _Player_PicherController.NowScoreInit();

        Player.SetActive(false);
		GameStage.SetActive(false);
		iTweenEvent.GetEvent(StageInfo_R, "GameStageHide").Play();
		iTweenEvent.GetEvent(StageInfo_L, "GameStageHide").Play();


        GameClear.SetActive(true);

		Debug.Log("NextStage : " + NowGameState);

		// Fail offers Retry, Exit and Main, complete offers Next, and all-clear offers Exit and
		// Complete.
		if(NowGameState==GameState.MissionFail)
		{
			RetryText.SetActive(true);
			ExitText.SetActive(true);
			MainText.SetActive(true);
		}
		else if(NowGameState==GameState.MissionComplete)
		{
			NextText.SetActive(true);
		}
		else if(NowGameState==GameState.MissionAllClear)
		{
			ExitText.SetActive(true);
			CompleteText.SetActive(true);
		}
		



		if(NowGameState==GameState.MissionFail)
		   GameClear.GetComponent<MeshRenderer>().material = GameClearMat[0];
		else
		   GameClear.GetComponent<MeshRenderer>().material = GameClearMat[1];



		
	}

        /// <summary>
        /// Restarts play on the current NowStage for Next and Retry. It shows the player, places
        /// the batter from positionLR, arms the pitch loop and idles the pitcher, and GameStart
        /// then enters the stage state after 2 s.
        /// </summary>
        void InitGameStage()
        {
            Player.SetActive(true);


            if (positionLR)
            {
                Batter.transform.position = BatterLeftTrans.position;
                Batter.transform.localScale = BatterLeftTrans.localScale;
            }
            else
            {
                Batter.transform.position = BatterRightTrans.position;
                Batter.transform.localScale = BatterRightTrans.localScale;

            }
            BatterAnimation.Play("WalkIn");
            _Player_PicherController.bBallThowing = true;

            _Player_PicherController.PitcherAnimationInit();

            StartCoroutine(GameStart(2));
        }
    }
}
