/*
 * Checks the game's math helpers by calling their static methods directly: drag and Magnus
 * coefficient lookups, an in-place list shuffle, a blend between projection matrices, splitting
 * the goal mouth around the keeper, and circle, segment, text-parsing and Hermite curve routines.
 * Each test builds its own values and shares no state with the others.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Game code that rests on the engine's value types: ball aerodynamics tables, camera projection
// blending, field geometry and random shuffles.
public class MathTests
{
	[Fact]
	public void AirDragFollowsTheTableAndHoldsItsEndsOutsideIt()
	{
		Assert.Equal(0.22f, AirDrag_Speed_NoSpin.GetAirDragCd(14f), 3);
		// Speeds 5 and 50 fall outside the table, so they expect the end coefficients to be held
		// there.
		Assert.Equal(0.45f, AirDrag_Speed_NoSpin.GetAirDragCd(5f), 3);
		Assert.Equal(0.19f, AirDrag_Speed_NoSpin.GetAirDragCd(50f), 3);
		float drop = AirDrag_Speed_NoSpin.GetAirDragCd(12f);
		// Speed 12 is only bounded, so this check does not fix how values between table rows are
		// interpolated.
		Assert.InRange(drop, 0.27f, 0.43f);
	}

	[Fact]
	public void MagnusLiftUsesTheHighReynoldsTableAboveTheSwitchSpeed()
	{
		// Speed 30 is above the switch speed, so the high-Reynolds table answers.
		Assert.Equal(0.20f, Magnus_SpinFactor.GetMagnusCm(0.14f, 30f), 3);
		Assert.Equal(0.26f, Magnus_SpinFactor.GetMagnusCm(0.10f, 10f), 3);
	}

	[Fact]
	public void ShuffleKeepsEveryItemAndCanLeaveTheLastOneInPlace()
	{
		bool lastStayed = false;
		// With 200 runs, at least one is very likely to leave item 3 last, provided the shuffle
		// allows it.
		for (int i = 0; i < 200; i++)
		{
			var list = new List<int> { 0, 1, 2, 3 };
			list.Shuffle();
			Assert.Equal(new[] { 0, 1, 2, 3 }, list.OrderBy(x => x));
			lastStayed |= list[3] == 3;
		}
		Assert.True(lastStayed);
	}

	[Fact]
	public void ProjectionLerpBlendsPerspectiveIntoOrthographic()
	{
		Matrix4x4 perspective = Matrix4x4.Perspective(60f, 1.5f, 0.3f, 100f);
		Matrix4x4 ortho = Matrix4x4.Ortho(-7.5f, 7.5f, -5f, 5f, 0.3f, 100f);
		Matrix4x4 half = Matrix4x4Extension.MatrixLerp(perspective, ortho, 0.5f);
		// A perspective matrix has m32 = -1 and m33 = 0, and an orthographic one has 0 and 1, so
		// halfway gives -0.5 and 0.5.
		Assert.Equal(-0.5f, half.m32, 4);
		Assert.Equal(0.5f, half.m33, 4);
		Assert.Equal(perspective, Matrix4x4Extension.MatrixLerp(perspective, ortho, 0f));
	}

	[Fact]
	public void GoalMouthSplitsIntoAreasAroundTheKeeper()
	{
		// Goal 7.32 wide and 2.44 high on the z/y plane, keeper covering 3 by 1.8 in its middle.
		Rect goal = RectUtility.GetRect(new Vector3(0f, 2.44f, -3.66f), new Vector3(0f, 0f, 3.66f));
		Rect keeper = new Rect(-1.5f, 1.8f, 3f, -1.8f);
		Rect[] areas = RectUtility.SubRect(goal, keeper);
		Assert.Equal(-2.44f, goal.height, 4);
		// 3.66 - 1.5 = 2.16 is the gap beside the keeper.
		Assert.Equal(2.16f, areas[1].width, 4);
		Assert.Equal(1.5f, areas[6].xMin, 4);
		Assert.Equal(3.66f, areas[6].xMax, 4);
		// Above the keeper, 2.44 - 1.8 = 0.64 is left, negative like the goal's height.
		Assert.Equal(-0.64f, areas[3].height, 4);
		Assert.Equal(0f, areas[3].yMax - keeper.yMin, 4);
	}

	[Fact]
	public void CircleLineTestOnTheFieldIgnoresHeight()
	{
		Vector3 centre = new Vector3(10f, 0f, 5f);
		// z 5.5 is 0.5 from the centre, inside radius 1; y = 10 is ignored.
		Assert.True(GeometryTool.CircleLineIntersectXZ(new Vector3(0f, 10f, 5.5f), new Vector3(20f, 10f, 5.5f), centre, 1f));
		Assert.False(GeometryTool.CircleLineIntersectXZ(new Vector3(0f, 0f, 7f), new Vector3(20f, 0f, 7f), centre, 1f));
	}

	[Fact]
	public void CrossingSegmentsGiveTheirMeetingPoint()
	{
		Vector2 result = Vector2.zero;
		// The diagonals of the 2 by 2 square meet at (1, 1).
		Assert.True(IntersectionUtils.isSegmentIntersectOnLine(new Vector2(0f, 0f), new Vector2(2f, 2f), new Vector2(0f, 2f), new Vector2(2f, 0f), ref result));
		Assert.Equal(1f, result.x, 4);
		Assert.Equal(1f, result.y, 4);
	}

	[Fact]
	public void VectorTextParsesBackIntoTheVector()
	{
		Vector3 parsed;
		Assert.True(Vector3.zero.TryParse(new Vector3(1.5f, -2f, 3f).ToString(), out parsed));
		Assert.Equal(new Vector3(1.5f, -2f, 3f), parsed);
		// Two components are rejected.
		Assert.False(Vector3.zero.TryParse("(1, 2)", out parsed));
	}

	[Fact]
	public void HermiteSegmentsStartAndEndOnTheirPoints()
	{
		var points = new[] { Vector3.zero, new Vector3(4f, 2f, 0f), new Vector3(8f, 0f, 1f) };
		// Three points make two segments, and t = 1 gives each segment's end point.
		Vector3[] atEnd = HermiteCurveCalculator.HermiteInterpolation(1f, points, Vector3.right, Vector3.forward);
		Assert.Equal(points[1], atEnd[0]);
		Assert.Equal(points[2], atEnd[1]);
		Assert.Equal(points[0], HermiteCurveCalculator.HermiteInterpolation(0f, points, Vector3.right, Vector3.forward)[0]);
	}
}
