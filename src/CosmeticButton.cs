/*
 * Switches an item's three button objects between an equip state, a buy state and an all-hidden
 * state by toggling their active flags; every method needs all three references assigned.
 */
using UnityEngine;

public class CosmeticButton : MonoBehaviour {

	public GameObject 	m_BuyWithHeartBtn;
    public GameObject 	m_BuyWithStarBtn;
    public GameObject	m_EquipBtn;

    public void EnableEquipButton()
	{
		m_EquipBtn.SetActive(true);
		m_BuyWithHeartBtn.SetActive (false);
		m_BuyWithStarBtn.SetActive (false);
	}
	
	/// <summary>
	/// Disables all equip buttons.
	/// </summary>
	public void DisableEquipButton()
	{
		m_EquipBtn.SetActive(false);
        // Hiding equip also shows both buy buttons.
        EnableBuyButton();
	}
	
	/// <summary>
	/// The equip button is left as it was, so it can stay visible beside them.
	/// </summary>
	public void EnableBuyButton()
	{
        m_BuyWithHeartBtn.SetActive(true);
        m_BuyWithStarBtn.SetActive(true);
	}

	public void DisableAllButton ()
	{
		m_EquipBtn.SetActive(false);
        m_BuyWithHeartBtn.SetActive(false);
        m_BuyWithStarBtn.SetActive(false);
	}
}
