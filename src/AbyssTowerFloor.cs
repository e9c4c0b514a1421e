/*
 * Holds the fixed settings of one tower floor: the scene to load, separate rewards for clearing
 * and sweeping, the recommended power, and where the player starts and where spawns are placed.
 * All values are set once in the constructor and can only be read afterwards.
 */
using UnityEngine;

public class AbyssTowerFloor
{
    public int Floor { get; private set; }                      
    public string SceneName { get; private set; }               
    public int ClearOwnGold { get; private set; }               
    public int ClearStarEssense { get; private set; }           
    public int SweepOwnGold { get; private set; }               
    public int SweepStarEssense { get; private set; }           
    /// <summary>
    /// Start and spawn points are stored as three separate floats, so callers build the vector
    /// themselves, for example new Vector3(StartXPosition, StartYPosition, StartZPosition).
    /// </summary>
    public float StartXPosition { get; private set; }           
    public float StartYPosition { get; private set; }           
    public float StartZPosition { get; private set; }           
    public float SpawnXPosition { get; private set; }           
    public float SpawnYPosition { get; private set; }           
    public float SpawnZPosition { get; private set; }           
    /// <summary>
    /// SpawnRadius is stored next to the spawn center, but this class places nothing within it.
    /// </summary>
    public float SpawnRadius { get; private set; }              
    /// <summary>
    /// Clear and sweep rewards are kept as separate gold, star essense and item id/count pairs, so
    /// the two outcomes can grant different amounts.
    /// </summary>
    public int ClearItemId { get; private set; }                
    public int ClearItemCount { get; private set; }             
    public int SweepItemId { get; private set; }                
    public int SweepItemCount { get; private set; }             
    public int RecommendPower { get; private set; }             

    public AbyssTowerFloor(int nFloor, string sSceneName, int nClearOwnGold, int nClearStarEssense, int nSweepOwnGold, int nSweepStarEssense, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fSpawnXPosition, float fSpawnYPosition, float fSpawnZPosition, float fSpawnRadius, int nClearItemId, int nClearItemCount, int nSweepItemId, int nSweepItemCount, int nRecommendPower)
    {
        Floor = nFloor;
        SceneName = sSceneName;
        ClearOwnGold = nClearOwnGold;
        ClearStarEssense = nClearStarEssense;
        SweepOwnGold = nSweepOwnGold;
        SweepStarEssense = nSweepStarEssense;
        StartXPosition = fStartXPosition;
        StartYPosition = fStartYPosition;
        StartZPosition = fStartZPosition;
        SpawnXPosition = fSpawnXPosition;
        SpawnYPosition = fSpawnYPosition;
        SpawnZPosition = fSpawnZPosition;
        SpawnRadius = fSpawnRadius;
        ClearItemId = nClearItemId;
        ClearItemCount = nClearItemCount;
        SweepItemId = nSweepItemId;
        SweepItemCount = nSweepItemCount;
        RecommendPower = nRecommendPower;
    }
}
