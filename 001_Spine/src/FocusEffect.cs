/*
 * Spawns a spotlight marker. Add instantiates the FocusObject prefab from Resources and calls
 * Setup, which places it, offsets and rotates its arrow child, and scales its sphere child.
 */
using UnityEngine;

public class FocusEffect : MonoBehaviour
{
	public Transform 	mArrow,
						mSphere;
	
	public void Setup(Vector3 pPosition, Vector3 pArrowAlignment, Vector3 pRotation, float pRadius=1.0f)
	{
		transform.position = pPosition;
		// The offset is added to the arrow's current position, so calling Setup twice shifts it
		// twice.
		mArrow.localPosition += pArrowAlignment;
		mArrow.localEulerAngles = pRotation;
		// Depth is a tenth of the radius: radius 2 gives a scale of (2, 2, 0.2).
		mSphere.localScale = new Vector3(1.0f, 1.0f, 0.1f)*pRadius;
	}
	
	
	public static FocusEffect Add(Vector3 pPosition, Vector3 pArrowAlignment, Vector3 pRotation, float pRadius=1.0f)
	{
		GameObject obj = Instantiate(Resources.Load("Utilities/Prefabs/Tutorials/FocusObject", typeof(GameObject))) as GameObject;
		FocusEffect focus = obj.GetComponent<FocusEffect>();
		focus.Setup(pPosition, pArrowAlignment, pRotation, pRadius);
		
		return focus;
	}
}
