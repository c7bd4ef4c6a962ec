/*
 * Runs the in-app purchase screen. When enabled it requests the product list, and BuyStarPack,
 * called from the pack buttons or the discount event, starts a purchase. On a verified, completed
 * transaction it grants the reward for the last selected product: indices 0 to 5 queue gems,
 * indices 6 to 8 store an unlock code in CPlayerData, and each matched product also queues
 * CEventPlayer_PurchasedIAP with its index. The screen opens on an event only after the tutorial,
 * and closes by playing its open animation backwards before hiding. The bought markers on the
 * bundle buttons are refreshed from CPlayerData on open and after every transaction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//others
using VoxelBusters.NativePlugins;

public class IAP_Screen : MonoBehaviour 
{
	public BillingProduct[] m_Products;
	/// <summary>
	/// Set when a purchase starts and compared by reference in OnDidFinishTransaction, so the
	/// granted reward comes from this field rather than from the transaction.
	/// </summary>
	public BillingProduct m_CurrentProduct;
	private float m_CurrentPrice;
	private string m_CurrencyCode;

	public GameObject m_ScreenGrp;
	public Animation m_ScaleGrpAnim;
	private string m_AnimName = "IAP_Open";
	/// <summary>
	/// Blocks a second close while the 0.4 s close animation is playing.
	/// </summary>
	private bool m_IsCloseScreen;

	public GameObject m_BoughtBtn_All;
	public GameObject m_BoughtBtn_Cosmetic;
	public GameObject m_BoughtBtn_Item;

	public void CloseScreen()
	{
		StartCoroutine(DelayCloseScreen());
	}

	IEnumerator DelayCloseScreen()
	{
		if(!m_IsCloseScreen)
		{
			MusicPlayer.SFX_UIClose();

			m_IsCloseScreen = true;
			PlayCloseAnimation();

			yield return new WaitForSeconds(0.4f);

			ResetAnimation();
			m_ScreenGrp.SetActive(false);
			m_IsCloseScreen = false;
		}
	}

	void ResetAnimation()
	{
		// Restores forward playback from time 0 so the next open plays normally.
		m_ScaleGrpAnim[m_AnimName].speed = 1f;
		m_ScaleGrpAnim[m_AnimName].time = 0;
		m_ScaleGrpAnim.Rewind();
		m_ScaleGrpAnim.Play();
	}

	void PlayCloseAnimation()
	{
		m_ScaleGrpAnim[m_AnimName].speed = -1f;
		// Plays backwards from 90% of the clip's length, e.g. a 0.5 s clip starts at 0.45 s.
		m_ScaleGrpAnim[m_AnimName].time = m_ScaleGrpAnim[m_AnimName].length * 0.9f;
		m_ScaleGrpAnim.Play();
	}

	public void BuyStarPack(int index)
	{
		// Indices 6 to 8 are one-time bundles: if CPlayerData already holds the unlock code for
		// that bundle, nothing is bought.
		if(index == 6)
		{
			if(CPlayerData.UnlockAllCosmetic == "91M208CH30Oc10AT61G231M3")
			{
				return;
			}
		}

		if(index == 7)
		{
			if(CPlayerData.UnlockAllItem == "91M208CH30Oc10AT61G231M3")
			{
				return;
			}
		}

		if(index == 8)
		{
			if(CPlayerData.UnlockAllCosmeticItem == "91M208CH30Oc10AT61G231M3")
			{
				return;
			}
		}

		// The index must fall within m_Products, which is replaced by the store's list once the
		// product request succeeds.
		m_CurrentProduct = m_Products[index];
		BuyItem(m_CurrentProduct);
	}


	public void RequestBillingProducts()
	{
		NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
	}

	private void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error)
	{
		// On an error the previous product array is kept.
		if(_error != null)
		{
			return;
		}

		m_Products = _regProductsList;
		m_CurrencyCode = m_Products[0].CurrencyCode;
	}

	public void BuyItem(BillingProduct _product)
	{
		// A product that is already owned is not bought again.
		if(NPBinding.Billing.IsProductPurchased(_product))
		{
			return;
		}

		NPBinding.Billing.BuyProduct(_product);
	}

	void OnDidFinishTransaction(BillingTransaction _transaction)
	{
		// Only a verified, purchased transaction grants anything, but the bought markers are
		// refreshed whatever the result.
		if(_transaction != null && _transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS && _transaction.TransactionState == eBillingTransactionState.PURCHASED)
		{
			// The slots are checked in order, and the first one equal to m_CurrentProduct decides
			// the reward.
			if(m_CurrentProduct == m_Products[0])
			{
				CEventManager.QueueEvent(new CEventPlayer_AddGem(23100));
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(0));
				FBTracking(0);
			}
			else if(m_CurrentProduct == m_Products[1])
			{
				CEventManager.QueueEvent(new CEventPlayer_AddGem(14300));
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(1));
				FBTracking(1);
			}
			else if(m_CurrentProduct == m_Products[2])
			{
				CEventManager.QueueEvent(new CEventPlayer_AddGem(6600));
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(2));
				FBTracking(2);
			}
			else if(m_CurrentProduct == m_Products[3])
			{
				CEventManager.QueueEvent(new CEventPlayer_AddGem(2420));
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(3));
				FBTracking(3);
			}
			else if(m_CurrentProduct == m_Products[4])
			{
				CEventManager.QueueEvent(new CEventPlayer_AddGem(1100));
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(4));
				FBTracking(4);
			}
			else if(m_CurrentProduct == m_Products[5])
			{
				CEventManager.QueueEvent(new CEventPlayer_AddGem(2420));
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(5));
				// Index 5 also queues a close of the random event screen.
				CEventManager.QueueEvent(new CEventPlayer_CloseRandomEventScreen());
				FBTracking(5);
			}
			else if(m_CurrentProduct == m_Products[6])
			{
				// The first argument chooses which unlock slot gets the code; BuyStarPack and
				// EvaluateBoughtItemBtnVis read it back through the three UnlockAll properties.
				CPlayerData.SetIAPCode(1, "91M208CH30Oc10AT61G231M3");
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(6));
				FBTracking(6);
			}
			else if(m_CurrentProduct == m_Products[7])
			{
				CPlayerData.SetIAPCode(2, "91M208CH30Oc10AT61G231M3");
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(7));
				FBTracking(7);
			}
			else if(m_CurrentProduct == m_Products[8])
			{
				CPlayerData.SetIAPCode(3, "91M208CH30Oc10AT61G231M3");
				CEventManager.QueueEvent(new CEventPlayer_PurchasedIAP(8));
				FBTracking(8);
			}
		}

		EvaluateBoughtItemBtnVis();
	}

	void FBTracking(int index)
	{
		// Holds one parameter keyed by the pack's tracking name for indices 0 to 8; any other
		// index leaves it empty.
		Dictionary<string, object> IAP_Parameters = new Dictionary<string,object>();

		if(index == 0)
		{
			IAP_Parameters["starpack01"]= "starpack01";
		}
		else if(index == 1)
		{
			IAP_Parameters["starpack02"]= "starpack02";
		}
		else if(index == 2)
		{
			IAP_Parameters["starpack03"]= "starpack03";
		}
		else if(index == 3)
		{
			IAP_Parameters["starpack04"]= "starpack04";
		}
		else if(index == 4)
		{
			IAP_Parameters["starpack05"]= "starpack05";
		}
		else if(index == 5)
		{
			IAP_Parameters["starpack06"]= "starpack06";
		}
		else if(index == 6)
		{
			IAP_Parameters["fashionbundle"]= "fashionbundle";
		}
		else if(index == 7)
		{
			IAP_Parameters["collectorbundle"]= "collectorbundle";
		}
		else if(index == 8)
		{
			IAP_Parameters["machocatbundle"]= "machocatbundle";
		}
	}

	void EvaluateBoughtItemBtnVis()
	{
		// All three markers are hidden first, then each one whose unlock code is present is shown,
		// so any combination can appear.
		m_BoughtBtn_All.SetActive(false);
		m_BoughtBtn_Cosmetic.SetActive(false);
		m_BoughtBtn_Item.SetActive(false);

		if(CPlayerData.UnlockAllCosmeticItem == "91M208CH30Oc10AT61G231M3")
		{
			m_BoughtBtn_All.SetActive(true);
		}
		
		if(CPlayerData.UnlockAllCosmetic == "91M208CH30Oc10AT61G231M3")
		{
			m_BoughtBtn_Cosmetic.SetActive(true);
		}
		
		if(CPlayerData.UnlockAllItem == "91M208CH30Oc10AT61G231M3")
		{
			m_BoughtBtn_Item.SetActive(true);
		}
	}

	void OnEnable()
	{
		// These subscriptions are paired with the removals in OnDisable; each enable also sends a
		// fresh product request.
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
			Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
			RequestBillingProducts();

			CEventManager.AddListener<CEventPlayer_OpenIAPScreen>(CPlayer_OnOpenIAPScreen);
			CEventManager.AddListener<CEventPlayer_BuyDiscountIAP>(CPlayer_OnBuyDiscountIAP);
		}
	}
	
	void OnDisable()
	{
		if(Application.isPlaying || Application.isMobilePlatform)
		{
			Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
			Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;

			CEventManager.RemoveListener<CEventPlayer_OpenIAPScreen>(CPlayer_OnOpenIAPScreen);
			CEventManager.RemoveListener<CEventPlayer_BuyDiscountIAP>(CPlayer_OnBuyDiscountIAP);
		}
	}

	void CPlayer_OnOpenIAPScreen(CEventPlayer_OpenIAPScreen evt)
	{
		// Before the tutorial is finished, the open event is ignored.
		if(CPlayerData.m_HasFinishedTutorial)
		{
			m_ScreenGrp.SetActive(true);
			EvaluateBoughtItemBtnVis();
			MusicPlayer.SFX_UIOpen();
		}
		
	}

	void CPlayer_OnBuyDiscountIAP(CEventPlayer_BuyDiscountIAP evt)
	{
		// A discount purchase always uses product index 5.
		BuyStarPack(5);
	}
}
