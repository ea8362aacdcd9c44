/*
 * Animates the daily lucky wheel and grants the prize under the arrow. The spin is driven by
 * public static state. While isRotation is set, the arrow turns by addSpeed degrees per frame.
 * Once nowTime is more than a second old and isStop is false, the arrow jumps to a random angle
 * and the slow-down phase begins. During slow-down addSpeed drops by one for every 30 degrees
 * turned. When it reaches zero, the final angle picks one of eight 45-degree sectors, and the
 * prize is granted and shown for three seconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class LuckySpin : MonoBehaviour {

    public Transform ArrowIcon;

    public GameObject LuckySprite;
    public GameObject shieldLayer;
    public Sprite[] Lucky;
    public ParticleSystem particleLucky;
    public GameObject guangquan;
    public GameObject spinCoin;
    public static bool isStop = true;
    private float arrowAngle;
    public static float addSpeed;
    public static float nowTime;
    public static bool isRotation;
    private bool isResult;
    private float stepStartAngle;
    public static float SaveAnge;
    public AudioPlayer ap;
    public UILabel spinLabel;

    private PanelLucky panelLucky;

    private int prizeNum;

    void Start()
    {
        arrowAngle = ArrowIcon.localEulerAngles.z;
        
        // Initial arrow speed in degrees per frame.
        addSpeed = 30;

        // Same daily reset as the bottom bar. A nonzero DayIsLucky hides the free label and shows
        // "x" followed by 1000 times that value, so 2 shows "x2000".
        if (!PlayerPrefs.GetString("LuckyDay").Equals(DateTime.Now.ToLongDateString()))
        {
            PlayerPrefs.SetString("LuckyDay", DateTime.Now.ToLongDateString());
            PlayerPrefs.SetInt("DayIsLucky", 0);
        }
        if (PlayerPrefs.GetInt("DayIsLucky") == 0)
        {
            spinLabel.gameObject.SetActive(true);
            spinCoin.gameObject.SetActive(false);
        }
        else {
            spinLabel.gameObject.SetActive(false);
            spinCoin.gameObject.SetActive(true);
            spinCoin.transform.Find("num").GetComponent<UILabel>().text = "x" + 1000 * PlayerPrefs.GetInt("DayIsLucky");
        }
        panelLucky = gameObject.GetComponent<PanelLucky>();

    }

    void Update()
    {
        // This branch sets isStop, so it runs once until isStop is cleared again. The arrow
        // restarts from a random whole angle in [-180, 180), since the integer Random.Range
        // excludes its maximum, and that angle becomes the first slow-down reference.
        if (Time.time - nowTime > 1&&!isStop)
        {
            isStop = true;
            isResult = false;
            SaveAnge = UnityEngine.Random.Range(-180, 180);
            arrowAngle = SaveAnge;
            ArrowIcon.localEulerAngles = new Vector3(0,0,-arrowAngle);
            stepStartAngle = arrowAngle;
        }
        if (isRotation)
        {
            // The rotation is applied before the angle advances, so the arrow on screen is one
            // step behind the stored angle.
            ArrowIcon.localEulerAngles = new Vector3(0, 0, -arrowAngle);
            arrowAngle += addSpeed;
        }
        if (isStop)
        {
            // Speed drops by one each time more than 30 degrees have passed since the last drop:
            // at speed 30 that is every second frame, and at speed 10 every fourth.
            if (arrowAngle - stepStartAngle > 30)
            {
                addSpeed--;
                stepStartAngle = arrowAngle;
            }
            // isResult stops the prize from being granted again while addSpeed stays at zero.
            if (addSpeed == 0 && !isResult)
            {
                ResultLastTurtable();
                isResult = true;
                isRotation = false;
            }
        }
    }

    void ResultLastTurtable()
    {
        // localEulerAngles.z lies in [0, 360); values of 180 or more are shifted into [-180, 0) to
        // match the sector ranges in GetPrizeAtAngle.
        float angle = ArrowIcon.localEulerAngles.z;
        if (angle >= 180)
        {
            angle = angle - 360;
        }
        GetPrizeAtAngle(angle);
        
    }
    /// <summary>
    /// Maps each 45-degree sector to a prize and a prizeNum from 1 to 8. Coins come from [0, 45)
    /// (500) and [-90, -45) (1000). The sector [-135, -90) grants three boosters at once, and every
    /// other sector grants one booster. For example, -100 gives prizeNum 4. Booster prizes keep the
    /// "x1" label.
    /// </summary>
    private int GetPrizeAtAngle(float angle)
    {
        string prizeLabel = "x1";
        if (angle >= 0 && angle < 45)
        {
            prizeNum = 1;
            GameDataManager.Instance.addConin_Count(500);
            panelLucky.setCoinLabel();
            prizeLabel = "x500";
        }
        else if (angle >= 45 && angle < 90)
        {
            prizeNum = 8;
            GameDataManager.Instance.addPropertyNumRef(1);
        }
        else if (angle >= 90 && angle < 135)
        {
            prizeNum = 7;
            GameDataManager.Instance.addPropertyNumOne(1);
        }
        else if (angle >= 135 && angle < 180)
        {
            prizeNum = 6;
            GameDataManager.Instance.addPropertyNumV(1);
        }
        else if (angle >= -180 && angle < -135)
        {
            prizeNum = 5;
            GameDataManager.Instance.addPropertyNumH(1);
        }
        else if (angle >= -135 && angle < -90)
        {
            prizeNum = 4;
            GameDataManager.Instance.addPropertyNumNine(1);
            GameDataManager.Instance.addPropertyNumH(1);
            GameDataManager.Instance.addPropertyNumOne(1);
        }
        else if (angle >= -90 && angle < -45)
        {
            prizeNum = 3;
            GameDataManager.Instance.addConin_Count(1000);
            panelLucky.setCoinLabel();
            prizeLabel = "x1000";
        }
        else if (angle >= -45 && angle < 0)
        {
            prizeNum = 2;
            GameDataManager.Instance.addPropertyNumNine(1);
        }
        // shieldLayer is shown together with the prize and hidden again by HidePanel after three
        // seconds.
        shieldLayer.gameObject.SetActive(true);
        ap.Lucky_get.play_withoutGM(ap);
        // Lucky must follow the order of prizeNum, 1 to 8, with each sprite matching its prize.
        LuckySprite.transform.Find("Sprite").GetComponent<UISprite>().spriteName = Lucky[prizeNum-1].name;
        LuckySprite.transform.Find("Label").GetComponent<UILabel>().text = prizeLabel;
        LuckySprite.gameObject.SetActive(true);
        // The prize sprite scales to full size over 3 seconds, the same time HidePanel waits
        // before hiding it.
        iTween.ScaleTo(LuckySprite.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 3));
        particleLucky.gameObject.SetActive(true);
        spinLabel.gameObject.SetActive(false);
        spinCoin.gameObject.SetActive(true);
        // The counter label shows 1000 times the stored DayIsLucky value.
        spinCoin.transform.Find("num").GetComponent<UILabel>().text = "x" + 1000 * PlayerPrefs.GetInt("DayIsLucky");
        StartCoroutine("HidePanel");
        return prizeNum;
    }
     IEnumerator HidePanel() {
        yield return new WaitForSeconds(3);
        LuckySprite.gameObject.SetActive(false);
        particleLucky.gameObject.SetActive(false);
        shieldLayer.gameObject.SetActive(false);
    }
}
