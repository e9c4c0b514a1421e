/*
 * Builds and drives the purchase tab of the exchange shop popup. InitPurchase fills three category
 * dropdowns from Config.instance.MarketCategoryList by depth, sets localized labels from
 * Config.instance.Dic, and wires every button and toggle. Most handlers update shared fields
 * (m_nPage, m_nSelectedCategoryId, m_nCategoryId1 to 3, the sort flags, m_nPaymentType,
 * m_sSearchWord) and then call SendSearchMarketProducts to fetch a new list. m_nCategoryDepth
 * records which dropdown viewport is open, with 0 meaning none, and a category id travels inside
 * each dropdown child's object name as "Category" plus the id. InitPurchase must run first because
 * it assigns m_trnfCategory1 to 3 and m_searchInputField, which the other methods use.
 */
#define PACKET_LOG_ENABLE
#define EXCEPTION_LOG_ENABLE
#define DETAIL_LOG_ENABLE
#define RESOURCE_LOG_ENABLE
#define STAT_LOG_ENABLE

using System;
using System.Collections.Generic;
using ClientCommon;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class PopupExchangeShopControl : MonoBehaviour
{
	/// <summary>
	/// Every listener is removed before it is added, so calling this again replaces handlers
	/// instead of stacking them. Every lookup goes through m_trnfDisplay[0], and Transform.Find
	/// returns null for a missing path, so a renamed node throws here.
	/// </summary>
	private void InitPurchase()
	{
		m_trnfCategory1 = m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown1/Viewport/Content");
		m_trnfCategory2 = m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown2/Viewport/Content");
		m_trnfCategory3 = m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown3/Viewport/Content");

		m_searchInputField = m_trnfDisplay [0].Find ("ImageCategoryBg/Search/InputField").GetComponent<InputField> ();

		m_objPurchaseProduct = Config.instance.LoadBundleAsset<GameObject> ("gui_exchangeshop", "PurchaseProduct");

		#region 分類初期化

		// Each dropdown uses the same slot layout: child 0 is the "all" entry, named Category0 so
		// its parsed id is 0, and children 1 to Count show category i-1 in list order. Leftover
		// children are blanked and hidden. Example: 5 children and 3 depth-1 categories leave
		// children 1 to 3 filled and child 4 hidden. Categories beyond the child count get no
		// entry.
		List<MarketCategory> tmpDepth1CategoryList = Config.instance.MarketCategoryList.FindAll ((MarketCategory a) => a.Depth == 1);

		for (int i = 0; i < m_trnfCategory1.childCount; ++i) 
		{
			Transform child = m_trnfCategory1.GetChild (i);

			if (i == 0) 
			{
				child.Find ("Text").GetComponent<Text> ().text = Config.instance.Dic ["A24_BTN_004"];
				child.name = "Category" + i;
			}
			else if (i <= tmpDepth1CategoryList.Count) 
			{
				child.Find ("Text").GetComponent<Text> ().text = tmpDepth1CategoryList [i - 1].Name;
				child.name = "Category" + tmpDepth1CategoryList [i - 1].CategoryId;
				child.gameObject.SetActive (true);
			} 
			else 
			{
				child.Find ("Text").GetComponent<Text> ().text = string.Empty;
				child.name = "Category";
				child.gameObject.SetActive (false);
			}
		}

		// Same slot layout for depth 2. SetLowerCategory later rebuilds this dropdown from the
		// chosen parent's sub-group.
		List<MarketCategory> tmpDepth2CategoryList = Config.instance.MarketCategoryList.FindAll((MarketCategory a) => a.Depth == 2);

		for (int i = 0; i < m_trnfCategory2.childCount; ++i) 
		{
			Transform child = m_trnfCategory2.GetChild (i);

			if (i == 0) 
			{
				child.Find ("Text").GetComponent<Text> ().text = Config.instance.Dic ["A24_BTN_004"];
				child.name = "Category" + i;
			} 
			else if (i <= tmpDepth2CategoryList.Count) 
			{
				child.Find ("Text").GetComponent<Text> ().text = tmpDepth2CategoryList [i - 1].Name;
				child.name = "Category" + tmpDepth2CategoryList [i - 1].CategoryId;
				child.gameObject.SetActive (true);
			} 
			else 
			{
				child.Find ("Text").GetComponent<Text> ().text = string.Empty;
				child.name = "Category";
				child.gameObject.SetActive (false);
			}
		}

		// Same slot layout for depth 3.
		List<MarketCategory> tmpDepth3CategoryList = Config.instance.MarketCategoryList.FindAll((MarketCategory a) => a.Depth == 3);

		for (int i = 0; i < m_trnfCategory3.childCount; ++i) 
		{
			Transform child = m_trnfCategory3.GetChild (i);

			if (i == 0) 
			{
				child.Find ("Text").GetComponent<Text> ().text = Config.instance.Dic ["A24_BTN_004"];
				child.name = "Category" + i;
			} 
			else if (i <= tmpDepth3CategoryList.Count) 
			{
				child.Find ("Text").GetComponent<Text> ().text = tmpDepth3CategoryList [i - 1].Name;
				child.name = "Category" + tmpDepth3CategoryList [i - 1].CategoryId;
				child.gameObject.SetActive (true);
			} 
			else 
			{
				child.Find ("Text").GetComponent<Text> ().text = string.Empty;
				child.name = "Category";
				child.gameObject.SetActive (false);
			}
		}

		// The three dropdown captions start at the "all" label. TextIndex holds a separate heading
		// for each depth.
		m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown1/ButtonCategory/Text").GetComponent<Text> ().text = Config.instance.Dic ["A24_BTN_004"];
		m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown2/ButtonCategory/Text").GetComponent<Text> ().text = Config.instance.Dic ["A24_BTN_004"];
		m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown3/ButtonCategory/Text").GetComponent<Text> ().text = Config.instance.Dic ["A24_BTN_004"];
		m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown1/ButtonCategory/TextIndex").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_056"];
		m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown2/ButtonCategory/TextIndex").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_057"];
		m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown3/ButtonCategory/TextIndex").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_058"];

		#endregion

		m_trnfDisplay [0].Find ("ImageCategoryBg/ButtonSearch/Text").GetComponent<Text> ().text = Config.instance.Dic ["A24_BTN_029"];
		m_trnfDisplay [0].Find ("ImageCategoryBg/ButtonCancel/Text").GetComponent<Text> ().text = Config.instance.Dic ["A24_BTN_035"];
		m_trnfDisplay [0].Find ("ImageCategoryBg/Search/TextSearch").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_008"];

		Transform imageTagBg = m_trnfDisplay [0].Find ("ImageTagBg");

		imageTagBg.Find ("TextItem").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_001"];
		imageTagBg.Find ("TextName").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_002"];
		imageTagBg.Find ("TextTier").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_003"];
		imageTagBg.Find ("TextPrice").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_004"];
        imageTagBg.Find("TextPerPrice").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_045"];

        m_trnfDisplay [0].Find ("TextPurchase").GetComponent<Text> ().text = Config.instance.Dic ["A24_TXT_036"];

		// The pattern "#,###,##0" groups digits and keeps a final zero digit, so 1234567 shows as
		// "1,234,567" and 0 shows as "0". The separator character follows the current culture.
		m_trnfDisplay [0].Find ("ImageGoldBg/TextValue").GetComponent<Text> ().text = Config.instance.SelectedPlayCharacter.Gold.ToString ("#,###,##0");
		m_trnfDisplay [0].Find ("ImageDiaBg/TextValue").GetComponent<Text> ().text = Config.instance.SelectedPlayCharacter.Dia.ToString ("#,###,##0");

		// m_nPage and m_nMaxPage are passed in that order into the localized page pattern.
		// GoToPreviousPage and GoToNextPage refresh this label the same way.
		m_trnfDisplay [0].Find ("ImagePageBg/TextPage").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A24_TXT_005"], m_nPage, m_nMaxPage);

		// i runs 1 to 3 to match Dropdown1 to Dropdown3. tmpIndex gives each closure its own copy,
		// because a for-loop variable is shared by all lambdas created in the loop.
		for (int i = 1; i < 4; i++) 
		{
			int tmpIndex = i;
			m_trnfDisplay[0].Find("ImageCategoryBg/Category/Dropdown" + i + "/ButtonCategory").GetComponent<Button>().onClick.RemoveAllListeners();
			m_trnfDisplay[0].Find("ImageCategoryBg/Category/Dropdown" + i + "/ButtonCategory").GetComponent<Button>().onClick.AddListener(()=> { CategoryMenuSwitch(tmpIndex); });

			InsertSoundEvent(m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown" + i + "/ButtonCategory"), (int)SoundIndex.MENU);
		}

		m_trnfDisplay[0].Find("ImageCategoryBg/ButtonSearch").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfDisplay[0].Find("ImageCategoryBg/ButtonSearch").GetComponent<Button>().onClick.AddListener(()=> { ActivateSearchField(); });

		m_trnfDisplay[0].Find("ImageCategoryBg/ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfDisplay[0].Find("ImageCategoryBg/ButtonCancel").GetComponent<Button>().onClick.AddListener(()=> { CancelSearchField(); });

		m_trnfDisplay[0].Find("ImageCategoryBg/Search/ButtonSearch").GetComponent<Button>().onClick.RemoveAllListeners();
		// The inner search button copies the typed text into m_sSearchWord before searching.
		// m_nPage is not reset here.
		m_trnfDisplay[0].Find("ImageCategoryBg/Search/ButtonSearch").GetComponent<Button>().onClick.AddListener(() => { m_sSearchWord = m_searchInputField.text; SendSearchMarketProducts(); });

		InsertSoundEvent (m_trnfDisplay [0].Find ("ImageCategoryBg/ButtonSearch"), (int)SoundIndex.MENU);
		InsertSoundEvent (m_trnfDisplay [0].Find ("ImageCategoryBg/ButtonCancel"), (int)SoundIndex.MENU);
		InsertSoundEvent (m_trnfDisplay [0].Find ("ImageCategoryBg/Search/ButtonSearch"), (int)SoundIndex.MENU);

		m_trnfDisplay[0].Find("ImagePageBg/ButtonLeft").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfDisplay[0].Find("ImagePageBg/ButtonLeft").GetComponent<Button>().onClick.AddListener(()=> { GoToPreviousPage(); });

		m_trnfDisplay[0].Find("ImagePageBg/ButtonRight").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfDisplay[0].Find("ImagePageBg/ButtonRight").GetComponent<Button>().onClick.AddListener(()=> { GoToNextPage(); });

		InsertSoundEvent (m_trnfDisplay [0].Find ("ImagePageBg/ButtonLeft"), (int)SoundIndex.MENU);
		InsertSoundEvent (m_trnfDisplay [0].Find ("ImagePageBg/ButtonRight"), (int)SoundIndex.MENU);

		imageTagBg.Find ("TextName").GetComponent<Button>().onClick.RemoveAllListeners();
		// Each column header flips only its own sort flag and searches again. Earlier flags stay
		// as they were, and the current page is kept.
		imageTagBg.Find ("TextName").GetComponent<Button>().onClick.AddListener(()=> { m_bNameAsc = !m_bNameAsc; SendSearchMarketProducts(); });

		imageTagBg.Find ("TextTier").GetComponent<Button>().onClick.RemoveAllListeners();
		imageTagBg.Find ("TextTier").GetComponent<Button>().onClick.AddListener(()=> { m_bTierAsc = !m_bTierAsc; SendSearchMarketProducts(); });

		imageTagBg.Find ("TextPrice").GetComponent<Button>().onClick.RemoveAllListeners();
		imageTagBg.Find ("TextPrice").GetComponent<Button>().onClick.AddListener(()=> { m_bPriceAsc = !m_bPriceAsc; SendSearchMarketProducts(); });

        imageTagBg.Find("TextPerPrice").GetComponent<Button>().onClick.RemoveAllListeners();
        imageTagBg.Find("TextPerPrice").GetComponent<Button>().onClick.AddListener(() => { m_bPerPriceAsc = !m_bPerPriceAsc; SendSearchMarketProducts(); });

        InsertSoundEvent (imageTagBg.Find ("TextName"), (int)SoundIndex.MENU);
        InsertSoundEvent (imageTagBg.Find ("TextTier"), (int)SoundIndex.MENU);
        InsertSoundEvent (imageTagBg.Find ("TextPrice"), (int)SoundIndex.MENU);
        InsertSoundEvent(imageTagBg.Find("TextPerPrice"), (int)SoundIndex.MENU);

		// Depth-1 toggles. Selecting an entry stores its id, closes the open menu, returns to page
		// 1 and searches.
		for (int i=0; i<m_trnfCategory1.childCount; i++) 
		{
			int tmpIndex = i;
			m_trnfCategory1.GetChild (i).GetComponent<Toggle> ().onValueChanged.RemoveAllListeners ();
			m_trnfCategory1.GetChild (i).GetComponent<Toggle> ().onValueChanged.AddListener (
				(bool value) => 
			{
                // Only the switch to on does anything, so a toggle being turned off does not
                // trigger a second search.
                if (value)
                {
                    SetCategoryButtonText(m_trnfCategory1.GetChild(tmpIndex).Find("Text").GetComponent<Text>().text, 1);
                    // The id comes from the child's name: "Category12" parses to 12 and
                    // "Category0" to 0, the "all" choice. The name must end in digits, as
                    // InitPurchase and SetLowerCategory set it.
                    m_nCategoryId1 = int.Parse(m_trnfCategory1.GetChild(tmpIndex).name.Replace("Category", string.Empty));
                    // m_nSelectedCategoryId holds the latest pick at any depth. SetLowerCategory
                    // and SetDefaultCategory read it to find the parent category.
                    m_nSelectedCategoryId = m_nCategoryId1;

                    CloseCategoryMenu();

                    // The page is reset before the search, so a new category always starts on page
                    // 1.
                    m_nPage = 1;

                    SendSearchMarketProducts();

                    if (i != 0)
                        PlaySound("BTN");
                }
			});
		}

		// Depth-2 toggles. They follow the depth-1 pattern but write m_nCategoryId2.
		for (int i=0; i<m_trnfCategory2.childCount; i++) 
		{
			int tmpIndex = i;
			m_trnfCategory2.GetChild (i).GetComponent<Toggle> ().onValueChanged.RemoveAllListeners ();
			m_trnfCategory2.GetChild (i).GetComponent<Toggle> ().onValueChanged.AddListener (
				(bool value) => 
			{
                if (value)
                {
                    SetCategoryButtonText(m_trnfCategory2.GetChild(tmpIndex).Find("Text").GetComponent<Text>().text, 2);
                    m_nCategoryId2 = int.Parse(m_trnfCategory2.GetChild(tmpIndex).name.Replace("Category", string.Empty));
                    m_nSelectedCategoryId = m_nCategoryId2;

                    CloseCategoryMenu();

                    m_nPage = 1;

                    SendSearchMarketProducts();

                    if (i != 0)
                        PlaySound("BTN");
                }
			});
		}

		// Depth-3 toggles. They write m_nCategoryId3 and always play the button sound.
		for (int i = 0; i < m_trnfCategory3.childCount; i++) 
		{
			int tmpIndex = i;
			m_trnfCategory3.GetChild (i).GetComponent<Toggle> ().onValueChanged.RemoveAllListeners ();
			m_trnfCategory3.GetChild (i).GetComponent<Toggle> ().onValueChanged.AddListener (
				(bool value) => 
			{
                if (value)
                {
                    SetCategoryButtonText(m_trnfCategory3.GetChild(tmpIndex).Find("Text").GetComponent<Text>().text, 3);
                    m_nCategoryId3 = int.Parse(m_trnfCategory3.GetChild(tmpIndex).name.Replace("Category", string.Empty));
                    m_nSelectedCategoryId = m_nCategoryId3;

                    CloseCategoryMenu();

                    m_nPage = 1;

                    SendSearchMarketProducts();

                    PlaySound("BTN");
                }
			});
		}

		// The two currency toggles share m_nPaymentType through PreventAllOffWealth. Traced:
		// turning gold off stores GAMEBASE, and turning it back on clears that value to 0. Turning
		// dia off stores DIACENTER_DIA, and turning it back on clears it to 0. So 0 means both
		// toggles are on.
		Transform goldButton = m_trnfDisplay [0].Find ("ImageGoldBg/Toggle");
		goldButton.GetComponent<Toggle> ().onValueChanged.RemoveAllListeners();
		goldButton.GetComponent<Toggle> ().onValueChanged.AddListener (
			(bool value) => 
		{
			if(value)
			{
				if (m_nPaymentType == (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_GAMEBASE) 
				{
					m_nPaymentType = 0;
				}

				SendSearchMarketProducts();
			}
			else
			{
				// Passing DIACENTER_DIA tells PreventAllOffWealth that the gold toggle is the one
				// that went off.
				PreventAllOffWealth((int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_DIACENTER_DIA);
			}
		}
		);

		Transform diaButton = m_trnfDisplay [0].Find ("ImageDiaBg/Toggle");
		diaButton.GetComponent<Toggle> ().onValueChanged.RemoveAllListeners();
		diaButton.GetComponent<Toggle> ().onValueChanged.AddListener (
			(bool value) =>
		{
			if(value)
			{
				if (m_nPaymentType == (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_DIACENTER_DIA) 
				{
					m_nPaymentType = 0;
				}

				SendSearchMarketProducts();
			}
			else
			{
				// Passing GAMEBASE tells PreventAllOffWealth that the dia toggle is the one that
				// went off.
				PreventAllOffWealth((int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_GAMEBASE);
			}
		}
		   );

		InsertSoundEvent (goldButton, (int)SoundIndex.TOGGLE);
		InsertSoundEvent (diaButton, (int)SoundIndex.TOGGLE);
	}
    /// <param name="nDepth">Depth.</param>
    private void CategoryMenuSwitch(int nDepth)
	{
		// The method works as a switch. Clicking the open dropdown closes it. Clicking another one
		// closes the open dropdown first and then opens the new one, so at most one viewport is
		// open. Example: with 2 open, clicking 3 hides viewport 2, shows viewport 3 and sets
		// m_nCategoryDepth to 3.
		if(nDepth == m_nCategoryDepth)
		{
			m_trnfDisplay[0].Find("ImageCategoryBg/Category/Dropdown" + nDepth + "/Viewport").gameObject.SetActive(false);
			m_nCategoryDepth = 0;
		}
		else
		{
			if(m_nCategoryDepth != 0)
			{
				m_trnfDisplay[0].Find("ImageCategoryBg/Category/Dropdown" + m_nCategoryDepth + "/Viewport").gameObject.SetActive(false);
			}

			m_trnfDisplay[0].Find("ImageCategoryBg/Category/Dropdown" + nDepth + "/Viewport").gameObject.SetActive(true);
			m_nCategoryDepth = nDepth;
		}
	}

	private void CloseCategoryMenu()
	{
		// With no menu open there is nothing to hide, and the Find path would otherwise name a
		// missing "Dropdown0".
		if (m_nCategoryDepth == 0) 
		{
			return;
		}

		m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown" + m_nCategoryDepth + "/Viewport").gameObject.SetActive (false);
		m_nCategoryDepth = 0;
	}

	private void SetCategoryLabelColor(Text text, bool isOn)
	{
		if (isOn) 
		{
			// Palette entry 5 is used for the on state and entry 1 for the off state.
			text.color = GetColor32 (5);
		}
		else 
		{
			text.color = GetColor32 (1);
		}
	}

	private void SetCategoryButtonText(string sText, int nDepth)
	{
        // nDepth must be 1, 2 or 3. Any other value makes Find return null, and the GetComponent
        // call then throws.
        m_trnfDisplay[0].Find("ImageCategoryBg/Category/Dropdown" + nDepth + "/ButtonCategory/Text").GetComponent<Text>().text = sText;
	}

	private void SetLowerCategory(int nDepth)
	{
		// This rebuilds the dropdown one level below nDepth, so nDepth must be 1 or 2. Every child
		// is hidden first, and only the entries that apply are shown again. Hidden children keep
		// their old names and text.
		Transform trnf = m_trnfDisplay [0].Find("ImageCategoryBg/Category/Dropdown" + (nDepth + 1) + "/Viewport/Content");

		for(int i=0; i<trnf.childCount; i++)
		{
			trnf.GetChild (i).gameObject.SetActive (false);
		}

		if (m_nSelectedCategoryId != 0) 
		{
			MarketCategory selectedCategory = Config.instance.MarketCategoryList.Find(
				(category) => category.CategoryId == m_nSelectedCategoryId);

			List<MarketCategory> tmpMarketCategoryList = new List<MarketCategory> ();
			tmpMarketCategoryList.Clear ();

			// Candidates are the categories one level deeper whose Group equals the selected
			// category's SubCategoryGroup, sorted by ascending CategoryId.
			tmpMarketCategoryList = Config.instance.MarketCategoryList.FindAll (
				(category) => (category.Depth == (nDepth + 1) && category.Group == selectedCategory.SubCategoryGroup));
			tmpMarketCategoryList.Sort ((category1, category2) =>
				{
					if(category1.CategoryId < category2.CategoryId) return -1;
					else return 1;
				});

			// Category0, the "all" entry, is shown only when the parent has at least one
			// subcategory.
			if (tmpMarketCategoryList.Count > 0) 
			{
				trnf.Find ("Category0").gameObject.SetActive (true);
			}

			// Entry i goes into child i+1 because child 0 is reserved for "all". The dropdown
			// therefore needs at least Count+1 children, or GetChild throws.
			for (int i = 0; i < tmpMarketCategoryList.Count; i++) 
			{
				trnf.GetChild (i + 1).name = "Category" + tmpMarketCategoryList [i].CategoryId;
				trnf.GetChild (i + 1).Find ("Text").GetComponent<Text> ().text = tmpMarketCategoryList[i].Name;
				trnf.GetChild (i + 1).gameObject.SetActive (true);

				// BEADSTONE and OTHER_ACCESSORY are named and filled like the other entries but
				// then hidden, so they never appear in the menu.
				if(tmpMarketCategoryList [i].CategoryId == (int)MarketCategory.CATEGORY_ID.BEADSTONE ||
					tmpMarketCategoryList [i].CategoryId == (int)MarketCategory.CATEGORY_ID.OTHER_ACCESSORY )
				{
					trnf.GetChild (i + 1).gameObject.SetActive (false);
				}
			}

			// For a depth-1 choice, dropdown 3 is also shaped by fixed child positions rather than
			// rebuilt. Groups 1 to 5 show children 0 to 5, group 8 shows child 0 and children 6
			// and up, and any other group hides everything. Example: 9 children with GROUP_8
			// leaves children 0, 6, 7 and 8 visible. This relies on the order InitPurchase gave
			// dropdown 3.
			if (nDepth == 1) 
			{
				trnf = m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown" + (nDepth + 2) + "/Viewport/Content");

				if (selectedCategory.SubCategoryGroup == (int)MarketCategory.GROUP_ID.GROUP_1 ||
					selectedCategory.SubCategoryGroup == (int)MarketCategory.GROUP_ID.GROUP_2 ||
					selectedCategory.SubCategoryGroup == (int)MarketCategory.GROUP_ID.GROUP_3 ||
					selectedCategory.SubCategoryGroup == (int)MarketCategory.GROUP_ID.GROUP_4 ||
					selectedCategory.SubCategoryGroup == (int)MarketCategory.GROUP_ID.GROUP_5)
				{
					trnf.GetChild (0).gameObject.SetActive (true);

					for (int i = 1; i < trnf.childCount; i++) 
					{
						if(i < 6)
							trnf.GetChild (i).gameObject.SetActive (true);
						else
							trnf.GetChild (i).gameObject.SetActive (false);
					}
				}
				else if(selectedCategory.SubCategoryGroup == (int)MarketCategory.GROUP_ID.GROUP_8)
				{
					trnf.GetChild (0).gameObject.SetActive (true);

					for (int i = 1; i < trnf.childCount; i++) 
					{
						if(i < 6)
							trnf.GetChild (i).gameObject.SetActive (false);
						else
							trnf.GetChild (i).gameObject.SetActive (true);
					}
				}
				else
				{
					for(int i=0; i<trnf.childCount; i++)
					{
						trnf.GetChild (i).gameObject.SetActive (false);
					}
				}
			}
		}
		else // 중분류 선택이 All인 경우
		{
			// With "all" selected, the lower dropdown shows only its Category0, since the loop
			// above hid the rest.
			trnf.Find ("Category0").gameObject.SetActive (true);

			if (nDepth == 1) 
			{
				trnf = m_trnfDisplay [0].Find ("ImageCategoryBg/Category/Dropdown" + (nDepth + 2) + "/Viewport/Content");

				// Every child of dropdown 3 becomes visible here, whatever InitPurchase hid.
				for (int i = 0; i < trnf.childCount; i++) 
				{
				    trnf.GetChild (i).gameObject.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// Resets the dropdown one level below nDepth (1 gives dropdown 2, 2 gives dropdown 3, anything
	/// else gives dropdown 2). It either turns that dropdown's Category0 on or writes the
	/// A24_BTN_058 caption.
	/// </summary>
	private void SetDefaultCategory(int nDepth)
	{
		Transform trnf;

		if (nDepth == 1) 
		{
			trnf = m_trnfCategory2;
		}
		else if (nDepth == 2) 
		{
			trnf = m_trnfCategory3;
		} 
		else 
		{
			trnf = m_trnfCategory2;
		}

		// All toggles are cleared first so that turning Category0 on below is a real change. Unity
		// fires onValueChanged only on a change, which runs the InitPurchase handler: the id
		// becomes 0, the page resets to 1 and a search is sent.
		for (int i = 0; i < trnf.childCount; i++) 
		{
			trnf.GetChild (i).GetComponent<Toggle> ().isOn = false;
		}

		if (m_nSelectedCategoryId != 0) 
		{
			MarketCategory selectedCategory = Config.instance.MarketCategoryList.Find(
				(category) => category.CategoryId == m_nSelectedCategoryId);

			// A SubCategoryGroup of 0 means there is no lower list to pick from. The lower
			// caption, or both lower captions after a depth-1 choice, then shows A24_BTN_058
			// instead.
			if (selectedCategory.SubCategoryGroup != 0) 
			{
				trnf.Find ("Category0").GetComponent<Toggle> ().isOn = true;
			}
			else 
			{
				SetCategoryButtonText (Config.instance.Dic ["A24_BTN_058"], nDepth + 1);
				if (nDepth == 1)
				{
					SetCategoryButtonText (Config.instance.Dic ["A24_BTN_058"], nDepth + 2);
				}
			}
		} 
		else 
		{
			// 하위 Depth "All" 보유 시
			if (trnf.Find ("Category0").gameObject.activeSelf) 
			{
				trnf.Find ("Category0").GetComponent<Toggle> ().isOn = true;
			} 
			else 
			{
				// The lower dropdown has no visible "all" entry, so only its caption is changed
				// and no toggle event fires.
				SetCategoryButtonText (Config.instance.Dic ["A24_BTN_058"], nDepth + 1);
			}
		}
	}

	/// <summary>
	/// Switches the bar into search mode: dropdowns 1 and 2 and the search button hide, and the
	/// cancel button and input box appear. Dropdown 3 stays visible, and nothing is searched until
	/// the inner button is pressed.
	/// </summary>
	private void ActivateSearchField()
	{
		Transform trnf = m_trnfDisplay [0].Find ("ImageCategoryBg");

		trnf.Find ("Category/Dropdown1").gameObject.SetActive (false);
		trnf.Find ("Category/Dropdown2").gameObject.SetActive (false);
		trnf.Find ("ButtonSearch").gameObject.SetActive (false);
		trnf.Find ("ButtonCancel").gameObject.SetActive (true);
		trnf.Find ("Search").gameObject.SetActive (true);
	}

	private void CancelSearchField()
	{
		// The search word is cleared first so that any search sent by the following steps,
		// including ones fired from toggle events, runs without it.
		m_sSearchWord = null;

		Transform trnf = m_trnfDisplay [0].Find ("ImageCategoryBg");

		// Category defaults are reset before the explicit search, so that search uses the "all"
		// selection.
		SetDefaultPurchaseDisplay ();

		SendSearchMarketProducts ();

		trnf.Find ("Category/Dropdown1").gameObject.SetActive (true);
		trnf.Find ("Category/Dropdown2").gameObject.SetActive (true);
		trnf.Find ("ButtonSearch").gameObject.SetActive (true);
		trnf.Find ("ButtonCancel").gameObject.SetActive (false);
		trnf.Find ("Search").gameObject.SetActive (false);
		// The typed text is cleared last so the next search-mode session starts empty.
		trnf.Find ("Search/InputField").GetComponent<InputField>().text = string.Empty;
	}

	/// <summary>
	/// nIndex names the toggle that just went off, as described at the toggle handlers.
	/// </summary>
	private void PreventAllOffWealth(int nIndex)
	{
		Toggle goldToggle = m_trnfDisplay [0].Find ("ImageGoldBg/Toggle").GetComponent<Toggle> ();
		Toggle diaToggle = m_trnfDisplay [0].Find ("ImageDiaBg/Toggle").GetComponent<Toggle> ();

		// If both toggles are now off, the other toggle is forced back on. Setting isOn fires that
		// toggle's handler, which searches, so this branch does not call SendSearchMarketProducts
		// itself. Example: with dia already off, unticking gold stores GAMEBASE and ticks dia
		// again. The dia handler leaves GAMEBASE in place because it only clears DIACENTER_DIA,
		// and then it searches.
		if (!goldToggle.isOn && !diaToggle.isOn) 
		{
			if (nIndex == (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_DIACENTER_DIA) 
			{
				m_nPaymentType = (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_GAMEBASE;
				diaToggle.isOn = true;
			}
			else if (nIndex == (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_GAMEBASE) 
			{
				m_nPaymentType = (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_DIACENTER_DIA;
				goldToggle.isOn = true;
			}
		}
		else 
		{
			// The other toggle is still on, so only the payment filter changes, followed by a
			// search.
			if (nIndex == (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_DIACENTER_DIA) 
			{
				m_nPaymentType = (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_GAMEBASE;
			}
			else if (nIndex == (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_GAMEBASE) 
			{
				m_nPaymentType = (int)MARKET_PAYMENT_TYPE.MARKET_PAYMENT_DIACENTER_DIA;
			}

			SendSearchMarketProducts ();
		}
	}

	private void GoToPreviousPage()
	{
		// At page 1 or below, a toast (A24_TXT_006) is shown instead of moving.
		if (m_nPage <= 1) 
		{
			ToastingEvent (Config.instance.Dic ["A24_TXT_006"], 1, ToastPosition.Center);
		} 
		else 
		{
			// Example: on page 3 of 5, the page drops to 2, the label is rebuilt from 2 and 5, and
			// the search fetches page 2.
			m_nPage -= 1;
			m_trnfDisplay [0].Find ("ImagePageBg/TextPage").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A24_TXT_005"], m_nPage, m_nMaxPage);
			SendSearchMarketProducts ();
		}
	}

	private void GoToNextPage()
	{
		// At or past m_nMaxPage, a toast (A24_TXT_007) is shown instead. If m_nMaxPage is 0 or 1,
		// page 1 already hits this case.
		if (m_nPage >= m_nMaxPage) 
		{
			ToastingEvent (Config.instance.Dic ["A24_TXT_007"], 1, ToastPosition.Center);
		} 
		else 
		{
			m_nPage += 1;
			m_trnfDisplay [0].Find ("ImagePageBg/TextPage").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A24_TXT_005"], m_nPage, m_nMaxPage);
			SendSearchMarketProducts ();
		}
	}

	/// <summary>
	/// Returns the category bar to "all". A Category0 toggle that is off is turned on, so its
	/// InitPurchase handler does the reset and the search.
	/// </summary>
	private void SetDefaultPurchaseDisplay()
	{
		Toggle tmpToggle = m_trnfCategory1.Find ("Category0").GetComponent<Toggle> ();

		if (m_nCategoryDepth != 1) 
		{
			// The depth-1 menu is opened first. The Category0 handlers call CloseCategoryMenu,
			// which hides whichever menu is recorded in m_nCategoryDepth.
			CategoryMenuSwitch (1);
		}

		if (tmpToggle.isOn) 
		{
			// Depth 1 is already on "all", so its menu is closed directly. m_nCategoryDepth is
			// then 0, so the depth-3 check below always passes on this path.
			CloseCategoryMenu ();

			tmpToggle = m_trnfCategory3.Find ("Category0").GetComponent<Toggle> ();

			if (m_nCategoryDepth != 3) 
			{
				CategoryMenuSwitch (3);

				if (tmpToggle.isOn) 
				{
					CloseCategoryMenu ();
				}
				else 
				{
					// Turning depth-3 Category0 on runs its handler, which closes menu 3, sets the
					// id to 0 and searches. Dropdown 2 is not reset on this path.
					tmpToggle.isOn = true;
				}
			}
		}
		else 
		{
			// Turning depth-1 Category0 on runs its handler, which closes menu 1, sets ids to 0,
			// resets the page to 1 and searches.
			tmpToggle.isOn = true;
		}
	}
}
