/*
 * Empty generic MonoBehaviour base with two type parameters and no members.
 */
using UnityEngine;

public class AppTeleportContext<Context,Action> : MonoBehaviour
{

}
