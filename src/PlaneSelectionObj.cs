/*
 * Turns one tuning value of a PaperFly into a star rating by enabling the first iAct stars of
 * listStar, or, for WindSec, into a seconds label.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaneSelectionObj : MonoBehaviour
{
    public enum SelectionTypes { Speed, RotationMax, RotationHandling, WindSpeed, WindSec, Acceleration };

    public SelectionTypes selectionType;
    public List<GameObject> listStar;
    public UnityEngine.UI.Text txWindSec;

    public void UpdateObj(PaperFly paperFly)
    {
        if (listStar != null)
        {
            for (int i = 0; i < listStar.Count; ++i)
            {
                int iAct = 0;
                switch (selectionType)
                {
                    case SelectionTypes.RotationHandling:
                        // fRotMult 90 gives 50/20 + 0.1 = 2.6, which truncates to 2 stars.
                        iAct = (int)((paperFly.fRotMult - 40f) / 20f + 0.1f);
                        break;
                    case SelectionTypes.Speed:
                        // The cast happens before the integer division, so fVelocity 7.5 gives
                        // (int)3.5 = 3, then 3/2 = 1 star.
                        iAct = (int)(paperFly.fVelocity - 4f) / 2;
                        break;
                    case SelectionTypes.WindSpeed:
                        // 7.5 × 2 = 15 gives (15-18)/6 = -0.5, which truncates to 0 stars.
                        iAct = (int)((paperFly.fVelocity * paperFly.fWindMultMax - 18f) / 6f);
                        break;
                    case SelectionTypes.Acceleration:
                        // fWindAccMult 5 gives 4.01/3 ≈ 1.34, so 1 star.
                        iAct = (int)((paperFly.fWindAccMult - 0.99) / 3);
                        break;
                    default:
                        // Skips SetActive, so for RotationMax and WindSec the stars keep their
                        // current state.
                        continue;
                }

                listStar[i].SetActive(i < iAct);
            }
        }

        if (selectionType == SelectionTypes.WindSec)
        {
            txWindSec.text = ((int)paperFly.fWindInSecMax).ToString() + " sec.";
        }
    }
}
