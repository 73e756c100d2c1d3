/*
 * Plays sound effects as one-shots, cycling through the AudioSource components on its GameObject
 * and caching clips loaded by name from the Resources SFX folder; the object persists across scene
 * loads and is reached through a lazily found static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class HTSoundEffect : MonoBehaviour {
	private static HTSoundEffect soundEffect;
	public Dictionary<string,AudioClip> AudioList=new Dictionary<string,AudioClip> ();
	public AudioSource[] audios;
	public int audio_index=0;
	void Awake () {
		audios = GetComponents<AudioSource>();
		DontDestroyOnLoad(transform.gameObject);
	}
	public static HTSoundEffect Instance() {
		if(!soundEffect) {
			soundEffect= FindObjectOfType(typeof(HTSoundEffect)) as HTSoundEffect;
		}
		return soundEffect;
	}
	public void PlayEffect(string name,float vl=1){
		if(name!=null){
			// The index advances before use, so with three sources successive plays go to 1, 2, 0,
			// 1.
			audio_index++;
			if(audio_index >= audios.Length){
				audio_index=0;
			}
			audios[audio_index].volume=vl;
			audios[audio_index].PlayOneShot(getAudio(name));
		}
		Debug.Log ("Play effect "+name);
		Debug.Log("audio "+getAudio(name));
	}
	public AudioClip getAudio(string name){
		if (name == null) {
			return null;		
		}
		if(AudioList.ContainsKey (name) == false){
			AudioClip clip = Resources.Load("SFX/"+name) as AudioClip;
			if(clip==null){
				Debug.Log ("Null audio");	
			}
			AudioList.Add(name,clip);
		}
		return AudioList [name];
	}
}
