// Stand-in for the Kii push plugin: only the type that TitleController keeps a field of.
namespace KiiCorp.Cloud.Unity
{
	public class KiiPushPlugin : UnityEngine.MonoBehaviour { }
}
