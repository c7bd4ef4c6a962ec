/*
 * Shows one day's box in the daily reward row, labeled "Day" plus its m_Index. After a short wait,
 * it compares that index with CPlayerData.m_CurrentRewardDay to pick its background. With current
 * day 3, box 2 shows as completed with the done mark, box 3 is highlighted and box 4 shows as not
 * yet reached.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailyRewardItemBox : MonoBehaviour {

	public int m_Index;
	public Text m_DayText;


	public GameObject m_HighlightBG;
	public GameObject m_CompletedBG;
	public GameObject NotYetBG;
	public GameObject m_DoneImage;

	// Use this for initialization
	void Start () {
		string day = "Day";
		m_DayText.text = day + " " + m_Index;
		DisableAllBG();

		StartCoroutine(EvaluateItemBoxStatus());
	}
	
	private void DisableAllBG(){

		m_HighlightBG.SetActive(false);
		m_CompletedBG.SetActive(false);
		NotYetBG.SetActive(false);
		m_DoneImage.SetActive(false);
	}

	private IEnumerator EvaluateItemBoxStatus(){

		yield return new WaitForSeconds(0.1f);

		int currentDay = CPlayerData.m_CurrentRewardDay;

		if(currentDay > m_Index){
		
			m_CompletedBG.SetActive(true);
			m_DoneImage.SetActive(true);
		}
		else if(currentDay == m_Index){
		
			m_HighlightBG.SetActive(true);
		}
		else{
		
			NotYetBG.SetActive(true);
		}

	}
}
