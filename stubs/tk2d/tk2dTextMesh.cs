// Stand-in for 2D Toolkit's tk2dTextMesh: keeps the text; Commit has no mesh to rebuild.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void Commit()
	{
	}
}
