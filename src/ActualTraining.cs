/*
 * Holds the fixed settings of an actual-training location together with the progress that changes
 * during play: remaining time, turn, date and the time the player entered.
 * ActualTrainingAdditionalEnter pairs a turn with a UnOwnDia amount, and an ActualTraining starts
 * with an empty list of them. The controller overwrites the progress values from server responses.
 */
using System;
using System.Collections.Generic;
using ClientCommon.PacketData;

public class ActualTraining {
    public ActualTraining(
        int nRequiredMainQuestId,
        int nAvailableTime,
        string sSceneName,
        float fStartXPosition, 
        float fStartYPosition,
        float fStartZPosition,
        int nLocationId,
        int nAdditionalAvailableTime,
        bool bPkEnabled) 
    {
        this.RequiredMainQuestId = nRequiredMainQuestId;
        this.AvailableTime = nAvailableTime;
        this.SceneName = sSceneName;
        this.StartXPosition = fStartXPosition;
        this.StartYPosition = fStartYPosition;
        this.StartZPosition = fStartZPosition;
        this.LocationId = nLocationId;
        this.AdditionalAvailableTime = nAdditionalAvailableTime;
        this.PkEnabled = bPkEnabled;
        // The list starts empty. Only this class can replace it, but callers can still add entries
        // to it.
        this.ActualTrainingAdditionalEnterList = new List<ActualTrainingAdditionalEnter>();
    }

    public int RequiredMainQuestId { get; private set; }

    public int AvailableTime { get; private set; }

    public string SceneName { get; private set; }

    public float StartXPosition { get; private set; }

    public float StartYPosition { get; private set; }

    public float StartZPosition { get; private set; }

    public int LocationId { get; private set; }

    public int AdditionalAvailableTime { get; private set; }

    public bool PkEnabled { get; private set; }

    /// <summary>
    /// Written only by SetRemainTime, so it always holds a whole number.
    /// </summary>
    public float RemainTime { get; private set; }

    public float RemainingTimeOfLastDate { get; set; }

    public int ActualTrainingTurn { get; set; }

    public int ActualTrainingTurnOfLastDate { get; set; }

    public DateTime Date { get; set; }

    public DateTime EnterTime { get; private set; }

    public List<ActualTrainingAdditionalEnter> ActualTrainingAdditionalEnterList { get; private set; }

    public void SetRemainTime(float remainTime) {
        // The cast to int truncates toward zero before the value is stored back as a float: 12.7
        // becomes 12, and -0.5 becomes 0. The controller's enter request compares this value with
        // 0 to decide which turn to ask for.
        this.RemainTime = (int)remainTime;
    }

    public void SetEnterTime() {
        // Stamped from the server clock, not the device clock, when the training view starts.
        this.EnterTime = Config.instance.GameConfig.GetCurrentServerTime();
    }
}

public class ActualTrainingAdditionalEnter {
    public ActualTrainingAdditionalEnter(int nTurn, int nUnOwnDia) {
        this.Turn = nTurn;
        this.UnOwnDia = nUnOwnDia;
    }

    public int Turn { get; private set; }

    public int UnOwnDia { get; private set; }
}
