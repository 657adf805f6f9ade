// Stand-in for DOTween, the tweening library, which can't be had here: the scripts only name its
// namespace in a using line and call none of it.
namespace DG.Tweening {
}
