/*
 * Runs a three-potato cutting sequence in one scene. Start caches the fries and mixture objects,
 * applies the sprite variant chosen by GameManager's shape flags, then hides those objects.
 * Tapping "On" starts the machine and unlocks Potato1. Each potato handler stores the tapped
 * object in potato and its index in potatonum, then a chain of iTween onComplete callbacks moves
 * it into the machine, shrinks it, drops four fries one after another and ends in MixtureCome.
 * MixtureCome sets the flag that unlocks the next potato, and after the third it shows the
 * completion dialog and the forward button.
 */
using UnityEngine;

public class Cutting : MonoBehaviour  {
		/// <summary>
		/// Fries1 to Fries4 are the four pieces that drop out of the machine; the same four objects
		/// are reused for every potato.
		/// </summary>
		private GameObject Fries1;
		private GameObject Fries2;
		private GameObject Fries3;
		private GameObject Fries4;
		/// <summary>
		/// There is one mixture object per potato, and MixtureCome reveals it when that potato's
		/// chain ends: FrieMixture for the first, FrieMixture1 for the second, FrieMixture2 for the
		/// third.
		/// </summary>
		private GameObject FrieMixture;
		private GameObject FrieMixture1;
		private GameObject FrieMixture2;
		/// <summary>
		/// Holds the potato now in the machine. SecondMove and Scaledown act on this field, so only
		/// one potato chain can run at a time; the onedone and seconddone gates keep it that way.
		/// </summary>
		private GameObject potato;
		private GameObject Forward;
		/// <summary>
		/// Set to 1, 2 or 3 by the potato handler; MixtureCome reads it to pick which flag and
		/// which mixture to turn on.
		/// </summary>
		private int potatonum;
		private GameObject welldone;
		/// <summary>
		/// onedone and seconddone gate Potato2 and Potato3, and each is set only after the previous
		/// potato's whole chain has finished.
		/// </summary>
		private bool onedone;
		private bool seconddone;
		private bool thirddone;
		/// <summary>
		/// Set by on(); Potato1 ignores taps until then.
		/// </summary>
		private bool onmachine;
	// Use this for initialization
		void Start () {
			// The lookups happen here while the objects are still active, because GameObject.Find
			// does not return inactive objects; the fields let later callbacks reactivate them.
			Fries1 = GameObject.Find ("Fries1");
			Fries2 = GameObject.Find ("Fries2");
			Fries3 = GameObject.Find ("Fries3");
			Fries4 = GameObject.Find ("Fries4");
			GameManager.Instance.i_SceneNo=6;
			FrieMixture = GameObject.Find ("FriesMixture");
			FrieMixture1 = GameObject.Find ("FriesMixture1");
			FrieMixture2 = GameObject.Find ("FriesMixture2");
			welldone = GameObject.Find("Welldondialog");
			// Hidden from the start; only the third potato's MixtureCome shows the dialog and the
			// forward button.
			welldone.SetActive(false);
			Forward = GameObject.Find("forward");
			Forward.SetActive(false);
			// The zoom modifier on "On" is stopped with iTween.Stop in on(), and the hand is
			// hidden there.
			Utils.ZoomInOutModifier(GameObject.Find("On"),1.0f, 1.1f, 1.1f, 1f);
			Utils.ZoomInOutModifier(GameObject.Find("IndicationHand"),1.0f, 1.1f, 1.1f, 1f);


			// Each shape flag picks a sprite pair: fN for the four fries and FAN for the three
			// mixtures. The blocks run in order, so if several flags are set the last one wins,
			// and if none is set the scene sprites stay. This must run before the SetActive(false)
			// calls below, because every line finds the objects by name again.
			if(GameManager.Instance.shape1){
				Debug.Log("inssssssssssssssssssssssssidddddddddddddddde");
				GameObject.Find("Fries1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f1"));
				GameObject.Find("Fries2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f1"));
				GameObject.Find("Fries3").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries3").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f1"));
				GameObject.Find("Fries4").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries4").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f1"));
				GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA1"));
				GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA1"));
				GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA1"));}


			if(GameManager.Instance.shape2){
				GameObject.Find("Fries1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f2"));
				GameObject.Find("Fries2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f2"));
				GameObject.Find("Fries3").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries3").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f2"));
				GameObject.Find("Fries4").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries4").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f2"));
			GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA2"));
			GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA2"));
			GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA2"));}


			if(GameManager.Instance.shape3){
				GameObject.Find("Fries1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f3"));
				GameObject.Find("Fries2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f3"));
				GameObject.Find("Fries3").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries3").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f3"));
				GameObject.Find("Fries4").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries4").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f3"));
			GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA3"));
			GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA3"));
			GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA3"));}

			if(GameManager.Instance.shape4){
				GameObject.Find("Fries1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f4"));
				GameObject.Find("Fries2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f4"));
				GameObject.Find("Fries3").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries3").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f4"));
				GameObject.Find("Fries4").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries4").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f4"));
			GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA4"));
			GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA4"));
			GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA4"));}

			if(GameManager.Instance.shape5){
				GameObject.Find("Fries1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f5"));
				GameObject.Find("Fries2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f5"));
				GameObject.Find("Fries3").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries3").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f5"));
				GameObject.Find("Fries4").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Fries4").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("f5"));
			GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA5"));
			GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA5"));
			GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("FriesMixture2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("FA5"));}

			// These are hidden only after the sprites are set; the chain turns each one back on
			// when it is needed.
			Fries1.SetActive (false);
			Fries2.SetActive (false);
			Fries3.SetActive (false);
			Fries4.SetActive (false);
			FrieMixture.SetActive (false);
			FrieMixture1.SetActive (false);
			FrieMixture2.SetActive (false);
		}
	
	// Update is called once per frame
		void Update () {
		// On Android, the Escape key loads scene index 2 on any frame in which it is held.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Escape)) {
				Application.LoadLevel (2);
			}
		}
		}
		/// <summary>
		/// Handler for the switch. Destroying its tk2dButton makes it respond only once. It starts
		/// the machine sound and a 100-second shake, moves the zoom effect to Potato1, and sets
		/// onmachine so that Potato1 accepts a tap.
		/// </summary>
		void on (){
		GameObject.Find ("Machinsound").audio.Play ();
		GameObject.Find("IndicationHand").SetActive(false); 
		iTween.Stop(GameObject.Find("On"));
			Destroy (GameObject.Find ("On").GetComponent<tk2dButton> ());
			iTween.ShakePosition (GameObject.Find ("Machine"), iTween.Hash ("x", 0.01f, "time", 100f));
			Utils.ZoomInOutModifier(GameObject.Find("Potato1"),0.5f, 1.2f, 1.2f, 1f);
		onmachine = true;
		}
		/// <summary>
		/// Removing the button stops a second tap from restarting the chain. The move's onComplete
		/// calls SecondMove by name on this object.
		/// </summary>
		void Potato1(){
		if (onmachine) {
			iTween.Stop(GameObject.Find("Potato1"));
			Destroy (GameObject.Find ("Potato1").GetComponent<tk2dButton> ());
			potato = GameObject.Find ("Potato1");
			potatonum = 1;
			iTween.MoveTo (potato, iTween.Hash ("x", 1.184402f, "y", 1.927169f, "time", 1f, "easeType", iTween.EaseType.linear, "onComplete", "SecondMove", "onCompleteTarget", this.gameObject));
		}
		}
		/// <summary>
		/// Same steps as Potato1 but with potatonum 2, unlocked by onedone.
		/// </summary>
		void Potato2(){
		if (onedone) {
			iTween.Stop(GameObject.Find("Potato2"));
			Destroy (GameObject.Find ("Potato2").GetComponent<tk2dButton> ());
			potato = GameObject.Find ("Potato2");
			potatonum = 2;
			iTween.MoveTo (potato, iTween.Hash ("x", 1.184402f, "y", 1.927169f, "time", 1f, "easeType", iTween.EaseType.linear, "onComplete", "SecondMove", "onCompleteTarget", this.gameObject));
		}
		}
		/// <summary>
		/// Unlocked by seconddone; it differs from Potato1 only in potatonum 3.
		/// </summary>
		void Potato3(){
		if (seconddone) {
			Destroy (GameObject.Find ("Potato3").GetComponent<tk2dButton> ());
			iTween.Stop(GameObject.Find("Potato3"));
			potato = GameObject.Find ("Potato3");
			potatonum=3;
			iTween.MoveTo (potato, iTween.Hash ("x", 1.184402f, "y", 1.927169f, "time", 1f, "easeType", iTween.EaseType.linear, "onComplete", "SecondMove", "onCompleteTarget", this.gameObject));
		}
		}
		/// <summary>
		/// Raises the potato's sorting order to 2 before it drops to the second point; Scaledown
		/// runs when that move ends.
		/// </summary>
		void SecondMove(){
			potato.renderer.sortingOrder=2;
			iTween.MoveTo (potato, iTween.Hash ("x", 1.19947f, "y", 0.924415f, "time", 1f, "easeType", iTween.EaseType.linear, "onComplete", "Scaledown", "onCompleteTarget", this.gameObject));
		}
		/// <summary>
		/// Scales the potato to zero over one second, so it vanishes while staying in the scene.
		/// </summary>
		void Scaledown(){
			iTween.ScaleTo (potato, iTween.Hash ("x", 0, "y", 0,"time",1f, "easeType", iTween.EaseType.linear, "onComplete", "Chips1come", "onCompleteTarget", this.gameObject));
			}
		/// <summary>
		/// Chips1come to Chips4come form a chain. Each one activates a fries piece and moves it to
		/// the same target in 0.2 s, and its onComplete starts the next, so the four pieces take
		/// about 0.8 s in total before MixtureCome.
		/// </summary>
		void Chips1come(){
		Fries1.SetActive (true);
		iTween.MoveTo (GameObject.Find ("Fries1"), iTween.Hash ("x", 1.079627f, "y", -1.08497f, "time", 0.2f, "easeType", iTween.EaseType.linear, "onComplete", "Chips2come", "onCompleteTarget", this.gameObject));
		}
		void Chips2come(){
		Fries2.SetActive (true);
		iTween.MoveTo (GameObject.Find ("Fries2"), iTween.Hash ("x", 1.079627f, "y", -1.08497f, "time", 0.2f, "easeType", iTween.EaseType.linear, "onComplete", "Chips3come", "onCompleteTarget", this.gameObject));
		}
		void Chips3come(){
			Fries3.SetActive (true);
			iTween.MoveTo (GameObject.Find ("Fries3"), iTween.Hash ("x", 1.079627f, "y", -1.08497f, "time", 0.2f, "easeType", iTween.EaseType.linear, "onComplete", "Chips4come", "onCompleteTarget", this.gameObject));
		}void Chips4come(){
			Fries4.SetActive (true);
			iTween.MoveTo (GameObject.Find ("Fries4"), iTween.Hash ("x", 1.079627f, "y", -1.08497f, "time", 0.2f, "easeType", iTween.EaseType.linear, "onComplete", "MixtureCome", "onCompleteTarget", this.gameObject));
		}
		/// <summary>
		/// Ends a potato's chain. The fries are hidden and put back at a shared start point, so the
		/// next chain moves them again from there. Then potatonum picks the step: 1 sets onedone,
		/// applies the zoom effect to Potato2 and shows the first mixture; 2 does the same for
		/// Potato3 and the second mixture; 3 shows the dialog, particles and completion sound,
		/// stops the machine sound, and reveals forward and the third mixture.
		/// </summary>
		void MixtureCome(){
		Fries1.SetActive (false);
		Fries2.SetActive (false);
		Fries3.SetActive (false);
		Fries4.SetActive (false);
		Fries1.transform.position = new Vector2(1.112274f,-0.6605607f);
		Fries2.transform.position = new Vector2(1.112274f,-0.6605607f);
		Fries3.transform.position = new Vector2(1.112274f,-0.6605607f);
		Fries4.transform.position = new Vector2(1.112274f,-0.6605607f);
			if (potatonum == 1) {
				onedone = true;
				Utils.ZoomInOutModifier(GameObject.Find("Potato2"),0.5f, 1.1f, 1.1f, 1f);
				FrieMixture.SetActive (true);
			}
			if (potatonum == 2) {
			Utils.ZoomInOutModifier(GameObject.Find("Potato3"),0.5f, 1.1f, 1.1f, 1f);
				seconddone = true;
				FrieMixture1.SetActive (true);
			}
			if (potatonum == 3) {
				welldone.SetActive(true);
			iTween.PunchScale(GameObject.Find("Welldondialog"),iTween.Hash("x",1,"y",1));
			GameObject.Find("PotatoPartical").renderer.sortingOrder=30;
			GameObject.Find("PotatoPartical").particleSystem.Play();
			GameObject.Find("Machinsound").audio.Stop();
				Forward.SetActive(true);
			GameObject.Find("Completesound").audio.Play();

				thirddone = true;
				FrieMixture2.SetActive (true);
			}
		}
		/// <summary>
		/// back loads index 2, as the Android Escape key does; forward loads index 5.
		/// </summary>
		void back(){
			Application.LoadLevel(2);
		}
		void forward(){
			Application.LoadLevel(5);
		}
}
