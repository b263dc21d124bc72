/*
 * Tracks a multiplayer run through the tunnel: the start trigger clears the hit and midpoint
 * flags, the mid trigger sets the midpoint flag, and the finish trigger asks the manager to check
 * the achievement.
 */
using UnityEngine;

public class LiteBikeAchievementTrigger : MonoBehaviour {
    public enum Locations{Start,Mid,Finish}
    public Locations TriggerLocation;


    void OnTriggerEnter(Collider otherCollider)
    {
        if (!ControlScript.Instance.multiPlayer) return;

        if (otherCollider.name != "frontcol") return;
        // Only the front collider of the player's own car counts, and the PlayerCar tag sits on
        // its grandparent.
        if (otherCollider.gameObject.transform.parent.transform.parent.gameObject.tag != "PlayerCar" && ControlScript.Instance.multiPlayer) return;


        if (TriggerLocation == Locations.Start)
        {
            AchievementTriggerManager.Instance.HitObjectLiteBikeTunnel = false;
            AchievementTriggerManager.Instance.MidPointLiteBikeTunnel = false;
        }

        if (TriggerLocation == Locations.Mid)
        {
            AchievementTriggerManager.Instance.MidPointLiteBikeTunnel = true;
        }

        if (TriggerLocation == Locations.Finish)
        {
            AchievementTriggerManager.Instance.CheckTrigger("Two Games In One");
        }
    }
}
