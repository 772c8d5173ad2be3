/*
 * Moves the camera every physics step toward a tagged camera point and keeps it aimed at the paper
 * plane, but only while the plane's state is Game or Stealth. Start finds the plane and the camera
 * point by tag, and the overload that takes a plane sets them directly. Until one of these runs,
 * FixedUpdate does nothing.
 */
using UnityEngine;


public class Cam : MonoBehaviour
{
	PaperFly paperFly;
	GameObject camPoint;
	
	// Use this for initialization
	void Start ()
	{
		InitPaperFly();
	}
	
	void FixedUpdate ()
	{
        if (paperFly == null)
        {
            return;
        }

        if (paperFly.gameState == PaperFly.GameStates.Game || paperFly.gameState == PaperFly.GameStates.Stealth)
        {
            SetPosition();
        }
	}

    public void InitPaperFly(PaperFly paperSelected)
    {
        paperFly = paperSelected;
        camPoint = GameObject.FindGameObjectWithTag("CamPoint");
    }

    public void InitPaperFly()
    {
        paperFly = GameObject.FindGameObjectWithTag("PaperFly").GetComponent<PaperFly>();
        camPoint = GameObject.FindGameObjectWithTag("CamPoint");
    }

    public void SetPosition()
    {
        // FixedUpdate never takes this branch, because it calls SetPosition only in Game or
        // Stealth. When reached, the branch snaps the camera to the selection point and aims it at
        // the selection look-at point.
        if (paperFly.gameState == PaperFly.GameStates.PlaneSelection)
        {
            GameObject cp = GameObject.FindGameObjectWithTag("SelectionCamPoint");
            GameObject lp = GameObject.FindGameObjectWithTag("SelectionLookAtPoint");
            transform.position = cp.transform.position;
            transform.LookAt(lp.transform.position);
            return;
        }

        // Each step covers a fraction of the remaining distance. With a 0.02 s physics step the
        // factor is 0.1, so a 10-unit gap shrinks to 9, then to 8.1.
        transform.position = Vector3.Lerp(transform.position, camPoint.transform.position, Time.deltaTime * 5.0f);
        transform.LookAt(paperFly.transform.position);
    }
}
