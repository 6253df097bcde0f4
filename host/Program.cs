// The phone's part: registers the game's two scenes, loads LogoScene and turns typed lines into
// input: tap NAME, touch, key NAME, wait SECONDS, show. Ends at the end of input or on Quit.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

Phone.RegisterScene("LogoScene", LogoScene.Build);
Phone.RegisterScene("PlayScene", PlayScene.Build);
SceneManager.LoadScene("LogoScene");
Phone.RunFrame();

string line;
while (!Phone.QuitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    string argument = words.Length > 1 ? words[1].Trim() : "";
    switch (words.Length == 0 ? "" : words[0])
    {
        case "": break;
        case "tap":
            string refused = Phone.Tap(argument);
            if (refused != null) Console.WriteLine(refused);
            break;
        case "touch": Phone.Touch(); break;
        case "key":
            if (Enum.TryParse(argument, out KeyCode key)) Phone.Key(key);
            else Console.WriteLine("no key named " + argument);
            break;
        case "wait":
            if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Phone.Run(seconds);
            else Console.WriteLine("wait takes seconds, e.g. wait 1.5");
            break;
        case "show": Console.Write(Phone.Describe()); break;
        default: Console.WriteLine("commands: tap NAME, touch, key NAME, wait SECONDS, show"); break;
    }
}
