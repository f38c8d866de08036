// Stand-in for the start-up of the PABCExtensions runtime unit, which no registry serves. The game
// calls none of that unit's members, so its start-up has nothing to set up.
namespace PABCExtensions_implementation______
{
  public static class PABCExtensions_implementation______
  {
    public static void Initialize()
    {
    }
  }
}
