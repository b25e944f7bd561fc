// Stand-in for the PlayerIO client library: the game only names its namespace (`using PlayerIOClient;`) and calls nothing in it.
namespace PlayerIOClient
{
	internal static class PlayerIO { }
}
