/*
 * Drives a two-tab world-map popup: one tab shows continent buttons, and the other shows a local
 * map with NPC, monster and portal lists for the continent held in m_continent. Awake picks the
 * character's continent and fills in the static labels, and Start turns on the local-map tab.
 * Picking a continent, clicking the local map or pressing a list row either teleports the player
 * or sends them walking through PlayerControl.AutoMoveTarget. The host receives teleports, toasts,
 * sounds and close requests through the public delegates. Each time the local map is shown, a
 * MapViewPopup instance is destroyed and rebuilt, and map clicks are wired to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class PopupMapControl : MonoBehaviour
{
    /// <summary>
    /// Root of the popup's UI tree. Every Find path in this class is relative to it, so it must be
    /// set in Awake before InitString runs.
    /// </summary>
    private Transform m_trnfBg;
    /// <summary>
    /// Row template for the scroll-view lists, loaded once from the gui_map bundle and cloned when
    /// a list needs more rows than already exist.
    /// </summary>
    private Transform m_trnfImageMapItemPref;

    /// <summary>
    /// Callbacks the host assigns. They are invoked without null checks, except Teleport in
    /// DisplayContinentInfo(Continent).
    /// </summary>
    public Func<string> GetPlayerLocationName;
    public Action<string> PlaySound;
    public Action<string/*Toast Message string*/,
                  int/*Culling time(Toast Message Code)*/,
                  ToastPosition/*Toast Position*/> DisplayToastMessage;
    public Action<int/*Continent Id*/,
                  Vector3/*Destination*/,
                  float/*Rotation Y*/> Teleport;
    public Action RequestClosePopup;

    /// <summary>
    /// Continent whose local map and lists are shown. It starts as the character's own continent
    /// and is replaced only at the end of DisplayContinentInfo(Continent).
    /// </summary>
    private Continent m_continent;

    /// <summary>
    /// The cloned local-map image and its MapViewPopup. Both are recreated by InitializeLocalmap
    /// and torn down by TerminateLocalmap.
    /// </summary>
    private RectTransform m_rtrnfMapImage;
    private MapViewPopup m_mapView;
    private PlayerControl m_playerControl;
    private UnityEngine.NavMeshAgent m_playerNavAgent;

    protected virtual void Awake()
    {
        m_trnfBg = transform.Find("PopupBackground");

        // Find returns null if no continent matches the character's ContinentId. Later code reads
        // m_continent without checking for null.
        m_continent = Config.instance.ContinentList.Find(a =>
                            a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);

        m_trnfImageMapItemPref = Config.instance.LoadBundleAsset<GameObject>("gui_map", "ImageMapItem").transform;

        // Must run after m_trnfBg is found, because every label lookup in InitString goes through
        // it.
        InitString();
    }

    private void InitButtons()
    {
        Transform trnfImageMap = m_trnfBg.Find("Display0/ImageMap");
        for (int i = 0; i < trnfImageMap.childCount; ++i)
        {
            int nIndex = i;
            Button btn = trnfImageMap.GetChild(i).GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                DisplayContinentInfo(nIndex);
            });
        }
    }

    private void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A02_NAME_001"];

        m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_036"];
        m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_037"];

        string sLevelRangeText = Config.instance.Dic["A02_TXT_132"];
        // Continent ids are assumed to run 0..Count-1 and to line up with ButtonRegion0,
        // ButtonRegion1 and so on. An id or button that is missing for some i is skipped rather
        // than failing.
        for (int i = 0; i < Config.instance.ContinentList.Count; ++i)
        {
            Continent continent = Config.instance.ContinentList.Find(c => c.ContinentId == i);

            Transform trnfTextRoot = m_trnfBg.Find("Display0/ImageMap/ButtonRegion" + i);
            if (continent != null && trnfTextRoot != null)
            {
                trnfTextRoot.Find("Image/Text").GetComponent<Text>().text = continent.Name;
                // The localized template receives MinLevel as {0} and MaxLevel as {1}. For
                // example, a continent with levels 10 and 20 fills both placeholders.
                trnfTextRoot.Find("Image/TextLevel").GetComponent<Text>().text =
                    string.Format(sLevelRangeText, continent.MinLevel, continent.MaxLevel);
            }
        }

        m_trnfBg.Find("Display1/ImageToggles/Toggles/ToggleMap0/Label").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_038"];
        m_trnfBg.Find("Display1/ImageToggles/Toggles/ToggleMap1/Label").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_039"];
        m_trnfBg.Find("Display1/ImageToggles/Toggles/ToggleMap2/Label").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_040"];
        m_trnfBg.Find("Display1/ImageToggles/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A02_TXT_049"];
    }

    private void Start()
    {
        // Switching Toggle1 on opens the popup on the local-map tab, which is index 1 in
        // OnValueChangedTab.
        m_trnfBg.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = true;

        // Finding the player here can yield null. InitializeLocalmap tries the lookup again, and
        // every movement entry point checks for null first.
        m_playerControl = GameObject.FindObjectOfType<PlayerControl>();
        if (m_playerControl != null)
        {
            m_playerNavAgent = m_playerControl.GetComponent<UnityEngine.NavMeshAgent>();
        }
    }

    public void OnValueChangedTab(Toggle toggle)
    {
        Text label = toggle.transform.Find("Label").GetComponent<Text>();
        // The tab index is the last character of the toggle's name, so "Toggle1" gives 1. Only
        // single-digit indices can be parsed.
        int nTabIndex = int.Parse(toggle.name.Substring(toggle.name.Length - 1));

        if (toggle.isOn == true)
        {
            // The selected look is a larger font, a dark brown colour and an outline. The else
            // branch restores the unselected look: 30pt, a light tan colour and no outline.
            label.fontSize = 32;
            label.color = new Color32(109, 60, 30, 255);
            label.transform.GetComponent<Outline>().enabled = true;

            if (nTabIndex == 0)
            {
                m_trnfBg.Find("Display0").gameObject.SetActive(true);

                // Leaving the local tab destroys the map instance so that it stops receiving
                // clicks and party updates.
                TerminateLocalmap();

                m_trnfBg.Find("Display1").gameObject.SetActive(false);

                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A02_NAME_001"];
            }
            else if (nTabIndex == 1)
            {
                m_trnfBg.Find("Display0").gameObject.SetActive(false);

                DisplayLocalInfo();

                m_trnfBg.Find("Display1").gameObject.SetActive(true);

                // In Town or Region, the map scene name is built from m_continent: id 0 maps to
                // "Town" and id 5 to "Region_05". Anywhere else, the name of the actual loaded
                // scene is used.
                if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                {
                    if(m_continent.ContinentId == 0)
                    {
                        InitializeLocalmap("Town");
                    }
                    else
                    {
                        InitializeLocalmap("Region_" + m_continent.ContinentId.ToString("00"));
                    }
                }
                else
                {
                    InitializeLocalmap(GetLocalSceneName());    // 로컬맵 팝업 초기화
                }
            }
        }
        else
        {
            label.fontSize = 30;
            label.color = new Color32(219, 167, 113, 255);
            label.transform.GetComponent<Outline>().enabled = false;
        }
    }

    private string GetLocalSceneName()
    {
        string sSceneName = string.Empty;
        // Assumes the controlled view is an InGame component; the cast throws otherwise.
        sSceneName = ((InGame)InGameController.Inst.ControlledView).gameObject.scene.name;
        return sSceneName;
    }

    private void InitializeLocalmap(string sSceneName)
    {
        // Any previous map instance is removed first, so repeated calls never stack two maps or
        // two click subscriptions.
        TerminateLocalmap();

        int nContinentId = GetContinentId(sSceneName);

        // Outside Town and Region, the title comes from the host's GetPlayerLocationName.
        // Otherwise it is the name of the continent parsed from the scene name.
        if (InGameController.Inst.Location != PlayerLocation.Town && InGameController.Inst.Location != PlayerLocation.Region)
        {
            m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = GetPlayerLocationName();
        }
        else
        {
            m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.ContinentList.Find(continent => continent.ContinentId == nContinentId).Name;
        }

		// 로컬맵을 프리팹을 만들어서 관리
        m_rtrnfMapImage = Config.instance.LoadBundleAsset<GameObject>("gui_map", "MapImageOnPopup").GetComponent<RectTransform>();
        // The bundle asset is only a template. The clone is parented under Display1/ImageMap, and
        // its local position, rotation and scale are reset so it sits centred at its native size.
        m_rtrnfMapImage = Instantiate(m_rtrnfMapImage);
        m_rtrnfMapImage.SetParent(m_trnfBg.Find("Display1/ImageMap").transform);
        m_rtrnfMapImage.localPosition = Vector3.zero;
        m_rtrnfMapImage.eulerAngles = Vector3.zero;
        m_rtrnfMapImage.localScale = Vector3.one;

        m_mapView = m_rtrnfMapImage.GetComponent<MapViewPopup>();
        m_mapView.Initialize(sSceneName);
        // Map clicks lead to walking, never teleporting. TerminateLocalmap removes this handler
        // before destroying the view.
        m_mapView.OnClickMap += StartAutoMoveToWalk;

        if (m_playerControl == null)
        {
            m_playerControl = GameObject.FindObjectOfType<PlayerControl>();
        }
    }

    private void TerminateLocalmap()
    {
        if (m_mapView == null)
        {
            return;
        }
         
        m_mapView.OnClickMap -= StartAutoMoveToWalk;        
        // Destroy is deferred until the end of the frame, so m_mapView.gameObject can still be
        // read on the next line.
        Destroy(m_mapView);
        Destroy(m_mapView.gameObject);
    }

    /// <summary>
    /// Handler for clicks on the local map. It walks to the clicked point and then asks the host to
    /// close the popup, and does nothing if no player was found.
    /// </summary>
    private void StartAutoMoveToWalk(string sSceneName, Vector3 destination)
    {
        if (m_playerControl != null)
        {
            int nContinentId = GetContinentId(sSceneName);
            AutoMoveToWalk(nContinentId, destination);
            RequestClosePopup();
        }
    }

    /// <summary>
    /// Shared path for list rows. Teleporting is allowed only when the character's VIP level
    /// enables it and the character is not flying; a null VIP level counts as not allowed.
    /// </summary>
    private void StartAutoMove(string sSceneName, Vector3 destination)
    {
        if (m_playerControl != null)
        {
            int nContinentId = GetContinentId(sSceneName);

            bool teleportEnabled = false;

            VIPLevel vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
            if (vipLevel != null)
            {
                teleportEnabled = vipLevel.TeleportEnabled && !Config.instance.SelectedPlayCharacter.IsFlying;
            }

            if (teleportEnabled == true)
            {
                // The chapter gate checks the continent shown in the popup (m_continent), not the
                // one the target's scene name resolves to.
                if (Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId < m_continent.EnterRequiredMainChapterId)
                {
                    DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_050"],
                                                      m_continent.EnterRequiredMainChapterId),
                                        0,
                                        ToastPosition.Top);
                    return;
                }


                // When the target is on the character's current continent, the point is passed
                // through AdjustDestinationPoint, which is given the flying state, before
                // teleporting.
                if (nContinentId == Config.instance.SelectedPlayCharacter.ContinentId)
                {
                    destination = InGameController.Inst.AdjustDestinationPoint(destination, Config.instance.SelectedPlayCharacter.IsFlying);
                }

                if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                {
                    // Teleports keep the player's current yaw. The popup stays open on this path,
                    // while the walking fallback on the no-teleport path closes it.
                    Teleport(nContinentId, destination, m_playerControl.transform.eulerAngles.y);
                }
                else
                {
                    AutoMoveToWalk(nContinentId, destination);
                }
            }
            else
            {
                //NOTE : 텔레포트 불가
                AutoMoveToWalk(nContinentId, destination);                
                RequestClosePopup();
            }
        }
    }

    // 위치 선택시 해당위치로 자동이동
    private void AutoMoveToWalk(int nContinentId, Vector3 destination)
    {
        if (InGameController.Inst.Location != PlayerLocation.Town && InGameController.Inst.Location != PlayerLocation.Region)
        {
            m_playerControl.StopAuto(false);
            m_playerControl.AutoMoveTarget(0, destination, 3f, false);
        }

        Continent currentContinent = Config.instance.ContinentList
                                            .Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);

        // If the displayed continent differs from the character's continent, the popup either
        // refuses with the chapter toast or switches its view back to the character's continent
        // and rebuilds the local map, before the final move is issued.
        if (m_continent.ContinentId != currentContinent.ContinentId)
        {
            if (Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId < m_continent.EnterRequiredMainChapterId)
            {
                DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_050"],
                                                  m_continent.EnterRequiredMainChapterId),
                                    0,
                                    ToastPosition.Top);
                return;
            }

            DisplayContinentInfo(currentContinent);

            InitializeLocalmap(GetLocalSceneName());
            DisplayLocalInfo();
        }

        // Auto-battle is switched off and any running auto action is stopped, so the new
        // AutoMoveTarget is not overridden.
        m_playerControl.m_bAutoBattle = false;
        m_playerControl.StopAuto(false);
        m_playerControl.AutoMoveTarget(nContinentId, destination, 3f, false);

        // Asks the current map view to draw the route. m_mapView must already exist, which it does
        // once the local tab has been initialized.
        m_mapView.StartDrawPath();
    }

    /// <summary>
    /// Entry point for continent buttons. It resolves the id and logs and returns quietly if the id
    /// is unknown.
    /// </summary>
    public void DisplayContinentInfo(int nContinentId)
    {
        Continent continent = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);

        if (continent == null)
        {
            Debug.Log("Continent is null, Continent Id : " + nContinentId);
            return;
        }

        DisplayContinentInfo(continent);
    }

    public void DisplayContinentInfo(Continent continent)
    {        
        // Chapter gate: the character's LastCompletedMainChapterId must reach the continent's
        // EnterRequiredMainChapterId, or a toast is shown and nothing else happens.
        if (Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId < continent.EnterRequiredMainChapterId)
        {
            DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_050"],
                                              continent.EnterRequiredMainChapterId),
                                0,
                                ToastPosition.Top);
            return;
        }

        // The threshold is the VipLevel of the first entry in VIPLevelList with TeleportEnabled.
        // Characters below it walk to the continent's start position and the popup closes.
        if (Config.instance.SelectedPlayCharacter.VIPLevel < Config.instance.VIPLevelList
                                                                              .Find(match => match.TeleportEnabled == true).VipLevel)
        {
            Vector3 destination = new Vector3(continent.StartXPosition, 
                                              continent.StartYPosition, 
                                              continent.StartZPosition);

            m_playerControl.m_bAutoBattle = false;
            m_playerControl.StopAuto(false);
            m_playerControl.AutoMoveTarget(continent.ContinentId, destination, 3f, false);

            RequestClosePopup();

            return;
        }

        // If teleporting is enabled and a Teleport handler is assigned, the player jumps to the
        // start position using the stored TeleportRotationY. If no handler is assigned, control
        // falls through and only the view switches.
        if (Config.instance.SelectedPlayCharacter.GetMyVIPLevel().TeleportEnabled)
        {
            if (Teleport != null)
            {
                Vector3 position = new Vector3(continent.StartXPosition, continent.StartYPosition, continent.StartZPosition);
                Teleport(continent.ContinentId, position, Config.instance.SelectedPlayCharacter.TeleportRotationY);
                return;
            }
        }
        else
        {
            if (continent.ContinentId == 0)
            {
                // Without teleporting, the view switches only if a map image exists in the bundle:
                // "MapImage_Town" for id 0, or "MapImage_Region_" plus the two-digit id, such as
                // "MapImage_Region_07". Otherwise the call does nothing.
                if (!Config.instance.ContainsBundleAsset("gui_map", "MapImage_Town"))
                {
                    return;
                }
            }
            else
            {
                if (!Config.instance.ContainsBundleAsset("gui_map", "MapImage_Region_" + continent.ContinentId.ToString("00")))
                {
                    return;
                }
            }
        }

        m_continent = continent;

        m_trnfBg.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = true;   // 로컬 팝업으로 전환
    }

    private void DisplayLocalInfo()
    {
        // Switch-off is allowed briefly so all three category toggles can be turned off. Turning
        // ToggleMap0 back on then always raises its change event, so the NPC list is rebuilt even
        // if that tab was already selected. Switch-off is disabled again afterwards so one
        // category always stays selected.
        m_trnfBg.Find("Display1/ImageToggles/Toggles").GetComponent<ToggleGroup>().allowSwitchOff = true;

        m_trnfBg.Find("Display1/ImageToggles/Toggles/ToggleMap0").GetComponent<Toggle>().isOn = false;
        m_trnfBg.Find("Display1/ImageToggles/Toggles/ToggleMap1").GetComponent<Toggle>().isOn = false;
        m_trnfBg.Find("Display1/ImageToggles/Toggles/ToggleMap2").GetComponent<Toggle>().isOn = false;
        m_trnfBg.Find("Display1/ImageToggles/Toggles/ToggleMap0").GetComponent<Toggle>().isOn = true;

        m_trnfBg.Find("Display1/ImageToggles/Toggles").GetComponent<ToggleGroup>().allowSwitchOff = false;
    }

    public void OnValueChangedToggleMap(Toggle toggle)
    {
        // The category index is the last character of the name: ToggleMap0 is NPC, ToggleMap1 is
        // monster and ToggleMap2 is portal.
        int nToggleIndex = int.Parse(toggle.name.Substring(toggle.name.Length - 1));
        Transform trnfToggleGroup = m_trnfBg.Find("Display1/ImageToggles/Toggles");
        Text label = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn == true)
        {
            label.color = new Color32(109, 60, 30, 255);
            label.transform.GetComponent<Outline>().enabled = true;

            // Lists are filled only in Town or Region. In other places, selecting a category
            // changes only the label style.
            if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
            {
                switch (nToggleIndex)
                {
                    case 0: //NPC
                        DisplayNPCList();
                        break;

                    case 1: //Monster
                        DisplayMonsterList();
                        break;

                    case 2: //Teleport Portal
                        DisplayPortalList();
                        break;
                }
            }
        }
        else
        {
            label.color = new Color32(219, 167, 113, 255);
            label.transform.GetComponent<Outline>().enabled = false;
        }
    }

    private void DisplayNPCList()
    {
        Transform trnfScrollViewContent = m_trnfBg.Find("Display1/ImageToggles/Scroll View/Viewport/Content");
        // Existing rows are reused in order. Rows are cloned from the template only when the list
        // is longer than the current child count, and surplus rows are removed at the end.
        int nScrollViewItemCount = trnfScrollViewContent.childCount;

        List<Npc> npcList = m_continent.NpcList;

        for (int i = 0; i < npcList.Count; ++i)
        {
            if (i < nScrollViewItemCount)
            {
                trnfScrollViewContent.GetChild(i).Find("Text").GetComponent<Text>().text = npcList[i].Name;
                trnfScrollViewContent.GetChild(i).Find("Text/TextLevel").GetComponent<Text>().text = string.Empty;
                // The row name carries the id after a colon, for example "ImageMapItem:12".
                // OnClickNpc reads the id back from it.
                trnfScrollViewContent.GetChild(i).name = "ImageMapItem:" + npcList[i].NpcId;

                Button btn = trnfScrollViewContent.GetChild(i).Find("Text").GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(OnClickNpc);
            }
            else
            {
                // The clone is created at the content's world position. Its anchored position,
                // offsets, scale and rotation are then reset explicitly after SetParent, so every
                // row starts with the same layout.
                Transform newTrnf = Instantiate(m_trnfImageMapItemPref, trnfScrollViewContent.position, Quaternion.identity) as Transform;

                RectTransform newRtrn = newTrnf.GetComponent<RectTransform>();
                newRtrn.name = "ImageMapItem:" + npcList[i].NpcId;
                newRtrn.SetParent(trnfScrollViewContent);
                newRtrn.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
                newRtrn.offsetMax = new Vector2(0.0f, 1.0f);
                newRtrn.offsetMin = new Vector2(0.0f, 1.0f);
                newRtrn.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                newRtrn.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

                newTrnf.Find("Text").GetComponent<Text>().text = npcList[i].Name;
                newTrnf.Find("Text/TextLevel").GetComponent<Text>().text = string.Empty;

                Button btn = newRtrn.Find("Text").GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(OnClickNpc);
            }
        }

		// 스크롤뷰보다 NPCList가 적으면 리스트 제거
        if (nScrollViewItemCount > npcList.Count)
        {
            int nPopCount = nScrollViewItemCount - npcList.Count;
            for (int i = 0; i < nPopCount; ++i)
            {
                // Rows are removed from the end. For example, 5 rows and 2 NPCs gives 3 pops,
                // destroying indices 4, 3 and 2. DestroyImmediate makes childCount drop at once,
                // so a refresh later in the same frame sees the right count.
                DestroyImmediate(trnfScrollViewContent.GetChild(nScrollViewItemCount - 1 - i).gameObject);
            }
        }
    }

    private void OnClickNpc()
    {
        // The selected object is the row's Text button, so its parent is the row whose name holds
        // the id. Parsing fails if the name has no colon or the part after it is not a number.
        int nNpcId = int.Parse(EventSystem.current.currentSelectedGameObject.transform.parent.name.Split(':')[1]);

         Npc npc = m_continent.NpcList.Find(a => a.NpcId == nNpcId);

         Vector3 destination = new Vector3(npc.XPosition, npc.YPosition, npc.ZPosition);
         // The target is moved 2 units away from the NPC, in the XZ plane, at angle YRotation+90
         // degrees. For YRotation 0, cos 90 is 0 and sin 90 is 1, so the offset is (0, 0, 2).
         destination += new Vector3(Mathf.Cos((npc.YRotation + 90f) * Mathf.Deg2Rad) * 2f,
                                    0f,
                                    Mathf.Sin((npc.YRotation + 90f) * Mathf.Deg2Rad) * 2f);

         StartAutoMove(GetContinentSceneName(npc.ContinentId), destination);
    }

    private void DisplayMonsterList()
    {        
        Transform trnfScrollViewContent = m_trnfBg.Find("Display1/ImageToggles/Scroll View/Viewport/Content");
        int nScrollViewItemCount = trnfScrollViewContent.childCount;
        
        // Only entries of type MONSTER are listed. OnClickMonster filters on the same type so that
        // ids resolve to the same entries.
        List<ContinentMonster> monsterList = m_continent.ContinentMonsterList.FindAll(a => a.Type == (int)InGameCharacterType.MONSTER);

        for (int i = 0; i < monsterList.Count; ++i)
        {
            if (i < nScrollViewItemCount)
            {
                trnfScrollViewContent.GetChild(i).Find("Text").GetComponent<Text>().text = monsterList[i].Name;
                trnfScrollViewContent.GetChild(i).Find("Text/TextLevel").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A02_TXT_133"], monsterList[i].Level);
                trnfScrollViewContent.GetChild(i).name = "ImageMapItem:" + monsterList[i].MonsterCharacterId;

                Button btn = trnfScrollViewContent.GetChild(i).Find("Text").GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(OnClickMonster);
            }
            else
            {
                Transform newTrnf = Instantiate(m_trnfImageMapItemPref, trnfScrollViewContent.position, Quaternion.identity) as Transform;

                RectTransform newRtrn = newTrnf.GetComponent<RectTransform>();
                newRtrn.name = "ImageMapItem:" + monsterList[i].MonsterCharacterId;
                newRtrn.SetParent(trnfScrollViewContent);
                newRtrn.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
                newRtrn.offsetMax = new Vector2(0.0f, 1.0f);
                newRtrn.offsetMin = new Vector2(0.0f, 1.0f);
                newRtrn.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                newRtrn.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

                newTrnf.Find("Text").GetComponent<Text>().text = monsterList[i].Name;
                newTrnf.Find("Text/TextLevel").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A02_TXT_133"], monsterList[i].Level);

                Button btn = newRtrn.Find("Text").GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(OnClickMonster);
            }
        }

        if (nScrollViewItemCount > monsterList.Count)
        {
            int nPopCount = nScrollViewItemCount - monsterList.Count;
            for (int i = 0; i < nPopCount; ++i)
            {
                DestroyImmediate(trnfScrollViewContent.GetChild(nScrollViewItemCount - 1 - i).gameObject);
            }
        }
    }

    private void OnClickMonster()
    {
        int nMonId = int.Parse(EventSystem.current.currentSelectedGameObject.transform.parent.name.Split(':')[1]);

        // An entry is matched on both the id and the MONSTER type, because the continent's monster
        // list can also hold other types.
        ContinentMonster monster = m_continent.ContinentMonsterList
                                              .Find(a => a.MonsterCharacterId == nMonId
                                                      && a.Type == (int)InGameCharacterType.MONSTER);

        Vector3 destination = new Vector3(monster.XPosition, monster.YPosition, monster.ZPosition);

        StartAutoMove(GetContinentSceneName(monster.ContinentId), destination);
    }

    private void DisplayPortalList()
    {
        Transform trnfScrollViewContent = m_trnfBg.Find("Display1/ImageToggles/Scroll View/Viewport/Content");
        int nScrollViewItemCount = trnfScrollViewContent.childCount;

        List<Portal> portalList = m_continent.PortalList;

        for (int i = 0; i < portalList.Count; ++i)
        {
            if (i < nScrollViewItemCount)
            {
                trnfScrollViewContent.GetChild(i).Find("Text").GetComponent<Text>().text = portalList[i].Name;
                trnfScrollViewContent.GetChild(i).Find("Text/TextLevel").GetComponent<Text>().text = string.Empty;
                // The portal id is stored in the row name in the same "ImageMapItem:id" form as
                // the other lists and read back by OnClickPortal.
                trnfScrollViewContent.GetChild(i).name = "ImageMapItem:" + portalList[i].PotalId;

                Button btn = trnfScrollViewContent.GetChild(i).Find("Text").GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(OnClickPortal);
            }
            else
            {
                Transform newTrnf = Instantiate(m_trnfImageMapItemPref, trnfScrollViewContent.position, Quaternion.identity) as Transform;

                RectTransform newRtrn = newTrnf.GetComponent<RectTransform>();
                newRtrn.name = "ImageMapItem:" + portalList[i].PotalId;
                newRtrn.SetParent(trnfScrollViewContent);
                newRtrn.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
                newRtrn.offsetMax = new Vector2(0.0f, 1.0f);
                newRtrn.offsetMin = new Vector2(0.0f, 1.0f);
                newRtrn.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                newRtrn.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

                newTrnf.Find("Text").GetComponent<Text>().text = portalList[i].Name;
                newTrnf.Find("Text/TextLevel").GetComponent<Text>().text = string.Empty;

                Button btn = newRtrn.Find("Text").GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(OnClickPortal);
            }
        }

        if (nScrollViewItemCount > portalList.Count)
        {
            int nPopCount = nScrollViewItemCount - portalList.Count;
            for (int i = 0; i < nPopCount; ++i)
            {
                DestroyImmediate(trnfScrollViewContent.GetChild(nScrollViewItemCount - 1 - i).gameObject);
            }
        }
    }

    private void OnClickPortal()
    {
        int nPortalId = int.Parse(EventSystem.current.currentSelectedGameObject.transform.parent.name.Split(':')[1]);

        Portal portal = m_continent.PortalList.Find(a => a.PotalId == nPortalId);

        // Portals are targeted at their start position, with no offset.
        Vector3 destination = new Vector3(portal.StartXPosition, portal.StartYPosition, portal.StartZPosition);

        StartAutoMove(GetContinentSceneName(portal.ContinentId), destination);
    }

    public void OnPlaySound(string sSnd)
    {
        // Forwards a sound request from UI events to the host's PlaySound callback.
        PlaySound(sSnd);
    }

    private string GetContinentSceneName(int continentId)
    {
        return continentId == 0 ? "Town" : "Region_" + m_continent.ContinentId.ToString("00");
    }
    
    /// <summary>
    /// Reverses the scene-name format: "Region_03" splits into two parts and gives 3. "Town", or
    /// any name that does not split into exactly two parts, gives 0, and so does a second part that
    /// is not a number.
    /// </summary>
    private int GetContinentId(string sSceneName)
    {
        int nContinentId = 0;

        string[] strTemp = sSceneName.Split('_');
        if (strTemp.Length == 2)
        {
            int.TryParse(strTemp[1], out nContinentId);
        }

        return nContinentId;
    }

    public void UpdatePartyMemberPosition(int nAccountHeroId, Vector3 position)
    {
        // Party positions are dropped while no local map exists, for example on the continent tab.
        if (m_mapView != null)
        {            
            m_mapView.UpdatePartyMemberIcon(nAccountHeroId, position);
        }
    }
}
