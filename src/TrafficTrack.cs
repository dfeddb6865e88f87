using System.Collections.Generic;

// One traffic lane: a spline and its speed. A negative speed runs the lane against the road.
public class TrafficTrack
{
	public readonly BezierSplineComponent spline;
	public readonly float trackSpeed;
	public readonly List<MobCar> cars = new List<MobCar>();

	public TrafficTrack(BezierSplineComponent spline, float speed)
	{
		this.spline = spline;
		this.trackSpeed = speed;
	}

	public bool isReversed
	{
		get { return trackSpeed < 0f; }
	}
}
