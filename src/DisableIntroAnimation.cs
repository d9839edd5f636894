/*
 * Trigger that saves, in PlayerPrefs, which intro sequences have already been passed. Each ticked
 * flag writes 1 to its own key when an object tagged Player enters. Every Player entry also turns
 * on listenCheckpoints on the player's PlayerBehaviour, whether or not any flag is ticked.
 */
using UnityEngine;

public class DisableIntroAnimation : MonoBehaviour 
{
    public bool iskakanjeIzPodaAnimacija;
	public bool introAnimacija;
	public bool introAnimacijaLevel2;

    public bool otherworldLevel1Start;
    public bool otherworldLevel2Start;
    public bool otherworldLevel3Start;

    void OnTriggerEnter2D(Collider2D col)
    {
        // A key is written only while its stored value is not 1, so repeat entries leave it alone.
        // Act1Level1Behaviour.Start reads this first key and skips its intro when the value equals
        // 1.
        if (col.tag == "Player" && iskakanjeIzPodaAnimacija && PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
            PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);

		if (col.tag == "Player" && introAnimacija && PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
			PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);

        if (col.tag == "Player" && introAnimacijaLevel2 && PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1)
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);

        if (col.tag == "Player" && otherworldLevel1Start && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
        
        if (col.tag == "Player" && otherworldLevel2Start && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);

        if (col.tag == "Player" && otherworldLevel3Start && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3", 1);

		if (col.tag == "Player")
        {
			// GetComponent assumes the Player-tagged object carries a PlayerBehaviour.
			col.gameObject.GetComponent<PlayerBehaviour>().listenCheckpoints = true;
        }
    }
}
