/*
 * Builds the panels of the gacha shop popup and the gacha detail popup that opens from them.
 * CreateDisplay loads the display prefab for a given number, places it under "Displays" and fills
 * it. Display 0 lists the gacha categories of StoreList[3]. Display 1 sets up the warehouse and
 * inventory scroll views and their buttons. Display 2 hands off to InitPetWarehouse. Each pick
 * button in display 0 calls OpenGachaDetail, which keeps at most one detail popup in
 * m_trPopupGachaDetail and the chosen category in m_nGachaCategoryIndex; its buttons read both
 * fields when clicked. CreateDisplay5Costums fills the costume list of Display5 once, in SortNo
 * order.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupGachaShopControl : MonoBehaviour
{
    /// <summary>
    /// Instantiates the display prefab for nDisplayNum and fills it according to that number;
    /// numbers other than 0, 1 and 2 only get the empty prefab.
    /// </summary>
    private void CreateDisplay(int nDisplayNum)
    {
        Transform trnfDisplays = _panelBackground.Find("Displays");
        Transform trnfTgToggles = _panelBackground.Find("Toggles");
        // The prefab name is built from the number, so nDisplayNum 1 loads "NewGacha_Display1"
        // from the "gui_shop" bundle.
        Transform trnfDisplay = UnityEngine.Object.Instantiate<Transform>(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "NewGacha_Display" + nDisplayNum).transform);
        trnfDisplay.SetParent(trnfDisplays);
        // Later lookups such as "Displays/Display1/..." depend on this name, so it must match the
        // number used for the prefab.
        trnfDisplay.name = "Display" + nDisplayNum;
        RectTransform rtDisplay = trnfDisplay.GetComponent<RectTransform>();
        // SetParent keeps the world transform by default, so the position and scale are reset here
        // to place the display at its anchored origin at unit scale.
        rtDisplay.anchoredPosition3D = Vector3.zero;
        rtDisplay.localScale = new Vector3(1f, 1f, 1f);
        switch (nDisplayNum)
        {
            case 0:
                // Display 0 lists the categories of the store at index 3 of StoreList;
                // OpenGachaDetail reads the same store for titles and contents.
                Store store = Config.instance.StoreList[3];
                GameObject prefabItemGacha = Config.instance.LoadBundleAsset<GameObject>("gui_shop", "ItemGacha");
                for (int i = 0; i < store.StoreCategoryList.Count; i++)
                {
                    int nItemIndex = store.StoreCategoryList[i].CategoryId;
                    // Categories 3, 4 and 5 never get an item in this list.
                    if (nItemIndex != 3 && nItemIndex != 4 && nItemIndex != 5)
                    {
                        // Categories 2 and 10 are shown only while the menu activation with
                        // ActivationNo 35 is on. An entry with that number must exist, because
                        // List.Find returns null when nothing matches.
                        if (nItemIndex == 2 || nItemIndex == 10)
                        {
                            if (!Config.instance.MenuActivationList.Find((MenuActivation menu) => menu.ActivationNo == 35).IsMenuActivated)
                            {
                                continue;
                            }
                        }
                        // Each shown category gets one item under the scroll content, named after
                        // its id; category 9, for example, becomes "item9".
                        Transform trnfItem = UnityEngine.Object.Instantiate<GameObject>(prefabItemGacha).transform;
                        trnfItem.SetParent(trnfDisplay.Find("Scroll View/Viewport/Content"));
                        trnfItem.name = "item" + nItemIndex;
                        // Sets the icon, notice button and free-state text for each known category
                        // id; ids with no case keep the prefab's defaults for these parts.
                        switch (nItemIndex)
                        {
                            case 1:
                                trnfItem.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_01");
                                trnfItem.Find("TextState").gameObject.SetActive(false);
                                // The notice button is shown only when the URL setting is not
                                // empty. The listener reads the setting again at click time, and
                                // RemoveAllListeners leaves exactly one handler on the button.
                                if (Config.instance.SystemSettingList["pickItemNoticeUrl"].Length > 0)
                                {
                                    trnfItem.Find("ButtonNotice").gameObject.SetActive(true);
                                    Button btnNotice = trnfItem.Find("ButtonNotice").GetComponent<Button>();
                                    btnNotice.onClick.RemoveAllListeners();
                                    btnNotice.onClick.AddListener(() => _gameUI.OpenWebView(Config.instance.SystemSettingList["pickItemNoticeUrl"]));
                                }
                                else
                                {
                                    trnfItem.Find("ButtonNotice").gameObject.SetActive(false);
                                }
                                break;
                            case 2:
                                trnfItem.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_02");
                                trnfItem.Find("TextState").gameObject.SetActive(false);
                                // Unlike case 1, this case does not activate the button when a URL
                                // is set, so it stays as the prefab leaves it; the same holds for
                                // case 6.
                                if (Config.instance.SystemSettingList["pickPetNoticeUrl"].Length > 0)
                                {
                                    Button btnNotice = trnfItem.Find("ButtonNotice").GetComponent<Button>();
                                    btnNotice.onClick.RemoveAllListeners();
                                    btnNotice.onClick.AddListener(() => _gameUI.OpenWebView(Config.instance.SystemSettingList["pickPetNoticeUrl"]));
                                }
                                else
                                {
                                    trnfItem.Find("ButtonNotice").gameObject.SetActive(false);
                                }
                                break;
                            case 6:
                                trnfItem.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_05");
                                trnfItem.Find("TextState").gameObject.SetActive(false);
                                if (Config.instance.SystemSettingList["pickCostumeNoticeUrl"].Length > 0)
                                {
                                    Button btnNotice = trnfItem.Find("ButtonNotice").GetComponent<Button>();
                                    btnNotice.onClick.RemoveAllListeners();
                                    btnNotice.onClick.AddListener(() => _gameUI.OpenWebView(Config.instance.SystemSettingList["pickCostumeNoticeUrl"]));
                                }
                                else
                                {
                                    trnfItem.Find("ButtonNotice").gameObject.SetActive(false);
                                }
                                break;
                            case 7:
                                trnfItem.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_04");
                                trnfItem.Find("ButtonNotice").gameObject.SetActive(false);
                                trnfItem.Find("TextState").gameObject.SetActive(false);
                                break;
                            case 8:
                                trnfItem.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_03");
                                trnfItem.Find("ButtonNotice").gameObject.SetActive(false);
                                trnfItem.Find("TextState").gameObject.SetActive(false);
                                break;
                            case 9:
                                trnfItem.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_01");
                                trnfItem.Find("ButtonNotice").gameObject.SetActive(false);
                                trnfItem.Find("TextState").gameObject.SetActive(true);
                                // Category 9 keeps its state label in m_textItemFreeState, so it
                                // can be written to later without another lookup.
                                m_textItemFreeState = trnfItem.Find("TextState").GetComponent<Text>();
                                break;
                            case 10:
                                trnfItem.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_02");
                                trnfItem.Find("ButtonNotice").gameObject.SetActive(false);
                                trnfItem.Find("TextState").gameObject.SetActive(true);
                                // Category 10 keeps its state label in m_textPetFreeState, in the
                                // same way as category 9.
                                m_textPetFreeState = trnfItem.Find("TextState").GetComponent<Text>();
                                break;
                        }
                        // The title comes from the category's Name and the description from the
                        // dictionary entry under its DescriptionKey; the two button labels are
                        // fixed dictionary keys.
                        trnfItem.Find("ImageTitle/Text").GetComponent<Text>().text = store.StoreCategoryList[i].Name;
                        trnfItem.Find("TextDesc").GetComponent<Text>().text = Config.instance.Dic[store.StoreCategoryList[i].DescriptionKey];
                        trnfItem.Find("ButtonNotice/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_102"];
                        trnfItem.Find("ButtonPick/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_069"];
                        Button btnPick = trnfItem.Find("ButtonPick").GetComponent<Button>();
                        btnPick.onClick.RemoveAllListeners();
                        // nItemIndex is declared inside the loop, so each closure captures the id
                        // of its own category rather than the last one.
                        btnPick.onClick.AddListener(delegate ()
                        {
                            this.OpenGachaDetail(nItemIndex);
                        });
                        // A FreePickCheck coroutine is started once for each category shown, so
                        // three shown categories start three coroutines.
                        base.StartCoroutine(FreePickCheck());
                    }
                }
                break;
            case 1:
                // On first use the warehouse auto-insert preference defaults to 1, which selects
                // AutoInsertOn below; any other stored value selects AutoInsertOff.
                if (!PlayerPrefs.HasKey("UserPickWarehouseAuto"))
                {
                    PlayerPrefs.SetInt("UserPickWarehouseAuto", 1);
                }
                if (PlayerPrefs.GetInt("UserPickWarehouseAuto") == 1)
                {
                    AutoInsertOn();
                }
                else
                {
                    AutoInsertOff();
                }
                // Both scroll snaps are found through the "Display1" path, which relies on the
                // name set above.
                _snapInventory = _panelBackground.Find("Displays/Display1/ImageRightBg/ImageInventory").GetComponent<UnityEngine.UI.Extensions.ScrollSnap>();
                _snapWarehouse = _panelBackground.Find("Displays/Display1/ImageLeftBg/ImageWarehouse").GetComponent<UnityEngine.UI.Extensions.ScrollSnap>();
                // Warehouse pages and user properties are set up before the page-change handlers
                // are subscribed and before pages 0 and 1 of each view are filled.
                OnCreateWarehousePages();
                InitUserProperty();
                // These handlers are added with += and never removed here, so each call to
                // CreateDisplay(1) adds another subscription to the same snaps.
                _snapInventory.onPageChange += new UnityEngine.UI.Extensions.ScrollSnap.PageSnapChange(OnInventoryPageChange);
                _snapWarehouse.onPageChange += new UnityEngine.UI.Extensions.ScrollSnap.PageSnapChange(OnWarehousePageChange);
                SetInventoryPage(0);
                SetInventoryPage(1);
                SetWarehousePage(0);
                SetWarehousePage(1);
                // Each button is cleared and then given two listeners, its action followed by the
                // button sound, so calling this again does not stack handlers.
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonArrange").GetComponent<Button>().onClick.RemoveAllListeners();
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonArrange").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    this.OnArrangeWarehouse();
                });
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonArrange").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    this.OnPlaySound("BTN");
                });
                _panelBackground.Find("Displays/Display1/ImageRightBg/ButtonArrange").GetComponent<Button>().onClick.RemoveAllListeners();
                _panelBackground.Find("Displays/Display1/ImageRightBg/ButtonArrange").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    this.OnArrangeInventory();
                });
                _panelBackground.Find("Displays/Display1/ImageRightBg/ButtonArrange").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    this.OnPlaySound("BTN");
                });
                // As written, ButtonAuto calls AutoInsertOff and ButtonManual calls AutoInsertOn.
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonAuto").GetComponent<Button>().onClick.RemoveAllListeners();
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonAuto").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    this.AutoInsertOff();
                });
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonAuto").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    this.OnPlaySound("BTN");
                });
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonManual").GetComponent<Button>().onClick.RemoveAllListeners();
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonManual").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    this.AutoInsertOn();
                });
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonManual").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    this.OnPlaySound("BTN");
                });
                // Both arrange buttons share the label key A21_BTN_080.
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonAuto/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_078"];
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonManual/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_079"];
                _panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_080"];
                _panelBackground.Find("Displays/Display1/ImageRightBg/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_080"];
                break;
            case 2:
                InitPetWarehouse();
                break;
        }
    }

    /// <summary>
    /// Opens the detail popup for one gacha category and wires its close, single-pick and ten-pick
    /// buttons; it does nothing while a popup is already open.
    /// </summary>
    private void OpenGachaDetail(int nItemIndex)
    {
        // m_trPopupGachaDetail is non-null only while a popup exists; the close and pick handlers
        // reset it to null.
        if (m_trPopupGachaDetail != null)
        {
            return;
        }
        // The button handlers below read this field when clicked rather than the parameter, so it
        // must hold the category of the open popup.
        m_nGachaCategoryIndex = nItemIndex;
        m_trPopupGachaDetail = UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PopupGachaDetail")).transform;
        m_trPopupGachaDetail.name = "PopupGachaDetail";
        m_trPopupGachaDetail.SetParent(transform);
        RectTransform rtPopup = m_trPopupGachaDetail.GetComponent<RectTransform>();
        // The popup root is sized to a 1920 by 1080 rect and reset to the anchored origin at unit
        // scale after parenting to this object.
        rtPopup.sizeDelta = new Vector2(1920f, 1080f);
        rtPopup.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rtPopup.localScale = new Vector3(1f, 1f, 1f);
        // From here on the field points at the "Background" child, and the handlers destroy its
        // parent, the instantiated root, to close the popup.
        m_trPopupGachaDetail = m_trPopupGachaDetail.Find("Background");
        // A category with this id must exist in StoreList[3], because Find returns null otherwise
        // and reading Name would throw.
        m_trPopupGachaDetail.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.StoreList[3].StoreCategoryList.Find((StoreCategory id) => id.CategoryId == m_nGachaCategoryIndex).Name;
        // Categories 1, 7 and 8 show the Pick1x and Pick10x diamond prices, 2 the pet prices and 6
        // the costume prices. Categories 9 and 10 show ImageState and set no price.
        switch (nItemIndex)
        {
            case 1:
                m_trPopupGachaDetail.Find("BackgroundLeft/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_01");
                m_trPopupGachaDetail.Find("BackgroundLeft/ImageState").gameObject.SetActive(false);
                m_trPopupGachaDetail.Find("Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.Pick1xUnOwnDia.ToString();
                m_trPopupGachaDetail.Find("Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.Pick10xUnOwnDia.ToString();
                break;
            case 2:
                m_trPopupGachaDetail.Find("BackgroundLeft/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_02");
                m_trPopupGachaDetail.Find("BackgroundLeft/ImageState").gameObject.SetActive(false);
                m_trPopupGachaDetail.Find("Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickPet1xUnOwnDia.ToString();
                m_trPopupGachaDetail.Find("Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickPet10xUnOwnDia.ToString();
                break;
            case 6:
                m_trPopupGachaDetail.Find("BackgroundLeft/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_05");
                m_trPopupGachaDetail.Find("BackgroundLeft/ImageState").gameObject.SetActive(false);
                m_trPopupGachaDetail.Find("Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickCostume1xUnOwnDia.ToString();
                m_trPopupGachaDetail.Find("Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickCostume10xUnOwnDia.ToString();
                break;
            case 7:
                m_trPopupGachaDetail.Find("BackgroundLeft/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_04");
                m_trPopupGachaDetail.Find("BackgroundLeft/ImageState").gameObject.SetActive(false);
                m_trPopupGachaDetail.Find("Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.Pick1xUnOwnDia.ToString();
                m_trPopupGachaDetail.Find("Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.Pick10xUnOwnDia.ToString();
                break;
            case 8:
                m_trPopupGachaDetail.Find("BackgroundLeft/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_03");
                m_trPopupGachaDetail.Find("BackgroundLeft/ImageState").gameObject.SetActive(false);
                m_trPopupGachaDetail.Find("Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.Pick1xUnOwnDia.ToString();
                m_trPopupGachaDetail.Find("Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.Pick10xUnOwnDia.ToString();
                break;
            case 9:
                m_trPopupGachaDetail.Find("BackgroundLeft/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_01");
                m_trPopupGachaDetail.Find("BackgroundLeft/ImageState").gameObject.SetActive(true);
                break;
            case 10:
                m_trPopupGachaDetail.Find("BackgroundLeft/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_gacha_02");
                m_trPopupGachaDetail.Find("BackgroundLeft/ImageState").gameObject.SetActive(true);
                break;
        }
        // Categories 9 and 10 use coupon mode: the diamond images are hidden, Button10 shows a
        // coupon count, and both labels move to the button centre now that there is no price
        // beside them.
        if (nItemIndex == 9 || nItemIndex == 10)
        {
            m_trPopupGachaDetail.Find("Button1/ImageDia").gameObject.SetActive(false);
            m_trPopupGachaDetail.Find("Button10/ImageDia").gameObject.SetActive(false);
            m_trPopupGachaDetail.Find("Button10/ImageCoupon").gameObject.SetActive(true);
            m_trPopupGachaDetail.Find("Button1/Text").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
            m_trPopupGachaDetail.Find("Button10/Text").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
            m_trPopupGachaDetail.Find("Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_103"];
            m_trPopupGachaDetail.Find("Button10/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_081"];
            if (nItemIndex == 9)
            {
                m_trPopupGachaDetail.Find("Button10/ImageCoupon/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "ico_itemgacha_01");
                // The coupon text fills the A21_TXT_086 format with the selected character's count
                // of item 21001; category 10 uses item 33001 instead.
                m_trPopupGachaDetail.Find("Button10/ImageCoupon/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_086"], Config.instance.SelectedPlayCharacter.GetItemCount(21001).ToString());
            }
            else
            {
                m_trPopupGachaDetail.Find("Button10/ImageCoupon/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "ico_petgacha_01");
                m_trPopupGachaDetail.Find("Button10/ImageCoupon/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_086"], Config.instance.SelectedPlayCharacter.GetItemCount(33001).ToString());
            }
        }
        else
        {
            // Other categories restore the diamond images and hide the coupon. Label positions are
            // not reset here, since this branch only runs on a freshly instantiated popup.
            m_trPopupGachaDetail.Find("Button1/ImageDia").gameObject.SetActive(true);
            m_trPopupGachaDetail.Find("Button10/ImageDia").gameObject.SetActive(true);
            m_trPopupGachaDetail.Find("Button10/ImageCoupon").gameObject.SetActive(false);
            m_trPopupGachaDetail.Find("Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_084"];
            m_trPopupGachaDetail.Find("Button10/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_085"];
        }
        // The body text is the dictionary entry under the category's ContentsKey, found by the
        // same id lookup as the title.
        m_trPopupGachaDetail.Find("BackgroundRight/ViewPort/Content").GetComponent<Text>().text = Config.instance.Dic[Config.instance.StoreList[3].StoreCategoryList.Find((StoreCategory id) => id.CategoryId == m_nGachaCategoryIndex).ContentsKey];
        Button btnClose = m_trPopupGachaDetail.Find("ButtonClose").GetComponent<Button>();
        btnClose.onClick.RemoveAllListeners();
        // Destroying the root and clearing the field lets OpenGachaDetail open a popup again.
        btnClose.onClick.AddListener(delegate ()
        {
            UnityEngine.Object.Destroy(m_trPopupGachaDetail.parent.gameObject);
            m_trPopupGachaDetail = null;
        });
        Button btnPick1x = m_trPopupGachaDetail.Find("Button1").GetComponent<Button>();
        Button btnPick10x = m_trPopupGachaDetail.Find("Button10").GetComponent<Button>();
        btnPick1x.onClick.RemoveAllListeners();
        btnPick10x.onClick.RemoveAllListeners();
        // Each pick button sends the request for the stored category with a count of 1 or 10 and
        // then closes the popup the same way as the close button.
        btnPick1x.onClick.AddListener(delegate ()
        {
            _gameUI.SendPickGacha(m_nGachaCategoryIndex, 1);
            UnityEngine.Object.Destroy(m_trPopupGachaDetail.parent.gameObject);
            m_trPopupGachaDetail = null;
        });
        btnPick10x.onClick.AddListener(delegate ()
        {
            _gameUI.SendPickGacha(m_nGachaCategoryIndex, 10);
            UnityEngine.Object.Destroy(m_trPopupGachaDetail.parent.gameObject);
            m_trPopupGachaDetail = null;
        });
    }

    /// <summary>
    /// Fills the costume item list of Display5 with one slot per available costume; if the list
    /// already has children it returns at once, so the slots are built only once.
    /// </summary>
    private void CreateDisplay5Costums()
    {
        Transform trnfItemList = _panelBackground.Find("Displays/Display5/ItemList");
        if (trnfItemList.childCount != 0)
        {
            return;
        }
        for (int i = 0; i < Config.instance.PickAvailableCostumeList.Count; i++)
        {
            // Slots are built in SortNo order, so SortNo values must run from 1 to the list count.
            // With three costumes, SortNo 1, 2 and 3 are placed in that order; a missing number
            // makes Find return null.
            PickAvailableCostume costume = Config.instance.PickAvailableCostumeList.Find((PickAvailableCostume a) => a.SortNo == i + 1);
            Transform trnfSlot = UnityEngine.Object.Instantiate<Transform>(Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem").transform);
            trnfSlot.name = "item" + costume.ItemId;
            trnfSlot.SetParent(trnfItemList);
            RectTransform rtSlot = trnfSlot.GetComponent<RectTransform>();
            rtSlot.anchoredPosition3D = Vector3.zero;
            rtSlot.localScale = new Vector3(1f, 1f, 1f);
            // ResetSlot clears the slot before the equipment image is turned on and given the
            // costume's sprite.
            ResetSlot(trnfSlot, false);
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            // A HeroItem is built for each slot and captured by that slot's click handler, which
            // opens the item info for it.
            HeroItem heroItem = SetHeroItem(costume.ItemId, false);
            // These listeners are added without clearing first; the childCount check above keeps
            // them from being added twice.
            trnfSlot.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                this.OpenGachaHeroItemInfo(heroItem, 0);
            });
            trnfSlot.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                this.OnPlaySound("BTN");
            });
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + costume.ItemId);
            Item item = Config.instance.ItemList.Find((Item a) => a.ItemId == costume.ItemId);
            // The frame sprite name uses the item grade as two digits, so grade 3 loads "grd_03".
            // The item must be present in ItemList, since Find returns null otherwise.
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
        }
    }
}
