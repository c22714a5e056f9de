/*
 * Plays a single shared explosion, made of particles plus the PlayerExplosion animation from its
 * start, but only once the previous particle run has ended.
 */
using UnityEngine;

public class ExplodeManager : MonoBehaviour {
  [SerializeField] private ParticleSystem particleSystem;
  [SerializeField] private Animator missileExplosion;
  private SpriteRenderer explosionRenderer;

  void Awake() {
    explosionRenderer = missileExplosion.GetComponent<SpriteRenderer>();
    explosionRenderer.enabled = false;
  }

  public bool Explode(Transform _transform) {
    //make sure the particle is done for realizing the animation on Missile's script
    if (!particleSystem.isPlaying) {
      particleSystem.transform.position = _transform.position;
      particleSystem.Play();
      explosionRenderer.enabled = true;
      missileExplosion.Play("PlayerExplosion", 0, 0);
      return true;
    }

    // false tells the caller that nothing was played because the particles are still busy.
    return false;
  }
}
