// Stand-in for NGUI's layout helpers: UIGrid.Reposition stacks the active children in a column,
// UIScrollView.ResetPosition scrolls back to the top (nothing to do without drawing), and
// NGUITools.AddChild copies a prefab under a parent.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	public void Reposition()
	{
		int row = 0;
		foreach(Transform child in transform)
		{
			if(!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(0f, -cellHeight * row, 0f);
			row++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}

public static class NGUITools
{
	// Instantiate, then parent; the copy keeps the prefab's local position and scale.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if(parent != null)
			go.transform.parent = parent.transform;
		return go;
	}
}
