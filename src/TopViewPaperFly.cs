/*
 * Copies the position and heading of the object tagged PaperFly each frame, keeping only its yaw
 * so pitch and roll stay zero.
 */
using UnityEngine;

public class TopViewPaperFly : MonoBehaviour
{
    private PaperFly paperFly;
    private Vector3 v = Vector3.zero;

    private void Start()
    {
        StartGame();
    }

    public void StartGame()
    {
        paperFly = GameObject.FindGameObjectWithTag("PaperFly").GetComponent<PaperFly>();
    }

    private void Update()
    {
        if (paperFly == null)
            return;

        transform.position = paperFly.transform.position;

        v.y = paperFly.transform.localEulerAngles.y;
        transform.localEulerAngles = v;
    }
}
