using UnityEngine;

/// <summary>
/// Attachment point for items on characters.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified game object to itself.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again keeps the existing child. Passing null destroys the
		// current child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform ap = transform;
				mChild = Instantiate(mPrefab, ap.position, ap.rotation) as GameObject;
				Transform t = mChild.transform;
				// The child is parented first and its local values reset, so the model sits
				// exactly on the point.
				t.parent = ap;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
