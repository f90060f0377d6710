/*
 * Checks the recorded-run scene, booted straight by name: the countdown, the timer, the best time
 * read from a recordedRun.dat file in the prefs folder, and a ghost that replays that file's speed
 * record.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class RecordedRunTests
    {
        [Fact]
        public void CountdownShowsTheCommandsASecondApartThenStartsTheTimer()
        {
            // No record file exists in the new prefs folder, so the best time reads "Nan".
            using var play = new Play().Boot("RecordedRun");
            Assert.Contains("BestTimeText: Nan", play.Do("show"));
            Assert.DoesNotContain("CommandText", play.Do("show"));
            // After 1.1 seconds the first command shows, then the next one each second, and "Go!"
            // comes with the timer at zero.
            Assert.Contains("CommandText: On your marks", play.Do("wait 1.1\nshow"));
            Assert.Contains("CommandText: Get set", play.Do("wait 1\nshow"));
            string go = play.Do("wait 1\nshow");
            Assert.Contains("CommandText: Go!", go);
            Assert.Contains("TimerText: 0.000s", go);
            string running = play.Do("wait 1.5\nshow");
            Assert.DoesNotContain("CommandText", running);
            Assert.DoesNotContain("TimerText: 0.000s", running);
        }

        [Fact]
        public void ARecordedRunGivesTheBestTimeAndTheGhostReplaysIt()
        {
            using var play = new Play();
            // The record is written before Boot so the scene finds it when it loads.
            File.WriteAllText(Path.Combine(play.Folder, "recordedRun.dat"), "{\"bestTime\":9.5,\"reaction\":0.2,\"runRecord\":[0.5,2.0]}");
            play.Boot("RecordedRun");
            Assert.Contains("BestTimeText: 9.500s", play.Do("show"));
            var ghost = Play.Find<GhostController>("Ghost");
            // 4.3 seconds in, the ghost moves at the first record value, 0.5; half a second later
            // it moves at the second, 2.0, and has moved past x 0.
            play.Do("wait 4.3");
            Assert.Equal(0.5f, ghost.speedFactor);
            play.Do("wait 0.5");
            Assert.Equal(2.0f, ghost.speedFactor);
            Assert.True(ghost.transform.position.x > 0);
            // 1.6 seconds more and the ghost is deactivated once the record has been replayed.
            play.Do("wait 1.6");
            Assert.False(ghost.gameObject.activeSelf);
        }

        [Fact]
        public void AMalformedRecordReadsNan()
        {
            using var play = new Play();
            // A file that is not valid JSON reads the same as a missing one.
            File.WriteAllText(Path.Combine(play.Folder, "recordedRun.dat"), "{\"bestTime\": oops");
            play.Boot("RecordedRun");
            Assert.Contains("BestTimeText: Nan", play.Do("show"));
        }
    }
}
