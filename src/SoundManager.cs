/*
 * Plays six one-shot sound effects through the AudioSource on its object. It reaches them through
 * a static instance that Awake sets, so the static Play methods need that Awake to have run first.
 * A second SoundManager would replace the first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip clipPopout, clipCategory, clipClick, clipShutter, clipBuy, clipPoeni;
	static SoundManager instance;
	AudioSource audioSource;

	void Awake(){
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	static void Play(AudioClip clip){
		instance.audioSource.PlayOneShot(clip);
	}

	public static void PlayPopout(){ Play(instance.clipPopout); }
	public static void PlayCategory(){ Play(instance.clipCategory); }
	public static void PlayClick(){ Play(instance.clipClick); }
	public static void PlayShutter(){ Play(instance.clipShutter); }
	public static void PlayBuy(){ Play(instance.clipBuy); }
	public static void PlayPoeni(){ Play(instance.clipPoeni); }
}
