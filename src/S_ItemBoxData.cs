/*
 * Serializable record of a placed item: the inventory and item indices, the CItem itself, and a
 * position and rotation, all set together by SetItemBoxData and read back through getters.
 */
using UnityEngine;

[System.Serializable]
public class S_ItemBoxData
{
	private int m_InventoryIndex;
	private int m_ItemIndex;
	private CItem m_Item;
	private Vector m_Position;
	private Rotation m_Rotation;

	public S_ItemBoxData(){}

	public void SetItemBoxData(int inventoryIndex, int itemIndex, CItem item, Vector position, Rotation rotation)
	{
		m_InventoryIndex = inventoryIndex;
		m_ItemIndex = itemIndex;
		m_Item = item;
		m_Position = position;
		m_Rotation = rotation;
	}

	public int GetInventoryIndex()
	{
		return m_InventoryIndex;
	}

	public int GetItemIndex()
	{
		return m_ItemIndex;
	}

	public CItem GetItemClass()
	{
		return m_Item;
	}

	public Vector GetPostion()
	{
		return m_Position;
	}

	public Rotation GetRotation()
	{
		return m_Rotation;
	}
}
