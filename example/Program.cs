// Starts the game in "Splash screen" and plays it from standard input, one line a step: an optional
// number of frames, then what is held during them (left, right, jump, v, click), or instead
// "touch A B" / "leave A B", a trigger contact between the objects named A and B. See README.md.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Load("Splash screen");
        Console.WriteLine(Host.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Step(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Console.WriteLine(Host.Status());
        }
    }

    static void Step(string[] words)
    {
        int first = 0;
        int frames;
        if (words.Length > 0 && int.TryParse(words[0], out frames)) first = 1; else frames = 1;
        bool Held(string word) => Array.IndexOf(words, word, first) >= 0;

        Engine.SetAxis("Horizontal", Held("right") ? 1 : Held("left") ? -1 : 0);
        Engine.SetButton("Jump", Held("jump"));
        Engine.SetKey(KeyCode.V, Held("v"));
        if (Held("click"))
        {
            GameObject button = GameObject.Find("MenuButton");
            if (button != null) button.GetComponent<Load1stLevel>().LoadScene(); else Console.WriteLine("no menu button here");
        }
        if (words.Length == first + 3 && (words[first] == "touch" || words[first] == "leave"))
        {
            GameObject a = GameObject.Find(words[first + 1]);
            GameObject b = GameObject.Find(words[first + 2]);
            if (a == null || b == null) Console.WriteLine("no object named " + (a == null ? words[first + 1] : words[first + 2]));
            else if (words[first] == "touch") Engine.Touch(a, b);
            else Engine.Leave(a, b);
        }
        for (int i = 0; i < frames; i++) Host.Frame();
    }
}
