using System;
using System.IO;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class StartTests
{
    static string Run(string name, out int exitCode)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            exitCode = Program.RunScene(new[] { name }, 3);
        }
        finally
        {
            Console.SetOut(console);
            EngineLoop.Reset();
            GameServerStandIn.Clear();
        }
        return output.ToString();
    }

    [Fact]
    public void ANameThatIsNotInTheBuildIsReported()
    {
        string output = Run("NoSuchContext", out int exitCode);
        Assert.Equal(1, exitCode);
        Assert.Contains("no MonoBehaviour named NoSuchContext", output);
    }

    [Fact]
    public void EditorContextBuildsTheGarageRootAndInitialisesIt()
    {
        string output = Run("EditorContext", out int exitCode);
        Assert.Equal(0, exitCode);
        Assert.DoesNotContain("Error: " + ObfuscatedStrings.GetString(1517029497), output);
        Assert.Contains("Warning: " + ObfuscatedStrings.GetString(1517029454), output);
        Assert.Contains("Host: destroyed the scene", output);
    }

    [Fact]
    public void AGameInstallerWaitsForItsCustomDataAndReportsWhenTheServerDoesNotAnswer()
    {
        string output = Run("GameInstaller", out int exitCode);
        Assert.Equal(0, exitCode);
        Assert.Contains("Error: " + ObfuscatedStrings.GetString(1517030291), output);
    }
}
