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

        public static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

        public void Dispose()
        {
            Console.SetOut(console);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
