/*
 * Gives this object's renderer, or its particle system's renderer, its own copy of the material
 * with the chosen render queue, and destroys that copy when the object is destroyed.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {
    private Material mMat;
    public int renderQueue = 3000;
	// Use this for initialization
	void Start () {
        Renderer ren = GetComponent<Renderer>();

        if(ren == null)
        {
            ParticleSystem ps = GetComponent<ParticleSystem>();
            if (ps != null)
            {
                ren = ps.GetComponent<Renderer>();
            }

        }
        
        if(ren != null)
        {
            // Copying sharedMaterial keeps the queue change away from other renderers that use the
            // same material asset.
            mMat = new Material(ren.sharedMaterial);
            mMat.renderQueue = renderQueue;
            ren.material = mMat;
        }
    }
    private void OnDestroy()
    {
        if(mMat != null)
        {
            Destroy(mMat);
        }
    }
}
