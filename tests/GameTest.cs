using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace homerun.Tests
{
    /// <summary>Counts the physics steps.</summary>
    public class PhysicsSteps : MonoBehaviour
    {
        public int count;

        void FixedUpdate() { count++; }
    }

    /// <summary>
    /// Builds the example's scene on a reset engine and runs its first frame; the helpers feed
    /// input through the engine's host side.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Engine.Reset();
            Scene.Build();
            Engine.Frame();
        }

        protected static GameObject Find(string name) { return Engine.Find(name); }
        protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
        protected static GUIController Gui { get { return Get<GUIController>("GUIController"); } }
        protected static Player_PitcherController Pitcher { get { return Get<Player_PitcherController>("Pitcher"); } }
        protected static GameObject Ball { get { return Find("goBall"); } }
        protected static float Distance { get { return Vector3.Distance(Pitcher.hitTarget.position, Ball.transform.position); } }

        protected static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                Engine.Frame();
        }

        protected static void Gaze(string name, float seconds)
        {
            Transform head = Find("GVRCamera").transform;
            head.rotation = Quaternion.LookRotation(Find(name).transform.position - head.position);
            Wait(seconds);
        }

        /// <summary>Gazes through the intro and picks a side; returns when stage 1 has begun.</summary>
        protected static void StartStage(string side)
        {
            Gaze("StartText", 1.05f);
            Wait(3);
            Gaze("BatterSelectMesh_" + side, 1.05f);
            Wait(2.5f);
        }

        /// <summary>Runs frames until the pitched ball is nearer hitTarget than within, then taps or knocks.</summary>
        protected static void Swing(float within, bool knock = false)
        {
            for (int i = 0; !(Ball.active && Distance < within); i++)
            {
                Assert.True(i < 60 * 10, "no pitch came near enough");
                Engine.Frame();
            }
            if (knock)
                Input.acceleration = new Vector3(0, -1, 3);
            else
                Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
            Engine.Frame();
        }
    }
}
