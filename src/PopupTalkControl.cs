/*
 * Fills a fixed NPC talk popup with a portrait from the "gui_quests" bundle and localized title,
 * body and button text, and raises FinishEvent when the next button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupTalkControl : MonoBehaviour
{
    void Awake ()
    {
        transform.Find("PopupBackground/ImageNpc").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_quests", "npc_0002") as Sprite;
        transform.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["NPC_NAME_0002"];
        transform.Find("PopupBackground/TextContents/Viewport/Text").GetComponent<Text>().text = Config.instance.Dic["A29_TXT_033"];
        transform.Find("PopupBackground/ButtonNext/Text").GetComponent<Text>().text = Config.instance.Dic["A29_BTN_001"];

        transform.Find("PopupBackground/ButtonNext").GetComponent<Button>().onClick.RemoveAllListeners();
        // The lambda reads FinishEvent at click time, so subscribing after Awake still works; it
        // needs a subscriber, since it is invoked without a null check.
        transform.Find("PopupBackground/ButtonNext").GetComponent<Button>().onClick.AddListener(() => { FinishEvent(); });
    }

    public delegate void finishDelegate();
    public event finishDelegate FinishEvent;
}
