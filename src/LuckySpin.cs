using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// The daily wheel: spins fast, slows down, then grants a reward based on the arrow's final angle.
/// </summary>
public class LuckySpin : MonoBehaviour {

    public Transform ArrowIcon;

    public GameObject LuckySprite;
    public GameObject shieldLayer;
    public Sprite[] Lucky;
    public ParticleSystem particleLucky;
    public GameObject guangquan;
    public GameObject spinCoin;
    public static bool isStop = true;
    private float arengeSpeed;
    public static float addSpeed;
    public static float nowTime;
    public static bool isRotation;
    private bool isResult;
    private float startArenge;
    public static float SaveAnge;
    public AudioPlayer ap;
    public UILabel spinLabel;

    private PanelLucky panelLucky;

    private int num;

    void Start()
    {
        arengeSpeed = ArrowIcon.localEulerAngles.z;
        
        // Starting step of 30 degrees per frame; the slowdown takes one away for each 30 degrees
        // turned.
        addSpeed = 30;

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
            // The coin label shows 1000 times the DayIsLucky value.
            spinCoin.transform.Find("num").GetComponent<UILabel>().text = "x" + 1000 * PlayerPrefs.GetInt("DayIsLucky");
        }
        panelLucky = gameObject.GetComponent<PanelLucky>();

    }

    void Update()
    {
        // Stopping begins one second after nowTime, which other code sets when a spin starts, and
        // jumps the arrow to a random angle first.
        if (Time.time - nowTime > 1&&!isStop)
        {
            isStop = true;
            isResult = false;
            SaveAnge = UnityEngine.Random.Range(-180, 180);
            arengeSpeed = SaveAnge;
            ArrowIcon.localEulerAngles = new Vector3(0,0,-arengeSpeed);
            startArenge = arengeSpeed;
        }
        if (isRotation)
        {
            ArrowIcon.localEulerAngles = new Vector3(0, 0, -arengeSpeed);
            arengeSpeed += addSpeed;
        }
        // The step reaches zero after about 1 + 2 + … + 30 frames, roughly 465 frames, then the
        // result is taken once.
        if (isStop)
        {
            if (arengeSpeed - startArenge > 30)
            {
                addSpeed--;
                startArenge = arengeSpeed;
            }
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
        float a = ArrowIcon.localEulerAngles.z;
        // Euler z lies in 0 to 360; it is shifted to -180 to 180 to match the eight 45 degree
        // prizes.
        if (a >= 180)
        {
            a = a - 360;
        }
        GetRandomArenge(a);
        
    }
    private int GetRandomArenge(float n)
    {
        // Only the coin prizes change the label; all other prizes show "x1".
        string a = "x1";
        if (n >= 0 && n < 45)
        {
            num = 1;
            GameDataManager.Instance.addConin_Count(500);
            panelLucky.setCoinLabel();
            a = "x500";
        }
        else if (n >= 45 && n < 90)
        {
            num = 8;
            GameDataManager.Instance.addPropertyNumRef(1);
        }
        else if (n >= 90 && n < 135)
        {
            num = 7;
            GameDataManager.Instance.addPropertyNumOne(1);
        }
        else if (n >= 135 && n < 180)
        {
            num = 6;
            GameDataManager.Instance.addPropertyNumV(1);
        }
        else if (n >= -180 && n < -135)
        {
            num = 5;
            GameDataManager.Instance.addPropertyNumH(1);
        }
        else if (n >= -135 && n < -90)
        {
            num = 4;
            GameDataManager.Instance.addPropertyNumNine(1);
            GameDataManager.Instance.addPropertyNumH(1);
            GameDataManager.Instance.addPropertyNumOne(1);
        }
        else if (n >= -90 && n < -45)
        {
            num = 3;
            GameDataManager.Instance.addConin_Count(1000);
            panelLucky.setCoinLabel();
            a = "x1000";
        }
        else if (n >= -45 && n < 0)
        {
            num = 2;
            GameDataManager.Instance.addPropertyNumNine(1);
        }
        shieldLayer.gameObject.SetActive(true);
        ap.Lucky_get.play_withoutGM(ap);
        // Lucky must follow the order of num, 1 to 8, with each sprite matching its prize.
        LuckySprite.transform.Find("Sprite").GetComponent<UISprite>().spriteName = Lucky[num-1].name;
        LuckySprite.transform.Find("Label").GetComponent<UILabel>().text = a;
        LuckySprite.gameObject.SetActive(true);
        iTween.ScaleTo(LuckySprite.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 3));
        particleLucky.gameObject.SetActive(true);
        spinLabel.gameObject.SetActive(false);
        spinCoin.gameObject.SetActive(true);
        spinCoin.transform.Find("num").GetComponent<UILabel>().text = "x" + 1000 * PlayerPrefs.GetInt("DayIsLucky");
        StartCoroutine("HidePanel");
        return num;
    }
     IEnumerator HidePanel() {
        // The result popup and shield stay for three seconds, the same as the scale tween.
        yield return new WaitForSeconds(3);
        LuckySprite.gameObject.SetActive(false);
        particleLucky.gameObject.SetActive(false);
        shieldLayer.gameObject.SetActive(false);
    }
}
