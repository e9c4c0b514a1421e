/*
 * One line of a main quest's dialogue, tied to an NPC, with its text looked up from the localized
 * table by key.
 */
using UnityEngine;

public class MainQuestDialogue
{
    public MainQuestDialogue(int nMainQuestId, int nDialogueId, int nNpcId, string sDialogue, string sDialogueKey)
    {
        MainQuestId = nMainQuestId;
        DialogueId = nDialogueId;
        NpcId = nNpcId;
        // The sDialogue argument is not stored; the text always comes from Dic by sDialogueKey.
        Dialogue = Config.instance.Dic[sDialogueKey];
        DialogueKey = sDialogueKey;
    }

    public int MainQuestId { get; private set; }
    public int DialogueId { get; private set; }
    public int NpcId { get; private set; }
    public string Dialogue { get; private set; }
    public string DialogueKey { get; private set; }
}
