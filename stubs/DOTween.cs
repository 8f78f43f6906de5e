// Stand-in for the DOTween tween library: SpineTimer and CheckPointValue name the namespace
// DG.Tweening, and nothing in it is called.
namespace DG.Tweening
{
	internal static class Namespace { }
}
