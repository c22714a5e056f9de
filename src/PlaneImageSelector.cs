/*
 * Asks every configured ShowPlane to try showing itself, once at Start and again whenever
 * ChangeImage is called.
 */
using UnityEngine;

public class PlaneImageSelector : MonoBehaviour {

    [SerializeField]
    private ShowPlane[] showPlanes;

    // Use this for initialization
    void Start () {
        ChangeImage();
    }

    public void ChangeImage()
    {
        foreach (var item in showPlanes)
        {
            item.TryShow();
        }
	
	}
}
