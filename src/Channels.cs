/// <summary>
/// Plain data holder for a channel's id, name and player counts.
/// </summary>
public class Channels
{
     		public string id;
		public string name;
		public int currentPlayer;
		public int maxPlayer;

}
