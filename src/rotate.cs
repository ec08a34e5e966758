/*
 * Spins its object about its local Y axis every frame.
 */
using UnityEngine;

namespace homerun
{
	public class rotate : MonoBehaviour {
		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
			// At 60 fps this gives 60 degrees per second.
			transform.Rotate (0f, 1f, 0f);
		}
	}
}
