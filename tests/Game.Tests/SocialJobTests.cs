using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The social jobs from the town, the screens driven as the player does: chat, mail, friends, party, guild, ranking.</summary>
public class SocialJobTests
{
    [Fact]
    public void AChatOnEachChannelAndAWhisperComeBackToThePlayerAndAnEmptyOneIsNotSent()
    {
        using (GameRun run = GameRun.InTown())
        {
            GameUI ui = GameObject.FindObjectOfType<GameUI>();
            ui.OpenChatPopup();
            run.Steps(5);
            List<Chat> chats = Field<List<Chat>>(Field<PopupChatControl>(ui, "m_popChatCtrl"), "m_chatMessageList");
            string sPopup = "Canvas/PanelPopupChat/PopupBackground/";
            Press(sPopup + "ButtonSending");
            run.Steps(10);
            Assert.Empty(chats);

            Config.instance.SelectedPlayCharacter.Level = 30;
            foreach (int nChannel in new[] { 5, 1, 2, 3, 4 })
            {
                Press(sPopup + "ButtonChatTarget");
                Choose(sPopup + "DropDown/Items/Item" + nChannel);
                if (nChannel == 4)
                {
                    Find("Canvas/PanelPopupChat/PopupWhisper/PopupBackground/Display/InputNameField").GetComponent<InputField>().text = "Otherhero";
                    Press("Canvas/PanelPopupChat/PopupWhisper/PopupBackground/ButtonApply");
                }
                Find(sPopup + "InputChat").GetComponent<InputField>().text = "hello " + nChannel;
                Press(sPopup + "ButtonSending");
            }
            run.StepUntil(() => chats.Count == 5);

            Assert.Equal(new byte[] { 5, 1, 2, 3, 4 }, chats.Select(c => c.ChatType));
            Assert.All(chats, c => Assert.Equal("Newhero", c.SenderNicName));
            Assert.Equal("hello 4", chats[4].Message);
            Assert.Equal("Otherhero", chats[4].TargetNicName);
        }
    }

    static Transform Find(string sPath)
    {
        string[] parts = sPath.Split(new[] { '/' }, 2);
        return GameObject.Find(parts[0]).transform.Find(parts[1]);
    }

    static void Press(string sPath)
    {
        Find(sPath).GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>A toggle turned on by the player; off first, as one still on from before would be.</summary>
    static void Choose(string sPath)
    {
        Toggle toggle = Find(sPath).GetComponent<Toggle>();
        toggle.isOn = false;
        toggle.isOn = true;
    }

    static T Field<T>(object target, string sName)
    {
        return (T)target.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
