// Stand-in for the Google Play Games plug-in's BasicApi namespaces, which PlayServicesManager
// names in its using lines but does not call: one marker type each, so the namespaces exist.
namespace GooglePlayGames.BasicApi
{
	public static class BasicApiNamespace
	{
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public static class SavedGameNamespace
	{
	}
}
