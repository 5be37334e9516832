/*
 * Breadth-first route finding over waypoint links, wrapped in a Path that steps through the
 * resulting edges one at a time. RoadSystem.GetPathQuick grows a parent tree outward from the
 * start until it reaches the end. CalcPath then walks back from the end through the parents to
 * build the waypoint and edge arrays. GetPathQuickLoop chains two-point searches between
 * consecutive waypoints, closes back to the first, and CalcLoopEdges adds the wrapping edge.
 * CurrentEdge and MoveNext need the edge array to be built first, and reading PathEdges does not
 * build it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


namespace CustomRoadNavigation {
	


	public class Path
	{
		WayPoint start;
		WayPoint end;
		/// <summary>
		/// Each tree item records the waypoint it was reached from, so following parents from the
		/// end leads back to the start.
		/// </summary>
		public CustomTree<WayPoint> PathTree = new CustomTree<WayPoint>();

		public enum PathTypes{
			OneWay,
			RoundTrip,
			Loop
		}

		public PathTypes pathType;

		public bool loop{ get; protected set; }

		public bool valid{ get; protected set; }

		/// <summary>
		/// Index into pathEdges. It starts at 0 and only MoveNext changes it.
		/// </summary>
		int currentEdgeIndex;





	    WayPoint[] pathWayPoints;

	    Edge[] pathEdges;
		Stack<CustomTreeItem<WayPoint>> pathList;

		public Path ()
		{
			
		}

		public Path(WayPoint start , WayPoint end)
		{
			this.start = start;
			this.end = end;
		}
		
		public Edge CurrentEdge{get{
			// Needs CalcPath or CalcLoopEdges to have built a non-empty edge array first.
			return pathEdges [currentEdgeIndex];
				}
		}

		public bool HasNext{get{
				// Only a one-way path runs out: with 3 edges, HasNext turns false once the index
				// reaches 2. Every other type reports true.
				if(pathType == PathTypes.OneWay)
				{
					return (currentEdgeIndex < PathEdges.Length-1);
				}else{
					return true;
				}
			}
		}

		public Edge NextEdge{get{
			
				// Clamped to the last edge, so on the final edge this returns that same edge; it
				// does not wrap, even for loops.
				return pathEdges [Mathf.Min (pathEdges.Length - 1,currentEdgeIndex+1)];
			}

		}

		public void MoveNext()
		{
			if(pathType != PathTypes.Loop)
			{
			    // Non-loop paths stay on the last edge. Loops wrap, so with 3 edges index 2 moves
			    // to 0.
			    currentEdgeIndex = Mathf.Min (PathEdges.Length - 1, currentEdgeIndex + 1);
			}else{
				currentEdgeIndex = ((currentEdgeIndex+1) % pathEdges.Length);  
			}

		}
		

		public WayPoint[] PathWayPoints {
			get {
				// Builds the path on first read. An array assigned through the setter skips this
				// step.
				if(pathWayPoints == null)
				{
					CalcPath();
				}
				return pathWayPoints;
			}
			set {
				pathWayPoints = value;
			}
		}

		public Edge[] PathEdges {
			get {
				return pathEdges;
			}
		}

		public void CalcPath()
		{
			// A search fills the tree, so the route is rebuilt from it; with an empty tree only
			// start and end are used.
			if (PathTree.Items.Count > 0) {
				//loop through the tree
				pathList = new Stack<CustomTreeItem<WayPoint>> ();
				// Find returns null when the end was never reached, which leaves an empty stack
				// and zero waypoints.
				CustomTreeItem<WayPoint> current = PathTree.Items.Find (x => x.data == end);
				while(current != null)
				{
					pathList.Push (current);
					current = current.parent;
				}

				// Stack.ToArray yields the top item first, so the start, pushed last, lands at
				// index 0.
				CustomTreeItem<WayPoint>[] pathItemList = pathList.ToArray();

				pathWayPoints = new WayPoint[pathItemList.Length];
			
				for(int i = 0;i<pathWayPoints.Length;i++)
				{
					pathWayPoints[i] = pathItemList[i].data;
				}
			
			} else {
			    // For example, GetPathQuick with from equal to to reaches here and yields the same
			    // waypoint twice.
			    pathWayPoints = new WayPoint[2];
			    pathWayPoints [0] = start;
			    pathWayPoints [1] = end;
				//start & end
				
			}
			// n waypoints give n - 1 edges; e.g. 4 waypoints, 3 edges. With no route to end there
			// are neither, and the path is not valid.
			pathEdges = new Edge[Mathf.Max (0, PathWayPoints.Length - 1)];


			for (int i = 0; i < pathEdges.Length; i++) {
				//Get the edge return value would spotcheck that the link connects
				RoadSystem.GetLink (PathWayPoints [i], PathWayPoints [i + 1], out pathEdges [i]);
			}

			// The type depends only on links: a link from the last waypoint back to the first
			// marks the path as a loop.
			CheckType ();
			
			valid = pathWayPoints.Length > 0;

		}

		public void CalcLoopEdges()
		{
			
						// One edge per waypoint. The modulo makes the last edge join the final
						// waypoint back to the first.
						pathEdges = new Edge[PathWayPoints.Length];
						
			
						for (int i = 0; i < pathEdges.Length; i++) {
							//Get the edge return value would spotcheck that the link connects
							RoadSystem.GetLink (PathWayPoints [i], PathWayPoints [(i+1) % PathWayPoints.Length], out pathEdges [i]);
						}
			
						CheckType ();
						
						valid = pathWayPoints.Length > 0;
			
		}

		void CheckType()
		{
			// The length check keeps an empty path from indexing. A single waypoint that links to
			// itself counts as a loop.
			if (pathWayPoints.Length > 0 && RoadSystem.CheckLink (pathWayPoints [pathWayPoints.Length - 1], pathWayPoints [0])) {
				pathType = PathTypes.Loop;
			} else {
				pathType = PathTypes.OneWay;
			}
		}

	}

	public class RoadSystem{

		/// <summary>
		/// Scans every registered waypoint and keeps the first one at the smallest distance.
		/// Returns null when the list is empty.
		/// </summary>
		public static WayPoint GetNearestWayPoint(Vector3 point)
		{
			WayPoint closest = null;
			
			float minDist = float.PositiveInfinity;
			
			float dist =0;
			foreach (WayPoint wp in WayPoint.AllWayPoints) {
				dist = Vector3.Distance (wp.tForm.position, point);
				if(dist < minDist)
				{
					closest = wp;
					minDist = dist;
				}
			}

			return closest;
		}

		public static Path GetPathQuick(Vector3 from, Vector3 to)
		{
			return GetPathQuick(GetNearestWayPoint(from), GetNearestWayPoint(to));		
		}

		
		/// <summary>
		/// Snaps each coordinate to its nearest waypoint before building the loop.
		/// </summary>
		public static Path GetPathQuickLoop(params Vector3[] coords)
		{
			WayPoint[] wpcoords = new WayPoint[coords.Length];
			for(int i =0; i< wpcoords.Length; i++)
			{
				wpcoords[i] = GetNearestWayPoint(coords[i]);
			}

			return GetPathQuickLoop (wpcoords);
		}
		
		public static Path GetPathQuickLoop(params WayPoint[] wPoints)
		{

			// Fewer than two waypoints give an empty Path with no start and no end.
			if (wPoints.Length < 2) {
				return new Path();
			}

			Path output = new Path(wPoints[0],wPoints[wPoints.Length-1]);
			List<WayPoint> finalPath = new List<WayPoint>();
			{
				WayPoint[] tempPath;
				
				for (int i =0; i< wPoints.Length; i++) {
					
					// Leg i runs from waypoint i to i+1, and the last leg runs from the final
					// waypoint back to the first, so n points need n searches.
					tempPath = GetPathQuickTwoPoints(wPoints[i] ,wPoints[(i+1)%wPoints.Length]);
					// A leg with no route leaves no loop, so the path gets no waypoints.
					if(tempPath.Length == 0)
					{
						finalPath.Clear();
						break;
					}
					foreach(WayPoint wp in tempPath)
					{
						// Each leg begins where the previous one ended, so the shared joining
						// waypoint is added only once.
						if(finalPath.Count == 0 || wp != finalPath[finalPath.Count-1])
						{
							finalPath.Add(wp);
						}
					}
					
				}
			}

			//Its a loop so we need to remove the last item
			if(finalPath.Count > 0)
			{
				// The closing leg ends on the first waypoint again, and dropping it keeps each
				// waypoint once. For example, A,B,C,A becomes A,B,C.
				finalPath.RemoveAt (finalPath.Count - 1);  
			}

			
		    // Setting the array through the setter means PathWayPoints will not call CalcPath for
		    // this path.
		    output.PathWayPoints = finalPath.ToArray ();
			output.CalcLoopEdges ();
			
			return output;
		}

		public static Path GetPathQuick(WayPoint from, WayPoint to)
		{


			Path outPut = new Path (from, to);

			// A zero-length request skips the search, so CalcPath sees an empty tree.
			if(from == to)
			{
				outPut.CalcPath();
				//already there no need to tree search
				return outPut;
			}




			List<WayPoint> searchList = new List<WayPoint> ();
			searchList.Add (from);
			
			List<WayPoint> nextSearchList = new List<WayPoint> ();
			
			// Marks waypoints already placed in the tree, so each is added once and cycles stop.
			List<WayPoint> completedPaths = new List<WayPoint> ();
			completedPaths.Add (from);
			
			
			
			
			// AddItem finds no item matching a null parent, so the start becomes a parentless
			// root.
			outPut.PathTree.AddItem (null, from);
			
			
			bool searching = true;
			// Each pass expands one ring of neighbours. The first hit on the target is therefore a
			// route with the fewest links, which is not the same as the shortest distance.
			while (searching) {
				//process each node & compare branches with current
				foreach (WayPoint current in searchList) {
					//foreach branch in current node
					foreach(Edge e in current.links)
					{
						
						if(completedPaths.Contains(e.to))
						{
						}else{
							
							//add a new branch item
							outPut.PathTree.AddItem(e.from, e.to);
							if(e.to == to)
							{
								searching = false;
								
								// This break only leaves the current node's links. The other nodes
								// in this ring still run, but CalcPath's Find takes the first tree
								// entry for the target.
								break;
							}
							
							completedPaths.Add(e.to);
							nextSearchList.Add(e.to);
						}
						
						
					}
				}
				
				
				searchList.Clear();
				
				searchList = new List<WayPoint>(nextSearchList);
				
				nextSearchList.Clear();
				// If the frontier empties before the target is met, there is no route. CalcPath
				// then finds no tree entry, and the path gets no waypoints and is not valid.
				if(searching && searchList.Count == 0)
				{
					Debug.LogError("PATH DOES NOT EXIST");
					searching = false;
				}
				
				
			}
			
			outPut.CalcPath ();
			return outPut;

		}

		/// <summary>
		/// Returns the first outgoing edge of from that ends at to. edge stays null when no edge
		/// matches.
		/// </summary>
		public static bool GetLink(WayPoint from, WayPoint to, out Edge edge)
		{
			edge = null;
			if (from.links != null && from.links.Count > 0) {
			
			foreach (Edge e in from.links) {
				if (e.to == to) {
					edge = e;
					break;
				}
			}
			}
			return (edge != null);
		}

		public static bool CheckLink(WayPoint from, WayPoint to)
		{
			bool output = false;
			if (from.links != null && from.links.Count > 0) {
				
				foreach (Edge e in from.links) {
					if (e.to == to) {
						output = true;
						break;
					}
				}
			}
			return output;
		}

		/// <summary>
		/// The same ring-by-ring search as GetPathQuick, but it returns the waypoint array directly
		/// and logs nothing when it fails. An unreachable end gives an empty array, which
		/// GetPathQuickLoop checks for.
		/// </summary>
		static WayPoint[] GetPathQuickTwoPoints(WayPoint start, WayPoint end)
		{

			
			WayPoint[] outPut;
			
			List<WayPoint> searchList = new List<WayPoint>();
			searchList.Add(start);
			
			List<WayPoint> nextSearchList = new List<WayPoint>();
			
			List<WayPoint> completedPaths = new List<WayPoint>();
			completedPaths.Add(start);
			
			
			CustomTree<WayPoint> pathTree = new CustomTree<WayPoint>();
			
			pathTree.AddItem(null,start);
			
			
			bool searching =true;
			while(searching)
			{
				//process each node & compare branches with current
				foreach(WayPoint current in searchList )
				{
					//foreach branch in current node
					foreach(Edge e in current.links)
					{
						
						if(completedPaths.Contains(e.to))
						{
						}else{
							
							//add a new branch item
							pathTree.AddItem(e.from, e.to);
							if(e.to == end)
							{
								searching = false;
								break;
							}
							
							completedPaths.Add(e.to);
							nextSearchList.Add(e.to);
						}
						
						
					}
				}
				
				
				searchList.Clear();
				
				searchList = new List<WayPoint>(nextSearchList);
				
				nextSearchList.Clear();
				if(searching && searchList.Count == 0)
				{
					searching = false;
				}
				
				
			}
			
			Stack<CustomTreeItem<WayPoint>> pathList = new Stack<CustomTreeItem<WayPoint>> ();
			CustomTreeItem<WayPoint> currentItem = pathTree.Items.Find (x => x.data == end);
			while(currentItem != null)
			{
				pathList.Push (currentItem);
				currentItem = currentItem.parent;
			}
			
			CustomTreeItem<WayPoint>[] pathItemList = pathList.ToArray();
			
			outPut = new WayPoint[pathItemList.Length];
			
			for(int i = 0;i<outPut.Length;i++)
			{
				outPut[i] = pathItemList[i].data;
			}
			
		
			return outPut;
		}

	}





}
