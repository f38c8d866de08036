/*
 * Defines fixed-size byte grids that keep a zero-based array but expose 1-based indexers, so index
 * i always maps to slot i - 1. SurfaceRow holds 16 bytes and HeightRow 18; RowList and HeightMap
 * hold 16 and 18 of those rows. Their constructors allocate every row, so no slot starts null and
 * every byte starts at 0. The 18-wide types leave room for a one-cell border around a 16×16 map.
 */
using System;
using System.Runtime.CompilerServices;

namespace UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame
{
  public sealed partial class HeightRow : System.Collections.Generic.IEnumerable<byte>, System.Collections.IEnumerable
  {
    /// <summary>
    /// Row length; the indexer accepts 1..18, and any other index throws IndexOutOfRangeException
    /// from the array.
    /// </summary>
    public const int UpperIndex = 18;
    public byte[] NullBasedArray;
    
    public HeightRow() => NullBasedArray = new byte[UpperIndex];
    
    
    /// <summary>
    /// Returns a new row with all 18 bytes copied, so later writes to either row leave the other
    /// unchanged.
    /// </summary>
    public HeightRow Clone()
    {
      HeightRow res = new HeightRow();
      Array.Copy(NullBasedArray,res.NullBasedArray,UpperIndex);
      return res;
    }
    
    /// <summary>
    /// Maps the 1-based param to NullBasedArray[param - 1]; e.g. index 1 reads slot 0 and index 18
    /// reads slot 17. IndexerName sets the indexer's metadata name to index.
    /// </summary>
    [IndexerName("index")]
    internal byte this[int param]
    {
      get
      {
        return NullBasedArray[param - 1];
      }
      set
      {
        NullBasedArray[param - 1] = value;
      }
    }
    
    /// <summary>
    /// Enumerates the raw bytes in slot order 0..17, which is the same order as indexes 1..18.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator() => ((System.Collections.IEnumerable)NullBasedArray).GetEnumerator();
    System.Collections.Generic.IEnumerator<byte> System.Collections.Generic.IEnumerable<byte>.GetEnumerator() => ((System.Collections.Generic.IEnumerable<byte>)NullBasedArray).GetEnumerator();
    
    
    /// <summary>
    /// Compares the rows byte by byte and returns false at the first difference. Both operands must
    /// be non-null, because a null one throws NullReferenceException when NullBasedArray is read.
    /// </summary>
    public static bool operator==(HeightRow a, HeightRow b)
    {
      for (int i = 0; i < UpperIndex; i++)
      {
        if (a.NullBasedArray[i] != b.NullBasedArray[i]) return false;
      }
      
      return true;
    }
    
    
    /// <summary>
    /// Uses its own loop rather than negating ==, returning true at the first differing byte.
    /// </summary>
    public static bool operator!=(HeightRow a, HeightRow b)
    {
      for (int i = 0; i < UpperIndex; i++)
      {
        if (a.NullBasedArray[i] != b.NullBasedArray[i]) return true;
      }
      
      return false;
    }
  }
}

namespace UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame
{
  public sealed partial class SurfaceRow : System.Collections.Generic.IEnumerable<byte>, System.Collections.IEnumerable
  {
    /// <summary>
    /// One byte per map column; valid indexes are 1..16.
    /// </summary>
    public const int UpperIndex = 16;
    public byte[] NullBasedArray;
    
    public SurfaceRow() => NullBasedArray = new byte[UpperIndex];
    
    
    /// <summary>
    /// Independent copy of all 16 bytes, as HeightRow.Clone makes.
    /// </summary>
    public SurfaceRow Clone()
    {
      SurfaceRow res = new SurfaceRow();
      Array.Copy(NullBasedArray,res.NullBasedArray,UpperIndex);
      return res;
    }
    
    [IndexerName("index")]
    internal byte this[int param]
    {
      get
      {
        return NullBasedArray[param - 1];
      }
      set
      {
        NullBasedArray[param - 1] = value;
      }
    }
    
    public System.Collections.IEnumerator GetEnumerator() => ((System.Collections.IEnumerable)NullBasedArray).GetEnumerator();
    System.Collections.Generic.IEnumerator<byte> System.Collections.Generic.IEnumerable<byte>.GetEnumerator() => ((System.Collections.Generic.IEnumerable<byte>)NullBasedArray).GetEnumerator();
    
    
    /// <summary>
    /// Same element-wise comparison as HeightRow, over 16 bytes; null operands throw.
    /// </summary>
    public static bool operator==(SurfaceRow a, SurfaceRow b)
    {
      for (int i = 0; i < UpperIndex; i++)
      {
        if (a.NullBasedArray[i] != b.NullBasedArray[i]) return false;
      }
      
      return true;
    }
    
    
    public static bool operator!=(SurfaceRow a, SurfaceRow b)
    {
      for (int i = 0; i < UpperIndex; i++)
      {
        if (a.NullBasedArray[i] != b.NullBasedArray[i]) return true;
      }
      
      return false;
    }
  }
}

namespace UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame
{
  public sealed partial class RowList
  {
    /// <summary>
    /// A 16×16 terrain grid: a zero-based array of UpperIndex SurfaceRow rows behind a 1-based indexer.
    /// </summary>
    public const int UpperIndex = 16;
    /// <summary>
    /// The get-only indexer hands out these row objects themselves, so writes made through a
    /// returned row change this grid.
    /// </summary>
    public SurfaceRow[] NullBasedArray;
    
    public RowList()
    {
      NullBasedArray = new SurfaceRow[UpperIndex];
      for (int i = 0; i < UpperIndex; i++) NullBasedArray[i] = new SurfaceRow();
    }
    
    /// <summary>
    /// Row r is NullBasedArray[r - 1]; callers then index columns on the row's own array.
    /// </summary>
    [IndexerName("index")]
    internal SurfaceRow this[int param]
    {
      get
      {
        return NullBasedArray[param - 1];
      }
    }
  }
}

namespace UltraSuperDuperGibabaitPcoX3ProNanoTehnoXXXRealistikGoodCoolGame
{
  public sealed partial class HeightMap
  {
    /// <summary>
    /// The 18×18 board: the 16×16 map at rows 2..17 inside a border of zero rows 1 and 18.
    /// </summary>
    public const int UpperIndex = 18;
    /// <summary>
    /// Every row is allocated zeroed, so border rows 1 and 18 read as 0 until something writes
    /// them.
    /// </summary>
    public HeightRow[] NullBasedArray;
    
    public HeightMap()
    {
      NullBasedArray = new HeightRow[UpperIndex];
      for (int i = 0; i < UpperIndex; i++) NullBasedArray[i] = new HeightRow();
    }
    
    /// <summary>
    /// Get-only 1-based row access; the returned row is shared, not copied.
    /// </summary>
    [IndexerName("index")]
    internal HeightRow this[int param]
    {
      get
      {
        return NullBasedArray[param - 1];
      }
    }
  }
}
