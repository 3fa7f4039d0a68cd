/*
 * Runs a staged vehicle-parking mission whose stages depend on the loaded scene index and the
 * static stage counter count. Each frame, Update picks the vehicle being driven (busplayer) and
 * its target marker (droppoint) by tag, and enables only that vehicle's RCC_CarControllerV3, arrow
 * and route object. It then measures their x/z offset to show or hide the parking button. The
 * button calls parkingbutton, which sets the static park flag; Update then freezes the vehicle and
 * raises Temphealth, which the UI Image fill mirrors. When Temphealth reaches 1.1, count advances
 * so the next frame selects the next stage, and a one-time pooled "Well Parked!!" label is shown
 * when Gameplay.clearedpointflow is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class HpController : MonoBehaviour {

    /// <summary>
    /// Upper bound on pooled labels: CreateOrUseObj instantiates until 20 exist, then only reuses
    /// inactive ones, and does nothing if all 20 are active.
    /// </summary>
    const int MAX_OBJ = 20;

    /// <summary>
    /// Every FloatingDamage instance created by CreateOrUseObj; entries are never removed, only
    /// reactivated when inactive.
    /// </summary>
    List<FloatingDamage> pooler = new List<FloatingDamage>();

    /// <summary>
    /// Progress bar whose fillAmount is overwritten with Temphealth every frame; which child of
    /// RCCCanvas it points to is chosen in Start and may be switched in Update depending on scene
    /// and count.
    /// </summary>
    public Image Image;

    /// <summary>
    /// Parking progress for the current stage, starting at 0 and completing at 1.1 or more. At the
    /// usual 0.03 per frame, it takes 37 frames from 0 to pass 1.1 (36 frames give only about
    /// 1.08).
    /// </summary>
    public float Temphealth;

    /// <summary>
    /// Vehicle currently being parked; its position is measured against droppoint, and it is frozen
    /// while parking and, in multi-vehicle scenes, after its stage completes.
    /// </summary>
    public GameObject busplayer;

    /// <summary>
    /// Target marker for the current stage; its MeshRenderer is shown while the stage is active and
    /// hidden when the stage completes.
    /// </summary>
    public GameObject droppoint;

    /// <summary>
    /// World-space x offset from busplayer to droppoint, recomputed every frame before the button
    /// range test.
    /// </summary>
    public float xaxis;

    /// <summary>
    /// World-space z offset from busplayer to droppoint, recomputed alongside xaxis.
    /// </summary>
    public float zaxis;

    /// <summary>
    /// Stage index shared by all instances; being static, it is not reset by Start or a scene load,
    /// and this class only ever increments it. Each scene branch in Update maps its values to a
    /// vehicle and target.
    /// </summary>
    public static int count;

    /// <summary>
    /// Per-instance guard: once it leaves 0, the floating label can no longer be triggered by this
    /// component.
    /// </summary>
    public int countpoint;

    /// <summary>
    /// Parking button object, visible only while busplayer is within range of droppoint and park is
    /// false.
    /// </summary>
    public GameObject parking;

    /// <summary>
    /// Route objects, one per vehicle; most stage branches activate only the current vehicle's
    /// route and deactivate the others.
    /// </summary>
    public GameObject wayADP;

    public GameObject wayjugger;

    public GameObject wayBullet;

    public GameObject waypolice;

    public GameObject wayrhino;

    /// <summary>
    /// Scene objects toggled as a pair in some stages of scenes 5, 14 and 9; one is activated and
    /// the other deactivated.
    /// </summary>
    public GameObject uppercube;

    public GameObject lowercube;

    /// <summary>
    /// Parent for spawned labels; SetParent with worldPositionStays false keeps the prefab's local
    /// layout under it.
    /// </summary>
    [SerializeField]
    private Canvas canvas;

    /// <summary>
    /// Set true in scenes 6, 11, 13 and 15 when count reaches 1; not read within this class.
    /// </summary>
    public static bool StopSign = false;

    /// <summary>
    /// Set by parkingbutton and cleared on stage completion. While it is true, Update freezes
    /// busplayer, hides the button and accumulates Temphealth.
    /// </summary>
    public static bool park;

    // Use this for initialization
    void Start () {
        // Progress starts empty for the first stage that this instance sees.
        Temphealth = 0;

        // The button stays hidden until the first range check in Update finds the vehicle close
        // enough.
        parking.SetActive(false);

        // Selects the default "Image" bar under RCCCanvas. The scene checks that follow may
        // replace it with a different bar for stage 0.
        if (Application.loadedLevel != 6 || Application.loadedLevel != 11 || Application.loadedLevel != 13 || Application.loadedLevel != 15)
        {
            Image = GameObject.Find("RCCCanvas").transform.FindChild("Image").GetComponent<Image>();
        }
        

        // In scene 6, stage 0 shows the "Imagefuel" bar in place of the default; Update switches
        // back to "Image" once count is 1.
        if (Application.loadedLevel == 6)
        {
            if (count == 0)
            {
                Image = GameObject.Find("RCCCanvas").transform.FindChild("Imagefuel").GetComponent<Image>();
            }
        }

        // In scenes 11, 13 and 15, stage 0 shows the "Imagecheck" bar, and Update likewise
        // switches back to "Image" at count 1.
        if (Application.loadedLevel == 11 || Application.loadedLevel == 13 || Application.loadedLevel == 15)
        {
            if (count == 0)
            {
                Image = GameObject.Find("RCCCanvas").transform.FindChild("Imagecheck").GetComponent<Image>();
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        // While count is 1 in these scenes, the "Image" lookup repeats every frame, which undoes
        // the stage-0 bar choice made in Start.
        if (Application.loadedLevel == 6)
        {
            if (count == 1)
            {
                Image = GameObject.Find("RCCCanvas").transform.FindChild("Image").GetComponent<Image>();
            }
        }

        if (Application.loadedLevel == 11 || Application.loadedLevel == 13 || Application.loadedLevel == 15)
        {
            if (count == 1)
            {
                Image = GameObject.Find("RCCCanvas").transform.FindChild("Image").GetComponent<Image>();
            }
        }

        // Mirrors progress onto the bar. Unity clamps fillAmount to 0..1, so the bar already looks
        // full for values between 1 and 1.1.
        Image.fillAmount = Temphealth;

        // Scenes 2 and 10 run three stages: ADP at count 0, jugger at 1, Bullet at 2. Each branch
        // re-finds every object by tag every frame and enables only the current vehicle's
        // controller, arrow and route.
        if (Application.loadedLevel == 2 || Application.loadedLevel == 10)
        {
            if (count == 0)
            {
                busplayer = GameObject.FindGameObjectWithTag("ADP");

                droppoint = GameObject.FindGameObjectWithTag("ADPHP");

                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(true); 
                wayjugger.SetActive(false);
                wayBullet.SetActive(false);

            }

            else if (count == 1)
            {

                busplayer = GameObject.FindGameObjectWithTag("jugger");

                droppoint = GameObject.FindGameObjectWithTag("juggerHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(false);
                wayjugger.SetActive(true);
                wayBullet.SetActive(false);
            }

            else if (count == 2)
            {

                busplayer = GameObject.FindGameObjectWithTag("Bullet");

                droppoint = GameObject.FindGameObjectWithTag("BulletHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = true;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = true;

                wayADP.SetActive(false);
                wayjugger.SetActive(false);
                wayBullet.SetActive(true);
            }
            else if (count >= 3)
            {
                Temphealth = 0;
            }


            
        }

        // Scenes 4 and 12 use the same three vehicles in reverse order: Bullet at 0, jugger at 1,
        // ADP at 2. The count 0 test starts its own if chain, but since the values are disjoint,
        // only one branch runs per frame.
        if (Application.loadedLevel == 4 ||Application.loadedLevel == 12)
        {
            if (count == 2)
            {
                busplayer = GameObject.FindGameObjectWithTag("ADP");

                droppoint = GameObject.FindGameObjectWithTag("ADPHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(true);
                wayjugger.SetActive(false);
                wayBullet.SetActive(false);

            }

            else if (count == 1)
            {

                busplayer = GameObject.FindGameObjectWithTag("jugger");

                droppoint = GameObject.FindGameObjectWithTag("juggerHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(false);
                wayjugger.SetActive(true);
                wayBullet.SetActive(false);
            }


            if (count == 0)
            {
                busplayer = GameObject.FindGameObjectWithTag("Bullet");

                droppoint = GameObject.FindGameObjectWithTag("BulletHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = true;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = true;

                wayADP.SetActive(false);
                wayjugger.SetActive(false);
                wayBullet.SetActive (true);
            }
            else if (count >= 3)
            {
                Temphealth = 0;
            }

        }


        // Scenes 5 and 14 run five stages: ADP, jugger, Bullet, police, rhino. Every branch also
        // keeps the police and rhino controllers, arrows and routes off unless it is their own
        // stage.
        if (Application.loadedLevel == 5 || Application.loadedLevel == 14)
        {
            if (count == 0)
            {
                busplayer = GameObject.FindGameObjectWithTag("ADP");

                droppoint = GameObject.FindGameObjectWithTag("ADPHP");

                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("police").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowpolice").GetComponent<MeshRenderer>().enabled =false;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled =false;

                wayADP.SetActive(true);
                wayjugger.SetActive(false);
                wayBullet.SetActive(false);

                waypolice.SetActive(false);
                wayrhino.SetActive(false);
            }

            else if (count == 1)
            {

                busplayer = GameObject.FindGameObjectWithTag("jugger");

                droppoint = GameObject.FindGameObjectWithTag("juggerHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("police").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowpolice").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(false);
                wayjugger.SetActive(true);
                wayBullet.SetActive(false);

                waypolice.SetActive(false);
                wayrhino.SetActive(false);
            }

            else if (count == 2)
            {
                busplayer = GameObject.FindGameObjectWithTag("Bullet");

                droppoint = GameObject.FindGameObjectWithTag("BulletHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = true;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("police").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowpolice").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(false);
                wayjugger.SetActive(false);
                wayBullet.SetActive(true);

                waypolice.SetActive(false);
                wayrhino.SetActive(false);
            }

            else if (count == 3)
            {
                busplayer = GameObject.FindGameObjectWithTag("police");

                droppoint = GameObject.FindGameObjectWithTag("policeHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("police").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowpolice").GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled =false;


                // Police and rhino stages deactivate uppercube and activate lowercube.
                uppercube.SetActive(false);
                lowercube.SetActive(true);

                wayADP.SetActive(false);
                wayjugger.SetActive(false);
                wayBullet.SetActive(false);

                waypolice.SetActive(true);
                wayrhino.SetActive(false);
            }

            else if (count == 4)
            {
                busplayer = GameObject.FindGameObjectWithTag("rhino");

                droppoint = GameObject.FindGameObjectWithTag("rhinoHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("police").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowpolice").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = true;

                uppercube.SetActive(false);
                lowercube.SetActive(true);

                wayADP.SetActive(false);
                wayjugger.SetActive(false);
                wayBullet.SetActive(false);

                waypolice.SetActive(false);
                wayrhino.SetActive(true);
            }


            else if (count >= 5)
            {
                Temphealth = 0;
            }


        }

        // Scenes 6, 11, 13 and 15 use a single vehicle tagged "Player", whose controller is
        // re-enabled every frame. Stage 0 targets ADPHP and stage 1 targets juggerHP.
        if (Application.loadedLevel == 6 || Application.loadedLevel == 11 || Application.loadedLevel == 13 || Application.loadedLevel == 15)
        {

            busplayer = GameObject.FindGameObjectWithTag ("Player");
            busplayer.GetComponent<RCC_CarControllerV3> ().enabled = true;

            if (count == 0)
            {
                busplayer = GameObject.FindGameObjectWithTag ("Player");

                droppoint = GameObject.FindGameObjectWithTag ("ADPHP");
                droppoint.GetComponent<MeshRenderer> ().enabled = true;

                wayADP.SetActive (true);
                wayjugger.SetActive (false);
            }

            else if (count == 1)
            {
                StopSign = true;
                // Parking in stage 0 left this vehicle frozen through the park flag, and
                // completion in these scenes does not unfreeze it. Clearing the constraints here
                // lets it drive to the second target.
                busplayer.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;

                droppoint = GameObject.FindGameObjectWithTag("juggerHP");


                wayADP.SetActive(false);
                wayjugger.SetActive (true);                
            }


            else if (count >= 2)
            {
                Temphealth = 0;
            }
        }

        // Scene 7 alternates vehicles: rhino to juggerHP, then police to ADPHP, then rhino again
        // to rhinoHP.
        if (Application.loadedLevel == 7)
        {
            if (count == 0)
            {
                busplayer = GameObject.FindGameObjectWithTag("rhino");

                droppoint = GameObject.FindGameObjectWithTag("juggerHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("police").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowpolice").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = true;

                wayADP.SetActive(true);
                wayjugger.SetActive(false);
                wayBullet.SetActive(false);
            }

            else if (count == 1)
            {

                busplayer = GameObject.FindGameObjectWithTag("police");

                droppoint = GameObject.FindGameObjectWithTag("ADPHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("police").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowpolice").GetComponent<MeshRenderer>().enabled = true;

                wayADP.SetActive(false);
                wayjugger.SetActive(true);
                wayBullet.SetActive(false);
            }

            else if (count == 2)
            {

                busplayer = GameObject.FindGameObjectWithTag("rhino");

                droppoint = GameObject.FindGameObjectWithTag("rhinoHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                // Rhino was frozen when stage 0 completed, so its constraints are released before
                // it is driven again.
                busplayer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("police").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowpolice").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(false);
                wayjugger.SetActive(false);
                wayBullet.SetActive(true);
            }

            else if (count >= 3)
            {
                Temphealth = 0;
            }
        }

        // Scene 8 has one stage: the "Player" vehicle parks at ADPHP, and any count of 1 or more
        // just holds progress at 0.
        if (Application.loadedLevel == 8)
        {
            busplayer = GameObject.FindGameObjectWithTag("Player");

            if (count == 0)
            {
                busplayer = GameObject.FindGameObjectWithTag("Player");

                droppoint = GameObject.FindGameObjectWithTag("ADPHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                wayADP.SetActive(true);
            }

            else if (count >= 1)
            {
                Temphealth = 0;
            }

        }

        // Scene 9 runs four stages with count mapped in descending tag order: rhino at 0, Bullet
        // at 1, jugger at 2, ADP at 3. Progress is held at 0 from 4 onward.
        if (Application.loadedLevel == 9)
        {

            if (count == 3)
            {
                busplayer = GameObject.FindGameObjectWithTag("ADP");

                droppoint = GameObject.FindGameObjectWithTag("ADPHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(true);
                wayjugger.SetActive(false);
                wayBullet.SetActive(false);

                wayrhino.SetActive(false);
            }

            else if (count == 2)
            {
                busplayer = GameObject.FindGameObjectWithTag("jugger");

                droppoint = GameObject.FindGameObjectWithTag("juggerHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(false);
                wayjugger.SetActive(true);
                wayBullet.SetActive(false);

                wayrhino.SetActive(false);
            }


            else if (count == 1)
            {

                busplayer = GameObject.FindGameObjectWithTag("Bullet");

                droppoint = GameObject.FindGameObjectWithTag("BulletHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = true;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = false;

                wayADP.SetActive(false);
                wayjugger.SetActive(false);
                wayBullet.SetActive(true);

                wayrhino.SetActive(false);

                // The Bullet stage shows uppercube and hides lowercube; the rhino stage does the
                // reverse.
                uppercube.SetActive(true);
                lowercube.SetActive(false);

            }


            else if (count == 0)
            {

                busplayer = GameObject.FindGameObjectWithTag("rhino");

                droppoint = GameObject.FindGameObjectWithTag("rhinoHP");

                droppoint.GetComponent<MeshRenderer>().enabled = true;

                GameObject.FindGameObjectWithTag("ADP").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("jugger").GetComponent<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("Bullet").GetComponent<RCC_CarControllerV3>().enabled = false;

                GameObject.FindGameObjectWithTag("arrowADP").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowjugger").GetComponent<MeshRenderer>().enabled = false;
                GameObject.FindGameObjectWithTag("arrowbullet").GetComponent<MeshRenderer>().enabled = false;

                GameObject.FindGameObjectWithTag("rhino").GetComponent<RCC_CarControllerV3>().enabled = true;
                GameObject.FindGameObjectWithTag("arrowrhino").GetComponent<MeshRenderer>().enabled = true;

                uppercube.SetActive(false);
                lowercube.SetActive(true);

                wayADP.SetActive(false);
                wayjugger.SetActive(false);
                wayBullet.SetActive(false);

                wayrhino.SetActive(true);
            }

            else if ( count >= 4)
            {
                Temphealth = 0;
            }

        }

        // Shows the label only once per component: the Gameplay flags are cleared and countpoint
        // is raised, so later frames skip this even if clearedpointflow is set again.
        if (countpoint == 0)
        {
            if (Gameplay.clearedpointflow)
            {
                // Scheduled by method name through Invoke, so renaming CreateOrUseObj is not
                // caught by the compiler and the call would stop firing.
                Invoke("CreateOrUseObj", 0);
                Gameplay.clearedpointflow = false;
                Gameplay.clearedpoint = false;
                countpoint++;
            }

        }



        // Stage completion: the threshold is 1.1, above the bar's visible maximum of 1.
        if(Temphealth >= 1.1f)
        {
            park = false;

            // In multi-vehicle scenes, the finished vehicle loses its controller and is frozen in
            // place, and count++ makes the next frame's branch pick the next vehicle.
            if (Application.loadedLevel == 2 || Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 12 || Application.loadedLevel == 14)
            {

                busplayer.GetComponent<RCC_CarControllerV3>().enabled = false;
                busplayer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                droppoint.GetComponent<MeshRenderer>().enabled = false;
                count++;
                park = false;
                Temphealth = 0;
            }

            // In single-vehicle scenes the controller is left enabled and only the marker and bar
            // are cleared. For scenes 6, 11, 13 and 15, the stage 1 branch then releases the
            // freeze.
            if (Application.loadedLevel == 6 || Application.loadedLevel == 8|| Application.loadedLevel == 11 || Application.loadedLevel == 13 || Application.loadedLevel == 15)
            {
                droppoint.GetComponent<MeshRenderer>().enabled = false;
                Image.fillAmount = 0f;
                count++;
                park = false;
                Temphealth = 0;
            }

        }

        // Both busplayer and droppoint must be non-null here; they come from the scene branches
        // above or from their serialized values.
        xaxis = droppoint.transform.position.x - busplayer.transform.position.x;

        zaxis = droppoint.transform.position.z - busplayer.transform.position.z;

        // The button shows only inside an open box of ±1 in x and ±0.5 in z. For example, an x
        // offset of 0.8 with a z offset of 0.6 keeps it hidden.
        if (xaxis < 1f && xaxis >-1f)
        {
            if (zaxis < 0.5f && zaxis > -0.5f)
            {
                parking.SetActive(true);
            }
            else
            {
                parking.SetActive(false);
            }

            
        }

        else
        {
            parking.SetActive(false);
        }

        // While parking, the vehicle is held fully frozen and the button is hidden again,
        // overriding the range check above in the same frame.
        if(park == true)
        {
            busplayer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            parking.SetActive(false);

            // These scene-specific additions stack with the unconditional 0.03 below. Stage 0
            // therefore gains 0.0301 per frame (about 37 frames to 1.1), and later stages gain
            // 0.06 (19 frames, since 18 frames give about 1.08).
            if (Application.loadedLevel == 6 || Application.loadedLevel == 11 || Application.loadedLevel == 13 || Application.loadedLevel == 15)
            {
                if (count == 0)
                {
                    Temphealth += .0001f;


                }

                else
                {
                    Temphealth += .03f;
                }
            }

                // Applied in every scene while park is true. For scenes with no extra branch, this
                // alone sets the fill rate.
                Temphealth += .03f;


        }

	}

    /// <summary>
    /// Only sets the static flag; freezing, filling and completion all happen in the following
    /// Update calls. Because park is static, every instance of this component sees it.
    /// </summary>
    public void parkingbutton()
    {
        park = true;

        print("true");
    }




    /// <summary>
    /// Gets a label from the pool, creating one while fewer than 20 exist, otherwise reactivating
    /// the first inactive one. It places the label at this object's screen position, sets its text
    /// and calls ShowMe.
    /// </summary>
    public void CreateOrUseObj()
    {
        FloatingDamage pooledObj;
        if (pooler.Count < MAX_OBJ)
        {
            // The prefab is loaded from Resources by path on each creation; Instantiate returns
            // Object, hence the cast to GameObject.
            GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/FloatingDamage 1"));
            go.transform.SetParent(canvas.transform, false);
            pooledObj = go.GetComponent<FloatingDamage>();
            pooler.Add(pooledObj);
        }
        else
        {
            // With exactly 20 pooled and all active, no label is shown. Otherwise at least one is
            // inactive, so First on the next line finds a match.
            if (pooler.Where(f => f.gameObject.activeSelf == true).Count() == MAX_OBJ) return;
            pooledObj = pooler.Where(f => f.gameObject.activeSelf == false).First();
            pooledObj.gameObject.SetActive(true);
        }

        // Converts this component's world position to screen pixels through Camera.main, which
        // must exist at call time.
        pooledObj.transform.position = Camera.main.WorldToScreenPoint(this.transform.position);
        pooledObj.TextDamage.text = "Well Parked!!";
        pooledObj.ShowMe();
        // Destroy targets the TextDamage component rather than the pooled GameObject, removing
        // that component after 5 seconds.
        Destroy(pooledObj.TextDamage, 5.0f);

    }




}
