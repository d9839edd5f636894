/*
 * The first time swa is activated, the sound fades in over 0.5 s, plays for 2 s and fades out over
 * 0.5 s, and then this component disables itself. once stops it from starting again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pzl2_bridgeSound : MonoBehaviour {

    AudioSource audio;

    public SwitchActivator swa;

    bool once;

	void Start () {
        audio = GetComponent<AudioSource>();
	}
	
	void Update () {
		if(swa.activated && !once)
        {
            StartCoroutine(AudioAutoFade.FadeAudio(0.5f, "in", audio));
            once = true;
            StartCoroutine(ZavrsiSound());
        }
	}

    IEnumerator ZavrsiSound()
    {
        yield return new WaitForSeconds(2f);
        StartCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", audio));
        yield return new WaitForSeconds(0.5f);
        this.enabled = false;
    }
}
