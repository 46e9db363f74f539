using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Compares a drawn stroke with the template set by SetTemplateToRecognize: both paths are
/// resampled to the same number of points, moved to their centroid and scaled to a unit box, and
/// the mean distance between matching points gives a score from 0 to 1. The stroke matches when
/// the score reaches the template's GestureSuccessThreshold. The stroke's direction counts, so it
/// is not rotated.
/// </summary>
public static class GestureRecognizer
{
	private const int samplePoints = 32;

	public class GestureRecognizerResult
	{
		public bool success;
		public float score;
	}

	public static Action<GestureTemplateSaved.TemplateInfo.template_description, GestureRecognizerResult> OnGestureRecognizerFinished;

	private static GestureTemplateSaved.TemplateInfo templateToRecognize;

	public static void SetTemplateToRecognize(GestureTemplateSaved.TemplateInfo template)
	{
		templateToRecognize = template;
	}

	public static void startRecognizer(ArrayList pointArr)
	{
		if(templateToRecognize == null || templateToRecognize.TemplateSaved == null || templateToRecognize.TemplateSaved.Count == 0) {
			return;
		}
		List<Vector2> stroke = new List<Vector2>();
		foreach(object point in pointArr) {
			stroke.Add((Vector2)point);
		}
		List<Vector2> candidate = Normalize(stroke);
		List<Vector2> template = Normalize(templateToRecognize.TemplateSaved);

		float distance = 0f;
		for(int i = 0; i < samplePoints; ++i) {
			distance += Vector2.Distance(candidate[i], template[i]);
		}
		distance /= samplePoints;

		GestureRecognizerResult result = new GestureRecognizerResult();
		// Half the diagonal of the unit box is the largest mean distance that still scores.
		result.score = 1f - distance / (0.5f * Mathf.Sqrt(2f));
		result.success = result.score >= templateToRecognize.GestureSuccessThreshold;

		if(OnGestureRecognizerFinished != null) {
			OnGestureRecognizerFinished(templateToRecognize.TemplateDescription, result);
		}
	}

	private static List<Vector2> Normalize(List<Vector2> points)
	{
		List<Vector2> resampled = Resample(points);
		Vector2 min = resampled[0], max = resampled[0], centroid = Vector2.zero;
		for(int i = 0; i < resampled.Count; ++i) {
			min = new Vector2(Mathf.Min(min.x, resampled[i].x), Mathf.Min(min.y, resampled[i].y));
			max = new Vector2(Mathf.Max(max.x, resampled[i].x), Mathf.Max(max.y, resampled[i].y));
			centroid += resampled[i];
		}
		centroid /= resampled.Count;
		float size = Mathf.Max(max.x - min.x, max.y - min.y);
		if(size <= 0f) {
			size = 1f;
		}
		for(int i = 0; i < resampled.Count; ++i) {
			resampled[i] = (resampled[i] - centroid) / size;
		}
		return resampled;
	}

	private static List<Vector2> Resample(List<Vector2> points)
	{
		float length = 0f;
		for(int i = 1; i < points.Count; ++i) {
			length += Vector2.Distance(points[i - 1], points[i]);
		}
		float interval = length / (samplePoints - 1);
		List<Vector2> result = new List<Vector2>();
		result.Add(points[0]);
		float covered = 0f;
		Vector2 previous = points[0];
		for(int i = 1; i < points.Count && interval > 0f; ++i) {
			Vector2 current = points[i];
			float segment = Vector2.Distance(previous, current);
			while(covered + segment >= interval && result.Count < samplePoints) {
				float t = (interval - covered) / segment;
				previous = previous + (current - previous) * t;
				result.Add(previous);
				segment = Vector2.Distance(previous, current);
				covered = 0f;
			}
			covered += segment;
			previous = current;
		}
		while(result.Count < samplePoints) {
			result.Add(points[points.Count - 1]);
		}
		return result;
	}
}
