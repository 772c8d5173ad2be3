/*
 * Spins an object about its local axes, one full turn every fRotTimeX, fRotTimeY or fRotTimeZ
 * seconds, and turns it backwards when bReverseRotate is set. Start picks the starting angles and
 * flags objects whose name contains Coin, Finish or Timer. Only those objects stop turning while
 * no camera sees them, and they resume when seen again. Update accumulates each angle, wraps it
 * and writes all three back together.
 */
using UnityEngine;

public class AnimRot : MonoBehaviour
{
	public bool bStartWithInitRotation;
	public bool bReverseRotate;//if bReverseRotate is true rotate=-360..0
	public float fRotTimeX;
	public float fRotTimeY;
	public float fRotTimeZ;

	private float fRotX;
	private float fRotY;
	private float fRotZ;

	Vector3 v;

	bool bCollectibleObject = false;
	bool bVisible =  true;          // if renderer is visible

	void Start()
	{
        // Without this flag all angles start at zero, which replaces the rotation the object had
        // at start.
        if (bStartWithInitRotation)
        {
            fRotX = transform.localEulerAngles.x;
            fRotY = transform.localEulerAngles.y;
            fRotZ = transform.localEulerAngles.z;
        }

        v = new Vector3(fRotX, fRotY, fRotZ);

		if (this.name.IndexOf("Coin") != -1 || this.name.IndexOf("Finish") != -1 || this.name.IndexOf("Timer") != -1)
		{
			bCollectibleObject = true;
		}
	}

	void OnBecameVisible()
	{
		bVisible = true;
	}

	void OnBecameInvisible()
	{
		if(bCollectibleObject)
			bVisible = false;
	}
	
	/// <summary>
	/// Example: fRotTimeY = 2 adds 180 degrees per second, which is 3 degrees in a 60 fps frame. A
	/// time of zero or less leaves that axis fixed.
	/// </summary>
	void Update()
    {
		if (!bVisible)
			return;

		if (bReverseRotate)
		{
			if (fRotTimeX > 0)
				fRotX -= 360 * Time.deltaTime / fRotTimeX;
			if (fRotTimeY > 0)
				fRotY -= 360 * Time.deltaTime / fRotTimeY;
			if (fRotTimeZ > 0)
				fRotZ -= 360 * Time.deltaTime / fRotTimeZ;

			// Subtracting or adding one full turn keeps each running angle near the -360 to 360
			// range.
			if (fRotX < -360)
				fRotX += 360;
			if (fRotY < -360)
				fRotY += 360;
			if (fRotZ < -360)
				fRotZ += 360;
		}
		else
		{
			if (fRotTimeX > 0)
				fRotX += 360 * Time.deltaTime / fRotTimeX;
			if (fRotTimeY > 0)
				fRotY += 360 * Time.deltaTime / fRotTimeY;
			if (fRotTimeZ > 0)
				fRotZ += 360 * Time.deltaTime / fRotTimeZ;

			if (fRotX > 360)
				fRotX -= 360;
			if (fRotY > 360)
				fRotY -= 360;
			if (fRotZ > 360)
				fRotZ -= 360;
		}

		v.x = fRotX;
		v.y = fRotY;
		v.z = fRotZ;

		transform.localEulerAngles = v;
	}
}
