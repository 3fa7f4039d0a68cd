using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: builds a level's scene as HpController expects it, as Unity does when it
/// loads the level's scene file, and the player's actions in it.
/// </summary>
public static class Level {

    public static readonly string[] vehicles = { "ADP", "jugger", "Bullet", "police", "rhino", "Player" };

    public static readonly string[] arrows = { "arrowADP", "arrowjugger", "arrowbullet", "arrowpolice", "arrowrhino" };

    public static readonly string[] droppoints = { "ADPHP", "juggerHP", "BulletHP", "policeHP", "rhinoHP" };

    /// <summary>
    /// Begins a new scene for that level, with the scripts' statics as at the game's start, and
    /// builds it. Vehicle i stands at (10 i, 0) and drop point i at (10 i, 20). The waypoints and
    /// cubes start hidden: HpController shows the current ones.
    /// </summary>
    public static HpController Load(int level)
    {
        PlayerLoop.NewScene(level);
        HpController.count = 0;
        HpController.park = false;
        HpController.StopSign = false;
        Gameplay.clearedpoint = false;
        Gameplay.clearedpointflow = false;

        string[] cast = Cast(level).Split(' ');
        for (int i = 0; i < vehicles.Length; i++)
        {
            GameObject vehicle = Make(vehicles[i], new Vector3(10 * i, 0, 0), cast);
            vehicle.AddComponent<RCC_CarControllerV3>();
            vehicle.AddComponent<Rigidbody>();
        }

        for (int i = 0; i < droppoints.Length; i++)
        {
            Make(arrows[i], new Vector3(10 * i, 2, 0), cast).AddComponent<MeshRenderer>();
            Make(droppoints[i], new Vector3(10 * i, 0, 20), cast).AddComponent<MeshRenderer>();
        }

        GameObject rcccanvas = new GameObject("RCCCanvas");
        foreach (string bar in new[] { "Image", "Imagefuel", "Imagecheck" })
        {
            GameObject image = new GameObject(bar);
            image.AddComponent<Image>();
            image.transform.SetParent(rcccanvas.transform, false);
        }

        Make("MainCamera", new Vector3(0, 50, 0), new[] { "MainCamera" }).AddComponent<Camera>();
        new GameObject("Gameplay").AddComponent<Gameplay>();

        GameObject prefab = new GameObject("FloatingDamage 1");
        GameObject text = new GameObject("Text");
        text.transform.SetParent(prefab.transform, false);
        prefab.AddComponent<FloatingDamage>().TextDamage = text.AddComponent<Text>();
        Resources.Add("Prefabs/FloatingDamage 1", prefab);

        HpController hp = new GameObject("HpController").AddComponent<HpController>();
        hp.parking = new GameObject("parking");
        hp.wayADP = new GameObject("wayADP");
        hp.wayjugger = new GameObject("wayjugger");
        hp.wayBullet = new GameObject("wayBullet");
        hp.waypolice = new GameObject("waypolice");
        hp.wayrhino = new GameObject("wayrhino");
        hp.uppercube = new GameObject("uppercube");
        hp.lowercube = new GameObject("lowercube");
        foreach (GameObject way in Waypoints(hp))
        {
            way.SetActive(false);
        }
        typeof(HpController).GetField("canvas", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(hp, rcccanvas.AddComponent<Canvas>());
        return hp;
    }

    /// <summary>
    /// The waypoints and cubes that HpController shows and hides.
    /// </summary>
    public static GameObject[] Waypoints(HpController hp)
    {
        return new[] { hp.wayADP, hp.wayjugger, hp.wayBullet, hp.waypolice, hp.wayrhino, hp.uppercube, hp.lowercube };
    }

    /// <summary>
    /// The player drives the current vehicle to x, z, unless it is frozen or its controller is
    /// off; then one frame runs. Returns whether it moved.
    /// </summary>
    public static bool Drive(HpController hp, float x, float z)
    {
        GameObject vehicle = hp.busplayer;
        bool moves = vehicle.GetComponent<RCC_CarControllerV3>().enabled && vehicle.GetComponent<Rigidbody>().constraints != RigidbodyConstraints.FreezeAll;

        if (moves)
        {
            vehicle.transform.position = new Vector3(x, vehicle.transform.position.y, z);
        }
        PlayerLoop.Frame();
        return moves;
    }

    /// <summary>
    /// The player taps the park button, whose onClick calls parkingbutton. A hidden button can't
    /// be tapped. Returns whether it was.
    /// </summary>
    public static bool Tap(HpController hp)
    {
        if (hp.parking.activeSelf)
        {
            hp.parkingbutton();
        }
        return hp.parking.activeSelf;
    }

    /// <summary>
    /// The tags of the vehicles, arrows and drop points that the level uses. The others are built
    /// inactive, as if the level's scene had none.
    /// </summary>
    static string Cast(int level)
    {
        switch (level)
        {
            case 5: case 14: return "ADP jugger Bullet police rhino arrowADP arrowjugger arrowbullet arrowpolice arrowrhino ADPHP juggerHP BulletHP policeHP rhinoHP";
            case 7: return "police rhino arrowpolice arrowrhino ADPHP juggerHP rhinoHP";
            case 8: return "Player ADPHP";
            case 9: return "ADP jugger Bullet rhino arrowADP arrowjugger arrowbullet arrowrhino ADPHP juggerHP BulletHP rhinoHP";
            case 6: case 11: case 13: case 15: return "Player ADPHP juggerHP";
            default: return "ADP jugger Bullet arrowADP arrowjugger arrowbullet ADPHP juggerHP BulletHP";
        }
    }

    static GameObject Make(string tag, Vector3 position, string[] cast)
    {
        GameObject made = new GameObject(tag) { tag = tag };
        made.transform.position = position;
        made.SetActive(cast.Contains(tag));
        return made;
    }
}
