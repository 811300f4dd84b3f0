// Stand-in for Unity's scene loading: a load adds nothing and is done at once.
namespace UnityEngine.SceneManagement;

public enum LoadSceneMode
{
    Additive
}

public static class SceneManager
{
    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => new AsyncOperation { isDone = true };
}
