/*
 * Empty body; the event alone signals the finish.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBBossAnnihilationFinishedEventBody : Body
	{
	}
}
