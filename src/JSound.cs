/*
 * Loops the first clip of pSounds from Start, so the array needs at least one clip. PlayAudioClip
 * makes a new object at the origin with its own AudioSource and returns that source so the caller
 * can control it.
 */
using UnityEngine;

[System.Serializable]
public class JSound : MonoBehaviour {

	public AudioClip[] pSounds;
	
	public void Start()
	{
		PlayAudioClip(pSounds[0], 1, true);
	}
	
	public AudioSource PlayAudioClip(AudioClip clip, float volume, bool loop) {
		
		AudioSource audioSource;
		GameObject oneShotGameObject = new GameObject("One shot audio");
		oneShotGameObject.transform.position = new Vector3(0, 0, 0);
	
		audioSource 		= oneShotGameObject.AddComponent<AudioSource>();
		audioSource.clip 	= clip;
		audioSource.volume 	= volume;
		audioSource.loop 	= loop;
		audioSource.Play();
		
		return audioSource;
	}
	
}
