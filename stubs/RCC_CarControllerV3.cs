// Stand-in for the vehicle controller of the Realistic Car Controller asset, which can't be had
// here. HpController only switches it on and off, so it drives nothing.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }
