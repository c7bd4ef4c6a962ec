/*
 * Fills an upgrade panel a short moment after it is enabled, with a title naming the next box
 * level and two costs that scale with that level.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxUpgradeText : MonoBehaviour {
    public Text m_TitleText;
    public Text m_HeartText;
    public Text m_StarText;

    void OnEnable() {
        StartCoroutine(DelayStart());
    }

    IEnumerator DelayStart() {
        yield return new WaitForSeconds(0.1f);

        string boxUpgrade = "Box Upgrade";
        int boxLevelNext = CPlayerData.BoxScaleLevel + 1;

        print(boxUpgrade + " " + boxLevelNext);
        LocalizedString boxLevelText = boxUpgrade + " " + boxLevelNext;
        m_TitleText.text = boxLevelText;
        // Both costs grow linearly with the next level. At BoxScaleLevel 2 the next level is 3,
        // giving 1500 and 75.
        m_HeartText.text = (boxLevelNext * 500).ToString();
        m_StarText.text = (boxLevelNext * 25).ToString();
    }
}
