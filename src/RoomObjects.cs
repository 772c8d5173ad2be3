/*
 * Tracks whether a collider tagged PaperFly is inside this trigger, setting bUserIn on enter and
 * clearing it on exit.
 */
using UnityEngine;

public class RoomObjects : MonoBehaviour
{
    [HideInInspector]
    public bool bUserIn;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "PaperFly")
            return;

        bUserIn = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag != "PaperFly")
            return;

        bUserIn = false;
    }
}
