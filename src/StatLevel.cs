/*
 * Animates a bar's horizontal scale from zero up to half of a stored level value.
 */
using UnityEngine;

public class StatLevel : MonoBehaviour {

    private float level;
	private float widthToGo;

    private void Awake()
    {
        float maxScaleX = 0.5f;
		widthToGo = (maxScaleX + (maxScaleX * level));

    }

	public void ResetLevel()
	{
		transform.localScale = new Vector3(0, 1, 1);
		LeanTween.cancel(gameObject);
	}

    /// <summary>
    /// The bar is reset and any running tween is cancelled first, so repeated calls restart
    /// cleanly; for example, level 1 grows scaleX from 0 to 0.5 over one second.
    /// </summary>
    public void ShowLevel()
    {
        ResetLevel();
		LeanTween.scaleX(gameObject, level / 2f, 1f).setEaseOutCirc();
    }

    public void SetLevel(float _level)
    {
        level = _level;
    }
}
