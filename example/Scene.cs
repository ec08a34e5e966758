// The host's part: builds in code the scene that the game's scripts expect, as a Unity scene would
// hold it. Each object is named after the field that holds it.
using System.Collections.Generic;
using UnityEngine;

namespace homerun
{
    public static class Scene
    {
        // Where the pitcher releases the ball (Player_PitcherController.BallStartPos) and where the
        // catcher takes it.
        static readonly Vector3 Release = new Vector3(-0.13250488f, 1.837029f, -19.04515f);
        /// <summary>
        /// EndPoint is placed here, so a pitch ends at the catcher.
        /// </summary>
        static readonly Vector3 Catch = new Vector3(0, 0.7f, -27.5f);

        /// <summary>
        /// Only creates objects and links their fields. Awake and Start run on the first
        /// Engine.Frame, and hidden objects only get them once they are activated.
        /// </summary>
        public static void Build()
        {
            GameObject camera = Make("GVRCamera", new Vector3(0, 5, -40));
            camera.AddComponent<Camera>();
            camera.AddComponent<NoSleep>();
            // Over 3 seconds the camera moves in along the path and ends at (0, 1.6, -30), the
            // same place as the music object.
            Tween(camera, "PathMove", "path", new[] { new Vector3(0, 5, -40), new Vector3(0, 3, -35), new Vector3(0, 1.6f, -30) }, 3);
            Tween(camera, "RotMove", "rotation", Vector3.zero, 3);

            GameObject introText = Text("IntroText", new Vector3(0, 7, -30), "HOME RUN DERBY");
            Tween(introText, "Alpha", "alpha", 0f, 3);
            GameObject startText = Text("StartText", new Vector3(0, 5, -32), "START");
            // Gives the text a box, so a ray from the camera's centre can hit it.
            Collide(startText);

            GameObject[] select = new GameObject[2];
            string[] sides = { "L", "R" };
            for (int i = 0; i < 2; i++)
            {
                Vector3 at = new Vector3(i == 0 ? -3 : 3, 3, -22);
                // Each side's text starts hidden. Its BatterSelectShow tween scales it to one and
                // BatterSelectHide scales it to zero.
                select[i] = Hidden(Text("BatterSelectText_" + sides[i], at, i == 0 ? "LEFT" : "RIGHT"));
                Tween(select[i], "BatterSelectShow", "scale", Vector3.one, 0.5f);
                Tween(select[i], "BatterSelectHide", "scale", Vector3.zero, 0.5f);
                // The mesh is a child of its text, so it is inactive in the hierarchy while the
                // text is hidden and raycasts skip it until then.
                Collide(Make("BatterSelectMesh_" + sides[i], at, select[i].transform));
            }

            GameObject music = Make("_AudioController", new Vector3(0, 1.6f, -30));
            // The clip order sets the indexes that AudioChange takes: 0 Intro, 1 Stage, 2 Result.
            AudioController musicController = Sound(music, "Intro", "Stage", "Result");

            // Player starts hidden, and Batter and BatterWear are its children, so both stay out
            // of the frame loop and raycasts until Player is activated.
            GameObject player = Hidden(Make("Player", Vector3.zero));
            GameObject batter = Make("Batter", Vector3.zero, player.transform);
            Animation batterAnimation = batter.AddComponent<Animation>();
            // Lengths are in seconds. A Once clip stops on its own after its length, so WalkIn
            // plays for 2 s and hit for 0.5 s, while idle loops.
            batterAnimation.AddClip("WalkIn", 2, WrapMode.Once);
            batterAnimation.AddClip("idle", 1, WrapMode.Loop);
            batterAnimation.AddClip("hit", 0.5f, WrapMode.Once);
            Player_BatterController batterController = batter.AddComponent<Player_BatterController>();
            batterController.Batter = batterAnimation;
            batterController._AudioController = musicController;
            GameObject batterWear = Make("BatterWear", Vector3.zero, player.transform);
            Paint(batterWear, "BatterWear");

            GameObject[] stageInfo = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                stageInfo[i] = Make("StageInfo_" + sides[i], new Vector3(i == 0 ? -5 : 5, 2.5f, -22));
                // Scale zero keeps the panel invisible until GameStageShow scales it to one.
                stageInfo[i].transform.localScale = Vector3.zero;
                foreach (string part in new[] { "Mission", "StageInt", "Score" })
                    Text(part, stageInfo[i].transform.position, "").transform.parent = stageInfo[i].transform;
                Tween(stageInfo[i], "GameStageShow", "scale", Vector3.one, 0.5f);
                Tween(stageInfo[i], "GameStageHide", "scale", Vector3.zero, 0.5f);
            }

            GameObject pitcher = Make("Pitcher", new Vector3(0, 0, -18.5f));
            Player_PitcherController pitcherController = pitcher.AddComponent<Player_PitcherController>();
            pitcherController.Pitcher = pitcher.AddComponent<Animation>();
            pitcherController.Pitcher.AddClip("Ball_Throw2", 2, WrapMode.Once);
            pitcherController.Pitcher.AddClip("Idle", 1, WrapMode.Loop);
            pitcherController.Batter = batterAnimation;

            // Hidden until a pitch. The 0.2 scale also shrinks its box: the (2, 0.6, 0.2) size
            // from Collide becomes (0.4, 0.12, 0.04).
            GameObject ball = Hidden(Make("goBall", Release));
            ball.tag = "Respawn";
            ball.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            Collide(ball);
            Paint(ball, "Ball");
            Ball_PathMove pathMove = ball.AddComponent<Ball_PathMove>();
            pathMove.EndPoint = Make("EndPoint", Catch).transform;
            // One flight time per pitch type, indexed 0 to 3. A longer time is a slower pitch over
            // the same distance.
            pathMove.PitchTypeFlyTime = new[] { 1.08f, 1.33f, 1.16f, 1.25f };
            pitcherController.goBall = ball;
            pitcherController.BP = pathMove;
            // Lies 90% of the way from release to catch. Traced through the Lerp, that is about
            // (-0.013, 0.814, -26.65), just short of the batter's spots at z -26.4.
            pitcherController.hitTarget = Make("hitTarget", Vector3.Lerp(Release, Catch, 0.9f)).transform;

            GameObject homeRunBall = Hidden(Make("goHomeRunBall", new Vector3(-0.09863615f, 0.8747182f, -27.29033f)));
            ThrowSimulation simulation = homeRunBall.AddComponent<ThrowSimulation>();
            GameObject projectile = Make("Projectile", homeRunBall.transform.position, homeRunBall.transform);
            Paint(projectile, "Ball");
            simulation.Projectile = projectile.transform;
            List<Transform> targets = new List<Transform>();
            // The order HOMERUN0-4, then HIT0-4, then FOUL0-3 must match the BallPath enum, which
            // indexes Targets. Home runs land at z 85 and x from -60 to 60 in steps of 30.
            for (int i = 0; i < 5; i++)
                targets.Add(Make("HOMERUN" + i, new Vector3(-60 + 30 * i, 0.7344722f, 85)).transform);
            for (int i = 0; i < 5; i++)
                targets.Add(Make("HIT" + i, new Vector3(-30 + 15 * i, 0.7344722f, 20)).transform);
            for (int i = 0; i < 4; i++)
                targets.Add(Make("FOUL" + i, new Vector3(i < 2 ? -40 - 10 * i : 30 + 10 * i, 0.7344722f, -15)).transform);
            simulation.Targets = targets.ToArray();
            pitcherController.goHomeRunBall = homeRunBall;

            string[] effects = { "HomeRun", "Hit", "Foul" };
            // Indexes 0, 1 and 2 are HomeRun, Hit and Foul, in the order of effects.
            pitcherController.ImageEffect = new TextureSqeuncer[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject effect = Make(effects[i] + "Effect", new Vector3(0, 6, -20));
                Paint(effect, effects[i] + "Effect");
                TextureSqeuncer sequencer = effect.AddComponent<TextureSqeuncer>();
                sequencer.meshRenderer = effect.GetComponent<MeshRenderer>();
                sequencer.tex = new Texture[0];
                sequencer.FilePath = "Effect";
                sequencer.FileBase = effects[i];
                sequencer.numOfFile = 4;
                pitcherController.ImageEffect[i] = sequencer;
            }
            // The clip order sets the indexes: effects 0 Hit and 1 Foul; audience 0 Groan, 1
            // Murmur and 2 Cheer.
            pitcherController._AudioEffectController = Sound(Make("_AudioEffectController", Vector3.zero), "Hit", "Foul");
            pitcherController._AudioAudienceController = Sound(Make("_AudioAudienceController", Vector3.zero), "Groan", "Murmur", "Cheer");

            GameObject gui = Make("GUIController", Vector3.zero);
            GUIController controller = gui.AddComponent<GUIController>();
            controller._AudioController = musicController;
            controller.GVRCamera = camera;
            controller.ViewCamra = camera.GetComponent<Camera>();
            controller.IntroText = introText;
            controller.StartText = startText;
            controller.BatterSelectText_L = select[0];
            controller.BatterSelectText_R = select[1];
            controller.target = Make("target", new Vector3(0, 1.6f, -29));
            controller.Player = player;
            controller.Batter = batter;
            controller.BatterWear = batterWear;
            // Only the names of these textures are shown by the show command.
            controller.BatterWearL = new Texture2D { name = "BatterWearL" };
            controller.BatterWearR = new Texture2D { name = "BatterWearR" };
            controller.BatterLeftTrans = Make("BatterLeftTrans", new Vector3(-0.8f, 0, -26.4f)).transform;
            controller.BatterRightTrans = Make("BatterRightTrans", new Vector3(0.8f, 0, -26.4f)).transform;
            // A negative x scale mirrors the right-hand batter spot.
            controller.BatterRightTrans.localScale = new Vector3(-1, 1, 1);
            controller.StageInfo_L = stageInfo[0];
            controller.StageInfo_R = stageInfo[1];
            controller.GameStage = Make("GameStage", new Vector3(0, 0, -10));
            controller.GameClear = Hidden(Make("GameClear", new Vector3(0, 7, -20)));
            Paint(controller.GameClear, "GameClear");
            // Index 0 is the fail material and index 1 is the clear material.
            controller.GameClearMat = new[] { new Material { name = "GameFail" }, new Material { name = "GameClear" } };
            controller.NextText = Button("NextText", new Vector3(0, 4.5f, -20), "NEXT");
            controller.RetryText = Button("RetryText", new Vector3(-3, 5.5f, -20), "RETRY");
            controller.MainText = Button("MainText", new Vector3(0, 5.5f, -20), "MAIN");
            controller.ExitText = Button("ExitText", new Vector3(3, 5.5f, -20), "EXIT");
            controller.CompleteText = Button("CompleteText", new Vector3(-3, 4.5f, -20), "ALL CLEAR");
            controller.HomerunText = Hidden(Text("HomerunText", new Vector3(0, 8, -20), "HOME RUN"));
            controller.HomerunNum = Hidden(Text("HomerunNum", new Vector3(0, 7.5f, -20), ""));
            // Ten stages: the mission number and the ball count of stage i are at index i, so both
            // arrays must keep the same length.
            controller.StageMissionNumber = new[] { 1, 1, 1, 2, 2, 2, 2, 3, 3, 3 };
            controller.StageBallCount = new[] { 2, 2, 3, 3, 3, 4, 4, 4, 5, 5 };
            // The GUI controller and the pitcher controller each hold the other, so both links
            // must be set.
            controller._Player_PicherController = pitcherController;
            pitcherController._GUIController = controller;

            Make("Windmill", new Vector3(20, 10, 90)).AddComponent<rotate>();
            GameObject scoreboard = Make("Scoreboard", new Vector3(0, 15, 95));
            Paint(scoreboard, "Scoreboard");
            scoreboard.AddComponent<RenderQueueCheck>().RenderQueue = 3000;
            // The plane sits at hitTarget, and its 1 x 1 x 0.5 box is hit by the passing ball. At
            // the fastest pitch, 1.08 s over about 8.45 units, the ball moves about 0.13 units per
            // 1/60 s frame, well under the 0.54 combined depth. Engine.Collide therefore sees an
            // overlap and sends OnCollisionEnter to PlaneHitTest.
            GameObject plane = Make("HitPlane", pitcherController.hitTarget.position);
            plane.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.5f);
            plane.AddComponent<PlaneHitTest>().Player_Pitcher = pitcherController;
            TextLoader loader = Make("TextLoader", Vector3.zero).AddComponent<TextLoader>();
            // Resources.Load gives null when no Resources/BallPath.txt sits beside the program,
            // and then txt is null.
            loader.txt = Resources.Load("BallPath") as TextAsset;
            loader.Target = Make("ReplayBall", Vector3.zero).transform;
            Make("StartAndStopTween", Vector3.zero).AddComponent<StartAndStopTween>().target = introText;
        }

        /// <summary>
        /// Takes the position as given, then sets the parent; with no parent the object is a root.
        /// </summary>
        static GameObject Make(string name, Vector3 position, Transform parent = null)
        {
            GameObject o = new GameObject(name);
            o.transform.position = position;
            o.transform.parent = parent;
            return o;
        }

        static void Paint(GameObject o, string material)
        {
            // A new material per call, named so that show can print it.
            o.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = material };
        }

        static GameObject Text(string name, Vector3 position, string text)
        {
            GameObject o = Make(name, position);
            Paint(o, "Font");
            o.AddComponent<TextMesh>().text = text;
            return o;
        }

        static void Collide(GameObject o)
        {
            // A 2 x 0.6 x 0.2 box, scaled by the object's localScale when tested.
            o.AddComponent<BoxCollider>().size = new Vector3(2, 0.6f, 0.2f);
        }

        static GameObject Hidden(GameObject o)
        {
            // Inactive objects are skipped by the frame loop, by Awake and by raycasts until
            // something activates them.
            o.active = false;
            return o;
        }

        // A menu text that GUIController matches by name, hidden until its result screen.
        static GameObject Button(string name, Vector3 position, string text)
        {
            GameObject o = Hidden(Text(name, position, text));
            Collide(o);
            return o;
        }

        static void Tween(GameObject o, string name, string type, object target, float time)
        {
            // Stores the target under the tween type's key and the duration under "time" in the
            // event's Values.
            iTweenEvent tween = o.AddComponent<iTweenEvent>();
            tween.tweenName = name;
            tween.type = type;
            tween.Values[type] = target;
            tween.Values["time"] = time;
        }

        static AudioController Sound(GameObject o, params string[] clips)
        {
            // The AudioSource is added first, because AudioController plays through this object's
            // audio.
            o.AddComponent<AudioSource>();
            AudioController controller = o.AddComponent<AudioController>();
            controller.Clips = new AudioClip[clips.Length];
            for (int i = 0; i < clips.Length; i++)
                controller.Clips[i] = new AudioClip { name = clips[i], length = 2 };
            return controller;
        }
    }
}
