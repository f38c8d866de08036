// Stand-in for the PABCSystem runtime unit, which no registry serves: only the unit's members that
// the game calls, with reads and writes going through a console implementation of all of IOSystem.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace PABCSystem
{
  public static class PABCSystem
  {
    public static bool IsConsoleApplication;
    public static Dictionary<string, string> __CONFIG__ = new Dictionary<string, string>();
    public static IOSystem CurrentIO;
    private static System.Random generator = new System.Random();
    
    public static void Randomize() => generator = new System.Random();
    
    /// <summary>
    /// A whole number from 0 to n - 1.
    /// </summary>
    public static int Random(int n) => generator.Next(n);
    
    public static void Write(params object[] args)
    {
      foreach (object arg in args) CurrentIO.write(arg);
    }
    
    public static void Writeln(params object[] args)
    {
      Write(args);
      CurrentIO.writeln();
    }
    
    public static void Read(ref char x) => CurrentIO.read(ref x);
    
    public static void Readln() => CurrentIO.readln();
  }
  
  /// <summary>
  /// IOSystem on System.Console. Input is taken a line at a time, so a terminal's Enter and a
  /// file's line breaks both end a line; at the end of input peek gives -1 and the reads return.
  /// </summary>
  public class ConsoleIO : IOSystem
  {
    // The line being read, with '\n' at its end, and the position of its next character.
    private string line = "";
    private int position;
    
    public int peek()
    {
      if (position == line.Length)
      {
        string text = Console.In.ReadLine();
        if (text == null) return -1;
        line = text + '\n';
        position = 0;
      }
      return line[position];
    }
    
    public char read_symbol()
    {
      int c = peek();
      if (c < 0) return '\0';
      position++;
      return (char)c;
    }
    
    /// <summary>
    /// At the end of a line the line break is given but left for readln, so an empty line is read
    /// as one character and readln does not wait for another line.
    /// </summary>
    public void read(ref char x) => x = peek() == '\n' ? '\n' : read_symbol();
    
    public void read(ref int x) => x = int.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref double x) => x = double.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref string x) => x = ReadLexem();
    public void read(ref byte x) => x = byte.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref sbyte x) => x = sbyte.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref short x) => x = short.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref ushort x) => x = ushort.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref uint x) => x = uint.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref long x) => x = long.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref ulong x) => x = ulong.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref float x) => x = float.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    public void read(ref bool x) => x = bool.Parse(ReadLexem());
    public void read(ref BigInteger x) => x = BigInteger.Parse(ReadLexem(), CultureInfo.InvariantCulture);
    
    /// <summary>
    /// Drops the rest of the line, its line break included.
    /// </summary>
    public void readln()
    {
      while (peek() >= 0 && read_symbol() != '\n') { }
    }
    
    public string ReadLine()
    {
      if (peek() < 0) return null;
      string rest = line.Substring(position, line.Length - position - 1);
      position = line.Length;
      return rest;
    }
    
    /// <summary>
    /// The next run of characters between white space; empty at the end of input.
    /// </summary>
    public string ReadLexem()
    {
      while (peek() >= 0 && char.IsWhiteSpace((char)peek())) read_symbol();
      StringBuilder lexem = new StringBuilder();
      while (peek() >= 0 && !char.IsWhiteSpace((char)peek())) lexem.Append(read_symbol());
      return lexem.ToString();
    }
    
    public void write(object obj) => Console.Write(obj);
    
    public unsafe void write(void * p) => Console.Write("$" + ((ulong)p).ToString("X"));
    
    public void writeln() => Console.WriteLine();
  }
}

namespace PABCSystem_implementation______
{
  public static class PABCSystem_implementation______
  {
    /// <summary>
    /// The PABCSystem unit's start-up: it creates the console I/O that Write and Read go through.
    /// </summary>
    public static void Initialize()
    {
      PABCSystem.PABCSystem.CurrentIO = new PABCSystem.ConsoleIO();
    }
  }
}
