/*
 * Hides the loading panel on any frame once the shared isClose flag is true. Start resets that
 * flag to false.
 */
using UnityEngine;
using UnityEngine.UI;


public class PurchasesManager : MonoBehaviour
{
    static bool isClose; 
    public GameObject panel_loading;
    void Start()
    {
        isClose = false;
        
    }

    public void BuyDemonds(int number)
    {
    }



    void Update()
    {
        if (isClose)
        {
            panel_loading.SetActive(false);
        }
    }

    void gameContinue()
    {
        Commondata.pause = false;
    }
}
