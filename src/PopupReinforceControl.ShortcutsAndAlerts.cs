/*
 * Wires click sounds onto UI objects and jumps the reinforcement popup to one of three tabs (0, 1,
 * 2), either for a chosen gear or just by switching tabs. It also builds alert codes before an
 * enhancement, opens an acquisition-route popup for a short item, and drives the element-selection
 * and alert popups. The methods share the fields m_nInventoryIndex, m_nDisplayIndex, m_bIsDirect,
 * m_selectedGear, m_nAlertCodeList and the toggle list t. SetAlertCode rebuilds m_nAlertCodeList
 * and CheckScrollAlert may then append to it. OnApplyAlert removes the first code and calls
 * ManageEventSending, while cancel and close only hide the alert.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PopupReinforceControl : MonoBehaviour
{
    // ####################################################################
    // ANCHOR 음향 이벤트
    // ####################################################################
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        // Reuses an EventTrigger already on the object and adds one only when none exists, so the
        // lookups below never return null.
        EventTrigger trigger = trnf.GetComponent<EventTrigger>();
        if( trigger == null )
        {
            trigger = trnf.gameObject.AddComponent<EventTrigger>();
        }

        // The new entry reacts only to PointerClick; nType 1 gives the button sound and 2 the
        // toggle sound, and any other value leaves the entry with no listener.
        EventTrigger.Entry ent = new EventTrigger.Entry();
        ent.callback.RemoveAllListeners();
        ent.eventID = EventTriggerType.PointerClick;

        switch(nType)
        {
        case 1:
            ent.callback.AddListener((x)=>{
                PlayButtonSound(x);
            });
            break;
        case 2:
            ent.callback.AddListener((x) =>
            {
                PlayToggleSound(x);
            });
            break;
        }

        // Clearing before adding removes every earlier trigger on this object, including ones for
        // other event types. Calling this again for the same object therefore keeps one click
        // sound instead of stacking them.
        trnf.GetComponent<EventTrigger>().triggers.Clear();
        trnf.GetComponent<EventTrigger>().triggers.Add(ent);
    }

    private void PlayButtonSound(BaseEventData data)
    {
        PlaySound("BTN");
    }

    private void PlayToggleSound(BaseEventData data)
    {
        PlaySound("CHK");
    }

    // ####################################################################
    // ANCHOR 강화 바로가기
    // ####################################################################
    public void ShortCutEnchant(string sAccountHeroGearId)
    {
        // nIndex picks which inventory toggle to turn on below.
        int nIndex = CheckContain(sAccountHeroGearId, true);
        m_bIsDirect = true;

        // Display index 0 is the tab behind Toggles/Toggle0. Unity's Toggle fires onValueChanged
        // only when isOn actually changes, so reselecting the toggle already on would do nothing;
        // OnChangeLeftToggleValue is called directly to refresh instead.
        if(m_nDisplayIndex == 0)
        {
            if(m_nInventoryIndex == nIndex)
            {
                OnChangeLeftToggleValue(m_nInventoryIndex, false);
            }
            else
            {
                m_nInventoryIndex = nIndex;
                m_trnfRightDisplay.Find("Toggles0/Toggle" + nIndex).GetComponent<Toggle>().isOn = true;
            }
        }
        else
        {
            // The index is stored before the tab toggle is turned on, so any handler that toggle
            // fires already sees the new gear position.
            m_nInventoryIndex = nIndex;
            base.transform.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
        }

        // Ends with owned resources in use and the protection scroll off.
        m_toggleUseOwned.isOn = true;
        m_toggleUseScroll.isOn = false;
    }

    public void ShortCutRuneEnchant(string sAccountHeroGearId)
    {
        int nIndex = CheckContain(sAccountHeroGearId, true);
        m_bIsDirect = true;

        // Same flow as ShortCutEnchant but for tab 2 (Toggles2 and Toggles/Toggle2). Only the
        // owned toggle is set afterwards; the scroll toggle keeps its state.
        if(m_nDisplayIndex == 2)
        {
            if(m_nInventoryIndex == nIndex)
            {
                OnChangeLeftToggleValue(m_nInventoryIndex, false);
            }
            else
            {
                m_nInventoryIndex = nIndex;
                m_trnfRightDisplay.Find("Toggles2/Toggle" + nIndex).GetComponent<Toggle>().isOn = true;
            }
        }
        else
        {
            m_nInventoryIndex = nIndex;
            base.transform.Find("Toggles/Toggle2").GetComponent<Toggle>().isOn = true;
        }

        m_toggleUseOwned.isOn = true;
    }

    public void ShortCutEnchantElement(string sAccountHeroGearId)
    {
        int nIndex = CheckContain(sAccountHeroGearId, true);
        m_bIsDirect = true;

        // Same flow for tab 1, using Toggles1 and Toggles/Toggle1.
        if(m_nDisplayIndex == 1)
        {
            if(m_nInventoryIndex == nIndex)
            {
                OnChangeLeftToggleValue(m_nInventoryIndex, false);
            }
            else
            {
                m_nInventoryIndex = nIndex;
                m_trnfRightDisplay.Find("Toggles1/Toggle" + nIndex).GetComponent<Toggle>().isOn = true;
            }
        }
        else
        {
            m_nInventoryIndex = nIndex;
            base.transform.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = true;
        }

        m_toggleUseOwned.isOn = true;
        m_toggleUseScroll.isOn = false;
    }

    /// <summary>
    /// These overloads only set the direct flag and turn on a tab toggle; they pick no gear and
    /// leave m_nInventoryIndex untouched.
    /// </summary>
    public void ShortCutEnchant(bool isDirect)
    {
        m_bIsDirect = isDirect;
        base.transform.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
    }
    public void ShortCutEnchantElement(bool isDirect)
    {
        m_bIsDirect = isDirect;
        base.transform.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = true;
    }
    public void ShortCutRuneEnchant(bool isDirect)
    {
        m_bIsDirect = isDirect;
        base.transform.Find("Toggles/Toggle2").GetComponent<Toggle>().isOn = true;
    }

    // ####################################################################
    // ANCHOR 경보 이벤트
    // ####################################################################
    private void SetAlertCode()
    {
        // The list is rebuilt from scratch, and this method adds at most one code per call.
        m_nAlertCodeList.Clear();
        // Total of both wealth pools, used as the upper bound in every wealth check below.
        long OwnWealth = m_nOwnWealth + m_nUnownWealth;
        int nAlertCode = 0;

        // An unowned gear can only raise code 2. An owned gear raises code 1, and only when owned
        // resources are in use. An owned gear with m_bUseOwned false adds nothing.
        if(m_selectedGear.Owned == false)
        {
            nAlertCode = 0;

            // With owned resources in use, any required and sufficient resource with owned stock
            // raises the alert. The loop stops at the first hit.
            if(m_bUseOwned == true)
            {
                for(int i = 0; i < m_enchantResourceList.Count; ++i)
                {
                    if(m_enchantResourceList[i].IsRequire == true)
                    {
                        if(m_enchantResourceList[i].IsEnough == true)
                        {
                            if(m_enchantResourceList[i].OwnItemCount > 0)
                            {
                                nAlertCode = 2;
                                break;
                            }
                        }
                    }
                }
                // 비쉬 계산
                if(OwnWealth > m_nRequireWealth && m_nOwnWealth > 0)
                {
                    nAlertCode = 2;
                }
            }
            else
            {
                for(int i = 0; i < m_enchantResourceList.Count; ++i)
                {
                    if(m_enchantResourceList[i].IsRequire == true)
                    {
                        if(m_enchantResourceList[i].IsEnough == true)
                        {
                            // Without owned resources, the alert fires when the requirement
                            // exceeds the unowned stock alone.
                            if(m_enchantResourceList[i].RequireItemCount > m_enchantResourceList[i].UnOwnItemCount)
                            {
                                nAlertCode = 2;
                                break;
                            }
                        }
                    }
                }
                // 비쉬 계산
                if(OwnWealth > m_nRequireWealth && m_nRequireWealth > m_nUnownWealth)
                {
                    nAlertCode = 2;
                }
            }

            if(nAlertCode != 0)
            {
                m_nAlertCodeList.Add(nAlertCode);
            }
        }
        else
        {
            if(m_bUseOwned == true)
            {
                for(int i = 0; i < m_enchantResourceList.Count; ++i)
                {
                    if(m_enchantResourceList[i].IsRequire == true)
                    {
                        if(m_enchantResourceList[i].IsEnough == true)
                        {
                            // For an owned gear, code 1 fires when a required, sufficient resource
                            // needs more than the owned count.
                            if(m_enchantResourceList[i].RequireItemCount > m_enchantResourceList[i].OwnItemCount)
                            {
                                nAlertCode = 1;
                                break;
                            }
                        }
                    }
                }
                // 비쉬 계산
                if(OwnWealth > m_nRequireWealth && m_nRequireWealth > m_nOwnWealth)
                {
                    nAlertCode = 1;
                }
                if(nAlertCode != 0)
                {
                    m_nAlertCodeList.Add(nAlertCode);
                }
            }
        }
    }

    private void CheckScrollAlert()
    {
        // When no scroll is required, the scroll toggle is forced off and no alert is added.
        if(m_requireProtectionScroll.IsRequire == false)
        {
            m_toggleUseScroll.isOn = false;
            return;
        }

        // Appends code 3 after whatever SetAlertCode put in the list; the list is not cleared
        // here.
        if(m_bUseScroll == false)
        {
            m_nAlertCodeList.Add(3);
        }
    }

    private void CallGetWay(int nItemId)
    {
        // Item ids 0 and 1 are currencies, and the 3001–3005 range shares one route. The 4001–4005
        // and 5001–5005 ranges share the rune route. Any id not listed falls to a toast instead of
        // a popup.
        switch(nItemId)
        {
        case 0:
            OpenGetWayEvent( ShortageItem.TotalGold, m_trnfRefinery );
            break;
        case 1:
            OpenGetWayEvent( ShortageItem.Dia, m_trnfRefinery );
            break;
        case 3001:
        case 3002:
        case 3003:
        case 3004:
        case 3005:
            OpenGetWayEvent( ShortageItem.Card, m_trnfRefinery );
            break;
        case 10001:
            OpenGetWayEvent( ShortageItem.Orichalcum, m_trnfRefinery );
            break;
        case 10002:
            OpenGetWayEvent( ShortageItem.ShiningOrichalcum, m_trnfRefinery );
            break;
        case 15001:
            OpenGetWayEvent( ShortageItem.ProtectScroll, m_trnfRefinery );
            break;
        case 17001:
            OpenGetWayEvent( ShortageItem.MarblePiece, m_trnfRefinery );
            break;
        case 4001:
        case 4002:
        case 4003:
        case 4004:
        case 4005:
        case 5001:
        case 5002:
        case 5003:
        case 5004:
        case 5005:
            OpenGetWayEvent( ShortageItem.Rune, m_trnfRefinery );
            break;
        default:
            ToastingEvent(Config.instance.Dic["A05_TXT_200"], 0, ToastPosition.Center);
            break;
        }
    }

    // ####################################################################
    // ANCHOR 속성 선택 팝업
    // ####################################################################
    public void InitElementPopupString()
    {
        // Fills the static texts of the element popup: title, five toggle labels and the apply
        // button.
        Transform trnf = m_trnfRefinery.Find("PopupSelectElement/PopupBackground");

        trnf.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_003"];

        trnf.Find("ImageBoard/Toggles/Toggle0/Label").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_028"];
        trnf.Find("ImageBoard/Toggles/Toggle1/Label").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_029"];
        trnf.Find("ImageBoard/Toggles/Toggle2/Label").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_030"];
        trnf.Find("ImageBoard/Toggles/Toggle3/Label").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_031"];
        trnf.Find("ImageBoard/Toggles/Toggle4/Label").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_032"];
        
        trnf.Find("ButtonApply/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_BTN_011"];
    }


    private void resetToggles()
    {
        // Assumes t already holds at least five objects, which OpenElementPopup adds before its
        // own call.
        for (int i = 0; i < 5; i++)
        {
            t[i].SetActive(false);
        }
    }
    private void OpenElementPopup()
    {
        CreateSelectElementPopupEvent();
        Transform trnf = m_trnfRefinery.Find("PopupSelectElement/PopupBackground");
        Transform trnfToggle = m_trnfRefinery.Find("PopupSelectElement/PopupBackground/ImageBoard/Toggles");

        trnfToggle.Find("Toggle0/textGrid/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_209"];
        trnfToggle.Find("Toggle0/textGrid/Text2").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_210"];
        trnfToggle.Find("Toggle0/textGrid/Text3").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_207"];

        trnfToggle.Find("Toggle1/textGrid/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_209"];
        trnfToggle.Find("Toggle1/textGrid/Text2").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_210"];
        trnfToggle.Find("Toggle1/textGrid/Text3").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_211"];

        trnfToggle.Find("Toggle2/textGrid/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_204"];
        trnfToggle.Find("Toggle2/textGrid/Text2").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_205"];

        trnfToggle.Find("Toggle3/textGrid/Text3").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_215"];
        trnfToggle.Find("Toggle3/textGrid/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_209"];
        trnfToggle.Find("Toggle3/textGrid/Text2").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_210"];

        trnfToggle.Find("Toggle4/textGrid/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_209"];
        trnfToggle.Find("Toggle4/textGrid/Text2").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_210"];
        trnfToggle.Find("Toggle4/textGrid/Text3").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_206"];


        trnf.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseElementPopup();
        });

        trnf.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
        {
            ApplyElementPopup();
        });

        InsertSoundEvent(trnf.Find("ButtonClose"), 1);
        InsertSoundEvent(trnf.Find("ButtonApply"), 1);
        // Every call appends five more entries to t. Find returns the same objects each time, so
        // t[0] to t[4] still map to Toggle0 to Toggle4.
        for(int i = 0; i < 5; ++i)
        {
            // The copy gives each closure its own index; a C# for-loop variable is shared across
            // iterations, so without it every listener would see 5.
            int tmpIndex = i;
            trnfToggle.Find("Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            trnfToggle.Find("Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
            {
                if(value == true)
                {
                    // The +1 shift stores elements as 1 to 5 rather than 0 to 4.
                    SelectNewElement(tmpIndex + 1);
                }
            });
            InsertSoundEvent(trnfToggle.Find("Toggle" + tmpIndex), 2);
            t.Add(trnfToggle.Find("Toggle" + tmpIndex).gameObject);
        }
        // All toggles are hidden first, and the switch then shows only the one matching the gear's
        // material id: 3001 to Toggle0 up to 3005 to Toggle4. Any other id leaves all five hidden
        // and none selected.
        resetToggles();
        switch(m_selectedGear.attrEnchantMaterialItemId)
        {
            case 3003:
                t[2].SetActive(true);
                // Turning the toggle on fires its listener only if it was off, which then sets
                // m_nGoalElement through SelectNewElement.
                trnfToggle.Find("Toggle2").GetComponent<Toggle>().isOn = true;
                break;
            case 3004:
                t[3].SetActive(true);
                trnfToggle.Find("Toggle3").GetComponent<Toggle>().isOn = true;
                break;
            case 3001:
                t[0].SetActive(true);
                trnfToggle.Find("Toggle0").GetComponent<Toggle>().isOn = true;
                break;
            case 3005:
                t[4].SetActive(true);
                trnfToggle.Find("Toggle4").GetComponent<Toggle>().isOn = true;
                break;
            case 3002:
                t[1].SetActive(true);
                trnfToggle.Find("Toggle1").GetComponent<Toggle>().isOn = true;
                break;
        }

        trnf.parent.gameObject.SetActive(true);
    }
    private void CloseElementPopup()
    {
        // Closing without applying drops the selected gear and refreshes the left side using the
        // current display index.
        resetToggles();
        Transform trnf = m_trnfRefinery.Find("PopupSelectElement/PopupBackground");

        m_selectedGear = null;

        OnChangeLeftToggleValue(m_nDisplayIndex, false);
        m_trnfSelectMark.gameObject.SetActive(false);
        trnf.parent.gameObject.SetActive(false);
    }

    private void ApplyElementPopup()
    {
        // Applying keeps m_selectedGear, hides the popup, then runs ActivateEnchantGearElemental
        // before switching the toggles off.
        resetToggles();
        Transform trnf = m_trnfRefinery.Find("PopupSelectElement/PopupBackground");

        trnf.parent.gameObject.SetActive(false);
        ActivateEnchantGearElemental();

        SetAllToggleOff(trnf.Find("ImageBoard/Toggles"));
    }

    private void SelectNewElement(int nElementIndex)
    {
        m_nGoalElement = nElementIndex;
    }

    // ####################################################################
    // ANCHOR 경보 팝업
    // ####################################################################
    private void OpenAlert(int nAlertCode)
    {
        CreateAlertPopupEvent();
        Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
        // Codes 1, 2 and 3 match those built by SetAlertCode and CheckScrollAlert. Any other code
        // leaves the text from the previous opening.
        switch(nAlertCode)
        {
            case 1:
                trnf.Find("ImageBoard/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_218"];
                break;
            case 2:
                trnf.Find("ImageBoard/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_059"];
                break;
            case 3:
                trnf.Find("ImageBoard/Text").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_060"];
                break;
        }

        // Listeners are removed before being added, so opening the alert again does not run the
        // same handler twice.
        trnf.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnApplyAlert();
        });

        trnf.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
           OnCloseAlert();
        });

        trnf.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() =>
        {
           OnCancelAlert();
        });

        InsertSoundEvent(trnf.Find("ButtonApply"), 1);
        InsertSoundEvent(trnf.Find("ButtonClose"), 1);
        InsertSoundEvent(trnf.Find("ButtonCancel"), 1);

        trnf.parent.gameObject.SetActive(true);
    }
    private void OnApplyAlert()
    {
        Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
        trnf.parent.gameObject.SetActive(false);

        // Consumes the first code before ManageEventSending runs. RemoveAt(0) throws if the list
        // is already empty.
        m_nAlertCodeList.RemoveAt(0);

        ManageEventSending();
    }
    /// <summary>
    /// Cancel and close only hide the alert, so the pending code stays at the head of the list.
    /// </summary>
    private void OnCancelAlert()
    {
        Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
        trnf.parent.gameObject.SetActive(false);
    }
    private void OnCloseAlert()
    {
        Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
        trnf.parent.gameObject.SetActive(false);
    }
}
