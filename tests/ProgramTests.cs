/*
 * Runs the built demo end to end in detached tmux sessions and watches it from outside: the pane
 * title carries the playing scene's number, pane_dead shows the process has ended, and a temp file
 * named after the session receives the exit status. WaitForEnd polls every 100 ms until its
 * deadline, and ExitCode reads the file once the pane is dead. Each test kills its session and
 * deletes the file in finally, so a failed assertion still cleans up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Lanrono.DemoTest1.Tests
{
    // Starts the built DemoTest1.exe as the README does, each run in its own 160×60 tmux session.
    public class ProgramTests
    {
        private static string Tmux(string arguments)
        {
            // Output is read to the end before waiting, so a full pipe cannot stall the child;
            // Trim drops the trailing newline so answers compare to plain strings such as "1".
            var process = Process.Start(new ProcessStartInfo("tmux", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Trim();
        }

        // The exit code goes to a file named after the session: tmux does not report it for mono.
        private static string Start()
        {
            // A GUID in N form is 32 hex digits, so sessions and their exit files do not clash
            // between runs.
            string name = "demotest1-" + Guid.NewGuid().ToString("N");
            // tmux runs the quoted command through a shell, where $? is mono's status;
            // remain-on-exit keeps the dead pane so its title and pane_dead can still be read.
            Tmux($"new-session -d -s {name} -x 160 -y 60 -c \"{AppDomain.CurrentDomain.BaseDirectory}\" \"TERM=xterm-256color mono DemoTest1.exe; echo $? > {ExitFile(name)}\" ; set-option -t {name} remain-on-exit on");
            return name;
        }

        private static string ExitFile(string name) => Path.Combine(Path.GetTempPath(), name);

        private static string Title(string name) => Tmux($"display -p -t {name} \"#{{pane_title}}\"");

        private static bool WaitForEnd(string name, double seconds, Action<string> everyPoll = null)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                // The title goes to the callback before the dead check, so the last poll still
                // reports it.
                everyPoll?.Invoke(Title(name));
                if (Tmux($"display -p -t {name} \"#{{pane_dead}}\"") == "1")
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        private static string ExitCode(string name) => File.ReadAllText(ExitFile(name)).Trim();

        [Fact]
        public void Demo_PlaysItsScenesOnTheTimetableAndEndsByItself()
        {
            string name = Start();
            try
            {
                var scenes = new List<int>();
                Assert.True(WaitForEnd(name, 90, title =>
                {
                    var match = Regex.Match(title, @"^Playground Scene (\d+) \[[\d.,]+s\] \(-?\d+ms\)$");
                    // A number is kept only when it differs from the last one kept: titles 0, 0,
                    // 1, 1, 2 give 0, 1, 2.
                    if (match.Success && (scenes.Count == 0 || scenes.Last() != int.Parse(match.Groups[1].Value)))
                        scenes.Add(int.Parse(match.Groups[1].Value));
                }));
                Assert.Equal("0", ExitCode(name));
                // Only scenes below 5 are compared, so later scenes are not checked here.
                Assert.Equal(new[] { 0, 1, 2, 3, 4 }, scenes.Where(scene => scene < 5));
            }
            finally
            {
                Tmux($"kill-session -t {name}");
                File.Delete(ExitFile(name));
            }
        }

        [Fact]
        public void Demo_QuitsOnEscapeOrCAndIgnoresOtherKeys()
        {
            foreach (var key in new[] { "Escape", "c" })
            {
                string name = Start();
                try
                {
                    var clock = Stopwatch.StartNew();
                    // Waits up to 10 s for the first scene, so keys arrive while the demo is
                    // running.
                    while (!Title(name).StartsWith("Playground Scene 0") && clock.Elapsed.TotalSeconds < 10)
                        Thread.Sleep(100);
                    Tmux($"send-keys -t {name} x");
                    // The stray x must not end the demo within 1.5 s.
                    Assert.False(WaitForEnd(name, 1.5));
                    Tmux($"send-keys -t {name} {key}");
                    Assert.True(WaitForEnd(name, 5));
                    Assert.Equal("0", ExitCode(name));
                }
                finally
                {
                    Tmux($"kill-session -t {name}");
                File.Delete(ExitFile(name));
                }
            }
        }
    }
}
