/*
 * Flashes red and blue lights in turn while an airstrip sound loops, for a plane arriving. Setting
 * activateLight starts the flashing on the next Update. setAeroplaneStatus sets that flag and
 * schedules cancelAllInvoke, which stops the lights and sound 3.5 seconds later. The sound plays
 * only if the "sound" PlayerPrefs value read in Start is 1.
 */
using System.Collections;
using UnityEngine;

public class FloodLight : MonoBehaviour
{

    [Header("Light object")]
    public GameObject redLight;
    public GameObject blueLight;
    
    [Header("AirStrip")]
    public GameObject airStrip;

    public bool activateLight;

    void Start()
    {
        setSoundState();
    }

    void Update()
    {
        if (activateLight)
        {
            // The first toggle comes after 0.1 s, then one every 0.8 s; clearing the flag below
            // keeps it from being scheduled again on every frame.
            InvokeRepeating("toggleLight", .1f, .8f);
            if (audio != null && globalSoundState == 1)
            {
                audio.Play();
            }
            activateLight = false;
        }
    }
    
    void setSoundState()
    {
        var soundButtonState = PlayerPrefs.GetInt("sound", 1);
        // airStrip must carry an AudioSource; it loops until cancelAllInvoke stops it.
        audio = airStrip.GetComponent<AudioSource>();
        audio.loop = true;
        if (soundButtonState == 1)
        {
            globalSoundState = 1;
        }
        else
        {
            globalSoundState = 0;
        }

    }
    
    void toggleLight()
    {
        if (redLight.activeSelf)
        {
            redLight.SetActive(false);
            blueLight.SetActive(true);
        }
        else if (blueLight.activeSelf)
        {
            blueLight.SetActive(false);
            redLight.SetActive(true);
        }
        else
        {
            // With both lights off, blue lights first, so the cycle runs blue, red, blue.
            blueLight.SetActive(true);
        }
        
    }
    
    private bool isPlaneActive;
    private int globalSoundState; //0 for false, 1 for true
    private AudioSource audio;
    

    void setAeroplaneStatus()
    {
        // Calls alternate: one starts a flash sequence, the next only clears the flag.
        if (isPlaneActive)
        {
            isPlaneActive = false;
        }
        else if (!isPlaneActive)
        {
            isPlaneActive = true;
            activateLight = true;
            StartCoroutine(cancelAllInvoke(3.5f));
        }
    }
    IEnumerator cancelAllInvoke(float time) {
        yield return new WaitForSeconds(time);
        activateLight = false;
        CancelInvoke("toggleLight");
        audio.Stop();
        // Both lights end off, so the next sequence starts again from blue.
        redLight.SetActive(false);
        blueLight.SetActive(false);
    }
    
}
