// Stand-in for the rate-me plug-in: the store page is not reached here, so opening it is logged.
using UnityEngine;

namespace VascoGames.Common
{
    public static class Singleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }
}

namespace VascoGames.Rateme
{
    public class RatemeHandler
    {
        public void ShowGamePage()
        {
            Debug.Log("[rate-me] store page opens");
        }
    }
}
