/// <summary>
/// Admission state for a flight mission: set, add or remove condition flags, and read entry
/// permission, time to next entry and the required main quest.
/// </summary>
public interface IFlightMission
{
	bool IsEnterAdmitted { get; }

	int RemainingTimeToNext { get; }

	FlightMissionConditions ConditionsOfAdmission { get; }

	int RequiredMainQuestId { get; }

	void SetConditionsOfAdmission(FlightMissionConditions conditions);

	void AddConditionsOfAdmission(FlightMissionConditions conditions);

	void RemoveConditionsOfAdmission(FlightMissionConditions conditions);
}
