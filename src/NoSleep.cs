using UnityEngine;

namespace homerun
    {
    public class NoSleep : MonoBehaviour {

        void Start()
        {
            // Keeps the device screen from dimming or sleeping while the game runs.
            Screen.sleepTimeout = -1;
        }
    	
        // Update is called once per frame
        void Update()
        {
            
        }

    }
}
