/*
 * Applies the saved music and sound-effect switches to two AudioMixers. A coroutine reads the
 * SystemSetingV001 flags every clock seconds and sets each mixer's exposed "Master" parameter to 0
 * dB or -80 dB. TriggerMusic and TriggerSFX flip a flag and save the settings; the mixers follow
 * on the next tick.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

public class SettingUpdateV001 : MonoBehaviour {

	public AudioMixer music, sfx;

	// Use this for initialization
	void Awake () {
		// Stopping by name first ends any ThisUpdate already running on this component, so only
		// one loop runs.
		StopCoroutine("ThisUpdate");
		StartCoroutine("ThisUpdate");
	}

    IEnumerator ThisUpdate()
    {
        while (true)
        {
            if (SystemSetingV001.setSoundMusic)
            {
                music.SetFloat("Master", 0);
            }else
            {
                // -80 dB is the mixer's floor and mutes the group; each mixer must expose a
                // parameter named "Master".
                music.SetFloat("Master", -80);
            }

            if (SystemSetingV001.setSoundEffect)
            {
                sfx.SetFloat("Master", 0);
            }else
            {
                sfx.SetFloat("Master", -80);
            }

            yield return new WaitForSeconds(SystemSetingV001.clock);
        }
    }

    public void TriggerMusic()
    {
        if (SystemSetingV001.setSoundMusic)
        {
            SystemSetingV001.setSoundMusic = false;
        }
        else
        {
            SystemSetingV001.setSoundMusic = true;
        }
        SystemSetingV001.Save();
    }

    public void TriggerSFX()
    {
        if (SystemSetingV001.setSoundEffect)
        {
            SystemSetingV001.setSoundEffect = false;
        }
        else
        {
            SystemSetingV001.setSoundEffect = true;
        }
        SystemSetingV001.Save();
    }
}
