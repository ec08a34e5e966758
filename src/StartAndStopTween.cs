/*
 * Holds one GameObject reference, target, to be set in the Unity inspector.
 */
using UnityEngine;

namespace homerun
{
	public class StartAndStopTween : MonoBehaviour
	{
		public GameObject target;
	}
}
