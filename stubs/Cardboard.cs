// Stand-in for the Cardboard SDK's Cardboard component: only the VR mode switch that the code uses.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    public bool VRModeEnabled = true;
}
