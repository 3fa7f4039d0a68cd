using UnityEngine;

/// <summary>
/// The level script. It raises clearedpoint and clearedpointflow when a drop point has been
/// cleared, which it sees as HpController.count having gone up since its last Update.
/// </summary>
public class Gameplay : MonoBehaviour {

    public static bool clearedpoint;

    public static bool clearedpointflow;

    int lastcount;

    // Update is called once per frame
    void Update () {
        if (HpController.count > lastcount)
        {
            clearedpoint = true;
            clearedpointflow = true;
        }

        lastcount = HpController.count;
    }
}
