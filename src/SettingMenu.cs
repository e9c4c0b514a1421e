/// <summary>
/// Menus of the quest popup by their menu activation number.
/// </summary>
public static class SettingMenu
{
	public const int QuestDay = MenuActivation.kDailyQuestActivationNo;
	public const int QuestSubjugation = MenuActivation.kSupressQuestActivationNo;
}
