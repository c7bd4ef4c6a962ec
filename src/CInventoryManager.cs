/*
 * Runs a scrollable inventory screen built from GameDataEditor data, where the player picks items
 * and drops physics copies of them into a box. Awake builds the static set and item lists, and
 * Start begins a coroutine that, after short delays, copies amounts and box contents from
 * CPlayerData, respawns saved box objects, and creates one top button and one row of item holders
 * per set. Each frame a drag moves one of two LerpSlider rails, the item row or the set buttons,
 * and the current indices are worked out from the rail offset. Adding an item lowers its count,
 * appends the same CItem to the static box list, spawns a physics copy and queues events that pass
 * the changed lists to CPlayerData. Most display changes go out as queued CEventManager events
 * rather than direct calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using UnityEngine.UI;

[Serializable]
public class CInventoryManager : CSingleton<CInventoryManager>
{
    /// <summary>
    /// Count of items in the current set whose m_Amount is above zero, written by
    /// EvaluateItemVisibility.
    /// </summary>
    public Text m_ItemObtainedAmount_Txt;
    public Text m_ItemListAmount_Txt;
    public Text m_ItemName_Txt;
    public Text m_CurrentItemAmount_Txt;
    /// <summary>
    /// Shows m_Amount of the selected item, next to m_CurrentItemAmount_Txt, which shows
    /// m_CurrentAmount.
    /// </summary>
    public Text m_CurrentItemAmountMax_Txt;
    /// <summary>
    /// Turned on only when the selected item has m_Amount of 1 or more and m_HasUsedItem is false.
    /// </summary>
    public GameObject m_NewItemIndicator;
    /// <summary>
    /// Its children become m_StarGrpList in Start, in child order, so child order sets which stars
    /// light first.
    /// </summary>
    public GameObject m_StarFullGrp;
    public ParticleSystem m_ItemObtainedFX;

    /// <summary>
    /// Reset to zero and recounted on each EvaluateItemVisibility call.
    /// </summary>
    private int m_SetItemObtainedAmount;

    //  Manipulated index
    public int m_CurrentInventoryIndex = 0;
    /// <summary>
    /// Index into the current set's m_ItemList, taken from the item rail offset while dragging and
    /// reset to 0 whenever the set changes.
    /// </summary>
    public int m_CurrentItemIndex = 0;
    /// <summary>
    /// Set index taken from the top button rail; EvaluateSetInvtList copies it into
    /// m_CurrentInventoryIndex.
    /// </summary>
    private int m_CurrentBtnSetIndex = 0;
    /// <summary>
    /// Last set index the change handler ran for, so a drag fires EvaluateBtnSetSliderChanged once
    /// per boundary crossed and not every frame.
    /// </summary>
    private int m_PreviousBtnSetIndex = 0;
    /// <summary>
    /// Same role as m_PreviousBtnSetIndex but for the item rail.
    /// </summary>
    private int m_PreviousItemIndex = 0;
    /// <summary>
    /// Most negative x the dragged rail may reach, recomputed each frame for whichever rail is
    /// being dragged.
    /// </summary>
    private float m_MaxScrollX = 0;
    private bool m_IsMouseDown = false;
    /// <summary>
    /// Latched true once a drag moves more than 2 px from the touch-down point; AddItemToBox
    /// ignores the tap while it is true.
    /// </summary>
    private bool m_IsSwiping = false;
    private Vector2 m_MouseStartPos;
    /// <summary>
    /// Touch-down position, kept apart from m_MouseStartPos, which moves every frame, so the swipe
    /// threshold is measured from the first contact.
    /// </summary>
    private Vector2 m_MouseFirstStartPos;
    /// <summary>
    /// 0 means the item rail and 1 means the set button rail, chosen in CPlayer_OnTouchScreen from
    /// the touch height.
    /// </summary>
    private int m_EvaluateSliderIndex;

    /// <summary>
    /// Static so that RecoverDroppedItem, GetInventoryList and AddItemBoxData can reach it without
    /// an instance; Awake clears and rebuilds it.
    /// </summary>
    public static List<CInventory> m_InventoryList = new List<CInventory> { }; 
    /// <summary>
    /// Holds references to the same CItem objects as m_InventoryList, once per dropped copy, so one
    /// item can appear several times.
    /// </summary>
    public static List<CItem> m_BoxItemList = new List<CItem> {};

    /// <summary>
    /// Assigned the same list instance as m_BoxItemList, so it shows later changes until
    /// m_BoxItemList is pointed at another list.
    /// </summary>
    public List<CItem> m_BoxItemListDisplay;
    /// <summary>
    /// Set from rarity in EvaluateItemPrice; BuyItemWithGem checks and deducts this value.
    /// </summary>
    private int m_CurrentItemPrice;

    /// <summary>
    /// Saved position and rotation entries for box objects, emptied by SaveItemBoxPosition and
    /// refilled one entry at a time through AddItemBoxData.
    /// </summary>
    public static List<S_ItemBoxData> m_BoxItemPhysicsGameObjectList = new List<S_ItemBoxData> { };
    public List<S_ItemBoxData> m_BoxItemPhysicsGameObjectListDisplay;

    //  Item In Box scrollbar star controller
    private List<GameObject> m_StarGrpList = new List<GameObject>();

    /// <summary>
    /// Shown only while the selected item's m_CurrentAmount is zero.
    /// </summary>
    public GameObject m_IAPBtn;

    /// <summary>
    /// Parent of every set group; groups sit at local x 0 and their items are spaced
    /// m_ScrollItemOffsetX apart, so moving this transform scrolls the row.
    /// </summary>
    public GameObject m_UI_Slider;
    public GameObject m_UI_TopBtn_Slider;
    /// <summary>
    /// Cached in Awake; SetLerpPos gives the x that each rail eases toward after release.
    /// </summary>
    private LerpSlider m_UI_LerpSlider;
    private LerpSlider m_UI_TopBtn_LerpSlider;

    //  UI recorder for scrollbar inventory
    public List<GameObject> m_UI_InvtSetGrp_List = new List<GameObject>();
    /// <summary>
    /// One entry per set, in the same order as m_InventoryList, holding the spawned item holders
    /// for that set.
    /// </summary>
    public List<Inventory> m_UI_InvtItemList = new List<Inventory>();

    //  Scroll sensitivity
    private float m_ScrollItemOffsetX = 0.4f;
    /// <summary>
    /// Spacing between set buttons; also the step the set index formula divides by.
    /// </summary>
    private float m_ScrollButtonOffsetX = 500f;

    /// <summary>
    /// The top rail's y is held at this value while dragging, so only x changes.
    /// </summary>
    private Vector3 m_UI_TopBtn_SliderStartPos; 

    private void Awake()
    {
        // Must run before anything reads m_InventoryList, because the later loaders write into the
        // items it creates.
        PopulateDataFromGDE();

        m_UI_LerpSlider = m_UI_Slider.GetComponent<LerpSlider>();
        m_UI_TopBtn_LerpSlider = m_UI_TopBtn_Slider.GetComponent<LerpSlider>();

        //  Set initial value
        m_PreviousBtnSetIndex = m_CurrentBtnSetIndex;
        m_CurrentInventoryIndex = m_CurrentBtnSetIndex;

        m_NewItemIndicator.SetActive(false);
    }

    private void Start()
    {
        //  Record first ui button position
        m_UI_TopBtn_SliderStartPos = m_UI_TopBtn_Slider.transform.localPosition;

        //  Propagate UI object inventory with delay
        StartCoroutine(DelayPropagateUIObject());

        //  Evaluate UI objects into their correct position
        EvaluateScrollerPosition();

        //  Star controller
        for (int i = 0; i < m_StarFullGrp.transform.childCount; i++)
        {
            m_StarGrpList.Add(m_StarFullGrp.transform.GetChild(i).gameObject);
        }

        // Stars start hidden, because DisplayStar only switches stars on and relies on HideStar to
        // clear them.
        HideStar();      
    }

    private IEnumerator DelayPropagateUIObject()
    {
        // LoadInventory writes into m_InventoryList[i].m_ItemList[j] for every index in
        // CPlayerData.InventoryList, so the saved lists must not be larger than the GDE lists.
        yield return new WaitForSeconds(0.1f);
        LoadInventory();
        LoadBoxItemList();
        // Respawns box objects from saved data before the UI rows are built in the second step.
        LoadBoxItemPhysicsGameObjectList();

        yield return new WaitForSeconds(0.1f);
        PropagateUIObject();
    }


    /// <summary>
    /// Builds one top button, one set group and one holder per item for each set, then shows set 0
    /// through the same handlers the drag code uses.
    /// </summary>
    private void PropagateUIObject()
    {
        //  Inventory set
        for (int i = 0; i < m_InventoryList.Count; i++)
        {
            GameObject invtBtn_prefab = Instantiate(Resources.Load("Invt_TopBtn")) as GameObject;
            invtBtn_prefab.transform.SetParent(m_UI_TopBtn_Slider.transform);
            // Button i is placed at x = i * 500, y 550; for example the third set (i = 2) sits at
            // x 1000.
            invtBtn_prefab.transform.localPosition = new Vector3(i * m_ScrollButtonOffsetX, 550, 0);
            // The icon is found by the set name under SetIcon, so each set needs a sprite with
            // that exact name.
            Sprite setIconImg = Resources.Load<Sprite>("SetIcon/" + m_InventoryList[i].m_Name);
            invtBtn_prefab.GetComponent<Image>().sprite = setIconImg;
            // The set name becomes an I2 LocalizedString, which is then assigned as the label
            // text.
            I2.Loc.LocalizedString locSetName = m_InventoryList[i].m_Name;
            invtBtn_prefab.transform.GetChild(0).GetComponent<Text>().text = locSetName;
            invtBtn_prefab.GetComponent<InventoryTopButton>().m_InventoryIndex = i;

            GameObject invtItem_prefab = Instantiate(Resources.Load("InventorySet_GRP")) as GameObject;
            invtItem_prefab.transform.SetParent(m_UI_Slider.transform);
            invtItem_prefab.transform.localPosition = Vector3.zero;
            invtItem_prefab.name = "InventorySet_GRP_" + m_InventoryList[i].m_Name;

            // Added in set order, so index i in this list is the group for m_InventoryList[i].
            m_UI_InvtSetGrp_List.Add(invtItem_prefab);

            //  Individual item
            Inventory invt_UI_ItemList = new Inventory();
            invt_UI_ItemList.s_UI_ItemList = new List<GameObject>();
            bool hasNewItem = false;

            for (int j = 0; j < m_InventoryList[i].m_ItemList.Count; j++)
            {
                GameObject invtItemSuper_prefab = Instantiate(Resources.Load("Invt_UI_Object")) as GameObject;
                invtItemSuper_prefab.transform.parent = invtItem_prefab.transform;
                // Holder j sits at x = j * 0.4 inside its group; for example item 3 is at 1.2,
                // which matches the rail offset -1.2 in EvaluateScrollerPosition.
                invtItemSuper_prefab.transform.localPosition = new Vector3(j * m_ScrollItemOffsetX, 0, 0);

                string itemName = m_InventoryList[i].m_ItemList[j].m_Name;

                // The set counts as new once any item has m_Amount above zero and has not been
                // used; after that the check is skipped for the rest of the set.
                if (!hasNewItem)
                {
                    if (!m_InventoryList[i].m_ItemList[j].m_HasUsedItem)
                    {
                        if(m_InventoryList[i].m_ItemList[j].m_Amount > 0)
                            hasNewItem = true;
                    }
                }

                // Holders are spawned for every item but recorded only when an Item prefab exists,
                // so indices in s_UI_ItemList match m_ItemList only while every item has a prefab.
                if (Resources.Load("Item/" + itemName) != null)
                {
                    //  Set prefab game object
                    GameObject invtItemObj_prefab = Instantiate(Resources.Load("Item/" + itemName)) as GameObject;
                    invtItemObj_prefab.transform.parent = invtItemSuper_prefab.transform;
                    invtItemObj_prefab.transform.localPosition = Vector3.zero;

                    //  Rotate to specified angle
                    Vector3 rotation = invtItemObj_prefab.GetComponent<CProp>().m_InitialRotation;
                    invtItemObj_prefab.transform.localEulerAngles = rotation;

                    //  Record down item in inventory list
                    invt_UI_ItemList.s_UI_ItemList.Add(invtItemSuper_prefab);
                }
            }

            //  has new item check
            if (hasNewItem)
            {
                ////  New button setting 
                invtBtn_prefab.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                invtBtn_prefab.transform.GetChild(1).gameObject.SetActive(false);
            }

            m_UI_InvtItemList.Add(invt_UI_ItemList);
        }

        // Both indices are still 0 here, so set 0 and its first item are shown, and all other set
        // groups are turned off by EvaluateBtnSetSliderChanged.
        EvaluateItemSliderChanged();
        EvaluateBtnSetSliderChanged();
        EvaluateItemVisibility();
    }

    private void Update()
    {
        EvaluateMouseSlider();
    }

    #region Mouse Event Evaluation
    private void EvaluateMouseSlider()
    {
        // Release snaps both rails toward the slot for the current indices; the indices themselves
        // are not changed here.
        if (Input.GetMouseButtonUp(0))
        {
            m_IsMouseDown = false;
            EvaluateScrollerPosition();
        }

        if (m_IsMouseDown)
        {
            //  Dragging on top button to scroll through item list
            if (m_EvaluateSliderIndex == 0)
            {
                // During the tutorial, dragging the item rail works only on the tutorial set; when
                // the index from the previous frame reaches the tutorial item, the drag ends and
                // event 1 is queued.
                if (!CPlayerData.m_HasFinishedTutorial)
                {
                    if (m_CurrentBtnSetIndex != CPlayerData.m_TutorialItemSetGetIndex)
                        return;
                    if (m_CurrentItemIndex != CPlayerData.m_TutorialItemGetIndex)
                        print("Not at item");
                    else if (m_CurrentItemIndex == CPlayerData.m_TutorialItemGetIndex)
                    {
                        m_IsMouseDown = false;
                        EvaluateScrollerPosition();
                        print("At item");
                        CEventManager.QueueEvent(new CEventPlayer_InventoryScrollAtItem(1));
                        return;
                    }
                }

                // Per-frame delta scaled by 0.005, so a 100 px move shifts the rail by 0.5 units,
                // a little more than one item slot.
                float mouseDeltaX = Input.mousePosition.x - m_MouseStartPos.x;             
                float scrollPosX = m_UI_Slider.transform.localPosition.x + mouseDeltaX * 0.005f;

                //  This logic only allow you to swipe item if
                //  you swipe horizontally within certain ummm … "constraint"
                if (!m_IsSwiping)
                {
                    float dragDistanceX = Input.mousePosition.x - m_MouseFirstStartPos.x;

                    if (Mathf.Abs(dragDistanceX) > 2f)
                    {
                        m_IsSwiping = true;
                    }
                }

                // Lower bound is (count - 1) * -0.4; a set of 5 items gives -1.6, which leaves the
                // last item centred at the far end.
                m_MaxScrollX = (m_InventoryList[m_CurrentInventoryIndex].m_ItemList.Count - 1) * -m_ScrollItemOffsetX;
                scrollPosX = Mathf.Clamp(scrollPosX, m_MaxScrollX, 0);
                m_UI_Slider.transform.localPosition = new Vector3(scrollPosX, 0, 0);
                m_UI_LerpSlider.SetLerpPos(scrollPosX);
                m_MouseStartPos = Input.mousePosition;
               
                // Index = -ceil((x - 0.2) / 0.4), which changes halfway between slots: at x = -0.5
                // it is -ceil(-1.75) = 1, and at x = -0.7 it is -ceil(-2.25) = 2.
                m_CurrentItemIndex = Mathf.CeilToInt((scrollPosX - m_ScrollItemOffsetX * 0.5f) / m_ScrollItemOffsetX) * (-1);

                // Refreshing only on a change keeps the scroll sound and the item events to one
                // per slot crossed.
                if (m_CurrentItemIndex != m_PreviousItemIndex)
                {
                    EvaluateItemSliderChanged();
                    m_PreviousItemIndex = m_CurrentItemIndex;
                }
            }
            //  Dragging my inventory button set to scroll through my inventory list
            else if (m_EvaluateSliderIndex == 1)
            {
                // During the tutorial, once the tutorial set is current, dragging the top rail
                // stops and event 0 is queued.
                if (!CPlayerData.m_HasFinishedTutorial &&
                    m_CurrentBtnSetIndex == CPlayerData.m_TutorialItemSetGetIndex)
                {
                    m_IsMouseDown = false;
                    EvaluateScrollerPosition();
                    print("At inventory");
                    CEventManager.QueueEvent(new CEventPlayer_InventoryScrollAtItem(0));
                    return;
                }

                float btnMouseDeltaX = Input.mousePosition.x - m_MouseStartPos.x;
                // The top rail uses a larger 1.5 scale because its slots are 500 units apart.
                float btnScrollPosX = m_UI_TopBtn_Slider.transform.localPosition.x + btnMouseDeltaX * 1.5f;

                // With 4 sets the bound is -1500, the offset that centres the last button.
                m_MaxScrollX = (m_InventoryList.Count - 1) * -m_ScrollButtonOffsetX;
                btnScrollPosX = Mathf.Clamp(btnScrollPosX, m_MaxScrollX, 0);

                m_UI_TopBtn_Slider.transform.localPosition = new Vector3(btnScrollPosX, m_UI_TopBtn_SliderStartPos.y, 0); ;
                m_UI_TopBtn_LerpSlider.SetLerpPos(btnScrollPosX);
                m_MouseStartPos = Input.mousePosition;            

                // Same halfway rounding with a 500 step: x = -600 gives -ceil(-1.7) = 1, and x =
                // -750 gives -ceil(-2) = 2.
                m_CurrentBtnSetIndex = Mathf.CeilToInt((btnScrollPosX - m_ScrollButtonOffsetX * 0.5f) / m_ScrollButtonOffsetX) * (-1);
                if (m_CurrentBtnSetIndex != m_PreviousBtnSetIndex)
                {
                    EvaluateBtnSetSliderChanged();
                    m_PreviousBtnSetIndex = m_CurrentBtnSetIndex;
                }             
            }
        }
    }

    /// <summary>
    /// Sets only the ease targets; item 3 gives -1.2 and set 2 gives -1000, and the transforms were
    /// already moved directly during the drag.
    /// </summary>
    private void EvaluateScrollerPosition()
    {
        float itemScrollPosX = -m_ScrollItemOffsetX * m_CurrentItemIndex;
        m_UI_LerpSlider.SetLerpPos(itemScrollPosX);

        float btnScrollPosX = -m_ScrollButtonOffsetX * m_CurrentBtnSetIndex;
        m_UI_TopBtn_LerpSlider.SetLerpPos(btnScrollPosX);
    }
    #endregion

    /// <summary>
    /// Reads the holder list and the data list with the same m_CurrentItemIndex, so both lists must
    /// line up by index.
    /// </summary>
    private void EvaluateItemSliderChanged()
    {
        MusicPlayer.SFX_Scroll();

        //  Show item to update status        
        CEventManager.QueueEvent(new CEventPlayer_UpdateUIItemStatus(m_UI_InvtItemList[m_CurrentInventoryIndex].s_UI_ItemList[m_CurrentItemIndex]));

        m_ItemName_Txt.text = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_Name + "";

        //  This just display current item amount
        EvaluateCurrentItemAmountText();

        //  Star background evaluation       
        int currentRarity = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_Rarity;
        float currentAP = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_AffectionPoint;
        float currentLastingPoint = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_LastingPoint;
        // Stars are cleared first because DisplayStar only switches stars on, and the previous
        // item may have had more.
        HideStar();
        DisplayStar(currentRarity, currentAP, currentLastingPoint);
        EvaluateItemPrice();

        //  New Item Evaluation
        int currentAmount = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_Amount;
        bool hasUsedItem = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_HasUsedItem;
        // An item with no stock never shows the new marker, whatever its used flag says.
        if (currentAmount < 1)
        {
            m_NewItemIndicator.SetActive(false);
            return;
        }

        if (!hasUsedItem)
        {
            m_NewItemIndicator.SetActive(true);
        }
        else
        {
            m_NewItemIndicator.SetActive(false);
        }        
    }

    /// <summary>
    /// Rarity 1 costs 10, 2 costs 40, 3 costs 150, and 4 or any other value, including 0, costs
    /// 500; the price is sent out as ItemCost text.
    /// </summary>
    private void EvaluateItemPrice()
    {
        int currentRarity = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_Rarity;
        if (currentRarity == 1)
            m_CurrentItemPrice = 10;
        else if (currentRarity == 2)
            m_CurrentItemPrice = 40;
        else if (currentRarity == 3)
            m_CurrentItemPrice = 150;
        else if (currentRarity == 4)
            m_CurrentItemPrice = 500;
        else
            m_CurrentItemPrice = 500;

        CEventManager.QueueEvent(new CEventPlayer_UpdateText(ETextType.ItemCost, "" + m_CurrentItemPrice));
    }

    private void EvaluateBtnSetSliderChanged()
    {
        EvaluateSetInvtList();
    }

    private void EvaluateSetInvtList()
    {
        // The data index follows the button index, so the set rail decides which set is shown.
        m_CurrentInventoryIndex = m_CurrentBtnSetIndex;

        for (int i = 0; i < m_UI_InvtSetGrp_List.Count; i++)
        {
            m_UI_InvtSetGrp_List[i].SetActive(false);
        }

        // Resetting before activating the group makes the new set open at item 0 with no leftover
        // offset.
        ResetItemSlider();

        m_UI_InvtSetGrp_List[m_CurrentInventoryIndex].SetActive(true);

        UpdateItemListCount();

        EvaluateItemSliderChanged();
        EvaluateItemVisibility();
    }

    private void PopulateDataFromGDE()
    {
        //  Clear previous list first
        m_InventoryList.Clear();

        //  Init GDE data
        GameDataEditor.GDEDataManager.Init("gde_data", false);

        GameDataEditor.GDEInventoryListData invtList = new GameDataEditor.GDEInventoryListData(GameDataEditor.GDEItemKeys.InventoryList_InventoryList);

        //  How many inventory set in gde
        for (int i = 0; i < (invtList.InventoryList.Count); i++)
        {
            // Added to the list before it is filled; the list holds the reference, so the items
            // added below still appear in it.
            CInventory invt = new CInventory();
            m_InventoryList.Add(invt);

            //  Name of the inventory
            invt.m_Name = invtList.InventoryList[i].Name;

            //  Items in the set
            List<GameDataEditor.GDEItemData> itemList = invtList.InventoryList[i].ItemList;
            for (int j = 0; j < itemList.Count; j++)
            {
                CItem item = new CItem();

                item.m_Rarity = itemList[j].Rarity;
                item.m_InventoryIndex = itemList[j].InventoryIndex;
                item.m_ItemIndex = itemList[j].ItemIndex;
                item.m_AffectionPoint = itemList[j].AffectionPoint;
                item.m_LastingPoint = itemList[j].LastingPoint;
                item.m_Name = itemList[j].Name;
                item.m_Price = itemList[j].Price;
                invt.AddItem(item);
            }
        }
    }
    

    /// <summary>
    /// Tap path: does nothing when the current touch became a swipe, so a horizontal drag does not
    /// also drop an item.
    /// </summary>
    public void AddItemToBox()
    {
        //  Just do this when not swiping
        if (!m_IsSwiping)
        {
            //  Reference item data
            CItem item = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex];

            //  Do this logic if item amount is more than 0
            if (item.m_CurrentAmount > 0)
            {
                //  Minus item amount with 1
                item.AddCurrentItemCount(-1);

                //  Add data to box item list
                m_BoxItemList.Add(m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex]);
                m_BoxItemListDisplay = m_BoxItemList;

                //  Update UI Text display of item amount
                EvaluateCurrentItemAmountText();
               
                //  Drop item object instantiation in the box
                DropItemIntoBox(item);

                //  New item logic evaluation
                m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_HasUsedItem = true;

                //  Send event to recorde new modified inventory list in CPlayerData
                CEventManager.QueueEvent(new CEventPlayer_SetInventoryData(m_InventoryList));

                //  Send event to record new modified box item in CPlayerData
                CEventManager.QueueEvent(new CEventPlayer_SetBoxItemData(m_BoxItemList));

                //  Play audio when item is dropped into box
                SoundManager.PlayAudio("SFX_AddItem", 1f, 1f);

                // The argument tells listeners how the item was added: 0 for a tap here and 1 for
                // a swipe in AddItemToBoxWithSwipe.
                CEventManager.QueueEvent(new CEventPlayer_OnAddItem(0));
            }
        }
    }

    /// <summary>
    /// Same steps as AddItemToBox without the m_IsSwiping check, because it is reached from the
    /// swipe-down handler, where a swipe is expected.
    /// </summary>
    public void AddItemToBoxWithSwipe()
    {
        //  Reference item data
        CItem item = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex];

        //  Do this logic if item amount is more than 0
        if (item.m_CurrentAmount > 0)
        {
            //  Minus item amount with 1
            item.AddCurrentItemCount(-1);

            //  Add data to box item list
            m_BoxItemList.Add(m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex]);
            m_BoxItemListDisplay = m_BoxItemList;

            //  Update UI Text display of item amount
            EvaluateCurrentItemAmountText();

            //  Drop item object instantiation in the box
            DropItemIntoBox(item);

            //  New item logic evaluation
            m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_HasUsedItem = true;

            //  Send event to recorde new modified inventory list in CPlayerData
            CEventManager.QueueEvent(new CEventPlayer_SetInventoryData(m_InventoryList));

            //  Send event to record new modified box item in CPlayerData
            CEventManager.QueueEvent(new CEventPlayer_SetBoxItemData(m_BoxItemList));

            //  Play audio when item is dropped into box
            SoundManager.PlayAudio("SFX_AddItem", 1f, 1f);

            CEventManager.QueueEvent(new CEventPlayer_OnAddItem(1));
        }
    }

    /// <summary>
    /// Spawns a physics copy at the selected holder's world position, turning off CProp and turning
    /// on CBoxItemLogic so the object acts as a box item and not a display prop.
    /// </summary>
    private void DropItemIntoBox(CItem item)
    {
        //  Propagate item object
        GameObject dropItemObj = Instantiate(Resources.Load("Item/" + item.m_Name)) as GameObject;
        Rigidbody dropItemRb = dropItemObj.GetComponent<Rigidbody>();
        CBoxItemLogic boxItemLogic = dropItemObj.GetComponent<CBoxItemLogic>();
        dropItemObj.GetComponent<CProp>().enabled = false;
        boxItemLogic.enabled = true;

        //  Set data for the dropping item
        boxItemLogic.SetItemData(item,m_CurrentInventoryIndex, m_CurrentItemIndex);

        //  Set position and rotation
        dropItemObj.transform.position = m_UI_InvtItemList[m_CurrentInventoryIndex].s_UI_ItemList[m_CurrentItemIndex].transform.position;
                      
        dropItemObj.transform.rotation = UnityEngine.Random.rotation; 
        dropItemObj.transform.localScale = new Vector3(1f, 1f, 1f);

        //  Dropping behaviour
        dropItemRb.AddForce(Vector3.up * 200 * dropItemRb.mass);
        // The int overload of Random.Range leaves out the max, so each sideways force is a whole
        // number from -50 to 49.
        float forceX = UnityEngine.Random.Range(-50, 50);
        float forceZ = UnityEngine.Random.Range(-50, 50);
        dropItemRb.AddForce(Vector3.right * forceX);
        dropItemRb.AddForce(Vector3.forward * forceZ);
        /// end dropping behaviour

        //  Save item box position
        SaveItemBoxPosition();
    }

    private IEnumerator SaveItemBoxPositionDelay()
    {
        yield return new WaitForSeconds(1f);
        SaveItemBoxPosition();
    }

    #region Button On Click Behaviour
    /// <summary>
    /// When gems fall short, the IAP screen is opened with argument 2 and the method returns before
    /// any amount changes.
    /// </summary>
    public void BuyItemWithGem()
    {
        if (CPlayerData.GemAmount >= m_CurrentItemPrice)
        {
            //  Event buy item with gem
            CEventManager.QueueEvent(new CEventPlayer_BuyItemWithGem());

            //  Event to recalculate gem amount
            CEventManager.QueueEvent(new CEventPlayer_AddGem(-m_CurrentItemPrice));




            m_ItemObtainedFX.Play();
            MusicPlayer.SFX_BuyItemWithGem();
        }
        else
        {
            CEventManager.QueueEvent(new CEventPlayer_OpenIAPScreen(2));
            return;
        }

        //  Add item directly when choosing to buy more item with gem
        //  Raw data
        CPlayerData.InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].AddItemAmount(1);

        //  Recalculate item amount
        m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_Amount = 
            CPlayerData.InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_Amount ;
        // The current amount is set to exactly 1, not raised by one.
        m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_CurrentAmount = 1;

        //  Evaluate visibility of the item
        EvaluateItemVisibility();

        //  Recount item amount and update UI display
        EvaluateCurrentItemAmountText();
    }

    #endregion

    #region Box Item Logic
    /// <summary>
    /// Empties the shared physics list before queueing the save request, so entries that
    /// AddItemBoxData adds after that call go into an empty list.
    /// </summary>
    public void SaveItemBoxPosition()
    {
        m_BoxItemPhysicsGameObjectList.Clear();

        //  Event to save data from all children of ItemBox
        CEventManager.QueueEvent(new CEventPlayer_SaveItemBoxPosition());

        //  Set item box physics data
        CEventManager.QueueEvent(new CEventPlayer_SetBoxItemPhysicsData(m_BoxItemPhysicsGameObjectList)); 
    }

    /// <summary>
    /// Rebuilds a saved box object at its stored position and Euler rotation, with no force applied
    /// and no save queued; entries with a null item are skipped.
    /// </summary>
    private void ReloadPhysicsItemInBox(int inventoryIndex, int itemIndex, CItem item, Vector pos, Rotation rot)
    {
        //  Skip if there is no item data
        if (item == null)
            return;

        //  Propagate item object
        GameObject dropItemObj = Instantiate(Resources.Load("Item/" + item.m_Name)) as GameObject;
        Rigidbody dropItemRb = dropItemObj.GetComponent<Rigidbody>();
        CBoxItemLogic boxItemLogic = dropItemObj.GetComponent<CBoxItemLogic>();
        dropItemObj.GetComponent<CProp>().enabled = false;
        boxItemLogic.enabled = true;

        //  Set data for the dropping item
        boxItemLogic.SetItemData(item, inventoryIndex, itemIndex);

        //  Set position and rotation
        dropItemObj.transform.position = new Vector3(pos.m_PosX, pos.m_PosY, pos.m_PosZ);
        dropItemObj.transform.rotation = Quaternion.Euler(new Vector3(rot.m_RotX, rot.m_RotY, rot.m_RotZ)); 
        dropItemObj.transform.localScale = new Vector3(1f, 1f, 1f);
        
    }

    /// <summary>
    /// Static so box objects can report in without an instance; it turns the position and Euler
    /// angles into Vector and Rotation entries and queues the whole list again after each addition.
    /// </summary>
    public static void AddItemBoxData(int inventoryIndex, int itemIndex, CItem item, Vector3 positionData, Vector3 rotationData)
    {
        //  Set data
        S_ItemBoxData physicsData = new S_ItemBoxData();

        Vector v;
        v = new Vector();
        v.m_PosX = positionData.x;
        v.m_PosY = positionData.y;
        v.m_PosZ = positionData.z;
        Rotation r;
        r = new Rotation();
        r.m_RotX = rotationData.x;
        r.m_RotY = rotationData.y;
        r.m_RotZ = rotationData.z;


        physicsData.SetItemBoxData(inventoryIndex, itemIndex, item, v, r);

        //  Add data to list
        m_BoxItemPhysicsGameObjectList.Add(physicsData);

        // Reaches the display field through the singleton instance, because this method is static.
        CSingleton<CInventoryManager>.Instance.m_BoxItemPhysicsGameObjectListDisplay = m_BoxItemPhysicsGameObjectList;

        CEventManager.QueueEvent(new CEventPlayer_SetBoxItemPhysicsData(m_BoxItemPhysicsGameObjectList));
    }

    /// <summary>
    /// Returns one to the source item for each box entry, so an item dropped 3 times gets 3 back,
    /// then clears both box lists and queues the clear and save events.
    /// </summary>
    public void ClearItemBox()
    {
        //  If item box isn’t empty
        if(m_BoxItemList.Count > 0)
        {
            //  Recover all box item to inventory
            for(int i = 0; i < m_BoxItemList.Count; i++)
            {
                int invtIndex = m_BoxItemList[i].m_InventoryIndex;
                int itemIndex = m_BoxItemList[i].m_ItemIndex;

                //  Just need to add data, because item had disappeared
                m_InventoryList[invtIndex].m_ItemList[itemIndex].AddCurrentItemCount(1);
            }            
        }

        //  Clear box item data
        m_BoxItemList.Clear();
        m_BoxItemPhysicsGameObjectList.Clear();
        // Only the selected item's text is refreshed; other items show their new counts when they
        // are selected.
        EvaluateCurrentItemAmountText();

        CEventManager.QueueEvent(new CEventPlayer_ClearItemBox());

        //  Set required data and save
        CEventManager.QueueEvent(new CEventPlayer_SetInventoryData(m_InventoryList));
        CEventManager.QueueEvent(new CEventPlayer_SetBoxItemData(m_BoxItemList));
        CEventManager.QueueEvent(new CEventPlayer_SetBoxItemPhysicsData(m_BoxItemPhysicsGameObjectList));
    }
    #endregion

    /// <summary>
    /// List.Remove drops only the first matching reference, so one copy of an item that was dropped
    /// several times comes out per call.
    /// </summary>
    public static void RecoverDroppedItem(CItem item, int inventoryIndex, int itemIndex)
    {
        //  Remove item from box
        m_BoxItemList.Remove(item);

        //  Return item to specified inventory
        m_InventoryList[inventoryIndex].m_ItemList[itemIndex].AddCurrentItemCount(1);

        //  Update ui display for item amount
        CSingleton<CInventoryManager>.Instance.EvaluateCurrentItemAmountText();

        //  Save item box position
        CSingleton<CInventoryManager>.Instance.SaveItemBoxPosition();

        //  Event to record modified data for inventory
        CEventManager.QueueEvent(new CEventPlayer_SetInventoryData(m_InventoryList));
        CEventManager.QueueEvent(new CEventPlayer_SetBoxItemData(m_BoxItemList));
    }

    /// <summary>
    /// Writes current and total amounts for the selected item and shows the IAP button when nothing
    /// is left to drop.
    /// </summary>
    private void EvaluateCurrentItemAmountText()
    {
        //  Current amount
        m_CurrentItemAmount_Txt.text = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_CurrentAmount + "";

        //  Totak amount
        m_CurrentItemAmountMax_Txt.text = m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_Amount + "";

        //  IAP Button, if item amount is 0, show then IAP button
        if(m_InventoryList[m_CurrentInventoryIndex].m_ItemList[m_CurrentItemIndex].m_CurrentAmount == 0)
        {
            m_IAPBtn.SetActive(true);
            // The price is refreshed whenever the IAP button appears, so the cost text matches the
            // item shown.
            EvaluateItemPrice();
        }
        else
        {
            m_IAPBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Adopts CPlayerData's list instance only when it has entries; otherwise the existing static
    /// list is kept.
    /// </summary>
    private void LoadBoxItemList()
    {
        if (CPlayerData.BoxItemList.Count > 0)
            m_BoxItemList = CPlayerData.BoxItemList;

        m_BoxItemListDisplay = m_BoxItemList;
    }

    /// <summary>
    /// Loads item amounts from player data; when everything is unlocked, each missing item is given once
    /// </summary>
    private void LoadInventory()
    {
        // Example: with the unlock active, an item saved with m_Amount 0 loads as amount 1 and
        // current 1, and an item saved with 3 keeps 3.
        bool isVIP = IAPCheck();

        for(int i = 0; i < CPlayerData.InventoryList.Count; i++)
        {
            for(int j = 0; j < CPlayerData.InventoryList[i].m_ItemList.Count; j++)
            {
                //  Initialize item
                CItem fetchItem = CPlayerData.InventoryList[i].m_ItemList[j];

                int amount = fetchItem.m_Amount;
                int curAmount = fetchItem.m_CurrentAmount;
                
                //  If vip, replenish amount of item and item set one
                if (isVIP)
                {
                    if(amount == 0)
                    {
                        amount = 1;
                        curAmount = 1;
                    }                   
                }                
                
                m_InventoryList[i].m_ItemList[j].m_Amount = amount;
                m_InventoryList[i].m_ItemList[j].m_CurrentAmount = curAmount;
                m_InventoryList[i].m_ItemList[j].m_HasUsedItem = fetchItem.m_HasUsedItem;
            }
        }
    }

    /// <summary>
    /// Returns true when either unlock field equals the fixed string below.
    /// </summary>
    private bool IAPCheck()
    {
        //  Check whether player has completed IAP buying
        //  If yes, then unlock all items in inventory
        //  Using CPlayerData for straightforwardly checking the purchase item
        if (CPlayerData.UnlockAllItem == "91M208CH30Oc10AT61G231M3" || CPlayerData.UnlockAllCosmeticItem == "91M208CH30Oc10AT61G231M3")
            return true;

        return false;
    }

    /// <summary>
    /// Adopts CPlayerData's list instance and respawns one object per entry; the display field is
    /// the same list, so the loop reads the same entries.
    /// </summary>
    private void LoadBoxItemPhysicsGameObjectList()
    {
        m_BoxItemPhysicsGameObjectList = CPlayerData.BoxItemPhysicsGameObjectList;
        m_BoxItemPhysicsGameObjectListDisplay = m_BoxItemPhysicsGameObjectList;

        for(int i = 0; i < m_BoxItemPhysicsGameObjectList.Count; i++)
        {
            S_ItemBoxData boxData = m_BoxItemPhysicsGameObjectListDisplay[i];

            ReloadPhysicsItemInBox(
                boxData.GetInventoryIndex(),
                boxData.GetItemIndex(),
                boxData.GetItemClass(),
                boxData.GetPostion(),
                boxData.GetRotation()
                );
        }
    }

    /// <summary>
    /// Stars = floor(rarity + ap / 2 + lastingPoint - 1); for example rarity 2, ap 3 and lasting
    /// 1.5 give floor(4.0) = 4. The count is capped by the number of stars, and a total of 0 or
    /// less lights none.
    /// </summary>
    private void DisplayStar(int rarity, float ap, float lastingPoint)
    {
        int totalStarAmount = Mathf.FloorToInt(rarity + (ap * 0.5f) + (lastingPoint - 1));

        for (int i = 0; i < m_StarGrpList.Count; i++)
        {
            if(i < totalStarAmount)
            {
                m_StarGrpList[i].SetActive(true);
            }
            else
            {
                break;
            }
        }
    }

    private void HideStar()
    {
        for(int i = 0; i < m_StarGrpList.Count; i++)
        {
            m_StarGrpList[i].SetActive(false);
        }
    }

    #region Scroll To Current Or Next Item
    /// <summary>
    /// Searches forward from the item after the current one for an item with m_Amount above zero,
    /// wrapping through every set. The loop runs Count + 1 passes, so the last pass rescans the
    /// current set from item 0, including the current item. With 3 sets and set 1 current, the sets
    /// visited are 1, 2, 0, 1. If nothing is found, nothing changes.
    /// </summary>
    public void SearchNextAvailableItem()
    {
        //  Loop inventory set, one lap and back to the current set's start
        int setLoopLimit = m_CurrentBtnSetIndex + m_InventoryList.Count + 1;
        int itemStartIndex = m_CurrentItemIndex + 1;

        for (int i = m_CurrentBtnSetIndex; i < setLoopLimit; i++)
        {
            //  To ensure loop not out of limit
            int invtIndex = i % m_InventoryList.Count;

            for (int j = itemStartIndex; j < m_InventoryList[invtIndex].m_ItemList.Count; j++)
            {
                CItem fetchData = m_InventoryList[invtIndex].m_ItemList[j];

                int itemAmount = fetchData.m_Amount;

                if(itemAmount > 0)
                {
                    //  Scroll to set
                    if (invtIndex != m_PreviousBtnSetIndex)
                    {
                        m_CurrentInventoryIndex = invtIndex;
                        m_CurrentBtnSetIndex = invtIndex;
                        EvaluateBtnSetSliderChanged();
                        m_PreviousBtnSetIndex = m_CurrentBtnSetIndex;
                    }

                    //  Scroll to item
                    m_CurrentItemIndex = j;
                    EvaluateScrollerPosition();
                    EvaluateItemSliderChanged();

                    return;
                }
            }

            //  Reset item start index
            itemStartIndex = 0;
        }
    }

    /// <summary>
    /// Backward version of SearchNextAvailableItem: it starts at the item before the current one
    /// and, after each set, moves to the last item of the previous set. With 3 sets and set 0
    /// current, i runs 0, -1, -2, -3, which visits sets 0, 2, 1, 0. When the current item is 0 the
    /// start index is -1, so the first pass checks nothing.
    /// </summary>
    public void SearchPreviousAvailableItem()
    {
        //  Loop inventory set, one lap backwards and back to the current set's end
        int setLoopLimit = m_CurrentBtnSetIndex - m_InventoryList.Count - 1;  
        int itemStartIndex = m_CurrentItemIndex - 1;
        int invtIndex = 0;

        for (int i = m_CurrentBtnSetIndex; i > setLoopLimit; i--)
        {
            //  To ensure loop not out of limit
            invtIndex = (m_InventoryList.Count + i) % m_InventoryList.Count;

            for (int j = itemStartIndex; j > -1; j--)
            {
                CItem fetchData = m_InventoryList[invtIndex].m_ItemList[j];

                int itemAmount = fetchData.m_Amount;

                if (itemAmount > 0)
                {
                    //  Scroll to set
                    if (invtIndex != m_PreviousBtnSetIndex)
                    {
                        m_CurrentInventoryIndex = invtIndex;
                        m_CurrentBtnSetIndex = invtIndex;
                        EvaluateBtnSetSliderChanged();
                        m_PreviousBtnSetIndex = m_CurrentBtnSetIndex;
                    }

                    //  Scroll to item
                    StartCoroutine(DelayGoToItem(j));

                    return;
                }
            }

            //  Reset item start index
            invtIndex = (invtIndex - 1) % m_InventoryList.Count;

            if (invtIndex < 0) invtIndex = m_InventoryList.Count - 1;

            itemStartIndex = m_InventoryList[invtIndex].m_ItemList.Count - 1;

        }
    }

    private IEnumerator DelayGoToItem(int index)
    {
        yield return new WaitForSeconds(0.01f);

        m_CurrentItemIndex = index;
        EvaluateScrollerPosition();
        EvaluateItemSliderChanged();
    }

    #endregion

    #region Self Event Handler

    /// <summary>
    /// Listeners are added only when playing or on a mobile platform, and OnDisable removes them
    /// under the same condition, so adds and removes stay paired.
    /// </summary>
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
            CEventManager.AddListener<CEventPlayer_SwipedDown>(CPlayer_OnSwipedDown);
            CEventManager.AddListener<ChangeInvtSetButtonClicked>(CPlayer_OnChangeInvtSetButtonClicked);
            CEventManager.AddListener<CEventPlayer_ClickedInventoryTopButton>(CPlayer_OnClickedInventoryTopButton);
            CEventManager.AddListener<CEventPlayer_BuyDiscountedItem>(CPlayer_OnBuyDiscountedItem);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_TouchScreen>(CPlayer_OnTouchScreen);
            CEventManager.RemoveListener<CEventPlayer_SwipedDown>(CPlayer_OnSwipedDown);
            CEventManager.RemoveListener<ChangeInvtSetButtonClicked>(CPlayer_OnChangeInvtSetButtonClicked);
            CEventManager.RemoveListener<CEventPlayer_ClickedInventoryTopButton>(CPlayer_OnClickedInventoryTopButton);
            CEventManager.RemoveListener<CEventPlayer_BuyDiscountedItem>(CPlayer_OnBuyDiscountedItem);
        }
    }

    /// <summary>
    /// Screen y counts up from the bottom, so touches in the top 30 percent drive the set rail; on
    /// a 1920 px high screen that means y above 1344.
    /// </summary>
    private void CPlayer_OnTouchScreen(CEventPlayer_TouchScreen evt)
    {
        m_MouseStartPos = Input.mousePosition;
        m_MouseFirstStartPos = m_MouseStartPos;
        m_IsMouseDown = true;
        m_IsSwiping = false;

        if (m_MouseStartPos.y > Screen.height * 0.7f)
        {
            m_EvaluateSliderIndex = 1;
        }
        else
        {
            m_EvaluateSliderIndex = 0;
        }
    }

    private void CPlayer_OnSwipedDown(CEventPlayer_SwipedDown evt)
    {
        AddItemToBoxWithSwipe();
    }

    /// <summary>
    /// Copies both amounts for the item named in the event from CPlayerData, then refreshes counts
    /// without changing the selection.
    /// </summary>
    private void CPlayer_OnBuyDiscountedItem(CEventPlayer_BuyDiscountedItem evt)
    {
        m_InventoryList[evt.m_InventoryIndex].m_ItemList[evt.m_ItemIndex].m_Amount = 
            CPlayerData.InventoryList[evt.m_InventoryIndex].m_ItemList[evt.m_ItemIndex].m_Amount;
        m_InventoryList[evt.m_InventoryIndex].m_ItemList[evt.m_ItemIndex].m_CurrentAmount = 
            CPlayerData.InventoryList[evt.m_InventoryIndex].m_ItemList[evt.m_ItemIndex].m_CurrentAmount;

        EvaluateItemVisibility();
        EvaluateCurrentItemAmountText();
    }

    /// <summary>
    /// Sends a show or hide event for each holder in the current set and counts the owned items; it
    /// reads s_UI_ItemList with the same index as m_ItemList.
    /// </summary>
    private void EvaluateItemVisibility()
    {
        m_SetItemObtainedAmount = 0;

        //  All ui item in m_CurrentInventoryIndex
        for(int i = 0; i < m_InventoryList[m_CurrentInventoryIndex].m_ItemList.Count; i++)
        {
            if (m_InventoryList[m_CurrentInventoryIndex].m_ItemList[i].m_Amount <= 0)
            {
                CEventManager.QueueEvent(new CEventPlayer_UpdateUIItemVisibility(
                    m_UI_InvtItemList[m_CurrentInventoryIndex].s_UI_ItemList[i], 
                    false));
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_UpdateUIItemVisibility(
                    m_UI_InvtItemList[m_CurrentInventoryIndex].s_UI_ItemList[i], 
                    true));
                m_SetItemObtainedAmount += 1;
            }
        }
        m_ItemObtainedAmount_Txt.text = m_SetItemObtainedAmount + "";
    }

    private void UpdateItemListCount()
    {
        m_ItemListAmount_Txt.text = m_InventoryList[m_CurrentInventoryIndex].m_ItemList.Count + "";
    }

    /// <summary>
    /// Returns the live static list, so callers see and share later changes.
    /// </summary>
    public static List<CInventory> GetInventoryList()
    {
        return m_InventoryList;
    }

    #region Button On Click Handler Function
    private void CPlayer_OnChangeInvtSetButtonClicked(ChangeInvtSetButtonClicked evt)
    {       
        m_CurrentInventoryIndex = (evt.m_SetButtonIndex);
        // Setting the previous index as well stops the next drag from firing the set change again
        // for the same set.
        m_CurrentBtnSetIndex = m_PreviousBtnSetIndex = m_CurrentInventoryIndex;

        for (int i = 0; i < m_UI_InvtSetGrp_List.Count; i++)
        {
            m_UI_InvtSetGrp_List[i].SetActive(false);       
        }

        ResetItemSlider(); 

        m_UI_InvtSetGrp_List[m_CurrentInventoryIndex].SetActive(true);

        UpdateItemListCount();

        EvaluateItemSliderChanged();
        EvaluateItemVisibility();
    }

    /// <summary>
    /// Moves the transform and the ease target to 0 together, so the row jumps to item 0 instead of
    /// easing there.
    /// </summary>
    private void ResetItemSlider()
    {
        m_CurrentItemIndex = 0;

        m_UI_LerpSlider.transform.localPosition = Vector3.zero;
        m_UI_LerpSlider.SetLerpPos(0);
    }

    /// <summary>
    /// A top button click sets the button index directly, then runs the same set change path as
    /// dragging.
    /// </summary>
    private void CPlayer_OnClickedInventoryTopButton(CEventPlayer_ClickedInventoryTopButton evt)
    {
        //  Event receive invt button index
        m_CurrentBtnSetIndex = evt.m_Index;
        EvaluateBtnSetSliderChanged();
    }
    #endregion

    #endregion

}
