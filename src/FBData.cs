/*
 * Caches Facebook profile pictures as sprites and first names, both keyed by Facebook id, in one
 * instance that persists across scenes. GetPhoto returns a cached sprite or, on a miss, returns
 * null and starts a coroutine that downloads the picture, so callers find it on a later call
 * rather than through a callback. GetMyName asks FB.API for the current user's id and first name.
 * APICallback then passes the name to the notification manager and stores it for GetName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using Facebook.Unity;

public class FBData : MonoBehaviour {
	
	public static FBData instance;
	
	IDictionary<string, Sprite> photos;
	
	IDictionary<string, string> names;	
	
	void Awake () {
		// The first instance becomes the singleton and survives scene loads. Any later copy is
		// destroyed at once and returns before building dictionaries, so only the singleton's
		// caches exist.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
			return;
		}
		
		photos = new Dictionary<string, Sprite>();
		
		names = new Dictionary<string, string>();
	}

	void Start () {
		
	}
	
	public bool IsPhotoExist (string fb_id)
	{
		return photos.ContainsKey(fb_id);
	}
	public bool IsNameExit(string fb_id)
	{
		return names.ContainsKey(fb_id);
	}
	
	public Sprite GetPhoto (string fb_id)
	{
		Sprite photo = null;
		if (photos.ContainsKey(fb_id))
		{
			photos.TryGetValue(fb_id, out photo);
			return photo;
		}
		else
		{
            Game.Logging("GetPhoto1 " + fb_id);
            // Each call that misses starts its own download, so several calls for the same id
            // before one finishes run several downloads.
            StartCoroutine("GetProfilePicture", fb_id);
		}
		return null;
	}
	public string GetName (string fb_id)
	{
		string name = null;
		if (names.ContainsKey(fb_id))
		{
			names.TryGetValue(fb_id, out name);
			return name;
		}
		else
		{
            Game.Logging("GetPhoto2 " + fb_id);
		}
		return null;
	}
	public void StartLoadingPicture (string _fbID)
	{
		StartCoroutine("GetProfilePicture", _fbID);
	}
	IEnumerator GetProfilePicture (string fbID)
	{
        Sprite photo = null;

        WWW www = new WWW("http://graph.facebook.com/" + fbID + "/picture?type=large&height=355&width=271");
        yield return www;

        Texture2D tempPic = new Texture2D(122, 122, TextureFormat.RGBA32, false);
        Game.Logging(" user fb" + fbID);

        Texture2D _texture = www.texture;
        
        // Images 16 pixels wide or less are not cached, so a later GetPhoto for that id starts a
        // fresh download.
        if (_texture != null && _texture.width > 16)
        {
            photo = Sprite.Create(_texture, new Rect(0, 0, _texture.width, _texture.height), new Vector2(0.5f, 0.5f), 256.0f);

            // When overlapping downloads for the same id finish, Dictionary.Add would throw on the
            // second one; this check keeps the first sprite.
            if (!photos.ContainsKey(fbID))
            {
                photos.Add(fbID, photo);
            }
        }
    }
	public void GetMyName()
	{
        Game.Logging("Calling GetmY Name");
        FB.API("/me?fields=id,first_name", HttpMethod.GET, APICallback);
	}
	public void APICallback(IResult result)
	{
        if (result.Error != null)
        {
            Game.LoggingError(result.Error);
        }
        else
        {
            Game.Logging("Get Call back for GetMyName :" + result.RawResult);
            // The keys read below, "id" and "first_name", are the fields requested in GetMyName.
            IDictionary data = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as IDictionary;
            Game.Logging("prifle data" + data.Values);
            string username = (string)data["first_name"];

            LocalPushNotificationManager.instance.ResetNotification(username);

            // Only the first name stored per id is kept.
            if (!names.ContainsKey((string)data["id"]))
            {
                names.Add((string)data["id"], (string)data["first_name"]);
            }
        }
    }
}
