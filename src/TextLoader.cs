/*
 * Reads a recorded ball path from a text asset once at startup, then replays it by moving Target
 * to one recorded position per physics step until the positions run out.
 */
namespace homerun
{

	using UnityEngine;

	public class TextLoader : MonoBehaviour
	{
		
		
		public TextAsset txt;
		public Vector3[] path;


		public Transform Target;
		
		public int Length;
		
		public float AnimationTime = 0f;
		
		public int index;
		
		public bool startAni = false;

		
		void Start ()
		{
			string[] _lineSplit = txt.text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

			path =  new Vector3[_lineSplit.Length];

			Length = _lineSplit.Length;
			
			Debug.Log(_lineSplit.Length);
			for (int i = 0; i < _lineSplit.Length; i++)
			{
				string[] _vectorSplit = _lineSplit[i].Split("\t"[0]);
				
				// Each line must hold at least four tab-separated fields; the first is skipped and
				// fields 1 to 3 become x, y and z, so a shorter line throws here.
				path[i].x = System.Convert.ToSingle(_vectorSplit[1], System.Globalization.CultureInfo.InvariantCulture);
				path[i].y = System.Convert.ToSingle(_vectorSplit[2], System.Globalization.CultureInfo.InvariantCulture);
				path[i].z = System.Convert.ToSingle(_vectorSplit[3], System.Globalization.CultureInfo.InvariantCulture);
			}
			startAni = true;
		}
		
		void Update ()
		{
			
		}

		void FixedUpdate()
		{
			
			// index is never reset, so the path replays only once; after the last point startAni
			// stays false.
			if(index < Length && startAni)
			{
			Target.position = path[index];
			index++;
			}
			else
			{
			startAni = false;
			}
			
		}
	}
}
