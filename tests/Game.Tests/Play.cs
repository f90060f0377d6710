using System;
using System.IO;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Drives the start as a player would: a fresh engine and prefs folder, typed commands, and
    /// what the start printed.
    /// </summary>
    public sealed class Play : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        public Play()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Folder);
            Console.SetOut(output);
        }

        public Play Boot(string scene = null, int seed = 1)
        {
            // As a restart: the session's choices are kept in memory only.
            GameState.SkipTapToStart = GameState.GoToDiscipline = false;
            Runner.Boot(scene);
            UnityEngine.Random.InitState(seed);
            return this;
        }

        /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
        public string Do(string commands)
        {
            int start = output.GetStringBuilder().Length;
            foreach (string line in commands.Split('\n')) Runner.Execute(line);
            return output.ToString().Substring(start);
        }

        /// <summary>
        /// From the menu into a discipline already unlocked and played once (so no tutorial
        /// first), for one or two players.
        /// </summary>
        public Play Enter(Discipline discipline, bool twoPlayers = false)
        {
            Prefs.UnlockDiscipline(discipline);
            Prefs.SetInt("GamesPlayed_" + discipline, 1);
            Prefs.SetInt("LastDiscipline", (int)discipline);
            Do($"click TapToStart\nclick {(twoPlayers ? "Button2Player" : "Button1Player")}\nwait 1\nclick ButtonConfirm\nwait 1\nclick ButtonPlay");
            return this;
        }

        /// <summary>Runs commands until the condition holds, at most the given number of times.</summary>
        public void Until(string commands, System.Func<bool> done, int most = 400)
        {
            for (int i = 0; i < most && !done(); i++) Do(commands);
        }

        public static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

        public void Dispose()
        {
            Console.SetOut(console);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
