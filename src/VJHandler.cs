using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen joystick. A drag turns currentRotation so that currentRotation * Vector3.up points
/// from the joystick's centre towards the pointer; before any drag the heading is straight up.
/// </summary>
public class VJHandler : MonoBehaviour, IDragHandler
{
    [HideInInspector]
    public Quaternion currentRotation = Quaternion.identity;

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = eventData.position - (Vector2)transform.position;
        if (offset != Vector2.zero)
        {
            currentRotation = Quaternion.AngleAxis(Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg - 90, Vector3.forward);
        }
    }
}
