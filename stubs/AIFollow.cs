// Stand-in for a pathfinding package's follower (AIFollow): no path search, it walks straight at the point taken by Repath.
using UnityEngine;

public class AIFollow : MonoBehaviour
{
	public Transform target;
	public float speed;
	public bool canMove = true;
	protected Vector3? point;

	public void Repath ()
	{
		point = target.position;
	}

	public void Resume ()
	{
		canMove = true;
	}

	void Update ()
	{
		if (canMove && point != null) {
			Vector3 way = point.Value - transform.position;
			float step = System.Math.Min (speed * Time.deltaTime, way.magnitude - 1);
			if (step > 0)
				transform.position += way.normalized * step;
		}
	}
}
