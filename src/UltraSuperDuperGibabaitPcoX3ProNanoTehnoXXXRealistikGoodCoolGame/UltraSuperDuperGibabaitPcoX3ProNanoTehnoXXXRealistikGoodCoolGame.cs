/*
 * Runs a console lava-climb game on a generated height map. Main calls Initialize, then
 * CreateGrids, then RunGame, which needs the grids to exist already. RunGame builds terrain by
 * summing random layers at four resolutions and scales it into the 16×16 interior of an 18×18
 * board. That board's zero border acts as both lava and wall. After picking a height-1 start cell,
 * each turn raises the lava, floods low cells, draws the board, reads a W/A/S/D key and applies
 * the climb rule, until the player stands on the highest height or on a zero cell. All game state
 * lives in static fields shared by these methods.
 */
using System;
using static PABCSystem.PABCSystem;
using static CRT.CRT;

namespace UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame
{
[GameMarker]
public partial class UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame
{
  /// <summary>
  /// Arguments for TextColor: the board uses green for the player, red for flooded cells, white for
  /// heights and blue in the victory frame.
  /// </summary>
  private const int ColorBlue = 1;
  private const int ColorGreen = 2;
  private const int ColorRed = 4;
  private const int ColorWhite = 15;

  /// <summary>
  /// Final 16×16 heights, Terrain16 divided by 4 and then copied into Board.
  /// </summary>
  public static RowList ScaledTerrain;
  /// <summary>
  /// Layers summed from coarse to fine. Each is a full 16×16 RowList, but Terrain8, Terrain4 and
  /// Terrain2 only use their top-left 8×8, 4×4 and 2×2 cells.
  /// </summary>
  public static RowList Terrain16;
  public static RowList Terrain8;
  public static RowList Terrain4;
  public static RowList Terrain2;
  /// <summary>
  /// Rows and columns 2..17 hold ScaledTerrain, while rows and columns 1 and 18 stay 0. They
  /// therefore draw as lava and refuse every move that would leave the map.
  /// </summary>
  public static HeightMap Board;
  /// <summary>
  /// Board indexes of the player: PlayerX picks the row (W/S change it) and PlayerY the column (A/D
  /// change it).
  /// </summary>
  public static byte PlayerX;
  public static byte PlayerY;
  /// <summary>
  /// Shared loop counters reused by every loop in RunGame, including the loss animation.
  /// </summary>
  public static byte CurrentRow;
  public static byte CurrentColumn;
  /// <summary>
  /// Highest ScaledTerrain value, found before zero cells are raised to 1; standing on a cell of
  /// this height ends the game as a win.
  /// </summary>
  public static byte max;
  /// <summary>
  /// Set to 1 once a start cell of height 1 is found, which ends the landing search.
  /// </summary>
  public static byte LandingFound;
  /// <summary>
  /// Counts landing attempts first, then is reset to -1 and counts turns; interior cells below lava
  /// / 3 are flooded.
  /// </summary>
  public static int lava;
  /// <summary>
  /// Last move key read; being static, it keeps its value from one turn to the next.
  /// </summary>
  public static char dir;
  /// <summary>
  /// Guards Initialize so its body runs once.
  /// </summary>
  public static bool Initialized;
  
  public static void RunGame()
  {
    ClrScr();
    TextColor(ColorWhite);
    Writeln("Подождите");
    // Seeds the generator before any Random call below.
    PABCSystem.PABCSystem.Randomize();
    
    Writeln("Вера: Макс у нас проблема, в квадрате B-12 началось извержение");
    
    for(CurrentRow = 1; CurrentRow <= 16; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 16; CurrentColumn++)
      {
        // Fills the finest layer with Random(9) values. The 8×8, 4×4 and 2×2 layers are filled the
        // same way below, between the story lines.
        Terrain16[CurrentRow].NullBasedArray[CurrentColumn - 1] = (byte)PABCSystem.PABCSystem.Random(9);
      }
    }
    
    for(CurrentRow = 1; CurrentRow <= 8; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 8; CurrentColumn++)
      {
        Terrain8[CurrentRow].NullBasedArray[CurrentColumn - 1] = (byte)PABCSystem.PABCSystem.Random(9);
      }
    }
    
    Delay(1000);
    
    Writeln("Макс: Не вижу повода для беспокойства, он находится в 14 км от нашего иследовательского комплекса, нам ничего не грозит");
    
    for(CurrentRow = 1; CurrentRow <= 4; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 4; CurrentColumn++)
      {
        Terrain4[CurrentRow].NullBasedArray[CurrentColumn - 1] = (byte)PABCSystem.PABCSystem.Random(9);
      }
    }
    
    for(CurrentRow = 1; CurrentRow <= 2; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 2; CurrentColumn++)
      {
        Terrain2[CurrentRow].NullBasedArray[CurrentColumn - 1] = (byte)PABCSystem.PABCSystem.Random(9);
      }
    }
    
    Delay(1000);
    
    Writeln("Вера: Там находится один из наших марсоходов, он в ловушке!");
    
    for(CurrentRow = 1; CurrentRow <= 4; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 4; CurrentColumn++)
      {
        // Adds the parent cell of the next coarser layer. (r + 1) / 2 maps rows 1 and 2 to 1 and
        // rows 3 and 4 to 2, so each 2×2 block shares one Terrain2 value. For example, Terrain4
        // cell (3,4) adds Terrain2 cell (2,2).
        Terrain4[CurrentRow].NullBasedArray[CurrentColumn - 1] = (byte)(Terrain4[CurrentRow].NullBasedArray[CurrentColumn - 1] + Terrain2[(CurrentRow + 1) / 2].NullBasedArray[(CurrentColumn + 1) / 2 - 1]);
      }
    }
    
    // Runs after Terrain4 has absorbed Terrain2, so Terrain8 picks up both. Reordering these three
    // passes would drop coarse layers from the sum.
    for(CurrentRow = 1; CurrentRow <= 8; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 8; CurrentColumn++)
      {
        Terrain8[CurrentRow].NullBasedArray[CurrentColumn - 1] = (byte)(Terrain8[CurrentRow].NullBasedArray[CurrentColumn - 1] + Terrain4[(CurrentRow + 1) / 2].NullBasedArray[(CurrentColumn + 1) / 2 - 1]);
      }
    }
    
    Delay(1000);
    
    Writeln("Макс: Ну отправь наш транспортный дрон");
    
    for(CurrentRow = 1; CurrentRow <= 16; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 16; CurrentColumn++)
      {
        // Each Terrain16 cell ends as its own value plus one cell from each coarser layer, which
        // gives blocks of 2, 4 and 8 cells that rise together.
        Terrain16[CurrentRow].NullBasedArray[CurrentColumn - 1] = (byte)(Terrain16[CurrentRow].NullBasedArray[CurrentColumn - 1] + Terrain8[(CurrentRow + 1) / 2].NullBasedArray[(CurrentColumn + 1) / 2 - 1]);
      }
    }
    
    for(CurrentRow = 1; CurrentRow <= 16; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 16; CurrentColumn++)
      {
        // Integer division by 4 compresses the sums; e.g. a sum of 13 gives 3 and a sum of 3 gives
        // 0.
        ScaledTerrain[CurrentRow].NullBasedArray[CurrentColumn - 1] = (byte)(Terrain16[CurrentRow].NullBasedArray[CurrentColumn - 1] / 4);
        // max is taken here, before zero cells are raised to 1 below.
        if(ScaledTerrain[CurrentRow].NullBasedArray[CurrentColumn - 1] > max) max = ScaledTerrain[CurrentRow].NullBasedArray[CurrentColumn - 1];
      }
    }
    
    Delay(1000);
    
    Writeln("Вера: Уже отправила но есть проблема, дрон может забрать марсаход только с самой высокой точки квадрата");
    
    for(CurrentRow = 1; CurrentRow <= 16; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 16; CurrentColumn++)
      {
        // 0 means lava on the board, so a zero from the division becomes height 1.
        if(ScaledTerrain[CurrentRow].NullBasedArray[CurrentColumn - 1] == 0) ScaledTerrain[CurrentRow].NullBasedArray[CurrentColumn - 1] = 1;
      }
    }
    
    for(CurrentRow = 1; CurrentRow <= 16; CurrentRow++)
    {
      for(CurrentColumn = 1; CurrentColumn <= 16; CurrentColumn++)
      {
        // Shifts by one so map cell (r, c) lands at Board (r + 1, c + 1), leaving the border at 0.
        Board[CurrentRow + 1].NullBasedArray[CurrentColumn + 1 - 1] = ScaledTerrain[CurrentRow].NullBasedArray[CurrentColumn - 1];
      }
    }
    
    // Tries random interior cells until one has height 1; lava serves as the attempt counter here.
    while(LandingFound == 0)
    {
      lava++;
      // The + 2 keeps the start off border row and column 1.
      PlayerX = (byte)(PABCSystem.PABCSystem.Random(14) + 2);
      PlayerY = (byte)(PABCSystem.PABCSystem.Random(14) + 2);
      if(Board[PlayerX].NullBasedArray[PlayerY - 1] == 1) LandingFound = 1;
      // On the 100th attempt the current cell is forced to 1, so from then on at least one
      // height-1 cell exists for a later attempt to hit.
      if(lava == 100) Board[PlayerX].NullBasedArray[PlayerY - 1] = 1;
    }
    
    Delay(1000);
    
    Writeln("Макс: Поставь автопилот");
    
    // The start has height 1, so neighbour + 1 != start holds whenever that neighbour is nonzero.
    // If any of the four neighbours is not lava, the cell below the player (row PlayerX + 1) is
    // set to 2.
    if ((( Board[PlayerX - 1].NullBasedArray[PlayerY - 1] + 1 != Board[PlayerX].NullBasedArray[PlayerY - 1] || Board[PlayerX + 1].NullBasedArray[PlayerY - 1] + 1 != Board[PlayerX].NullBasedArray[PlayerY - 1] ) || Board[PlayerX].NullBasedArray[PlayerY - 1 - 1] + 1 != Board[PlayerX].NullBasedArray[PlayerY - 1] ) || Board[PlayerX].NullBasedArray[PlayerY + 1 - 1] + 1 != Board[PlayerX].NullBasedArray[PlayerY - 1] ) Board[PlayerX + 1].NullBasedArray[PlayerY - 1] = 2;
    
    // Resets the counter so the first lava++ in the game loop gives 0.
    lava = -1;
    
    Delay(1000);
    
    Writeln("Вера: Марсаход не оснащен им");
    
    Delay(1000);
    
    Writeln("Макс: Ладно, выведи карту со спутников на экран, беру управление на себя");
    Writeln(' ');
    Writeln("Нажми Enter");
    Readln();
    
    ClrScr();
    
    Writeln("Правила: ");
    Writeln(' ');
    Writeln("Суть игры есть поле 16 на 16 блоков с высотой местности от 1 до 9");
    Writeln("Также каждые 3 хода уровень лавы поднимится на 1");
    Write("Вы играете за "); 
    TextColor(ColorGreen); 
    Write('@'); 
    TextColor(ColorWhite); 
    Writeln(" и ваша цель забраться на самую высокую точку");
    Writeln("Вы передвигаетесь кнопками W A S D на 1 блок");
    Writeln("Вы можете подниматся только на 1 блок, а опускатся на любую высоту");
    Writeln("В самой нижней строке указывается текущая высота @ и высота до которой нужно добратся");
    Write("Если лава "); 
    TextColor(ColorRed); 
    Write('#'); 
    TextColor(ColorWhite); 
    Writeln(" вас достигает то вы умираете");
    Writeln(' ');
    Writeln("Нажми Enter");
    Readln();
    
    ClrScr();
    
    // Loops until the player's cell is lava (0) or has height max.
    while(!(Board[PlayerX].NullBasedArray[PlayerY - 1] == 0 || Board[PlayerX].NullBasedArray[PlayerY - 1] == max))
    {
      ClrScr();
      
      lava++;
      
      for(CurrentRow = 2; CurrentRow <= 17; CurrentRow++)
      {
        for(CurrentColumn = 2; CurrentColumn <= 17; CurrentColumn++)
        {
          // Integer division sets the flood line. Lava values 0..5 give thresholds 0 or 1, which
          // flood nothing because heights start at 1. Lava 6 floods height-1 cells, and every
          // three turns after that claims the next height.
          if(Board[CurrentRow].NullBasedArray[CurrentColumn - 1] < lava / 3) Board[CurrentRow].NullBasedArray[CurrentColumn - 1] = 0;
        }
      }
      
      for(CurrentRow = 1; CurrentRow <= 18; CurrentRow++)
      {
        for(CurrentColumn = 1; CurrentColumn <= 18; CurrentColumn++)
        {
          // The player is checked first, so @ shows even on a flooded cell; every other zero cell,
          // the border included, draws as #.
          if(CurrentRow == PlayerX && CurrentColumn == PlayerY ) {TextColor(ColorGreen); Write("@ ");}
          else if(Board[CurrentRow].NullBasedArray[CurrentColumn - 1] == 0) {TextColor(ColorRed); Write("# ");}
          else {TextColor(ColorWhite); Write(Board[CurrentRow].NullBasedArray[CurrentColumn - 1], ' ');}
        }
        Writeln(' ');
      }
      
      TextColor(ColorWhite);
      Writeln("Текущая высота ",Board[PlayerX].NullBasedArray[PlayerY - 1]);
      Writeln("Нужно добратся до ", max);
      // A key is read only while the player's cell is not lava.
      if(Board[PlayerX].NullBasedArray[PlayerY - 1] != 0)
      {
        Write("ДВИГАЙСЯ: ");
        // Read takes one character and Readln drops the rest of the line, so typing ww still gives
        // one move.
        Read(ref dir);
        Readln();
      }
      
      // Upper- and lower-case keys act alike; any other key leaves the position unchanged.
      switch (dir)
      {
        case 'W':
          // A move succeeds only if the target is not lava and is at most one higher. From height
          // 3, targets of 4 or 1 are accepted but 5 is refused. The zero border keeps the player
          // inside rows and columns 2..17.
          if((Board[PlayerX - 1].NullBasedArray[PlayerY - 1] != 0 && !(Board[PlayerX - 1].NullBasedArray[PlayerY - 1] > Board[PlayerX].NullBasedArray[PlayerY - 1] + 1))) PlayerX--;
          break;
        case 'w':
          if((Board[PlayerX - 1].NullBasedArray[PlayerY - 1] != 0 && !(Board[PlayerX - 1].NullBasedArray[PlayerY - 1] > Board[PlayerX].NullBasedArray[PlayerY - 1] + 1))) PlayerX--;
          break;
        case 'S':
          if((Board[PlayerX + 1].NullBasedArray[PlayerY - 1] != 0 && !(Board[PlayerX + 1].NullBasedArray[PlayerY - 1] > Board[PlayerX].NullBasedArray[PlayerY - 1] + 1))) PlayerX++;
          break;
        case 's':
          if((Board[PlayerX + 1].NullBasedArray[PlayerY - 1] != 0 && !(Board[PlayerX + 1].NullBasedArray[PlayerY - 1] > Board[PlayerX].NullBasedArray[PlayerY - 1] + 1))) PlayerX++;
          break;
        case 'A':
          if((Board[PlayerX].NullBasedArray[PlayerY - 1 - 1] != 0 && !(Board[PlayerX].NullBasedArray[PlayerY - 1 - 1] > Board[PlayerX].NullBasedArray[PlayerY - 1] + 1))) PlayerY--;
          break;
        case 'a':
          if((Board[PlayerX].NullBasedArray[PlayerY - 1 - 1] != 0 && !(Board[PlayerX].NullBasedArray[PlayerY - 1 - 1] > Board[PlayerX].NullBasedArray[PlayerY - 1] + 1))) PlayerY--;
          break;
        case 'D':
          if((Board[PlayerX].NullBasedArray[PlayerY + 1 - 1] != 0 && !(Board[PlayerX].NullBasedArray[PlayerY + 1 - 1] > Board[PlayerX].NullBasedArray[PlayerY - 1] + 1))) PlayerY++;
          break;
        case 'd':
          if((Board[PlayerX].NullBasedArray[PlayerY + 1 - 1] != 0 && !(Board[PlayerX].NullBasedArray[PlayerY + 1 - 1] > Board[PlayerX].NullBasedArray[PlayerY - 1] + 1))) PlayerY++;
          break;
      }
    }
    
    ClrScr();
    
    // Win animation in three frames, each held 3 seconds: the final board, then the player cell as
    // % with its four diagonal neighbours as *, then the board without the player.
    if(Board[PlayerX].NullBasedArray[PlayerY - 1] == max)
    {
      for(CurrentRow = 1; CurrentRow <= 18; CurrentRow++)
      {
        for(CurrentColumn = 1; CurrentColumn <= 18; CurrentColumn++)
        {
          if(CurrentRow == PlayerX && CurrentColumn == PlayerY ) {TextColor(ColorGreen); Write("@ ");}
          else if(Board[CurrentRow].NullBasedArray[CurrentColumn - 1] == 0) {TextColor(ColorRed); Write("# ");}
          else {TextColor(ColorWhite); Write(Board[CurrentRow].NullBasedArray[CurrentColumn - 1], ' ');}
        }
        Writeln(' ');
      }
      Delay(3000);
      ClrScr();
      for(CurrentRow = 1; CurrentRow <= 18; CurrentRow++)
      {
        for(CurrentColumn = 1; CurrentColumn <= 18; CurrentColumn++)
        {
          if(CurrentRow == PlayerX && CurrentColumn == PlayerY ) {TextColor(ColorBlue); Write("% ");}
          else if((CurrentRow == PlayerX - 1 && CurrentColumn == PlayerY - 1 ) || (CurrentRow == PlayerX + 1 && CurrentColumn == PlayerY - 1 )) { TextColor(ColorBlue); Write("* ");}
          else if((CurrentRow == PlayerX - 1 && CurrentColumn == PlayerY + 1 ) || (CurrentRow == PlayerX + 1 && CurrentColumn == PlayerY + 1 )) { TextColor(ColorBlue); Write("* ");}
          else if(Board[CurrentRow].NullBasedArray[CurrentColumn - 1] == 0) {TextColor(ColorRed); Write("# ");}
          else {TextColor(ColorWhite); Write(Board[CurrentRow].NullBasedArray[CurrentColumn - 1], ' ');}
        }
        Writeln(' ');
      }
      Delay(3000);
      ClrScr();
      for(CurrentRow = 1; CurrentRow <= 18; CurrentRow++)
      {
        for(CurrentColumn = 1; CurrentColumn <= 18; CurrentColumn++)
        {
          if(Board[CurrentRow].NullBasedArray[CurrentColumn - 1] == 0) {TextColor(ColorRed); Write("# ");}
          else {TextColor(ColorWhite); Write(Board[CurrentRow].NullBasedArray[CurrentColumn - 1], ' ');}
        }
        Writeln(' ');
      }
      TextColor(ColorWhite);
      Writeln(' ');
      Writeln("ПОБЕДА!!!");
    }
    
    TextColor(ColorWhite);
    
    // Loss screen: four redraws of the message with dots added at 300 ms steps, reusing CurrentRow
    // as the counter.
    if(Board[PlayerX].NullBasedArray[PlayerY - 1] == 0)
    {
      for(CurrentRow = 1; CurrentRow <= 4; CurrentRow++)
      {
        ClrScr();
        Write("Сигнал потерян");
        Delay(300);
        Write('.');
        Delay(300);
        Write('.');
        Delay(300);
        Write('.');
        Writeln(' ');
      }
    }
    
    Writeln("Нажмите Enter для выхода");
    Readln();
  }
  
  /// <summary>
  /// The Initialized guard makes this run once, so the locale keys are added to __CONFIG__ only
  /// once. It marks the program as a console application and sets Russian locale entries, then
  /// initializes the system, extensions and CRT runtime units in that order.
  /// </summary>
  public static void Initialize()
  {
    if (!Initialized)
    {
      Initialized = true;
      PABCSystem.PABCSystem.IsConsoleApplication = true;
      PABCSystem.PABCSystem.__CONFIG__.Add("locale", "ru");
      PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", "ru-RU");
      PABCSystem_implementation______.PABCSystem_implementation______.Initialize();
      PABCExtensions_implementation______.PABCExtensions_implementation______.Initialize();
      CRT_implementation______.CRT_implementation______.Initialize();
    }
  }
  
  /// <summary>
  /// Allocates each grid only while it is still null, so a repeat call keeps existing data; RunGame
  /// uses the grids without null checks.
  /// </summary>
  public static void CreateGrids()
  {
    if(ScaledTerrain == null) ScaledTerrain = new RowList();
    if(Terrain16 == null) Terrain16 = new RowList();
    if(Terrain8 == null) Terrain8 = new RowList();
    if(Terrain4 == null) Terrain4 = new RowList();
    if(Terrain2 == null) Terrain2 = new RowList();
    if(Board == null) Board = new HeightMap();
  }
  
  /// <summary>
  /// Order matters: runtime setup first, then the grids, then the game that reads them.
  /// </summary>
  public static void Main()
  {
    Initialize();
    CreateGrids();
    RunGame();
  }
}

/// <summary>
/// Parameterless marker attribute placed on the game class; it carries no data.
/// </summary>
public class GameMarkerAttribute : Attribute
{
  public GameMarkerAttribute() { }
}
}

/// <summary>
/// Attribute storing the namespace name and count passed to its constructor in public fields.
/// </summary>
public class NamespaceCountAttribute : Attribute
{
  public string NamespaceName;
  public int count;
  public NamespaceCountAttribute(int namespaceCount, string namespaceName) { count = namespaceCount; NamespaceName = namespaceName; }
}
