// Stand-ins for the DOTween and Unity Standard Assets namespaces that the scripts import; nothing of
// them is called.
namespace DG.Tweening { }
namespace UnityStandardAssets.Utility { }
