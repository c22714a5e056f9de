/*
 * Tests which side of a direction a point lies on. GetDirection returns 1, -1 or 0 for the side of
 * the object's forward axis a point falls on, measured around its up axis. The static AngleDir
 * overloads return a signed 2D cross product.
 */
using UnityEngine;

public class LeftRightTest : MonoBehaviour
{

	public float GetDirection(Vector3 _position){
		Vector3 targetDir = _position - transform.position;
		return AngleDir(transform.forward, targetDir, transform.up);
	}


	public static float AngleDir(Vector3 A, Vector3 B){
		// Only x and y are used, so z is ignored; e.g. A=(1,0) and B=(0,1) give -1*1 + 0*0 = -1.
		return -A.x * B.y + A.y * B.x;
	}

	public static float AngleDir(Vector2 A, Vector2 B)
	{
		return -A.x * B.y + A.y * B.x;
	}
		
	private float AngleDir (Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);


		if(dir > 0.0){
			return 1.0f;
		} else if (dir < 0.0) {
			return -1.0f;
		} else {
			return 0;
		}
	}
}
