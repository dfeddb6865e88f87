/*
 * When the scene starts, spawns NumberOfNPC yellow "@" labels at the origin. It uses TextMeshPro
 * when SpawnType is 0 and the legacy TextMesh for any other value.
 */
using UnityEngine;

namespace TMPro.Examples
{	
	public class Benchmark03 : MonoBehaviour 
	{
		public int SpawnType;
		public int NumberOfNPC = 12;
		public Font TheFont;
	
		void Awake()
		{
		}
		
		// Use this for initialization
		void Start () 
		{	
			// Every spawned object stays at (0,0,0), so all labels overlap.
			for (int i = 0; i < NumberOfNPC; i++)
			{
				if (SpawnType == 0) 
				{
					var go = new GameObject();
					go.transform.position = new Vector3(0, 0, 0);

					TextMeshPro floatingText = go.AddComponent<TextMeshPro>();
					floatingText.fontSize = 96;
					floatingText.text = "@";
					floatingText.color = new Color32(255, 255, 0, 255);
				} 
				else 
				{
					var go = new GameObject();
					go.transform.position = new Vector3(0, 0, 0);

					TextMesh text = go.AddComponent<TextMesh>();
					// TextMesh draws with its font's material, so TheFont must be assigned
					// whenever SpawnType is not 0.
					text.GetComponent<Renderer>().sharedMaterial = TheFont.material;
					text.font = TheFont;
					text.anchor = TextAnchor.MiddleCenter;
					text.fontSize = 96;
					text.color = new Color32(255, 255, 0, 255);
					text.text = "@";
				}
			}
		}
	}
}
