/*
 * Runs a 30-minute cooldown for a bonus chest. Claiming sets a stored claim flag, shows a
 * countdown and fades in a reward screen. On that screen each tap spawns hearts, and the ninth tap
 * releases a large reward and fades the screen out. Update subtracts CPlayerData.BonusChestTime
 * from the wait every frame, writes the remainder as m:ss and clears the flag once it goes
 * negative. SetTextVisibility swaps the UI between the countdown group and the claim group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BonusChestTimer : MonoBehaviour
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

    /// <summary>
    /// Counts taps while the reward screen is open. Taps 1–8 give small rewards and tap 9 gives the
    /// final one. Later taps match neither branch until DelayCloseChestScreen sets this back to 0.
    /// </summary>
    private int m_TouchChestIndex = 0;

    /// <summary>
    /// Cooldown in seconds: 30 * 60 = 1800.
    /// </summary>
    private double m_ChestResetWaitTime = 30 * 60;           // 30 mins


    private void Start()
    {
        m_ChestRewardScreen.SetActive(false);
        StartCoroutine(DelayCheckChestClaim());
    }

    /// <summary>
    /// Waits 0.1 s before reading the claim flag, then shows the countdown if the chest is claimed
    /// and the claim prompt if not.
    /// </summary>
    IEnumerator DelayCheckChestClaim()
    {
        yield return new WaitForSeconds(0.1f);

        if (!CPlayerData.HasClaimedBonusChest)
        {
            SetTextVisibility(false);
        }
        else
        {
            SetTextVisibility(true);
        }
    }

    // Calculate Timer
    private void Update()
    {
        // Example: with BonusChestTime at 1700, currTime is 100 and the text reads "1:40". At 1805
        // it is -5, so the cooldown ends.
        float currTime = (float)(m_ChestResetWaitTime - CPlayerData.BonusChestTime);

        // While the chest is unclaimed, the timer text is left as it is.
        if (!CPlayerData.HasClaimedBonusChest) { return; }

        if (currTime < 0)
        {
            // Clearing the flag makes later frames return early above, so this reset runs once per
            // cooldown.
            CPlayerData.SetHasClaimedBonusChest(false);
            SetTextVisibility(false);
        }
        else
        {
            int mins = (int)(currTime / 60);
            // Truncated to an int and stored as a float, so ToString prints no decimals. For
            // example, 65.7 gives mins 1 and secs 5, shown as "1:05".
            float secs = (int)(currTime % 60);

            if (secs > 9)
            {
                m_TimerText.text = mins.ToString() + ":" + secs.ToString();
            }
            else
            {
                m_TimerText.text = mins.ToString() + ":0" + secs.ToString();
            }
        }
    }

    /// <summary>
    /// Acts only while the chest is unclaimed, so presses during the cooldown do nothing.
    /// </summary>
    public void ClaimBonusChest()
    {
        if (!CPlayerData.HasClaimedBonusChest)
        {
            print("Claim chest");
            CEventManager.QueueEvent(new CEventPlayer_ClaimBonusChest());
            CPlayerData.SetHasClaimedBonusChest(true);
            SetTextVisibility(true);
            OpenChestScreen();
            SoundManager.PlayAudio("SFX_BonusChest", 1f, 1.0f);
        }
    }

    private void OpenChestScreen()
    {
        print("Fade in chest");
        m_ChestFadeControl.FadeIn(0.5f);
        m_ChestRewardScreen.SetActive(true);
    }

    public void TouchChest()
    {
        m_TouchChestIndex++;

        // Int Random.Range excludes the upper bound, so each early tap spawns 1 to 9 hearts.
        if (m_TouchChestIndex < 9)
        {
            int rndAmount = UnityEngine.Random.Range(1, 10);
            m_HeartSpawner.SpawnHeart(rndAmount);
            SoundManager.PlayAudio("SFX_GaintHeart1", 1f, 1.0f);
            SoundManager.PlayAudio("SFX_TapPresnet", 1f, 1.0f);

        }
        else if (m_TouchChestIndex == 9)
        {
            SoundManager.PlayAudioForceChannel("SFX_PresentOpen", 1.2f, 1.0f, 2);
            m_HeartSpawner.SpawnHeart(200);

            // The gems spawn at the pointer, converted to world space one unit in front of the
            // camera.
            Vector3 pos = Input.mousePosition;
            pos.z = 1;

            for (int i = 0; i < 9; i++)
            {
                PoolingManager.ActivateObject(PoolObjectType.gem, Camera.main.ScreenToWorldPoint(pos), Quaternion.identity);
            }

            m_ItemObtainedFX.Play();
            // The index stays at 9 until the delayed close resets it, so taps during the fade are
            // ignored.
            CloseChestScreen();
        }
    }

    private void CloseChestScreen()
    {
        StartCoroutine(DelayCloseChestScreen());
    }

    IEnumerator DelayCloseChestScreen()
    {
        // The fade takes 0.5 s, but the screen stays active for a full 1 s before being hidden.
        m_ChestFadeControl.FadeOut(0.5f);
        yield return new WaitForSeconds(1.0f);
        print("Fade away chest");
        m_ChestRewardScreen.SetActive(false);
        m_TouchChestIndex = 0;
    }

    /// <summary>
    /// true shows the countdown text, its background and its image and hides the claim group. false
    /// does the reverse.
    /// </summary>
    private void SetTextVisibility(bool vis)
    {
        m_TextObject.SetActive(vis);
        m_TextBG.SetActive(vis);
        m_ImageObject.SetActive(vis);
        m_ClaimRewardImageGrp.SetActive(!vis);
    }
}
