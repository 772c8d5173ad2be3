/*
 * Holds an info text and a retry button handler that calls UserSettings.LoadLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrushedScreen : MonoBehaviour
{
    public Text txInfo;

    public void BtnTryAgainClicked()
    {
        UserSettings.LoadLevel();
    }
}
