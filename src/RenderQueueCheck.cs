using UnityEngine;

namespace homerun
{
    /// <summary>
    /// Reapplies RenderQueue every frame, so changes made in the Inspector take effect while the
    /// game runs.
    /// </summary>
    public class RenderQueueCheck : MonoBehaviour
    {

        public int RenderQueue;

        // Use this for initialization
        void Start()
        {
            renderer.material.renderQueue = RenderQueue;
        }

        // Update is called once per frame
        void Update()
        {
            renderer.material.renderQueue = RenderQueue;
        }
    }
}
