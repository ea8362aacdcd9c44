/*
 * Each map section carries one of these controllers with its section number. When the section
 * becomes visible, it makes sure its own section and the next one are loaded from Resources
 * asynchronously, and it destroys the sections at Maptag-1 and Maptag+2. Loaded flags and
 * visibility flags live in the parent LevelSceneLoadingMap, which all sections share.
 */
using UnityEngine;
using System.Collections;

public class LevelMapController : MonoBehaviour {

    /// <summary>
    /// This value indexes TagsInvisible at Maptag-1 (12 entries) and Maps up to Maptag+2 (14
    /// entries), so it must lie between 1 and 12.
    /// </summary>
    public int Maptag = 0;
    public bool isLoad = true;
    LevelSceneLoadingMap LM;
    void Start()
    {
        LM = transform.GetComponentInParent<LevelSceneLoadingMap>();
    }
    void OnBecameVisible()
    {
        if (isLoad)
        {
            // A controller with isLoad set records true here while it is on screen and false when
            // it leaves.
            LM.setTagInvisible(Maptag - 1, true);
            // The flag is set before the coroutine starts, so a repeated visibility event during a
            // slow load does not start a second copy.
            if (!LM.getMap(Maptag))
            {
                LM.setMap(Maptag, true);
                LoadMap(Maptag.ToString());
            }
            if (!LM.getMap(Maptag + 1))
            {
                LM.setMap(Maptag + 1, true);
                LoadMap((Maptag + 1).ToString());
            }

            // Unloads the section behind; Find expects the "MapN(Clone)" name Unity gives
            // instantiated prefabs, and a section still loading has no copy yet, so it stays
            // flagged as loaded.
            if (Maptag > 1 && LM.getMap(Maptag - 1))
            {
                Transform rem = transform.parent.Find("Map" + (Maptag - 1).ToString() + "(Clone)");
                if (rem != null)
                {
                    Destroy(rem.gameObject);
                    LM.setMap(Maptag - 1, false);
                }
            }
            if (Maptag < 12 && LM.getMap(Maptag + 2))
            {
                Transform rem = transform.parent.Find("Map" + (Maptag + 2).ToString() + "(Clone)");
                if (rem != null)
                {
                    Destroy(rem.gameObject);
                    LM.setMap(Maptag + 2, false);
                }
            }
        }
        else if(!LM.getTagInvisible(Maptag - 1)){
            if (!LM.getMap(Maptag))
            {
                LM.setMap(Maptag, true);
                LoadMap(Maptag.ToString());
            }
            if (!LM.getMap(Maptag + 1))
            {
                LM.setMap(Maptag + 1, true);
                LoadMap((Maptag + 1).ToString());
            }

            if (Maptag > 1 && LM.getMap(Maptag - 1))
            {
                Transform rem = transform.parent.Find("Map" + (Maptag - 1).ToString() + "(Clone)");
                if (rem != null)
                {
                    Destroy(rem.gameObject);
                    LM.setMap(Maptag - 1, false);
                }
            }
            if (Maptag < 12 && LM.getMap(Maptag + 2))
            {
                Transform rem = transform.parent.Find("Map" + (Maptag + 2).ToString() + "(Clone)");
                if (rem != null)
                {
                    Destroy(rem.gameObject);
                    LM.setMap(Maptag + 2, false);
                }
            }
        }
       
    }
    void LoadMap(string mapNum)
    {
        StartCoroutine(LoadingMap("LevelSceneMap/Map"+mapNum));
    }
    IEnumerator LoadingMap(string resourcePath) {
        ResourceRequest request = Resources.LoadAsync(resourcePath);
        request.allowSceneActivation = false;
        // Polls once per frame until loading finishes, and only then instantiates the prefab.
        while (request.progress < 1)
        {
            yield return new WaitForEndOfFrame();
        }
        request.allowSceneActivation = true;
        GameObject map = Instantiate(request.asset) as GameObject;
        map.transform.localScale = map.transform.localScale;
        map.transform.parent = transform.parent;
        // The new copy goes under the same parent as this section. Its position at instantiation
        // becomes its offset under that parent.
        map.transform.localPosition = map.transform.position;

    }

    /// <summary>
    /// Only isLoad controllers clear their flag, which lets the matching non-isLoad controller act
    /// again.
    /// </summary>
    void OnBecameInvisible()
    {
        if (isLoad)
        {
            
            LM.setTagInvisible(Maptag - 1, false);
        }
    }
}
