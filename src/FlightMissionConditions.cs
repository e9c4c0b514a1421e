using System;

/// <summary>
/// Bit flags that combine, e.g. Time | Tier = 9; All sets every non-sign bit.
/// </summary>
[Flags]
public enum FlightMissionConditions
{
	None = 0,
	Time = 1,			//입장 시간
	EnterCount = 2,		//입장 횟수
	MainQuest = 4,		//지정된 메인 퀘스트까지 진행
	Tier = 8,			//달성 Tier
	Guild = 16,			//해당 길드원인지
	All = int.MaxValue,	//전체 조건
}
