/*
 * Schedules anti-matter spawns with repeating invokes; each spawn raises a static counter, saves
 * it to PlayerPrefs and sets SpawnManager's flag. After a revive, a one-per-second replay rebuilds
 * the previous count while regular spawning resumes from the saved game time.
 */
using UnityEngine;

public class AntiMatterInitiate : MonoBehaviour
{
	public static int numberOfAntiMatter;
	
	private float lastAntiMatterNumber;
	
	
    void Awake ()
    {
        numberOfAntiMatter = 0;
        // Read before any spawn saves a new count, so it still holds the previous run's total.
        lastAntiMatterNumber = PlayerPrefs.GetInt (CONSTANT.KEY_NUMBER_OF_ANTI_MATTER);
    }
    void Start ()
    {

        if (PlayerPrefs.GetInt (CONSTANT.KEY_REVIVE) == 1) {
            InvokeRepeating ("CreateAntiMatterRevived", ConditionManager.antiMatterFirstAppear, 1f);
            InvokeRepeating ("CreateAntiMatter", PlayerPrefs.GetFloat (CONSTANT.KEY_LAST_GAME_TIME), ConditionManager.antiMatterTimeInterval);
        }
        
        else {
            InvokeRepeating ("CreateAntiMatter", ConditionManager.antiMatterFirstAppear, ConditionManager.antiMatterTimeInterval);
        }
    }
	
	
    void CreateAntiMatter()
    {
        numberOfAntiMatter++;
        SaveNumberOfAntiMatter ();
        
        SpawnManager.creatingAntiMatter = true;
        
        // The check follows the save, so the call that first sees the level time past the cutoff
        // still counts.
        if (Time.timeSinceLevelLoad > ConditionManager.antiMatterStopInvoke) {
            CancelInvoke ("CreateAntiMatter");
        }
    }
	
    void CreateAntiMatterRevived()
    {
        numberOfAntiMatter++;
        SaveNumberOfAntiMatter ();
        
        SpawnManager.creatingAntiMatter = true;
        
        // Only the replay is cancelled: the regular schedule goes on.
        if (numberOfAntiMatter >= lastAntiMatterNumber) {
            // Regular spawns raise the same counter, so they also count toward this target.
            CancelInvoke ("CreateAntiMatterRevived");
        }
    }

	private void SaveNumberOfAntiMatter() {
		PlayerPrefs.SetInt (CONSTANT.KEY_NUMBER_OF_ANTI_MATTER, AntiMatterInitiate.numberOfAntiMatter);
	}
}
