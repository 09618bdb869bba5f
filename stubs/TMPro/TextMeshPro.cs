// Stand-in for the TextMeshPro text component (TMPro): the text, size, colour and material the game sets.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		public string text = string.Empty;
		public float fontSize = 6f;
		public Color color = Color.white;
		public Material fontSharedMaterial;
	}
}
