using System;

/// <summary>
/// The host: builds the named game's scene in code and runs the engine's frames on the commands read from
/// standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string game = args.Length > 0 ? args[0] : "";
        string[] rest = args.Length > 0 ? args[1..] : args;
        switch (game)
        {
            case "HelixJump": return HelixJumpScene.Run(rest);
            case "SpiralRush": return SpiralRushScene.Run(rest);
            case "SpinAround": return SpinAroundScene.Run(rest);
            case "Stretch": return StretchScene.Run(rest);
            case "TextSpacing": return TextSpacingExample.Run(rest);
        }
        Console.Error.WriteLine("usage: example <HelixJump|SpiralRush|SpinAround|Stretch|TextSpacing> [args]");
        return 2;
    }
}
