/*
 * Lazily creates one shared instance of T with its parameterless constructor on first access; the
 * request classes and RuntimeData are all reached this way.
 */
namespace QuataBex.NetWork
{
    public class Singleton<T> where T : class, new()
    {
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
        private static T instance;
    }
}
