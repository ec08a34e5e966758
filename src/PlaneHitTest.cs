/*
 * Logs the ball's travel time from Player_Pitcher.BallMoveTime, together with this object's own
 * tag, whenever an object tagged Player or Respawn collides with it. Nothing else happens on
 * contact.
 */
using UnityEngine;

using UnityEngine.UI;
namespace homerun
{
    public class PlaneHitTest : MonoBehaviour
    {
        public Player_PitcherController Player_Pitcher;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnCollisionEnter(Collision colli)
        {
            if (colli.gameObject.tag == "Player")
            {
                Debug.Log("bat collision " + gameObject.tag + " : " + Player_Pitcher.BallMoveTime);
            }

            if (colli.gameObject.tag == "Respawn")
            {
                Debug.Log("bat collision " + gameObject.tag + " : " + Player_Pitcher.BallMoveTime);
            }
        }
    }
}
