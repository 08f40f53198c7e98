/*
 * Handles the share and capture buttons through AdsHandler's native calls and the Facebook SDK.
 * Sharing runs init, login, a screenshot read at the end of a frame, a photo post and a logout,
 * with the shared buttons object hidden while it runs. CaptureScreen saves a screenshot file, and
 * screenShotCapture passes its folder to the native side and shows the buttons again. AddMask
 * places a copy of DepthMask, with sound and particles, when the point is inside a fixed
 * rectangle.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Facebook;

public class FSCMainScript : MonoBehaviour 
{
	public string ApiQuery = string.Empty;
	private static FSCMainScript instance = null;
	private GameObject BtnReplay;
	private GameObject BtnCapture;
	private GameObject BtnFacebook;
	private Vector3 screenPoint;
	private Vector3 offset;
	/// <summary>
	/// Returns the scene's script once its Start has run; before that, one made on first access.
	/// </summary>
	public static FSCMainScript Instance
	{
		get
		{
			if(instance == null) 
			{  
				instance = new FSCMainScript();
			} 
			return instance;
		}
	}

	void Start () 
	{
		// Stores the buttons object in GameManager so that disableButtons and enableButtons can
		// toggle it, and replaces any instance the getter made earlier with this component.
		GameManager.Instance.BtnHome = GameObject.Find("buttons");
		instance = this;
	}
	
	void Update () 
	{
		
	}
	public  void FacebookButtonUp()
	{
		// Calls the native isNetworkOnline method; nothing here waits for its answer.
		AdsHandler.Instance.loadAndroidNative();
		AdsHandler.Instance.obj.Call("isNetworkOnline");
	}

	public void CaptureButtonUp()
	{
		CaptureScreen();
		AdsHandler.Instance.LogEventGoogleAnalytic("CaptureScreenBtnPressed");
	}

	// FB login: captures the user screenshot and shares it on the Facebook account
	private void CallFBInit()
	{
		Debug.Log("inside the fb intit");
		// On completion, OnInitComplete logs in and hides the buttons. They are shown again once
		// the screenshot is read, or by LoginCallback when the login fails.
		FB.Init (OnInitComplete, OnHideUnity, null);
		AdsHandler.Instance.LogEventGoogleAnalytic("FacebookSharingPressed");
	}
	
	private void OnInitComplete()
	{
		Debug.Log ("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		CallFBLogin();
		disableButtons ();
	}
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log ("Is game showing? " + isGameShown);
	}		
	
	private void CallFBLogin()
	{		
		// Requests the email and publish_actions permissions; LoginCallback receives the outcome.
		FB.Login("email,publish_actions", LoginCallback);
	}
	
	private void LoginCallback(FBResult result)
	{
		if (FB.IsLoggedIn) 
		{
			// Starts the screenshot coroutine and shows the native wait dialog, which Callback
			// hides after the post.
			StartCoroutine(TakeScreenshot());
			Debug.Log ("LoginCallback****** Called1234****");
			AdsHandler.Instance.loadAndroidNative();
			AdsHandler.Instance.obj.Call("showWaitDialog");

		}
		else
		{
			enableButtons ();
			Debug.Log ("The use is not logged in properly **");
		}
		Debug.Log ("LoginCallback****** Called****");
	}		
	
	private IEnumerator TakeScreenshot()
	{
		// ReadPixels copies from the frame being drawn, so the coroutine waits until rendering for
		// the frame is complete.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels( new Rect(0, 0, width, height), 0, 0);
		// The buttons come back right after the pixels are read, so they do not appear in the
		// shared image.
		enableButtons ();
		tex.Apply();
		byte[] screenshot = tex.EncodeToPNG();
		Destroy(tex);
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField("message", "Enjoy yummy and delicious potato chips with this exciting French Fries Maker game. Download for free now and enjoy!\nhttps://play.google.com/store/apps/details?id=com.zalvozo.fries.maker");
		FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
	}
	
	private void Callback(FBResult result)
	{
		AdsHandler.Instance.loadAndroidNative();
		AdsHandler.Instance.obj.Call("hideWaitDialog");
		// Logs out after every post, whether it worked or not, so each share goes through login
		// again.
		CallFBLogout ();
		// A post with no error shows the success toast unless ApiQuery contains "/picture".
		if (result.Error != null)
		{
			Debug.Log ("Error Response:\n" + result.Error);
		}
		else if (!ApiQuery.Contains("/picture"))
		{
			Debug.Log("Success Response:\n" + result.Text);
			AdsHandler.Instance.loadAndroidNative();
			AdsHandler.Instance.obj.Call("showToast", "Photo posted successfully !");

		}
		else
		{
			Debug.Log("Success Response:\n");
		} 	
	}		
	
	private void CallFBLogout()
	{
		FB.Logout();
	}		

	public void disableButtons()
	{
		GameManager.Instance.BtnHome.SetActive(false);
	}
	public void enableButtons()
	{
		GameManager.Instance.BtnHome.SetActive(true);
	}
	/// <summary>
	/// The buttons stay hidden after this call; screenShotCapture shows them again.
	/// Application.CaptureScreenshot writes the file at the end of the frame, not at once.
	/// </summary>
	public void CaptureScreen()
	{
		disableButtons ();
		AdsHandler.Instance.loadAndroidNative();
		AdsHandler.Instance.obj.Call("showProgressDialog");
		string fileName = "screenshot.png";
		Application.CaptureScreenshot (fileName);
		Debug.Log ("Application Data-->" + Application.persistentDataPath);

	}
	public void screenShotCapture()
	{
		AdsHandler.Instance.loadAndroidNative();
		AdsHandler.Instance.obj.Call("savePhoto",Application.persistentDataPath);
		enableButtons ();
		AdsHandler.Instance.loadAndroidNative();
		AdsHandler.Instance.obj.Call("showToast","Wallpaper personalized successfully !");
	}
	
	private void ResetAccScene()
	{
		GameObject.Find ("ParticleFirst").GetComponent<ParticleSystem> ().Stop ();
		GameObject.Find ("ParticleSecond").GetComponent<ParticleSystem> ().Stop ();
		GameObject.Find ("ParticleThird").GetComponent<ParticleSystem> ().Stop ();
		GameObject.Find ("ParticleFourth").GetComponent<ParticleSystem> ().Stop ();
	}
	
	/// <summary>
	/// For example, (0, 1) lies inside the rectangle and adds a mask at z 0, while (0, 0.5) is
	/// below the 0.547438 bound and does nothing.
	/// </summary>
	public void AddMask(float x, float y){
		if(x>-1.882606 && x<2.096525 && y<1.910273 && y>0.547438){
			Instantiate(GameObject.Find("DepthMask"), new Vector3(x, y, 0f), Quaternion.identity);
			GameObject.Find("EatSound").audio.Play();
			GameObject.Find("Eatpartical").renderer.sortingOrder=50;
			GameObject.Find("Eatpartical").particleSystem.Play();
		}
	}
}
