/*
 * The start: plays the game in a console. Progress is kept in PlayerPrefs.txt in the working
 * directory. One command a line on standard input; the screen is printed after each.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerLoop.Reset();
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        PlayerPrefs.Load();
        Console.Write(Host.Start());

        string sLine;
        while ((sLine = Console.ReadLine()) != null)
        {
            if (sLine.Trim() == string.Empty)
                continue;
            Console.WriteLine("> " + sLine.Trim());
            Console.Write(Host.Run(sLine));
        }
        PlayerPrefs.Save();
    }
}
