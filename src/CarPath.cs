using UnityEngine;

/// <summary>
/// On the player's car: the navmesh path from the car to target, rebuilt each step. With target at
/// Vector3.zero there is no path.
/// </summary>
public class CarPath : MonoBehaviour {
	public Vector3 target;
	public Vector3[] linePositions = new Vector3[0];

	private NavMeshPath path;

	void FixedUpdate () {
		if(target != Vector3.zero){
			path = new NavMeshPath();
			NavMesh.CalculatePath(transform.position, target, NavMesh.AllAreas, path);
			linePositions = path.corners;
		}else{
			linePositions = new Vector3[0];
		}
	}
}
