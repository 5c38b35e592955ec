/*
 * Handles pausing and audio volume for a level. The Esc action toggles pause only while
 * CamStopGame is true. Pausing swaps the Canvas InGame object for PauseMenu, disables player
 * controls, and freezes time and audio. Mixer volumes are set from the config levels at Start and
 * in OnValidate.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Gamemode : MonoBehaviour
{
    public AudioMixer MainAudioMixer;
    public InputMaster controls;
    public bool CamStopGame = true;
    bool GameIsStoped;

    void Awake()
    {
        controls = new InputMaster();

        controls.Player.Esc.started += ctx => ChangePause();
    }
    void OnEnable()
    {
        controls.Enable();
    }
    void OnDisable()
    {
        controls.Disable();
    }

    void Start()
    {
        UpdateValues();
    }
    void OnValidate()
    {
        UpdateValues();
    }
 
    void ChangePause()
    {
        if(CamStopGame) {
	    if (GameIsStoped)
	    {
		// Esc resumes only while the PauseMenu Main page is active; on any other page it does
		// nothing.
		if(GameObject.Find("Canvas").transform.Find("PauseMenu").Find("Main").gameObject.activeSelf == true)
		{
		    GameIsStoped = false;
		    StopGameContinue();
		}
	    }
	    else
	    {
		GameIsStoped = true;
		StopGame();
	    }
	}


    }

    public void StopGame()
    {
        GameObject.Find("Canvas").transform.Find("PauseMenu").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("InGame").gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().DisablePlayerControls();
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    public void StopGameContinue()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().StartPlayer();
        Time.timeScale = 1;
        AudioListener.pause = false;
        GameObject.Find("Canvas").transform.Find("PauseMenu").gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.Find("InGame").gameObject.SetActive(true);
    }

    public void UpdateValues()
    {
        // Turns a percent into decibels. A level of 100 gives log10(1.01)*40, about 0.17 dB, and
        // 50 gives about -11.7 dB. A level of 0 gives log10(0.01)*40 = -80 dB, and the 0.01 term
        // keeps the logarithm away from zero.
        MainAudioMixer.SetFloat("MusicVolume", Mathf.Log10(NorneLix.MainConfig.GetMusicLevel() / 100f + 0.01f) * 40);
	MainAudioMixer.SetFloat("SoundVolume", Mathf.Log10(NorneLix.MainConfig.GetSoundsLevel() / 100f + 0.01f) * 40);
    }

}
