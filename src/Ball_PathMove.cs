using UnityEngine;

namespace homerun
{
    /// <summary>
    /// Moves the pitched ball from its release point to EndPoint in the flight time of the pitch
    /// type, then hides it: the catcher has it.
    /// </summary>
    public class Ball_PathMove : MonoBehaviour
    {
        public Transform EndPoint;
        /// <summary>
        /// Seconds from release to EndPoint, one for each Player_PitcherController.PitchType.
        /// </summary>
        public float[] PitchTypeFlyTime;
        public bool bMove;

        Vector3 startPos;
        float flyTime;
        float moveTime;

        public void StartBallMove(int pitchType)
        {
            startPos = transform.position;
            flyTime = PitchTypeFlyTime[pitchType];
            moveTime = 0;
            bMove = true;
        }

        void Update()
        {
            if (!bMove)
                return;

            moveTime += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, EndPoint.position, moveTime / flyTime);

            if (moveTime >= flyTime)
            {
                bMove = false;
                gameObject.active = false;
            }
        }
    }
}
