/*
 * Plays whole games through the game's Main and checks the story and rules text, the drawn maps, W
 * A S D moves and climbing limits, the lava ending, the win frames and the board heights. Play
 * resets the game's static fields, captures Console.Out and feeds keys through Keys, whose
 * ReadLine calls a test's callback at each move prompt, so the test can record the rover or
 * rewrite Board cells before the move is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame.UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame;

namespace UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame.Tests
{
  /// <summary>
  /// Each test plays a whole game through Main, with the keys on Console.In and the screen read
  /// from Console.Out. The game keeps its state in static fields, so the tests share one class and
  /// run one at a time.
  /// </summary>
  public class GameTests
  {
    /// <summary>
    /// The keys, one line each. Each time the game waits at a move prompt, atPrompt is called with
    /// the prompt's number, from 0, before the line is read.
    /// </summary>
    private sealed class Keys : StringReader
    {
      private readonly StringWriter screen;
      private readonly Action<int> atPrompt;
      /// <summary>
      /// prompts numbers the callbacks; seen is the screen length at the last one, so a prompt is
      /// counted once even if another line is read before the game writes more.
      /// </summary>
      private int prompts;
      private int seen;
      
      public Keys(string input, StringWriter screen, Action<int> atPrompt) : base(input)
      {
        this.screen = screen;
        this.atPrompt = atPrompt;
      }
      
      public override string ReadLine()
      {
        string text = screen.ToString();
        // The check comes before base.ReadLine, so whatever the callback changes is in place
        // before the key it returns is handled.
        if (text.EndsWith("ДВИГАЙСЯ: ") && text.Length != seen)
        {
          seen = text.Length;
          atPrompt(prompts++);
        }
        return base.ReadLine();
      }
    }
    
    private static string Play(string input, Action<int> atPrompt = null)
    {
      // The game keeps these in static fields, so each game must start from them reset rather than
      // from the previous test's end.
      LandingFound = 0;
      max = 0;
      lava = 0;
      Board = null;
      StringWriter screen = new StringWriter();
      Console.SetOut(screen);
      // Once the keys run out, reads return at end of input, so Main still runs to its end and
      // Play returns.
      Console.SetIn(new Keys(input, screen, atPrompt ?? (prompt => { })));
      Main();
      return screen.ToString();
    }
    
    /// <summary>
    /// Every map drawn, in order, as 18 rows of 18 cells.
    /// </summary>
    private static List<string[][]> Maps(string screen) =>
      screen.Replace("ДВИГАЙСЯ: ", "\n").Split('\n')
        .Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        .Where(cells => cells.Length == 18 && cells.All(cell => cell.Length == 1))
        .Chunk(18).ToList();
    
    /// <summary>
    /// Cell and SetCell take the same 1-based row and column as PlayerX and PlayerY, so
    /// Cell(PlayerX, PlayerY) is the rover's own cell.
    /// </summary>
    private static byte Cell(int row, int column) => Board.NullBasedArray[row - 1].NullBasedArray[column - 1];
    
    private static void SetCell(int row, int column, int height) => Board.NullBasedArray[row - 1].NullBasedArray[column - 1] = (byte)height;
    
    [Fact]
    public void StartTellsTheStoryThenWaitsForEnter()
    {
      string[] lines = Play("").Split('\n');
      
      Assert.Equal("Подождите", lines[0]);
      for (int i = 1; i <= 8; i++) Assert.StartsWith(i % 2 == 1 ? "Вера: " : "Макс: ", lines[i]);
      Assert.Equal("Нажми Enter", lines[10]);
    }
    
    [Fact]
    public void RulesFollowTheStoryThenWaitForEnter()
    {
      string[] lines = Play("").Split('\n');
      
      Assert.Equal("Правила: ", lines[11]);
      Assert.Equal("Вы передвигаетесь кнопками W A S D на 1 блок", lines[16]);
      Assert.Equal("Нажми Enter", lines[21]);
      // The line after the second Enter prompt is the top border of the first map.
      Assert.StartsWith("# # #", lines[22]);
    }
    
    [Fact]
    public void TurnDrawsTheBorderedMapWithTheRoverAndAsksForAMove()
    {
      string screen = Play("");
      string[][] map = Maps(screen)[0];
      
      for (int i = 0; i < 18; i++)
      {
        Assert.All(new[] { map[0][i], map[17][i], map[i][0], map[i][17] }, cell => Assert.Equal("#", cell));
      }
      Assert.Single(map.SelectMany(row => row), cell => cell == "@");
      Assert.Equal("@", map[PlayerX - 1][PlayerY - 1]);
      // The later move tests rely on this 2 one row below the start, a climb of one from height 1.
      Assert.Equal("2", map[PlayerX][PlayerY - 1]);
      Assert.Contains("\nТекущая высота 1\nНужно добратся до " + max + "\nДВИГАЙСЯ: ", screen);
    }
    
    [Fact]
    public void MovingTakesWASDInEitherCaseAndClimbsOntoTheTwoBelowTheStart()
    {
      List<(int, int, int)> stops = new List<(int, int, int)>();
      // The two empty lines pass the story and rules prompts; the callback at prompt k runs before
      // the k-th key is read, so it records the rover after k moves.
      Play("\n\nS\nD\nW\nA\ns\nd\nw\na\n", prompt =>
      {
        stops.Add((PlayerX, PlayerY, Cell(PlayerX, PlayerY)));
        // After the first move every neighbour is made level with the rover, so each move can go.
        if (prompt == 0) return;
        byte height = Cell(PlayerX, PlayerY);
        SetCell(PlayerX - 1, PlayerY, height);
        SetCell(PlayerX + 1, PlayerY, height);
        SetCell(PlayerX, PlayerY - 1, height);
        SetCell(PlayerX, PlayerY + 1, height);
      });
      
      (int x, int y, int start) = stops[0];
      Assert.Equal(1, start);
      Assert.Equal((x + 1, y, 2), stops[1]);
      (int, int)[] path = { (1, 1), (0, 1), (0, 0), (1, 0), (1, 1), (0, 1), (0, 0) };
      // Offsets from the start: D adds a column, W takes the row back, A the column, S adds the
      // row again, and the lower-case keys repeat the square, so (1, 1) after D follows (1, 0)
      // after S.
      Assert.Equal(path.Select(step => (x + step.Item1, y + step.Item2)), stops.Skip(2).Take(7).Select(stop => (stop.Item1, stop.Item2)));
    }
    
    [Fact]
    public void StandingStillTheLavaTakesTheRoverOnTheSeventhMap()
    {
      string screen = Play("");
      List<string[][]> maps = Maps(screen);
      
      // With no keys the rover never moves; splitting on the prompt gives one piece more than
      // there are prompts, so seven maps come with six prompts, the last map drawn once no 1 is
      // left.
      Assert.Equal(7, maps.Count);
      Assert.Equal(7, screen.Split("ДВИГАЙСЯ: ").Length);
      Assert.DoesNotContain("1", maps[6].SelectMany(row => row));
      Assert.EndsWith("Текущая высота 0\nНужно добратся до " + max + "\n" + string.Concat(Enumerable.Repeat("Сигнал потерян... \n", 4)) + "Нажмите Enter для выхода\n", screen);
      Assert.DoesNotContain("ПОБЕДА", screen);
    }
    
    [Fact]
    public void ReachingTheHighestCellShowsTheThreeWinFrames()
    {
      // The goal is put in reach: the 2 below the start becomes the highest height.
      string screen = Play("\n\nS\n", prompt => max = 2);
      // Maps 1 to 3 are the frames after S: the rover, then '%' with '*' on its four diagonal
      // cells, then the plain height.
      List<string[][]> maps = Maps(screen);
      
      Assert.Equal(4, maps.Count);
      Assert.Equal("@", maps[1][PlayerX - 1][PlayerY - 1]);
      Assert.Equal("%", maps[2][PlayerX - 1][PlayerY - 1]);
      foreach ((int row, int column) in new[] { (PlayerX - 1, PlayerY - 1), (PlayerX - 1, PlayerY + 1), (PlayerX + 1, PlayerY - 1), (PlayerX + 1, PlayerY + 1) })
      {
        // Map grids are 0-based, hence the minus one on each coordinate.
        Assert.Equal("*", maps[2][row - 1][column - 1]);
      }
      Assert.Equal("2", maps[3][PlayerX - 1][PlayerY - 1]);
      Assert.DoesNotContain(maps[3].SelectMany(row => row), cell => cell == "@" || cell == "%" || cell == "*");
      Assert.EndsWith("\nПОБЕДА!!!\nНажмите Enter для выхода\n", screen);
      Assert.DoesNotContain("Сигнал потерян", screen);
    }
    
    [Fact]
    public void MovesOntoLavaOrMoreThanOneStepUpStayAndAnyDropGoes()
    {
      List<(int, int)> stops = new List<(int, int)>();
      Play("\n\nW\nD\ns\n", prompt =>
      {
        stops.Add((PlayerX, PlayerY));
        // The cell above becomes 0 and the cell to the right 3, two up from the start's 1, so W
        // and D both leave the rover in place.
        if (prompt == 0)
        {
          SetCell(PlayerX - 1, PlayerY, 0);
          SetCell(PlayerX, PlayerY + 1, 3);
        }
        // The rover's own cell becomes 5, so S steps three down onto the 2 and still goes.
        if (prompt == 2) SetCell(PlayerX, PlayerY, 5);
      });
      
      (int x, int y) = stops[0];
      Assert.Equal(new[] { (x, y), (x, y), (x, y), (x + 1, y) }, stops.Take(4));
    }
    
    [Fact]
    public void OtherKeysAndEmptyLinesCountATurnWithoutMoving()
    {
      List<(int, int)> stops = new List<(int, int)>();
      Play("\n\nx\n\nS\n", prompt => stops.Add((PlayerX, PlayerY)));
      
      // Had the empty line waited for a second line, S would be lost and the rover stay put.
      (int x, int y) = stops[0];
      Assert.Equal(new[] { (x, y), (x, y), (x, y), (x + 1, y) }, stops.Take(4));
    }
    
    [Fact]
    public void EveryInnerCellIsOneToEightInsideAZeroBorder()
    {
      byte[,] board = new byte[18, 18];
      Play("", prompt =>
      {
        // The board is copied at the first prompt, before later turns can change it.
        if (prompt != 0) return;
        for (int row = 1; row <= 18; row++)
        {
          for (int column = 1; column <= 18; column++) board[row - 1, column - 1] = Cell(row, column);
        }
      });
      
      byte highest = 0;
      for (int row = 0; row < 18; row++)
      {
        for (int column = 0; column < 18; column++)
        {
          if (row == 0 || row == 17 || column == 0 || column == 17) Assert.Equal(0, board[row, column]);
          else Assert.InRange(board[row, column], 1, 8);
          highest = Math.Max(highest, board[row, column]);
        }
      }
      // max, the height the screen says to reach, must equal the highest cell on the board.
      Assert.Equal(highest, max);
    }
  }
}
