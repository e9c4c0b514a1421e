/*
 * Contract for an implementer that is handed a list of battlefield members to update from.
 */
using System.Collections.Generic;

public interface IBattleFieldMember
{
	void UpdateBattleFieldMember(List<BattleFieldMember> battleFieldMemberList );
}
