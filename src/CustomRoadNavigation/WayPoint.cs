/*
 * A scene waypoint component that registers itself in a static list while enabled; the
 * nearest-waypoint search scans that list. On Awake it adds this waypoint back into each linked
 * neighbour's list. It then marks itself as the from end of each edge and recomputes their lanes.
 * ExecuteInEditMode makes this run in the editor as well, and gizmos draw both the raw links and
 * the lane lines.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CustomRoadNavigation{
[ExecuteInEditMode]
public class WayPoint : MonoBehaviour {
	
		/// <summary>
		/// OnEnable adds to this list and OnDisable removes from it, so only enabled waypoints are
		/// found.
		/// </summary>
		public static List<WayPoint> AllWayPoints;
		
		
		public List<Transform> linkedWayPoints;
		
	public List<Edge> links;

		public Transform tForm{ get{
				if(!tFormCache)
				{
					// Fetched once and reused. Unity's overloaded bool check fetches it again if
					// the cached reference is missing.
					tFormCache = gameObject.GetComponent<Transform>();
				}
				return tFormCache;
			}
		}

		
		Transform tFormCache;
		
		
		/// <summary>
		/// Creates the list before any instance's OnEnable adds to it.
		/// </summary>
		static WayPoint ()
		{
			AllWayPoints = new List<WayPoint>();
		}
		
		void Awake ()
		{
			CheckTransformLinks ();

			FillEdges();

		}
		
		
		void OnDrawGizmos ()
		{
			if(linkedWayPoints != null)
			{
				foreach(Transform t in linkedWayPoints)
				{
					if( t != null)
					{
						Gizmos.DrawLine(transform.position,t.position);
					}
				}
			}

		    if(links != null)
			{
				foreach(Edge e in links)
				{
					if(e != null)
					{
						if(e.lines != null)
						{
						    foreach(Line l in e.lines)
						    {
							    Gizmos.DrawLine(l.start,l.end);
						    }
						}
					}
						
				}
			}
		}
		

		void OnEnable(){
			AllWayPoints.Add (this);
		}

		void OnDisable(){
			AllWayPoints.Remove (this);
		}



		void CheckTransformLinks ()
		{
			//need to make sure all connections add back back to this node
			if (linkedWayPoints != null) {
				// Each listed transform must carry a WayPoint; the missing back reference is added
				// to that neighbour. An empty slot is skipped.
				foreach (Transform t in linkedWayPoints) {
					if(t == null)
					{
						continue;
					}
					WayPoint wp = t.GetComponent<WayPoint> ();
					if(wp.linkedWayPoints == null)
					{
						wp.linkedWayPoints = new List<Transform>();
					}
					if( !wp.linkedWayPoints.Contains(transform))
					{
						wp.linkedWayPoints.Add(transform);
						Debug.Log("WayPoint Added");
					}
				}
			}
		}

	void FillEdges()
	{

		if (links != null && links.Count > 0) {
			foreach(Edge e in links)
			{
				// from is hidden in the inspector, so it is set here before the lanes are
				// computed, because they read its position.
				e.from = this;
				e.RecalculateLines();
				
			}
		}
	}



		/// <summary>
		/// Replaces links with one edge per non-empty linked transform, using fixed lane settings.
		/// </summary>
		void AutoFillEdges()
		{

			links = new List<Edge>();
			
			if (linkedWayPoints != null) {

				Edge nextLink;
				foreach (Transform t in linkedWayPoints) {
					if(t == null)
					{
						continue;
					}
					nextLink = new Edge();

					nextLink.from = this;
					nextLink.to = t.GetComponent<WayPoint>();

					nextLink.linesCount = 10;
					nextLink.lineWidth = 2.4f;
					nextLink.centerLinesOffset = .2f;

					nextLink.RecalculateLines();
					links.Add(nextLink);
				}
			}
		}

	}
}
