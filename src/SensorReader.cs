using UnityEngine;

namespace homerun
{
    /// <summary>
    /// Reads a knock on the headset from the accelerometer as a tap.
    /// </summary>
    public class SensorReader
    {
        /// <summary>
        /// Change in acceleration from one frame to the next, in g, that counts as a knock.
        /// </summary>
        const float Threshold = 1.5f;

        static Vector3 lastAcceleration = new Vector3(0, -1, 0);
        static bool lastJump;
        static int readFrame = -1;
        static bool tapped;

        /// <summary>
        /// True on the frame the acceleration jumps; the jump back on the next frame is the same
        /// knock. Read once a frame, so every caller in that frame gets the same answer.
        /// </summary>
        public static bool IsSingleTapped()
        {
            if (readFrame != Time.frameCount)
            {
                readFrame = Time.frameCount;
                bool jump = Vector3.Distance(Input.acceleration, lastAcceleration) > Threshold;
                tapped = jump && !lastJump;
                lastJump = jump;
                lastAcceleration = Input.acceleration;
            }
            return tapped;
        }
    }
}
