/*
 * Runs the guild shop panel inside the guild popup. It wires navigation buttons that close this
 * panel and reopen other guild pages, plus one left toggle whose display is instantiated when
 * first needed. EntryAction must run first: it finds the parent PopupGuildControl, which the
 * display loader, toggle handler and purchase requests all use, and then switches the toggle on.
 * Turning the toggle on shows the shop display and asks the server for the product list.
 * UpdateGuildProductList handles the reply by recording buy counts and rebuilding the product
 * cards in a coroutine, and UpdateGuildProductBuy later applies a purchase result to the stored
 * product.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using ClientCommon.PacketData;

public class PopupGuildShopControl : MonoBehaviour
{
	private const int k_nDisplayCount = 1;
	/// <summary>
	/// Display prefabs by display index, filled by LoadResource or on demand by ChangeDisplay;
	/// m_trnfDisplay holds the instantiated copies at the same indices.
	/// </summary>
	private GameObject[] m_objDisplay = new GameObject[1];
	private Transform[] m_trnfDisplay = new Transform[1];
	/// <summary>
	/// Stays -1 until a toggle turns on; ChangeDisplay indexes both display arrays with it, so it
	/// must hold a valid index first.
	/// </summary>
	private int m_nDisplayIndex = -1;
	private PopupGuildControl m_guildControl;
	/// <summary>
	/// Replaced by Config's product list in InitGuildShop; server buy counts are written onto its
	/// entries.
	/// </summary>
	private List<GuildProduct> m_guildProductList = new List<GuildProduct>();
	
	/// <summary>
	/// Parent of the product cards; each card is named after its product id so it can be found
	/// again by name.
	/// </summary>
	private Transform m_trnfShopContent;
	private GameObject m_objGuildProduct;
	/// <summary>
	/// Handle of the running card-building coroutine, kept so a newer list response can stop the
	/// older pass.
	/// </summary>
	private Coroutine m_updatingProduct;
	/// <summary>
	/// Product of the last purchase request; UpdateGuildProductBuy writes the server's count into
	/// it, so a buy response is expected only after BuyGuildProduct has sent a request.
	/// </summary>
	private GuildProduct m_boughtProduct;

	void Awake()
	{
		// The coroutine waits a fixed update before fetching a prefab, so that lookup through
		// m_guildControl happens after Awake returns.
		StartCoroutine(LoadResource());
		InitTransform();
		InitString();
		InitToggle();
	}

	private void InitTransform()
	{
	}
	
	private void InitString()
	{
		// Each button destroys this panel and then asks the guild control to open another page
		// with a pair of numbers; the closures read m_guildControl when clicked, so it must be set
		// by then.
		Transform trnfToggles = transform.Find("Toggles");
		
		trnfToggles.Find("Button0/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_010"];
		trnfToggles.Find("Button0").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button0").GetComponent<Button>().onClick.AddListener(()=>
		{
			Destroy(gameObject);
			m_guildControl.OpenGuild(10, 0);
		});

		trnfToggles.Find("Button1/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_012"];
		trnfToggles.Find("Button1").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button1").GetComponent<Button>().onClick.AddListener(()=>
		{
			Destroy(gameObject);
			m_guildControl.OpenGuild(10, 1);
		});

		trnfToggles.Find("Button2/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_011"];
		trnfToggles.Find("Button2").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button2").GetComponent<Button>().onClick.AddListener(()=>
		{
			Destroy(gameObject);
			m_guildControl.OpenGuild(10, 2);
		});
		
		trnfToggles.Find("Button3/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_013"];
		trnfToggles.Find("Button3").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button3").GetComponent<Button>().onClick.AddListener(()=>
		{
			Destroy(gameObject);
			m_guildControl.OpenGuild(10, 3);
		});

		trnfToggles.Find("Button4/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_050"];
		trnfToggles.Find("Button4").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button4").GetComponent<Button>().onClick.AddListener(()=>
		{
			Destroy(gameObject);
			m_guildControl.OpenGuild(20, 0);
		});

		trnfToggles.Find("Button5/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_051"];
		trnfToggles.Find("Button5").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button5").GetComponent<Button>().onClick.AddListener(()=>
		{
			Destroy(gameObject);
			m_guildControl.OpenGuild(20, 1);
		});

		trnfToggles.Find("Button6/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_057"];
		trnfToggles.Find("Button6").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button6").GetComponent<Button>().onClick.AddListener(()=>
		{
			Destroy(gameObject);
			m_guildControl.OpenGuild(30, 0);
		});

		trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_055"];
	}

	private void InitToggle()
	{
		Transform trnfToggles = transform.Find("Toggles");
		for(int i = 0; i < 1; ++i)
		{
			// Copies the loop variable so each closure keeps its own index instead of sharing i.
			int nIndex = i;
			// Both directions restyle the label, but only switching on changes the display and
			// requests data.
			trnfToggles.Find("Toggle" + nIndex).GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
			{
				if(value)
				{
					OnChangeLeftToggleValue(nIndex);
				}
				else
				{
					OffChangeLeftToggleValue(nIndex);
				}
			});
		}
	}
	
	/// <summary>
	/// Caches each display prefab ahead of use, one per fixed update; with one display the loop
	/// runs once for index 0. If this has not finished, ChangeDisplay loads the prefab itself.
	/// </summary>
	private IEnumerator LoadResource()
	{
		for(int i = 0; i < 1; ++i)
		{
			yield return new WaitForFixedUpdate();
			
			m_objDisplay[i] = GetDisplayObject(i);
		}
		
		yield return new WaitForFixedUpdate();
	}
	
	public void EntryAction()
	{
		m_guildControl = transform.GetComponentInParent<PopupGuildControl>();
		
		// Setting isOn fires the toggle handler only if it was off, which shows the shop display
		// and requests the product list; if Toggle0 is already on, nothing fires.
		transform.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
	}
	
	//Toggle메뉴 On
	private void OnChangeLeftToggleValue(int nDisplayIndex)
	{
		Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);
		
		m_nDisplayIndex = nDisplayIndex;
		ChangeDisplay();

		switch(nDisplayIndex)
		{
		case 0:
			// The list request is sent each time the toggle turns on, so the cards are refreshed
			// from the server on every visit.
			m_guildControl.SendGuildProductList();
			break;
		}
	}

	//Toggle메뉴 Off
	private void OffChangeLeftToggleValue(int nDisplayIndex)
	{
		Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);
	}

	//Toggle라벨 변경
	private void ChangeToggleLabel(Toggle toggle)
	{
		// On gives a 33-point label in a darker color with its outline; off gives 30 points, a
		// lighter color and no outline. resizeTextMaxSize is kept equal to fontSize so best-fit
		// text tops out at the same size.
		Text label = toggle.transform.Find("Label").GetComponent<Text>();
		if(toggle.isOn)
		{
			label.fontSize = 33;
			label.resizeTextMaxSize = 33;
			label.color = new Color32(109,60,30,255);
			label.GetComponent<Outline>().enabled = true;
		}
		else
		{
			label.fontSize = 30;
			label.resizeTextMaxSize = 30;
			label.color = new Color32(219,167,113,255);
			label.GetComponent<Outline>().enabled = false;
		}
	}
	
	//Display메뉴 변경
	private void ChangeDisplay()
	{
		// Hides every instantiated display first, so only the selected one ends up visible.
		for(int i = 0; i < m_trnfDisplay.Length; ++i)
		{
			if(m_trnfDisplay[i] != null)
			{
				m_trnfDisplay[i].gameObject.SetActive(false);
			}
		}
		
		// On the first visit the prefab is instantiated under this panel and its one-time setup
		// runs. Later visits only reactivate the instance, so InitGuildShop runs once per panel.
		if(m_trnfDisplay[m_nDisplayIndex] == null)
		{
			if(m_objDisplay[m_nDisplayIndex] == null)
			{
				m_objDisplay[m_nDisplayIndex] = GetDisplayObject(m_nDisplayIndex);
			}
			
			m_trnfDisplay[m_nDisplayIndex] = ((GameObject)Instantiate(m_objDisplay[m_nDisplayIndex])).transform;
			// SetParent keeps world placement by default, so position and scale are reset to put
			// the display at the panel's origin at unit size.
			m_trnfDisplay[m_nDisplayIndex].SetParent(transform);
			m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;
			
			switch(m_nDisplayIndex)
			{
			case 0:
				InitGuildShop();
				break;
			}
		}
		else
		{
			m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
		}
	}
	
	//Display 오브젝트 로드
	private GameObject GetDisplayObject(int nDisplayIndex)
	{
		switch(nDisplayIndex)
		{
		case 0:
			return m_guildControl.GetGuildObject("DisplayGuildShop");
		}
		
		return null;
	}

	/** 길드샵 **/
	//길드상점 초기화
	private void InitGuildShop()
	{
		Transform trnfGuildShop = m_trnfDisplay[0];
		
		m_trnfShopContent = trnfGuildShop.Find("Section1/Viewport/Content");
		
		// The card prefab is loaded here, and again in CreateGuildProduct if it is still null.
		m_objGuildProduct = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "GuildProduct");
		
		m_guildProductList = Config.instance.GuildProductList;
		
		//TEXT
		trnfGuildShop.Find("Section0/ImageGuildNameBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_159"], Config.instance.SelectedPlayCharacter.Guild.Level, Config.instance.SelectedPlayCharacter.Guild.Name);
		trnfGuildShop.Find("Section0/ImageInfoBg/TextPoint").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_160"];
	}
	
	//길드샵 화면 업데이트
	private void UpdateGuildShopDisplay()
	{
		// The "#,###,##0" format shows 1234567 as 1,234,567 and 0 as 0, because the last digit is
		// a required placeholder.
		m_trnfDisplay[0].Find("Section0/ImageInfoBg/TextPoint/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.GuildPoint.ToString("#,###,##0");
		
		//재화현황
		m_trnfDisplay[0].Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Gold.ToString("#,###,##0");
		m_trnfDisplay[0].Find("ImageWaterBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Water.ToString("#,###,##0");
	}
	
	//길드상품 생성
	private RectTransform CreateGuildProduct(int nProductId)
	{
		if(m_objGuildProduct == null)
		{
			m_objGuildProduct = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "GuildProduct");
		}
		
		RectTransform guildProduct = ((GameObject)GameObject.Instantiate(m_objGuildProduct)).GetComponent<RectTransform>();
		guildProduct.transform.SetParent(m_trnfShopContent);
		
		// The product id as name lets UpdateGuildProduct locate this card with Find after a
		// purchase.
		guildProduct.name = nProductId.ToString();

		// Position, rotation and scale are reset after SetParent so the content's layout starts
		// from a neutral card.
		guildProduct.anchoredPosition3D = Vector3.zero;
		guildProduct.rotation = Quaternion.Euler(Vector3.zero);
		guildProduct.localScale = Vector3.one;

		return guildProduct;
	}
	
	//길드상품 배치
	private void AssembleGuildProduct(Transform trnfCard, GuildProduct guildProduct)
	{
		// Sprites are fetched by name: item 1005 uses "item_1005", and the frame pads the item's
		// grade to two digits, so grade 3 gives "grd_03". The grade lookup needs the item to be in
		// Config's item list.
		trnfCard.Find("ImageItemBg1/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + guildProduct.ItemId);
		trnfCard.Find("ImageItemBg1/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a=>a.ItemId == guildProduct.ItemId).Grade.ToString("D2"));
		
		trnfCard.Find("ImageItemBg0/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_161"], guildProduct.GuildPoint);
		trnfCard.Find("ImageItemBg1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_162"], guildProduct.RequiredGuildLevel);
		
		trnfCard.Find("ImageItemBg1/TextCount").GetComponent<Text>().text = guildProduct.Count.ToString();
		
		trnfCard.Find("ImageCountBg/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_163"], guildProduct.BuyCount, guildProduct.DailyChangeLimit);
		
		trnfCard.Find("ButtonExchange/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_056"];
		// Listeners are cleared first because cards are refilled on every rebuild and purchase;
		// without this each refill would add another buy handler.
		trnfCard.Find("ButtonExchange").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfCard.Find("ButtonExchange").GetComponent<Button>().onClick.AddListener(()=>
		{
			BuyGuildProduct(guildProduct);
		});
	}
	
	//길드상품 리스트 생성
	private IEnumerator CreateGuildProductList()
	{
		RectTransform trnfCard;
		// Reuses existing cards before creating new ones. With 5 children and 3 products, children
		// 0–2 are renamed, refilled and shown, and children 3–4 are hidden below.
		for(int i = 0; i < m_guildProductList.Count; ++i)
		{
			if(i >= m_trnfShopContent.childCount)
			{
				trnfCard = CreateGuildProduct(m_guildProductList[i].ProductId);
				AssembleGuildProduct(trnfCard, m_guildProductList[i]);
			}
			else
			{
				trnfCard = m_trnfShopContent.GetChild(i).GetComponent<RectTransform>();
				// Renaming keeps lookup by name in step with the product this reused card now
				// shows.
				trnfCard.name = m_guildProductList[i].ProductId.ToString();
				AssembleGuildProduct(trnfCard, m_guildProductList[i]);
				trnfCard.gameObject.SetActive(true);
			}
			
			// One card per frame spreads the instantiation and sprite loading over several frames.
			yield return new WaitForEndOfFrame();
		}
		
		if(m_guildProductList.Count < m_trnfShopContent.childCount)
		{
			for(int i = m_guildProductList.Count; i < m_trnfShopContent.childCount; ++i)
			{
				m_trnfShopContent.GetChild(i).gameObject.SetActive(false);
				
				yield return new WaitForEndOfFrame();
			}
		}

		yield return new WaitForEndOfFrame();
	}
	
	//길드상품 구매
	private void BuyGuildProduct(GuildProduct guildProduct)
	{
		// Checks run in order (points, guild level, daily limit), and the first failure shows its
		// toast and returns without sending. With a limit of 3 and BuyCount 3 the purchase is
		// refused.
		if(Config.instance.SelectedPlayCharacter.Guild.GuildPoint < guildProduct.GuildPoint)
		{
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_164"]);
			return;
		}
		
		if(Config.instance.SelectedPlayCharacter.Guild.Level < guildProduct.RequiredGuildLevel)
		{
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_166"]);
			return;
		}

		if(guildProduct.BuyCount >= guildProduct.DailyChangeLimit)
		{
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_165"]);
			return;
		}
		
		// Stored before sending so the buy response knows which product to update.
		m_boughtProduct = guildProduct;
		m_guildControl.SendGuildProductBuy(guildProduct.ProductId);
	}
	
	//길드상품 업데이트
	private void UpdateGuildProduct(int nProductId)
	{
		// Finds the card by its product-id name and refills it from the matching list entry.
		Transform trnfCard = m_trnfShopContent.Find(nProductId.ToString());
		AssembleGuildProduct(trnfCard, m_guildProductList.Find(gp=>gp.ProductId == nProductId));
	}

	/** Server Response **/
	//길드상품 리스트 갱신
	public void UpdateGuildProductList(PDAccountHeroGuildProductCount[] guildProductCounts)
	{
		for(int i = 0; i < guildProductCounts.Length; ++i)
		{
			// Each server entry sets BuyCount on the product with the same id; products absent
			// from the response keep their previous count.
			m_guildProductList.Find(gp=>gp.ProductId == guildProductCounts[i].productId).BuyCount = guildProductCounts[i].count;
		}
		
		UpdateGuildShopDisplay();
		
		// Stops a rebuild still in progress so two passes never refill the same cards at once.
		if(m_updatingProduct != null)
		{
			StopCoroutine(m_updatingProduct);
		}
		m_updatingProduct = StartCoroutine(CreateGuildProductList());
	}
	
	//길드상품 구매 갱신
	public void UpdateGuildProductBuy(int dailyBuyProductCount)
	{
		// The server's count replaces BuyCount outright rather than being added to it.
		m_boughtProduct.BuyCount = dailyBuyProductCount;
		UpdateGuildShopDisplay();
		
		UpdateGuildProduct(m_boughtProduct.ProductId);
	}
}
