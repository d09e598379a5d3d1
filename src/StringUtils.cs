/// <summary>
/// Lets a player id string be tested as id.isMyself(); the call is passed on to Utils.isMyself.
/// </summary>
public static class StringUtils
{
    public static bool isMyself(this string playerId)
    {
        return Utils.isMyself(playerId);
    }
}
