/*
 * Map view contract: Initialize with a scene name, add, move and remove icons, then Terminate.
 * Monsters use long ids, while NPCs, portals and party members use int ids; the player's single
 * icon needs no id, and portal icons have no update call.
 */
using UnityEngine;

public interface IMapView
{
	string SceneName { get; }

	void Initialize(string sceneName);

	void Terminate();

	void AddPlayerIcon(Vector3 position, float fRotationY);

	void UpdatePlayerIcon(Vector3 position, float fRotationY);

	void RemovePlayerIcon();

	void AddMonsterIcon(long lnMonsterId, Vector3 position);

	void UpdateMonsterIcon(long lnMonsterId, Vector3 position);

	void RemoveMonsterIcon(long lnMonsterId);

	/// <summary>
	/// The quest mark flag is passed on both add and update, so it can change while the icon stays.
	/// </summary>
	void AddNpcIcon(int nNpcId, Vector3 position, bool bVisibleQuestMark);

	void UpdateNpcIcon(int nNpcId, Vector3 position, bool bVisibleQuestMark);

	void RemoveNpcIcon(int nNpcId);

	void AddPortalIcon(int portalId, Vector3 position);

	void RemovePortalIcon(int portalId);

	void AddAirPortalIcon(int portalId, Vector3 position);

	void RemoveAirPortalIcon(int portalId);

	void AddPartyMemberIcon(int nAccountHeroId, Vector3 position);

	void UpdatePartyMemberIcon(int nAccountHeroId, Vector3 position);

	void RemovePartyMemberIcon(int nAccountHeroId);
}
