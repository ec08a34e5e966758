/*
 * Loads a numbered series of textures from Resources and plays them as a flipbook. AnimationStart
 * runs a coroutine that swaps the material's main texture at the requested frame rate, then
 * rewinds to the first frame.
 */
namespace homerun
{
	using System.Collections;
	using UnityEngine;

	public class TextureSqeuncer : MonoBehaviour
	{
		
		public MeshRenderer meshRenderer;
		
		public Texture[] tex;
		
		public string FilePath;
		
		public string FileBase;
		
		public int numOfFile;
		
		public int index=0;
		
		void Awake ()
		{
			// Textures already assigned to tex skip loading, and numOfFile is not checked against
			// their count.
			if(tex.Length == 0)
			{
				
				tex = new Texture[numOfFile];
				
				for(int i=0;i<numOfFile;i++ )
				{
					
					// For example, FilePath "Frames", FileBase "f" and i 7 give the path
					// "Frames/f0007".
					string path = FilePath+"/"+ FileBase+GetNumString(i,4);
					
					tex[i] = Resources.Load(path) as Texture;
				}
			}
			
		}
		
		/// <summary>
		/// Counts digits by dividing by ten, then left-pads with zeros up to size: 42 with size 4
		/// gives "0042", and a number longer than size gets no padding.
		/// </summary>
		public string GetNumString(int num, int size)
		{
			string retStrNum =string.Empty;
			
			int curNumSize = 1;
			
			int temp = num;
			
			while ((num = num / 10) != 0)
			{
				curNumSize ++;
			}
			
			for (int j = 0; j < size - curNumSize; j++)
			{
				retStrNum += "0";
			}
			
			retStrNum += temp + string.Empty;
			
			return retStrNum;
		}
		public void AnimationStart(int fps)
		{
			StartCoroutine(AniStart(fps));
		}
		
		
		IEnumerator AniStart(int fps)
		{
			
			
			while (index < numOfFile)
			{
				
				// Changing sharedMaterial affects every renderer that uses this material.
				meshRenderer.sharedMaterial.mainTexture = tex[index];
				
				index ++;
				
				
				yield return new WaitForSeconds(1f/fps);
			}
			
			
			
			index = 0;
			
			
			yield return null;
		}
	}
}
