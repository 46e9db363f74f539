/*
 * A MonoBehaviour that runs timed fade-outs, fade-ins and cross-fades, and sample-synchronised
 * starts, for AudioSourcePlus objects. Each kind keeps a list of per-request records served by one
 * coroutine. A public start method appends a record and starts that coroutine by name only when
 * the list grows from empty to one entry; the coroutine loops until the list empties and then
 * ends. Each Stop method removes one record and stops the coroutine once its list is empty. Timed
 * fades write ActualVolumePerc, while the private sample cross-fade uses EffectiveVolume with a
 * fixed ramp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Known issues:
// - when pausing an audiosource currently fading, the fading does not pause

public class AudioProcessor : MonoBehaviour
{
	// messa dentro dopo correzioni temporanee
	private AudioProcessor.CrossFadeAtSamplesData crossFadeAtSamplesData;

	/// <summary>
	/// Chooses what StopCrossFadeInTime leaves: the current partial volumes, or the out source at 0
	/// and the in source at 1.
	/// </summary>
	public enum StopCrossFadeVolumeMode
	{
		KeepBothAsTheyAre,
		CompleteFade
	}

	/// <summary>
	/// Chooses whether a stopped fade leaves the volume where it was or sets ActualVolumePerc back
	/// to 1.
	/// </summary>
	public enum StopFadeVolumeMode
	{
		KeepItAsItIs,
		ResetToFullVolume
	}

	/// <summary>
	/// Longest wait in seconds between fade updates; the time-step helpers shorten it when a fade
	/// has less time left.
	/// </summary>
	private const float FadeStandardTimeStep = 0.1f;
	/// <summary>
	/// A fade counts as finished once its remaining seconds fall to this or below, absorbing float
	/// rounding from summed steps. The sample coroutines also use it as their polling wait, which
	/// is shorter than a frame, so they check about once per frame.
	/// </summary>
	private const float EndFadeTolerance = 0.001f;

	/// <summary>
	/// Request to start playSource at playFromSamples once referenceSource reaches
	/// referenceSamples; a target past one clip length is split into whole wraps to count plus a
	/// remainder.
	/// </summary>
	private class PlayAtSamplesData
	{
		public readonly AudioSourcePlus playSource;
		public readonly AudioSourcePlus referenceSource;
		public readonly int playFromSamples;
		public readonly int referenceSamples;
		private int lastReferenceSamples;

		private int numLoops;
		public readonly int numLoopsToCount;

		public PlayAtSamplesData(AudioSourcePlus playSource, AudioSourcePlus referenceSource, int playFromSamples, int referenceSamples)
		{
			this.playSource = playSource;
			this.referenceSource = referenceSource;
			this.playFromSamples = playFromSamples;
			this.referenceSamples = referenceSamples;
			// Starting point for wrap detection: a later reading below the previous one counts as
			// one loop.
			lastReferenceSamples = referenceSource.TimeSamples;

			// Example: with a 44100-sample clip, a target of 100000 gives numLoopsToCount 2 and a
			// remaining target of 11800. A target exactly equal to the clip length is left
			// unsplit.
			if (referenceSamples > referenceSource.Clip.samples)
			{
				numLoopsToCount = referenceSamples / referenceSource.Clip.samples;
				this.referenceSamples = referenceSamples % referenceSource.Clip.samples;
			}
			else
				numLoopsToCount = 0;
		}

		public int LastReferenceSamples
		{
			get { return lastReferenceSamples; }
			set { lastReferenceSamples = value; }
		}

		public int NumLoops
		{
			get { return numLoops; }
			set { numLoops = value; }
		}
	}

	/// <summary>
	/// Progress record for one fade-out; FadePercentage rises from 0 toward 1 as ActualFadeSeconds
	/// accumulates, and stopMode is passed to Stop when the fade ends.
	/// </summary>
	private class FadeOutData
	{
		public readonly AudioSourcePlus audioSource;
		private float actualFadeSeconds;
		public readonly float totFadeSeconds;
		public readonly AudioSourcePlus.AudioSourceStopMode stopMode;

		public FadeOutData(AudioSourcePlus audioSource, float totFadeSeconds, AudioSourcePlus.AudioSourceStopMode stopMode)
		{
			this.audioSource = audioSource;
			this.totFadeSeconds = totFadeSeconds;
			this.stopMode = stopMode;
		}

		public float ActualFadeSeconds
		{
			get { return actualFadeSeconds; }
			set { actualFadeSeconds = value; }
		}

		public float SecondsToCompleteFade
		{
			get { return totFadeSeconds - actualFadeSeconds; }
		}

		public float FadePercentage
		{
			// Example: 0.3 seconds into a 1.5 second fade gives 0.2.
			get { return actualFadeSeconds / totFadeSeconds; }
		}

	}

	/// <summary>
	/// Same bookkeeping as FadeOutData but with no stop mode, because the fade-in coroutine does
	/// not stop the source at the end.
	/// </summary>
	private class FadeInData
	{
		public readonly AudioSourcePlus audioSource;
		private float actualFadeSeconds;
		public readonly float totFadeSeconds;

		public FadeInData(AudioSourcePlus audioSource, float totFadeSeconds)
		{
			this.audioSource = audioSource;
			this.totFadeSeconds = totFadeSeconds;
		}

		public float ActualFadeSeconds
		{
			get { return actualFadeSeconds; }
			set { actualFadeSeconds = value; }
		}

		public float SecondsToCompleteFade
		{
			get { return totFadeSeconds - actualFadeSeconds; }
		}

		public float FadePercentage
		{
			get { return actualFadeSeconds / totFadeSeconds; }
		}

	}

	/// <summary>
	/// Progress record for a timed cross-fade; one FadePercentage drives both sources, the out
	/// source at 1 minus it and the in source at it, so their percentages sum to 1 throughout.
	/// </summary>
	private class CrossFadeData
	{
		public readonly AudioSourcePlus fadeOutSource;
		public readonly AudioSourcePlus fadeInSource;
		private float actualFadeSeconds;
		public readonly float totFadeSeconds;
		public readonly AudioSourcePlus.AudioSourceStopMode stopMode;

		public CrossFadeData(AudioSourcePlus fadeOutSource, AudioSourcePlus fadeInSource, float totFadeSeconds, AudioSourcePlus.AudioSourceStopMode stopMode)
		{
			this.fadeOutSource = fadeOutSource;
			this.fadeInSource = fadeInSource;
			this.totFadeSeconds = totFadeSeconds;
			this.stopMode = stopMode;
		}

		public float ActualFadeSeconds
		{
			get { return actualFadeSeconds; }
			set { actualFadeSeconds = value; }
		}

		public float SecondsToCompleteFade
		{
			get { return totFadeSeconds - actualFadeSeconds; }
		}

		public float FadePercentage
		{
			get { return actualFadeSeconds / totFadeSeconds; }
		}

	}

	// Richiesta failsafe con cui se si pausa un audiosource il loop del crossfader si aggiorna di conseguenza il pause time
	private class CrossFadeAtSamplesData
	{
		public readonly AudioSourcePlus sourceIn;
		public readonly AudioSourcePlus sourceOut;
		/// <summary>
		/// Sample position in sourceOut where the fade starts, reduced to its remainder within one
		/// clip when it exceeds the clip length, with the whole wraps kept in numLoopsToCount.
		/// </summary>
		public int fadingSamples { get; set; }

		private int numLoops;
		public readonly int numLoopsToCount;
		private int lastReferenceSamples;

		public CrossFadeAtSamplesData(AudioSourcePlus sourceIn, AudioSourcePlus sourceOut, int samples)
		{
			this.sourceIn = sourceIn;
			this.sourceOut = sourceOut;
			fadingSamples = samples;
			numLoops = 0;
			lastReferenceSamples = sourceOut.TimeSamples;

			if (fadingSamples > sourceOut.Clip.samples)
			{
				numLoopsToCount = fadingSamples / sourceOut.Clip.samples;
				fadingSamples = fadingSamples % sourceOut.Clip.samples;
			}
			else
				numLoopsToCount = 0;
		}
		public int NumLoops
		{
			get { return numLoops; }
			set { numLoops = value; }
		}
		public int LastReferenceSamples
		{
			get { return lastReferenceSamples; }
			set { lastReferenceSamples = value; }
		}

	}
	#region privates

	/// <summary>
	/// One list per request kind, each served by its own coroutine, which runs only while that list
	/// is non-empty.
	/// </summary>
	private List<PlayAtSamplesData> playAtSamplesData = new List<PlayAtSamplesData>();
	private List<FadeOutData> fadeOuts = new List<FadeOutData>();
	private List<FadeInData> fadeIns = new List<FadeInData>();
	private List<CrossFadeData> crossFades = new List<CrossFadeData>();

	#endregion

	#region events

	/// <summary>
	/// fadeOutSource, fadeInSource
	/// </summary>
	public event Action<AudioSourcePlus, AudioSourcePlus> OnEndCrossFade;
	/// <summary>
	/// Raised with (sourceOut, sourceIn) after the sample-triggered cross-fade has stopped the out
	/// source.
	/// </summary>
	public event Action<AudioSourcePlus, AudioSourcePlus> OnEndCrossFadeAtSamples;

	#endregion

	#region public methods
	/// <summary>
	/// Queues a sample-synchronised start; only the first pending request starts the coroutine,
	/// because later ones are picked up by the loop already running.
	/// </summary>
	public void PlayAtSamplesFromSamples(AudioSourcePlus playSource, AudioSourcePlus referenceSource, int playFromSamples, int referenceSamples)
	{
		PlayAtSamplesData data = new PlayAtSamplesData(playSource, referenceSource, playFromSamples, referenceSamples);
		playAtSamplesData.Add(data);
		if (playAtSamplesData.Count == 1)
		{
			StartCoroutine("PlayAtSamplesFromSamplesCoroutine");
		}
	}

	private IEnumerator PlayAtSamplesFromSamplesCoroutine()
		{
			while (playAtSamplesData.Count > 0)
			{
				// Walks the list backwards so that RemoveAt on a fired entry does not shift
				// entries still to be visited.
				int dataIndex = playAtSamplesData.Count;
				while (dataIndex > 0)
				{
					PlayAtSamplesData data = playAtSamplesData[dataIndex - 1];


					// Fires only once the reference is past the target and enough wraps have been
					// counted. A wrap is counted whether or not the reference is past the target.
					if (data.referenceSource.TimeSamples >= data.referenceSamples)
					{
						if (data.NumLoops >= data.numLoopsToCount)
						{
							playAtSamplesData.RemoveAt(dataIndex - 1);
							// Position is set before Play so playback begins at playFromSamples
							// and not wherever the source last stood.
							data.playSource.TimeSamples = data.playFromSamples;
							data.playSource.Play ();
						}
					}
					// A drop in TimeSamples means the looping reference wrapped back to its start.
					if (data.referenceSource.TimeSamples < data.LastReferenceSamples)
						data.NumLoops++;

					data.LastReferenceSamples = data.referenceSource.TimeSamples;

					dataIndex--;
				}

				// Polls about once per frame, since this wait is shorter than a frame.
				yield return new WaitForSeconds(EndFadeTolerance);
			}
		}

	/// <summary>
	/// Overwrites any stored sample cross-fade and starts a new coroutine by name;
	/// StopCrossFadeAtSamples stops every coroutine of that name on this component.
	/// </summary>
	private void CrossFadeAtSamples(AudioSourcePlus sourceIn, AudioSourcePlus sourceOut, int samples)
	{
		crossFadeAtSamplesData = new CrossFadeAtSamplesData(sourceIn, sourceOut, samples);
		StartCoroutine("CrossFadeAtSamplesCoroutine");
	}

	private void StopCrossFadeAtSamples()
	{
		StopCoroutine("CrossFadeAtSamplesCoroutine");
	}
	private IEnumerator CrossFadeAtSamplesCoroutine()
	{
		while (true)
		{
			// Waits until sourceOut has wrapped numLoopsToCount times and reached fadingSamples
			// within the current pass.
			if (crossFadeAtSamplesData.sourceOut.TimeSamples >= crossFadeAtSamplesData.fadingSamples && crossFadeAtSamplesData.NumLoops >= crossFadeAtSamplesData.numLoopsToCount)
				break;

			if (crossFadeAtSamplesData.sourceOut.TimeSamples < crossFadeAtSamplesData.LastReferenceSamples)
				crossFadeAtSamplesData.NumLoops++;

			crossFadeAtSamplesData.LastReferenceSamples = crossFadeAtSamplesData.sourceOut.TimeSamples;

			yield return new WaitForSeconds(EndFadeTolerance);
		}

		// Copies sourceOut's position to sourceIn so both stand at the same sample when the ramp
		// starts.
		crossFadeAtSamplesData.sourceIn.TimeSamples = crossFadeAtSamplesData.sourceOut.TimeSamples;

		// sourceIn is made silent before it is unmuted, so the ramp below supplies all of its
		// volume.
		crossFadeAtSamplesData.sourceIn.EffectiveVolume = 0;
		crossFadeAtSamplesData.sourceIn.Unmute(false);

		int index = 0;

		// Ten steps of 0.1 seconds give a ramp of about one second: sourceIn rises from 0 to 1 and
		// sourceOut drops by 1 in total, whatever sample count was requested.
		while (index < 10)
		{
			yield return new WaitForSeconds(FadeStandardTimeStep);
			crossFadeAtSamplesData.sourceIn.EffectiveVolume += FadeStandardTimeStep;
			crossFadeAtSamplesData.sourceOut.EffectiveVolume -= FadeStandardTimeStep;
			index++;
		}

		// Stops with StopAndRemoveClipReference, whereas the timed cross-fade uses the caller's
		// stop mode.
		crossFadeAtSamplesData.sourceOut.Stop(AudioSourcePlus.AudioSourceStopMode.StopAndRemoveClipReference);

		if (OnEndCrossFadeAtSamples != null)
		{
			OnEndCrossFadeAtSamples(crossFadeAtSamplesData.sourceOut, crossFadeAtSamplesData.sourceIn);
		}
	}

	/// <summary>
	/// Queues a timed cross-fade; the shared coroutine starts only for the first entry. Pairs are
	/// not merged, so the same pair can be queued more than once.
	/// </summary>
	public void CrossFadeInTime(AudioSourcePlus fadeOutSource, AudioSourcePlus fadeInSource, float seconds, AudioSourcePlus.AudioSourceStopMode stopMode)
	{
		CrossFadeData data = new CrossFadeData(fadeOutSource, fadeInSource, seconds, stopMode);

		crossFades.Add(data);

		if (crossFades.Count == 1)
		{
			StartCoroutine("CrossFadeInTimeCoroutine");
		}
	}

	/// <summary>
	/// Returns the index of the first entry matching both sources in this order, or -1.
	/// </summary>
	private int GetCrossFadeIndex(AudioSourcePlus sourceOut, AudioSourcePlus sourceIn)
	{
		for (int i = 0; i < crossFades.Count; i++)
		{
			if (crossFades[i].fadeOutSource == sourceOut && crossFades[i].fadeInSource == sourceIn)
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Cancels one cross-fade for the ordered pair without stopping the out source or raising
	/// OnEndCrossFade; returns false when no such entry exists.
	/// </summary>
	public bool StopCrossFadeInTime(AudioSourcePlus sourceOut, AudioSourcePlus sourceIn, StopCrossFadeVolumeMode volumeMode = StopCrossFadeVolumeMode.KeepBothAsTheyAre)
	{
		int index = GetCrossFadeIndex(sourceOut, sourceIn);

		if (index == -1)
			return false;

		crossFades.RemoveAt(index);

		// The coroutine is stopped only when no cross-fades remain, since it serves every pair.
		if (crossFades.Count == 0)
			StopCoroutine("CrossFadeInTimeCoroutine");

		if (volumeMode == StopCrossFadeVolumeMode.CompleteFade)
		{
			sourceOut.ActualVolumePerc = 0;
			sourceIn.ActualVolumePerc = 1;
		}

		return true;
	}

	/// <summary>
	/// Picks the next wait: 0.1 seconds, or less if a fade is closer to its end. Example: fades
	/// with 0.5 and 0.04 seconds left give 0.04, so the second lands on its total and does not
	/// overshoot it.
	/// </summary>
	private float GetCrossFadeTimeStep()
	{
		float step = FadeStandardTimeStep;

		for (int i = 0; i < crossFades.Count; i++)
		{
			CrossFadeData data = crossFades[i];
			if (data.SecondsToCompleteFade < step)
				step = data.SecondsToCompleteFade;
		}

		return step;
	}

	private IEnumerator CrossFadeInTimeCoroutine()
	{
		while (crossFades.Count > 0)
		{
			float timeStep = GetCrossFadeTimeStep();
			// Progress is advanced by the requested step after the wait, not by the real time that
			// passed.
			yield return new WaitForSeconds(timeStep);

			int dataIndex = crossFades.Count;

			while (dataIndex > 0)
			{
				CrossFadeData data = crossFades[dataIndex - 1];

				data.ActualFadeSeconds += timeStep;

				data.fadeOutSource.ActualVolumePerc = 1f - data.FadePercentage;
				data.fadeInSource.ActualVolumePerc = data.FadePercentage;

				// On completion the out source is stopped with the request's mode, the entry is
				// removed, and then listeners are told; the in source keeps playing.
				if (data.SecondsToCompleteFade <= EndFadeTolerance)
				{
					data.fadeOutSource.Stop(data.stopMode);

					crossFades.RemoveAt(dataIndex - 1);

					if (OnEndCrossFade != null)
					{
						OnEndCrossFade(data.fadeOutSource, data.fadeInSource);
					}

				}


				dataIndex--;
			}
		}
	}

	/// <summary>
	/// Reports whether the source appears in any fade-out, any fade-in or either side of any
	/// cross-fade.
	/// </summary>
	private bool SourceIsAlreadyFading(AudioSourcePlus source)
	{
		for (int i = 0; i < fadeOuts.Count; ++i)
		{
			if (fadeOuts[i].audioSource == source)
				return true;
		}

		for (int i = 0; i < fadeIns.Count; ++i)
		{
			if (fadeIns[i].audioSource == source)
				return true;
		}

		for (int i = 0; i < crossFades.Count; ++i)
		{
			if (crossFades[i].fadeOutSource == source || crossFades[i].fadeInSource == source)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Queues a fade-out to silence followed by Stop with stopMode; a source that is already fading
	/// gets a second record, and both records write its volume.
	/// </summary>
	public void FadeOutInTime(AudioSourcePlus source, float seconds, AudioSourcePlus.AudioSourceStopMode stopMode)
	{
		FadeOutData data = new FadeOutData(source, seconds, stopMode);

		fadeOuts.Add(data);

		if (fadeOuts.Count == 1)
		{
			StartCoroutine("FadeOutInTimeCoroutine");
		}
	}

	private int GetFadeOutIndex(AudioSourcePlus source)
	{
		for (int i = 0; i < fadeOuts.Count; i++)
		{
			if (fadeOuts[i].audioSource == source)
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Cancels the first fade-out for source without calling Stop; returns false if none is
	/// pending.
	/// </summary>
	public bool StopFadeOutInTime (AudioSourcePlus source, StopFadeVolumeMode volumeMode = StopFadeVolumeMode.KeepItAsItIs)
	{
		int index = GetFadeOutIndex(source);

		if (index == -1)
			return false;

		fadeOuts.RemoveAt(index);

		if (fadeOuts.Count == 0)
			StopCoroutine("FadeOutInTimeCoroutine");

		if (volumeMode == StopFadeVolumeMode.ResetToFullVolume)
			source.ActualVolumePerc = 1;
    
		return true;
	}

	/// <summary>
	/// Same rule as GetCrossFadeTimeStep, applied to the fade-out list.
	/// </summary>
	private float GetFadeOutTimeStep()
	{
		float step = FadeStandardTimeStep;

		for (int i = 0; i < fadeOuts.Count; i++)
		{
			FadeOutData data = fadeOuts[i];
			if (data.SecondsToCompleteFade < step)
				step = data.SecondsToCompleteFade;
		}

		return step;
	}

	private IEnumerator FadeOutInTimeCoroutine()
	{
		while (fadeOuts.Count > 0)
		{
			float timeStep = GetFadeOutTimeStep();
			yield return new WaitForSeconds(timeStep);

			int dataIndex = fadeOuts.Count;
			while (dataIndex > 0)
			{
				FadeOutData data = fadeOuts[dataIndex - 1];
				data.ActualFadeSeconds += timeStep;
				// Example: 0.3 seconds into a 1 second fade sets volume 0.7.
				data.audioSource.ActualVolumePerc = 1f - data.FadePercentage;

				if (data.SecondsToCompleteFade <= EndFadeTolerance)
				{
					data.audioSource.Stop(data.stopMode);

					fadeOuts.RemoveAt(dataIndex - 1);
				}

				dataIndex--;
			}
		}
	}

	/// <summary>
	/// Volume is not set here; the first write comes after the first wait and is step divided by
	/// seconds, for example 0.05 for a 2 second fade.
	/// </summary>
	public void FadeInInTime(AudioSourcePlus source, float seconds)
	{
		FadeInData data = new FadeInData(source, seconds);

		fadeIns.Add(data);

		if (fadeIns.Count == 1)
		{
			StartCoroutine("FadeInInTimeCoroutine");
		}

	}

	/// <summary>
	/// Cancels the first fade-in for source; ResetToFullVolume jumps it to 1, and otherwise it
	/// keeps its partial value.
	/// </summary>
	public bool StopFadeInInTime(AudioSourcePlus source, StopFadeVolumeMode volumeMode = StopFadeVolumeMode.KeepItAsItIs)
	{
		int index = GetFadeInIndex(source);

		if (index == -1)
			return false;

		fadeIns.RemoveAt(index);

		if (fadeIns.Count == 0)
			StopCoroutine("FadeInInTimeCoroutine");

		if (volumeMode == StopFadeVolumeMode.ResetToFullVolume)
			source.ActualVolumePerc = 1;
		
		return true;
	}

	private int GetFadeInIndex(AudioSourcePlus source)
	{
		for (int i = 0; i < fadeIns.Count; i++)
		{
			if (fadeIns[i].audioSource == source)
				return i;
		}

		return -1;
	}

	private float GetFadeInTimeStep()
	{
		float step = FadeStandardTimeStep;

		for (int i = 0; i < fadeIns.Count; i++)
		{
			FadeInData data = fadeIns[i];
			if (data.SecondsToCompleteFade < step)
				step = data.SecondsToCompleteFade;
		}

		return step;
	}

	private IEnumerator FadeInInTimeCoroutine()
	{
		while (fadeIns.Count > 0)
		{
			float timeStep = GetFadeInTimeStep();
			yield return new WaitForSeconds(timeStep);

			int dataIndex = fadeIns.Count;
			while (dataIndex > 0)
			{
				FadeInData data = fadeIns[dataIndex - 1];

				data.ActualFadeSeconds += timeStep;
				data.audioSource.ActualVolumePerc = data.FadePercentage;

				// A finished fade-in is only removed; the source keeps playing at the last
				// percentage written.
				if (data.SecondsToCompleteFade <= EndFadeTolerance)
				{
					fadeIns.RemoveAt(dataIndex - 1);
				}

				dataIndex--;
			}
		}
	}

	#endregion
}
