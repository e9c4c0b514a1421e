/*
 * Converts positions between the 3D world's ground plane and pixel positions on a 2D map image,
 * choosing a per-scene pixel offset, and builds map icons from prefabs in the "gui_map" bundle.
 * GetMapOffset supplies the offset that ToMapPosition subtracts and ToWorldPosition adds back.
 * AddIcon instantiates an icon and fits it under a parent. Each icon prefab is loaded on its first
 * request and then reused.
 */
using UnityEngine;
using UnityEngine.UI;

public static class MapViewUtil
{
	public enum IconType
	{
		Default, Player, Npc, Portal, AirPortal, Path, PartyMember
	}

	/// <summary>
	/// Each prefab stays null until InstantiateIcon first asks for that icon type, then serves
	/// every later instance of that type.
	/// </summary>
	static RectTransform MapIconPrefab;
	static RectTransform PlayerIconPrefab;
	static RectTransform NpcIconPrefab;
	static RectTransform PortalIconPrefab;
	static RectTransform AirPortalIconPrefab;
	static RectTransform PathIconPrefab;
	static RectTransform PartyMemberIconPrefab;

	/// <summary>
	/// Indexed by the continent number parsed from a "Region" scene name, with index 0 used only
	/// for the "Town" scene. Values are in world units and are multiplied by pixels per unit, so
	/// "Region_3" with 4 pixels per unit gives (225,193)*4 = (900,772).
	/// </summary>
	static readonly Vector2[] m_continentOffsets = new Vector2[]
	{
		new Vector2(8f,  10f),
		new Vector2(290f, 290f),
		new Vector2(244f, 244f),
		new Vector2(225f, 193f),
		new Vector2(240f, 240f),
		new Vector2(250f, 233f),
		new Vector2(250f, 248f),
		new Vector2(83f,  -2f),
		new Vector2(2f , 2f)
	};

	public static readonly Color MonsterIconColor1 = new Color32(255, 176, 5, 255);
	public static readonly Color MonsterIconColor2 = new Color32(255, 0, 0, 255);

	public static Vector2 GetMapOffset(string sSceneName, float fPixelPerUnit)
	{
		// Region scene names are read as text, an underscore, then the continent number in the
		// second part.
		string[] sSplit = sSceneName.Split('_');
		int nContinentNumber = 0;
		if (sSceneName.Contains("Region"))
		{
			// If parsing fails the number stays 0, which fails the range test, so the method falls
			// through to Vector2.zero. Numbers of 9 or more do the same.
			int.TryParse(sSplit[1], out nContinentNumber);
			if (nContinentNumber > 0 && nContinentNumber < m_continentOffsets.Length)
				return m_continentOffsets[nContinentNumber] * fPixelPerUnit;
		}
		else
		{
			if (sSceneName.Equals("Town"))
				return m_continentOffsets[0] * fPixelPerUnit;
			else
			{
				// Any other scene takes its offset from a scene object named "MapImage_Offset":
				// its world x and z times pixels per unit, unscaled. A position of (10,0,20) at 4
				// pixels per unit gives (40,80).
				GameObject mapImageOffset = GameObject.Find ("MapImage_Offset");
				if (mapImageOffset != null)
					return ToMapPosition (mapImageOffset.transform.position, Vector2.zero, 1f, fPixelPerUnit);
			}
		}

		return Vector2.zero;
	}

	public static void LoadMapImageSprite (Image imageComponent, string sSceneName)
	{
		imageComponent.sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_map", "MapImage_" + sSceneName);
		imageComponent.SetNativeSize ();
	}

	/// <summary>
	/// The Vector2 overload maps x to x and y to y. The result is pixels minus offset, then scaled:
	/// (10,5) with offset (8,10), scale 1 and 4 pixels per unit gives (32,10).
	/// </summary>
	public static Vector2 ToMapPosition (Vector2 originalPosition, Vector2 mapOffset, float fCorrectionScale = 1f, float fPixelPerUnit = 4)
	{
		return (originalPosition * fPixelPerUnit - mapOffset) * fCorrectionScale;
	}

	/// <summary>
	/// World x maps to map x and world z maps to map y; world height is dropped.
	/// </summary>
	public static Vector2 ToMapPosition (Vector3 originalPosition, Vector2 mapOffset, float fCorrectionScale = 1f, float fPixelPerUnit = 4)
	{
		return new Vector2 ((originalPosition.x * fPixelPerUnit - mapOffset.x) * fCorrectionScale, (originalPosition.z * fPixelPerUnit - mapOffset.y) * fCorrectionScale);
	}

	/// <summary>
	/// Inverts the Vector3 ToMapPosition. The height is passed in because the map keeps none. A
	/// zero scale or zero pixels per unit divides by zero.
	/// </summary>
	public static Vector3 ToWorldPosition (Vector2 mapPosition, Vector2 mapOffset, float fHeight, float fCorrectionScale = 1f, float fPixelPerUnit = 4)
	{
		return new Vector3 ((mapPosition.x / fCorrectionScale + mapOffset.x) / fPixelPerUnit, fHeight, (mapPosition.y / fCorrectionScale + mapOffset.y) / fPixelPerUnit);
	}

	/// <summary>
	/// A type not matched by any case returns null.
	/// </summary>
	static RectTransform InstantiateIcon (IconType type)
	{
		RectTransform instance = null;
		switch (type)
		{
		case IconType.Default:
			if (MapIconPrefab == null)
				MapIconPrefab = Config.instance.LoadBundleAsset<GameObject> ("gui_map", "MapIcon").GetComponent<RectTransform> ();
			instance = Object.Instantiate<RectTransform> (MapIconPrefab);
			break;
		
		case IconType.Player:
			if (PlayerIconPrefab == null)
				PlayerIconPrefab = Config.instance.LoadBundleAsset<GameObject> ("gui_map", "PlayerIcon").GetComponent<RectTransform> ();
			instance = Object.Instantiate<RectTransform> (PlayerIconPrefab);
			break;
		
		case IconType.Npc:
			if (NpcIconPrefab == null)
				NpcIconPrefab = Config.instance.LoadBundleAsset<GameObject> ("gui_map", "NpcIcon").GetComponent<RectTransform> ();
			instance = Object.Instantiate<RectTransform> (NpcIconPrefab);
			break;
		
		case IconType.Portal:
			if (PortalIconPrefab == null)
				PortalIconPrefab = Config.instance.LoadBundleAsset<GameObject> ("gui_map", "PortalIcon").GetComponent<RectTransform> ();
			instance = Object.Instantiate<RectTransform> (PortalIconPrefab);
			break;
		
		case IconType.AirPortal:
			if (AirPortalIconPrefab == null)
				AirPortalIconPrefab = Config.instance.LoadBundleAsset<GameObject> ("gui_map", "PortalAirIcon").GetComponent<RectTransform> ();
			instance = Object.Instantiate<RectTransform> (AirPortalIconPrefab);
			break;
		
		case IconType.Path:
			if (PathIconPrefab == null)
				PathIconPrefab = Config.instance.LoadBundleAsset<GameObject> ("gui_map", "PathIcon").GetComponent<RectTransform> ();
			instance = Object.Instantiate<RectTransform> (PathIconPrefab);
			break;
		
		case IconType.PartyMember:
			if (PartyMemberIconPrefab == null)
				PartyMemberIconPrefab = Config.instance.LoadBundleAsset<GameObject> ("gui_map", "PartyMemberIcon").GetComponent<RectTransform> ();
			instance = Object.Instantiate<RectTransform> (PartyMemberIconPrefab);
			break;
		}

		return instance;
	}

	public static RectTransform AddIcon (IconType type, Transform parent)
	{
		RectTransform instance = InstantiateIcon (type);

		instance.SetParent (parent);
		instance.localPosition = Vector3.zero;
		// Divides by the parent's x scale so the icon keeps its prefab size on screen: a parent
		// scaled by 2 gives the icon 0.5. The y and z scales of the parent are not consulted.
		instance.localScale = Vector3.one / parent.localScale.x;
		instance.localRotation = new Quaternion ();

		return instance;
	}

	public static RectTransform AddIcon (IconType type, Transform parent, Color32 startColor, Color32 endColor)
	{
		RectTransform instance = AddIcon (type, parent);
		// The prefab must have a child named "Icon" carrying a Gradient component.
		Gradient gradient = instance.FindChild ("Icon").GetComponent<Gradient> ();
		gradient.StartColor = startColor;
		gradient.EndColor = endColor;

		return instance;
	}
}
