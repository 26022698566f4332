// Stand-in for the engine's UI namespace (UnityEngine.UI): the scripts only name it in a using.
namespace UnityEngine.UI
{
}
