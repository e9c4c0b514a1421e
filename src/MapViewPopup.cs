/*
 * Displays a scene's map image as a popup, with icons for the player, monsters, NPCs, portals,
 * link places and party members, and lets a click on a walkable pixel report a world destination.
 * Initialize must run first: it sizes the map image, picks the continent from the scene name,
 * attaches to the local player only when that continent is the character's own, builds every icon
 * and starts path drawing. Per-type dictionaries keyed by id own the icon objects, and Terminate
 * destroys them. World positions become icon positions through MapViewUtil.ToMapPosition, using
 * the shared offset, correction scale and pixels-per-unit. A pooled stack supplies the dots that
 * trace the player's NavMeshAgent path; Update refreshes and trims them on timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapViewPopup : MonoBehaviour, IMapView, IPointerClickHandler
{
    public delegate void ClickMapDelegate(string sSceneName, Vector3 destination);
    public event ClickMapDelegate OnClickMap;
    public string SceneName { get; private set; }

    /// <summary>
    /// Set to 0.5 by Initialize and passed to every ToMapPosition and ToWorldPosition call, so all
    /// icons and clicks share one conversion.
    /// </summary>
    private float m_fCorrectionScale = 1.0f;
    private float m_fPixelPerUnit = 4.0f;
    private bool m_bInitialized = false;
    private bool m_bSameContinent = false;
    /// <summary>
    /// Reference colour for a walkable map pixel; OnPointerClick accepts a pixel only if its red,
    /// green and blue each lie within 5 of these values, and alpha is not compared.
    /// </summary>
    private Color32 m_ableColor = new Color32(134, 118, 93, 154);
    private Vector2 m_mapOffset;
    private Continent m_continent = null;
    private Camera m_uiCamera;
    private Texture2D m_mapTexture;

    private PlayerControl m_playerControl = null;
    private NavMeshAgent m_playerNavAgent = null;
    private Vector3 m_playerPosition;
    private float m_playerRotationY;

    /// <summary>
    /// One icon per id per type: the Add methods create an icon only for an id that has none, and
    /// the Remove methods destroy the object and drop the key together.
    /// </summary>
    private Dictionary<long, RectTransform> m_dicMonsterIcons = new Dictionary<long, RectTransform>();
    private Dictionary<int, RectTransform> m_dicNpcIcons = new Dictionary<int, RectTransform>();
    private Dictionary<int, RectTransform> m_dicPortalIcons = new Dictionary<int, RectTransform>();
	private Dictionary<int, RectTransform> m_dicAirPortalIcons = new Dictionary<int, RectTransform>();
	private Dictionary<int, RectTransform> m_dicPartyMemverIcons = new Dictionary<int, RectTransform>();

    private RectTransform m_rtrnfMapImage = null;
    private RectTransform m_rtrnfMapOffset = null;
    private Image m_mapImageComponent = null;
    private RectTransform m_rtrnfPlayerIcon = null;
    private RectTransform m_rtrnfPlayerSightIcon = null;

    /// <summary>
    /// True while path dots are on screen; it enables the repaint and path-check timers in Update.
    /// </summary>
    private bool m_bDrawing = false;
    private float m_fPathCheckTime;
    private float m_fRepaintTime;
    private float m_fPathIconDistance;
    private List<RectTransform> m_rtrnfListPathIcons = new List<RectTransform>();
    /// <summary>
    /// Pool of hidden path dots reused between redraws, so the dots are not destroyed and recreated
    /// each time.
    /// </summary>
    private Stack<RectTransform> m_pathIconContainer = new Stack<RectTransform>();
    private int m_nMakeIconCount = 10;

    /// <summary>
    /// Does nothing until Initialize has finished and a player was loaded. The player icon is moved
    /// only when position or yaw has changed since the last frame.
    /// </summary>
    void Update()
    {
        if (m_bInitialized == false) return;

        if (m_playerControl == null) return;

        if (m_playerControl.transform.position != m_playerPosition || m_playerControl.transform.eulerAngles.y != m_playerRotationY)
        {
            UpdatePlayerIcon(m_playerControl.transform.position, m_playerControl.transform.eulerAngles.y);
            m_playerPosition = m_playerControl.transform.position;
            m_playerRotationY = m_playerControl.transform.eulerAngles.y;
        }

        // With no NavMeshAgent, path drawing is skipped entirely, since both timers below read the
        // agent.
        if (m_playerNavAgent == null) return;

        // Two independent timers: the repaint redraws the whole path (every 3 seconds once
        // started), while the path check runs every 0.2 seconds to hide passed dots and end
        // drawing.
        if (m_bDrawing == true && m_fRepaintTime < Time.time)
        {
            StartDrawPath();
        }
        if (m_bDrawing == true && m_fPathCheckTime < Time.time)
        {
            UpdatePathIcon();
        }
    }

   /// <summary>
   /// The order matters: the continent must be known before LoadPlayer runs, and icons must be
   /// built before drawing starts. m_bInitialized is set last so Update stays idle until everything
   /// exists.
   /// </summary>
   public void Initialize(string sSceneName)
    {
        SceneName = sSceneName;

        m_rtrnfMapOffset = transform.Find("Offset").GetComponent<RectTransform>();
        m_rtrnfMapImage = transform.Find("Offset/Image").GetComponent<RectTransform>();
        m_mapImageComponent = m_rtrnfMapImage.GetComponent<Image>();

        MapViewUtil.LoadMapImageSprite(m_mapImageComponent, sSceneName);
        m_mapTexture = m_mapImageComponent.sprite.texture;
        m_mapOffset = MapViewUtil.GetMapOffset(sSceneName, m_fPixelPerUnit);

        // The image is scaled separately on each axis to fill the Offset rect; for example an
        // 800x600 rect and a 1600x1200 image give a scale of (0.5, 0.5).
        m_rtrnfMapOffset.anchoredPosition = Vector2.zero;
        m_fCorrectionScale = 0.5f;
        Vector2 scale = new Vector2(m_rtrnfMapOffset.rect.width / m_rtrnfMapImage.rect.width,
            m_rtrnfMapOffset.rect.height / m_rtrnfMapImage.rect.height);

        m_rtrnfMapImage.localScale = scale;

        m_rtrnfMapImage.anchoredPosition3D = Vector3.zero;

        m_uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();

        LoadContinent();

        // The player and its NavMeshAgent are attached only when the viewed map is on the
        // character's continent; otherwise Update returns at the null player check.
        if (m_bSameContinent == true)
        {
            LoadPlayer();
        }

        InitializeIcons();
        StartDrawPath();

        m_bInitialized = true;
    }

    /// <summary>
    /// Destroys the player icon and every keyed icon, then clears m_bInitialized so Update stops.
    /// The pooled path dots are not touched here.
    /// </summary>
    public void Terminate()
    {
        RemovePlayerIcon();

        foreach (var monster in m_dicMonsterIcons)
        {
            Destroy(monster.Value.gameObject);
        }
        m_dicMonsterIcons.Clear();

        foreach (var npc in m_dicNpcIcons)
        {
            Destroy(npc.Value.gameObject);
        }
        m_dicNpcIcons.Clear();

        foreach (var portal in m_dicPortalIcons)
        {
            Destroy(portal.Value.gameObject);
        }
        m_dicPortalIcons.Clear();

		foreach(var airportal in m_dicAirPortalIcons)
		{
			Destroy(airportal.Value.gameObject);
		}
		m_dicAirPortalIcons.Clear();

		foreach(var partyMember in m_dicPartyMemverIcons)
		{
			Destroy(partyMember.Value.gameObject);
		}
		m_dicPartyMemverIcons.Clear();

		m_bInitialized = false;
    }

    /// <summary>
    /// Creates the player icon together with its "Sight" child and positions both at once. When
    /// AddIcon returns null, no sight reference is taken.
    /// </summary>
    public void AddPlayerIcon(Vector3 position, float fRotationY)
    {
        m_rtrnfPlayerIcon = MapViewUtil.AddIcon(MapViewUtil.IconType.Player, m_rtrnfMapImage);
        if (m_rtrnfPlayerIcon != null)
        {
            m_rtrnfPlayerSightIcon = m_rtrnfPlayerIcon.Find("Sight").GetComponent<RectTransform>();
            UpdatePlayerIcon(position, fRotationY);

        }
    }

    /// <summary>
    /// Creates the icon on demand, so a first update also serves as the add. The sight child's z
    /// rotation is -yaw + 180; for example a yaw of 90 gives 90 and a yaw of 0 gives 180.
    /// </summary>
    public void UpdatePlayerIcon(Vector3 position, float fRotationY)
    {
        if( m_rtrnfPlayerIcon == null )
        {
            AddPlayerIcon(position, fRotationY);
        }
        if( m_rtrnfPlayerIcon != null)
        {
            m_rtrnfPlayerIcon.anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
            m_rtrnfPlayerSightIcon.eulerAngles = new Vector3(0f, 0f, -fRotationY + 180f);
        }
    }

    public void RemovePlayerIcon()
    {
        m_rtrnfPlayerSightIcon = null;
        if (m_rtrnfPlayerIcon != null)
        {
            Destroy(m_rtrnfPlayerIcon.gameObject);
        }
    }

    /// <summary>
    /// A repeated id reuses the existing icon and only moves it. The "0000" format pads short ids,
    /// so 7 becomes "monsterIcon_0007", while 12345 stays "monsterIcon_12345".
    /// </summary>
    public void AddMonsterIcon(long lnMonsterId, Vector3 position)
    {
        if (m_dicMonsterIcons.ContainsKey(lnMonsterId) == false)
        {
            RectTransform rtrnfMonsterIcon = MapViewUtil.AddIcon(MapViewUtil.IconType.Default, m_rtrnfMapImage, 
                MapViewUtil.MonsterIconColor1, MapViewUtil.MonsterIconColor2);
            m_dicMonsterIcons.Add(lnMonsterId, rtrnfMonsterIcon);
            rtrnfMonsterIcon.name = "monsterIcon_" + lnMonsterId.ToString("0000");
        }
        UpdateMonsterIcon(lnMonsterId, position);
    }

    public void UpdateMonsterIcon(long lnMonsterId, Vector3 position)
    {
        if(m_dicMonsterIcons.ContainsKey(lnMonsterId))
        {
            m_dicMonsterIcons[lnMonsterId].anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
        }
    }

    public void RemoveMonsterIcon(long lnMonsterId)
    {
        if(m_dicMonsterIcons.ContainsKey(lnMonsterId))
        {
            Destroy(m_dicMonsterIcons[lnMonsterId].gameObject);
            m_dicMonsterIcons.Remove(lnMonsterId);
        }
    }

    /// <summary>
    /// The quest mark is the icon's "QuestMark" child Image, and it is switched on every update
    /// rather than only when the icon is created.
    /// </summary>
    public void AddNpcIcon(int nNpcId, Vector3 position, bool bVisibleQuestMark)
    {
        if(m_dicNpcIcons.ContainsKey(nNpcId) == false)
        {
            RectTransform rtrnfNpcIcon = MapViewUtil.AddIcon(MapViewUtil.IconType.Npc, m_rtrnfMapImage);
            m_dicNpcIcons.Add(nNpcId, rtrnfNpcIcon);
            rtrnfNpcIcon.name = "npcIcon_" + nNpcId.ToString("0000");
        }
        UpdateNpcIcon(nNpcId, position, bVisibleQuestMark);
    }

    public void UpdateNpcIcon(int nNpcId, Vector3 position, bool bVisibleQuestMark)
    {
        if(m_dicNpcIcons.ContainsKey(nNpcId))
        {
            m_dicNpcIcons[nNpcId].anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
            m_dicNpcIcons[nNpcId].Find("QuestMark").GetComponent<Image>().enabled = bVisibleQuestMark;
        }
    }

    public void RemoveNpcIcon(int nNpcId)
    {
        if (m_dicNpcIcons.ContainsKey(nNpcId))
        {
            Destroy(m_dicNpcIcons[nNpcId].gameObject);
            m_dicNpcIcons.Remove(nNpcId);
        }
    }

    /// <summary>
    /// The position is applied only when the icon is created; a later call with the same id leaves
    /// the existing icon where it is.
    /// </summary>
    public void AddPortalIcon(int portalId, Vector3 position)
    {
        if (m_dicPortalIcons.ContainsKey(portalId) == false)
        {
            RectTransform rtrnfPortalIcon = MapViewUtil.AddIcon(MapViewUtil.IconType.Portal, m_rtrnfMapImage);
            m_dicPortalIcons.Add(portalId, rtrnfPortalIcon);
            rtrnfPortalIcon.name = "portalIcon_" + portalId.ToString("0000");
            rtrnfPortalIcon.anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
        }
    }

    public void RemovePortalIcon(int portalId)
    {
        if (m_dicPortalIcons.ContainsKey(portalId))
        {
            Destroy(m_dicPortalIcons[portalId].gameObject);
            m_dicPortalIcons.Remove(portalId);
        }
    }

	/// <summary>
	/// Same rules as AddPortalIcon, but kept in a separate dictionary, so a link place and a portal
	/// may share an id.
	/// </summary>
	public void AddAirPortalIcon(int portalId, Vector3 position)
	{
		if (m_dicAirPortalIcons.ContainsKey(portalId) == false)
		{
			RectTransform rtrnfPortalIcon = MapViewUtil.AddIcon(MapViewUtil.IconType.AirPortal, m_rtrnfMapImage);
			m_dicAirPortalIcons.Add(portalId, rtrnfPortalIcon);
			rtrnfPortalIcon.name = "airPortalIcon_" + portalId.ToString("0000");
			rtrnfPortalIcon.anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
		}
	}

	public void RemoveAirPortalIcon(int portalId)
	{
		if (m_dicAirPortalIcons.ContainsKey(portalId))
		{
			Destroy(m_dicAirPortalIcons[portalId].gameObject);
			m_dicAirPortalIcons.Remove(portalId);
		}
	}

	/// <summary>
	/// Sets the position on creation and again through UpdatePartyMemberIcon, so repeated calls
	/// move an existing icon.
	/// </summary>
	public void AddPartyMemberIcon(int nAccountHeroId, Vector3 position)
	{
		if (m_dicPartyMemverIcons.ContainsKey(nAccountHeroId) == false)
		{
			RectTransform rtrnfPortalIcon = MapViewUtil.AddIcon(MapViewUtil.IconType.PartyMember, m_rtrnfMapImage);
			m_dicPartyMemverIcons.Add(nAccountHeroId, rtrnfPortalIcon);
			rtrnfPortalIcon.name = "partyMemberIcon_" + nAccountHeroId.ToString("0000");
			rtrnfPortalIcon.anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
		}
		UpdatePartyMemberIcon(nAccountHeroId, position);
	}

	public void UpdatePartyMemberIcon(int nAccountHeroId, Vector3 position)
	{
		Debug.Log("Popup에서 Update PartyMember Position");
		if (m_dicPartyMemverIcons.ContainsKey(nAccountHeroId))
		{
			m_dicPartyMemverIcons[nAccountHeroId].anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
		}
	}

	public void RemovePartyMemberIcon(int nAccountHeroId)
	{
		if (m_dicPartyMemverIcons.ContainsKey(nAccountHeroId))
		{
			Destroy(m_dicPartyMemverIcons[nAccountHeroId].gameObject);
			m_dicPartyMemverIcons.Remove(nAccountHeroId);
		}
	}

	/// <summary>
	/// Removes icons only for ids in the current party list; an icon whose member is no longer in
	/// that list stays. It reads MyParty without checking it for null.
	/// </summary>
	public void AllRemovePartyMemberIcon()
	{
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Count; i++)
		{
			int nAccountHeroId = Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList[i].AccountHeroId;
			if (m_dicPartyMemverIcons.ContainsKey(nAccountHeroId))
			{
				Destroy(m_dicPartyMemverIcons[nAccountHeroId].gameObject);
				m_dicPartyMemverIcons.Remove(nAccountHeroId);
			}
		}
	}

	/// <summary>
	/// Converts the click into the map image's local space, then into a world position, then back
	/// into map space to find the texture pixel. The pixel is the map position shifted from the
	/// centre to the bottom-left origin, so with a 1024-wide texture a map x of -12.3 becomes
	/// round(499.7) = 500.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
    {
        Vector2 localPoint = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_rtrnfMapImage, eventData.position, m_uiCamera, out localPoint);
        Vector3 worldPos = MapViewUtil.ToWorldPosition(localPoint, m_mapOffset, 0.0f, m_fCorrectionScale, m_fPixelPerUnit);

        if(m_mapTexture == null)
        {
            m_mapTexture = m_mapImageComponent.sprite.texture;
        }

        Vector2 mapPos = MapViewUtil.ToMapPosition(worldPos, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
        int x = Mathf.RoundToInt(mapPos.x + m_mapTexture.width * 0.5f );
        int y = Mathf.RoundToInt(mapPos.y + m_mapTexture.height * 0.5f);

        Color32 color = m_mapTexture.GetPixel(x, y);
        // Each channel must be within ±5 of m_ableColor: a red of 137 passes (129 to 139), a red
        // of 140 rejects the click, and no event is raised.
        if(color.r > m_ableColor.r + 5 || color.r < m_ableColor.r - 5 || 
            color.g > m_ableColor.g + 5 || color.g < m_ableColor.g - 5 || 
            color.b > m_ableColor.b + 5 || color.b < m_ableColor.b - 5)
        {
            return;
        }


        if (OnClickMap != null)
        {
            OnClickMap(SceneName, worldPos);
        }

        // Redraws the path 0.1 seconds later instead of waiting for the usual three-second
        // repaint.
        m_bDrawing = true;
        m_fRepaintTime = Time.time + 0.1f;
    }

    private void LoadPlayer()
    {
        if (InGameController.Inst == null) return;

        m_playerControl = InGameController.Inst.FindPlayer().playerControl;
        m_playerNavAgent = m_playerControl.GetComponent<NavMeshAgent>();

        AddPlayerIcon(m_playerControl.transform.position, m_playerControl.transform.eulerAngles.y);
    }

    /// <summary>
    /// A scene name with exactly two '_'-separated parts, whose first part is not "flydg", has its
    /// second part parsed as the continent id; for example "x_3" looks up continent 3. A failed
    /// parse leaves the id at 0. "Town" maps to continent 0. Any other name, or an id with no
    /// match, leaves m_continent null, and the map is then treated as the same continent.
    /// </summary>
    private void LoadContinent()
    {
        int nContinentId = 0;
        string[] splitSceneName = SceneName.Split('_');

   
        m_continent = null;
        if (splitSceneName.Length == 2 && splitSceneName[0] != "flydg")
        {
            int.TryParse(splitSceneName[1], out nContinentId);
            m_continent = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);
        }
        else if (SceneName == "Town")
        {
            m_continent = Config.instance.ContinentList.Find(a => a.ContinentId == 0);
        }

        if (m_continent != null)
        {
            if (m_continent.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId)
            {
                m_bSameContinent = true;
            }
        }
        else
        {
            m_bSameContinent = true;
        }

    }

    /// <summary>
    /// Builds icons only when a continent was found. Monsters are limited to entries with Type 1,
    /// and each label is written into the icon's "Text" child.
    /// </summary>
    private void InitializeIcons()
    {
        if (m_continent != null)
        {
            // 몬스터
            List<ContinentMonster> listMonster = m_continent.ContinentMonsterList.FindAll(a => a.Type == 1);

            for (int i = 0; i < listMonster.Count; i++)
            {
                AddMonsterIcon(listMonster[i].MonsterCharacterId, new Vector3(listMonster[i].XPosition, listMonster[i].YPosition, listMonster[i].ZPosition));
                if (m_dicMonsterIcons[listMonster[i].MonsterCharacterId] != null)
                {
                    m_dicMonsterIcons[listMonster[i].MonsterCharacterId].Find("Text").GetComponent<Text>().text = listMonster[i].Name;
                }
            }

            // NPC
            int npcId = 0;
            // With no main quest, -1 becomes the id compared against, and only an NPC whose id
            // equals the quest's CompleteNpcId shows its quest mark.
            if (Config.instance.SelectedPlayCharacter.MainQuest != null)
            {
                npcId = Config.instance.SelectedPlayCharacter.MainQuest.CompleteNpcId;
            }
            else
            {
                npcId = -1;
            }

            List<Npc> listNpc = m_continent.NpcList;
            for (int i = 0; i < listNpc.Count; i++)
            {
                AddNpcIcon(listNpc[i].NpcId, new Vector3(listNpc[i].XPosition, listNpc[i].YPosition, listNpc[i].ZPosition), listNpc[i].NpcId == npcId);
            }
            // Portal
            List<Portal> listPortal = m_continent.PortalList;
            for (int i = 0; i < listPortal.Count; i++)
            {
                AddPortalIcon(listPortal[i].PotalId, new Vector3(listPortal[i].StartXPosition, listPortal[i].StartYPosition, listPortal[i].StartZPosition));
                if(m_dicPortalIcons[listPortal[i].PotalId] != null)
                {
                    m_dicPortalIcons[listPortal[i].PotalId].Find("Text").GetComponent<Text>().text = listPortal[i].Name;
                }
            }

			//공항
			List<LinkPlace> linkPlaceList = Config.instance.LinkPlaceList;
			// Link places come from a global list and are filtered down to those on this
			// continent.
			for(int i = 0; i < linkPlaceList.Count; i ++)
			{
				if(linkPlaceList[i].ContinentId != m_continent.ContinentId) continue;

				AddAirPortalIcon(linkPlaceList[i].PlaceId, new Vector3(linkPlaceList[i].XPosition, linkPlaceList[i].YPosition, linkPlaceList[i].ZPosition));
				if(m_dicAirPortalIcons[linkPlaceList[i].PlaceId] != null)
				{
					m_dicAirPortalIcons[linkPlaceList[i].PlaceId].Find("Text").GetComponent<Text>().text = linkPlaceList[i].Name;
				}
			}

			//파티원
			if (Config.instance.SelectedPlayCharacter.MyParty != null)
            {
            List<PartyMember> listPartyMembers = Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList;
            for (int i = 0; i < listPartyMembers.Count; i++)
            {
                // The character's own entry is skipped, as are members not marked IsSamePlace.
                if (listPartyMembers[i].AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId) continue;
                if (listPartyMembers[i].IsSamePlace == false) continue;

					AddPartyMemberIcon(listPartyMembers[i].AccountHeroId, listPartyMembers[i].position);
					if (m_dicPartyMemverIcons.ContainsKey(listPartyMembers[i].AccountHeroId))
					{
						m_dicPartyMemverIcons[listPartyMembers[i].AccountHeroId].Find("Text").GetComponent<Text>().text = listPartyMembers[i].Name;
					}
				}
            }
        }
    }

    #region draw path
    /// <summary>
    /// Does nothing off the character's continent. It pushes the next repaint 3 seconds ahead and
    /// the next path check 0.2 seconds ahead, then starts a coroutine that waits for the agent to
    /// have a path.
    /// </summary>
    public void StartDrawPath()
    {
        if (m_bSameContinent == false) return;

        m_fRepaintTime = Time.time + 3.0f;
        m_fPathCheckTime = Time.time + 0.2f;

        StartCoroutine(DrawPath());
    }

    /// <summary>
    /// Hides every visible dot lying within one dot spacing of the player icon, so the trail
    /// shrinks as the player walks. Drawing stops and all dots return to the pool once the agent is
    /// within stoppingDistance + 1 of the end of its path.
    /// </summary>
    private void UpdatePathIcon()
    {
        for (int i = 0; i < m_rtrnfListPathIcons.Count; i++)
        {
            if (m_rtrnfListPathIcons[i].gameObject.activeSelf == true && Vector3.Distance(m_rtrnfListPathIcons[i].anchoredPosition, m_rtrnfPlayerIcon.anchoredPosition) < m_fPathIconDistance)
            {
                m_rtrnfListPathIcons[i].gameObject.SetActive(false);
            }
        }

        if (m_playerNavAgent.hasPath == true && m_playerNavAgent.remainingDistance < m_playerNavAgent.stoppingDistance + 1.0f)
        {
            m_bDrawing = false;
            ClearAllPathIcons();
        }

        m_fPathCheckTime = Time.time + 0.2f;
    }

    /// <summary>
    /// The dots are drawn only after the agent reports a path. Each corner-to-corner segment is
    /// filled with dots spaced m_fPathIconDistance apart in map units.
    /// </summary>
    private IEnumerator DrawPath()
    {
        yield return new WaitUntil(() => m_playerNavAgent.hasPath == true);

        Vector3[] corners = m_playerNavAgent.path.corners;
        corners = ConvertPathCorners(corners);

        // The spacing is tied to the image scale so it stays constant on screen; at a scale of 0.5
        // it is 40 map units.
        m_fPathIconDistance = 20.0f / m_rtrnfMapImage.localScale.x;

        ClearAllPathIcons();

        for (int i = 1; i < corners.Length; ++i)
        {
            Vector2 startPos = corners[i - 1];
            Vector2 endPos = corners[i];

            float t = 0.0f;
            float distance = Vector3.Distance(startPos, endPos);
            // For example a 100-unit segment with 40-unit spacing gives an increment of 0.4,
            // placing dots at t = 0, 0.4 and 0.8. A zero-length segment yields an infinite
            // increment, so it gets exactly one dot.
            float increament = m_fPathIconDistance / distance;

            t = 0.0f;
            while (t < 1.0f)
            {
                m_rtrnfListPathIcons.Add(PopPathIcon(Vector2.Lerp(startPos, endPos, t)));
                t += increament;
            }
        }
        m_bDrawing = true;
    }

    /// <summary>
    /// Returns a new array of map positions and leaves the agent's corner array unchanged. Each 2D
    /// result is stored with z = 0, and DrawPath reads the corners back as Vector2.
    /// </summary>
    private Vector3[] ConvertPathCorners(Vector3[] corners)
    {
        Vector3[] mapCorners = new Vector3[corners.Length];
        for (int i = 0; i < corners.Length; ++i)
        {
            mapCorners[i] = MapViewUtil.ToMapPosition(corners[i], m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
        }

        return mapCorners;
    }

    /// <summary>
    /// Every listed dot goes back to the pool hidden before the list is emptied, so no dot is both
    /// listed and pooled.
    /// </summary>
    private void ClearAllPathIcons()
    {
        for (int i = 0; i < m_rtrnfListPathIcons.Count; ++i)
        {
            PushPathIcon(m_rtrnfListPathIcons[i]);
        }
        m_rtrnfListPathIcons.Clear();
    }

    private void PushPathIcon(RectTransform icon)
    {
        icon.gameObject.SetActive(false);
        m_pathIconContainer.Push(icon);
    }

    /// <summary>
    /// When the pool is empty it is refilled with m_nMakeIconCount hidden dots (10) before one is
    /// taken. The dot is activated and then placed.
    /// </summary>
    private RectTransform PopPathIcon(Vector2 anchoredPostiion)
    {
        if (m_pathIconContainer.Count <= 0)
        {
            for (int i = 0; i < m_nMakeIconCount; ++i)
            {
                RectTransform newIcon = AddPathIcon();
                newIcon.gameObject.SetActive(false);
                m_pathIconContainer.Push(newIcon);
            }
        }

        RectTransform rtrnfIcon = m_pathIconContainer.Pop();

		rtrnfIcon.gameObject.SetActive(true);
        rtrnfIcon.anchoredPosition = anchoredPostiion;

        return rtrnfIcon;
    }

    /// <summary>
    /// Moving the dot to sibling index 0 makes it render first, beneath the other icons under the
    /// map image.
    /// </summary>
    private RectTransform AddPathIcon()
    {
        RectTransform icon = MapViewUtil.AddIcon(MapViewUtil.IconType.Path, m_rtrnfMapImage);
        icon.SetSiblingIndex(0);
        return icon;
    }
    #endregion
}
