/*
 * Shows a chapter-completion popup with that chapter's stat buffs when main quest progress reaches
 * a chapter boundary. UpdateChapterOpen walks chapters in id order, summing their quest counts. If
 * a running total equals the quest id recorded at the previous update, and that chapter is newer
 * than the last one shown, it opens the popup. Otherwise it raises OnChapterOpenComplete at once.
 * Closing the popup raises UpdateBattlePowerEvent and then OnChapterOpenComplete, so completion
 * listeners are notified whether or not a popup appeared.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.PacketData;
using ProtocolInfo;

public class ChapterOpenControl : MonoBehaviour
{
    public delegate void ChapterOpenCompleteDelegate();
    public delegate void UpdateBattlePowerDelegate();
    public event ChapterOpenCompleteDelegate OnChapterOpenComplete;
    public event UpdateBattlePowerDelegate UpdateBattlePowerEvent;

	/// <summary> 챕터 오픈 알림 Transform </summary>
	private Transform m_trnfAlert;
    /// <summary> 챕터 오픈완료 보상 항목 Transform </summary>
    private Transform m_trnfBuffContent;

	private int m_nLastImpactChapterId = 0;				// 마지막으로 팝업을 본 챕터ID
	private int m_nLastClearQuestId	   = -1;			// 마지막으로 클리어한 퀘스트ID

    /// <summary>
    /// The current main quest id is recorded here as the baseline, so the first update compares
    /// against the id held when this object awoke.
    /// </summary>
    void Awake()
    {
		m_trnfAlert	  	 = transform.Find ("ChapterOpenAlert");
		m_trnfBuffContent= m_trnfAlert.Find ("BuffContent");

		UpdateClearQuestId ();
        InitString();
    }

    private void InitString()
    {
        m_trnfAlert.Find("CompleteTitleText").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_051"];

        m_trnfBuffContent.Find("PhysicalOffense/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_040"];
        m_trnfBuffContent.Find("PhysicalDefense/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_038"];
        m_trnfBuffContent.Find("MagicalOffense/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_041"];
        m_trnfBuffContent.Find("MagicalDefense/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_039"];
        m_trnfBuffContent.Find("MaxHp/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_042"];
        m_trnfBuffContent.Find("Accuracy/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_043"];
        m_trnfBuffContent.Find("Dodge/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_044"];

        m_trnfAlert.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_009"];
    }

    /// <summary>
    /// 챕터 오픈 업데이트
    /// </summary>
    public void UpdateChapterOpen()
    {
        // With no main quest there is nothing to compare, so completion fires at once and the
        // recorded id is left unchanged.
        if (Config.instance.SelectedPlayCharacter.MainQuest == null)
        {
            if (OnChapterOpenComplete != null) OnChapterOpenComplete();
            return;
        }

        int questCount = 0;
      
        // Chapter ids must run from 1 to Count without gaps, because each step looks up the
        // chapter with id i and reads from the result.
        for (int i = 1; i <= Config.instance.ChapterList.Count; ++i)
        {
            Chapter chapter = Config.instance.ChapterList.Find(delegate(Chapter a) { return a.ChapterId == i; });

			questCount += chapter.MainQuestCount;
           
            // For example, with chapters of 10 and 12 quests the running totals are 10 and 22. A
            // recorded id of 10 with no chapter shown yet opens chapter 1.
            if (questCount == m_nLastClearQuestId && chapter.ChapterId > m_nLastImpactChapterId)
            {
				// The recorded id is refreshed before opening, so the next update compares against
				// the newer quest id.
				UpdateClearQuestId ();
                OpenChapterOpenPopup(chapter);
                return;
            }           
        }
		// Even without a match the recorded id is refreshed, so each update only detects a
		// boundary equal to the id from the previous call.
		UpdateClearQuestId ();
        if (OnChapterOpenComplete != null) OnChapterOpenComplete();
    }

	/// <summary>
	/// 마지막으로 클리어한 퀘스트ID를 갱신한다
	/// </summary>
	private void UpdateClearQuestId()
	{
		m_nLastClearQuestId = Config.instance.SelectedPlayCharacter.MainQuestId;	
	}

    /// <summary>
    /// Storing the chapter id makes later updates skip this chapter and any lower one. The buff
    /// values are formatted with group separators, for example 12345 as 12,345 under a culture that
    /// uses commas.
    /// </summary>
    public void OpenChapterOpenPopup(Chapter chapter)
    {      
		InGame inGame = ((InGame)InGameController.Inst.ControlledView);
		inGame.PlayBGM("BGM_A_CompChater");
		
		m_nLastImpactChapterId = chapter.ChapterId;

		m_trnfAlert.gameObject.SetActive (true);

		// 챕터 번호
		m_trnfAlert.Find("ChapterText/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A08_TXT_049"], chapter.ChapterId, chapter.Name);
		
		// 버프 수치
		m_trnfBuffContent.FindChild("PhysicalOffense/Value").GetComponent<Text>().text	= string.Format("{0:n0}", chapter.GetBuffValue(BuffStat.PhysicalAttMax));
		m_trnfBuffContent.FindChild("PhysicalDefense/Value").GetComponent<Text>().text	= string.Format("{0:n0}", chapter.GetBuffValue(BuffStat.PhysicalDefMax));
		m_trnfBuffContent.FindChild("MagicalOffense/Value").GetComponent<Text>().text 	= string.Format("{0:n0}", chapter.GetBuffValue(BuffStat.MagicAttMax));
		m_trnfBuffContent.FindChild("MagicalDefense/Value").GetComponent<Text>().text  	= string.Format("{0:n0}", chapter.GetBuffValue(BuffStat.MagicDefMax));
		m_trnfBuffContent.FindChild("MaxHp/Value").GetComponent<Text>().text       		= string.Format("{0:n0}", chapter.GetBuffValue(BuffStat.MaxHp));
		m_trnfBuffContent.FindChild("Accuracy/Value").GetComponent<Text>().text       	= string.Format("{0:n0}", chapter.GetBuffValue(BuffStat.Accuracy));
		m_trnfBuffContent.FindChild("Dodge/Value").GetComponent<Text>().text       		= string.Format("{0:n0}", chapter.GetBuffValue(BuffStat.Dodge));

		// 버튼 이벤트
		m_trnfAlert.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfAlert.Find("Button").GetComponent<Button>().onClick.AddListener( () => { CloseChapterOpenPopup(); });
    }

	/// <summary>
	/// Battle power is refreshed before completion is signalled, so completion listeners run after
	/// the update.
	/// </summary>
	public void CloseChapterOpenPopup()
	{
		m_trnfAlert.gameObject.SetActive (false);

        if (UpdateBattlePowerEvent != null)
            UpdateBattlePowerEvent();

        if (OnChapterOpenComplete != null) 
			OnChapterOpenComplete();
	}
}
