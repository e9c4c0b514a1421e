/*
 * Drives the exchange shop's secondary popups: a numeric keypad shared by quantity and price
 * entry, a one-button alert, and a pet detail sheet, plus helpers that wire the purchase and
 * resale buttons. Each popup is instantiated from the "gui_exchangeshop" bundle when its creation
 * flag is unset, then found again by fixed child paths on later calls. The keypad edits a Text
 * field as a digit string. Its OK handler parses that string into m_nQuantity or m_nPrice, clamps
 * it by m_productType, and writes the formatted number into the product or gold-sell popup. Keypad
 * listeners added on open are removed on close, so each open should be followed by its close
 * before the next open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public partial class PopupExchangeShopControl : MonoBehaviour
{
    #region Methods

    /// <summary>
    /// Sets captions for the ten digit buttons and OK from the localized dictionary; ButtonDel's
    /// label is not set here. It needs the calculator to exist, so it runs right after
    /// CreateCalculatorPopup.
    /// </summary>
    void InitCalculatorPopupString()
    {
        Transform numberList = transform.Find("PopupCalculator/PopupBackground/NumberList");

        numberList.Find("Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_046"];
        numberList.Find("Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_047"];
        numberList.Find("Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_048"];
        numberList.Find("Button4/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_049"];
        numberList.Find("Button5/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_050"];
        numberList.Find("Button6/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_051"];
        numberList.Find("Button7/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_052"];
        numberList.Find("Button8/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_053"];
        numberList.Find("Button9/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_054"];
        numberList.Find("Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_055"];
        numberList.Find("ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_056"];
    }

    // 수량선택 팝업 열기
    private void OpenQuantityPopup()
    {
        // Builds and captions the calculator only when the flag says it does not exist yet;
        // otherwise the existing instance is reused.
        if (!m_bCreateCalculatorPopup)
        {
            CreateCalculatorPopup();
            InitCalculatorPopupString();
        }

        // Quantity and price share this one display field; only the title key and the OK handler
        // differ between the two entry modes.
        Text textQuantity = transform.Find("PopupCalculator/PopupBackground/ImageQuantity/Text").GetComponent<Text>();

        Transform trnfPopupBg = transform.Find("PopupCalculator/PopupBackground");
        Transform numberList = trnfPopupBg.Find("NumberList");

        trnfPopupBg.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_026"];

        // Entry restarts at 0 on each open, which InputNumber treats as the empty state that the
        // first digit replaces.
        m_nQuantity = 0;
        textQuantity.text = m_nQuantity.ToString();

        for (int i = 0; i <= 9; i++)
        {
            // A per-iteration copy, so each lambda keeps its own digit. Button7's handler passes
            // 7; capturing i directly would make every button see its final value, 10.
            int tmpIndex = i;
            // Listeners are added, not replaced, so they pile up across opens unless the close
            // path clears them.
            numberList.Find("Button" + tmpIndex).GetComponent<Button>().onClick.AddListener(() =>
            {
                InputNumber(textQuantity, tmpIndex);
            });

            InsertSoundEvent(numberList.Find("Button" + tmpIndex), 1);
        }

        numberList.Find("ButtonDel").GetComponent<Button>().onClick.AddListener(() =>
        {
            InputDelete(textQuantity);
        });

        numberList.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(() =>
        {
            InputQuantityOK(textQuantity);
        });

        transform.Find("PopupCalculator/PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseQuantityPopup();
        });

        InsertSoundEvent(numberList.Find("ButtonDel"), 1);
        InsertSoundEvent(numberList.Find("ButtonOk"), 1);
        InsertSoundEvent(transform.Find("PopupCalculator/PopupBackground/ButtonClose"), 1);

        // Moving the popup to the last sibling draws it above the panel's other children before it
        // is shown.
        trnfPopupBg.parent.SetAsLastSibling();
        trnfPopupBg.parent.gameObject.SetActive(true);
    }

    // 수량선택 팝업 닫기
    private void CloseQuantityPopup()
    {
        Text textQuantity = transform.Find("PopupCalculator/PopupBackground/ImageQuantity/Text").GetComponent<Text>();

        // This teardown must cover every AddListener in OpenQuantityPopup (digits, delete, OK and
        // close); a button missed here would run its old handler once more after each later open.
        Transform numberList = transform.Find("PopupCalculator/PopupBackground/NumberList");

        // 버튼이 중복되어 실행되지 않도록 OnClick리스너 초기화
        for (int i = 0; i <= 9; i++)
        {
            numberList.Find("Button" + i).GetComponent<Button>().onClick.RemoveAllListeners();
        }
        numberList.Find("ButtonDel").GetComponent<Button>().onClick.RemoveAllListeners();
        numberList.Find("ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("PopupCalculator/PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();

        // Blanks the shared field until the next open writes 0 into it.
        textQuantity.text = string.Empty;

        transform.Find("PopupCalculator").gameObject.SetActive(false);
    }

    // 가격선택 팝업 열기
    private void OpenPricePopup()
    {
        // Same setup as OpenQuantityPopup, except for the title key, the reset of m_nPrice, and OK
        // routing to InputPriceOK.
        if (!m_bCreateCalculatorPopup)
        {
            CreateCalculatorPopup();
            InitCalculatorPopupString();
        }

        Text textPrice = transform.Find("PopupCalculator/PopupBackground/ImageQuantity/Text").GetComponent<Text>();

        Transform trnfPopupBg = transform.Find("PopupCalculator/PopupBackground");
        Transform numberList = trnfPopupBg.Find("NumberList");

        trnfPopupBg.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_037"];

        m_nPrice = 0;
        textPrice.text = m_nPrice.ToString();

        for (int i = 0; i <= 9; i++)
        {
            int tmpIndex = i;
            numberList.Find("Button" + tmpIndex).GetComponent<Button>().onClick.AddListener(() =>
            {
                InputNumber(textPrice, tmpIndex);
            });

            InsertSoundEvent(numberList.Find("Button" + tmpIndex), 1);
        }

        numberList.Find("ButtonDel").GetComponent<Button>().onClick.AddListener(() =>
        {
            InputDelete(textPrice);
        });

        numberList.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(() =>
        {
            InputPriceOK(textPrice);
        });

        transform.Find("PopupCalculator/PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            ClosePricePopup();
        });

        InsertSoundEvent(numberList.Find("ButtonDel"), 1);
        InsertSoundEvent(numberList.Find("ButtonOk"), 1);
        InsertSoundEvent(transform.Find("PopupCalculator/PopupBackground/ButtonClose"), 1);

        trnfPopupBg.parent.SetAsLastSibling();
        trnfPopupBg.parent.gameObject.SetActive(true);
    }

    // 가격선택 팝업 닫기
    private void ClosePricePopup()
    {
        // Same teardown as CloseQuantityPopup, so either close fully clears the shared calculator,
        // whichever mode opened it.
        Text textPrice = transform.Find("PopupCalculator/PopupBackground/ImageQuantity/Text").GetComponent<Text>();

        Transform numberList = transform.Find("PopupCalculator/PopupBackground/NumberList");

        // 버튼이 중복되어 실행되지 않도록 OnClick리스너 초기화
        for (int i = 0; i <= 9; i++)
        {
            numberList.Find("Button" + i).GetComponent<Button>().onClick.RemoveAllListeners();
        }
        numberList.Find("ButtonDel").GetComponent<Button>().onClick.RemoveAllListeners();
        numberList.Find("ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("PopupCalculator/PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();

        textPrice.text = string.Empty;

        transform.Find("PopupCalculator").gameObject.SetActive(false);
    }

    // 숫자 버튼 누르기
    private void InputNumber(Text textField, int nNumber)
    {
        // A lone "0" is the empty state, so the first digit replaces it: pressing 0 and then 5
        // gives "5", not "05".
        if (textField.text == "0")
        {
            textField.text = nNumber.ToString();
        }
        else if (textField.text.Length < m_nLimit)
        {
            // Appends while the string is shorter than m_nLimit; with a limit of 3, "12" plus 4
            // becomes "124".
            textField.text += nNumber;
        }
        else
        {
            // At the limit, a further digit resets the field to "0" instead of being ignored; with
            // a limit of 3, "124" plus 5 gives "0".
            textField.text = "0";
        }
    }

    // 삭제 버튼 누르기
    private void InputDelete(Text textField)
    {
        // Deleting at "0" leaves the field unchanged, so this branch never produces an empty
        // string.
        if (textField.text == "0")
        {
            textField.text = "0";
        }
        else
        {
            // Drops the last character, so "123" becomes "12". A single "7" becomes "" and is
            // turned back into "0" below, so the OK handlers always parse digits.
            textField.text = textField.text.Remove(textField.text.Length - 1);
            if (textField.text.Length < 1)
            {
                textField.text = "0";
            }
        }
    }

    // 수량 확정 버튼 누르기
    private void InputQuantityOK(Text textField)
    {
        // The field holds only digits typed on the keypad, at most m_nLimit of them.
        m_nQuantity = int.Parse(textField.text);

        switch (m_productType)
        {
            case ProductType.Gear:
            case ProductType.Item:
            case ProductType.Undefined:
                // Gear, item and undefined products are clamped to m_invenSlot.Count and raised to
                // at least 1. With Count 5, typing 9 gives 5 and typing 0 gives 1. The upper clamp
                // is checked first, so a Count of 0 yields 0.
                if (m_nQuantity > m_invenSlot.Count)
                {
                    m_nQuantity = m_invenSlot.Count;
                }
                else if (m_nQuantity <= 0)
                {
                    m_nQuantity = 1;
                }
                break;
            case ProductType.Gold:
                // Gold is clamped to the selected character's gold, cast to int, with the same
                // floor of 1 for zero input.
                if (m_nQuantity > Config.instance.SelectedPlayCharacter.Gold)
                {
                    m_nQuantity = (int)Config.instance.SelectedPlayCharacter.Gold;
                }
                else if (m_nQuantity <= 0)
                {
                    m_nQuantity = 1;
                }
                break;
            case ProductType.Pet:
                // Pets always trade one at a time, whatever was typed.
                m_nQuantity = 1;
                break;
        }

        // Shows the clamped value before teardown; the close resets only the keypad field, not
        // m_nQuantity.
        AdaptQuantityToProduct();
        CloseQuantityPopup();
    }

    // 가격 확정 버튼 누르기
    private void InputPriceOK(Text textField)
    {
        // Unlike quantity, the price is not clamped, so an entry of 0 stays 0.
        m_nPrice = int.Parse(textField.text);

        AdaptPriceToProduct();
        ClosePricePopup();
    }

    // UI버튼 텍스트 변환 - 수량 관련
    private void AdaptQuantityToProduct()
    {
        // Gold goes to the gold-sell popup; every other type, pets included, goes to the product
        // popup's quantity button.
        switch (m_productType)
        {
            case ProductType.Gear:
            case ProductType.Item:
            case ProductType.Undefined:
            case ProductType.Pet:
                // The custom format groups thousands, so 1234567 shows as "1,234,567" with the
                // current culture's separator. The trailing 0 placeholder makes zero show as "0".
                transform.Find("PopupProduct/PopupBackground/QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = m_nQuantity.ToString("#,###,##0");
                break;
            case ProductType.Gold:
                transform.Find("PopupGoldSell/PopupBackground/QuantitySection/TextValue").GetComponent<Text>().text = m_nQuantity.ToString("#,###,##0");
                break;
        }
    }

    // UI버튼 텍스트 변환 - 가격 관련
    private void AdaptPriceToProduct()
    {
        // Same routing as AdaptQuantityToProduct, but into each popup's price section.
        switch (m_productType)
        {
            case ProductType.Gear:
            case ProductType.Item:
            case ProductType.Undefined:
            case ProductType.Pet:
                transform.Find("PopupProduct/PopupBackground/PriceSection/TextValue").GetComponent<Text>().text = m_nPrice.ToString("#,###,##0");
                break;
            case ProductType.Gold:
                transform.Find("PopupGoldSell/PopupBackground/PriceSection/TextValue").GetComponent<Text>().text = m_nPrice.ToString("#,###,##0");
                break;
        }
    }

    // 알림 팝업 만들기
    private void CreateAlertPopup()
    {
        // Loads the alert prefab from the exchange-shop bundle; after the first open it is only
        // shown and hidden.
        GameObject createObject = Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "PopupAlert");

        RectTransform component = GameObject.Instantiate(createObject).GetComponent<RectTransform>();

        // Renaming drops the "(Clone)" suffix that Instantiate adds, which the "PopupAlert/..."
        // lookups in the other alert methods depend on.
        component.name = "PopupAlert";

        // Parents the popup under this panel. The zero offsets and unit scale below then make its
        // rect match its anchors at normal size, whatever values the reparent carried over.
        component.SetParent(transform);

        component.anchoredPosition3D = Vector3.zero;
        component.offsetMin = Vector2.zero;
        component.offsetMax = Vector2.zero;

        component.localScale = Vector3.one;

        // OpenAlertPopup reads this flag so that later opens skip creation.
        m_bCreateAlertPopup = true;
    }

    // 알림 팝업 문자열 초기화
    private void InitAlertString()
    {
        Transform popupBackground = transform.Find("PopupAlert/PopupBackground");

        popupBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A24_NAME_002"];
        popupBackground.Find("Display/Text").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_015"];
        popupBackground.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_040"];
    }

    // 알림 팝업 열기
    private void OpenAlertPopup()
    {
        if (!m_bCreateAlertPopup)
        {
            CreateAlertPopup();
            InitAlertString();
        }

        Transform popupBackground = transform.Find("PopupAlert/PopupBackground");

        // Listeners are cleared before being added, so repeated opens keep exactly one handler per
        // button; no cleanup is needed on close.
        popupBackground.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        popupBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(ApplyAlertPopup);

        popupBackground.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        popupBackground.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseAlertPopup);

        popupBackground.parent.gameObject.SetActive(true);
    }

    // 알림 팝업 닫기
    private void CloseAlertPopup()
    {
        Transform popupBackground = transform.Find("PopupAlert/PopupBackground");

        popupBackground.parent.gameObject.SetActive(false);
    }

    // 알림 팝업 적용
    private void ApplyAlertPopup()
    {
        // Apply and close behave the same; both only hide the alert.
        CloseAlertPopup();
    }

    // 펫 정보 팝업 만들기
    private void CreatePeyInfoPopup()
    {
        // Built like the alert popup, but its creation flag is set by OpenPetInfoPopup after
        // initialization, not here.
        GameObject createObject = Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "PopupPetInfo");

        RectTransform component = GameObject.Instantiate(createObject).GetComponent<RectTransform>();

        // Same renaming, so the "PopupPetInfo/..." lookups resolve.
        component.name = "PopupPetInfo";

        component.SetParent(transform);

        component.anchoredPosition3D = Vector3.zero;
        component.offsetMin = Vector2.zero;
        component.offsetMax = Vector2.zero;

        component.localScale = Vector3.one;
    }

    // 펫 정보 팝업 문자열 초기화
    private void InitPetInfoPopup()
    {
        // 기본 옵션
        Transform trnf_basic = transform.Find("PopupPetInfo/BasicOption");

        trnf_basic.Find("Sections/PetSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_020"];
        trnf_basic.Find("Sections/QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_022"];
        trnf_basic.Find("Sections/QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_023"];
        trnf_basic.Find("Sections/QualificationSection/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_024"];
        trnf_basic.Find("Sections/QualificationSection/TextJob/TextValue").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"]; // 전체 직업
        trnf_basic.Find("Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"]; // 기본 옵션
        trnf_basic.Find("Sections/ButtonSection/ButtonPurchase/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_036"];
        trnf_basic.Find("Sections/ButtonSection/ButtonRegister/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_041"];

        // 추가 옵션
        Transform trnf_additional = transform.Find("PopupPetInfo/AdditionalOption");

        trnf_additional.Find("RaritySection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];

        // The close handler is wired once at creation, not on each open; clearing first keeps it
        // single.
        transform.Find("PopupPetInfo/BasicOption/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("PopupPetInfo/BasicOption/ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePetInfoPopup);

        InsertSoundEvent(trnf_basic.Find("ButtonClose"), 1);
    }

    // 펫 정보 팝업 열기
    private void OpenPetInfoPopup(HeroPet heroPet)
    {
        // The first open builds and captions the sheet and sets m_bCreatePetInfo, so later opens
        // only refresh the fields below.
        if (!m_bCreatePetInfo)
        {
            CreatePeyInfoPopup();
            InitPetInfoPopup();

            m_bCreatePetInfo = true;
        }

        // 기본 옵션
        Transform trnf_basic = transform.Find("PopupPetInfo/BasicOption");

        // 추가 옵션
        Transform trnf_additional = transform.Find("PopupPetInfo/AdditionalOption");

        // One dictionary serves both option blocks and is cleared between them. Add throws on a
        // repeated key, so each attribute can appear only once per block.
        Dictionary<Attribute, float> dicAttr = new Dictionary<Attribute, float>();
        Dictionary<Attribute, float>.Enumerator enumerator;
        int nLoopCount = 0;

        // 이름 string
        trnf_basic.Find("TextName").GetComponent<Text>().text = heroPet.Pet.Name;

        // 이름 string 색상
        trnf_basic.Find("TextName").GetComponent<Text>().color = ColorUtility.GetGradeColor32(heroPet.Pet.PhaseId + 1);

        // 슬롯 갱신
        trnf_basic.Find("Sections/PetSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", ("grd_" + (heroPet.Pet.PhaseId + 1).ToString("D2")));
        // The pet portrait is keyed by PetId. The frame above uses PhaseId + 1 as two digits, so
        // PhaseId 0 loads "grd_01".
        trnf_basic.Find("Sections/PetSection/Slot/ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", ("img_pet_" + heroPet.PetId));
        trnf_basic.Find("Sections/PetSection/Slot/ImagePet").gameObject.SetActive(true);
        // The level label fills the localized pattern with the pet's level.
        trnf_basic.Find("Sections/PetSection/Slot/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroPet.Level);

        // 전투력
        trnf_basic.Find("Sections/PetSection/TextBP/TextValue").GetComponent<Text>().text = heroPet.BattlePower.ToString("#,###,##0");

        // 속성
        trnf_basic.Find("Sections/PetSection/TextGrade").GetComponent<Text>().text = heroPet.Pet.TypeName;

        // 착용 레벨
        trnf_basic.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().text = heroPet.Pet.RequiredHeroLevel.ToString();
        // The required level gets one palette color when the selected character's TotalLevel meets
        // it and another when it does not.
        trnf_basic.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().color = heroPet.Pet.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel ? ColorUtility.GetColor32(1) : ColorUtility.GetColor32(8);

        #region 기본 옵션 리셋

        nLoopCount = 0;
        dicAttr.Clear();

        dicAttr.Add(Attribute.PhysicalOffense, heroPet.PetLevel.PhysicalOffense);   // 공격력 (물리)
        dicAttr.Add(Attribute.MagicalOffense, heroPet.PetLevel.MagicalOffense);   // 공격력 (마법)
        dicAttr.Add(Attribute.PhysicalDefense, heroPet.PetLevel.PhysicalDefense);   // 물리 방어력
        dicAttr.Add(Attribute.MagicalDefense, heroPet.PetLevel.MagicalDefense);   // 마법 방어력
        dicAttr.Add(Attribute.Accuracy, heroPet.PetLevel.Accuracy);   // 명중도
        dicAttr.Add(Attribute.MaxHp, heroPet.PetLevel.MaxHp);   // HP 증가량
        dicAttr.Add(Attribute.Dodge, heroPet.PetLevel.Dodge);   // 회피도
        dicAttr.Add(Attribute.AddDamage, heroPet.PetLevel.AddDamage);   // 추가 데미지
        dicAttr.Add(Attribute.HpPerHit, heroPet.PetLevel.HpPerHit);   // 타격당 HP 회복
        // HpAmp is divided by 100 for display, so a stored 250 becomes 2.5 and is shown through
        // the A03_TXT_203 pattern.
        dicAttr.Add(Attribute.HpAmp, heroPet.PetLevel.HpAmp / 100.0f);   // HP 증폭
        dicAttr.Add(Attribute.MoveSpeed, heroPet.PetLevel.MoveSpeed);   // 이동 속도

        Transform trnf = trnf_basic.Find("Sections/OptionSection");

        enumerator = dicAttr.GetEnumerator();

        // Usable rows exclude two of the section's children, so 10 children give rows TextOption0
        // to TextOption7.
        int nDisabledStartNum = trnf.childCount - 2;

        // Only attributes with a positive value take a row, so nLoopCount counts filled rows, not
        // attributes. Rows follow the dictionary's enumeration order, and once every row is used
        // the remaining attributes are dropped.
        while (enumerator.MoveNext())
        {
            KeyValuePair<Attribute, float> keyValue = enumerator.Current;

            if (nLoopCount >= nDisabledStartNum)
            {
                break;
            }

            // The current row is hidden first, so a row left over from a previous pet
            // stays hidden unless this pet fills it.
            trnf.Find("TextOption" + nLoopCount).gameObject.SetActive(false);

            if (keyValue.Value > 0)
            {
                if (keyValue.Key == Attribute.HpAmp)
                {
                    // Uses plain ToString so fractions such as 2.5 survive; the grouping format
                    // has no decimal places and would round them away.
                    trnf.Find("TextOption" + nLoopCount + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_203"], keyValue.Value.ToString());
                }
                else
                {
                    trnf.Find("TextOption" + nLoopCount + "/TextValue").GetComponent<Text>().text = keyValue.Value.ToString("#,###,##0");
                }

                // The row label is looked up from the attribute's numeric id.
                trnf.Find("TextOption" + nLoopCount).GetComponent<Text>().text = Config.instance.GetAttrName((int)keyValue.Key);
                trnf.Find("TextOption" + nLoopCount).gameObject.SetActive(true);

                nLoopCount++;
            }
        }

        // 채우지 못한 나머지 옵션 줄 지우기
        if (nLoopCount < nDisabledStartNum)
        {
            // Hides rows past the last filled one, which may still show a previous pet's values.
            // With 8 rows and 3 positive values, TextOption3 to TextOption7 are hidden.
            for (int i = nLoopCount; i < nDisabledStartNum; i++)
            {
                trnf.Find("TextOption" + i).gameObject.SetActive(false);
            }
        }

        #endregion // 기본 옵션

        #region 추가 옵션 적용

        // The second pass reuses the same variables for the rarity section; five of its keys are
        // scaled by 1/100 below.
        nLoopCount = 0;
        dicAttr.Clear();

        dicAttr.Add(Attribute.DamageReflex, heroPet.OptDamageReflex); // 타격 시 데미지 반사
        dicAttr.Add(Attribute.HpPerHit, heroPet.OptHpPerHit); // 타격당 HP 회복
        dicAttr.Add(Attribute.DamageReduction, heroPet.OptDamageReduction); // 받는 데미지 감소
        dicAttr.Add(Attribute.HpAmp, heroPet.OptHpAmp / 100.0f); // HP 증폭
        dicAttr.Add(Attribute.Dodge, heroPet.OptDodge); // 회피도
        dicAttr.Add(Attribute.AddDamage, heroPet.OptAddDamage); // 추가 데미지
        dicAttr.Add(Attribute.Critical, heroPet.OptCritical); // 치명타 확률
        dicAttr.Add(Attribute.MaxHp, heroPet.OptMaxHp); // 최대 HP
        dicAttr.Add(Attribute.Accuracy, heroPet.OptAccuracy); // 명중도
        dicAttr.Add(Attribute.PhysicalOffenseAmp, heroPet.OptPhysicalOffenseAmp / 100.0f); // 물리 공격력 증폭
        dicAttr.Add(Attribute.MagicalOffenseAmp, heroPet.OptMagicalOffenseAmp / 100.0f); // 마법 공격력 증폭
        dicAttr.Add(Attribute.PhysicalDefenseAmp, heroPet.OptPhysicalDefenseAmp / 100.0f); // 물리 방어력 증폭
        dicAttr.Add(Attribute.MagicalDefenseAmp, heroPet.OptMagicalDefenseAmp / 100.0f); // 마법 방어력 증폭

        trnf = trnf_additional.Find("RaritySection");

        enumerator = dicAttr.GetEnumerator();

        // The row limit is recomputed from this section's own child count.
        nDisabledStartNum = trnf.childCount - 2;

        while (enumerator.MoveNext())
        {
            KeyValuePair<Attribute, float> keyValue = enumerator.Current;

            if (nLoopCount >= nDisabledStartNum)
            {
                break;
            }

            trnf.Find("TextOption" + nLoopCount).gameObject.SetActive(false);

            if (keyValue.Value > 0)
            {
                // All five scaled amplification keys use the percentage pattern; the rest are
                // shown as grouped integers.
                if (keyValue.Key == Attribute.HpAmp || keyValue.Key == Attribute.PhysicalOffenseAmp || keyValue.Key == Attribute.MagicalOffenseAmp || keyValue.Key == Attribute.PhysicalDefenseAmp || keyValue.Key == Attribute.MagicalDefenseAmp)
                {
                    trnf.Find("TextOption" + nLoopCount + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_203"], keyValue.Value.ToString());
                }
                else
                {
                    trnf.Find("TextOption" + nLoopCount + "/TextValue").GetComponent<Text>().text = keyValue.Value.ToString("#,###,##0");
                }

                trnf.Find("TextOption" + nLoopCount).GetComponent<Text>().text = Config.instance.GetAttrName((int)keyValue.Key);
                trnf.Find("TextOption" + nLoopCount).gameObject.SetActive(true);

                nLoopCount++;
            }
        }

        // 채우지 못한 나머지 옵션 줄 지우기
        if (nLoopCount < nDisabledStartNum)
        {
            // Same cleanup of stale rows for the additional options.
            for (int i = nLoopCount; i < nDisabledStartNum; i++)
            {
                trnf.Find("TextOption" + i).gameObject.SetActive(false);
            }
        }

        #endregion // 추가 옵션 적용

        transform.Find("PopupPetInfo").gameObject.SetActive(true);
    }

    // 펫 정보 팝업 닫기
    private void ClosePetInfoPopup()
    {
        // Only hides the sheet; it and its close listener stay in place for the next open.
        transform.Find("PopupPetInfo").gameObject.SetActive(false);
    }


    // 버튼 숨기기
    private void HideAllButton(Transform trnf)
    {
        // Clears and hides every child of ButtonSection, each expected to carry a Button. The
        // BringUp methods add listeners without clearing, so calling this first keeps one handler
        // per button.
        Transform trnfButtonSection = trnf.Find("ButtonSection");
        for (int i = 0; i < trnfButtonSection.childCount; i++)
        {
            trnfButtonSection.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
            trnfButtonSection.GetChild(i).gameObject.SetActive(false);
        }
    }

    private RectTransform CreateObject(GameObject createObject, Transform trnfParent)
    {
        // A general form of the popup creation pattern that also resets rotation; it does not
        // rename the instance, so the "(Clone)" name stays.
        GameObject go = GameObject.Instantiate(createObject);

        RectTransform component = go.GetComponent<RectTransform>();

        component.SetParent(trnfParent);

        component.anchoredPosition3D = Vector3.zero;
        component.offsetMin = Vector2.zero;
        component.offsetMax = Vector2.zero;

        component.localScale = Vector3.one;
        component.localRotation = Quaternion.Euler(Vector3.zero);

        return component;
    }

    // 구매 버튼 생성
    private void BringUpPurchaseButton(Transform trnf, ProductType productType)
    {
        Transform purchaseButton = trnf.Find("ButtonSection/ButtonPurchase");

        // The lambda captures productType, so each press sends the buy request and then closes the
        // popup for the type it was set up with; gold closes through CloseItemPopup.
        purchaseButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            SendBuyMarketProduct();

            switch (productType)
            {
                case ProductType.Gear:
                    CloseGearPopup();
                    break;
                case ProductType.Item:
                    CloseItemPopup();
                    break;
                case ProductType.Gold:
                    CloseItemPopup();
                    break;
                case ProductType.Undefined:
                    CloseUndefinedPopup();
                    break;
                case ProductType.Pet:
                    ClosePetInfoPopup();
                    break;
            }
        });

        InsertSoundEvent(purchaseButton, 1);

        // Shown only here; HideAllButton hides it again.
        purchaseButton.gameObject.SetActive(true);
    }

    // 재판매 버튼 생성
    private void BringUpInfoRegisterButton(Transform trnf, ProductType productType)
    {
        Transform infoRegisterButton = trnf.Find("ButtonSection/ButtonRegister");

        // m_productType is set when the button is clicked, so the register popup and the later
        // keypad confirmations branch on this type.
        infoRegisterButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            m_productType = productType;

            switch (productType)
            {
                case ProductType.Gear:
                case ProductType.Item:
                // Gold has no case, so for gold the click only records the type.
                case ProductType.Undefined:
                    // Gear, item and undefined listings pass m_invenSlot's item; pets pass
                    // m_petInvenSlot's pet.
                    OpenRegisterPopup(m_invenSlot.SlotItem);
                    break;
                case ProductType.Pet:
                    OpenRegisterPopup(m_petInvenSlot.HeroPet);
                    break;
            }
        });

        InsertSoundEvent(infoRegisterButton, 1);
        infoRegisterButton.gameObject.SetActive(true);
    }
    #endregion
}
