/*
 * Plays and sets the volume of the audio objects in soundList from shared GameSound state: each
 * frame, every sound whose isSoundStart flag is set is played once and its flag cleared.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public GameObject[] soundList = new GameObject[GameSound.soundCount];
	
	// Use this for initialization
	void Start () {
		for(int i = 1; i <= GameSound.soundCount; i++){
			soundList[i-1].GetComponent<AudioSource>().Stop();
			// volume is a percentage, so 50 gives 0.5.
			soundList[i-1].GetComponent<AudioSource>().volume= GameSound.volume * 0.01f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		int i = 0;
		for(i = 1; i <= GameSound.soundCount; i++){
			if(GameSound.isSoundStart[i-1]){
				soundList[i-1].GetComponent<AudioSource>().Play();
				GameSound.isSoundStart[i-1] = false;
			}
		}
		
		if(GameSound.soundChanged){
			GameSound.soundChanged = false;
			for(i = 1; i <= GameSound.soundCount; i++){
				soundList[i-1].GetComponent<AudioSource>().volume= GameSound.volume * 0.01f;
			}
		}
	}
}
