/*
 * Treats the direct children, in sibling order, as a path of waypoints. The editor draws them as
 * gizmos, and GetNextWaypoint hands out the next child on the path.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour
{
	[Range(0f, 2f)]
	[SerializeField]
	private float gizmoSize = 1f;

	[SerializeField]
	private bool canLoop = true;

	private void OnDrawGizmos()
	{
		foreach (Transform waypoint in base.transform)
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawWireSphere(waypoint.position, gizmoSize);
		}
		Gizmos.color = Color.red;
		// These lines join each child to the next one. The line below closes the loop from the
		// last child back to the first.
		for (int i = 0; i < base.transform.childCount - 1; i++)
		{
			Gizmos.DrawLine(base.transform.GetChild(i).position, base.transform.GetChild(i + 1).position);
		}
		if (canLoop && base.transform.childCount > 0)
		{
			Gizmos.DrawLine(base.transform.GetChild(base.transform.childCount - 1).position, base.transform.GetChild(0).position);
		}
	}

	public Transform GetNextWaypoint(Transform currentWaypoint)
	{
		if (currentWaypoint == null)
		{
			return base.transform.GetChild(0);
		}
		// With three children, index 0 gives 1 and index 1 gives 2. Index 2 gives 0 when canLoop
		// is set, and stays at 2 otherwise.
		if (currentWaypoint.GetSiblingIndex() < base.transform.childCount - 1)
		{
			return base.transform.GetChild(currentWaypoint.GetSiblingIndex() + 1);
		}
		if (canLoop)
		{
			return base.transform.GetChild(0);
		}
		// When looping is off, the last waypoint returns itself, so a follower stays at the end.
		return base.transform.GetChild(currentWaypoint.GetSiblingIndex());
	}
}
