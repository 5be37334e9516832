/*
 * A directed link between two waypoints that builds parallel lane segments, each shifted sideways
 * from the straight line joining them. RecalculateLines needs both from and to set, because it
 * reads their positions. It rebuilds the lines list that WayPoint's gizmo drawing reads.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CustomRoadNavigation {
[System.Serializable]
public class Edge {
	[HideInInspector]
	public WayPoint from;
	public WayPoint to;

	public int linesCount;
	public float lineWidth;
	public float centerLinesOffset;	
	public float fromWPCenterOffset;
	public float toWPCenterOffset;


	Vector3 direction;
	Vector3 offsetDirection;
	float distance;

		public List<Line> lines;
		
		public   Vector3 Direction {
			get {

					return to.tForm.position - from.tForm.position;
			}
		}

		public Vector3 OffsetDirection {
			get {
				// Crossing with down keeps the result horizontal and at right angles to the edge.
				// It is unit length, and lane offsets are scaled along it.
				return Vector3.Cross(to.tForm.position - from.tForm.position, Vector3.down).normalized;
			}
		}

		public  float Weight {
			get {
				
					return (Vector3.Distance(from.tForm.position,to.tForm.position));
			}
		}

		public List<Line> Lines {
			get{
				if(lines == null)
				{
					lines = new List<Line>();
				}
				return lines; 
			}
		}

		public float GetLineOffset(int lineNum = 0)
		{
			return (centerLinesOffset + lineNum*lineWidth + lineWidth/2);
		}

		public float GetLineStartOffset(int lineNum = 0)
		{
			// Lane i is placed at its centre: the base offset plus i widths plus half a width. For
			// example, offset 0.2, width 2.4 and lane 1 give 0.2 + 2.4 + 1.2 = 3.8.
			return (fromWPCenterOffset + lineNum*lineWidth + lineWidth/2);
		}

		public float GetLineEndOffset(int lineNum = 0)
		{
			return (toWPCenterOffset + lineNum*lineWidth + lineWidth/2);
		}

		//makes a Line Struct which includes a start position and end position
		public void RecalculateLines()
		{
			// Clearing first stops lanes from piling up over repeated calls. Lines creates the
			// list if it is null.
			Lines.Clear();
			
			
			Vector3 fPos = from.tForm.position;
			Vector3 tPos = to.tForm.position;

		   for (int i =0; i< linesCount ; i++) {

					Vector3 fromOffsetDirection = OffsetDirection * GetLineStartOffset(i);
					Vector3 toOffsetDirection = OffsetDirection * GetLineEndOffset(i);

					Lines.Add (new Line (fPos + fromOffsetDirection, tPos + toOffsetDirection));
			}

			
		}
		
		
}

	public struct Line{
		public Vector3 start;
		public Vector3 end;

		public Line(Vector3 start, Vector3 end) : this(){

			this.start = start;
			this.end = end;
		
		}

		public float magnitude{get {return (end - start).magnitude;}}

		public float sqrMagnitude{get{return (end-start).sqrMagnitude;}}
	}


	}
