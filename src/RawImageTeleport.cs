using UnityEngine;
using UnityEngine.UI;
using LitJson;
/// <summary>
/// Adds nothing to AppTeleportImpl; prepareContent only defers to the base.
/// </summary>
public class RawImageTeleport : AppTeleportImpl
{

    // Use this for initialization
    void Start()
    {




    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void prepareContent()
    {
        base.prepareContent();
    }
}
