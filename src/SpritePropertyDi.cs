using UnityEngine;

/// <summary>
/// Holds a handler that an animation or button event can call to hide this object.
/// </summary>
public class SpritePropertyDi : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    public void hidegameobject() {
        this.gameObject.SetActive(false);
    }
}
