/*
 * Drives menu music from the FSM's state changes, which arrive as hashes of state names. The
 * menu-loading and menu states start the menu clip when nothing is playing, and the match,
 * training and tutorial start states stop the music. The object survives scene loads and
 * subscribes in Start.
 */
using System;
using UnityEngine;

public class MusicDirector : MonoBehaviour, IObserver<int> {
    [SerializeField]
    private AudioClip menuMusic;
    [SerializeField]
    private AudioClip matchMusic;
    private IDisposable FSMUnsubscriber = null;

    void IObserver<int>.OnNext(int fsmStateIdx) {
        if (fsmStateIdx == "loading_main_menu".GetHashCode() && !MusicManager.Instance.IsPlaying) {
            Play();
        } else if (fsmStateIdx == "game_menu".GetHashCode() && !MusicManager.Instance.IsPlaying) {
            Play();
        } else if (fsmStateIdx == "match_start".GetHashCode() || fsmStateIdx == "train_start".GetHashCode() || fsmStateIdx == "tutorial_start".GetHashCode()) {
            Stop();
        }
    }

    void IObserver<int>.OnCompleted() {
    }

    void IObserver<int>.OnError(Exception error) {
    }

    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        FSMUnsubscriber = FSM.Instance.Subscribe(this);
    }

    /// <summary>
    /// Releases the FSM subscription and clears the field so a repeated call does nothing.
    /// </summary>
    void Dispose() {
        if (FSMUnsubscriber != null) {
            FSMUnsubscriber.Dispose();
            FSMUnsubscriber = null;
        }
    }

    private void Play() {
        MusicManager.Instance.PlayMusic(MusicManager.MusicSection.Menu, menuMusic);
    }

    /// <summary>
    /// By default the clip is kept for reuse.
    /// </summary>
    private void Stop(AudioSourcePlus.AudioSourceStopMode stopMode = AudioSourcePlus.AudioSourceStopMode.StopAndKeepClipForReuse) {
        MusicManager.Instance.StopMusic(stopMode);
    }

}
