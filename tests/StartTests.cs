using System;
using System.IO;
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
}
