/*
 * Runs the frying step. The player taps the fries, which snap to a fixed spot and unlock the oven
 * switch, then taps the switch to start frying. While frying, Update advances a timer each frame,
 * and once it passes its limit it shows the completion dialog, sound and particles and reveals the
 * forward button. Start picks the fries sprite from GameManager's shape flags and asks AdsHandler
 * to show an alert.
 */
using UnityEngine;

public class FriesScene : MonoBehaviour {
		private bool startfries;
		private bool timetoon;
		private float timer;
		private GameObject Forward;
		private GameObject welldone;
	// Use this for initialization
		void Start () {
		// Forward and welldone are both found while still active, since GameObject.Find skips
		// inactive objects, and both stay hidden until frying ends.
		Forward = GameObject.Find("forward");
		Forward.SetActive(false);
		Utils.ZoomInOutModifier(GameObject.Find("FriesMain"),0.8f, 1.1f, 1.1f, 1f);
		// Each flag that is set applies its FAN sprite to the three fries objects, and later
		// blocks override earlier ones.
		if(GameManager.Instance.shape1){
		GameObject.Find("FriesMain").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA1"));
		GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA1"));
		GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA1"));}

		if(GameManager.Instance.shape2){
		GameObject.Find("FriesMain").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA2"));
		GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA2"));
		GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA2"));}

		if(GameManager.Instance.shape3){
		GameObject.Find("FriesMain").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA3"));
		GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA3"));
		GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA3"));}

		if(GameManager.Instance.shape4){
		GameObject.Find("FriesMain").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA4"));
		GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA4"));
		GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA4"));}

		if(GameManager.Instance.shape5){
		GameObject.Find("FriesMain").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA5"));
		GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA5"));
		GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMain2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA5"));}
		welldone = GameObject.Find("Welldondialog");
		welldone.SetActive(false);
		AdsHandler.Instance.loadAndroidNative();
		AdsHandler.Instance.ShowLeadboltAlert();
	}
	
	// Update is called once per frame
		void Update () {
		// timer grows by 0.002 per frame, not per second, so it passes 0.97 after about 486
		// frames, around 8 seconds at 60 fps. startfries is cleared so the finish runs only once.
		if (startfries) {
				timer=timer+0.002f;
				if(timer>0.97){
					startfries=false;
					welldone.SetActive(true);
					iTween.PunchScale(GameObject.Find("Welldondialog"),iTween.Hash("x",1,"y",1));
			GameObject.Find("PotatoPartical").renderer.sortingOrder=30;
			GameObject.Find("PotatoPartical").particleSystem.Play();
			GameObject.Find("Oildrop").particleSystem.Stop();
			GameObject.Find("FrySound").audio.Stop();
			GameObject.Find("Completesound").audio.Play();

			Forward.SetActive(true);
				}
		}
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Escape)) {
				Application.LoadLevel(4);
			}
		}
		}
		/// <summary>
		/// Handler for the oven switch, ignored until FriesMove sets timetoon. Destroying its
		/// tk2dButton makes it fire once, and startfries lets Update run the timer.
		/// </summary>
		void on (){
			if (timetoon) {
			GameObject.Find("FrySound").audio.Play();
				Destroy(GameObject.Find("Ovenon").GetComponent<tk2dButton>());
				iTween.Stop(GameObject.Find("Ovenon"));
				startfries = true;
				GameObject.Find("Oildrop").renderer.sortingOrder=15;
				GameObject.Find("Oildrop").particleSystem.Play();
			}
		}
		/// <summary>
		/// Handles the tap on the fries. It stops their tween, applies the zoom effect to the oven
		/// switch, removes the fries' button so this runs only once, places them at a fixed point,
		/// and unlocks on().
		/// </summary>
		void FriesMove(){
		iTween.Stop(GameObject.Find("FriesMain"));
			Utils.ZoomInOutModifier(GameObject.Find("Ovenon"),0.5f, 1.1f, 1.1f, 1f);
			Destroy(GameObject.Find("FriesMain").GetComponent<tk2dButton>());
			GameObject.Find ("FriesMain").transform.position = new Vector2 (0.009895578f, -0.1430885f);
			
			timetoon = true;
		}
		void StartOn(){
		}
		/// <summary>
		/// back loads index 4, as the Android Escape key does; forward loads index 6.
		/// </summary>
		void back(){
		Application.LoadLevel(4);
		}
		void forward(){
		Application.LoadLevel(6);
		}
}
