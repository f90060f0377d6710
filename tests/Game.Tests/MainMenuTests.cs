/*
 * Checks the main menu through Play, which boots the start, runs typed commands such as click,
 * wait, key and show one per line, and returns what they printed, so most checks search that text
 * for "Name: TEXT" lines. Each test builds its own Play with its own new prefs folder, and reads
 * state back through GameState, Prefs, PlayerPrefs and scene objects. Calling Boot again on the
 * same Play keeps that folder, so it stands for a restart that must read saved choices back. The
 * two scripts at the top are the shared path from the title to the athlete screen and on to the
 * discipline screen.
 */
using Start;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests
    {
        /// <summary>
        /// Taps the title, picks one player and waits a second, which lands on the athlete screen
        /// where the MaleFemale text is shown.
        /// </summary>
        const string ToPlayer = "click TapToStart\nclick Button1Player\nwait 1";
        /// <summary>
        /// Confirms the athlete and waits again, which lands on the discipline screen; later tests
        /// start their own clicks from there.
        /// </summary>
        const string ToDiscipline = ToPlayer + "\nclick ButtonConfirm\nwait 1";

        [Fact]
        public void TapToStartThenOneOrTwoPlayers()
        {
            using var play = new Play().Boot();
            string before = play.Do("show");
            Assert.Contains("TapToStart: TAP TO START", before);
            Assert.DoesNotContain("Button1Player", before);
            // The title text goes away on the first tap and the player-count buttons take its
            // place.
            string after = play.Do("click TapToStart\nshow");
            Assert.DoesNotContain("TapToStart", after);
            Assert.Contains("Button2Player: 2 PLAYERS", after);
            // Two players bring up a second athlete (MaleFemaleP2) and set the shared GameState
            // flag; going back and choosing one player clears both again.
            string twoPlayers = play.Do("click Button2Player\nwait 1\nshow");
            Assert.True(GameState.Is2PlayerGame);
            Assert.Contains("MaleFemaleP2: Male", twoPlayers);
            string onePlayer = play.Do("click ButtonBackPlayer\nwait 1\nclick Button1Player\nwait 1\nshow");
            Assert.False(GameState.Is2PlayerGame);
            Assert.Contains("MaleFemale: Male", onePlayer);
            Assert.DoesNotContain("MaleFemaleP2", onePlayer);
        }

        [Fact]
        public void TheStartOpensNoDisciplineByName()
        {
            // Booting with a discipline's scene name ends with Runner.Quit set and no competition
            // controller, so no discipline can be reached by name from the start.
            using var play = new Play().Boot("Rowing");
            Assert.True(Runner.Quit);
            Assert.Null(GameObject.Find("CompetitionController"));
        }

        [Fact]
        public void TheAthleteChosenIsSavedAndSurvivesARestart()
        {
            using var play = new Play().Boot();
            // From the default athlete, one step each on country, skin and gender shows Female;
            // the two country steps back then leave Independent saved in PlayerPrefs under
            // "Country".
            Assert.Contains("MaleFemale: Female", play.Do(ToPlayer + "\nclick ButtonCountryNext\nclick ButtonSkinNext\nclick ButtonGenderNext\nshow"));
            play.Do("click ButtonCountryPrev\nclick ButtonCountryPrev");
            Assert.Equal((int)Country.Independent, PlayerPrefs.GetInt("Country"));

            // A second Boot on the same Play keeps the prefs folder, so shirt, body, gender and
            // flag must all come back from what was saved.
            play.Boot();
            var athlete = Play.Find<PlayerMainMenu>("MenuPlayer1");
            Assert.Equal("ShirtIndependent", athlete.shirtRenderer.material.name);
            Assert.Equal("BodyBlack", athlete.bodyRenderer.material.name);
            Assert.Contains("MaleFemale: Female", play.Do(ToPlayer + "\nshow"));
            Assert.Equal("FlagIndependent", Play.Find<Image>("Flag").sprite.name);
        }

        [Fact]
        public void RandomiseSavesANewAthleteAndCanBringTheAlien()
        {
            using var play = new Play().Boot();
            play.Do(ToPlayer);
            bool alien = false;
            // With Boot's fixed seed of 1 the rolls repeat from run to run; up to 300 rolls, 1.5
            // seconds each, are tried until the saved country is the easter-egg one.
            for (int i = 0; i < 300 && !alien; i++)
            {
                play.Do("click ButtonRandomize\nwait 1.5");
                alien = PlayerPrefs.GetInt("Country") == (int)Country.ZzzEasterEgg;
            }
            Assert.True(alien);
            // The alien carries its own skin and flag along with the country.
            Assert.Equal((int)SkinColor.EasterEgg, PlayerPrefs.GetInt("SkinColor"));
            Assert.Equal("FlagZzzEasterEgg", Play.Find<Image>("Flag").sprite.name);
            // Any step away from the alien rolls a new normal athlete.
            play.Do("click ButtonSkinNext\nwait 1.5");
            Assert.NotEqual((int)Country.ZzzEasterEgg, PlayerPrefs.GetInt("Country"));
        }

        [Fact]
        public void BrowsingShowsLockedAndUnlockedDisciplinesAndRemembersTheLast()
        {
            using var play = new Play().Boot();
            // Mastery and best time are written before the discipline screen opens, so that screen
            // reads them on arrival: level 2 leaves medal 2 with no overlay material and grays
            // medal 3, and 11.5 shows as "BEST: 11.50s".
            Prefs.SetMasteryLevel(Discipline.Sprint, 2);
            Prefs.SetBest(Discipline.Sprint, 11.5f);
            string sprint = play.Do(ToDiscipline + "\nshow");
            Assert.Contains("DisciplineName: 100M SPRINT", sprint);
            Assert.Contains("UnlockedInfoText: BEST: 11.50s", sprint);
            Assert.Null(Play.Find<Image>("MasteryMedal2").material);
            Assert.Equal("MedalOverlayGray", Play.Find<Image>("MasteryMedal3").material.name);

            // Hurdles, one step forward from the sprint, is locked here, so it shows the unlock
            // condition and no play button.
            string hurdles = play.Do("click ButtonNextDiscipline\nshow");
            Assert.Contains("REACH LEVEL 2 TO UNLOCK", hurdles);
            Assert.DoesNotContain("ButtonPlay", hurdles);

            // Back from the sprint wraps to rowing; forward from rowing to the sprint; pole vault
            // lies on the way.
            Assert.Contains("DisciplineName: ROWING", play.Do("click ButtonPrevDiscipline\nclick ButtonPrevDiscipline\nshow"));
            // From rowing, two steps back reach pole vault, and three steps forward from there
            // come back to the sprint, so the list runs pole vault, one more, rowing, sprint,
            // hurdles.
            Assert.Contains("DisciplineName: POLE VAULT", play.Do("click ButtonPrevDiscipline\nclick ButtonPrevDiscipline\nshow"));
            Assert.Contains("DisciplineName: 100M SPRINT", play.Do("click ButtonNextDiscipline\nclick ButtonNextDiscipline\nclick ButtonNextDiscipline\nshow"));
            // One step back leaves rowing selected; the restart below must open the discipline
            // screen on it.
            play.Do("click ButtonPrevDiscipline");

            play.Boot();
            Assert.Contains("DisciplineName: ROWING", play.Do(ToDiscipline + "\nshow"));
        }

        [Fact]
        public void ANeverPlayedDisciplineOpensItsTutorialFirst()
        {
            using var play = new Play().Boot();
            // The sprint has never been played on fresh prefs, so the info button opens its
            // tutorial page with no play button in it.
            string info = play.Do(ToDiscipline + "\nclick ButtonInfo\nshow");
            Assert.Contains("TutorialTitle: 100M SPRINT", info);
            Assert.DoesNotContain("ButtonTutorialPlay", info);
            Assert.True(GameObject.Find("TutSprint").activeSelf);

            // Play on a never-played discipline opens the same tutorial, now with its own play
            // button, and the menu scene stays active.
            string beforePlay = play.Do("click ButtonTutorialClose\nclick ButtonPlay\nshow");
            Assert.Contains("ButtonTutorialPlay: PLAY", beforePlay);
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void PlayLoadsTheDisciplineAndTheUiSceneOnTop()
        {
            using var play = new Play().Boot();
            // One game already played means Play skips the tutorial and loads the sprint at once,
            // with the game-over and pause UI present and the menu object gone.
            Prefs.SetInt("GamesPlayed_Sprint", 1);
            play.Do(ToDiscipline + "\nclick ButtonPlay");
            Assert.Equal("Sprint", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(GameOver.Instance);
            Assert.True(UIPause.Instance);
            Assert.False(GameObject.Find("MainMenu"));
        }

        [Fact]
        public void OptionsSoundStoreLinksAndServices()
        {
            using var play = new Play().Boot();
            play.Do("click TapToStart\nclick ButtonShowOptions");
            var sound = Play.Find<Image>("ButtonSoundToggle");
            Assert.Equal("SoundOn", sound.sprite.name);
            // The sound toggle changes the button sprite, the listener volume and the saved
            // AudioSound flag together; a second click restores full volume.
            play.Do("click ButtonSoundToggle");
            Assert.Equal("SoundOff", sound.sprite.name);
            Assert.Equal(0f, AudioListener.volume);
            Assert.False(Prefs.GetBool("AudioSound"));
            play.Do("click ButtonSoundToggle");
            Assert.Equal(1f, AudioListener.volume);

            // Without a paid answer from the store, buying the ad removal only prints a not-paid
            // line and the AdsRemoved flag stays false.
            string store = play.Do("click ButtonShowRemoveAds\nshow\nclick ButtonBuyRemoveAds\nclick ButtonCloseRemoveAds\nclick ButtonRestorePurchases");
            Assert.Contains("RemoveAdsPriceText: GET $1.99", store);
            Assert.Contains("Store: remove_ads: not paid", store);
            Assert.False(Prefs.GetBool("AdsRemoved"));

            // The four service buttons are checked by the lines they print, not by any screen
            // change.
            string services = play.Do("click ButtonMoreGames\nclick ButtonRate\nclick ButtonAchievements\nclick ButtonLeaderboards");
            Assert.Contains("Opening https://play.google.com/store/apps/developer?id=Example+Studio", services);
            Assert.Contains("Showing achievements", services);
            Assert.Contains("Showing leaderboards", services);
        }

        [Fact]
        public void UnlockingAsksTheStoreAndOnlyAPaidAnswerUnlocks()
        {
            using var play = new Play().Boot();
            // Hurdles is selected, then both the single unlock and the unlock-all purchases are
            // tried; each prints a not-paid store line and the locked text stays.
            string unpaid = play.Do(ToDiscipline + "\nclick ButtonNextDiscipline\nclick ButtonUnlockDiscipline\nshow\nclick ButtonBuySelectedDiscipline\nclick ButtonCloseUnlockDiscipline\nclick ButtonUnlockAll\nclick ButtonBuyUnlockAll\nclick ButtonCloseUnlockAll\nshow");
            Assert.Contains("UnlockDisciplinePriceText: GET $0.99", unpaid);
            Assert.Contains("Store: unlock_Hurdles: not paid", unpaid);
            Assert.Contains("Store: unlock_all: not paid", unpaid);
            Assert.Contains("REACH LEVEL 2 TO UNLOCK", unpaid);
            Assert.False(Prefs.IsDisciplineUnlocked(Discipline.Hurdles));

            // Store.PayForTests(true) makes the store's next answers paid, so the same single
            // unlock now goes through.
            Store.PayForTests(true);
            string paid = play.Do("click ButtonUnlockDiscipline\nclick ButtonBuySelectedDiscipline\nshow");
            Assert.Contains("UnlockedInfoText: BEST:", paid);
            Assert.DoesNotContain("UnlockDisciplineText", paid);
            Assert.True(Prefs.IsDisciplineUnlocked(Discipline.Hurdles));
            // Only the selected discipline opens; swimming stays locked.
            Assert.False(Prefs.IsDisciplineUnlocked(Discipline.Swimming));
        }

        [Fact]
        public void BackKeyClosesPopupsStepsBackAndQuits()
        {
            using var play = new Play().Boot();
            // Escape first closes an open popup without leaving the discipline screen.
            play.Do(ToDiscipline + "\nclick ButtonUnlockAll\nkey Escape");
            Assert.False(GameObject.Find("UnlockAllPopUp"));
            // Each later Escape steps back one screen: discipline to athlete, then athlete to
            // player count.
            Assert.Contains("MaleFemale", play.Do("key Escape\nwait 1\nshow"));
            Assert.Contains("Button1Player", play.Do("key Escape\nwait 1\nshow"));
            play.Do("click ButtonShowOptions\nkey Escape");
            Assert.False(GameObject.Find("OptionsPopUp"));
            // Escape on the title screen asks before quitting, and a second Escape dismisses the
            // question without quitting.
            Assert.Contains("QuitText", play.Do("key Escape\nshow"));
            Assert.DoesNotContain("QuitText", play.Do("key Escape\nshow"));
            Assert.False(Runner.Quit);
            // Only the quit button on that question prints "Quit" and sets Runner.Quit.
            Assert.Contains("Quit", play.Do("key Escape\nclick ButtonQuit"));
            Assert.True(Runner.Quit);
        }
    }
}
