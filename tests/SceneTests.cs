/*
 * Drives the three scenes with the same commands a console user types, then checks objects by
 * name: whether Find sees them, their position, scale, sprite name, sound and particle state, and
 * the calls the phone records. The constructor resets the shape flags, the login answer and the
 * call list before each test, and each test's first level command rebuilds the scene. Helpers read
 * through GameObject.All so that hidden objects can be checked as well.
 */
using System.IO;
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

// One test for each thing the three scenes do, played through the example's host, then the error
// paths. The scene, GameManager and the phone's recorded calls are shared, so all tests stay in
// this one class, which xunit runs one test at a time.
public class SceneTests
{
	/// <summary>
	/// xunit makes a new instance for each test, so this runs before every one. "shape 0" clears
	/// all five flags and "login yes" clears DeclinesLogin. Emptying calls lets the sequence
	/// asserts see this test's calls only.
	/// </summary>
	public SceneTests()
	{
		Host.Run("shape 0");
		Host.Run("login yes");
		AndroidJavaObject.calls.Clear();
	}

	private static void Play(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	/// <summary>
	/// First throws when no object has the name, which fails the test. Shown, by contrast, goes
	/// through Find and so is false for hidden objects.
	/// </summary>
	private static GameObject Obj(string name) { return GameObject.All.First(o => o.name == name); }
	private static bool Shown(string name) { return GameObject.Find(name) != null; }
	private static Vector3 Position(string name) { return Obj(name).transform.position; }

	private static string Sprite(string name)
	{
		tk2dSprite sprite = Obj(name).GetComponent<tk2dSprite>();
		return sprite.Collection.spriteNames[sprite.spriteId];
	}

	/// <summary>
	/// Runs six frames of the scene, so it also advances anything else in progress. It is true only
	/// if the scale moved, and Vector3.Equals compares the fields.
	/// </summary>
	private static bool Pulses(string name)
	{
		Vector3 before = Obj(name).transform.localScale;
		Host.Run("wait 0.1");
		return !before.Equals(Obj(name).transform.localScale);
	}

	[Fact]
	public void CuttingSceneOpensWithTheLastSetShape()
	{
		// Two flags are set to check which shape the scene picks: all the sprites are expected to
		// show the shape 4 art.
		GameManager.Instance.shape2 = true;
		GameManager.Instance.shape4 = true;
		GameManager.Instance.i_SceneNo = 0;
		Play("level 4");
		Assert.Equal(6, GameManager.Instance.i_SceneNo);
		foreach (string hidden in new[] { "Welldondialog", "forward", "Fries1", "Fries4", "FriesMixture", "FriesMixture2" })
			Assert.False(Shown(hidden), hidden);
		Assert.Equal(new[] { "f4", "f4", "f4", "f4", "FA4", "FA4", "FA4" },
			new[] { "Fries1", "Fries2", "Fries3", "Fries4", "FriesMixture", "FriesMixture1", "FriesMixture2" }.Select(Sprite));
		Assert.True(Pulses("On"));
		Assert.True(Pulses("IndicationHand"));
	}

	[Fact]
	public void MachineOnStartsTheMachineAndUnlocksPotato1Once()
	{
		Play("level 4", "tap On");
		Assert.True(Obj("Machinsound").audio.isPlaying);
		Assert.False(Shown("IndicationHand"));
		// Once tapped, On is expected to stop pulsing. A second tap after the sound is stopped
		// must not restart it.
		Assert.False(Pulses("On"));
		Assert.NotEqual(new Vector3(), Position("Machine"));
		Assert.True(Pulses("Potato1"));
		Obj("Machinsound").audio.Stop();
		Play("tap On");
		Assert.False(Obj("Machinsound").audio.isPlaying);
	}

	[Fact]
	public void ThreePotatoesGoThroughTheMachineInTurn()
	{
		// Each "wait 4" runs 240 frames, long enough for the potato's run through the machine. The
		// positions are where the chips are expected to end up.
		Play("level 4", "tap On", "tap Potato1", "wait 4");
		Assert.True(Shown("FriesMixture"));
		foreach (string chip in new[] { "Fries1", "Fries2", "Fries3", "Fries4" })
		{
			Assert.False(Shown(chip));
			Assert.Equal(new Vector3(1.112274f, -0.6605607f, 0), Position(chip));
		}
		Assert.Equal(new Vector3(0, 0, 1), Obj("Potato1").transform.localScale);
		Assert.True(Pulses("Potato2"));
		Play("tap Potato2", "wait 4");
		Assert.True(Shown("FriesMixture1"));
		Assert.False(Shown("Welldondialog"));
		Play("tap Potato3", "wait 4");
		Assert.True(Shown("FriesMixture2"));
		Assert.True(Shown("Welldondialog"));
		Assert.True(Obj("PotatoPartical").particleSystem.isPlaying);
		Assert.False(Obj("Machinsound").audio.isPlaying);
		Assert.True(Obj("Completesound").audio.isPlaying);
		Play("tap forward");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void PotatoesAndTheOvenTappedBeforeTheirTurnDoNothing()
	{
		// Taps out of order: Potato1 before On, Potato3 and Potato2 before Potato1 is done, and
		// Ovenon before the chips are in the pan. None of them should move anything or start the
		// sound.
		Play("level 4", "tap Potato1", "wait 1");
		Assert.Equal(new Vector3(), Position("Potato1"));
		Play("tap On", "tap Potato3", "tap Potato2", "wait 1");
		Assert.Equal(new Vector3(), Position("Potato2"));
		Assert.Equal(new Vector3(), Position("Potato3"));
		Play("level 5", "tap Ovenon");
		Assert.False(Obj("FrySound").audio.isPlaying);
	}

	[Fact]
	public void CuttingSceneGoesBackToLevel2OnAndroid()
	{
		Play("level 4", "tap back");
		Assert.Equal(2, Application.loadedLevel);
		Play("level 4", "back");
		Assert.Equal(2, Application.loadedLevel);
		// The platform is switched back before the assert, because a failing assert throws and
		// would otherwise leave the shared platform changed for later tests.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Play("level 4", "back");
		Application.platform = RuntimePlatform.Android;
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void FriesSceneOpensWithTheShapeAndTheAdAlert()
	{
		GameManager.Instance.shape3 = true;
		Play("level 5");
		Assert.False(Shown("forward"));
		Assert.False(Shown("Welldondialog"));
		Assert.Equal(new[] { "FA3", "FA3", "FA3" }, new[] { "FriesMain", "FriesMain1", "FriesMain2" }.Select(Sprite));
		Assert.Contains("showLeadboltAlert()", AndroidJavaObject.calls);
		Assert.True(Pulses("FriesMain"));
	}

	[Fact]
	public void ChipsGoIntoThePanAndUnlockTheOven()
	{
		Play("level 5", "tap FriesMain");
		Assert.False(Pulses("FriesMain"));
		Assert.Null(Obj("FriesMain").GetComponent<tk2dButton>());
		Assert.Equal(new Vector3(0.009895578f, -0.1430885f, 0), Position("FriesMain"));
		Assert.True(Pulses("Ovenon"));
	}

	[Fact]
	public void FryingEndsTheSceneAfterAbout486Frames()
	{
		// Counted from the oven tap: the dialog must still be hidden after 474 frames (7.9 s) and
		// shown after 486 (7.9 + 0.2 s).
		Play("level 5", "tap FriesMain", "tap Ovenon");
		Assert.True(Obj("FrySound").audio.isPlaying);
		Assert.True(Obj("Oildrop").particleSystem.isPlaying);
		Assert.Null(Obj("Ovenon").GetComponent<tk2dButton>());
		Play("wait 7.9");
		Assert.False(Shown("Welldondialog"));
		Play("wait 0.2");
		Assert.True(Shown("Welldondialog"));
		Assert.True(Obj("PotatoPartical").particleSystem.isPlaying);
		Assert.False(Obj("Oildrop").particleSystem.isPlaying);
		Assert.False(Obj("FrySound").audio.isPlaying);
		Assert.True(Obj("Completesound").audio.isPlaying);
		Play("tap forward");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void FriesSceneGoesBackToLevel4()
	{
		Play("level 5", "tap back");
		Assert.Equal(4, Application.loadedLevel);
		Play("level 5", "back");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void FinalSceneRegistersItsButtons()
	{
		Play("level 6");
		Assert.Same(GameObject.Find("buttons"), GameManager.Instance.BtnHome);
	}

	[Fact]
	public void CaptureHidesTheButtonsWritesTheScreenshotAndSavesIt()
	{
		bool hiddenForTheShot = false;
		// Wraps the host's answer to note whether the buttons were hidden when the progress dialog
		// was asked for, then hands the call on so the capture still proceeds. It is restored
		// before the asserts for the same reason as the platform switch.
		System.Action<string> phone = AndroidJavaObject.answer;
		AndroidJavaObject.answer = method => { hiddenForTheShot |= method == "showProgressDialog" && !Shown("buttons"); phone(method); };
		Play("level 6", "tap capture");
		AndroidJavaObject.answer = phone;
		Assert.True(hiddenForTheShot);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screenshot.png")));
		Assert.Equal(new[] { "showProgressDialog()", "logEvent(CaptureScreenBtnPressed)", "savePhoto(" + Application.persistentDataPath + ")",
			"showToast(Wallpaper personalized successfully !)" }, AndroidJavaObject.calls);
		Assert.True(Shown("buttons"));
	}

	[Fact]
	public void FacebookSharePostsTheScreenshotAndLogsOut()
	{
		Play("level 6", "tap facebook", "wait 0.1");
		Assert.Equal(new[] { "isNetworkOnline()", "logEvent(FacebookSharingPressed)", "showWaitDialog()", "hideWaitDialog()",
			"showToast(Photo posted successfully !)" }, AndroidJavaObject.calls);
		Assert.False(FB.IsLoggedIn);
		Assert.True(Shown("buttons"));
	}

	[Fact]
	public void DeclinedFacebookLoginPostsNothingAndShowsTheButtons()
	{
		// With the login declined, no dialog or toast calls are expected after the first two.
		Play("level 6", "login no", "tap facebook", "wait 0.1");
		Assert.Equal(new[] { "isNetworkOnline()", "logEvent(FacebookSharingPressed)" }, AndroidJavaObject.calls);
		Assert.True(Shown("buttons"));
	}

	[Fact]
	public void EatingLeavesABiteOnlyInsideThePlate()
	{
		// A bite at (3, 1) is outside the plate and should add no clone and no sound. A bite at
		// (0.5, 1.2) should place one clone, named with Instantiate's "(Clone)" suffix, at that
		// point.
		Play("level 6", "eat 3 1");
		Assert.DoesNotContain(GameObject.All, o => o.name == "DepthMask(Clone)");
		Assert.False(Obj("EatSound").audio.isPlaying);
		Play("eat 0.5 1.2");
		Assert.Equal(new Vector3(0.5f, 1.2f, 0), Position("DepthMask(Clone)"));
		Assert.True(Obj("EatSound").audio.isPlaying);
		Assert.True(Obj("Eatpartical").particleSystem.isPlaying);
	}
}
