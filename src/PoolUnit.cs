/*
 * Marks a pooled object as free once it has been seen by the main camera and then left the view.
 * isOk is how PoolSystem claims a free unit. IsInScreen decides visibility by projecting the eight
 * corners of the collider's bounding box.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolUnit : MonoBehaviour
{
    public string myName;
    public bool free;
    Renderer[] childrenRenderer;
    Renderer myRenderer;
    List<MeshRenderer> listeRenderer;
    Collider myCollider;
    Vector3 screenPoint;
    Vector3 viewPos;
    bool firstTimeShown = true;
    Vector3[] myBounds = new Vector3[8];

    void Start()
    {
        for (int i = 0; i < myBounds.Length; i++)
        {
            myBounds[i] = Vector3.zero;
        }

        myCollider = gameObject.GetComponent<Collider>();

        MeshRenderer[] meshRenderer = gameObject.GetComponentsInChildren<MeshRenderer>();
        listeRenderer = new List<MeshRenderer>(meshRenderer);

        MeshRenderer myRenderer = gameObject.GetComponent<MeshRenderer>();
        if (myRenderer != null)
        {
            listeRenderer.Insert(0, myRenderer);
        }
    }

    /// <summary>
    /// Frees the unit only after it has been seen. A unit claimed but still off-screen stays taken.
    /// </summary>
    void Reset()
    {
        if (!firstTimeShown)
        {
            free = true;
            firstTimeShown = true;
        }
    }

    public bool isFree()
    {
        return free;
    }

    /// <summary>
    /// Being visible keeps the unit taken and records that it was shown; leaving the view then
    /// frees it through Reset.
    /// </summary>
    void CheckIfFree()
    {
        if (IsInScreen())
        {
            free = false;
            if (firstTimeShown)
            {
                firstTimeShown = false;
            }
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// Writes the eight box corners as center ± extents. For example, center (0,0,0) with extents
    /// (1,2,3) gives corner 0 at (1,2,3) and corner 7 at (-1,-2,-3).
    /// </summary>
    void SetNewBounds(Vector3 center, Vector3 extents)
    {
        myBounds[0].x = center.x + extents.x;
        myBounds[0].y = center.y + extents.y;
        myBounds[0].z = center.z + extents.z;

        myBounds[1].x = center.x - extents.x;
        myBounds[1].y = center.y + extents.y;
        myBounds[1].z = center.z + extents.z;

        myBounds[2].x = center.x - extents.x;
        myBounds[2].y = center.y - extents.y;
        myBounds[2].z = center.z + extents.z;

        myBounds[3].x = center.x + extents.x;
        myBounds[3].y = center.y - extents.y;
        myBounds[3].z = center.z + extents.z;

        myBounds[4].x = center.x + extents.x;
        myBounds[4].y = center.y - extents.y;
        myBounds[4].z = center.z - extents.z;

        myBounds[5].x = center.x + extents.x;
        myBounds[5].y = center.y + extents.y;
        myBounds[5].z = center.z - extents.z;

        myBounds[6].x = center.x - extents.x;
        myBounds[6].y = center.y + extents.y;
        myBounds[6].z = center.z - extents.z;

        myBounds[7].x = center.x - extents.x;
        myBounds[7].y = center.y - extents.y;
        myBounds[7].z = center.z - extents.z;
    }

    /// <summary>
    /// Returns at the first visible corner. Only corners are tested, so a box that spans the view
    /// with every corner outside counts as off-screen. Needs myCollider from Start and a
    /// Camera.main.
    /// </summary>
    public bool IsInScreen()
    {
        Vector3 myBoundCenter = myCollider.bounds.center;
        Vector3 extents = myCollider.bounds.extents;

        SetNewBounds(myBoundCenter, extents);

        // A corner counts when it is inside the viewport and in front of the camera.
        foreach (Vector3 myBound in myBounds)
        {
            viewPos = Camera.main.WorldToViewportPoint(myBound);


            if (viewPos.x > 0 && viewPos.x < 1 && viewPos.y > 0 && viewPos.y < 1 && viewPos.z > 0)
            {
                return true;
            }
        }

        return false;
    }

    public bool isOk(string _name)
    {
        if (myName == _name && free)
        {
            // Claiming resets firstTimeShown, so the unit is freed only after it is shown again
            // and then leaves the view.
            free = false;
            firstTimeShown = true;
            return true;
        }

        return false;
    }
}
