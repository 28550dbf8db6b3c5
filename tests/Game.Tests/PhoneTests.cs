/*
 * Runs sessions as Android, iPhone and desktop to check phone-only behaviour: ad banners that
 * pause play, a single sign-in to the platform's game service, score submission and the Facebook
 * loader. ExternalGameService.isLoaded is static and outlives a session, so it is reset before
 * tests and loop passes that check sign-in.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class PhoneTests {
		public PhoneTests() {
			HostSession.usePrefsFile();
			ExternalGameService.isLoaded = false;
		}

		static int count(string output, string line) {
			// Escaping makes the expected line count as literal text, so characters such as ':' or
			// '.' are not read as regex syntax.
			return Regex.Matches(output, Regex.Escape(line)).Count;
		}

		/// <summary>
		/// Plays an Expert game until it ends and saves the score as Ann; returns what the save printed.
		/// </summary>
		static string saveExpertScore(HostSession host) {
			// Four Difficulty clicks move Beginner through Easy, Normal and Hard to Expert. The
			// 60-second wait lets the game end, and Ann is typed as the name.
			host.run("click Difficulty", "click Difficulty", "click Difficulty", "click Difficulty", "click Play", "wait 60", "type Ann");
			Assert.True(GameState.isState("game_over"));
			return host.run("click Save");
		}

		[Fact]
		public void aBannerIsShownOnAPhoneAndOpeningItPausesTheGameAndTheMusicUntilItCloses() {
			foreach ((string platform, string kind) in new[] { ("Android", "AdMob"), ("IPhonePlayer", "iAd") }) {
				HostSession phone = new HostSession("--platform", platform);
				Assert.Contains("ad: " + kind + " banner 1 shown at LowerCenter", phone.everything);
				// A new banner is shown when play starts, numbered 2 after the menu's banner 1.
				Assert.Contains("ad: " + kind + " banner 2 shown at LowerCenter", phone.run("click Play", "wait 1"));
				Assert.Contains("sound: pause music", phone.run("ad open"));
				Assert.True(GameState.isState("paused"));
				Assert.Contains("sound: play music", phone.run("ad close"));
				Assert.True(GameState.isState("play"));
			}
			HostSession desktop = new HostSession();
			Assert.DoesNotContain("ad:", desktop.everything);
			// Without a banner on screen, "ad open" only reports that and pauses nothing.
			Assert.Contains("ad: no banner on screen", desktop.run("ad open"));
		}

		[Fact]
		public void aPhoneSignsInToItsGameServiceOnceAndStaysSignedInAcrossScenes() {
			foreach ((string platform, string signedIn) in new[] { ("Android", "Google Play: player connected"), ("IPhonePlayer", "Game Center: player authenticated") }) {
				ExternalGameService.isLoaded = false;
				HostSession phone = new HostSession("--platform", platform);
				phone.run("wait 1", "click Leaderboard", "click Main Menu", "wait 1");
				// The sign-in line appears once even though the main menu loads twice.
				Assert.Equal(1, count(phone.everything, signedIn));
				Assert.True(ExternalGameService.isLoaded);
			}
		}

		[Fact]
		public void aSavedScoreIsSentToTheBoardOfItsDifficultyOnlyFromAPhone() {
			// The desktop expects an empty string, which equals the Value of a failed Regex.Match.
			foreach ((string platform, string sent) in new[] { ("Android", "Google Play: score {0} submitted to LEADERBOARD_ID_EXPERT"), ("IPhonePlayer", "Game Center: score {0} reported to expert_score"), ("LinuxPlayer", "") }) {
				// A fresh prefs file per platform keeps scores from the earlier passes out of this
				// one.
				HostSession.usePrefsFile();
				string saved = saveExpertScore(new HostSession("--platform", platform));
				Assert.Equal(string.Format(sent, Score.score), Regex.Match(saved, "(Google Play|Game Center): score .*").Value);
			}
		}

		[Fact]
		public void aScoreIsNotSentWhileSignedOut() {
			HostSession phone = new HostSession("--platform", "Android");
			phone.run("wait 1");
			// Clearing the flag after the phone has signed in makes the save behave as signed out.
			ExternalGameService.isLoaded = false;
			Assert.DoesNotContain("Google Play: score", saveExpertScore(phone));
		}

		[Fact]
		public void onAnIPhoneTheFacebookLoaderGetsOneIOSFacebookAndFindsItAgain() {
			HostSession phone = new HostSession("--platform", "IPhonePlayer");
			phone.run("click Leaderboard", "click Main Menu", "wait 1");
			Assert.Equal(1, count(phone.everything, "Facebook: added IOSFacebook"));
			// IOSFacebook is added once but used on each of the two main-menu loads, so the second
			// load finds the existing one.
			Assert.Equal(2, count(phone.everything, "Facebook: using IOSFacebook"));
			// Exactly one object in the scene carries IOSFacebook, and it is the SDK's current
			// instance.
			Assert.Same(Engine.objects.Select(gameObject => gameObject.GetComponent<FB.IOSFacebook>()).Single(component => component != null), FB.FacebookSdk.current);
		}
	}
}
