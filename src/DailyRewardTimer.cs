/*
 * Runs a 24-hour daily reward cooldown, following the same pattern as the bonus chest. Here the
 * claim happens on the ninth chest tap rather than through a button. At start, an unclaimed reward
 * queues CEventPlayer_ActivateDailyReward through CEventManager. Update formats the remaining time
 * as h:mm:ss. When the time runs out, it clears the claim flag and also
 * CPlayerData.m_HasShownCrossPromo, which ScreenshotDisplay.CloseScreen sets to true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardTimer : MonoBehaviour
{
    public HeartSpawner m_HeartSpawner;
    public GameObject m_TextObject;
    public GameObject m_TextBG;
    public GameObject m_ImageObject;
    public GameObject m_ClaimRewardImageGrp;
    public GameObject m_ChestRewardScreen;
    public FadingControl m_ChestFadeControl;
    public ParticleSystem m_ItemObtainedFX;
    public Text m_TimerText;

    private int m_TouchChestIndex = 0;

    /// <summary>
    /// 24 * 60 * 60 = 86400 seconds.
    /// </summary>
    private double m_ChestResetWaitTime = 24 * 60 * 60;           // 24 hours

    void Start()
    {
        StartCoroutine(DelayCheckChestClaim());
    }

    /// <summary>
    /// The flag is read again after a further 0.2 s because it can change in between, for example
    /// when Update finds the cooldown has expired.
    /// </summary>
    IEnumerator DelayCheckChestClaim()
    {
        yield return new WaitForSeconds(0.1f);
        if (!CPlayerData.HasClaimedDailyReward)
        {
            SetTextVisibility(false);
            OpenDailyRewardScreen();
        }
        else
        {
            SetTextVisibility(true);
            yield return new WaitForSeconds(0.2f);
            if (!CPlayerData.HasClaimedDailyReward)
            {
                SetTextVisibility(false);
                OpenDailyRewardScreen();
            }
        }
    }

    // Calculate Timer
    void Update()
    {
        // The remainder is computed before the flag check but used only while the reward is
        // claimed.
        float currTime = (float)(m_ChestResetWaitTime - CPlayerData.DailyRewardTime);

        if (!CPlayerData.HasClaimedDailyReward) { return; }

        if (currTime < 0)
        {
            CPlayerData.SetHasClaimedDailyReward(false);
            // Resets the promo flag along with the daily claim, so both restart on the same
            // 24-hour cycle.
            CPlayerData.m_HasShownCrossPromo = false;
            SetTextVisibility(false);
        }
        else
        {
            // Example: currTime 3725.4 gives hrs 1, mins (62.09 % 60) = 2 and secs 5, shown as
            // "1:02:05".
            int hrs = (int)(currTime / (60 * 60));
            int mins = (int)((currTime / 60) % 60);
            float secs = (int)(currTime % 60);

            string timeSecs = string.Empty;
            string timeMin = string.Empty;
            // Seconds and minutes are zero-padded to two digits, but hours are not.
            if (secs > 9)
            {
                timeSecs = ":" + secs.ToString();
            }
            else
            {
                timeSecs = ":0" + secs.ToString();
            }

            if (mins > 9)
            {
                timeMin = ":" + mins.ToString();
            }
            else
            {
                timeMin = ":0" + mins.ToString();
            }

            m_TimerText.text = hrs.ToString() + timeMin + timeSecs;
        }
    }

    /// <summary>
    /// Called by the ninth tap. The guard stops a second claim from restarting the countdown.
    /// </summary>
    public void ClaimDailyReward()
    {
        if (!CPlayerData.HasClaimedDailyReward)
        {
            print("Claim daily reward");
            CPlayerData.SetHasClaimedDailyReward(true);
            SetTextVisibility(true);
        }
    }

    /// <summary>
    /// Announces the reward through CEventManager rather than activating m_ChestRewardScreen here.
    /// </summary>
    private void OpenDailyRewardScreen()
    {
        print("Fade in chest");
        CEventManager.QueueEvent(new CEventPlayer_ActivateDailyReward());
        SetTextVisibility(true);
    }

    public void TouchChest()
    {
        m_TouchChestIndex++;

        // Each early tap spawns 1 to 9 hearts, since the int Random.Range upper bound is
        // exclusive.
        if (m_TouchChestIndex < 9)
        {
            int rndAmount = UnityEngine.Random.Range(1, 10);
            m_HeartSpawner.SpawnHeart(rndAmount);
        }
        else if (m_TouchChestIndex == 9)
        {
            m_HeartSpawner.SpawnHeart(200);

            Vector3 pos = Input.mousePosition;
            pos.z = 1;

            for (int i = 0; i < 9; i++)
            {
                PoolingManager.ActivateObject(PoolObjectType.gem, Camera.main.ScreenToWorldPoint(pos), Quaternion.identity);
            }

            // The claim is recorded here, which starts the 24-hour countdown shown by Update.
            ClaimDailyReward();
            m_ItemObtainedFX.Play();
            CloseChestScreen();
        }
    }

    private void CloseChestScreen()
    {
        StartCoroutine(DelayCloseChestScreen());
    }

    /// <summary>
    /// The screen is hidden and the tap count reset 1 s after the 0.5 s fade starts.
    /// </summary>
    IEnumerator DelayCloseChestScreen()
    {
        m_ChestFadeControl.FadeOut(0.5f);
        yield return new WaitForSeconds(1.0f);
        print("Fade away chest");
        m_ChestRewardScreen.SetActive(false);
        m_TouchChestIndex = 0;
    }

    private void SetTextVisibility(bool vis)
    {
        m_TextObject.SetActive(vis);
        m_TextBG.SetActive(vis);
        m_ImageObject.SetActive(vis);
        m_ClaimRewardImageGrp.SetActive(!vis);
    }
}
