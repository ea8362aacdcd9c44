/*
 * Holds a panel reference and three private fields. Start and OnGUI have empty bodies.
 */
using UnityEngine;

public class iCloudManagerEdit : MonoBehaviour {
    public GameObject panel_iCloud;
    
    string levelStar;
    string taskData;
    int time = 0;
	void Start () {
	   
    }
  
    void OnGUI()
    {
        
    }
}
