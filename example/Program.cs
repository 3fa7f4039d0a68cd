using System;
using System.Linq;
using UnityEngine;

// The start: plays Unity's part for one level. It loads the level, runs its first frame, then
// reads the player's commands, one a line, and after each prints one line of state.

int level;
// Only 2 and 4 through 15 pass. A missing, extra or non-numeric argument, or the number 3, prints
// the usage line and exits with 1.
if (args.Length != 1 || !int.TryParse(args[0], out level) || level < 2 || level == 3 || level > 15)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- LEVEL (2 or 4 to 15)");
    return 1;
}

HpController hp = Level.Load(level);
// Each script's Start runs on this frame, so it has run once before the first state is printed.
PlayerLoop.Frame();
Console.WriteLine(State());

for (string line; (line = Console.ReadLine()) != null; )
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float x, z;
    int frames;

    if (words.Length == 3 && words[0] == "drive" && float.TryParse(words[1], out x) && float.TryParse(words[2], out z))
    {
        // The name is read before Drive runs its frame, so the message names the vehicle that was
        // asked to move, even if that frame switches hp.busplayer.
        string name = hp.busplayer.name;
        Console.WriteLine((Level.Drive(hp, x, z) ? "" : name + " is frozen or its controller off, and does not move; ") + State());
    }
    else if (words.Length == 1 && words[0] == "park")
    {
        Console.WriteLine((Level.Tap(hp) ? "tapped; " : "the park button is hidden and can't be tapped; ") + State());
    }
    else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames) && frames >= 0)
    {
        // wait 0 runs no frame and just prints the state. A negative count falls through to the
        // help line.
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame();
        }
        Console.WriteLine(State());
    }
    else
    {
        Console.WriteLine("commands: drive X Z | park | wait N");
    }
}
return 0;

string State()
{
    Func<GameObject, string> at = o => string.Format("{0} ({1}, {2})", o.name, o.transform.position.x, o.transform.position.z);
    // Each tag yields the first active object that has it. An inactive object, one outside the
    // level's cast, comes back null and is dropped. Only objects that pass the on test are named.
    Func<string[], Func<GameObject, bool>, string> names = (tags, on) => string.Join(" ", tags.Select(GameObject.FindGameObjectWithTag).Where(o => o != null && on(o)).Select(o => o.name));
    string ways = string.Join(" ", Level.Waypoints(hp).Where(o => o.activeSelf).Select(o => o.name));
    // Find skips inactive objects, so the trailing message text is printed only while the pooled
    // clone is visible.
    GameObject message = GameObject.Find("FloatingDamage 1(Clone)");

    return string.Format("level {0} count {1}: {2} -> {3}; controllers on: {4}; arrows on: {5}; drop points shown: {6}; waypoints on: {7}; button {8}; bar {9} {10:0.00}; {11} {12}{13}",
        level, HpController.count, at(hp.busplayer), at(hp.droppoint), names(Level.vehicles, o => o.GetComponent<RCC_CarControllerV3>().enabled),
        names(Level.arrows, o => o.GetComponent<MeshRenderer>().enabled), names(Level.droppoints, o => o.GetComponent<MeshRenderer>().enabled), ways,
        hp.parking.activeSelf ? "shown" : "hidden", hp.Image.gameObject.name, hp.Image.fillAmount, hp.busplayer.name, hp.busplayer.GetComponent<Rigidbody>().constraints,
        message == null ? "" : "; " + message.GetComponent<FloatingDamage>().TextDamage.text);
}
