/*
 * Checks the road graph in scene 6: links that are set up when waypoints activate, the lane
 * offsets of an edge, shortest routes and loops, and the empty result when no route exists. Point
 * finds a WayPoint by its object name, and Names lists a path's waypoint names in order.
 */
using System;
using System.Linq;
using CustomRoadNavigation;
using UnityEngine;
using Xunit;

public class RoadTests
{
	static WayPoint Point(string name) { return Game.Get<WayPoint>(name); }

	static string[] Names(Path path) { return path.PathWayPoints.Select(p => p.gameObject.name).ToArray(); }

	[Fact]
	public void TheTestSceneLogsTheRouteItFound()
	{
		// The scene logs the route it finds on start, and a line reading 3 is expected.
		Game.Load(6);
		Game.Wait(0.02f);
		Assert.Contains("3" + Environment.NewLine, Game.Log.ToString());
	}

	[Fact]
	public void LanesLieOnOneSideOfTheirEdgeAtTheirOffsetsAndAnEmptyLinkSlotIsSkipped()
	{
		Game.Load(6);
		Edge edge = Point("A").links[0];
		Assert.Same(Point("A"), edge.from);
		// The new waypoint is built inactive so its lists can be filled before activation.
		// Activating it adds it to A's linkedWayPoints and sets it as the from of its own edge,
		// and the null slot in its list causes no failure.
		GameObject added = new GameObject("G");
		added.SetActive(false);
		WayPoint g = added.AddComponent<WayPoint>();
		g.linkedWayPoints = new System.Collections.Generic.List<Transform> { null, Point("A").transform };
		g.links = new System.Collections.Generic.List<Edge> { new Edge { to = Point("A") } };
		added.SetActive(true);
		Assert.Contains(added.transform, Point("A").linkedWayPoints);
		Assert.Same(g, g.links[0].from);
		// A's first edge has two lanes: the first starts at (-60,0,-61.4), and the second ends at
		// (0,0,-63.8) and is 60 long.
		Assert.Equal(2, edge.Lines.Count);
		Assert.Equal(new Vector3(-60, 0, -61.4f), edge.Lines[0].start);
		Assert.Equal(new Vector3(0, 0, -63.8f), edge.Lines[1].end);
		Assert.Equal(60, edge.Lines[1].magnitude, 3);
	}

	[Fact]
	public void TheRouteHasTheFewestEdgesAndALoopRunsBackToItsStart()
	{
		Game.Load(6);
		// From near A to near D the route is A, E, D, which is two edges and the fewest. The loop
		// between these positions runs A, B, C, D, and its fourth edge leads back to A, so after
		// four MoveNext calls the current edge starts at A again.
		Path path = RoadSystem.GetPathQuick(new Vector3(-59, 0, -59), new Vector3(-60, 0, 59));
		Assert.Equal(new[] { "A", "E", "D" }, Names(path));
		Assert.Equal(2, path.PathEdges.Length);
		Assert.Same(Point("E"), path.PathEdges[0].to);

		Path loop = RoadSystem.GetPathQuickLoop(new Vector3(-60, 0, -60), new Vector3(0, 0, 60));
		Assert.Equal(new[] { "A", "B", "C", "D" }, Names(loop));
		Assert.Equal(Path.PathTypes.Loop, loop.pathType);
		Assert.Same(Point("A"), loop.PathEdges[3].to);
		for (int i = 0; i < 4; i++)
			loop.MoveNext();
		Assert.Same(Point("A"), loop.CurrentEdge.from);
	}

	[Fact]
	public void WithNoRouteTheSearchReportsItAndGivesAnInvalidEmptyPath()
	{
		Game.Load(6);
		// F is unreachable, and the search logs PATH DOES NOT EXIST. This path, a loop through F,
		// and a loop from A to A all come back empty and not valid.
		Path path = RoadSystem.GetPathQuick(Point("A"), Point("F"));
		Assert.Contains("PATH DOES NOT EXIST", Game.Log.ToString());
		foreach (Path empty in new[] { path, RoadSystem.GetPathQuickLoop(Point("A"), Point("C"), Point("F")), RoadSystem.GetPathQuickLoop(Point("A"), Point("A")) })
		{
			Assert.Empty(empty.PathWayPoints);
			Assert.Empty(empty.PathEdges);
			Assert.False(empty.valid);
		}
	}
}
