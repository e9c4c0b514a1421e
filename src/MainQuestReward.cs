/*
 * One reward of a main quest: an item type with gear, item, count and pet ids, plus resolved gear
 * and pet instances. The pet instance is looked up from Config.instance.PetInstanceList when a
 * positive instance id is given.
 */
using UnityEngine;

public class MainQuestReward
{
    public MainQuestReward(int nMainQuestId, int nRewardId, int nItemType, int nGearId, int nItemId, int nCount, int nPetId, int nPetInstanceId, GearInstance gearInstance)
    {
        MainQuestId = nMainQuestId;
        RewardId = nRewardId;
        ItemType = nItemType;
        GearId = nGearId;
        ItemId = nItemId;
        Count = nCount;
        PetId = nPetId;
        PetInstanceId = nPetInstanceId;
        // Zero or a negative id means no pet instance, so the lookup is skipped and PetInstance
        // stays null.
        if(PetInstanceId > 0)
        {
            // Find returns the first instance with a matching id, or null when none matches, so
            // PetInstance can be null even for a positive id.
            PetInstance = Config.instance.PetInstanceList.Find
                                        (
                                            delegate (PetInstance a)
                                            {
                                                return a.PetInstanceId == nPetInstanceId;
                                            }
                                        );
        }
        else
        {
            PetInstance = null;
        }
        // Stored as given; no lookup is made from GearId.
        GearInstance = gearInstance;
    }

	public int MainQuestId { get; private set; }
	public int RewardId { get; private set; }
	public int ItemType { get; private set; }
	public int GearId { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
	public int PetId { get; private set; }
	public int PetInstanceId { get; private set; }
	public GearInstance GearInstance { get; private set; }
	public PetInstance PetInstance { get; private set; }
	public Mount Mount{ get; private set; }
}
