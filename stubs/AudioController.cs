// Stand-in for the audio manager plug-in: a device that keeps category volumes and what plays, and prints one line per call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
	public static List<string> playing = new List<string>();
	public static string music;

	public static void Play(string audioID)
	{
		Console.WriteLine("audio: play " + audioID);
		if (!playing.Contains(audioID)) playing.Add(audioID);
	}

	public static void Stop(string audioID)
	{
		Console.WriteLine("audio: stop " + audioID);
		playing.Remove(audioID);
		if (music == audioID) music = null;
	}

	public static void StopAll(float fadeOut)
	{
		Console.WriteLine("audio: stop all");
		playing.Clear();
		music = null;
	}

	/// <summary>Music plays one track at a time: a new track replaces the last.</summary>
	public static void PlayMusic(string audioID)
	{
		Console.WriteLine("audio: music " + audioID);
		if (music != null) playing.Remove(music);
		music = audioID;
		if (!playing.Contains(audioID)) playing.Add(audioID);
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		Console.WriteLine("audio: volume " + name + " " + volume.ToString(System.Globalization.CultureInfo.InvariantCulture));
		categoryVolumes[name] = volume;
	}
}
