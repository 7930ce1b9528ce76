/*
 * Multiplies per-channel volume factors into its AudioSource's volume, so a settings level and a
 * fade level can change independently.
 */
using UnityEngine;

public class AudioVolumeChannel : MonoBehaviour {

    public enum VolumeChannel
    {
        config,
        fade
    }

    private AudioSource audioSource;
    private float[] volumes = { 1, 1 };


    // Use this for initialization
    void Awake () {
        audioSource = GetComponent<AudioSource>();
    }

    //引数の値で音量を設定
    public void SetVolume(VolumeChannel channel, float value)
    {
        // The enum value is the array index; config 0.5 with fade 0.4 gives a volume of 0.2.
        volumes[(int)channel] = value;
        float volume = 1f;
        for (int i=0; i<volumes.Length; i++)
        {
            volume *= volumes[i];
        }
        audioSource.volume = volume;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
