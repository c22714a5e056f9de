/*
 * A collectable that makes the player protected and ignores repeat collection once caught.
 */
using UnityEngine;

public class Shield : Collectable {

 
    public override void Collect() {
        if (catched)
            return;

        SoundManager.instance.PlayCollectableSound("shield");
        initPlayer.playerMovement.SetProtected(true);
        base.Collect();
    }


}
