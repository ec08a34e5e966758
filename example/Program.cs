// The host's part: builds the scene, then runs frames on the commands read from standard input,
// one a line. See the README for the commands.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace homerun
{
    public static class Program
    {
        public static void Main()
        {
            Scene.Build();
            string line;
            // Runs until standard input ends or a script calls Application.Quit. Input set by one
            // command only takes effect when a later wait runs frames.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // Splits into at most two parts, the command word and the rest. For example, "show
                // Batter" gives "show" and "Batter", and a bare "tap" gives the single part "tap".
                string[] words = line.Trim().Split(' ', 2);
                string argument = words.Length > 1 ? words[1].Trim() : "";
                // This lookup runs for every line. It gives null when the argument is empty or
                // names no object, and the look and show guards below test that.
                GameObject named = Engine.Find(argument);
                float seconds;
                switch (words[0])
                {
                    case "":
                        break;
                    case "tap":
                        // A single began touch for the next frame only, because Engine.Frame
                        // clears the touches at the end of each frame.
                        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
                        break;
                    case "knock":
                        // Compared with the resting (0,-1,0), this jolt is a change of 3, over
                        // SensorReader's threshold of 1.5, so the next frame reads a tap.
                        // Engine.Frame then puts the rest value back, and that jump back is not
                        // counted again because lastJump is still set.
                        Input.acceleration = new Vector3(0, -1, 3);
                        break;
                    case "wait" when float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds):
                        // Runs 60 frames per second of argument, rounded. For example, "wait 0.5"
                        // runs 30 frames and "wait 0.01" runs 1. The loop stops early if a script
                        // quits.
                        for (int frame = 0; frame < Math.Round(seconds * 60) && !Engine.QuitRequested; frame++)
                            Engine.Frame();
                        break;
                    case "look" when named != null:
                        // Points the camera at the object, so the forward ray from the camera's
                        // centre aims at it.
                        Transform head = Engine.Find("GVRCamera").transform;
                        head.rotation = Quaternion.LookRotation(named.transform.position - head.position);
                        break;
                    case "show" when named != null:
                        Show(named.transform, "");
                        break;
                    // Reached only when the guards above failed, that is, when no object has that
                    // name.
                    case "look":
                    case "show":
                        Console.WriteLine("no object named '" + argument + "'");
                        break;
                    default:
                        Console.WriteLine("unknown command: " + line);
                        break;
                }
            }
        }

        /// <summary>
        /// Prints one line for the object, then one for each child, recursing with two more spaces
        /// of indent per level.
        /// </summary>
        static void Show(Transform t, string indent)
        {
            GameObject o = t.gameObject;
            List<string> parts = new List<string> { indent + o.name, o.activeInHierarchy ? "active" : "inactive", "at " + t.position };
            TextMesh text = o.GetComponent<TextMesh>();
            if (text != null)
                parts.Add("text \"" + text.text + "\"");
            Renderer renderer = o.renderer;
            if (renderer != null)
            {
                // Reads sharedMaterial, not material, because the material getter would give this
                // renderer its own renamed copy.
                parts.Add("colour " + renderer.sharedMaterial.color);
                if (renderer.sharedMaterial.mainTexture != null)
                    parts.Add("texture " + renderer.sharedMaterial.mainTexture.name);
            }
            Animation animation = o.GetComponent<Animation>();
            if (animation != null)
                foreach (AnimationState state in animation)
                    if (state.enabled)
                        parts.Add("plays " + state.name);
            AudioSource audio = o.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying)
                parts.Add("sounds " + audio.clip.name);
            Console.WriteLine(string.Join(" ", parts));
            foreach (Transform child in t)
                Show(child, indent + "  ");
        }
    }
}
