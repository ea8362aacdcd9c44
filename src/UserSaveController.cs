/*
 * Syncs the player's progress with a remote save service over HTTP, keyed by a user name built
 * from UserID and the application identifier. GetUserData looks that name up and uploads local
 * state when no record exists; otherwise it raises OnGetUserCompleteAction if the stored level is
 * ahead and OnNoUpdateCompleteAction if not. UpdateUserData finds the record's id by name, then
 * puts to it. Requests are asynchronous, so results arrive through callbacks and the static
 * events.
 */
using UnityEngine;
using CI.HttpClient;
using UnityEngine.SceneManagement;
using LitJson;
using System.Text;
using System;
using System.Net;
public class UserSaveController : Singleton<UserSaveController>
{
    /// <summary>
    /// Each event starts with an empty delegate, so raising it never needs a null check.
    /// </summary>
    public static event Action<HttpResponseMessage<byte[]>> OnPostUserCompleteAction = delegate { };
    public static event Action<JsonData> OnGetUserCompleteAction = delegate { };
    public static event Action OnNoUpdateCompleteAction = delegate { };
    [HideInInspector]
    public string UserID = string.Empty;
    [HideInInspector]
    public string LevelString = string.Empty;

    /// <summary>
    /// Built on first use and cached, so UserID must be set before any call that derives it; later
    /// changes to UserID are not picked up.
    /// </summary>
    private string UserName = string.Empty;
    private bool IsLogin;
    /// <summary>
    /// Level stored on the server, 0 until a lookup finds a record; uploads never send a lower
    /// level than this.
    /// </summary>
    private int DownLoadLevel;
    /// <summary>
    /// Last fetched record that is ahead of local progress, read later by RecoverSet.
    /// </summary>
    private JsonData jsonRecover;

    // The save server's address comes from the host's setting (the stand-in on 127.0.0.1).
    private static string baseUrl { get { return StandIn.Settings.SaveServer; } }

    public void Delete()
    {
        var client = new HttpClient();
        client.Delete(new System.Uri(baseUrl + "/gdata/5a1d598304ee3c0a2e20f17d/?key=API_KEY_PLACEHOLDER"), HttpCompletionOption.AllResponseContent, r =>
        {
        });
    }

    public void CreateUserData()
    {
        UserProfile user = new UserProfile();

        if (UserName.Equals(string.Empty))
        {
            // With UserID 42 this gives "F42@" + the application identifier + ".user".
            UserName = "F" + UserID + "@" + Application.identifier + ".user";
        }

        user.name = UserName;

        int currentLevel = GameDataManager.Instance.getCurrentLevelNum();

        // Sends the larger of the local and server levels, e.g. local 5 and server 8 gives "8".
        if (currentLevel < DownLoadLevel)
        {
            user.current_level = DownLoadLevel.ToString();
        }
        else
        {
            user.current_level = currentLevel.ToString();
        }

        // Six comma-separated counts, coins first; RecoverSet splits on the same comma.
        string inventory = Commondata.coin_count + "," + PropertyData.property_num_ref + "," + PropertyData.property_num_one + "," + PropertyData.property_num_nine + "," + PropertyData.property_num_h + "," + PropertyData.property_num_v;
        user.inventory = inventory;

        string levelScore = string.Empty;
        // One digit per level from 1 to the local level, e.g. stars 3, 2, 0 give "320"; a local
        // level of 0 gives an empty string.
        for (int i = 1; i <= currentLevel; i++)
        {
            int stars = GameDataManager.Instance.getLevelStars(i);
            levelScore = levelScore + stars.ToString();
        }
        user.level_score = levelScore;

		if (UserName.Equals(string.Empty))
		{
			UserName = "F" + UserID + "@" + Application.identifier + ".user";
		}

        Post(user);
    }

    private void Post(UserProfile user)
    {
        var client = new HttpClient();
        var json = JsonUtility.ToJson(user);
        JsonContent content = new JsonContent(json, Encoding.UTF8, "application/json");
        client.Post(new Uri(baseUrl + "/gdata/?key=API_KEY_PLACEHOLDER"), content, HttpCompletionOption.AllResponseContent, r =>
        {
            // Only a 200 reply raises the event; any other status ends silently.
            if (r.StatusCode == HttpStatusCode.OK)
            {
                OnPostUserCompleteAction(r);
            }
        }, null);
    }

    public void UpdateUserData()
    {
        UserProfile user = new UserProfile();

        int currentLevel = GameDataManager.Instance.getCurrentLevelNum();

        if (currentLevel < DownLoadLevel)
        {
            user.current_level = DownLoadLevel.ToString();
        }
        else
        {
            user.current_level = currentLevel.ToString();
        }
        string inventory = Commondata.coin_count + "," + PropertyData.property_num_ref + "," + PropertyData.property_num_one + "," + PropertyData.property_num_nine + "," + PropertyData.property_num_h + "," + PropertyData.property_num_v;
        user.inventory = inventory;

        string levelScore = string.Empty;
        for (int i = 1; i <= currentLevel; i++)
        {
            int stars = GameDataManager.Instance.getLevelStars(i);
            levelScore = levelScore + stars.ToString();
        }
        user.level_score = levelScore;

		if (UserName.Equals(string.Empty))
		{
			UserName = "F" + UserID + "@" + Application.identifier + ".user";
		}
		user.name = UserName;

        Put(UserName, user);
    }

    /// <summary>
    /// Two requests in sequence: a lookup by name to learn the record's id, then a put of
    /// updateuser to that id inside the lookup's callback.
    /// </summary>
    private void Put(string username, UserProfile updateuser)
    {
        var client = new HttpClient();
        UserProfile user = new UserProfile();
        string id = string.Empty;
        client.GetString(new System.Uri(baseUrl + "/gdata/?key=API_KEY_PLACEHOLDER&name=" + Uri.EscapeDataString(username)), r =>
        {
            Debug.Log("Put   r = " + r.Data);
            if (r.StatusCode != HttpStatusCode.OK)
            {
                return;
            }
            user = JsonUtility.FromJson<UserProfile>(r.Data);
            JsonData jd = JsonMapper.ToObject<JsonData>(r.Data);
            // An uninitialized data entry means no record matches the name, so nothing is sent.
            if (jd["data"].ToString() == "Uninitialized JsonData")
            {
                return;
            }
            // Takes the first match when several records share the name.
            id = jd["data"][0]["id"].ToString();

            Debug.Log("        name = " + jd["data"][0]["name"] + "        id = " + jd["data"][0]["id"]);
            var json = JsonUtility.ToJson(updateuser);
            if (!id.Equals(string.Empty))
            {
                JsonContent content = new JsonContent(json, Encoding.UTF8, "application/json");
                client.Put(new Uri(baseUrl + "/gdata/" + Uri.EscapeDataString(id) + "/?key=API_KEY_PLACEHOLDER"), content, HttpCompletionOption.AllResponseContent, r2 =>
                {
                }, null);
            }
        });
    }

    public void GetUserData()
    {
        if (UserName.Equals(string.Empty))
        {
            UserName = "F" + UserID + "@" + Application.identifier + ".user";
        }

        Get(UserName);
    }

    void Get(string userName)
    {
        var client = new HttpClient();
        client.GetString(new System.Uri(baseUrl + "/gdata/?key=API_KEY_PLACEHOLDER&name=" + Uri.EscapeDataString(userName)), r =>
        {
            if (r.StatusCode == HttpStatusCode.OK)
            {
                JsonData jd = JsonMapper.ToObject<JsonData>(r.Data);
                // No record exists for this name yet, so the local state is uploaded as a new one.
                if (jd["data"].ToString() == "Uninitialized JsonData")
                {
                    CreateUserData();
                }
                else
                {
                    IsLogin = true;
                    string downloadLevel = jd["data"][0]["current_level"].ToString();
                    // int.Parse throws if the stored level is not integer text.
                    DownLoadLevel = int.Parse(downloadLevel);
                    int currentLevel = GameDataManager.Instance.getCurrentLevelNum();
                    // An equal or lower server level means local progress is at least as far, so
                    // no recovery is offered.
                    if (currentLevel < DownLoadLevel)
                    {
                        jsonRecover = jd;
                        OnGetUserCompleteAction(jsonRecover);
                    }
                    else
                    {
                        OnNoUpdateCompleteAction();
                    }
                }
            }
        });
    }

    public void RecoverSet()
    {
        // Needs the record saved by Get, so Get must first have found a server level above the
        // local one; otherwise jsonRecover is null.
        string inventory = jsonRecover["data"][0]["inventory"].ToString();
        string[] counts = inventory.Split(new char[] { ',' });

        string levelScore = jsonRecover["data"][0]["level_score"].ToString();
        char[] levelStars = levelScore.ToCharArray();

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
