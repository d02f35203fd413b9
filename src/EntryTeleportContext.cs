/*
 * Fixes both type parameters of the empty context base to GameObject.
 */
using UnityEngine;

public class EntryTeleportContext : AppTeleportContext<GameObject,GameObject>
{
}
