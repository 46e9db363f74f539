using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Menus, their sounds and settings, and the JSON the game saves.
public class MenusTests
{
	// The players save: SerializeSave writes it XOR'd with '&', and it reads back as PlayersSaver does
	// (FilesUtility.ReadFromDataPathToChar, XOR, ValidateJson, Deserialize) with the types its callers cast.
	[Fact]
	public void SavedJsonReadsBackThroughTheSaversPath()
	{
		var player = new Dictionary<string, object> {
			{ "id", "p\"1\\" }, { "age", 19 }, { "value", 1250000L }, { "power", 61.5f }, { "injured", false }, { "agent", null },
			{ "skills", new List<object> { 3, 4.25, "feat" } } };
		var root = new Dictionary<string, object> { { "players", new List<object> { player } } };
		string name = "menus_test_players";

		MiniJSON.Json.SerializeSave(root, FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + name + ".txt", '&');
		char[] data = FilesUtility.ReadFromDataPathToChar(name + ".txt");
		Assert.DoesNotContain("players", new string(data));
		string content = new string(FilesUtility.XOR(data, '&'));

		Assert.True(FilesUtility.ValidateJson(content));
		var json = (Dictionary<string, object>)MiniJSON.Json.Deserialize(content);
		var read = (Dictionary<string, object>)((List<object>)json["players"])[0];
		Assert.Equal("p\"1\\", read["id"]);
		Assert.Equal(19L, (long)read["age"]);
		Assert.Equal(1250000L, (long)read["value"]);
		Assert.Equal(61.5, (double)read["power"]);
		Assert.Equal(false, read["injured"]);
		Assert.Null(read["agent"]);
		Assert.Equal(new List<object> { 3L, 4.25, "feat" }, (List<object>)read["skills"]);
		Assert.Null(MiniJSON.Json.Deserialize("{\"players\": [1, }"));
	}

	// The music source takes the saved options (volume, and "MusicMuted" 0 meaning muted) when it
	// wakes; MusicManager plays once per section and stops.
	[Fact]
	public void MusicTakesTheSavedOptionsAndPlaysOncePerSection()
	{
		Host.Reset();
		PlayerPrefs.SetFloat("MusicVolume", 0.3f);
		PlayerPrefs.SetInt("MusicMuted", 0);
		var music = new GameObject("Music");
		AudioSource source = music.AddComponent<AudioSource>();
		music.AddComponent<MusicAudioSourceInit>();

		Assert.Equal(0.3f, MusicAudioSource.Volume);
		Assert.True(MusicAudioSource.MuteState);
		Assert.True(source.mute);
		Assert.Equal(0.3f, source.volume, 3);

		var clip = new AudioClip();
		Assert.Equal(MusicManager.PlayMusicResult.DidPlay, MusicManager.Instance.PlayMusic(MusicManager.MusicSection.Menu, clip));
		Assert.True(MusicManager.Instance.IsPlaying);
		Assert.True(source.loop);
		Assert.Equal(MusicManager.PlayMusicResult.DidntPlayCauseAlreadyInSection, MusicManager.Instance.PlayMusic(MusicManager.MusicSection.Menu, new AudioClip()));
		Assert.Same(clip, source.clip);

		Assert.Equal(MusicManager.StopMusicResult.DidStop, MusicManager.Instance.StopMusic(AudioSourcePlus.AudioSourceStopMode.StopAndRemoveClipReference));
		Assert.False(MusicManager.Instance.IsPlaying);
		Assert.Null(source.clip);
		Assert.Equal(MusicManager.StopMusicResult.DidntStopBecauseAlreadyStopped, MusicManager.Instance.StopMusic(AudioSourcePlus.AudioSourceStopMode.StopAndKeepClipForReuse));
	}

	// A second crowd sound goes to the free crowd source, and the one playing fades out over half a
	// second (AudioProcessor, in the frame loop) and is stopped without its clip.
	[Fact]
	public void NewCrowdSoundFadesOutThePlayingOne()
	{
		Host.Reset();
		StadiumAudioSource.CreateStadiumAudioSource(new GameObject("Stadium"), true, "CrowdAmbienceSource");
		StadiumAudioSource.Volume = 1f;
		AudioSourcePlus first = StadiumAudioSource.GetSourceCrowd(0);
		AudioSourcePlus second = StadiumAudioSource.GetSourceCrowd(1);

		StadiumAudioSource.PlayCrowd(new AudioClip());
		Assert.True(first.IsPlaying);
		StadiumAudioSource.PlayCrowd(new AudioClip());
		Assert.True(second.IsPlaying);
		float start = Time.time;

		Host.Frame();
		Host.Frame();
		Host.Frame();
		Host.Frame();
		Assert.True(first.IsPlaying);
		Assert.InRange(first.ActualVolumePerc, 0.01f, 0.99f);

		Assert.True(Host.RunUntil(() => !first.IsPlaying, 60));
		Assert.True(Time.time - start >= 0.45f);
		Assert.Null(first.Clip);
		Assert.True(second.IsPlaying);
		Assert.Equal(1f, second.ActualVolumePerc);
	}

	// The options' game effects settings reach the effect sources that StandardAudioSourceInit wraps,
	// through their audio group.
	[Fact]
	public void GameEffectsOptionsReachTheEffectSources()
	{
		Host.Reset();
		var fx = new GameObject("StandardSource");
		AudioSource source = fx.AddComponent<AudioSource>();
		fx.AddComponent<StandardAudioSourceInit>();

		GameFXAudioSource.Volume = 0.5f;
		GameFXAudioSource.MuteState = true;
		Assert.Equal(0.5f, source.volume, 3);
		Assert.True(source.mute);

		GameFXAudioSource.MuteState = false;
		Assert.False(source.mute);
		Assert.False(GameFXAudioSource.MuteState);
	}
}
