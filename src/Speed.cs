/*
 * A pickup that plays the boost sound and makes the player faster.
 */
using UnityEngine;

public class Speed : Collectable {

    public override void Collect()
	{
		// Skipping while catched is set keeps a repeat Collect from applying the boost again.
		if (!catched)
		{
			SoundManager.instance.PlayCollectableSound("boost");
			initPlayer.playerMovement.SetFaster();
			base.Collect();
		}
    }
}
