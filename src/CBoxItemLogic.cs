/*
 * Tracks one item placed in the world as a box; SetItemData must be called first so the box knows
 * its item and the two inventory indices that later calls hand back. If the box leaves the
 * vertical band it is returned to the inventory and destroyed. On a save event it reports its
 * position and Euler rotation, and on a clear event it is destroyed without being returned.
 */
using UnityEngine;

public class CBoxItemLogic : MonoBehaviour
{
    int m_InventoryIndex;
    int m_ItemIndex;
    CItem m_Item;

    void Update()
    {
        // Bounds are exclusive, so a y of exactly -2 or 3 keeps the box.
        if(transform.position.y<-2f || transform.position.y>3f)
        {
            CEventManager.QueueEvent (new CEventPlayer_DroppedItem());
            CInventoryManager.RecoverDroppedItem(m_Item,m_InventoryIndex,m_ItemIndex);
            Destroy(gameObject);
        }
    }

    public void SetItemData(CItem item, int inventoryIndex, int itemIndex)
    {
        m_Item=item;
        m_InventoryIndex=inventoryIndex;
        m_ItemIndex=itemIndex;
    }

    #region EVENT LISTENERS
    void OnEnable ()
    {
        if( Application.isPlaying ==  true || Application.isMobilePlatform == true)
        {
            CEventManager.AddListener<CEventPlayer_ClearItemBox>( CPlayer_OnClearItemBox );
            CEventManager.AddListener<CEventPlayer_SaveItemBoxPosition>( CPlayer_OnSaveItemBoxPosition );
        }
    }

    void OnDisable ()
    {
        if( Application.isPlaying ==  true || Application.isMobilePlatform == true)
        {
            CEventManager.RemoveListener<CEventPlayer_ClearItemBox>( CPlayer_OnClearItemBox );
            CEventManager.RemoveListener<CEventPlayer_SaveItemBoxPosition>( CPlayer_OnSaveItemBoxPosition );
        }
    }

    void CPlayer_OnClearItemBox (CEventPlayer_ClearItemBox evt)
    {
        Destroy(gameObject);
    }

    void CPlayer_OnSaveItemBoxPosition (CEventPlayer_SaveItemBoxPosition evt)
    {
        CInventoryManager.AddItemBoxData(m_InventoryIndex,m_ItemIndex,m_Item,transform.position,transform.rotation.eulerAngles);
    }
    #endregion
}
