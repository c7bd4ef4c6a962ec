/*
 * Serializable data holders: CInventory is a named list of CItem entries, and CItem tracks an
 * owned total (m_Amount), a usable count (m_CurrentAmount), price, rarity and point values.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CInventory 
{
	public string m_Name = string.Empty;

	public List<CItem> m_ItemList = new List<CItem>();

	void Awake()
	{

	}

	void Start()
	{
		Init();
	}

	void Init()
	{

	}

	public void AddItem(CItem item)
	{
		m_ItemList.Add(item);
	}
}

[System.Serializable]
public class CItem
{
	public int m_Amount = 0;
	public int m_CurrentAmount = 0;
	public int m_InventoryIndex = 0;
	public int m_ItemIndex = 0;
	public bool m_HasUsedItem = false;

	public int m_Price = 5;
	public int m_Rarity = 1;

	public float m_AffectionPoint = 1f;
	public float m_LastingPoint = 1f;

	public string m_Name = string.Empty;

	void Awake()
	{

	}

	void Start()
	{
		Init();
	}

	void Init()
	{

	}

	/// <summary>
	/// Both counts rise by the same amount, then the usable count is clamped in case it was already
	/// above the owned total.
	/// </summary>
	public void AddItemAmount(int amount)
	{
		m_Amount += amount;
		m_CurrentAmount += amount;

		if(m_CurrentAmount > m_Amount)
		{
			m_CurrentAmount = m_Amount;
		}
	}

	/// <summary>
	/// Changes only the usable count; a negative amount uses items up, and any result above
	/// m_Amount is clamped, e.g. 4 of 5 plus 3 gives 5.
	/// </summary>
	public void AddCurrentItemCount(int amount)
	{
		m_CurrentAmount += amount;

		if(m_CurrentAmount > m_Amount)
		{
			m_CurrentAmount = m_Amount;
		}
	}
}
