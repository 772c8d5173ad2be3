/*
 * Picks a graphics quality level on first run, stores it in PlayerPrefs under iQualityLevel and
 * applies it, keeps the screen awake and loads the Menu scene; later runs reuse the stored level.
 */
using UnityEngine;

public class QualityMngr : MonoBehaviour
{
    void Start()
    {
        int iQuaLevel = PlayerPrefs.GetInt("iQualityLevel", -1);
        if (iQuaLevel < 0)
        {
            int iShaderLevel = SystemInfo.graphicsShaderLevel;
            float fGraphicPixelFillRate = SystemInfo.graphicsPixelFillrate;
            int iVideoMemorySize = SystemInfo.graphicsMemorySize;
            int iCpuCoreNo = SystemInfo.processorCount;

            // A negative fill rate means the device reported none, so an estimate is built from
            // shader level, then scaled up by core count and up or down by video memory: shader
            // level 30, 4 cores and 1024 MB give 3000 * 2 * 2 = 12000.
            if (fGraphicPixelFillRate < 0)
            {
                if (iShaderLevel < 10)
                    fGraphicPixelFillRate = 1000f;
                else if (iShaderLevel < 20)
                    fGraphicPixelFillRate = 1300f;
                else if (iShaderLevel < 30)
                    fGraphicPixelFillRate = 2000f;
                else
                    fGraphicPixelFillRate = 3000f;

                if (iCpuCoreNo >= 6)
                    fGraphicPixelFillRate *= 3f;
                else if (iCpuCoreNo >= 3)
                    fGraphicPixelFillRate *= 2f;

                if (iVideoMemorySize >= 500)
                    fGraphicPixelFillRate *= 2f;
                else if (iVideoMemorySize <= 130)
                    fGraphicPixelFillRate /= 2f;
            }

            // The threshold grows with pixel count: at 1920x1080 it is (2073600 + 120000) *
            // 0.00003 * 130 ≈ 8555, so 12000 picks level 2, and anything above 60% of it, about
            // 5133, picks level 1.
            float fPixelCheckWeak = (Screen.width * Screen.height + 120000f) * 0.00003f;
            fPixelCheckWeak *= 130.0f;

            if (fGraphicPixelFillRate >= fPixelCheckWeak)
                iQuaLevel = 2;
            else if (fGraphicPixelFillRate > fPixelCheckWeak * 0.6f)
                iQuaLevel = 1;
            else
                iQuaLevel = 0;

            PlayerPrefs.SetInt("iQualityLevel", iQuaLevel);
        }
        QualitySettings.SetQualityLevel(iQuaLevel);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.LoadLevel("Menu");
    }
}
