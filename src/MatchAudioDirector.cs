using System;
using UnityEngine;
using MatchSimulator;

public class MatchAudioDirector : MonoBehaviour, IObserver<Simulator>
{
	private static MatchAudioDirector instance;
	public static MatchAudioDirector Instance { get { return instance; } }
	void Awake() { instance = this; }
	void IObserver<Simulator>.OnNext(Simulator simulator) {}
	void IObserver<Simulator>.OnCompleted() {}
	void IObserver<Simulator>.OnError(Exception error) {}
	public void SkipGame() {}
}
