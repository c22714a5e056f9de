/*
 * A pickup that plays the star sound and adds one star to the score.
 */
using UnityEngine;

public class Star : Collectable {

    public override void Collect()
    {
		// The catched guard keeps a repeat Collect from counting the star twice.
		if (!catched)
		{
			SoundManager.instance.PlayCollectableSound("star");
			initPlayer.playerMovement.scoreCount.AddStar(1);
			base.Collect();
		}
    }
}
