/*
 * Loads a map section's image prefab and its buttons prefab from Resources while the section is
 * visible, and destroys them when it is not. number counts visible children, capped at 2 and
 * floored at 0. OnChildsVisible also calls SetImage on the panelUp and panelDown neighbours so
 * adjacent sections are built too. SetImage activates this object the first time it runs.
 */
using UnityEngine;

public class buttonImageSet : MonoBehaviour {

    public int startLevel;
    public int endLevel;
    public buttonImageSet panelUp;
    public buttonImageSet panelDown;
    private int nextLevel;
    public int number;
    public string prefabName;
    public string prefabNameButtons;
    private GameObject imageInstance;
    private GameObject buttonsInstance;
    public Transform buttonParent;
    public bool firstVisible = true;

    public void OnChildsVisible()
    {
        // Because of the cap, a third visible call still leaves 2, so two invisible calls always
        // bring the count back to 0 and unload.
        number++;
        if (number>2)
        {
            number = 2;
        }
        if (panelUp)
        {
            panelUp.SetImage();
        }
        if (panelDown)
        {
            panelDown.SetImage();
        }
        
        // An empty prefab name skips loading, and an existing instance is kept.
        if (imageInstance == null && !prefabName.Equals(string.Empty))
        {
            Object forRes = Resources.Load(prefabName) as GameObject;
            imageInstance = Instantiate(forRes) as GameObject;
            // SetParent keeps the world position by default, so local scale and position are reset
            // to fit the parent.
            imageInstance.transform.SetParent(transform);
            imageInstance.transform.localScale = Vector3.one;
            imageInstance.transform.localPosition = Vector3.zero;
        }
        if (buttonsInstance == null && !prefabNameButtons.Equals(string.Empty))
        {
            Object forRes = Resources.Load(prefabNameButtons) as GameObject;
            buttonsInstance = Instantiate(forRes) as GameObject;
            
            // Buttons go under buttonParent rather than under this transform.
            buttonsInstance.transform.SetParent(buttonParent);
            buttonsInstance.transform.localScale = Vector3.one;
            buttonsInstance.transform.localPosition = Vector3.zero;
        }

    }
    public void OnChildsInVisible()
    {
        number--;
        // Instances are destroyed only when the count reaches 0.
        if (number<=0)
        {
            number = 0;
            if (imageInstance) {
                Destroy(imageInstance);
                imageInstance = null;
            }
            if (buttonsInstance) {
                Destroy(buttonsInstance);
                buttonsInstance = null;
            }
        }
    }

    public void FirstSetImage()
    {
        SetImage();
    }

    public void SetImage()
    {
        if (imageInstance == null && !prefabName.Equals(string.Empty))
        {
            Object forRes = Resources.Load(prefabName) as GameObject;
            imageInstance = Instantiate(forRes) as GameObject;
            imageInstance.transform.SetParent(transform);
            imageInstance.transform.localScale = Vector3.one;
            imageInstance.transform.localPosition = Vector3.zero;
        }
        if (buttonsInstance == null && !prefabNameButtons.Equals(string.Empty))
        {
            Object forRes = Resources.Load(prefabNameButtons) as GameObject;
            buttonsInstance = Instantiate(forRes) as GameObject;

            buttonsInstance.transform.SetParent(buttonParent);
            buttonsInstance.transform.localScale = Vector3.one;
            buttonsInstance.transform.localPosition = Vector3.zero;
        }
        // firstVisible makes SetImage activate this object once; later calls only load missing
        // instances.
        if (firstVisible)
        {
            firstVisible = false;
            this.gameObject.SetActive(true);
        }
    }
}
