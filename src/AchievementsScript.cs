/*
 * Wraps Unity's Social API. PostScore reports a score to the board named by leaderboardId. Each
 * named method unlocks the achievement that shares its name by calling Unlock, which reports full
 * progress. ShowLeaderboard and ShowAchievements open the platform's own screens.
 */
using UnityEngine;

/// <summary>
/// Reports the score to the Google Play leaderboard and unlocks the achievements that the player's and
/// the shop's messages name; the achievement ids are the messages' names.
/// </summary>
public class AchievementsScript : MonoBehaviour
{
    /// <summary>
    /// Each scene sets this right after adding the component, and both scenes use best-scores.
    /// </summary>
    public string leaderboardId;

    public virtual void PostScore(int score)
    {
        // The callback ignores whether the report succeeded, so the caller never learns of a
        // failure.
        Social.ReportScore(score, leaderboardId, success => { });
    }

    public virtual void Unlock(string achievementId)
    {
        // A progress of 100 completes the achievement; Macho(), for example, reports the id Macho.
        Social.ReportProgress(achievementId, 100, success => { });
    }

    public virtual void Beast()
    {
        Unlock("Beast");
    }

    public virtual void ReachingGround()
    {
        Unlock("ReachingGround");
    }

    public virtual void Unlucky()
    {
        Unlock("Unlucky");
    }

    public virtual void GetAHundredPoints()
    {
        Unlock("GetAHundredPoints");
    }

    public virtual void GetAThousandPoints()
    {
        Unlock("GetAThousandPoints");
    }

    public virtual void GetTwoThousandPoint()
    {
        Unlock("GetTwoThousandPoint");
    }

    public virtual void GetFiveThousandPoints()
    {
        Unlock("GetFiveThousandPoints");
    }

    public virtual void GreatBegining()
    {
        Unlock("GreatBegining");
    }

    public virtual void DeadBeforeTenPoints()
    {
        Unlock("DeadBeforeTenPoints");
    }

    public virtual void Jackpot()
    {
        Unlock("Jackpot");
    }

    public virtual void DuckSmash()
    {
        Unlock("DuckSmash");
    }

    public virtual void MeteorSmash()
    {
        Unlock("MeteorSmash");
    }

    public virtual void AnvilSmash()
    {
        Unlock("AnvilSmash");
    }

    public virtual void AlienSmash()
    {
        Unlock("AlienSmash");
    }

    public virtual void Macho()
    {
        Unlock("Macho");
    }

    public virtual void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public virtual void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
