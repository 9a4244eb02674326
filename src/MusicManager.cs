/*
 * Keeps background music with the reader: MoveToNewPage places this audio object at a page's
 * camera, and ChangeAudioClip replaces the clip and restarts playback.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public main _main;

	// Use this for initialization
	void Start () {

		GameObject c = GameObject.Find("start_point");
		_main = c.GetComponent<main>();

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void MoveToNewPage(GenericPage _page){
		transform.position = _page.GetCamera().transform.position;
	}

	public bool ChangeAudioClip(AudioClip _Clip){
		audio.clip = _Clip;
		audio.Play();
		return true;
	}
}
