/*
 * System is imported for the DateTime that comes with the remaining time and turn.
 */
using System;

public interface IDungeonTime
{
	void UpdateRemainDungeonTime(float remainTime, int turn, DateTime date);
}
