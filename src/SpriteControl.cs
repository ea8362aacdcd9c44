/*
 * Tells the parent image set when this sprite becomes visible to any camera.
 */
using UnityEngine;


public class SpriteControl : MonoBehaviour
{
    public buttonImageSet PanelParent;
   

    void OnBecameVisible()
    {
        PanelParent.OnChildsVisible ();
    }
    void OnBecameInvisible()
    {
    }
}
