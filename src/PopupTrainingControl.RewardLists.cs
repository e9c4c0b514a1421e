/*
 * Fills the training screen's guild battlefield enter popup and builds the reward icon rows under
 * m_ParentEnterPopup, with InstantiateRewardList overloads for six reward list types.
 * UpdateGuildBattlefieldInfo opens the popup and writes its texts from the response body and
 * Config. It then rebuilds the rewards, rewires the enter button and starts a per-frame coroutine
 * that mirrors the open-time text while the popup stays active. Each InstantiateRewardList
 * overload destroys the current reward icons, then adds one item prefab per reward whose click
 * opens the item popup. The enter response handlers pass their response data to m_GameUI to load
 * each content's scene. The remaining methods toggle notice marks and build and label the alert
 * popup, and CreateAlertPopup must run before InitAlertPopupString.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using ClientCommon;
using ClientCommon.CommandBody;

public partial class PopupTrainingControl : MonoBehaviour
{
  public void UpdateGuildBattlefieldInfo(GuildBattlefieldInfoResponseBody body)
  {
    // The popup is opened before any field is filled; the coroutine started at the end loops only
    // while m_trnfPopup_Enter is active, so it stops at once if the popup is not showing by then.
    OpenEnterPopup();

    // All labels come from the Config.instance.Dic string table by key, so text changes belong in
    // that table, not here.
    m_trnfPopup_Enter.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text =
      Config.instance.Dic["A10_NAME_018"];

    m_trnfPopup_Enter.Find("Display0/ImagePrev").GetComponent<Image>().sprite =
      Config.instance.LoadBundleAsset<Sprite>("gui_training", "img_mission_11");

    // 전장 제한 인원
    m_trnfPopup_Enter.Find("Display0/ImageLimit/Text").GetComponent<Text>().text =
      Config.instance.Dic["A10_TXT_113"];

    // The member text turns red with its outline on once the count reaches the cap, and is white
    // with no outline below it; with a cap of 30, 29 members shows white and 30 shows red. The
    // enter button's click handler repeats this same comparison.
    if (body.memberCount >= Config.instance.GuildBattlefield.MaxMemberCount)
    {
      m_trnfPopup_Enter.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text =
        "<color=#FF0000FF>" + string.Format(
           Config.instance.Dic["A10_TXT_043"], body.memberCount, Config.instance.GuildBattlefield.MaxMemberCount) +
        "</color>";

      m_trnfPopup_Enter.Find("Display0/ImageLimit/TextValue").GetComponent<Outline>().enabled = true;
    }
    else
    {
      m_trnfPopup_Enter.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text =
        "<color=#FFFFFFFF>" + string.Format(
           Config.instance.Dic["A10_TXT_043"], body.memberCount, Config.instance.GuildBattlefield.MaxMemberCount) +
        "</color>";

      m_trnfPopup_Enter.Find("Display0/ImageLimit/TextValue").GetComponent<Outline>().enabled = false;
    }

    // 개방시간
    m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Text>().text = m_txtGuildBattleFieldTime.text;

    // Only the mount tier requirement is coloured: white when the selected character's MountTierId
    // is at least RequiredMountTier, red otherwise. For a required tier of 5, a mount tier of 5
    // passes and 4 shows red. The recommended power just below stays uncoloured.
    string fontColor =
      Config.instance.GuildBattlefield.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId
        ? "<color=#FFFFFFFF>"
        : "<color=#FF0000FF>";

    // 추천 전투력
    m_trnfPopup_Enter.Find("Display0/TextList/TextPower/Text1").GetComponent<Text>().text =
      Config.instance.GuildBattlefield.RecommendPower.ToString("n0");

    // The colour tag opened by fontColor is closed here, so the two strings must stay paired.
    m_trnfPopup_Enter.Find("Display0/TextList/TextTier/Text1").GetComponent<Text>().text =
      fontColor + Config.instance.GuildBattlefield.RequiredMountTier.ToString("n0") + "</color>";

    // Text0/Text1 (name and points) and Text2 (the no-record message) take turns on the same line:
    // each branch clears the slot it does not use, because the popup is reused and the previous
    // call's text would otherwise remain.
    if (body.bestRecord != null)
    {
      m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = null;
      m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = body.bestRecord.name;
      m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text =
        body.bestRecord.point.ToString("n0");
    }
    else
    {
      m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
      m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
      m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text =
        Config.instance.Dic["A07_TXT_117"];
    }

    // Unlike the guild-wide best record, the player's own line shows the selected character's name
    // rather than a name from the record, and takes only the points from body.myBestRecord.
    if (body.myBestRecord != null)
    {
      m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = null;
      m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text =
        Config.instance.SelectedPlayCharacter.Name;
      m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text =
        body.myBestRecord.point.ToString("n0");
    }
    else
    {
      m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
      m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
      m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text =
        Config.instance.Dic["A07_TXT_117"];
    }

    // The reward icons are rebuilt on each call; the GuildBattlefieldAvailableReward overload is
    // chosen by the list's element type.
    InstantiateRewardList(Config.instance.GuildBattlefield.GuildBattlefieldAvailableRewardList);

    // Old listeners are removed first so reopening the popup does not stack handlers that would
    // each run the entry checks and fire the event again.
    m_trnfPopup_Enter.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
    m_trnfPopup_Enter.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
    {
      // The checks run in order and stop at the first failure: no guild, then the total member
      // cap, then the per-guild cap, then admission and play count.
      if (Config.instance.SelectedPlayCharacter.Guild == null)
      {
        m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_197"], 0, ToastPosition.Center);
        return;
      }

      // memberCount and campMemberCount come from the captured body, so they are the counts from
      // the response that filled the popup, not values refreshed at click time.
      if (body.memberCount >= Config.instance.GuildBattlefield.MaxMemberCount)
      {
        m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_116"], 0, ToastPosition.Center);
        return;
      }
      else if (body.campMemberCount >= Config.instance.GuildBattlefield.MaxMemberCountPerGuild)
      {
        m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_198"], 0, ToastPosition.Center);
        return;
      }

      // IsEnterAdmitted and PlayCount are read from Config when the button is clicked; both a
      // closed entry and a used-up play count show the same A10_TXT_033 message, and only when
      // both pass is GuildBattleFieldEnterEvent invoked.
      if (Config.instance.GuildBattlefield.IsEnterAdmitted)
      {
        if (Config.instance.GuildBattlefield.PlayCount < Config.instance.GuildBattlefield.MaxPlayCount)
        {
          GuildBattleFieldEnterEvent.Invoke();
        }
        else
        {
          m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
        }
      }
      else
      {
        m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
      }
    });

    // Keeps the open-time line in step with m_txtGuildBattleFieldTime for as long as the popup
    // stays open.
    StartCoroutine(UpdatePopupTimeText(m_txtGuildBattleFieldTime));
  }

  /// <summary>
  /// Copies the text and colour of CopyText into the popup's time label once per frame until the
  /// enter popup is deactivated, which ends the loop and the coroutine.
  /// </summary>
  private IEnumerator UpdatePopupTimeText(Text CopyText)
  {
    while (m_trnfPopup_Enter.gameObject.activeSelf == true)
    {
      m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Text>().text = CopyText.text;

      m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Text>().color = CopyText.color;

      // The outline is enabled only when the source colour matches this exact RGBA value; the
      // Color32 is converted to a float Color for the comparison, so any other colour leaves the
      // outline off.
      if (CopyText.color == new Color32(116, 229, 33, 255))
      {
        m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Outline>().enabled = true;
      }
      else
      {
        m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Outline>().enabled = false;
      }

      // Waits one frame before copying again.
      yield return null;
    }
  }

  /// <summary>
  /// Does the same per-frame copy as UpdatePopupTimeText, but always reads from
  /// m_txtBossAnnihilationTime, and stops once the enter popup is no longer active.
  /// </summary>
  private IEnumerator UpdateBossAnnihilationTimeText()
  {
    while (m_trnfPopup_Enter.gameObject.activeSelf == true)
    {
      m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Text>().text = m_txtBossAnnihilationTime.text;

      m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Text>().color = m_txtBossAnnihilationTime.color;

      if (m_txtBossAnnihilationTime.color == new Color32(116, 229, 33, 255))
      {
        m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Outline>().enabled = true;
      }
      else
      {
        m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Outline>().enabled = false;
      }

      yield return null;
    }
  }

  /// <summary>
  /// Replaces the reward icons under m_ParentEnterPopup with one gmObjItemPref instance per entry
  /// in reward, each showing the item's icon and grade frame and opening the item popup when
  /// clicked; the five overloads after it do the same for their own reward types.
  /// </summary>
  private void InstantiateRewardList(List<AnkouTombAvailableReward> reward)
  {
    // Destroy only takes effect at the end of the frame, so childCount and GetChild(i) stay stable
    // while this loop walks every old icon.
    if (m_ParentEnterPopup.childCount > 0)
    {
      for (int i = 0; i < m_ParentEnterPopup.childCount; i++)
      {
        Destroy(m_ParentEnterPopup.GetChild(i).gameObject);
      }
    }

    for (int i = 0; i < reward.Count; i++)
    {
      GameObject gmObjItem = Instantiate(gmObjItemPref);
      RectTransform rtfItem = gmObjItem.GetComponent<RectTransform>();
      rtfItem.SetParent(m_ParentEnterPopup);
      // Naming each copy "Item" plus its ItemId replaces the default "(Clone)" suffix, so an item
      // with id 2001 becomes "Item2001".
      rtfItem.name = "Item" + reward[i].ItemId;
      // Position, scale and rotation are reset after SetParent so each icon sits at the parent's
      // origin at unit scale whatever the prefab's world transform was.
      rtfItem.anchoredPosition3D = new Vector3(0f, 0f, 0f);
      rtfItem.localScale = new Vector3(1f, 1f, 1f);
      rtfItem.localEulerAngles = new Vector3(0f, 0f, 0f);
      // The item definition is looked up in Config.instance.ItemList by id; the lambda runs during
      // this Find call, so capturing i here is fine.
      Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);

      // For ItemType 22 the icon and frame names are derived from the id: for ItemId 12345, the
      // icon is "item_" + 12340 (the last digit zeroed) and the frame is "grd_05" (the last digit
      // padded to two places).
      if (item.ItemType == 22)
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10) * 10);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
      }
      else
      {
        // Other items use their own id for the icon and their Grade padded to two digits for the
        // frame, so Grade 3 gives "grd_03".
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
      }

      // The handler captures this loop's item, so each icon opens the popup for its own reward.
      rtfItem.GetComponent<Button>().onClick.AddListener(() =>
      {
        OpenItemPopup();
        UpdateItemPopup(item);
      });
    }
  }

  /// <summary>
  /// Builds the BossAnnihilation reward icons with the same steps as the AnkouTomb overload above.
  /// </summary>
  private void InstantiateRewardList(List<BossAnnihilationAvailableReward> reward)
  {
    if (m_ParentEnterPopup.childCount > 0)
    {
      for (int i = 0; i < m_ParentEnterPopup.childCount; i++)
      {
        Destroy(m_ParentEnterPopup.GetChild(i).gameObject);
      }
    }

    for (int i = 0; i < reward.Count; i++)
    {
      GameObject gmObjItem = Instantiate(gmObjItemPref);
      RectTransform rtfItem = gmObjItem.GetComponent<RectTransform>();
      rtfItem.SetParent(m_ParentEnterPopup);
      rtfItem.name = "Item" + reward[i].ItemId;
      rtfItem.anchoredPosition3D = new Vector3(0f, 0f, 0f);
      rtfItem.localScale = new Vector3(1f, 1f, 1f);
      rtfItem.localEulerAngles = new Vector3(0f, 0f, 0f);
      Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);

      if (item.ItemType == 22)
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10) * 10);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
      }
      else
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
      }

      rtfItem.GetComponent<Button>().onClick.AddListener(() =>
      {
        OpenItemPopup();
        UpdateItemPopup(item);
      });
    }
  }

  /// <summary>
  /// Builds the TradeShip reward icons with the same steps as the AnkouTomb overload.
  /// </summary>
  private void InstantiateRewardList(List<TradeShipAvailableReward> reward)
  {
    if (m_ParentEnterPopup.childCount > 0)
    {
      for (int i = 0; i < m_ParentEnterPopup.childCount; i++)
      {
        Destroy(m_ParentEnterPopup.GetChild(i).gameObject);
      }
    }

    for (int i = 0; i < reward.Count; i++)
    {
      GameObject gmObjItem = Instantiate(gmObjItemPref);
      RectTransform rtfItem = gmObjItem.GetComponent<RectTransform>();
      rtfItem.SetParent(m_ParentEnterPopup);
      rtfItem.name = "Item" + reward[i].ItemId;
      rtfItem.anchoredPosition3D = new Vector3(0f, 0f, 0f);
      rtfItem.localScale = new Vector3(1f, 1f, 1f);
      rtfItem.localEulerAngles = new Vector3(0f, 0f, 0f);
      Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);

      if (item.ItemType == 22)
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10) * 10);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
      }
      else
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
      }

      rtfItem.GetComponent<Button>().onClick.AddListener(() =>
      {
        OpenItemPopup();
        UpdateItemPopup(item);
      });
    }
  }

  /// <summary>
  /// Builds the Arena reward icons with the same steps as the AnkouTomb overload.
  /// </summary>
  private void InstantiateRewardList(List<ArenaAvailableReward> reward)
  {
    if (m_ParentEnterPopup.childCount > 0)
    {
      for (int i = 0; i < m_ParentEnterPopup.childCount; i++)
      {
        Destroy(m_ParentEnterPopup.GetChild(i).gameObject);
      }
    }

    for (int i = 0; i < reward.Count; i++)
    {
      GameObject gmObjItem = Instantiate(gmObjItemPref);
      RectTransform rtfItem = gmObjItem.GetComponent<RectTransform>();
      rtfItem.SetParent(m_ParentEnterPopup);
      rtfItem.name = "Item" + reward[i].ItemId;
      rtfItem.anchoredPosition3D = new Vector3(0f, 0f, 0f);
      rtfItem.localScale = new Vector3(1f, 1f, 1f);
      rtfItem.localEulerAngles = new Vector3(0f, 0f, 0f);
      Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);

      if (item.ItemType == 22)
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10) * 10);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
      }
      else
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
      }

      rtfItem.GetComponent<Button>().onClick.AddListener(() =>
      {
        OpenItemPopup();
        UpdateItemPopup(item);
      });
    }
  }

  /// <summary>
  /// Builds the TeamBattlefield reward icons with the same steps as the AnkouTomb overload.
  /// </summary>
  private void InstantiateRewardList(List<TeamBattlefieldAvailableReward> reward)
  {
    if (m_ParentEnterPopup.childCount > 0)
    {
      for (int i = 0; i < m_ParentEnterPopup.childCount; i++)
      {
        Destroy(m_ParentEnterPopup.GetChild(i).gameObject);
      }
    }

    for (int i = 0; i < reward.Count; i++)
    {
      GameObject gmObjItem = Instantiate(gmObjItemPref);
      RectTransform rtfItem = gmObjItem.GetComponent<RectTransform>();
      rtfItem.SetParent(m_ParentEnterPopup);
      rtfItem.name = "Item" + reward[i].ItemId;
      rtfItem.anchoredPosition3D = new Vector3(0f, 0f, 0f);
      rtfItem.localScale = new Vector3(1f, 1f, 1f);
      rtfItem.localEulerAngles = new Vector3(0f, 0f, 0f);
      Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);

      if (item.ItemType == 22)
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10) * 10);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
      }
      else
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
      }

      rtfItem.GetComponent<Button>().onClick.AddListener(() =>
      {
        OpenItemPopup();
        UpdateItemPopup(item);
      });
    }
  }

  /// <summary>
  /// Builds the guild battlefield reward icons; UpdateGuildBattlefieldInfo uses this overload.
  /// </summary>
  private void InstantiateRewardList(List<GuildBattlefieldAvailableReward> reward)
  {
    if (m_ParentEnterPopup.childCount > 0)
    {
      for (int i = 0; i < m_ParentEnterPopup.childCount; i++)
      {
        Destroy(m_ParentEnterPopup.GetChild(i).gameObject);
      }
    }

    for (int i = 0; i < reward.Count; i++)
    {
      GameObject gmObjItem = Instantiate(gmObjItemPref);
      RectTransform rtfItem = gmObjItem.GetComponent<RectTransform>();
      rtfItem.SetParent(m_ParentEnterPopup);
      rtfItem.name = "Item" + reward[i].ItemId;
      rtfItem.anchoredPosition3D = new Vector3(0f, 0f, 0f);
      rtfItem.localScale = new Vector3(1f, 1f, 1f);
      rtfItem.localEulerAngles = new Vector3(0f, 0f, 0f);
      Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);

      if (item.ItemType == 22)
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10) * 10);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
      }
      else
      {
        rtfItem.Find("ImageEquipment").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        rtfItem.Find("ImageFrame").GetComponent<Image>().sprite =
          Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
      }

      rtfItem.GetComponent<Button>().onClick.AddListener(() =>
      {
        OpenItemPopup();
        UpdateItemPopup(item);
      });
    }
  }

  public void UpdateAnkouTombEnter(AnkouTombEnterResponseBody body)
  {
    // Loads the AnkouTomb scene with the player's hero and the other heroes; the monster and final
    // slots are passed as null.
    m_GameUI.LoadSceneWithData(Config.instance.AnkouTomb.SceneName, "AnkouTombView", body.myAccountHero,
      body.accountHeroes, null, null);
  }

  public void UpdateBossAnnihilationEnter(BossAnnihilationEnterResponseBody body)
  {
    // The damage table and ranking list are cleared before refilling, so totals from an earlier
    // boss run do not carry into the new scene.
    m_GameUI.ClearBossAnnihilationUserDic();
    m_GameUI.ClearBossAnnihilationRankingList();

    for (int i = 0; i < body.monsterDamages.Length; i++)
    {
      // Each damage entry is recorded with new DateTime(), the default DateTime.MinValue, since
      // the response supplies no time for it.
      m_GameUI.UpdateBossAnnihilationUserDic(body.monsterDamages[i].accountHeroId, body.monsterDamages[i].damage,
        new DateTime());
    }

    // Passes the monsters along with the heroes, unlike the AnkouTomb entry.
    m_GameUI.LoadSceneWithData(Config.instance.BossAnnihilation.SceneName, "BossAnnihilationView", body.myAccountHero,
      body.accountHeroes, body.monsters, null);
  }

  public void UpdateTradeShipEnter(TradeShipEnterResponseBody body)
  {
    // Passes heroes and monsters the same way as the boss entry, without the damage table setup.
    m_GameUI.LoadSceneWithData(Config.instance.TradeShip.SceneName, "TradeShipView", body.myAccountHero,
      body.accountHeroes, body.monsters, null);
  }

  public void UpdateMissionNotice(bool canSpecialMission, bool canGouthanMine)
  {
    // Each flag shows or hides the notice mark on its own toggle, so one call sets both marks.
    m_trnfToggle.Find("Toggle2/ContentsNoticeMark").gameObject.SetActive(canSpecialMission);
    m_trnfToggle.Find("Toggle3/ContentsNoticeMark").gameObject.SetActive(canGouthanMine);
  }

  public void UpdateBattleFieldNotice(bool canBattleField)
  {
    // Shows the notice mark on Toggle7 only when canBattleField is true.
    m_trnfToggle.Find("Toggle7/ContentsNoticeMark").gameObject.SetActive(canBattleField);
  }

  private void CreateAlertPopup()
  {
    // Builds a new alert popup from the gui_training bundle under m_trnfPopup.
    RectTransform rtfPopupAlert = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "PopupAlert"))
      .GetComponent<RectTransform>();
    // The copy is renamed because InitAlertPopupString finds it by the path "PopupAlert/...",
    // which would not match the default "(Clone)" name.
    rtfPopupAlert.name = "PopupAlert";
    rtfPopupAlert.SetParent(m_trnfPopup);
    rtfPopupAlert.anchoredPosition3D = Vector3.zero;
    rtfPopupAlert.localScale = Vector3.one;
    // Zero offsets make the popup's rect match its anchors inside m_trnfPopup.
    rtfPopupAlert.offsetMin = Vector2.zero;
    rtfPopupAlert.offsetMax = Vector2.zero;

    // Set once the alert popup exists.
    m_bCreateAlert = true;
  }

  private void InitAlertPopupString()
  {
    // This path exists only after CreateAlertPopup has run; the title and both buttons then get
    // their strings from the Dic table.
    Transform trnfPopup = m_trnfPopup.Find("PopupAlert/PopupBackground");
    trnfPopup.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_NAME_012"];
    trnfPopup.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_036"];
    trnfPopup.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_037"];
  }
}
