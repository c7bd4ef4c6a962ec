/*
 * Counts down the 30-minute adoption wait each frame and shows the rest as minutes:seconds. When
 * the wait has run out, it clears the adopted flag, zeroes CPlayerData.CatAdoptTime and queues
 * CEventPlayer_RefreshCatAdopt, which AdoptKittyScreen handles.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdoptCatTimer : MonoBehaviour {

    public GameObject m_TextObject;
    public GameObject m_TextBG;
    public GameObject m_ImageObject;
    public Text m_TimerText;

    /// <summary>
    /// The wait in seconds: 30 × 60 = 1800.
    /// </summary>
    private double m_AdoptCatResetWaitTime = 30 * 60f;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Time left is 1800 minus CatAdoptTime. For example, a CatAdoptTime of 1675 leaves 125 s.
        float time = (float)(m_AdoptCatResetWaitTime - CPlayerData.CatAdoptTime);
        // Once negative, the flag and time are reset. The next frame then starts again from 1800.
        if (time < 0) {
            CPlayerData.HasAdoptedCat = false;
            CPlayerData.CatAdoptTime = 0.0;
            CEventManager.QueueEvent(new CEventPlayer_RefreshCatAdopt());
        }
        else {
            int hours = (int)(time / 3600f);
            // With 125 s left, minutes = (125/60) % 60 = 2 and seconds = 125 % 60 = 5, giving
            // "02:05".
            int minutes = (int)((time / 60f) % 60);
            float seconds = (int)(time % 60);
            string seconds_string = string.Empty;
            string minutes_string = string.Empty;
            // Values of 9 or less get a leading zero, so both fields always show two digits.
            if(seconds > 9f) {
                seconds_string = ":" + seconds.ToString();
            }
            else {
                seconds_string = ":0" + seconds.ToString();
            }
            if (minutes > 9) {
                minutes_string = minutes.ToString();
            }
            else {
                minutes_string = "0" + minutes.ToString();
            }
            m_TimerText.text = minutes_string + seconds_string;
        }
	}

    void SetTextVisibility(bool vis) {
        m_TextObject.SetActive(vis);
        m_TextBG.SetActive(vis);
        m_ImageObject.SetActive(vis);
    }

}
