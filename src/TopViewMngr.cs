/*
 * Switches between two top-down floor cameras by the plane's height: once StartGame supplies the
 * PaperFly, a coroutine checks once a second whether it is below fFloorY and keeps only the
 * matching camera active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TopViewMngr : MonoBehaviour
{
    public Camera camFloor0;
    public Camera camFloor1;
    public float fFloorY;
    
    private PaperFly paperFly;

	private void Start () {
        
	}
	
	/// <summary>
	/// StartCoroutine needs this object active; Player.StartGame activates it before calling.
	/// </summary>
	public void StartGame(PaperFly paperSelected)
    {
        paperFly = paperSelected;

        StartCoroutine("UpdateCam");
    }

    IEnumerator UpdateCam()
    {
        while (true)
        {
            // The check is skipped unless both cameras are assigned; a plane exactly at fFloorY
            // counts as the upper floor.
            if (camFloor0 != null && camFloor1 != null)
            {
                if (paperFly.transform.position.y < fFloorY)
                {
                    ActivateCamera(camFloor0);
                    DeactivateCamera(camFloor1);
                }
                else
                {
                    ActivateCamera(camFloor1);
                    DeactivateCamera(camFloor0);
                }
            }

            yield return new WaitForSeconds(1f);
        }
    }

    private void SetCamPos(Camera c)
    {
        if (c == null)
            return;

        if (!c.gameObject.activeSelf)
            return;

        Vector3 v = new Vector3(paperFly.transform.position.x, c.gameObject.transform.position.y, paperFly.transform.position.z);
        c.gameObject.transform.position = v;
    }

    /// <summary>
    /// Activate and deactivate ignore null cameras and leave a camera already in the wanted state
    /// untouched.
    /// </summary>
    private void ActivateCamera(Camera cam)
    {
        if (cam == null)
            return;

        if (cam.gameObject.activeSelf)
            return;

        cam.gameObject.SetActive(true);
    }

    private void DeactivateCamera(Camera cam)
    {
        if (cam == null)
            return;

        if (!cam.gameObject.activeSelf)
            return;

        cam.gameObject.SetActive(false);
    }
}
