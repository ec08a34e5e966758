/*
 * Plays the batter's hit swing on a new single touch or a SensorReader tap. It crossfades back to
 * idle whenever no clip is playing, and also once WalkIn passes 70 percent, which bAnimationFade
 * allows a single time.
 */
using UnityEngine;

namespace homerun
{
    public class Player_BatterController : MonoBehaviour
    {
        public AudioController _AudioController;
        public Animation Batter;
        public float SwingTime;
        bool bAnimationFade;

        // Update is called once per frame
        void Update()
        {

            SwingTime += Time.smoothDeltaTime;


            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began || SensorReader.IsSingleTapped())
            {
                Batter.Play("hit");
            }


            if (!Batter.animation.isPlaying)
            {
                Batter.CrossFade("idle", 0.7f);
            }


            else if (Batter["WalkIn"].normalizedTime > 0.7 && !bAnimationFade)
            {
                Batter.CrossFade("idle", 0.7f);
                bAnimationFade = true;
            }
        }
    }
}
