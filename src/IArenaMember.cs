/*
 * Contract for an implementer that is handed a list of arena members to update from.
 */
using System.Collections.Generic;
public interface IArenaMember
{
	void UpdateArenaMember(List<ArenaMember> arenaMemberList );
}
