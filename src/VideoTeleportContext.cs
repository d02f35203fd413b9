/*
 * Closes AppTeleportContext over GameObject and MediaPlayerCtrl; every region is empty, so it adds
 * no members of its own.
 */
using UnityEngine;
public class VideoTeleportContext : AppTeleportContext<GameObject, MediaPlayerCtrl>
{
	#region properties
	#endregion

	#region private_members
	#endregion

	#region lifecycle

	#endregion

	#region implements
	#endregion

	#region  event_handlers
	#endregion

	#region public_methods
	#endregion

	#region private_methods
	#endregion

	#region static_methods
	#endregion
}
