/*
 * Finds a route between two fixed points at start and logs its waypoint count. Each frame it then
 * draws the route one unit up as blue debug lines between consecutive waypoints.
 */
using UnityEngine;
using CustomRoadNavigation;

public class TestPathFinding : MonoBehaviour {

	Path path;

	void Start () {
		
		path = RoadSystem.GetPathQuick (new Vector3 (-60, 0, -60), new Vector3 (-60, 0, 60));
		Debug.Log (path.PathWayPoints.Length);
		
	}
	

	void Update () {
	
		if (path == null) {
			Debug.Log ("FAIL");
				return;
		}

		if (path.PathWayPoints == null) {
			Debug.Log ("ARRAY FAIL");
			return;
		}


		WayPoint lastPoint = null;
		foreach (WayPoint p in path.PathWayPoints) {
			
			if(lastPoint != null)
			{
				Debug.DrawLine(lastPoint.tForm.position+Vector3.up,p.tForm.position + Vector3.up,Color.blue);
			}
			
			lastPoint = p;
		}
	}
}
