/*
 * Server event payload that holds an array of PDWorldBuff packet records.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBWorldBuffUpdatedEventBody : Body
	{
		public PDWorldBuff[] worldBuffs;
	}
}
