/*
 * Shows a minimap HUD in which the player icon stays at the HUD centre. The map image slides under
 * the player, and each LateUpdate the whole HUD turns with the main camera's CameraControl angle.
 * Initialize must run before any icon call: it finds the Offset and Offset/Image children, loads
 * the sprite, scales the image, computes the offset and then places portal icons from tagged scene
 * objects. Monster, NPC, portal, air portal and party icons are children of the map image, kept in
 * per-kind dictionaries by id and positioned through MapViewUtil.ToMapPosition. The player icon is
 * a child of the HUD itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapViewHUD : MonoBehaviour , IMapView
{
    #region MapView Common
    /// <summary>
    /// Map Offset 계산.
    /// </summary>
    private Vector2 m_mapOffset = Vector2.zero;

    public string SceneName
    {
        get;
        private set;
    }

    /// <summary>
    /// Also drives how far the map image slides under the player: a player at x = 10 gives a map
    /// image x of -40 pixels.
    /// </summary>
    private float m_fPixelPerUnit = 4.0f; // 1 Unity(meter) = 4 Pixel(is default)
    /// <summary>
    /// Read lazily from Camera.main in UpdateCameraRotation, so the HUD does not turn until a main
    /// camera carrying CameraControl exists.
    /// </summary>
    private CameraControl m_cameraControl = null;
    /// <summary>
    /// Inverse of the map image's x scale; Initialize sets that scale to 2, so this becomes 0.5.
    /// </summary>
    private float m_fCorrectionScale = 1.0f;
    #endregion
    /// <summary>
    /// Set true at the end of Initialize and false in Terminate.
    /// </summary>
    private bool m_bInitialized = false;
    private RectTransform m_rtrnfMapImage = null;
    private RectTransform m_rtrnfMapOffset = null;
    private Image m_mapImageComponent = null;
    private RectTransform m_rtrnfPlayerIcon = null;
    private RectTransform m_rtrnfPlayerSightIcon = null;
    /// <summary>
    /// Each dictionary holds at most one icon per id, because every Add method checks ContainsKey
    /// before creating.
    /// </summary>
    private Dictionary<long, RectTransform> m_dicMonsterIcons = new Dictionary<long, RectTransform>();
    private Dictionary<int, RectTransform> m_dicNpcIcons = new Dictionary<int, RectTransform>();
    private Dictionary<int, RectTransform> m_dicPortalIcons = new Dictionary<int, RectTransform>();
    private Dictionary<int, RectTransform> m_dicAirPortalIcons = new Dictionary<int, RectTransform>();
    private Dictionary<int, RectTransform> m_dicPartyMemberIcons = new Dictionary<int, RectTransform>();
    public void Initialize(string sSceneName)
    {
        this.SceneName = sSceneName;

        m_rtrnfMapOffset = transform.Find("Offset").GetComponent<RectTransform>();
        m_rtrnfMapImage = transform.Find("Offset/Image").GetComponent<RectTransform>();
        m_mapImageComponent = m_rtrnfMapImage.GetComponent<Image>();
        MapViewUtil.LoadMapImageSprite(m_mapImageComponent, sSceneName);

        // The scale must be set before the correction is derived from it: a scale of 2 yields 1 /
        // 2 = 0.5.
        m_rtrnfMapImage.localScale = Vector3.one * 2;
        m_fCorrectionScale = 1.0f / m_rtrnfMapImage.localScale.x;

        // The offset and correction must be ready before the portal loops below, because
        // AddPortalIcon and AddAirPortalIcon place icons with them.
        m_mapOffset = MapViewUtil.GetMapOffset(sSceneName, m_fPixelPerUnit);
        m_rtrnfMapOffset.anchoredPosition = m_mapOffset;

        // Add Portals.
        GameObject[] portals = GameObject.FindGameObjectsWithTag("Portal");
        for (int i = 0; i < portals.Length; ++i)
        {
            // A name such as "Portal:12" splits into two parts and adds portal id 12. Names with
            // no colon or with extra colons are skipped, and a non-numeric second part makes
            // int.Parse throw FormatException.
            string[] names = portals[i].name.Split(':');
            if (names.Length == 2)
            {
                int nWorldMapId = int.Parse(names[1]);
                AddPortalIcon(nWorldMapId, portals[i].transform.position);
            }
        }

        GameObject[] airportals = GameObject.FindGameObjectsWithTag("AirPortal");
        for(int i=0; i<airportals.Length; ++i)
        {
            string[] names = airportals[i].name.Split(':');
            if(names.Length == 2)
            {
                int nWorldMapId = int.Parse(names[1]);
                AddAirPortalIcon(nWorldMapId, airportals[i].transform.position);
            }
        }
        m_bInitialized = true;
    }

    /// <summary>
    /// Destroys the player, monster, NPC, portal and air portal icons and empties their
    /// dictionaries; party member icons are handled by AllRemovePartyMemberIcon instead. Destroy is
    /// deferred, so calling it inside the foreach does not change the dictionary being enumerated,
    /// and Clear runs afterwards.
    /// </summary>
    public void Terminate()
    {
        RemovePlayerIcon();

        foreach (KeyValuePair<long, RectTransform> item in m_dicMonsterIcons)
        {
            GameObject.Destroy(item.Value.gameObject);
        }
        m_dicMonsterIcons.Clear();

        foreach (KeyValuePair<int, RectTransform> item in m_dicNpcIcons)
        {
            GameObject.Destroy(item.Value.gameObject);
        }
        m_dicNpcIcons.Clear();

        foreach (KeyValuePair<int, RectTransform> item in m_dicPortalIcons)
        {
            GameObject.Destroy(item.Value.gameObject);
        }
        m_dicPortalIcons.Clear();

        foreach (KeyValuePair<int, RectTransform> item in m_dicAirPortalIcons)
        {
            GameObject.Destroy(item.Value.gameObject);
        }
        m_dicAirPortalIcons.Clear();

        m_bInitialized = false;
    }

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so the rotation uses this frame's camera
    /// angle.
    /// </summary>
    void LateUpdate()
    {
        UpdateCameraRotation();
    }

    public void UpdateCameraRotation()
    {
        if (Camera.main != null && m_cameraControl == null)
            m_cameraControl = Camera.main.GetComponent<CameraControl>();

        if (m_cameraControl != null)
        {
            // The HUD turns with the camera plus half a turn: a camera angle of 30 gives a z
            // rotation of 210.
            this.transform.localEulerAngles = new UnityEngine.Vector3(0, 0, m_cameraControl.Angle + 180);

            if (m_dicNpcIcons != null && m_dicNpcIcons.Count > 0)
            {
                Dictionary<int, RectTransform>.Enumerator enumerator = m_dicNpcIcons.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // A world rotation of zero cancels the HUD's turn, so NPC and monster icons
                    // stay upright on screen while portal and party icons turn with the map.
                    enumerator.Current.Value.eulerAngles = Vector3.zero;
                }
            }

            if (m_dicMonsterIcons != null && m_dicMonsterIcons.Count > 0)
            {
                Dictionary<long, RectTransform>.Enumerator enumerator = m_dicMonsterIcons.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Value.eulerAngles = Vector3.zero;
                }
            }
        }
    }

    #region Player
    /// <summary>
    /// The icon is parented to the HUD, not to the map image, so it stays fixed while the map
    /// slides. Its prefab needs a "Sight" child, or Find returns null and GetComponent throws.
    /// </summary>
    public void AddPlayerIcon(Vector3 position, float fRotationY)
    {
        m_rtrnfPlayerIcon = MapViewUtil.AddIcon(MapViewUtil.IconType.Player, this.transform);
        if (m_rtrnfPlayerIcon != null)
        {
            m_rtrnfPlayerSightIcon = m_rtrnfPlayerIcon.Find("Sight").GetComponent<RectTransform>();
            UpdatePlayerIcon(position, fRotationY);
        }
    }

    /// <summary>
    /// Creates the icon on first use. AddPlayerIcon calls back into this method only when creation
    /// succeeded, so the mutual calls end after one round; if AddIcon returns null, both methods
    /// then do nothing.
    /// </summary>
    public void UpdatePlayerIcon(Vector3 position, float fRotationY)
    {
        if (m_rtrnfPlayerIcon == null)
            AddPlayerIcon(position, fRotationY);

        if (m_rtrnfPlayerIcon != null)
        {
            // The world z axis maps to the map's vertical axis. With 4 pixels per unit, a player
            // at x = 10, z = -5 puts the image at (-40, 20), which brings that spot under the
            // fixed player icon.
            m_rtrnfMapImage.anchoredPosition = new Vector2(position.x * -m_fPixelPerUnit, position.z * -m_fPixelPerUnit); // Player Position
            // The world rotation cancels the HUD's own turn. With a camera angle of 30 the HUD z
            // is 210, and a player yaw of 30 gives -30 + 210 - 180 = 0, so the sight points
            // straight up.
            m_rtrnfPlayerSightIcon.eulerAngles = new Vector3(0, 0, (-fRotationY) + this.transform.localEulerAngles.z - 180);// Player rotation. this rotation is fixed(isn't rotated)!
        }
    }

    /// <summary>
    /// The icon field is left set. Once Unity destroys the object at frame end, its overloaded null
    /// check reports null, so a later UpdatePlayerIcon builds a new icon.
    /// </summary>
    public void RemovePlayerIcon()
    {
        if (m_rtrnfPlayerIcon != null)
            GameObject.Destroy(m_rtrnfPlayerIcon.gameObject);
        m_rtrnfPlayerSightIcon = null;
    }
    #endregion

    #region Monster
    /// <summary>
    /// Monster icons use the Default icon with the two monster colours. The name pads the id to
    /// four digits, so id 7 becomes "monsterIcon_0007". Calling this again for an existing id only
    /// moves that icon.
    /// </summary>
    public void AddMonsterIcon(long lnMonsterId, Vector3 position)
    {
        if (!m_dicMonsterIcons.ContainsKey(lnMonsterId))
        {
            RectTransform child = MapViewUtil.AddIcon(MapViewUtil.IconType.Default, m_rtrnfMapImage, MapViewUtil.MonsterIconColor1, MapViewUtil.MonsterIconColor2);
            m_dicMonsterIcons.Add(lnMonsterId, child);
            child.name = "monsterIcon_" + lnMonsterId.ToString("0000");
        }

        UpdateMonsterIcon(lnMonsterId, position);
    }

    /// <summary>
    /// Ids without an icon are ignored, so calling this before AddMonsterIcon does nothing.
    /// </summary>
    public void UpdateMonsterIcon(long lnMonsterId, Vector3 position)
    {
        if (m_dicMonsterIcons.ContainsKey(lnMonsterId))
        {
            m_dicMonsterIcons[lnMonsterId].anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
        }
    }

    public void RemoveMonsterIcon(long lnMonsterId)
    {
        if (m_dicMonsterIcons.ContainsKey(lnMonsterId))
        {
            GameObject.Destroy(m_dicMonsterIcons[lnMonsterId].gameObject);
            m_dicMonsterIcons.Remove(lnMonsterId);
        }
    }
    #endregion

    #region Npc
    public void AddNpcIcon(int nNpcId, Vector3 position, bool bVisibleQuestMark)
    {
        if (!m_dicNpcIcons.ContainsKey(nNpcId))
        {
            RectTransform child = MapViewUtil.AddIcon(MapViewUtil.IconType.Npc, m_rtrnfMapImage);
            m_dicNpcIcons.Add(nNpcId, child);
            child.name = "npcIcon_" + nNpcId.ToString("0000");
        }

        UpdateNpcIcon(nNpcId, position, bVisibleQuestMark);
    }

    public void UpdateNpcIcon(int nNpcId, Vector3 position, bool bVisibleQuestMark)
    {
        if (m_dicNpcIcons.ContainsKey(nNpcId))
        {
            m_dicNpcIcons[nNpcId].anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
            // The NPC icon prefab needs a "QuestMark" child holding an Image, or this line throws.
            m_dicNpcIcons[nNpcId].Find("QuestMark").GetComponent<Image>().enabled = bVisibleQuestMark;
        }
    }

    public void RemoveNpcIcon(int nNpcId)
    {
        if (m_dicNpcIcons.ContainsKey(nNpcId))
        {
            GameObject.Destroy(m_dicNpcIcons[nNpcId].gameObject);
            m_dicNpcIcons.Remove(nNpcId);
        }
    }
    #endregion

    #region Portal
    /// <summary>
    /// A portal's position is set only when its icon is created; adding the same id again keeps the
    /// first position.
    /// </summary>
    public void AddPortalIcon(int portalId, Vector3 position)
    {
        if (!m_dicPortalIcons.ContainsKey(portalId) )
        {
            RectTransform child = MapViewUtil.AddIcon(MapViewUtil.IconType.Portal, m_rtrnfMapImage);
            m_dicPortalIcons.Add(portalId, child);
            child.name = "portalIcon_" + portalId.ToString("0000");
            child.anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
        }
    }

    public void RemovePortalIcon(int portalId)
    {
        if (m_dicPortalIcons.ContainsKey(portalId))
        {
            GameObject.Destroy(m_dicPortalIcons[portalId].gameObject);
            m_dicPortalIcons.Remove(portalId);
        }
    }
    #endregion

    #region AirPortal
    public void AddAirPortalIcon(int portalId, Vector3 position)
    {
        if (!m_dicAirPortalIcons.ContainsKey(portalId))
        {
            RectTransform child = MapViewUtil.AddIcon(MapViewUtil.IconType.AirPortal, m_rtrnfMapImage);
            m_dicAirPortalIcons.Add(portalId, child);
            child.name = "airPortalIcon_" + portalId.ToString("0000");
            child.anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
        }
    }
    public void RemoveAirPortalIcon(int portalId)
    {
        if (m_dicAirPortalIcons.ContainsKey(portalId))
        {
            GameObject.Destroy(m_dicAirPortalIcons[portalId].gameObject);
            m_dicAirPortalIcons.Remove(portalId);
        }
    }
    #endregion

    #region party member
    /// <summary>
    /// Follows the monster pattern: create once per id, then always reposition.
    /// </summary>
    public void AddPartyMemberIcon(int nAccountHeroId, Vector3 position)
    {
        if (!m_dicPartyMemberIcons.ContainsKey(nAccountHeroId))
        {
            RectTransform child = MapViewUtil.AddIcon(MapViewUtil.IconType.PartyMember, m_rtrnfMapImage);
            m_dicPartyMemberIcons.Add(nAccountHeroId, child);
            child.name = "partyMemberIcon_" + nAccountHeroId.ToString("0000");
        }

        UpdatePartyMemberIcon(nAccountHeroId, position);
    }

    public void UpdatePartyMemberIcon(int nAccountHeroId, Vector3 position)
    {
        if (m_dicPartyMemberIcons.ContainsKey(nAccountHeroId))
        {
            m_dicPartyMemberIcons[nAccountHeroId].anchoredPosition = MapViewUtil.ToMapPosition(position, m_mapOffset, m_fCorrectionScale, m_fPixelPerUnit);
        }
    }

    public void RemovePartyMemberIcon(int nAccountHeroId)
    {
        if (m_dicPartyMemberIcons.ContainsKey(nAccountHeroId))
        {
            GameObject.Destroy(m_dicPartyMemberIcons[nAccountHeroId].gameObject);
            m_dicPartyMemberIcons.Remove(nAccountHeroId);
        }
    }

    /// <summary>
    /// Walks the current party list in Config and removes the icons of listed members only; icons
    /// for ids no longer in that list stay in the dictionary.
    /// </summary>
    public void AllRemovePartyMemberIcon()
    {
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Count; ++i)
        {
            int accountheroid = Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList[i].AccountHeroId;
            if (m_dicPartyMemberIcons.ContainsKey(accountheroid))
            {
                GameObject.Destroy(m_dicPartyMemberIcons[accountheroid].gameObject);
                m_dicPartyMemberIcons.Remove(accountheroid);
            }
        }
    }
    #endregion
}
