/*
 * UnityEngine supplies the Transform and Vector3 that a rideable object exposes for its ride
 * position.
 */
using UnityEngine;

public interface IRidingObject
{
	bool IsRiding { get; }

	Transform RidePositionTransform { get; }

	Vector3 Position { get; set; }

	void SetOwner( CPlayerObject owner );

	void StartRiding();

	void EndRiding();

	void SetRunningAnimation( bool bValue );

	void Kill();
}
