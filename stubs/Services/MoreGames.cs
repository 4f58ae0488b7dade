// Stand-in for the maker's more-games view (WelbeVel.MoreGames) and its common singleton base
// (WelbeVel.Common): a service, so opening the view is logged.
using UnityEngine;

namespace WelbeVel.Common
{
    public class Singleton<T> where T : new()
    {
        static T instance;
        public static T GetInstance()
        {
            if (instance == null) instance = new T();
            return instance;
        }
    }
}

namespace WelbeVel.MoreGames
{
    public class MoreGamesManager : Common.Singleton<MoreGamesManager>
    {
        public void Show() { Debug.Log("MoreGames: view opened"); }
    }
}
