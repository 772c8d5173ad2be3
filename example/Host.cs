/*
 * Does Unity's part for the game: registers the scenes, builds the first one, and runs one
 * command at a time, returning what the screen shows after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own: Start builds the scenes, and each Run and Screen call looks objects
/// up by name, tag or type in whatever scene is live at that moment.
/// </summary>
public static class Host
{
    // Every command but "wait" is followed by this much play, enough for a menu switch.
    public const float fCommandTime = 0.25f;

    public static string Start()
    {
        // Pairs each scene name with the Scenes method that builds it; the first scene itself is
        // built directly two lines below.
        PlayerLoop.RegisterScene("Menu", Scenes.BuildMenu);
        PlayerLoop.RegisterScene("House000", Scenes.BuildHouse);
        Scenes.BuildFirst();
        // Plays one command's worth of time before the first read, so the returned screen already
        // reflects startup.
        PlayerLoop.RunFrames(fCommandTime);
        return Screen();
    }

    public static string Run(string sCommand)
    {
        // Splits at the first space only: "set Sensitivity 2.5" gives "set" and "Sensitivity 2.5".
        // A blank command gives one empty word, which falls to the help text.
        string[] listWords = sCommand.Trim().Split(new char[] { ' ' }, 2);
        string sArg = listWords.Length > 1 ? listWords[1].Trim() : string.Empty;
        float fPlay = fCommandTime;

        switch (listWords[0])
        {
            case "click":
                Button btn = Find<Button>(sArg);
                // A missing, disabled or non-interactable button returns at once, and no play time
                // runs.
                if (btn == null || !btn.interactable)
                    return "no button " + sArg + "\n" + Screen();
                btn.onClick.Invoke();
                break;
            case "set":
                string[] listSet = sArg.Split(' ');
                Slider slider = Find<Slider>(listSet[0]);
                if (slider == null || listSet.Length < 2)
                    return "no slider " + sArg + "\n" + Screen();
                // Invariant culture makes "2.5" parse with a dot on any machine. A UI Slider
                // clamps the value to its range and raises onValueChanged when the value changes.
                slider.value = float.Parse(listSet[1], CultureInfo.InvariantCulture);
                break;
            case "key":
                // A bare "key" sets KeyCode.None; names match case-insensitively, so "w" gives
                // KeyCode.W.
                Input.SetKey(sArg == string.Empty ? KeyCode.None : (KeyCode)Enum.Parse(typeof(KeyCode), sArg, true));
                break;
            case "mouse":
                string[] listPos = sArg.Split(' ');
                Input.mousePosition = new Vector3(float.Parse(listPos[0], CultureInfo.InvariantCulture), float.Parse(listPos[1], CultureInfo.InvariantCulture), 0f);
                break;
            case "hit":
                // The plane is whichever active object tagged PaperFly the lookup returns, and the
                // target must carry a Collider.
                GameObject goPlane = GameObject.FindGameObjectWithTag("PaperFly");
                GameObject goOther = GameObject.Find(sArg);
                if (goPlane == null || goOther == null || goOther.GetComponent<Collider>() == null)
                    return "nothing to hit " + sArg + "\n" + Screen();
                PlayerLoop.Hit(goPlane, goOther);
                break;
            case "wait":
                // Only "wait" changes how long the play after a command lasts.
                fPlay = float.Parse(sArg, CultureInfo.InvariantCulture);
                break;
            default:
                return "commands: click NAME, set NAME VALUE, key K, key, mouse X Y, hit NAME, wait S\n" + Screen();
        }
        PlayerLoop.RunFrames(fPlay);
        return Screen();
    }

    /// <summary>
    /// Returns null unless an active object of that name exists and its T component is enabled.
    /// </summary>
    private static T Find<T>(string sName) where T : Behaviour
    {
        GameObject go = GameObject.Find(sName);
        T comp = go != null ? go.GetComponent<T>() : null;
        return comp != null && comp.enabled ? comp : null;
    }

    // The text of every active Text and GUIText, then the active, interactable buttons and sliders.
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Behaviour comp in UnityEngine.Object.FindObjectsOfType<Behaviour>())
        {
            string sText = comp is Text ? ((Text)comp).text : (comp is GUIText ? ((GUIText)comp).text : null);
            // Newlines become spaces so each component stays on one output line.
            if (comp.enabled && !string.IsNullOrEmpty(sText))
                sb.Append(comp.name).Append(": ").Append(sText.Replace("\n", " ")).Append('\n');
        }
        if (BannerView.current != null && BannerView.current.isShown)
            sb.Append("[banner ad]\n");
        List<string> listControls = new List<string>();
        foreach (Selectable sel in UnityEngine.Object.FindObjectsOfType<Selectable>())
        {
            // A slider prints as name=value with at most two decimals, e.g. Sensitivity=2.5.
            if (sel.enabled && sel.interactable)
                listControls.Add(sel is Slider ? sel.name + "=" + ((Slider)sel).value.ToString("0.##", CultureInfo.InvariantCulture) : sel.name);
        }
        sb.Append("[buttons] ").Append(string.Join(" ", listControls)).Append('\n');
        return sb.ToString();
    }
}
