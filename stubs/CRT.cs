// Stand-in for the CRT runtime unit, which no registry serves: screen clearing, text colour and
// delays for the game, handed on to System.Console and System.Threading.
using System;
using System.Threading;

namespace CRT
{
  public static class CRT
  {
    public static void ClrScr() => Console.Clear();
    
    /// <summary>
    /// CRT colour numbers run in the same order as ConsoleColor: 1 blue, 2 green, 4 red, 15 white.
    /// </summary>
    public static void TextColor(int color) => Console.ForegroundColor = (ConsoleColor)color;
    
    public static void Delay(int ms) => Thread.Sleep(ms);
  }
}

namespace CRT_implementation______
{
  public static class CRT_implementation______
  {
    /// <summary>
    /// The CRT unit's start-up: System.Console needs no setting up.
    /// </summary>
    public static void Initialize()
    {
    }
  }
}
