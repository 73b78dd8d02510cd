using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Starts the game in the MainMenu scene and runs it on commands read from standard input:
// "N [KEY ...]" runs N frames of 1/60 s holding those keys, "click OBJECT METHOD" does what a
// button does, "slide OBJECT VALUE" moves a slider, "show" prints the active objects.
public static class Program
{
    public static void Main()
    {
        // Parsing and the "0.00" formats then use '.' whatever the machine's locale, so "slide
        // Music Slider 0.3" reads as 0.3.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Open();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // The words between the command and the last word, so names with spaces work: "slide Music
        // Slider 0.3" gives "Music Slider" and "0.3".
        var target = string.Join(" ", words.Skip(1).SkipLast(1));
        switch (words[0])
        {
            case "click":
                GameObject.Find(target).SendMessage(words[^1]);
                // Ends the frame so any destroy or scene load the click asks for is done before
                // the next command.
                Engine.EndFrame();
                break;
            case "slide":
                GameObject.Find(target).GetComponent<Slider>().value = float.Parse(words[^1]);
                break;
            case "show":
                Show();
                break;
            default:
                // Key names must match KeyCode members exactly, or Enum.Parse throws; a first word
                // that is no command and no number makes int.Parse throw.
                var keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
                for (int i = int.Parse(words[0]); i > 0 && !Application.quit; i--)
                {
                    Engine.Frame(1f / 60, keys);
                }
                break;
        }
    }

    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var shown = o.GetComponents<Component>().Select(c => c switch
            {
                Text text => $" text \"{text.text}\"",
                AudioSource audio => $" audio {audio.volume:0.00} {(audio.isPlaying ? "playing" : "stopped")} played {audio.playCount}",
                Slider slider => $" slider {slider.value:0.00}",
                _ => ""
            });
            Console.WriteLine($"{o.name} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00})" + string.Concat(shown));
        }
    }
}
