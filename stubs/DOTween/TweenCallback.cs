// Stand-in for the DOTween tween library (DG.Tweening): the callback delegate of sequences and OnComplete.
namespace DG.Tweening
{
	public delegate void TweenCallback();
}
