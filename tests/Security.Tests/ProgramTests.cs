/*
 * Tests a console program in two ways: it runs the built assembly under a pseudo-terminal and
 * checks the printed text, and it calls the static Hash method on fixed input.
 */
using System;
using System.Diagnostics;
using Xunit;

namespace Lab2.Tests;

public class ProgramTests
{
    [Fact]
    public void RunPrintsSourceStringAndHashSum()
    {
        // Console.ReadKey needs a terminal, so the program runs under script's pseudo-terminal;
        // closing script's input ends the key wait.
        var start = new ProcessStartInfo("script")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // The -q flag silences script's own messages, -e passes on the child's exit code, and -c
        // names the command. The last argument, /dev/null, discards the transcript.
        start.ArgumentList.Add("-qec");
        start.ArgumentList.Add("dotnet \"" + typeof(Program).Assembly.Location + "\"");
        start.ArgumentList.Add("/dev/null");

        using var process = Process.Start(start);
        process.StandardInput.Close();
        // Output is read to the end before waiting, so a full pipe cannot stall the child.
        string output = process.StandardOutput.ReadToEnd();
        Assert.True(process.WaitForExit(60000));

        Assert.Contains("Исходная строка: пример", output);
        Assert.Contains("Хеш: 2951", output);
    }

    [Fact]
    public void HashOfZeroByte()
    {
        // g0 = rotl(23 + 1, 3) = 192; t = 192 ^ rotl(0, 3) = 192; t+ = 165 - 1 = 164;
        // (192 + 164) mod 256 = 100.
        Assert.Equal(new Byte[] { 100 }, Program.Hash(new Byte[] { 0 }));
    }

    [Fact]
    public void HashRefusesNull()
    {
        Assert.Throws<ArgumentNullException>(() => Program.Hash(null));
    }
}
