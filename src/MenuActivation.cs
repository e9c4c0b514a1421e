/*
 * Describes a menu that opens after a required main quest, with its icon, type, display type and
 * localized title and description. The constants name the activation numbers of particular menus
 * so other code can look them up.
 */
using UnityEngine;

public class MenuActivation
{
	/// <summary>
	/// Activation numbers compared against ActivationNo to find a specific menu's entry.
	/// </summary>
	public const int kDailyQuestActivationNo	    = 15;
	public const int kSupressQuestActivationNo	    = 16;
	public const int kFlyingActivationNo	        = 32;
	public const int kPetRidingActivationNo	        = 35;
	public const int Pet							= 6;
	public const int DailyExchange					= 7;
	public const int Illustrated					= 10;
	public const int Marble						= 19;
	public const int Dragon						= 34;
	public const int Costume						= 36;
	public const int Defil						= 38;

	public MenuActivation(int nActivationNo, int nRequiredMainQuestId, int nIconId, int nMenuType, string sDescription, string sDescriptionKey, int nDisplayType, string sTitle, string sTitleKey)
	{
		ActivationNo = nActivationNo;
		RequiredMainQuestId = nRequiredMainQuestId;
		IconId = nIconId;
		MenuType = nMenuType;
		Description = sDescription;
		DescriptionKey = sDescriptionKey;
		// Replaces the sDescription assigned above with the text from Dic, so the passed
		// description is never kept.
		Description = Config.instance.Dic[sDescriptionKey];
		DisplayType = nDisplayType;
		Title = sTitle;
		TitleKey = sTitleKey;
		// Likewise replaces sTitle with the localized text for sTitleKey.
		Title = Config.instance.Dic[sTitleKey];
	}

	public int ActivationNo { get; private set; }
	public int RequiredMainQuestId { get; private set; }
	public int IconId { get; private set; }
	public int MenuType { get; private set; }
	public string Description { get; private set; }
	public string DescriptionKey { get; private set; }
	public int DisplayType { get; private set; }
	public string Title { get; private set; }
	public string TitleKey { get; private set; }
	public bool IsMenuActivated
	{
		// Strictly less: with RequiredMainQuestId 10 the menu opens only once the character's
		// MainQuestId is 11 or more, not while it is 10.
		get { return RequiredMainQuestId < Config.instance.SelectedPlayCharacter.MainQuestId; }
	}
}
