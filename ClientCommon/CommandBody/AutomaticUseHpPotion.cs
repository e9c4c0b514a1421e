/*
 * Command body holding one boolean toggle for automatic HP potion use.
 */
namespace ClientCommon.CommandBody
{
	public class AutomaticUseHpPotionCommandBody : Body
	{
		public bool isAutomaticUseHpPotion;
	}
}
